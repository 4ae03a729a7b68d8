using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class BuildTests : EngineTest
{
	Player player;

	/// <summary>"Level1" freshly loaded and one frame run, with the money and statics a test rests on reset.</summary>
	void Begin()
	{
		Time.timeScale = 1f;
		// Other tests speed up the physics step; walking and the floor keys are read on it.
		Time.fixedDeltaTime = 0.02f;
		Cheats.unlocked = false;
		Serialization.saving = GameController.GamePause = false;
		Arrangement.isHovering = Arrangement.isBuilding = false;
		Debug.Quiet = true;
		player = new Player(TextWriter.Null);
		Host.LoadScene("Level1");
		Host.Exceptions.Clear();
		Host.Frame();
	}

	/// <summary>Clicks a button and gives what it cost.</summary>
	double Paid(string button) { double before = ShopStats.OverallInfo.Money; player.Do("click " + button); return before - ShopStats.OverallInfo.Money; }
	static GameObject Get(string name) { return GameObject.Find(name); }
	static Vector3 Screen(Vector3 world) { return B.Get<Camera>("Build2DCam").WorldToScreenPoint(world); }
	// The mouse to a ground point, then a frame more: the builders judge a spot partly from the frame before.
	void MouseAt(float x, float z) { Vector3 p = Screen(new Vector3(x, 0, z)); player.Do("mouse " + p.x + " " + p.y); Host.Frame(); }
	// A quick click: the mouse comes onto a ground point in the very frame the left button goes down.
	void PressAt(float x, float z) { Vector3 p = Screen(new Vector3(x, 0, z)); Input.SetMousePosition(new Vector3(p.x, p.y, 0)); player.Do("mousedown 0"); player.Do("mouseup 0"); }
	static string Warning() { GameObject w = B.Get("Warning"); return w.activeSelf ? w.GetComponent<Text>().text : ""; }
	static void NoExceptions() { Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions.Select(e => e.ToString()).Distinct().Take(3))); }

	[Fact]
	public void J28_BuildModeSwitchesCamerasAndPanels()
	{
		Begin();
		player.Do("click EnterBuild");
		Assert.True(CurrentMode.inBuildMode);
		Assert.True(B.Get<Camera>("Build2DCam").enabled);
		Assert.False(B.Get<Camera>("PlayerCam").enabled);
		Assert.True(B.Get("BuildMode").activeSelf);
		player.Do("click Build3D");
		Assert.True(B.Get<Camera>("Cam3D").enabled);
		Assert.False(B.Get<Camera>("Build2DCam").enabled);
		float z = B.Get("Build3DCam").transform.position.z;
		player.Do("hold W");
		player.Do("wait 1");
		player.Do("release W");
		Assert.True(B.Get("Build3DCam").transform.position.z > z + 4f);
		// The right button held and the mouse pushed up frame after frame: the view tips up to the vertical and no further.
		player.Do("mouse 640 100");
		player.Do("mousedown 1");
		foreach (int y in new[] { 300, 500, 700 }) player.Do("mouse 640 " + y);
		player.Do("mouseup 1");
		Assert.True(B.Get("Cam3D").transform.up.y > -0.01f, "upside down: " + B.Get("Cam3D").transform.up);
		player.Do("click Build2D");
		Assert.True(B.Get<Camera>("Build2DCam").enabled);
		Vector3 at = B.Get("Build2DCam").transform.position;
		player.Do("hold D");
		player.Do("wait 1");
		player.Do("release D");
		Assert.True(B.Get("Build2DCam").transform.position.x > at.x + 6f);
		B.Get("Build2DCam").transform.position = at;

		// A ring of wall pieces round a placed computer: it can't be reached, so leaving is refused with markers.
		Details walls = B.Get<Details>("Wallpapers");
		foreach (Vector2 p in new[] { new Vector2(-1.5f, 4.5f), new Vector2(0, 4.5f), new Vector2(1.5f, 4.5f), new Vector2(-1.5f, 6), new Vector2(1.5f, 6), new Vector2(-1.5f, 7.5f), new Vector2(0, 7.5f), new Vector2(1.5f, 7.5f) })
			UnityEngine.Object.Instantiate(walls.createPrefab, new Vector3(p.x, 0, p.y), Quaternion.identity).transform.parent = walls.transform;
		player.Do("wait 0.1");
		player.Do("click ExitBuild");
		Assert.True(CurrentMode.inBuildMode);
		Assert.True(B.Get<Image>("ErrorMessage").color.a > 0.9f);
		// The message fades out over about a hundred frames (issue 11 item 8: not thousands).
		Host.Run(110 * Host.FrameStep);
		Assert.True(B.Get<Image>("ErrorMessage").color.a <= 0f);
		GameObject marker = Host.Objects().Single(g => g.name == "Blocked2(Clone)" && g.activeInHierarchy);
		Assert.Equal(new Vector3(0, 0, 6), marker.transform.position);
		// One piece picked by its body, half a cell behind its pivot, and sold opens the ring; picking cleared the marker, and now leaving goes through.
		player.Do("unhover ExitBuild");
		MouseAt(0.3f, 3.75f);
		player.Do("mousedown 0");
		player.Do("mouseup 0");
		player.Do("wait 0.1");
		Assert.True(EditMode.hasObjectSelected);
		Assert.False(marker);
		Assert.Equal(20, -Paid("Sell"));
		player.Do("click ExitBuild");
		Assert.False(CurrentMode.inBuildMode);
		Assert.True(B.Get<Camera>("PlayerCam").enabled);
		Assert.False(B.Get("BuildMode").activeSelf);
		NoExceptions();
	}

	/// <summary>Lays a rectangle of area tiles from one cell to another with the area tool.</summary>
	void LayArea(string area, float x0, float z0, float x1, float z1)
	{
		player.Do("click Build" + area);
		MouseAt(x0, z0);
		player.Do("mousedown 0");
		MouseAt(x1, z1);
		player.Do("mouseup 0");
	}

	[Fact]
	public void J29_ItemsArePlacedAtTheMouseAndPaidFor()
	{
		Begin();
		player.Do("click EnterBuild");
		ShopStats.OverallInfo.Money = 5000;
		LayArea("GamingFloor", 0.3f, 0.3f, 6.3f, 3.3f);
		Assert.Equal(15, B.Get("GamingFloors").transform.childCount);
		Assert.Equal(4850, ShopStats.OverallInfo.Money);
		// Pressed in the frame the mouse comes onto a laid tile, no tile is laid on it.
		player.Do("click BuildGamingFloor");
		MouseAt(7.8f, 0.3f);
		PressAt(4.8f, 0.3f);
		player.Do("key Delete");
		Assert.Equal((15, 4850d), (B.Get("GamingFloors").transform.childCount, ShopStats.OverallInfo.Money));

		int coms = B.Get("PoorComs").transform.childCount;
		player.Do("click BuildPoorCom");
		MouseAt(1.8f, 1.8f);
		Assert.Equal("", Warning());
		player.Do("mousedown 0");
		player.Do("mouseup 0");
		GameObject com = B.Get("PoorComs").transform.GetChild(coms).gameObject;
		Assert.Equal(new Vector3(1.5f, 0, 1.5f), com.transform.position);
		Assert.Equal(4350, ShopStats.OverallInfo.Money);
		// The tool carries on with the next one: the same cell is taken, the lot's edge is outside the area.
		MouseAt(1.8f, 1.8f);
		Assert.Equal("Object is on top of another object", Warning());
		MouseAt(10.8f, 10.8f);
		Assert.Equal("Object is not in correct area", Warning());
		// Turned a little short of a full turn, its second cell is still the one beside it: next to the placed one, taken.
		player.Do("scroll -0.02");
		MouseAt(0.3f, 1.8f);
		Assert.Equal("Object is on top of another object", Warning());
		// Pressed in the frame the mouse leaves the area, it isn't put down there (the count below).
		MouseAt(4.8f, 1.8f);
		PressAt(10.8f, 10.8f);
		ShopStats.OverallInfo.Money = 100;
		MouseAt(4.8f, 1.8f);
		Assert.Equal("You do not have enough money.", Warning());
		player.Do("mousedown 0");
		player.Do("mouseup 0");
		Assert.Equal(coms + 1, B.Get("PoorComs").transform.childCount);
		player.Do("key Delete");

		// A row of wall from one cell to three cells along.
		ShopStats.OverallInfo.Money = 1000;
		player.Do("click BuildWallpaper");
		MouseAt(9.3f, 9.3f);
		player.Do("mousedown 0");
		MouseAt(13.8f, 9.3f);
		player.Do("mouseup 0");
		Assert.Equal(3, B.Get("Wallpapers").transform.childCount);
		Assert.Equal(940, ShopStats.OverallInfo.Money);
		// Laid again on itself, the row is refused and not charged; so is a cubicle on a cubicle's cell.
		player.Do("click BuildWallpaper");
		MouseAt(9.3f, 9.3f);
		player.Do("mousedown 0");
		MouseAt(13.8f, 9.3f);
		Assert.Equal("Object already exists", Warning());
		player.Do("mouseup 0");
		player.Do("key Delete");
		LayArea("RestroomFloor", 12.3f, 12.3f, 12.3f, 12.3f);
		player.Do("click BuildWholeCubicle");
		ClickAt(12.3f, 12.3f);
		MouseAt(12.3f, 12.3f);
		Assert.Equal("Object is on top of another object", Warning());
		player.Do("mousedown 0");
		player.Do("mouseup 0");
		Assert.Equal((3, 2, 730d), (B.Get("Wallpapers").transform.childCount, B.Get("WholeCubicles").transform.childCount, ShopStats.OverallInfo.Money));
		NoExceptions();
	}

	/// <summary>A left click at a ground point, the mouse held still.</summary>
	void ClickAt(float x, float z) { MouseAt(x, z); player.Do("mousedown 0"); player.Do("mouseup 0"); }

	[Fact]
	public void J30_PlacedItemsAreMovedRotatedAndSold()
	{
		Begin();
		player.Do("click EnterBuild");
		ShopStats.OverallInfo.Money = 5000;
		LayArea("GamingFloor", 0.3f, 0.3f, 6.3f, 3.3f);
		Transform coms = B.Get("PoorComs").transform;
		int n = coms.childCount;
		player.Do("click BuildPoorCom");
		ClickAt(1.8f, 1.8f);
		ClickAt(1.8f, 0.3f);
		player.Do("key Delete");
		GameObject a = coms.GetChild(n).gameObject, b = coms.GetChild(n + 1).gameObject;
		Assert.Equal(new Vector3(1.5f, 0, 0), b.transform.position);
		Assert.Equal(3850, ShopStats.OverallInfo.Money);

		// The highlight toggle lights the placed computers; the catalogue's hover shows the item's stats.
		player.Do("click ShowComs");
		player.Do("wait 0.1");
		Assert.True(a.GetComponentInChildren<Renderer>().material.IsKeywordEnabled("_EMISSION"));
		player.Do("click ShowComs");
		player.Do("wait 0.1");
		Assert.False(a.GetComponentInChildren<Renderer>().material.IsKeywordEnabled("_EMISSION"));
		player.Do("hover BuildBestCom");
		Assert.Equal("Cost: $2500", B.Get<Text>("StatsCost").text);
		player.Do("unhover BuildBestCom");
		Assert.False(B.Get("QualityPanel").activeSelf);

		// Picked, turned a quarter with the wheel and put down two cells on.
		ClickAt(1.8f, 1.8f);
		Assert.True(EditMode.hasObjectSelected && !a.activeSelf);
		player.Do("scroll 0.1");
		ClickAt(4.8f, 3.3f);
		Assert.True(a.activeSelf && !EditMode.hasObjectSelected);
		Assert.Equal(new Vector3(4.5f, 0, 3f), a.transform.position);
		Assert.Equal(90f, a.transform.eulerAngles.y, 1);
		// Picked again and sold: its price comes back.
		ClickAt(4.8f, 3.3f);
		Assert.Equal(500, -Paid("Sell"));
		Assert.False(a.activeSelf || EditMode.hasObjectSelected);

		// A box round the other one catches it with its tile; dragged a cell on, it lands there when let go.
		MouseAt(1.2f, -0.3f);
		player.Do("mousedown 0");
		MouseAt(1.8f, 0.3f);
		player.Do("mouseup 0");
		MouseAt(1.8f, 0.3f);
		Assert.True(EditMode.hasAreaSelected && !b.activeSelf);
		player.Do("mousedown 0");
		MouseAt(3.3f, 1.8f);
		player.Do("mouseup 0");
		ClickAt(12f, 12f);
		Assert.True(b.activeSelf && !EditMode.hasAreaSelected);
		Assert.Equal(new Vector3(3f, 0, 1.5f), b.transform.position);
		// Boxed again, a right click offers to sell the lot: the computer and the two tiles under it (its own moved onto another) are paid back.
		MouseAt(2.7f, 1.2f);
		player.Do("mousedown 0");
		MouseAt(3.3f, 1.8f);
		player.Do("mouseup 0");
		player.Do("mousedown 1");
		player.Do("mouseup 1");
		Assert.True(B.Get("DestructMenu").activeSelf);
		Assert.Equal(520, -Paid("SellAll"));
		player.Do("wait 0.1");
		Assert.False(b);
		NoExceptions();
	}

	[Fact]
	public void J30_AOneCellItemMovesOnlyOntoItsAreaAndIsNotSold()
	{
		Begin();
		player.Do("click EnterBuild");
		ShopStats.OverallInfo.Money = 5000;
		LayArea("RestroomFloor", 12.3f, 12.3f, 13.8f, 12.3f);
		player.Do("key Delete");
		GameObject cubicle = B.Get("WholeCubicles").transform.GetChild(0).gameObject;
		ClickAt(9.2f, 10.2f);
		Assert.True(EditMode.hasObjectSelected && !cubicle.activeSelf);
		// Selling is turned off for it.
		Assert.Equal(0, Paid("Sell"));
		// Off the restroom floor it isn't put down; on it, it is.
		ClickAt(6.3f, 6.3f);
		Assert.True(EditMode.hasObjectSelected && !cubicle.activeSelf);
		player.Do("scroll 0.1");
		ClickAt(13.8f, 12.3f);
		Assert.True(cubicle.activeSelf && !EditMode.hasObjectSelected);
		Assert.Equal(new Vector3(13.5f, 0, 12f), cubicle.transform.position);
		// Picked again and the move given up by taking another tool, it is back as it was, turned a quarter.
		ClickAt(13.8f, 12.3f);
		player.Do("click BuildWholeCubicle");
		player.Do("key Delete");
		Assert.True(cubicle.activeSelf);
		Assert.Equal(90f, cubicle.transform.eulerAngles.y, 1);
		NoExceptions();
	}

	[Fact]
	public void J31_OlderToolsPlaceMoveAndSell()
	{
		Begin();
		ShopStats.OverallInfo.Money = 5000;
		player.Do("click OldBuild");
		Assert.True(B.Get<Camera>("OldBuildCam").enabled && !B.Get<Camera>("PlayerCam").enabled && B.Get("Floors").activeSelf && !B.Get("Status").activeSelf);
		// Floors: the price shows over the button; a click fixes a corner, the next lays the rectangle, paid per tile.
		player.Do("click Floors");
		Assert.Equal("$10 per Unit", B.Get<Text>("PopupText").text);
		Transform tiles = B.Get("GamingFloors").transform, coms = B.Get("PoorComs").transform;
		int nTiles = tiles.childCount, nComs = coms.childCount;
		ClickAt(0.3f, 0.3f);
		ClickAt(3.3f, 1.8f);
		Assert.Equal(nTiles + 6, tiles.childCount);
		Assert.Equal(4940, ShopStats.OverallInfo.Money);
		// A computer and a cubicle, each bought where it is put.
		player.Do("click OldCom");
		player.Do("unhover OldCom");
		// A right click turns the computer a quarter before it is put down.
		player.Do("mousedown 1");
		player.Do("mouseup 1");
		ClickAt(1.8f, 1.8f);
		Assert.Equal(90f, coms.GetChild(nComs).eulerAngles.y, 1);
		// The tool carries on with the next, but short of money it puts nothing down and stops.
		ShopStats.OverallInfo.Money = 100;
		ClickAt(6.3f, 6.3f);
		Assert.Equal(nComs + 1, coms.childCount);
		Assert.False(Arrangement.isBuilding);
		ShopStats.OverallInfo.Money = 4440;
		Transform cubicles = B.Get("WholeCubicles").transform;
		int nCubicles = cubicles.childCount;
		player.Do("click OldCubicle");
		player.Do("unhover OldCubicle");
		ClickAt(4.8f, 0.3f);
		// A second cubicle, or a computer, on the cubicle's cell is refused and not charged.
		ClickAt(4.8f, 0.3f);
		player.Do("key Delete");
		player.Do("click OldCom");
		ClickAt(4.8f, 0.3f);
		player.Do("key Delete");
		Assert.Equal((nCubicles + 1, nComs + 1), (cubicles.childCount, coms.childCount));
		Assert.Equal(4240, ShopStats.OverallInfo.Money);
		Assert.Equal(new Vector3(4.5f, 0, 0), B.Get("WholeCubicles").transform.Cast<Transform>().Last().position);
		GameObject com = coms.GetChild(nComs).gameObject;
		Assert.Equal(new Vector3(1.5f, 0, 1.5f), com.transform.position);
		// The mover picks it up, turns it a quarter more with the right button and drops it on a free cell; picked again, Delete sells it.
		ClickAt(1.8f, 1.8f);
		MouseAt(4.8f, 3.3f);
		player.Do("mousedown 1");
		player.Do("mouseup 1");
		ClickAt(4.8f, 3.3f);
		Assert.Equal(new Vector3(4.5f, 0, 3f), com.transform.position);
		Assert.Equal(180f, com.transform.eulerAngles.y, 1);
		ClickAt(4.8f, 3.3f);
		player.Do("key Delete");
		Assert.Equal(4740, ShopStats.OverallInfo.Money);
		Assert.False(com);
		// The add tool's piece follows the mouse until a click puts it down; a second one is thrown away with Delete.
		player.Do("click AddCom");
		MouseAt(9.3f, 9.3f);
		player.Do("mousedown 1");
		player.Do("mouseup 1");
		ClickAt(9.3f, 9.3f);
		Transform piece = B.Get("ComSection(Clone)").transform;
		Assert.Equal(new Vector3(9f, 0, 9f), piece.position);
		Assert.Equal(90f, piece.eulerAngles.y, 1);
		player.Do("click AddCom");
		// The press on Delete doesn't put the piece down before the button takes it away.
		player.Do("hover Delete");
		player.Do("mousedown 0");
		player.Do("click Delete");
		player.Do("mouseup 0");
		Assert.Single(Host.Objects(), g => g.name == "ComSection(Clone)");
		player.Do("click NextDay");
		Assert.True(B.Get<Camera>("PlayerCam").enabled && !B.Get<Camera>("OldBuildCam").enabled && !B.Get("Floors").activeSelf);
		NoExceptions();
	}

	[Fact]
	public void J32_LandAndStoreysOpenAndArePaidFor()
	{
		Begin();
		player.Do("click EnterBuild");
		float y2d = B.Get("Build2DCam").transform.position.y, y3d = B.Get("Build3DCam").transform.position.y;
		FinancialInformation.FinancialInfo.DayCount = 48;
		ShopStats.OverallInfo.Money = 100000;
		player.Do("wait 0.1");
		// The day-gated pop-ups: the better furniture and the expansion notice.
		Assert.Contains(Host.Objects(), g => g.name == "UnlockedScreen(Clone)" && g.GetComponentInChildren<Text>().text.StartsWith("New Furniture Unlocked"));
		Assert.True(B.Get<Button>("BuildBestCom").interactable);
		int[] prices = { 1000, 2000, 5000, 10000 };
		for (int i = 1; i <= 4; i++)
		{
			Assert.Equal(prices[i - 1], Paid("LandBtn"));
			Assert.True(B.Get("Expansion" + i).activeSelf);
			Assert.False(B.Get("E" + i + "Wall").activeSelf);
		}
		Assert.False(B.Get("LandBtn").activeSelf);
		Assert.Equal(20000, Paid("LvlBtn"));
		Assert.Equal(2, StoreExpansion.TotalUnlockedLevels);
		Assert.Equal(2, StoreExpansion.CurrentLevel);
		FinancialInformation.FinancialInfo.DayCount = 84;
		player.Do("wait 0.1");
		// The third storey is charged its price too (it wasn't: issue 11, item 1).
		Assert.Equal(50000, Paid("LvlBtn"));
		Assert.Equal(3, StoreExpansion.TotalUnlockedLevels);
		player.Do("click ExitBuild");
		Assert.True(B.Get("AllObjectImages&Costs3").activeSelf);
		Assert.True(B.Get("StairsTo3").activeSelf);
		// Closed, the pop-ups leave the game running at the speed it had.
		while (Get("CloseUnlocked")) player.Do("click CloseUnlocked");
		float time = Time.time;
		player.Do("wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Time.time > time);
		// Build mode opens again on the ground floor, its cameras at the ground floor's height.
		player.Do("click EnterBuild");
		Assert.Equal((1, y2d, y3d), (StoreExpansion.CurrentLevel, B.Get("Build2DCam").transform.position.y, B.Get("Build3DCam").transform.position.y));
		NoExceptions();
	}

	[Fact]
	public void J34_WalkLookAndChangeFloors()
	{
		Begin();
		player.Do("click OpenCafe");
		player.Do("wait 0.2");
		GameObject me = B.Get("Player");
		// Off the door's line, the wall ahead stops the player; back on it, the player walks in onto the cafe's floor.
		foreach (string k in new[] { "D", "W" }) { player.Do("hold " + k); player.Do(k == "D" ? "wait 1.5" : "wait 2"); player.Do("release " + k); }
		Assert.True(me.transform.position.z > 6f, "walked " + me.transform.position);
		Assert.InRange(me.transform.position.x, 22.3f, 22.6f);
		Assert.Equal(1.5f, me.transform.position.y, 2);
		player.Do("hold A");
		player.Do("wait 1.5");
		player.Do("release A");
		Vector3 at = me.transform.position;
		player.Do("hold W");
		player.Do("wait 2");
		player.Do("release W");
		Assert.True(me.transform.position.x < at.x - 3f, "walked " + me.transform.position);
		float yaw = me.transform.eulerAngles.y;
		player.Do("hold Mouse1");
		player.Do("mouse 700 300");
		player.Do("mouse 800 300");
		player.Do("release Mouse1");
		Assert.NotEqual(yaw, me.transform.eulerAngles.y);
		// With a second storey open, PageUp and PageDown move between the floors.
		StoreExpansion.TotalUnlockedLevels = 2;
		B.Get("AllObjectImages&Costs2").SetActive(true);
		// Put down at 6.25 and 1.35, the body stands up out of the floor.
		player.Do("key PageUp");
		player.Do("wait 0.2");
		Assert.Equal(6.5f, me.transform.position.y, 2);
		Assert.Equal("2", B.Get<Text>("CurrLevel").text);
		player.Do("key PageUp");
		Assert.Equal(6.5f, me.transform.position.y, 2);
		player.Do("click FloorDown");
		player.Do("wait 0.2");
		Assert.Equal(1.5f, me.transform.position.y, 2);
		Assert.Equal("1", B.Get<Text>("CurrLevel").text);
		// With three, each press moves one floor: a press and its wait take 13 frames, so the presses
		// fall in turn on each of the six frames over which 60 frames meet 50 physics steps a second.
		StoreExpansion.TotalUnlockedLevels = 3;
		B.Get("AllObjectImages&Costs3").SetActive(true);
		for (int press = 0; press < 12; press++)
		{
			player.Do(press % 4 < 2 ? "key PageUp" : "key PageDown");
			player.Do("wait 0.18");
			Assert.True(new[] { "2", "3", "2", "1" }[press % 4] == B.Get<Text>("CurrLevel").text, "press " + press + ": floor " + B.Get<Text>("CurrLevel").text);
		}
		// Walked into a wall, the player still stands on the floor: PageUp takes it up (the wall had
		// cleared its footing for good).
		player.Do("hold W");
		player.Do("wait 2.5");
		player.Do("release W");
		player.Do("key PageUp");
		player.Do("wait 0.2");
		Assert.Equal("2", B.Get<Text>("CurrLevel").text);
		// The day ended up there puts the player back at its start on the first floor: the next day
		// PageUp goes to the second (it went to the third).
		player.Do("click EndDayBtn");
		while (!B.Get("EODUI").activeSelf) player.Do("wait 1");
		player.Do("click OpenCafe");
		player.Do("wait 0.2");
		player.Do("key PageUp");
		player.Do("wait 0.2");
		Assert.Equal("2", B.Get<Text>("CurrLevel").text);
		NoExceptions();
	}

	[Fact]
	public void J35_CctvViewsReplaceThePlayersCamera()
	{
		Begin();
		player.Do("click OpenCafe");
		Assert.False(B.Get<Toggle>("CCTVToggle").interactable);
		Cheats.unlocked = true;
		player.Do("wait 0.2");
		Cheats.unlocked = false;
		player.Do("click CCTVToggle");
		player.Do("wait 0.1");
		Assert.False(B.Get<Camera>("PlayerCam").enabled);
		Assert.True(B.Get("ProgScreenUI").activeSelf && B.Get("CCTVCamsL1").activeSelf);
		player.Do("click MaximizeCam");
		Assert.Equal(new Rect(0, 0, 1, 1), B.Get<Camera>("CCTV1_0").rect);
		Assert.False(B.Get<Camera>("CCTV1_1").enabled);
		player.Do("click NextCam");
		Assert.Equal(new Rect(0, 0, 1, 1), B.Get<Camera>("CCTV1_1").rect);
		Assert.False(B.Get<Camera>("CCTV1_0").enabled);
		player.Do("click MaximizeCam");
		Assert.True(B.Get<Camera>("CCTV1_0").enabled && B.Get<Camera>("CCTV1_1").rect.width < 1);
		Assert.Equal("+", B.Get("MaximizeCam").GetComponentInChildren<Text>().text);
		// The paging buttons move the shown floor's views, on the second floor too (they threw, then
		// moved the last unlocked floor's).
		player.Do("click NextTwoCams");
		Assert.True(B.Get<Camera>("CCTV1_1").rect.x < 0.1f && !B.Get<Camera>("CCTV1_0").enabled);
		player.Do("click PrevTwoCams");
		Assert.Equal(0.05f, B.Get<Camera>("CCTV1_0").rect.x, 3);
		StoreExpansion.TotalUnlockedLevels = 2;
		B.Get("AllObjectImages&Costs2").SetActive(true);
		player.Do("key PageUp");
		player.Do("wait 0.2");
		Assert.True(B.Get("CCTVCamsL2").activeSelf && !B.Get("CCTVCamsL1").activeSelf);
		player.Do("click NextTwoCams");
		Assert.True(B.Get<Camera>("CCTV2_1").rect.x < 0.1f && B.Get<Camera>("CCTV1_1").rect.x > 0.5f);
		player.Do("click CCTVToggle");
		player.Do("wait 0.1");
		Assert.True(B.Get<Camera>("PlayerCam").enabled);
		Assert.False(B.Get("ProgScreenUI").activeSelf);
		NoExceptions();
	}

	[Fact]
	public void J36_AControllerMovesTheCursor()
	{
		Begin();
		player.Do("click OpenCafe");
		player.Do("joystick Controller (XBOX 360 For Windows)");
		Assert.True(CheckController.m_connected);
		Assert.Equal("XBOX CONTROLLER CONNECTED", B.Get<Text>("ControllerMsg").text);
		Transform cursor = B.Get("VirtualMouse").transform;
		Vector3 at = cursor.position;
		player.Do("axis 360_HorizontalDPAD 1");
		player.Do("axis 360_VerticalDPAD 1");
		player.Do("wait 0.5");
		Assert.True(cursor.position.x > at.x + 40f && cursor.position.y > at.y + 40f);
		Assert.False(Cursor.visible);
		player.Do("axis 360_HorizontalDPAD 0");
		player.Do("axis 360_VerticalDPAD 0");
		player.Do("mouse 300 200");
		Assert.True(Cursor.visible);
		Assert.Equal(new Vector3(300, 200, 0), cursor.position);
		player.Do("joystick");
		Assert.False(CheckController.m_connected);
		Assert.Equal("XBOX CONTROLLER DISCONNECTED", B.Get<Text>("ControllerMsg").text);
		NoExceptions();
	}
}
