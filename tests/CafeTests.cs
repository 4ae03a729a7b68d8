using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

[Collection("Engine")]
public class CafeTests : EngineTest
{
	readonly ITestOutputHelper m_out;
	public CafeTests(ITestOutputHelper o) { m_out = o; }

	/// <summary>"Level1" from the player, its cafe opened and left running at 4x with no customers yet
	/// unless spawning is wanted.</summary>
	static Player s_player;
	Player Open(bool spawn)
	{
		Debug.Quiet = true;
		Time.timeScale = 1;
		Player p = s_player = new Player(TextWriter.Null);
		Host.LoadScene("Level1");
		Host.Run(0.1f);
		p.Do("click OpenCafe");
		if (!spawn) foreach (CustomerFactory f in Factories()) f.Create = false;
		Host.Exceptions.Clear();
		Time.timeScale = 4;
		return p;
	}

	static CustomerFactory[] Factories() { return GameObject.FindGameObjectsWithTag("Entry").Select(e => e.GetComponent<CustomerFactory>()).ToArray(); }
	static CustomerInformation[] Customers() { return GameObject.FindGameObjectsWithTag("Customer").Select(c => c.GetComponent<CustomerInformation>()).ToArray(); }

	/// <summary>Runs frames until the condition holds, at most for that many seconds of game time.</summary>
	static void RunUntil(Func<bool> done, float seconds, Action each = null)
	{
		float end = Time.time + seconds, stop = Time.unscaledTime + seconds;
		while (!done() && Time.time < end && Time.unscaledTime < stop)
		{
			// A pop-up (a day's unlock) freezes the game until the player closes it.
			if (GameObject.Find("CloseUnlocked")) s_player.Do("click CloseUnlocked");
			Host.Frame();
			each?.Invoke();
		}
		Assert.True(done(), "not reached in " + seconds + " s: " + string.Join("; ", Customers().Select(c => c.Info.Action + " " + string.Join(",", c.Info.NeedsStats) + " " + (c.Info.Destination ? c.Info.Destination.name : "-") + " leave " + c.Info.LeaveShop + " h " + c.Info.Happiness + " play " + c.Info.playtime)) + " scale " + Time.timeScale + " pause " + GameController.IsGamePause() + " tutorial " + (UnityEngine.Object.FindObjectOfType<GameTutorial>() != null) + " end " + GameController.end + " rep " + ShopStats.OverallInfo.Reputation + " money " + ShopStats.OverallInfo.Money + " unlocked " + GameObject.Find("UnlockedScreen")?.GetComponent<UnlockedItemUI>()?.unlocked);
	}

