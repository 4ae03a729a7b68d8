/*
 * Records one placed object into the shared Serialization.goList so the layout can be written out
 * later. Start reads the object's layer once, and saveObject uses it to pick a save method. Each
 * method builds a myObj from the names of the grandparent and parent transforms, a type name
 * string, the world position and the local Euler angles. The three computer types also attach a
 * ToBeSaved entry holding the computer's condition. Start must run before saveObject; otherwise
 * objType is still 0 and nothing is recorded.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavingObjects : MonoBehaviour {
	private int objType;
	/// <summary>
	/// Values are layer numbers. From 13 they count up one by one: AvgCom is 14, Cubicle is 19 and
	/// RestroomFloor is 23. No entry uses 12.
	/// </summary>
	private enum types {
		Wall = 11,
		PoorCom = 13, AvgCom, BestCom, PoorDining, AvgDining, BestDining, Cubicle,
		WorkersFloor, GamingFloor, DiningFloor, RestroomFloor
	};
	// Use this for initialization
	void Start () {
		// The layer is read only here, so changing the object's layer after Start does not change
		// how it is saved.
		objType = gameObject.layer;
	}

	/// <summary>
	/// Each enum value is distinct, so at most one branch runs. Any layer outside the enum adds
	/// nothing to goList.
	/// </summary>
	public void saveObject() //saving 
	{
		//Save All Walls
		if (objType == (int)types.Wall)
			WallSave();
		if (objType == (int)types.PoorCom)
			PoorComSave();
		if (objType == (int)types.AvgCom)
			AvgComSave();
		if (objType == (int)types.BestCom)
			BestComSave();
		if (objType == (int)types.PoorDining)
			PoorDiningSave();
		if (objType == (int)types.AvgDining)
			AvgDiningSave();
		if (objType == (int)types.BestDining)
			BestDiningSave();
		if (objType == (int)types.Cubicle)
			CubicleSave();
		if (objType == (int)types.WorkersFloor)
			WorkersFloorSave();
		if (objType == (int)types.GamingFloor)
			GamingFloorSave();
		if (objType == (int)types.DiningFloor)
			DiningFloorSave();
		if (objType == (int)types.RestroomFloor)
			RestroomFloorSave();
	}

	public void WallSave()
	{
		// The object needs a parent and a grandparent, or this chain throws. The two names are
		// stored so the parent path can be found again when loading.
		myObj wall = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "Wallpaper", gameObject.transform.position, gameObject.transform.localEulerAngles);
		Serialization.goList.Add(wall);
	}

	public void PoorComSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "PoorCom", gameObject.transform.position, gameObject.transform.localEulerAngles);
		ToBeSaved state = new ToBeSaved ();
		// Computers also save their condition as a single integer under the name "Computer". This
		// needs a Computer component on this object or a child, otherwise computer is null and the
		// call throws.
		Computer computer = this.GetComponentInChildren<Computer> ();
		state.integer.Add (computer.GetCondition());
		state.scriptName = "Computer";
		record.tbSaved.Add (state);
		Serialization.goList.Add(record);
	}

	/// <summary>
	/// Same steps as PoorComSave; only the stored name string differs.
	/// </summary>
	public void AvgComSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "AvgCom", gameObject.transform.position, gameObject.transform.localEulerAngles);
		ToBeSaved state = new ToBeSaved ();
		Computer computer = this.GetComponentInChildren<Computer> ();
		state.integer.Add (computer.GetCondition());
		state.scriptName = "Computer";
		record.tbSaved.Add (state);
		Serialization.goList.Add(record);
	}

	public void BestComSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "BestCom", gameObject.transform.position, gameObject.transform.localEulerAngles);
		ToBeSaved state = new ToBeSaved ();
		Computer computer = this.GetComponentInChildren<Computer> ();
		state.integer.Add (computer.GetCondition());
		state.scriptName = "Computer";
		record.tbSaved.Add (state);
		Serialization.goList.Add(record);
	}

	/// <summary>
	/// Dining, cubicle and floor types store placement only, with no extra state.
	/// </summary>
	public void PoorDiningSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "PoorDining", gameObject.transform.position, gameObject.transform.localEulerAngles);
		Serialization.goList.Add(record);
	}

	public void AvgDiningSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "AvgDining", gameObject.transform.position, gameObject.transform.localEulerAngles);
		Serialization.goList.Add(record);
	}

	public void BestDiningSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "BestDining", gameObject.transform.position, gameObject.transform.localEulerAngles);
		Serialization.goList.Add(record);
	}

	public void CubicleSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "WholeCubicle", gameObject.transform.position, gameObject.transform.localEulerAngles);
		Serialization.goList.Add(record);
	}

	public void DiningFloorSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "DiningFloor", gameObject.transform.position, gameObject.transform.localEulerAngles);
		Serialization.goList.Add(record);
	}

	public void GamingFloorSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "GamingFloor", gameObject.transform.position, gameObject.transform.localEulerAngles);
		Serialization.goList.Add(record);
	}

	public void RestroomFloorSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "RestroomFloor" ,  gameObject.transform.position, gameObject.transform.localEulerAngles);
		Serialization.goList.Add(record);
	}

	public void WorkersFloorSave()
	{
		myObj record = new myObj(gameObject.transform.parent.transform.parent.transform.name
			, gameObject.transform.parent.transform.name
			, "WorkersFloor", gameObject.transform.position, gameObject.transform.localEulerAngles);
		Serialization.goList.Add(record);
	}
		

}
