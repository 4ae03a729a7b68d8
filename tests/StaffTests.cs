using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class StaffTests : EngineTest
{
	/// <summary>"Level1" from the start, with the cafe opened from its start panel.</summary>
	static Player Cafe(bool open = true)
	{
		Debug.Quiet = true;
		Player p = new Player(TextWriter.Null);
		Host.LoadScene("Level1");
		Time.timeScale = 1;
		Host.Exceptions.Clear();
		if (open) p.Do("click OpenCafe");
		else Host.Frame();
		return p;
	}

	/// <summary>
	/// Runs until the condition holds, at most that many game seconds, the clock sped up as FastForward does;
	/// with the player given, a day's unlock that pops up is closed by them.
	/// </summary>
	static bool RunUntil(Func<bool> done, float seconds, Player p = null)
	{
		Time.timeScale = 4;
		for (float t = 0; t < seconds && !done(); t += Host.FrameStep * 4)
		{
			if (p != null && GameObject.Find("UnlockedUI")) { p.Do("click CloseUnlocked"); Time.timeScale = 4; }
			Host.Frame();
		}
		Time.timeScale = 1;
		return done();
	}

	/// <summary>The player stands over the collider looking down at it, and the mouse goes onto it.</summary>
	static void Aim(Player p, Collider c)
	{
		GameObject me = GameObject.Find("Player");
		me.transform.position = c.bounds.center + new Vector3(0, 5, 0);
		me.transform.eulerAngles = new Vector3(90, 0, 0);
		Vector3 s = Camera.allCameras.OrderByDescending(k => k.depth).First().WorldToScreenPoint(c.bounds.center);
		p.Do(FormattableString.Invariant($"mouse {s.x} {s.y}"));
	}

	[Fact]
	public void HiringChargesAThousandAndBringsANamedWorkerWithRestPlaceAndLevelOnHover()
	{
		Player p = Cafe();
		double money = ShopStats.OverallInfo.Money;
		p.Do("click OpenHireProgram");
		p.Do("click AddWaiter");
		Assert.Equal(money - 1000, ShopStats.OverallInfo.Money);
		GameObject waiter = GameObject.Find("Waiter(Clone)");
		EmployeesStats.TypeOfEmployee row = EmployeesStats.EmployeeList.List.Last();
		Assert.Equal(waiter, row.Employee);
		Assert.Contains(row.EmployeeName, NamesGenerator.names);
		Assert.Equal(2, EmployeesStats.WaiterTotal);
		Assert.Contains(GameObject.FindGameObjectsWithTag("WorkerRestingPlace"), r => r.transform.position == waiter.transform.position);

		Text level = waiter.GetComponentInChildren<WorkerLevelUI>().GetComponentInChildren<Text>();
		Assert.False(level.enabled);
		Aim(p, waiter.GetComponent<Collider>());
		Assert.True(level.enabled);
		Assert.Equal("LV. 1", level.text);
		p.Do("mouse 0 0");
		Assert.False(level.enabled);

		// Short of 1000, nothing is hired or charged.
		ShopStats.OverallInfo.Money = 999;
		p.Do("click AddTechnician");
		Assert.Equal(999, ShopStats.OverallInfo.Money);
		Assert.Single(GameObject.FindGameObjectsWithTag("Technician"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StaffPageListsSalariesAndKeepsTheLastOfAKind()
	{
		Player p = Cafe();
		p.Do("click OpenHireProgram");
		p.Do("click AddWaiter");
		// The finance pages are shown at the end of a day.
		B.Get<FinancialInformation>("ShopInfo").ShowStatistics();
		p.Do("click p4");
		Transform rows = GameObject.Find("EmployeeRows").transform;
		Assert.Equal(4, rows.childCount);
		Assert.Equal("Waiter(Lv1)", rows.GetChild(1).Find("Job").GetComponent<Text>().text);
		Assert.Contains("10.00", rows.GetChild(1).Find("Salary").GetComponent<Text>().text);
		Assert.StartsWith("Total Workers: 4, Total Salary: ", GameObject.Find("EmployeeTotals").GetComponent<Text>().text);
		Assert.Contains("40.00", GameObject.Find("EmployeeTotals").GetComponent<Text>().text);

		// The only cleaner's button is grey and refuses; of two waiters one can go.
		Button cleaner = rows.GetChild(0).Find("Button").GetComponent<Button>();
		Assert.False(cleaner.enabled);
		Assert.Equal(Color.grey, cleaner.GetComponent<Image>().color);
		p.Do("click EmployeeRows/EmployeeRow(Clone)/Button");
		Assert.Single(GameObject.FindGameObjectsWithTag("Cleaner"));
		Assert.StartsWith("You need at least one employee", B.Get<FinancialInfoPerDay>("ShopInfo").Information.text);
		p.Do("type EmployeeFilter Waiters");
		Assert.Equal(2, rows.childCount);
		Assert.StartsWith("Total Waiters: 2", GameObject.Find("EmployeeTotals").GetComponent<Text>().text);
		GameObject first = EmployeesStats.EmployeeList.List[1].Employee;
		p.Do("click EmployeeRows/EmployeeRow(Clone)/Button");
		Assert.False(first);
		Assert.Equal(1, EmployeesStats.WaiterTotal);
		Assert.Equal(new[] { 1, 2, 3 }, EmployeesStats.EmployeeList.List.Select(e => e.EmployeeID));
		Assert.Equal(1, rows.childCount);
		Assert.False(rows.GetChild(0).Find("Button").GetComponent<Button>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ClickingAWaitingTableSendsAWaiterWhoServesTheFood()
	{
		Player p = Cafe();
		WalkTo(p, 8);
		Waiter waiter = GameObject.Find("Waiter").GetComponent<Waiter>();
		// Each of the two tables in turn, once a customer waits at it: the player steps up to it and
		// clicks it, and the waiter goes to that one.
		Serving table = null, served = null;
		for (int n = 0; n < 2; n++, served = table)
		{
			Assert.True(RunUntil(() => !waiter.IsWorkerBusy() && (table = Object.FindObjectsOfType<Serving>().FirstOrDefault(t => t != served && t.IsWaiting())) != null, 300, p));
			int stock = CafeEvents.FoodStock;
			float xp = waiter.m_experience;
			WalkTo(p, table.transform.position.x + 6);
			Point(p, table.GetComponentInChildren<MouseOverTable>(), true);
			Assert.True(waiter.IsWorkerBusy());
			Assert.True(table.IsServing());
			float nearest = float.MaxValue;
			Assert.True(RunUntil(() => { nearest = Mathf.Min(nearest, Vector3.Distance(waiter.transform.position, table.transform.position)); return !waiter.IsWorkerBusy(); }, 30, p));
			Assert.True(nearest < 1.8f);
			Host.Frame();
			Assert.False(table.IsWaiting());
			Assert.True(CafeEvents.FoodStock < stock);
			Assert.Equal(xp + 25, waiter.m_experience);
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ClickingASmokingComputerSendsATechnicianWhoFixesIt()
	{
		Player p = Cafe();
		Computer com = Object.FindObjectsOfType<Computer>().First(c => c.IsAvailableToFix());
		com.SmokeCom();
		Host.Frame();
		ParticleEffect smoke = com.GetComponentsInChildren<ParticleEffect>().First(e => e.CompareTag("Smoke"));
		Assert.True(smoke.IsEnabled());
		// The player walks up to a computer, turns to its monitor, clicks it and turns back.
		Action<Computer> click = c =>
		{
			Transform monitor = c.GetComponentInChildren<MouseHoverOnCom>().transform, me = GameObject.Find("Player").transform;
			WalkTo(p, monitor.position.x + 2);
			Turn(p, monitor.position);
			Point(p, monitor, true);
			Turn(p, me.position + Vector3.left);
		};
		click(com);
		Tech tech = GameObject.Find("Technician").GetComponent<Tech>();
		Assert.True(tech.IsWorkerBusy());
		Assert.True(RunUntil(() => !tech.IsWorkerBusy(), 40, p));
		// A level 1 technician brings back a third of the condition: 16 + 16 of 50, past the smoke.
		Assert.Equal(32, com.GetCondition());
		Host.Frame();
		Assert.False(smoke.IsEnabled());
		Assert.Equal(25, tech.m_experience);

		// A call on a computer in use is dropped, and the computer is clicked again once it is free.
		Computer used = null;
		Assert.True(RunUntil(() => (used = Object.FindObjectsOfType<Computer>().FirstOrDefault(c => !c.IsAvailableToFix() && c.GetComponent<FurnitureInfo>().customer
			&& c.GetComponent<FurnitureInfo>().customer.transform.position == c.transform.position)) != null, 120, p));
		used.SmokeCom();
		MouseHoverOnCom.tutorialClicked = false;
		click(used);
		Assert.True(MouseHoverOnCom.tutorialClicked);
		Host.Frame();
		Assert.False(tech.IsWorkerBusy());
		Assert.True(RunUntil(() => used.IsAvailableToFix(), 120, p));
		click(used);
		Assert.True(tech.IsWorkerBusy());
		Assert.True(RunUntil(() => !tech.IsWorkerBusy(), 40, p));
		Assert.Equal(50, tech.m_experience);
		Assert.Empty(Host.Exceptions);
	}

	static Trash Litter(Vector3 at)
	{
		return Object.Instantiate(Resources.Load<GameObject>("Paper"), at, Quaternion.identity).GetComponent<Trash>();
	}

	[Fact]
	public void ClickingLitterSendsACleanerAndTheLitterFadesAway()
	{
		Player p = Cafe();
		WalkTo(p, 9);
		// Litter a customer dropped at their computer: the player steps up to it and clicks it.
		Trash paper = null;
		Assert.True(RunUntil(() => (paper = Object.FindObjectsOfType<Trash>().FirstOrDefault(t => Object.FindObjectsOfType<Computer>().Any(c => (c.transform.position - t.transform.position).magnitude < 0.1f))) != null, 200, p));
		WalkTo(p, paper.transform.position.x + 5);
		Point(p, paper, true);
		Cleaner cleaner = GameObject.Find("Cleaner").GetComponent<Cleaner>();
		Assert.True(cleaner.IsWorkerBusy());
		Assert.True(paper.IsCleaning());
		Assert.True(RunUntil(() => paper.IsCleaned(), 20, p));
		Assert.True(paper);
		int count = int.Parse(B.Get<Text>("TrashTxt").text);
		Assert.True(RunUntil(() => !paper, 10, p));
		Host.Frame();
		Assert.True(int.Parse(B.Get<Text>("TrashTxt").text) < count);

		// From level 2 a cleaner finds litter by himself, one piece after another of what lies about.
		cleaner.m_level = 2;
		Trash juice = Litter(new Vector3(6, 0, 2));
		Assert.True(RunUntil(() => !juice, 30 * Object.FindObjectsOfType<Trash>().Length, p));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LevelThreeCleanerLeavesNearbyLitterThatIsBeingCleanedToItsCleaner()
	{
		Cafe();
		Cleaner cleaner = GameObject.Find("Cleaner").GetComponent<Cleaner>();
		cleaner.m_level = 3;
		Trash mine = Litter(new Vector3(6, 0, 4)), theirs = Litter(new Vector3(6.5f, 0, 4));
		theirs.SetCleaning(true);
		Host.Frame();
		cleaner.AddQ(mine);
		Assert.True(RunUntil(() => mine.IsCleaned(), 20));
		Host.Frame();
		Assert.False(theirs.IsSurrounding());
		Assert.False(cleaner.IsWorkerBusy());
	}

	[Fact]
	public void MaintenancePanelReplacesBrokenComputersForTheirPrices()
	{
		Player p = Cafe(false);
		Computer[] coms = Object.FindObjectsOfType<Computer>();
		coms[0].BurstCom();
		coms[1].BurstCom();
		// After the first day the panel's button shows; the day's close counted the broken ones.
		FinancialInformation.FinancialInfo.DayCount = 1;
		B.Get<ShopStats>("ShopInfo").GetSpoiltComps();
		Host.Frame();
		MaintanceController mc = B.Get<MaintanceController>("ShopInfo");
		// Level1Building has the build-mode button the panel hides; it doesn't hand it over yet.
		if (!mc.BuildMode) mc.BuildMode = B.Get<Button>("EnterBuild");
		p.Do("click Maintainance");
		Assert.True(GameObject.Find("MaintancePage"));
		Assert.Equal("2 Spoilt", GameObject.Find("Pinfo").GetComponent<Text>().text);
		double money = ShopStats.OverallInfo.Money;
		p.Do("click PR");
		Assert.Equal(money - 100, ShopStats.OverallInfo.Money);
		Assert.Equal(1, coms.Count(c => c.GetCondition() == 0));
		Host.Frame();
		Assert.Equal("1 Spoilt", GameObject.Find("Pinfo").GetComponent<Text>().text);
		p.Do("click ReplaceAll");
		Assert.Equal(money - 200, ShopStats.OverallInfo.Money);
		Assert.All(coms, c => Assert.Equal(50, c.GetCondition()));
		Assert.False(GameObject.Find("ReplaceAll").GetComponent<Button>().enabled);
		p.Do("click Maintainance");
		Assert.False(GameObject.Find("MaintancePage"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EquipmentPageListsConditionAndUpkeep()
	{
		Player p = Cafe(false);
		Computer[] coms = Object.FindObjectsOfType<Computer>();
		coms[0].SmokeCom();
		B.Get<FinancialInformation>("ShopInfo").ShowStatistics();
		p.Do("click p3");
		Transform rows = GameObject.Find("EquipmentRows").transform;
		Assert.Equal(coms.Length, rows.childCount);
		Assert.Equal("Poor Computer", rows.GetChild(0).Find("Name").GetComponent<Text>().text);
		Assert.Equal(new[] { "Bad", "Good" }, rows.Cast<Transform>().Select(r => r.Find("Type").GetComponent<Text>().text).Distinct().OrderBy(t => t));
		int upkeep = (int)coms[0].GetComponent<FurnitureInfo>().expenses;
		Assert.Contains(upkeep + ".00", rows.GetChild(0).Find("Maintanance").GetComponent<Text>().text);
		Assert.StartsWith("Total Computers: " + coms.Length + ", Total Daily Cost: ", GameObject.Find("EquipmentTotals").GetComponent<Text>().text);
		Assert.Contains(upkeep * coms.Length + ".00", GameObject.Find("EquipmentTotals").GetComponent<Text>().text);
		p.Do("type EquipmentFilter Tables");
		Assert.Equal(GameObject.FindGameObjectsWithTag("PoorDineSet").Length, rows.childCount);
		Assert.Equal("-", rows.GetChild(0).Find("Type").GetComponent<Text>().text);
		p.Do("type EquipmentFilter Toilets");
		Assert.Equal(GameObject.FindGameObjectsWithTag("Toilet").Length, rows.childCount);
		Assert.StartsWith("Total Toliets: " + rows.childCount, GameObject.Find("EquipmentTotals").GetComponent<Text>().text);

		Assert.Empty(Host.Exceptions);
	}
}