	void NoExceptions()
	{
		foreach (Exception e in Host.Exceptions) m_out.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OpeningTheCafeSpawnsCustomersOfEachTypeWithTheirLooksAndSomeWalkPast()
	{
		Player p = Open(true);
		// The Famous scale shortens every factory's spawn interval, as doubled arrivals do.
		CafeEvents.FamousScale = 0.05f;
		// Walk-pasts head straight for their exit and are counted out there.
		var passing = new System.Collections.Generic.HashSet<CustomerInformation>();
		RunUntil(() => CustomerFactory.totalcustomers == (int)CustomerFactory.NumOfCustomers.max && passing.Count > 0, 30, () =>
		{
			foreach (CustomerInformation c in Customers()) if (c.Info.PassBy && c.Info.Destination == c.Exit && !c.visited) passing.Add(c);
		});
		Host.Frame();
		CustomerInformation[] all = Customers();
		Assert.Equal(CustomerFactory.totalcustomers, all.Length);
		Assert.Equal(3, all.Select(c => c.Info.Type).Distinct().Count());
		RunUntil(() => passing.All(c => !c), 20);
		// A walk-past pointed at in the doorway shows no needs panel, on entering it or on the frames after.
		Camera cam = GameObject.FindGameObjectWithTag("PlayerCam").GetComponent<Camera>();
		CustomerInformation by = null;
		RaycastHit hit;
		RunUntil(() => (by = Customers().FirstOrDefault(c => c.Info.PassBy && Physics.Raycast(cam.ScreenPointToRay(cam.WorldToScreenPoint(c.GetComponent<Collider>().bounds.center)), out hit) && hit.collider.gameObject == c.gameObject)) != null, 20);
		Point(p, by);
		Host.Frame();
		Assert.False(GameObject.FindGameObjectWithTag("CustomerInfo").GetComponent<CustomerNeedsScript>().TextInfo.activeSelf);
		foreach (CustomerInformation c in all.Where(c => c))
		{
			// One head shown, of the customer's type; clothes from the factory's sprites.
			string[] heads = c.Info.Type == CustomerFactory.CustomerType.Teen ? CustomerTypes.Teenhead : c.Info.Type == CustomerFactory.CustomerType.Adult ? CustomerTypes.Adulthead : CustomerTypes.Seniorhead;
			MeshRenderer[] shown = CustomerTypes.Teenhead.Concat(CustomerTypes.Adulthead).Concat(CustomerTypes.Seniorhead).Select(h => c.transform.Find(h).GetComponent<MeshRenderer>()).Where(r => r.enabled).ToArray();
			Assert.Single(shown);
			Assert.Contains(heads, h => c.transform.Find(h).GetComponent<MeshRenderer>().enabled);
			Assert.StartsWith("Clothes", c.transform.Find("Customer/Body").GetComponent<Renderer>().material.mainTexture.name);
			// Needs and timers of the same type as the body.
			Assert.Equal(c.Info.Type.ToString(), c.Info.StatsDefault.ToString());
			// Walking speed by type, faster for those who come in.
			float speed = c.Info.Type == CustomerFactory.CustomerType.Teen ? 3 : c.Info.Type == CustomerFactory.CustomerType.Adult ? 2.5f : 2;
			Assert.Equal(c.Info.PassBy ? speed : speed * 1.5f, c.GetComponent<UnityEngine.AI.NavMeshAgent>().speed, 3);
			Assert.Equal(c.GetComponent<UnityEngine.AI.NavMeshAgent>().speed * speed / 2, c.transform.GetChild(0).GetComponent<Animation>()[CustomerAnimationList.listofnames[0]].speed, 3);
		}
		NoExceptions();
	}

	[Fact]
	public void TheSpawnIntervalFollowsTheWeatherAndShrinksWithReputation()
	{
		Open(false);
		CafeEvents.FamousScale = 1;
		CustomerFactory f = Factories()[0];
		foreach (var (day, min, max) in new[] { (ShopStats.GameplayTime.TypeOfDays.Sunny, 10, 20), (ShopStats.GameplayTime.TypeOfDays.Rainy, 20, 35), (ShopStats.GameplayTime.TypeOfDays.Snowing, 15, 20) })
		{
			f.SetCreationRange(day);
			Assert.Equal((min, max), ((int)f.Min, (int)f.Max));
			// Full reputation leaves only the lower bound.
			ShopStats.OverallInfo.Reputation = 100;
			f.Create = true;
			f.Currinterval = f.Timeinterval + 1;
			Host.Frame();
			f.Create = false;
			Assert.Equal(min, f.Timeinterval, 3);
		}
		Assert.Equal(CustomerFactory.totalcustomers, Customers().Length);
	}

	[Fact]
	public void ACustomerPlaysEatsWhenServedUsesTheToiletLittersPaysAndLeaves()
	{
		Open(false);
		double money = ShopStats.OverallInfo.Money, earn = ShopStats.OverallInfo.DailyStats.Earn;
		int served = ShopStats.OverallInfo.DailyStats.CustomerServed, rated = ShopStats.OverallInfo.DailyStats.CustomerHappy + ShopStats.OverallInfo.DailyStats.CustomerContent + ShopStats.OverallInfo.DailyStats.CustomerUnhappy;
		int trash = GameObject.FindGameObjectsWithTag("Trash").Length, littered = trash;
		Factories()[0].SendInCustomers();
		Host.Frame();
		CustomerInformation c = Assert.Single(Customers());
		Action watch = () => littered = Math.Max(littered, GameObject.FindGameObjectsWithTag("Trash").Length);

		// Walks to a free computer and plays; the computer wears.
		RunUntil(() => c.Info.Action == CustomerFactory.StatesOfAction.Gaming, 30);
		GameObject com = c.Info.Destination;
		Assert.Equal("PoorComSet", com.tag);
		// Its play time runs while it is away too: enough for the whole visit.
		c.Info.playtime = 600;
		int condition = com.GetComponent<Computer>().GetCondition();
		c.GetComponent<RubbishGenerator>().time = c.GetComponent<RubbishGenerator>().timeend;
		RunUntil(() => com.GetComponent<Computer>().GetCondition() < condition, 15, watch);
		Assert.True(littered > trash);

		// Hungry: to a free table, waits; the table's click sends the waiter, then it eats and goes back.
		c.Info.NeedsStats[0] = (int)c.Info.StatsDefault * 0.2;
		RunUntil(() => c.Info.Action == CustomerFactory.StatesOfAction.Eating, 30);
		GameObject table = c.Info.Destination;
		Assert.Equal("PoorDineSet", table.tag);
		Assert.Same(com, c.GamingSeat);
		Assert.True(table.GetComponent<FurnitureInfo>().wait);
		table.GetComponentInChildren<MouseOverTable>().SendMessage("OnMouseDown");
		RunUntil(() => c.Info.Foodpay, 30);
		Host.Frame();
		Assert.True(table.GetComponent<DiningTableFood>().Cake.activeSelf || table.GetComponent<DiningTableFood>().IceCream.activeSelf);
		RunUntil(() => c.Info.Action == CustomerFactory.StatesOfAction.Gaming, 40);
		Assert.Same(com, c.Info.Destination);

		// Needs the toilet: the door shuts while it is in use.
		c.Info.NeedsStats[1] = (int)c.Info.StatsDefault * 0.2;
		RunUntil(() => c.Info.Action == CustomerFactory.StatesOfAction.Toilet, 30);
		GameObject toilet = c.Info.Destination;
		Host.Frame();
		Assert.Equal(Vector3.zero, toilet.transform.parent.parent.Find("Door").localEulerAngles);
		RunUntil(() => c.Info.Action == CustomerFactory.StatesOfAction.Gaming, 90);
		Assert.NotEqual(Vector3.zero, toilet.transform.parent.parent.Find("Door").localEulerAngles);

		// Done playing: pays the cashier for the computer and the food with its tip, rates the cafe, leaves.
		c.Info.playtime = 0;
		double happiness = -1;
		RunUntil(() => happiness >= 0, 5, () => { if (c.Info.LeaveShop && happiness < 0) happiness = c.Info.Happiness; });
		GameObject exit = c.Exit;
		RunUntil(() => !c, 60);
		double bill = (int)FurnitureInfo.Earnings.Poor * 2, tip = happiness > 70 ? Math.Round(bill * (happiness - 70) / 100, 2) : 0;
		Assert.Equal(money + bill + tip, ShopStats.OverallInfo.Money, 2);
		Assert.Equal(earn + bill + tip, ShopStats.OverallInfo.DailyStats.Earn, 2);
		Assert.Equal(served + 1, ShopStats.OverallInfo.DailyStats.CustomerServed);
		Assert.Equal(rated + 1, ShopStats.OverallInfo.DailyStats.CustomerHappy + ShopStats.OverallInfo.DailyStats.CustomerContent + ShopStats.OverallInfo.DailyStats.CustomerUnhappy);
		Assert.Equal(0, CustomerFactory.totalcustomers);
		Assert.Null(com.GetComponent<FurnitureInfo>().customer);
		NoExceptions();
	}

	[Fact]
	public void ACustomerWithNoFreeComputerWaitsShowingNoSeatThenLeavesCounted()
	{
		Open(false);
		GameObject[] coms = GameObject.FindGameObjectsWithTag("PoorComSet");
		foreach (GameObject com in coms) com.GetComponent<Computer>().SetIsFixing(true);
		int noseat = ShopStats.OverallInfo.DailyStats.CustomerNoSeat;
		Factories()[0].SendInCustomers();
		Host.Frame();
		CustomerInformation c = Assert.Single(Customers());
		RunUntil(() => c.GetComponent<CustomerFeedbackUI>().sys.isPlaying && c.Info.Destination == null, 10);
		Assert.Same(c.GetComponent<CustomerFeedbackUI>().NoSeat.texture, c.GetComponent<CustomerFeedbackUI>().sys.GetComponent<Renderer>().material.mainTexture);
		RunUntil(() => !c, 60);
		Assert.Equal(noseat + 1, ShopStats.OverallInfo.DailyStats.CustomerNoSeat);
		Assert.Equal(0, CustomerFactory.totalcustomers);
	}

	[Fact]
	public void TheHudCountsCustomersAndHoveringOneShowsItsNeedsAndThought()
	{
		Player p = Open(false);
		Factories()[0].SendInCustomers();
		Host.Frame();
		CustomerInformation c = Assert.Single(Customers());

		// The count of customers in over computers; the info button opens the panel with the
		// computers' state, and its close button folds it away.
		RunUntil(() => c.Info.Action == CustomerFactory.StatesOfAction.Gaming, 30);
		Host.Frame();
		Assert.Equal("1/4", GameObject.Find("CustomerCount").GetComponent<Text>().text);
		CustomerInfoUI info = GameObject.Find("CustomerHUD").GetComponent<CustomerInfoUI>();
		p.Do("click Infobtn");
		Host.Run(0.5f);
		Assert.True(info.CustomerInfo.activeSelf);
		Assert.Equal("0", info.WaitingForFoodTxt.text);
		Assert.Equal("0", info.CompSpoilttxt.text);
		p.Do("click HideAllInfo");
		Host.Run(1f);
		Assert.False(info.CustomerInfo.activeSelf);

		// Seated at the computer, hovered from a few steps off in the cafe: its type, needs bars and a
		// thought of the computer.
		RunUntil(() => c.transform.position == c.Info.Destination.transform.position, 10);
		Time.timeScale = 1;
		WalkTo(p, c.transform.position.x + 5);
		Point(p, c);
		CustomerNeedsScript needs = GameObject.FindGameObjectWithTag("CustomerInfo").GetComponent<CustomerNeedsScript>();
		Assert.True(needs.TextInfo.activeSelf);
		Assert.Equal(c.Info.Type.ToString(), needs.Customertypetxt.text);
		Assert.Equal((float)(c.Info.NeedsStats[0] / (int)c.Info.StatsDefault), needs.Food.transform.localScale.x, 1);
		Assert.Equal(AllThoughts.GetAThought(AllThoughts.ThoughtType.Game, 2, false, 0, 0), needs.Information.text.Trim());
		p.Do("mouse 0 0");
		Assert.False(needs.TextInfo.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void EatenIceCreamGetsItsCherryBackForTheNextCustomer()
	{
		Open(false);
		DiningTableFood food = GameObject.FindGameObjectWithTag("PoorDineSet").GetComponent<DiningTableFood>();
		Factories()[0].SendInCustomers();
		Host.Frame();
		CustomerInformation c = Assert.Single(Customers());
		food.objnow = true;
		c.Info.NeedsStats[0] = (int)c.Info.StatsDefault * 0.55;
		food.UpdateFood(c.gameObject);
		Assert.False(food.IceCreamCherry.GetComponent<MeshRenderer>().enabled);
		food.HideFood();
		Assert.True(food.IceCreamCherry.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void TheNoWaterSignKeepsFadingAfterAPause()
	{
		Open(false);
		SpriteRenderer sign = GameObject.FindGameObjectWithTag("Toilet").transform.parent.parent.Find("NoWaterSign").GetComponent<SpriteRenderer>();
		Time.timeScale = 0;
		Host.Frame();
		Time.timeScale = 1;
		Host.Run(0.5f);
		Assert.False(float.IsNaN(sign.color.a));
		Assert.InRange(sign.color.a, 0f, 1f);
	}
}
