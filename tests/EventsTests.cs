/*
 * Drives each incident, and the service that ends it, through player input alone. Start opens the
 * shop with MoneyTests.Open, opens the options and call panels, and fires an incident with a
 * number key while LeftShift is held. RunOut fast-forwards until the incident is over and every
 * service NPC has left, and fails if any exception was recorded. Each test then checks the money
 * and the CafeEvents and NPCFactory flags, which EngineTest puts back before the next test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Incidents and the services that end them (J15): a test per service.</summary>
[Collection("Engine")]
public class EventsTests : EngineTest
{
	static Player Start(string cheat)
	{
		Player player = MoneyTests.Open();
		player.Do("click MoreOptionsBtn");
		player.Do("click CallBtn");
		player.Do("hold LeftShift");
		player.Do("key " + cheat);
		player.Do("release LeftShift");
		return player;
	}
	/// <summary>
	/// Joins the event line and the NPC line with " | ", so an empty NPC line still ends in "| ",
	/// as the food stock test expects.
	/// </summary>
	static string Bar() { return B.Get<Text>("EventText").text + " | " + B.Get<Text>("NPCText").text; }
	static bool NpcsGone() { return new[] { "Thief", "PoliceMan", "Plumber", "PestControl", "IT", "DeliveryMan" }.All(n => MoneyTests.Count(n + "(Clone)") == 0); }
	// Fast forward until the incident is over and every NPC has left.
	static void RunOut()
	{
		Time.timeScale = 5;
		// The bound is 15 / FrameStep frames, which is 900 at the default step of 1/60 s. The loop
		// stops earlier once both conditions hold, and the asserts below fail if the bound ran
		// out.
		for (int i = 0; i < 15 / Host.FrameStep && !(CafeEvents.eventnow == CafeEvents.Events.None && NpcsGone()); i++) Host.Frame();
		Time.timeScale = 1;
		Assert.Equal(CafeEvents.Events.None, CafeEvents.eventnow);
		Assert.True(NpcsGone());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheThiefStealsATenthAndGetsAwayWithoutThePolice()
	{
		Start("Alpha1");
		Assert.Equal("Thief! | The Thief has arrived.", Bar());
		RunOut();
		// Without the police the money falls from 5000 to 4500, a tenth; the next test shows it
		// staying at 5000 when they are called.
		Assert.Equal(4500d, ShopStats.OverallInfo.Money);
		Assert.False(CafeEvents.ThiefHere);
	}

	[Fact]
	public void ThePoliceCatchTheThiefAndLeaveWithIt()
	{
		Player player = Start("Alpha1");
		player.Do("click CallPoliceBtn");
		Assert.Equal("Thief! | The Policeman will arrive soon.", Bar());
		// 1.5 s is long enough for the policeman to arrive and for the NPC text to change.
		Host.Run(1.5f);
		Assert.True(NPCFactory.PoliceManHere);
		Assert.Equal("Thief! | The Policeman has arrived.", Bar());
		RunOut();
		Assert.Equal(5000d, ShopStats.OverallInfo.Money);
		Assert.False(CafeEvents.PoliceCalled || NPCFactory.PoliceManHere || CafeEvents.ThiefHere);
	}

	[Fact]
	public void ITFixesTheHackedComputersIsPaidAndLeaves()
	{
		Player player = Start("Alpha2");
		Host.Frame();
		Assert.Contains(GameObject.FindGameObjectsWithTag("PoorComSet"), c => c.GetComponent<FurnitureInfo>().EventOn);
		player.Do("click CallITBtn");
		RunOut();
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("PoorComSet"), c => c.GetComponent<FurnitureInfo>().EventOn);
		// IT is paid 100 out of the 5000.
		Assert.Equal(4900d, ShopStats.OverallInfo.Money);
		Assert.False(CafeEvents.ITCalled || NPCFactory.ITHere);
	}

	[Fact]
	public void PestControlClearsThePestsIsPaidAndLeaves()
	{
		Player player = Start("Alpha4");
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Pest"));
		Assert.Equal(B.Get("MyPests").transform, GameObject.FindGameObjectWithTag("Pest").transform.parent);
		player.Do("click CallPestControlBtn");
		RunOut();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Pest"));
		// Pest control is paid 80.
		Assert.Equal(4920d, ShopStats.OverallInfo.Money);
		Assert.False(CafeEvents.PestControlCalled || NPCFactory.PestControlHere);
	}

	// The order button passes no amount: the order tops the stock up (CafeEvents.CallDeliveryMan).
	[Fact]
	public void AnOrderFromTheButtonIsDeliveredToTheMaximumAndPaidFor()
	{
		Player player = Start("Alpha5");
		Assert.Equal("Low Food Stock. | ", Bar());
		player.Do("click OrderFoodStockBtn");
		RunOut();
		Assert.Equal(100, CafeEvents.FoodStock);
		// The charge asserted is 95 * 5 = 475, which leaves 4525.
		Assert.Equal(5000d - 95 * 5, ShopStats.OverallInfo.Money);
		Assert.InRange(B.Get("FoodStockBar").transform.localScale.x, 0.1f, 1f);
		Assert.False(CafeEvents.Ordered || NPCFactory.DeliveryManHere);
	}

	// E turns events off and on again mid-hack: the next hack sets itself up afresh.
	[Fact]
	public void EventsTurnedOffEndAHackThatComesBackAfresh()
	{
		Player player = Start("Alpha2");
		Host.Frame();
		foreach (string step in new[] { "key E", "key E", "hold LeftShift", "key Alpha2", "release LeftShift" })
			player.Do(step);
		// After E twice and the cheat again, the hack is the current event and at least one
		// computer set is marked again.
		Assert.Equal(CafeEvents.Events.Hackers, CafeEvents.eventnow);
		Assert.Contains(GameObject.FindGameObjectsWithTag("PoorComSet"), c => c.GetComponent<FurnitureInfo>().EventOn);
	}

	[Fact]
	public void OutagesEndOnTheirOwn()
	{
		// Both outages run in one test, with Start and RunOut repeated for each cheat: Alpha6
		// marks a toilet and Alpha7 a computer set.
		foreach (string cheat in new[] { "Alpha6", "Alpha7" })
		{
			Start(cheat);
			Host.Frame();
			Assert.Contains(GameObject.FindGameObjectsWithTag(cheat == "Alpha6" ? "Toilet" : "PoorComSet"), c => c.GetComponent<FurnitureInfo>().EventOn);
			Assert.Equal(cheat == "Alpha6" ? "No Water." : "No Power.", B.Get<Text>("EventText").text);
			RunOut();
		}
	}
}
