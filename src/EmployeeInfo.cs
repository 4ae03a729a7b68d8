/*
 * Registers the employee with EmployeesStats once at Start, then keeps its uniform texture and
 * level props matched to the Worker component's level each frame. Registration takes a generated
 * name, a global ID from the incremented TotalEmployees and a per-role ID from that role's
 * counter. Salary serves both as the role and, cast to int, as the base pay.
 */
using UnityEngine;

public class EmployeeInfo : MonoBehaviour {

	public ShopStats.WorkersSalary Salary;
	public Sprite[] listofclothes;
	public GameObject body;
	public GameObject[] listofobjs;
	
	// Use this for initialization
	void Start () {
		CreateEmployee ();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateClothes ();
		UpdateObjects ();
	}
	void CreateEmployee(){
		EmployeesStats.TypeOfEmployee employee = new EmployeesStats.TypeOfEmployee ();
		employee.EmployeeName = NamesGenerator.GenerateName ();
		employee.Employee = gameObject;
		// Counters are incremented before being read, so the first employee gets ID 1 and the
		// first of each role gets type ID 1.
		EmployeesStats.TotalEmployees ++;
		employee.EmployeeID = EmployeesStats.TotalEmployees;
		employee.Salary = Salary;

		// Roles other than these three get no per-role ID here.
		switch (Salary) {
		case ShopStats.WorkersSalary.Technician:
			EmployeesStats.TechnicianTotal ++;
			employee.EmployeeTypeID = EmployeesStats.TechnicianTotal;
			break;
		case ShopStats.WorkersSalary.Cleaner:
			EmployeesStats.CleanerTotal ++;
			employee.EmployeeTypeID = EmployeesStats.CleanerTotal;
			break;
		case ShopStats.WorkersSalary.Waiter:
			EmployeesStats.WaiterTotal ++;
			employee.EmployeeTypeID = EmployeesStats.WaiterTotal;
			break;
		}

		EmployeesStats.UpdateList (employee);
	}

	public double GetSalaryTotal(){
		// Pay scales linearly with level: a role worth 100 at level 3 yields 300.
		return (double)((int) Salary) * GetComponent<Worker> ().GetLevel ();
	}

	void UpdateClothes(){
		// Levels 1 to 3 map to listofclothes indices 0 to 2, and the texture is reassigned only
		// when it differs; other levels leave it alone.
		if (GetComponent<Worker> ().GetLevel () == 1 && body.GetComponent<Renderer>().material.mainTexture != listofclothes [0].texture)
			body.GetComponent<Renderer>().material.mainTexture = listofclothes [0].texture;
		else if (GetComponent<Worker> ().GetLevel () == 2 && body.GetComponent<Renderer>().material.mainTexture != listofclothes [1].texture)
			body.GetComponent<Renderer>().material.mainTexture = listofclothes [1].texture;
		else if (GetComponent<Worker> ().GetLevel () == 3 && body.GetComponent<Renderer>().material.mainTexture != listofclothes [2].texture)
			body.GetComponent<Renderer>().material.mainTexture = listofclothes [2].texture;
	}

	void UpdateObjects(){
		// For levels 1 to 3, only the prop matching the level is active; other levels change
		// nothing.
		if (GetComponent<Worker> ().GetLevel () == 1) {
			if (!listofobjs [0].activeSelf)
				listofobjs [0].SetActive (true);
			if (listofobjs [1].activeSelf)
				listofobjs [1].SetActive (false);
			if (listofobjs [2].activeSelf)
				listofobjs [2].SetActive (false);
		}
		else if (GetComponent<Worker> ().GetLevel () == 2) {
			if (listofobjs [0].activeSelf)
				listofobjs [0].SetActive (false);
			if (!listofobjs [1].activeSelf)
				listofobjs [1].SetActive (true);
			if (listofobjs [2].activeSelf)
				listofobjs [2].SetActive (false);
		}
		else if (GetComponent<Worker> ().GetLevel () == 3) {
			if (listofobjs [0].activeSelf)
				listofobjs [0].SetActive (false);
			if (listofobjs [1].activeSelf)
				listofobjs [1].SetActive (false);
			if (!listofobjs [2].activeSelf)
				listofobjs [2].SetActive (true);
		}
	}
}
