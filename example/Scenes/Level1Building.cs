using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Layers from 9 up, as the build scripts' masks and numbers use them: placed items on 13 to 19, their areas on 20 to 23.</summary>
	static readonly string[] BuildLayers = { "Build", "Floor", "Wall", "Select", "PoorCom", "AvgCom", "BestCom", "PoorDining", "AvgDining", "BestDining", "Cubicle", "WorkersFloor", "GamingFloor", "DiningFloor", "RestroomFloor" };
	/// <summary>The mask of those layers; the item "WholeCubicle" stands on the layer "Cubicle".</summary>
	static int Mask(params string[] names) { return names.Aggregate(0, (m, n) => m | 1 << (9 + Array.IndexOf(BuildLayers, n.Replace("Whole", "")))); }
	static readonly string[] Items = { "PoorCom", "AvgCom", "BestCom", "PoorDining", "AvgDining", "BestDining", "WholeCubicle" };
	static readonly string[] Areas = { "WorkersFloor", "GamingFloor", "DiningFloor", "RestroomFloor" };

	/// <summary>
	/// The player with its camera and floor buttons, the three storeys with their floors, walls,
	/// stairs and build catalogue, the 2D, 3D and CCTV cameras, build mode's bar, cost box and
	/// delete bar, the expansion buttons and the unlock pop-up.
	/// </summary>
	static void Level1Building()
	{
		for (int i = 0; i < BuildLayers.Length; i++) Host.Layers[9 + i] = BuildLayers[i];
		foreach (string t in new[] { "Floor", "Wall", "Stairs", "Steps", "StepSide", "Pavement", "PlayerCam", "CCTV", "Com" }) Host.Tags.Add(t);
		GameObject canvas = B.Get("Canvas"), shop = B.Get("ShopInfo");

		// The player: first-person body, its camera, the floor buttons and the controller's cursor.
		GameObject player = B.Obj("Player", null, typeof(MeshRenderer), typeof(DestoryComponents), typeof(PlayerMovement), typeof(PlayerMovementXbox));
		player.transform.position = new Vector3(31.5f, 1.5f, 2f);
		player.transform.eulerAngles = new Vector3(0, -90f, 0);
		player.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		player.AddComponent<CapsuleCollider>().height = 3f;
		Camera playerCam = B.Tag(B.Obj("PlayerCam", player, typeof(Camera)), "PlayerCam").GetComponent<Camera>();
		playerCam.transform.localPosition = new Vector3(0, 0.8f, 0);
		PlayerMovement move = player.GetComponent<PlayerMovement>();
		GameObject day = B.UI("DayRunningMode", canvas);
		move.upBtn = B.Btn("FloorUp", day, move.TeleportUp).gameObject;
		move.downBtn = B.Btn("FloorDown", day, move.TeleportDown).gameObject;
		move.currLevel = B.Txt("CurrLevel", day, "1").gameObject;
		move.m_story = B.Off(B.Obj("StoryTrigger"));
		player.GetComponent<PlayerMovementXbox>().m_mouse = B.Img("VirtualMouse", canvas);
		Text pad = B.Txt("ControllerMsg", canvas);
		pad.gameObject.AddComponent<Timer>();
		pad.gameObject.AddComponent<CheckController>();
		B.Obj("MouseController", null, typeof(MouseController));
		B.Obj("TextureApply", null, typeof(TextureApply));
		B.Tag(B.Solid("Pavement", null, new Vector3(25f, -0.5f, 20f), new Vector3(70f, 1f, 70f)), "Pavement");

		// Cameras: the 2D one straight down over the lot, the 3D rig, four CCTV views a storey.
		Camera cam2d = B.Obj("Build2DCam", null, typeof(Camera), typeof(CameraBuildMode)).GetComponent<Camera>();
		// Perspective, as its zoom (moving along its view) and the box select's ray-to-ground sum take it.
		cam2d.transform.position = new Vector3(14f, 40f, 21f);
		cam2d.transform.eulerAngles = new Vector3(90f, 0, 0);
		cam2d.depth = 1;
		cam2d.enabled = cam2d.GetComponent<CameraBuildMode>().enabled = false;
		GameObject cam3d = B.Obj("Build3DCam", null, typeof(BuildMode3DCam));
		cam3d.transform.position = new Vector3(14f, 12f, -10f);
		Camera cam3dView = B.Obj("Cam3D", cam3d, typeof(Camera)).GetComponent<Camera>();
		cam3dView.transform.localEulerAngles = new Vector3(35f, 0, 0);
		cam3dView.depth = 1;
		cam3dView.enabled = cam3d.GetComponent<BuildMode3DCam>().enabled = false;
		GameObject[] cctv = new GameObject[3];
		for (int l = 0; l < 3; l++)
		{
			cctv[l] = B.Off(B.Obj("CCTVCamsL" + (l + 1)));
			for (int i = 0; i < 4; i++)
			{
				Camera c = B.Off(B.Tag(B.Obj("CCTV" + (l + 1) + "_" + i, cctv[l], typeof(Camera)), "CCTV")).GetComponent<Camera>();
				c.transform.position = new Vector3(i % 2 * 27f, 8f + 5f * l, i / 2 * 40f);
				c.transform.LookAt(new Vector3(14f, 5f * l, 21f));
				c.rect = new Rect(0.05f + i * 0.475f, 0.2f, 0.45f, 0.6f);
				c.depth = 2;
			}
		}

		// Build mode's panels.
		CurrentMode mode = B.Obj("CurrentMode", null, typeof(CurrentMode)).GetComponent<CurrentMode>();
		GameObject build = B.Off(B.UI("BuildMode", canvas, typeof(Image)));
		GameObject bar = B.UI("BuildBar", build, typeof(Image), typeof(ToggleGroup), typeof(MouseHoverOnCanvas), typeof(ShowBuildUIBar), typeof(ObjectStatsBuild));
		ToggleGroup tools = bar.GetComponent<ToggleGroup>();
		tools.allowSwitchOff = true;
		ShowBuildUIBar uiBar = bar.GetComponent<ShowBuildUIBar>();
		uiBar.panel = bar;
		uiBar.Build2DCam = cam2d;
		uiBar.Build3DCam = cam3d;
		uiBar.Build2DToggle = B.Img("Build2DToggle", bar);
		uiBar.Build3DToggle = B.Img("Build3DToggle", bar);
		uiBar.Build3DToggle.enabled = false;
		B.Btn("Build2D", bar, uiBar.ChangeTo2DMode);
		B.Btn("Build3D", bar, uiBar.ChangeTo3DMode);
		B.Btn("ExitBuild", bar, mode.ExitBuildMode);
		GameObject hide = uiBar.hideIn3D = B.UI("HideIn3D", bar);
		ObjectStatsBuild stats = bar.GetComponent<ObjectStatsBuild>();
		stats.showQualityPanel = B.Off(B.Img("QualityPanel", build).gameObject);
		B.Img("StatsImg", stats.showQualityPanel);
		B.Txt("StatsCost", stats.showQualityPanel);
		B.Txt("StatsExpenses", stats.showQualityPanel);
		Text costBox = B.Txt("CostBox", build);
		B.Img("CostBg", costBox.gameObject);
		B.Off(B.Txt("Warning", costBox.gameObject).gameObject);
		B.Off(costBox.gameObject);
		// The delete bar is the sell button itself: EditMode turns selling off and on through GetComponentInChildren<Button>.
		GameObject deleteBar = B.Off(B.Btn("Sell", build).gameObject);
		GameObject destruct = B.Off(B.Img("DestructMenu", build).gameObject);
		GameObject eod = B.UI("EODStatus", canvas);
		B.Btn("EnterBuild", eod, mode.EnterBuildMode, "Build");
		mode.errorMessage = B.Img("ErrorMessage", canvas).gameObject;
		B.Txt("ErrorText", mode.errorMessage, "Some items can't be reached");
		foreach (Graphic g in mode.errorMessage.GetComponentsInChildren<Graphic>()) g.color = Color.clear;

		// The day's side bar with the CCTV toggle, and the CCTV screen.
		ShowSideUIBar side = B.UI("SideBar", day, typeof(ShowSideUIBar)).GetComponent<ShowSideUIBar>();
		side.panel = B.Img("StatsBar", side.gameObject).gameObject;
		B.Btn("ShowStats", side.gameObject, side.ShowStatsBar);
		side.CCTVToggle = B.Tgl("CCTVToggle", side.gameObject);
		side.NotAvailable = B.Txt("NotAvailable", side.gameObject, "CCTV locked").gameObject;
		side.PlayerMoveCam = playerCam;
		side.cctvCamsL1 = cctv[0]; side.cctvCamsL2 = cctv[1]; side.cctvCamsL3 = cctv[2];
		side.showObj = side.panel;
		GameObject prog = side.progScreenUI = B.Off(B.UI("ProgScreenUI", canvas, typeof(ControlCams)));
		ControlCams control = prog.GetComponent<ControlCams>();
		control.maximizeBtn = B.Btn("MaximizeCam", prog, () => control.maximizeCam(0), "+").gameObject;
		control.nextCamBtn = B.Off(B.Btn("NextCam", prog, control.nextCam).gameObject);
		B.Btn("NextTwoCams", prog, side.nextTwoCams);
		B.Btn("PrevTwoCams", prog, side.prevTwoCams);

		// The storeys: floor, walls and the catalogue of what can be built there.
		StoreExpansion exp = B.UI("StoreExpansion", canvas, typeof(StoreExpansion)).GetComponent<StoreExpansion>();
		EditMode edit = B.Obj("Editing", null, typeof(EditMode)).GetComponent<EditMode>();
		Func<string, GameObject> load = n => Resources.Load<GameObject>(n);
		GameObject starter = B.Prefab("WallStarter", go => go.AddComponent<MeshRenderer>());
		GameObject[] levels = new GameObject[3], buttons = new GameObject[3], ends = new GameObject[3];
		var builders = new (Build1SpaceObject one, Build2SpacesObject two, BuildAreaObject area, BuildWallObject wall)[3];
		for (int l = 0; l < 3; l++)
		{
			// The storey object CustomerStoreyChecker and the saves name; the cafe may have made the first.
			GameObject level = levels[l] = B.Get("AllObjectImages&Costs" + (l + 1)) ?? B.Obj("AllObjectImages&Costs" + (l + 1));
			ends[l] = B.Obj("EndLevels" + (l + 1), level);
			if (l == 0)
				for (int e = 0; e <= 4; e++)
				{
					int x = e < 1 ? 9 : e < 3 ? 14 : 19, z = e < 2 ? 9 : e < 4 ? 19 : 28;
					GameObject f = Floor(e == 0 ? "Floor1" : "Expansion" + e, level, 0, -8.25f, -2.25f, x * 1.5f + 0.75f, z * 1.5f + 0.75f);
					if (e > 0) B.Off(f);
					// The wall each expansion takes down, on the edge it opens; the east ones with the door customers and the player come in by.
					if (e > 0) Wall("E" + e + "Wall", level, e % 2 == 1 ? new Vector3(new[] { 14.25f, 21.75f }[e / 2], 0, 21f) : new Vector3(14f, 0, new[] { 14.25f, 29.25f }[e / 2 - 1]), e % 2 == 1);
				}
			else
			{
				Floor("Floor" + (l + 1), level, 5f * l, -8.25f, -2.25f, 33.75f, 42.75f);
				Wall("L" + (l + 1) + "Wall", level, new Vector3(14f, 5f * l, -1.5f), false);
				B.Off(level);
			}
			GameObject stair = B.Off(B.Tag(B.Solid("StairsTo" + (l + 1), null, new Vector3(-6f, 2.5f * l, 3f * l), new Vector3(1.5f, 0.5f, 4f)), "Stairs"));
			B.Tag(B.Solid("Steps", stair, Vector3.up * 0.25f, new Vector3(1.4f, 0.2f, 4f)), "Steps");
			B.Tag(B.Solid("StepSide", stair, Vector3.right * 0.8f, new Vector3(0.1f, 1f, 4f)), "StepSide");

			GameObject btns = buttons[l] = B.UI("BuildButtons" + (l + 1), hide);
			Build1SpaceObject one = B.UI("Build1Space", btns, typeof(Build1SpaceObject)).GetComponent<Build1SpaceObject>();
			Build2SpacesObject two = B.UI("Build2Spaces", btns, typeof(Build2SpacesObject)).GetComponent<Build2SpacesObject>();
			GameObject wf = B.UI("BuildWallFloor", btns, typeof(BuildAreaObject), typeof(BuildWallObject));
			BuildAreaObject area = wf.GetComponent<BuildAreaObject>();
			BuildWallObject wall = wf.GetComponent<BuildWallObject>();
			builders[l] = (one, two, area, wall);
			one.objMasks = two.objMasks = wall.objMasks = Mask(Items);
			one.floorMasks = Mask("RestroomFloor");
			two.floorMasks = area.objMasks = Mask(Areas);
			area.floorMask = Mask("Floor");
			two.wallMask = wall.wallMask = Mask("Wall");
			wall.wallStarter = starter;
			foreach (string q in new[] { "AvgCom", "BestCom", "AvgDining", "BestDining" })
				typeof(Build2SpacesObject).GetField("build" + q).SetValue(two, B.UI("More" + q, btns));

			// The catalogue: the items, the areas and the wall, each with its prefabs, price and area.
			for (int i = 0; i < Items.Length + Areas.Length + 1; i++)
			{
				string n = i < Items.Length ? Items[i] : i < Items.Length + Areas.Length ? Areas[i - Items.Length] : "Wallpaper";
				int kind = i < 6 ? 2 : i == 6 ? 1 : i < 11 ? 3 : 4;
				Transform found = level.transform.Find(n + "s");
				GameObject dgo = found ? found.gameObject : B.Obj(n + "s", level);
				Details d = dgo.GetComponent<Details>() ?? dgo.AddComponent<Details>();
				d.costOfObj = new[] { 500, 1000, 2500, 300, 600, 1200, 200, 10, 10, 10, 10, 20 }[i];
				d.expensesPerDay = d.costOfObj / 20;
				d.area = i < 3 ? Details.AreaOfBuild.Gaming : i < 6 ? Details.AreaOfBuild.Dining : i == 6 ? Details.AreaOfBuild.Toilet : i < 11 ? new[] { Details.AreaOfBuild.Worker, Details.AreaOfBuild.Gaming, Details.AreaOfBuild.Dining, Details.AreaOfBuild.Toilet }[i - 7] : Details.AreaOfBuild.None;
				d.selectPrefab = Preview("Select" + kind, kind);
				d.notAvailablePrefab = Preview("Blocked" + kind, kind);
				// The cafe and the HUD (for the saves) make the prefabs; wall pieces also stand in the way.
				d.createPrefab = load(n);
				if (kind == 4 && l == 0) d.createPrefab.AddComponent<CreateNavMeshObstacles>();
				B.Tag(d.createPrefab, kind == 3 ? "Floor" : kind == 4 ? "Wall" : d.createPrefab.tag);
				if (kind < 3)
					// The prefab and the items the cafe already placed: a base flat on the floor over their cells, for the
					// build tools' rays from above; the item's body is its hover part, its user's place above the floor stays clear.
					foreach (GameObject g in dgo.transform.Cast<Transform>().Select(t => t.gameObject).Append(d.createPrefab))
					{
						BoxCollider box = g.GetComponent<BoxCollider>() ?? g.AddComponent<BoxCollider>();
						box.center = new Vector3(kind == 2 ? 0.75f : 0, -0.05f, 0);
						box.size = new Vector3(kind == 2 ? 2.8f : 1.3f, 0.1f, 1.3f);
					}
				else d.createPrefab.GetComponent<BoxCollider>().size = kind == 3 ? new Vector3(1.4f, 1f, 1.4f) : new Vector3(1.5f, 1f, 0.2f);
				Button b = B.Btn("Build" + n, btns, kind == 1 ? () => one.BuildObject(d.gameObject) : kind == 2 ? () => two.BuildObject(d.gameObject) : kind == 3 ? (UnityAction)(() => area.BuildFloor(d.gameObject)) : () => wall.BuildWall(d.gameObject));
				B.Raw("RawImage", b.gameObject);
				On(b.gameObject, () => stats.ShowStats(d.gameObject), stats.HideStats);
			}
			foreach (MonoBehaviour m in new MonoBehaviour[] { one, two, area, wall })
				foreach (string f in new[] { "Build2DCam", "toggleToReset", "showDeleteBar", "shopStats", "costBox", "editing" })
					m.GetType().GetField(f).SetValue(m, f == "Build2DCam" ? cam2d : f == "toggleToReset" ? (object)tools : f == "showDeleteBar" ? deleteBar : f == "shopStats" ? shop : f == "costBox" ? costBox.gameObject : edit.gameObject);
		}

		// The delete bar sells what EditMode holds and cancels what the builders hold.
		deleteBar.GetComponent<Button>().onClick.AddListener(() => { edit.DeleteObject(); foreach (var b in builders) { b.one.DeleteObject(); b.two.DeleteObject(); b.area.DeleteObject(); b.wall.DeleteObject(); } });
		B.Btn("SellAll", destruct, edit.SellAll);
		B.Btn("KeepAll", destruct, edit.hideMenu);
		edit.destructMenu = destruct;
		edit.allObjMasks = Mask(Items);
		edit.areaMasks = Mask(Areas);
		edit.oneSpaceObjMask = Mask("Cubicle");
		edit.twoSpacesObjMasks = Mask(Items.Take(6).ToArray());
		edit.floorMasks = Mask(Areas);
		edit.wallMask = Mask("Wall");
		edit.selectMask = Mask("Select");
		edit.Build2DCam = cam2d;
		edit.showDeleteBar = deleteBar;
		edit.BuildMode = build;
		edit.shopStats = shop;
		edit.toggleToReset = tools;
		edit.toHide = bar;
		edit.moveToggle = B.Tgl("MoveToggle", bar, tools);
		for (int l = 0; l < 3; l++)
			foreach (var f in new[] { ("buildingWallAndFloorDel", builders[l].area.gameObject), ("building1SpaceDel", builders[l].one.gameObject), ("building2SpaceDel", builders[l].two.gameObject) })
				typeof(EditMode).GetField(f.Item1 + (l + 1)).SetValue(edit, f.Item2);
		// Highlights of the placed computers and tables while their toggle is on.
		foreach (var (name, layer) in new[] { ("ShowComs", 13), ("ShowDinings", 16) })
		{
			Toggle t = B.Tgl(name, bar, tools);
			ShowBuildObjectUI show = B.UI(name + "Glow", t.gameObject, typeof(ShowBuildObjectUI)).GetComponent<ShowBuildObjectUI>();
			show.myToggle = t; show.myLevel = 1; show.myLayer = layer;
		}

		// Storeys and land: the level switch, the expansion buttons bought through UnlockNext.
		UnlockBuildItems unlock = shop.AddComponent<UnlockBuildItems>();
		unlock.cctvController = side.gameObject;
		GameObject expand = exp.BoxAreaExpand = B.UI("BoxAreaExpand", hide);
		exp.LandExpand = unlock.LandBtn = B.Btn("LandBtn", expand, () => { unlock.UnlockNext(); exp.DoExpandField(); }, "Expand land").gameObject;
		exp.LevelExpand = unlock.LvlBtn = B.Btn("LvlBtn", expand, () => { unlock.UnlockNext(); exp.DoExpandStorey(); }, "New storey").gameObject;
		On(unlock.LandBtn, unlock.ExpansionInfo, () => shop.GetComponent<FinancialInfoPerDay>().HideInfo());
		exp.UpBtn = B.Btn("LevelUp", hide, exp.GoUp).gameObject;
		exp.DownBtn = B.Btn("LevelDown", hide, () => exp.GoDown(cam2d)).gameObject;
		exp.LevelNum = B.Txt("LevelNum", hide, "1");
		exp.DeleteButtons = new List<GameObject> { deleteBar };
		exp.E1Walls = new List<GameObject> { B.Get("E1Wall") };
		exp.E2Walls = new List<GameObject> { B.Get("E2Wall") };
		exp.E3Walls = new List<GameObject> { B.Get("E3Wall") };
		exp.E4Walls = new List<GameObject> { B.Get("E4Wall") };
		exp.L2Walls = new List<GameObject> { B.Get("L2Wall") };
		exp.L3Walls = new List<GameObject> { B.Get("L3Wall") };
		exp.hideWallsForCheck = new List<GameObject>();
		exp.editing = edit.gameObject;
		exp.colliders = levels[0];
		exp.cam2d = cam2d;
		exp.cam3d = cam3d;
		exp.Level1 = levels[0]; exp.Level2 = levels[1]; exp.Level3 = levels[2];
		exp.EndLevels1 = ends[0]; exp.EndLevels2 = ends[1]; exp.EndLevels3 = ends[2];
		exp.Expansion1 = B.Get("Expansion1"); exp.Expansion2 = B.Get("Expansion2"); exp.Expansion3 = B.Get("Expansion3"); exp.Expansion4 = B.Get("Expansion4");
		exp.BuildButtons1 = buttons[0]; exp.BuildButtons2 = buttons[1]; exp.BuildButtons3 = buttons[2];
		exp.Entrance = B.Obj("EntranceView", levels[0]);
		exp.Register = B.Obj("RegisterView", levels[0]);
		exp.stairsTo2 = B.Get("StairsTo2");
		exp.stairsTo3 = B.Get("StairsTo3");
		exp.cm = mode.gameObject;
		exp.errorMessage = B.Img("PathErrorMessage", canvas).gameObject;
		B.Txt("PathErrorText", exp.errorMessage, "Path blocked");
		foreach (Graphic g in exp.errorMessage.GetComponentsInChildren<Graphic>()) g.color = Color.clear;
		// The agent that tries the paths to placed items, at the door.
		exp.testMoveObj = mode.testMoveObj = B.Obj("TestMoveObj", null, typeof(CreateNavMesh)).GetComponent<CreateNavMesh>();
		mode.testMoveObj.transform.position = new Vector3(27f, 0, 3f);

		mode.toggleToReset = tools;
		mode.CCTVToggle = side.CCTVToggle;
		mode.Build2DCam = cam2d;
		mode.Build3DCam = cam3d;
		mode.PlayerCam = playerCam;
		mode.DayRunningMode = day;
		mode.BuildMode = build;
		mode.eodStatus = eod;
		mode.mainCanvas = exp;
		mode.allFloorMat = new Material[5];

		// Day-gated unlocks: the better computers and tables, and the pop-up that tells of them.
		unlock.FurnitureImgs = new Sprite[4];
		Func<string, GameObject> btn = n => buttons[0].transform.Find("Build" + n).gameObject;
		Func<string, GameObject> det = n => levels[0].transform.Find(n + "s").gameObject;
		unlock.ListOfAvg = new[] { btn("AvgCom"), btn("AvgDining") };
		unlock.ListOfBest = new[] { btn("BestCom"), btn("BestDining") };
		unlock.ListOfAvgDetails = new[] { det("AvgCom"), det("AvgDining") };
		unlock.ListOfBestDetails = new[] { det("BestCom"), det("BestDining") };
		unlock.newAvgImg = new List<GameObject> { B.Off(B.Img("NewAvg", buttons[0]).gameObject) };
		unlock.newBestImg = new List<GameObject> { B.Off(B.Img("NewBest", buttons[0]).gameObject) };
		UnlockedItemUI popup = B.UI("UnlockedScreen", canvas, typeof(Image), typeof(UnlockedItemUI)).GetComponent<UnlockedItemUI>();
		popup.GetComponent<Image>().enabled = false;
		popup.unlockedUI = B.Off(B.Img("UnlockedUI", popup.gameObject).gameObject);
		popup.unlockedtext = B.Txt("UnlockedText", popup.unlockedUI).gameObject;
		B.Btn("CloseUnlocked", popup.unlockedUI, popup.CloseUnlockedBox, "OK");
		OldBuildTools(canvas, shop, playerCam);
	}

	/// <summary>
	/// The older build tools: a status bar whose Build button (BuildMode) turns on their own top-down
	/// camera and shows their bar, with the floor, computer, cubicle and add tools and the mover (Arrangement).
	/// </summary>
	static void OldBuildTools(GameObject canvas, GameObject shop, Camera playerCam)
	{
		Camera cam = B.Obj("OldBuildCam", null, typeof(Camera), typeof(CameraBuildMode)).GetComponent<Camera>();
		cam.transform.position = new Vector3(14f, 40f, 21f);
		cam.transform.eulerAngles = new Vector3(90f, 0, 0);
		cam.depth = 1;
		cam.enabled = cam.GetComponent<CameraBuildMode>().enabled = false;
		GameObject status = B.UI("Status", canvas), bar = B.UI("OldBuildBar", canvas);
		// The Build button carries BuildMode, so it stays out of the status bar it hides.
		Button build = B.Btn("OldBuild", canvas, null, "Build");
		BuildMode mode = build.gameObject.AddComponent<BuildMode>();
		mode.enabled = false;
		build.onClick.AddListener(mode.OnClickChangeCam);
		mode.Build = build;
		mode.Status = status;
		mode.BuildCam = cam;
		mode.PlayerMoveCam = playerCam;
		mode.Tables = B.Off(B.Tgl("Tables", bar).gameObject).GetComponent<Toggle>();
		Button[] btns = new[] { "Floors", "Walls", "Lights", "NextDay", "Delete" }.Select(n => B.Off(B.Btn(n, bar).gameObject).GetComponent<Button>()).ToArray();
		mode.Floors = btns[0]; mode.Walls = btns[1]; mode.Lights = btns[2]; mode.NextDay = btns[3]; mode.Delete = btns[4];

		GameObject tools = B.Obj("OldTools", null, typeof(Arrangement), typeof(BuildCom), typeof(BuildCubicle), typeof(BuildFloor), typeof(AddObject));
		Arrangement arr = tools.GetComponent<Arrangement>();
		BuildCom com = tools.GetComponent<BuildCom>();
		BuildCubicle cub = tools.GetComponent<BuildCubicle>();
		BuildFloor floor = tools.GetComponent<BuildFloor>();
		AddObject add = tools.GetComponent<AddObject>();
		arr.objMask = com.comMask = cub.cubicleMask = Mask(Items);
		floor.floorMask = Mask(Areas);
		arr.BuildCam = com.BuildCam = cub.BuildCam = floor.BuildCam = add.buildCam = cam;
		arr.shopStats = com.shopStats = cub.shopStats = floor.shopStats = shop;
		com.comToggleBtn = cub.comToggleBtn = floor.comToggleBtn = add.toggleBtn = mode.Tables;
		arr.showObject = B.Get("Select1");
		Transform storey = B.Get("AllObjectImages&Costs1").transform;
		(com.showPosObj, com.comObj, com.comObjParent, com.costOfCom) = (B.Get("Select2"), Resources.Load<GameObject>("PoorCom"), storey.Find("PoorComs").gameObject, 500);
		(cub.showPosObj, cub.cubicleObj, cub.cubicleObjParent, cub.costOfCubicle) = (B.Get("Select1"), Resources.Load<GameObject>("WholeCubicle"), storey.Find("WholeCubicles").gameObject, 200);
		(floor.showPosObj, floor.floorObj, floor.floorObjParent, floor.costOfTile) = (B.Get("Select3"), Resources.Load<GameObject>("GamingFloor"), storey.Find("GamingFloors").gameObject, 10);
		com.comBtn = B.Btn("OldCom", bar);
		Button cubBtn = B.Btn("OldCubicle", bar, cub.onClickBuildCubicle);
		mode.Floors.onClick.AddListener(floor.OnClickBuildFloor);
		On(com.comBtn.gameObject, () => arr.HoverOver(500), arr.HoverAway);
		On(cubBtn.gameObject, () => arr.HoverOver(200), arr.HoverAway);
		// The add tool's piece: a holder it moves, with the piece itself as the first child; a "Com" is placed once.
		add.prefab = B.Prefab("ComSection", go => B.Obj("Piece", B.Tag(go, "Com"), typeof(MeshRenderer)));
		add.addBtn = B.Btn("AddCom", bar);
		add.parentObj = storey.gameObject;
		add.BLboundary = B.Obj("BLboundary");
		add.BLboundary.transform.position = new Vector3(-8.25f, 0, -2.25f);
		add.TRboundary = B.Obj("TRboundary");
		add.TRboundary.transform.position = new Vector3(33.75f, 0, 42.75f);
		// Building shows the floor's price per tile over the Floors button.
		Building price = mode.Floors.gameObject.AddComponent<Building>();
		On(price.gameObject, () => price.HoverOver(10), price.HoverAway);
		(price.PopupText = B.Txt("PopupText", canvas)).enabled = false;
		arr.PopupText = B.Off(B.Img("PricePopup", canvas).gameObject);
		B.Txt("PriceText", arr.PopupText);
	}

	/// <summary>A storey's floor: a box a unit thick whose top is at the height, over the x and z range.</summary>
	static GameObject Floor(string name, GameObject parent, float y, float x0, float z0, float x1, float z1)
	{
		return B.Layer(B.Tag(B.Solid(name, parent, new Vector3((x0 + x1) / 2, y - 0.5f, (z0 + z1) / 2), new Vector3(x1 - x0, 1f, z1 - z0)), "Floor"), 10);
	}

	/// <summary>
	/// A wall on the saved wall layer: two levels deep with SavingObjects, as Serialization saves every wall.
	/// One along z is cut by a door 4 wide at z 1 to 5, on the way from the entries and the player's start.
	/// </summary>
	static GameObject Wall(string name, GameObject parent, Vector3 at, bool alongZ)
	{
		GameObject walls = parent.transform.Find("Walls") ? parent.transform.Find("Walls").gameObject : B.Obj("Walls", parent);
		GameObject wall = B.Layer(B.Tag(B.Solid(name, walls, at + Vector3.up * 1.5f, alongZ ? new Vector3(0.2f, 3f, 60f) : new Vector3(60f, 3f, 0.2f)), "Wall"), 11);
		wall.AddComponent<SavingObjects>();
		if (alongZ)
			foreach ((BoxCollider box, float z0, float z1) in new[] { (wall.GetComponent<BoxCollider>(), at.z - 30, 1f), (wall.AddComponent<BoxCollider>(), 5f, at.z + 30) })
				(box.center, box.size) = (new Vector3(0, 0, (z0 + z1) / 2 - at.z), new Vector3(0.2f, 3f, z1 - z0));
		return wall;
	}

	/// <summary>The preview (kind 1 and 2: one and two cells, 3 an area tile, 4 a wall piece), with a collider on the select layer.</summary>
	static GameObject Preview(string name, int kind)
	{
		return Resources.Load<GameObject>(name) ?? B.Prefab(name, go =>
		{
			B.Layer(go, 12).AddComponent<MeshRenderer>();
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = new Vector3(kind == 2 ? 0.75f : 0, 0.1f, 0);
			box.size = kind == 2 ? new Vector3(2.8f, 0.2f, 1.3f) : kind == 4 ? new Vector3(1.5f, 0.2f, 0.2f) : new Vector3(1.3f, 0.2f, 1.3f);
		});
	}

	/// <summary>Pointer enter and exit handlers, as the inspector's EventTrigger gives them.</summary>
	static void On(GameObject go, UnityAction enter, UnityAction exit)
	{
		EventTrigger trigger = go.AddComponent<EventTrigger>();
		foreach (EventTriggerType id in new[] { EventTriggerType.PointerEnter, EventTriggerType.PointerExit })
		{
			EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
			e.callback.AddListener(d => (id == EventTriggerType.PointerEnter ? enter : exit)());
			trigger.triggers.Add(e);
		}
	}
}
