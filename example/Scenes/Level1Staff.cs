/*
 * Builds the staff side of the cafe: worker prefabs for three kinds, each also placing one
 * starting worker, plus the hire program, the staff and equipment pages and the maintenance panel.
 * The shop components are ensured first because the page and maintenance wiring below fetches them
 * with GetComponent. Drop, Row and On are small builders for dropdowns, hidden row templates and
 * EventTrigger entries. Bound turns FireRow and CannotFire into delegates closed over the row
 * template's objects, so the fire button's listeners carry their own button or script as the first
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	/// <summary>
	/// Staff and equipment: the worker prefabs and the starting crew (one of each kind, which the
	/// tutorial's hire quest counts past), their rest places, the hire program, the staff and
	/// equipment pages with their row templates, and the maintenance panel.
	/// </summary>
	static void Level1Staff()
	{
		GameObject shop = B.Get("ShopInfo"), canvas = B.Get("Canvas");
		foreach (string t in new[] { "Worker", "Technician", "Cleaner", "Waiter" }) Host.Tags.Add(t);
		B.Tag(B.Obj("WorkerNav"), "ParentNavObject");
		B.Prefab("WorkerRest", go => B.Tag(go, "WorkerRestingPlace").AddComponent<RestingPlace>());
		foreach (string m in new[] { "TechFix", "TechNoFix", "Serve", "NoServe" }) Host.RegisterAsset("Particles/" + m, B.Art<Material>(m));
		// Each component is added only when the shop lacks it, so one added by an earlier scene
		// step is reused rather than duplicated.
		foreach (Type t in new[] { typeof(EmployeesStats), typeof(EquipmentStats), typeof(NamesGenerator), typeof(ReplaceCom), typeof(MaintanceController), typeof(EmployeePage), typeof(EquipmentPage) })
			if (!shop.GetComponent(t)) shop.AddComponent(t);

		HireWorkers hire = B.UI("HireWorkers", canvas, typeof(HireWorkers)).GetComponent<HireWorkers>();
		hire.shopStats = shop;
		hire.comScreenUI = B.UI("HireMenu", hire.gameObject);
		hire.progScreenUI = B.Off(B.UI("HireProgram", hire.gameObject));
		B.Btn("OpenHireProgram", hire.comScreenUI, hire.OpenHireProgram, "Hire Staff");
		B.Btn("AddJanitor", hire.progScreenUI, hire.AddJanitor, "Hire Cleaner $1000");
		B.Btn("AddWaiter", hire.progScreenUI, hire.AddWaiter, "Hire Waiter $1000");
		B.Btn("AddTechnician", hire.progScreenUI, hire.AddTechnician, "Hire Technician $1000");
		// The last argument is the starting worker's z: the cleaner stands at (10, 0, 4), the
		// technician at (10, 0, 7) and the waiter at (10, 0, 10).
		hire.janitorObj = WorkerPrefab(typeof(Cleaner), "Cleaner", ShopStats.WorkersSalary.Cleaner, 4f);
		hire.waiterObj = WorkerPrefab(typeof(Waiter), "Waiter", ShopStats.WorkersSalary.Waiter, 10f);
		hire.technicianObj = WorkerPrefab(typeof(Tech), "Technician", ShopStats.WorkersSalary.Technician, 7f);

		// The staff page (FinancialInformation's EmployeePage): the filter, the totals and a row per worker.
		GameObject pages = B.Get("FinancialPages") ?? canvas;
		EmployeePage ep = shop.GetComponent<EmployeePage>();
		// An existing EmployeePage is reused; otherwise one is built hidden under FinancialPages,
		// or under the canvas when FinancialPages is absent.
		GameObject staff = B.Get("EmployeePage") ?? B.Off(B.UI("EmployeePage", pages));
		// Option indices follow the argument order, so 0 is "All" and 3 is "Waiters"; the handler
		// itself ignores the index.
		ep.list = Drop("EmployeeFilter", staff, ep.UpdateList, "All", "Technicians", "Cleaners", "Waiters");
		ep.Info = B.Txt("EmployeeTotals", staff);
		ep.scrolllength = B.UI("EmployeeScroll", staff, typeof(Scrollbar)).GetComponent<Scrollbar>();
		ep.ShowList = B.UI("EmployeeRows", staff);
		ep.EmployeeInfo = Row("EmployeeRow", staff, "Num", "Name", "Job", "Salary");
		// The fire button is off until the page finds more than one worker of the row's kind.
		Button fire = B.Btn("Button", ep.EmployeeInfo, null, "Fire");
		fire.enabled = false;
		// The row's button script shares the page's filter dropdown.
		EmployeeListButtons elb = fire.gameObject.AddComponent<EmployeeListButtons>();
		elb.list = ep.list;
		fire.onClick.AddListener(Bound<UnityAction>(fire.gameObject, nameof(FireRow)));
		// No eventID is set, so the entry uses EventTrigger.Entry's default event type.
		EventTrigger.Entry refuse = new EventTrigger.Entry();
		refuse.callback.AddListener(Bound<UnityAction<BaseEventData>>(elb, nameof(CannotFire)));
		fire.gameObject.AddComponent<EventTrigger>().triggers.Add(refuse);

		// The equipment page (ObjectPage): computers, tables or toilets with condition and upkeep.
		EquipmentPage eq = shop.GetComponent<EquipmentPage>();
		GameObject objects = B.Get("ObjectPage") ?? B.Off(B.UI("ObjectPage", pages));
		eq.PageDropDown = Drop("EquipmentFilter", objects, eq.UpdateNewList, "Computers", "Tables", "Toilets");
		eq.Info = B.Txt("EquipmentTotals", objects);
		eq.scrolllength = B.UI("EquipmentScroll", objects, typeof(Scrollbar)).GetComponent<Scrollbar>();
		eq.ShowList = B.UI("EquipmentRows", objects);
		eq.List = Row("EquipmentRow", objects, "Num", "Name", "Type", "Maintanance");
		foreach (string p in new[] { "p3", "p4" })
		{
			// Checking B.Get first skips a missing p3 or p4 instead of asking for its Button; p3
			// refreshes the equipment list and p4 starts the staff page.
			Button b = B.Get(p) ? B.Get<Button>(p) : null;
			if (b) b.onClick.AddListener(p == "p3" ? (UnityAction)eq.UpdateNewList : ep.StartPage);
		}

		// The maintenance panel: replace one, as many as money covers, or all broken computers of a grade.
		MaintanceController mc = shop.GetComponent<MaintanceController>();
		// OpenCafe is the start button Level1Hud puts on StartUI; without it StartDay stays
		// unassigned.
		if (B.Get("OpenCafe")) mc.StartDay = B.Get<Button>("OpenCafe");
		foreach (string t in new[] { "txt", "stats" }) if (!B.Get(t)) B.Txt(t, canvas);
		GameObject page = B.Off(B.UI("MaintancePage", canvas));
		foreach (string t in new[] { "Pinfo", "Ainfo", "Binfo" }) B.Txt(t, page);
		// Each tuple is the button name, its click, the price shown on pointer enter and the help
		// shown on the same enter.
		var buttons = new (string, UnityAction, UnityAction, UnityAction)[]
		{
			("PR", mc.ReplacePC, mc.UpdatePCPrice, mc.RepairOneCompBtn), ("PRA", mc.ReplaceMaxPC, mc.UpdateMaxPCPrice, mc.RepairMaxCompBtn),
			("AR", mc.ReplaceAC, mc.UpdateACPrice, mc.RepairOneCompBtn), ("ARA", mc.ReplaceMaxAC, mc.UpdateMaxACPrice, mc.RepairMaxCompBtn),
			("BR", mc.ReplaceBC, mc.UpdateBCPrice, mc.RepairOneCompBtn), ("BRA", mc.ReplaceMaxBC, mc.UpdateMaxBCPrice, mc.RepairMaxCompBtn),
			("ReplaceAll", mc.ReplaceAllItems, mc.UpdateReplaceAllCost, mc.RepairAllEquipments),
		};
		foreach ((string name, UnityAction click, UnityAction price, UnityAction help) in buttons)
		{
			Button b = B.Btn(name, page, click);
			// The button's first child is its label, renamed from the button name, so "PR" becomes
			// "PRT" and "ReplaceAll" becomes "ReplaceAllTxt".
			b.transform.GetChild(0).name = name == "ReplaceAll" ? "ReplaceAllTxt" : name + "T";
			On(b.gameObject, EventTriggerType.PointerEnter, price, help);
			// On exit, ReplaceAll cancels its cost display while every other button restores the
			// price through UpdatePrice.
			On(b.gameObject, EventTriggerType.PointerExit, name == "ReplaceAll" ? (UnityAction)mc.CancelUpdateReplaceAllCost : mc.UpdatePrice);
		}
		Button open = B.Btn("Maintainance", canvas, mc.Toggle, "Maintenance");
		MaintenanceBtnScript look = open.gameObject.AddComponent<MaintenanceBtnScript>();
		// This listener is added after mc.Toggle, so a click toggles the panel first and then the
		// button's look.
		open.onClick.AddListener(look.ToggleBtn);
		On(open.gameObject, EventTriggerType.PointerEnter, look.UpdateHighlight);
		On(open.gameObject, EventTriggerType.PointerExit, look.UpdateNormal);
		On(open.gameObject, EventTriggerType.PointerDown, look.UpdatePressed);
	}

	/// <summary>A worker of one kind, registered for HireWorkers, and the one the cafe starts with at x 10 of its kind's row.</summary>
	static GameObject WorkerPrefab(Type role, string tag, ShopStats.WorkersSalary salary, float row)
	{
		GameObject prefab = B.Prefab("Workers/" + tag, go =>
		{
			B.Tag(go, tag).AddComponent<Timer>();
			go.AddComponent(role);
			EmployeeInfo info = go.AddComponent<EmployeeInfo>();
			go.AddComponent<CreateNavMesh>();
			go.AddComponent<MouseHoverOnWorker>();
			go.AddComponent<Animation>();
			go.AddComponent<CapsuleCollider>().center = Vector3.up;
			info.Salary = salary;
			info.listofclothes = new Sprite[3];
			info.body = B.Obj("WorkerBody", go, typeof(SkinnedMeshRenderer));
			// Only the level-1 tool starts active; the level-2 and level-3 tools start hidden.
			info.listofobjs = new[] { B.Obj("ToolLv1", go), B.Off(B.Obj("ToolLv2", go)), B.Off(B.Obj("ToolLv3", go)) };
			foreach (string p in new[] { "Thoughts", "LevelPart" }) B.Obj(p, go, typeof(ParticleSystem), typeof(ParticleEffect));
			// Only the technician gets the glow light.
			if (role == typeof(Tech)) B.Obj("WorkerGlow", go, typeof(Light), typeof(LightGlow));
			GameObject ui = B.UI("WorkerLevelUI", go, typeof(WorkerLevelUI));
			foreach (Graphic g in new Graphic[] { B.Txt("WorkerLevel", ui), B.Img("LevelBarFull", ui), B.Img("LevelBar", ui) }) g.enabled = false;
		});
		// The instance is renamed to the tag, so the starting worker is named "Cleaner" rather
		// than "Workers/Cleaner(Clone)".
		Object.Instantiate(prefab, new Vector3(10f, 0f, row), Quaternion.identity).name = tag;
		return prefab;
	}

	/// <summary>A list row template: hidden, with a text per column.</summary>
	static GameObject Row(string name, GameObject parent, params string[] columns)
	{
		// The row template starts inactive, so the page's copies are the only rows shown.
		GameObject row = B.Off(B.UI(name, parent));
		foreach (string c in columns) B.Txt(c, row);
		return row;
	}

	static Dropdown Drop(string name, GameObject parent, UnityAction changed, params string[] options)
	{
		Dropdown d = B.UI(name, parent, typeof(Dropdown)).GetComponent<Dropdown>();
		d.AddOptions(new List<string>(options));
		d.onValueChanged.AddListener(_ => changed());
		return d;
	}

	static void On(GameObject go, EventTriggerType id, params UnityAction[] calls)
	{
		EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
		// The foreach variable is fresh on each iteration, so each wrapper calls its own action
		// and all of them run in argument order.
		foreach (UnityAction a in calls) e.callback.AddListener(_ => a());
		(go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>()).triggers.Add(e);
	}

	// The row button's inspector listeners: bound to the template's own objects, so each row's copy
	// calls with its own button, as Instantiate remaps them.
	static T Bound<T>(object target, string method) where T : class
	{
		// CreateDelegate with a static method and a target closes the delegate over its first
		// parameter: FireRow(GameObject) becomes a parameterless UnityAction, and CannotFire keeps
		// only BaseEventData. GetMethod looks the name up among non-public statics, so an overload
		// of either name would make the lookup ambiguous.
		return (T)(object)Delegate.CreateDelegate(typeof(T), target, typeof(Scenes).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static));
	}
	/// <summary>
	/// The button passed in tells EmployeePage which row's worker to fire; FindObjectOfType takes
	/// the first active EmployeePage it finds.
	/// </summary>
	static void FireRow(GameObject btn) { Object.FindObjectOfType<EmployeePage>().FireWorkerFromAll(btn); }
	static void CannotFire(EmployeeListButtons btn, BaseEventData data) { btn.CannotFireEmployee(); }
}
