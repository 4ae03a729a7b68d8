using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	/// <summary>
	/// The cafe floor: the two entries that spawn customers, the customer prefab, the starting
	/// computers, dining sets and toilet under the first storey's build items (with the prefabs
	/// Serialization and the build catalogue load by name), the register and cashier, litter, and the
	/// customer HUD with its hover box.
	/// </summary>
	static void Level1Cafe()
	{
		GameObject shop = B.Get("ShopInfo"), canvas = B.Get("Canvas");
		foreach (string t in new[] { "Customer", "Entry", "CustomerList", "TrashList", "Trash", "Register", "Toilet", "Smoke", "Explosion", "CustomerInfo", "Thief", "PlayerCam",
			"PoorComSet", "AvgComSet", "BestComSet", "PoorDineSet", "AvgDineSet", "BestDineSet", "Waiter", "Technician", "Cleaner" }) Host.Tags.Add(t);
		B.Tag(B.Obj("CustomerList"), "CustomerList");
		if (!B.Get("TrashList")) B.Tag(B.Obj("TrashList"), "TrashList");

		// Litter: Paper and JuiceBox, which RubbishGenerator drops into TrashList.
		Func<string, GameObject> trash = n => B.Prefab(n, go =>
		{
			B.Tag(go, "Trash").AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.2f, 0.4f);
			go.AddComponent<Light>();
			go.AddComponent<FadeGameObjects>();
			go.AddComponent<Trash>();
			go.AddComponent<MouseHoverOnTrash>();
			if (n == "JuiceBox") B.Obj("Straw", go, typeof(MeshRenderer));
		});
		GameObject customer = CustomerPrefab(trash("Paper"), trash("JuiceBox"));

		// Two entries on the pavement east of the cafe; each is also the other's exit. Between them the
		// special creation point the customer cheat sends from, which spawns no customers of its own and is no spawned customer's exit.
		foreach (float z in new[] { -4f, 10f, 3f })
		{
			CustomerFactory f = B.Tag(B.Obj("Entry" + (z < 0 ? "South" : z > 5 ? "North" : "Special")), "Entry").AddComponent<CustomerFactory>();
			f.transform.position = new Vector3(20, 0, z);
			f.Teen = f.Adult = f.Senior = customer;
			f.Clothes = new Sprite[3];
			f.SpecialCreationPoint = z == 3f;
		}

		// The furniture prefabs by the names the saves and the catalogue load, on SavingObjects' layers.
		string[] q = { "Poor", "Avg", "Best" };
		for (int i = 0; i < 3; i++)
		{
			int k = i;
			B.Prefab(q[k] + "Com", go => ComputerSet(B.Layer(go, 13 + k, q[k] + "Com"), q[k] + "ComSet"));
			B.Prefab(q[k] + "Dining", go => DiningSet(B.Layer(go, 16 + k, q[k] + "Dining"), q[k] + "DineSet"));
		}
		B.Prefab("WholeCubicle", go => Cubicle(B.Layer(go, 19, "Cubicle")));

		// The first storey: placed items sit under their build item (Details), which sits under the
		// storey CustomerStoreyChecker and Serialization name.
		GameObject storey = B.Get("AllObjectImages&Costs1") ?? B.Obj("AllObjectImages&Costs1");
		Action<string, Vector3> place = (n, at) =>
		{
			GameObject details = B.Get(n + "s") ?? B.Obj(n + "s", storey, typeof(Details));
			GameObject item = Object.Instantiate((GameObject)Resources.Load(n), at, Quaternion.identity);
			item.name = n;
			item.transform.SetParent(details.transform, true);
		};
		for (int i = 0; i < 4; i++) place("PoorCom", new Vector3(-6 + 3 * i, 0, 6));
		for (int i = 0; i < 2; i++) place("PoorDining", new Vector3(-6 + 4 * i, 0, 0));
		place("WholeCubicle", new Vector3(9, 0, 10));

		// The register with its money particle, and the cashier behind it.
		GameObject register = B.Tag(B.Obj("Register"), "Register");
		register.transform.position = new Vector3(12, 0, 1);
		register.AddComponent<Register>();
		GameObject till = B.Obj("Register", register, typeof(AudioSource));
		B.Obj("Particle", till, typeof(ParticleSystem), typeof(ParticleSystemRenderer));
		CashierAI cashier = B.Obj("Cashier", null, typeof(Animation)).AddComponent<CashierAI>();
		cashier.transform.position = new Vector3(13, 0, 1);
		cashier.anim = cashier.GetComponent<Animation>();
		cashier.smile = B.Obj("Smile", cashier.gameObject);
		cashier.shock = B.Off(B.Obj("Shock", cashier.gameObject));

		// The HUD: customers in over computers, the customer info panel and its notification.
		GameObject hud = B.UI("CustomerHUD", canvas);
		B.Txt("CustomerCount", hud).gameObject.AddComponent<CustomerUI>().txt = B.Get<Text>("CustomerCount");
		CustomerInfoUI info = hud.AddComponent<CustomerInfoUI>();
		info.Infobtn = B.Btn("Infobtn", hud, info.ShowAllInfo, "Customers").GetComponent<Image>();
		EventTrigger et = info.Infobtn.gameObject.AddComponent<EventTrigger>();
		foreach (EventTriggerType id in new[] { EventTriggerType.PointerEnter, EventTriggerType.PointerExit })
		{
			EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
			e.callback.AddListener(id == EventTriggerType.PointerEnter ? (UnityAction<BaseEventData>)(d => info.HighlightColor()) : d => info.SetBackColor());
			et.triggers.Add(e);
		}
		info.CustomerInfo = B.Off(B.Img("CustomerInfoPanel", hud).gameObject);
		B.Btn("HideAllInfo", info.CustomerInfo, info.HideAllInfo, "Close");
		info.WaitingForFoodTxt = B.Txt("WaitingForFoodTxt", info.CustomerInfo);
		info.Eatingtxt = B.Txt("Eatingtxt", info.CustomerInfo);
		info.GamingTxt = B.Txt("GamingTxt", info.CustomerInfo);
		info.PeeingTxt = B.Txt("PeeingTxt", info.CustomerInfo);
		info.CompSpoilttxt = B.Txt("CompSpoilttxt", info.CustomerInfo);
		info.CompSpoilingtxt = B.Txt("CompSpoilingtxt", info.CustomerInfo);
		info.SpoilingImg = B.Raw("SpoilingImg", info.CustomerInfo);
		info.WaitingImg = B.Raw("WaitingImg", info.CustomerInfo);
		info.NotificationInfo = B.Off(B.Img("NotificationInfo", hud).gameObject);
		info.Notifytxt = B.Txt("Notifytxt", info.NotificationInfo);

		// The hover box NeedsStatusBar fills: type, needs bars and a thought.
		CustomerNeedsScript needs = B.Tag(B.UI("CustomerNeeds", canvas), "CustomerInfo").AddComponent<CustomerNeedsScript>();
		needs.gameObject.AddComponent<AllThoughts>();
		needs.ShopInfo = shop;
		if (!shop.GetComponent<MouseController>()) shop.AddComponent<MouseController>();
		needs.TextInfo = B.UI("TextInfo", needs.gameObject);
		needs.area = B.Raw("area", needs.TextInfo);
		needs.Information = B.Txt("Information", needs.TextInfo);
		needs.Customerstats = B.UI("Customerstats", needs.TextInfo);
		needs.Customertypetxt = B.Txt("Customertypetxt", needs.Customerstats);
		needs.CustomerType = B.Img("CustomerType", needs.Customerstats).gameObject;
		needs.Food = B.Img("Food", needs.Customerstats).gameObject;
		needs.Toilet = B.Img("Toilet", needs.Customerstats).gameObject;
		needs.Environment = B.Img("Environment", needs.Customerstats).gameObject;
	}

	/// <summary>The customer: looks, needs, visit and HUD scripts, and the body parts they find by path.</summary>
	static GameObject CustomerPrefab(GameObject paper, GameObject juice)
	{
		return B.Prefab("Customer", go =>
		{
			B.Tag(go, "Customer");
			// The body from the knees up: litter dropped at its feet stays in sight from a few steps away.
			CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
			(capsule.center, capsule.height) = (new Vector3(0, 1.2f, 0), 1.6f);
			go.AddComponent<AudioSource>();
			// CreateNavMesh adds the agent in its Start, before SpeedControl's sets its speed.
			foreach (Type t in new[] { typeof(CustomerAnimationList), typeof(CustomerTypes), typeof(CreateNavMesh), typeof(CustomerInformation), typeof(CustomerHunger), typeof(CustomerToliet),
				typeof(CustomerClothesSetting), typeof(EyesMovement), typeof(SpeedControl), typeof(CustomerFeedbackUI), typeof(NeedsStatusBar), typeof(RubbishGenerator), typeof(CustomerRemarks), typeof(CustomerStoreyChecker) })
				go.AddComponent(t);
			GameObject body = B.Obj("Customer", go, typeof(Animation), typeof(SetAnimationSpeed), typeof(animSpeed));
			body.GetComponent<SetAnimationSpeed>().initspeed = 4.5f;
			body.GetComponent<animSpeed>().anim = body.GetComponent<Animation>();
			B.Obj("Body", body, typeof(MeshRenderer));
			foreach (string h in new[] { "Teen/TeenHead1", "Teen/TeenHead2", "Adult/Adult1", "Adult/Adult2", "Elderly/Elderly1", "Elderly/Elderly2" })
			{
				string[] p = h.Split('/');
				GameObject head = B.Obj(p[1], body.transform.Find(p[0]) ? body.transform.Find(p[0]).gameObject : B.Obj(p[0], body), typeof(MeshRenderer));
				head.GetComponent<MeshRenderer>().materials = new[] { new Material((Shader)null), new Material((Shader)null) };
				head.GetComponent<MeshRenderer>().enabled = h == "Adult/Adult1";
			}
			GameObject face = B.Obj("Facial Expression", B.Obj("Head", body));
			foreach (string m in new[] { "Smile", "Normal", "Sad", "EatMouth", "PlayMouth" }) B.Obj(m, face, typeof(MeshRenderer));
			EyesMovement eyes = go.GetComponent<EyesMovement>();
			eyes.Leye = B.Obj("Leye", face.transform.parent.gameObject, typeof(MeshRenderer));
			eyes.Reye = B.Obj("Reye", face.transform.parent.gameObject, typeof(MeshRenderer));
			eyes.LInnerEye = B.Obj("LInnerEye", face.transform.parent.gameObject, typeof(MeshRenderer));
			eyes.RInnerEye = B.Obj("RInnerEye", face.transform.parent.gameObject, typeof(MeshRenderer));
			go.GetComponent<CustomerFeedbackUI>().sys = B.Obj("Feedback", go, typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<ParticleSystem>();
			go.GetComponent<NeedsStatusBar>().sys = B.Obj("Selected", go, typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<ParticleSystem>();
			go.GetComponent<RubbishGenerator>().Paper = paper;
			go.GetComponent<RubbishGenerator>().JuiceBox = juice;
		});
	}

	/// <summary>A particle system with its renderer; an effect when named so, tagged Smoke or Explosion.</summary>
	static GameObject CafeFx(string name, GameObject parent, bool effect = false)
	{
		GameObject go = B.Obj(name, parent, typeof(ParticleSystem), typeof(ParticleSystemRenderer));
		if (name == "Smoke" || name == "Explosion") B.Tag(go, name);
		if (effect) go.AddComponent<ParticleEffect>();
		return go;
	}

	/// <summary>The piece the customers use: tagged, with FurnitureInfo and the event particle.</summary>
	static GameObject CafePiece(string name, GameObject parent, string tag, params Type[] components)
	{
		GameObject go = B.Tag(B.Obj(name, parent, components), tag);
		go.AddComponent<FurnitureInfo>();
		go.AddComponent<EventFeedbackUI>().sys = CafeFx("Feedback", go).GetComponent<ParticleSystem>();
		return go;
	}

	/// <summary>The part the mouse hovers to call a worker: collider, light for the glow, and the call particle.</summary>
	static void CafeHover(GameObject parent, string name, Type hover, Vector3 size)
	{
		// The item's body, on the floor of its second cell: the first is its user's place.
		GameObject go = B.Obj(name, parent, typeof(Light));
		go.transform.localPosition = new Vector3(1.5f, size.y / 2, 0);
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent(hover);
		CafeFx("CallParticle", go, true);
	}

	static void ComputerSet(GameObject root, string tag)
	{
		root.AddComponent<SavingObjects>();
		GameObject com = CafePiece("ComSet", root, tag, typeof(AudioSource), typeof(Timer), typeof(FadeGameObjects), typeof(Computer));
		CafeHover(com, "Monitor", typeof(MouseHoverOnCom), new Vector3(1, 1.5f, 1));
		B.Obj("Glow", com, typeof(Halo), typeof(Glow));
		CafeFx("Smoke", com, true);
		CafeFx("Explosion", com, true);
		FurnitureInfo fur = com.GetComponent<FurnitureInfo>();
		fur.ComputerScreen = B.Obj("ComputerScreen", com, typeof(SpriteRenderer), typeof(Animator));
		fur.ErrorScreen = B.Off(B.Obj("ErrorScreen", com, typeof(SpriteRenderer)));
	}

	static void DiningSet(GameObject root, string tag)
	{
		root.AddComponent<SavingObjects>();
		GameObject set = CafePiece("DineSet", root, tag, typeof(Serving), typeof(DiningTableFood));
		BoxCollider foot = set.AddComponent<BoxCollider>();
		(foot.center, foot.size) = (new Vector3(1.5f, 0.1f, 0), new Vector3(1, 0.2f, 1));
		CafeHover(set, "Table", typeof(MouseOverTable), new Vector3(1.3f, 1, 1.3f));
		DiningTableFood food = set.GetComponent<DiningTableFood>();
		food.Cake = B.Off(B.Obj("Cake", set));
		food.IceCream = B.Off(B.Obj("IceCream", set));
		B.Obj("Plate", food.Cake, typeof(MeshRenderer));
		food.Cakeobj = B.Obj("Cake 1", food.Cake, typeof(MeshRenderer));
		food.Cakeobj.GetComponent<MeshRenderer>().materials = new[] { new Material((Shader)null), new Material((Shader)null) };
		food.CakeCherry = B.Obj("Cherry", food.Cake, typeof(MeshRenderer));
		B.Obj("Bowl", food.IceCream, typeof(MeshRenderer));
		food.IceCreamScroop1 = B.Obj("Scoop1", food.IceCream, typeof(MeshRenderer));
		food.IceCreamScroop2 = B.Obj("Scoop2", food.IceCream, typeof(MeshRenderer));
		food.IceCreamScroop3 = B.Obj("Scoop3", food.IceCream, typeof(MeshRenderer));
		food.IceCreamScroop4 = B.Obj("Scoop4", food.IceCream, typeof(MeshRenderer));
		food.IceCreamCherry = B.Obj("Cherry 1", food.IceCream, typeof(MeshRenderer));
	}

	/// <summary>A cubicle: the toilet two levels in (five below its storey), its door and the water sign.</summary>
	static void Cubicle(GameObject root)
	{
		root.AddComponent<SavingObjects>();
		GameObject cubicle = B.Obj("Cubicle", root);
		GameObject seat = B.Obj("ToiletSeat", cubicle);
		GameObject toilet = CafePiece("Toilet", seat, "Toilet");
		CafeFx("CloggedParticle", B.Obj("Cubical", toilet));
		B.Off(B.Obj("NoWaterSign", cubicle, typeof(SpriteRenderer)));
		GameObject door = B.Obj("Door", cubicle);
		door.transform.localPosition = new Vector3(-1, 0, 0);
		door.AddComponent<DoorBehaviour>().pos = B.Obj("DoorPos", cubicle);
		GameObject trigger = B.Obj("DoorTrigger", door, typeof(BoxCollider));
		trigger.AddComponent<DoorTrigger>().Toilet = seat;
	}
}
