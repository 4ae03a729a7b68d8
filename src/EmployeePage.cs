/*
 * Builds and manages a scrollable employee list from the static EmployeesStats data. A Dropdown
 * picks either all employees or one type: technician, cleaner or waiter. UpdateList clears the
 * current rows and calls the matching Show method. That method clones the EmployeeInfo template
 * once per employee, fills its texts and wires its button's EmployeeListButtons fields, then ends
 * by resetting the scrollbar and writing count and salary totals to Info. FireWorkerFromAll
 * removes one entry from EmployeesStats.EmployeeList.List, renumbers the rest, lowers the counters
 * and rebuilds the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class EmployeePage : MonoBehaviour
{
    public GameObject ShowList;
    public GameObject EmployeeInfo;
    /// <summary>
    /// Rows created by the last Show method, in display order; each build replaces the array and
    /// ClearList destroys its rows.
    /// </summary>
    public GameObject[] ListOfEmployees;
    public Text Info;
    /// <summary>
    /// Vertical step between rows. It is set to 0 in Awake and nowhere else in this class, so each
    /// row is placed at the template's position.
    /// </summary>
    private float offset;
	/// <summary>
	/// Filter value: 0 all, 1 technicians, 2 cleaners, 3 waiters.
	/// </summary>
	public Dropdown list;
	public Scrollbar scrolllength;
    
    // Start is called before the first frame update
    void Awake()
    {
        // An empty array lets ClearList run before the first build without a null reference.
        ListOfEmployees = new GameObject[0];
        offset = 0f;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Opens the page on the "all" filter: the dropdown is reset to 0 and the list rebuilt from
    /// scratch.
    /// </summary>
    public void StartPage()
    {
		list.value = 0;
		ClearList();
        ShowAllEmployees();
    }

    public void UpdateList()
    {
		// Rows are destroyed before a new set is built; a value outside 0 to 3 leaves the list
		// empty.
		ClearList();
		if(list.value == 0)ShowAllEmployees();
		else if (list.value == 1)ShowTechList();
		else if (list.value == 2)ShowCleanerList();
		else if (list.value == 3)ShowWaiterList();
		
	}
	
	/// <summary>
	/// Salary totals are summed from each employee's EmployeeInfo.GetSalaryTotal, filtered by the
	/// Salary enum for the typed views. The head count is read from the EmployeesStats counters
	/// rather than counted from the list.
	/// </summary>
	void EmployeeStatistics(){
		if(list.value == 0){
			double totalcosts =0;
			for(int i = 0; i < EmployeesStats.EmployeeList.List.Length; i++){
				totalcosts += EmployeesStats.EmployeeList.List[i].Employee.GetComponent<EmployeeInfo>().GetSalaryTotal();
			}
			// "C" formats the sum as currency in the current culture.
			Info.text = "Total Workers: " + EmployeesStats.TotalEmployees.ToString() + ", Total Salary: " + totalcosts.ToString("C");
		}
		else if(list.value == 1){
			double totalcosts =0;
			for(int i = 0; i < EmployeesStats.EmployeeList.List.Length; i++){
				if(EmployeesStats.EmployeeList.List[i].Salary == ShopStats.WorkersSalary.Technician) totalcosts += EmployeesStats.EmployeeList.List[i].Employee.GetComponent<EmployeeInfo>().GetSalaryTotal();
			}
			Info.text = "Total Technicians: " + EmployeesStats.TechnicianTotal.ToString() + ", Total Salary: " + totalcosts.ToString("C");
		}
		else if(list.value == 2){
			double totalcosts =0;
			for(int i = 0; i < EmployeesStats.EmployeeList.List.Length; i++){
				if(EmployeesStats.EmployeeList.List[i].Salary == ShopStats.WorkersSalary.Cleaner) totalcosts += EmployeesStats.EmployeeList.List[i].Employee.GetComponent<EmployeeInfo>().GetSalaryTotal();
			}
			Info.text = "Total Cleaners: " + EmployeesStats.CleanerTotal.ToString() + ", Total Salary: " + totalcosts.ToString("C");
		}
		else if(list.value == 3){
			double totalcosts =0;
			for(int i = 0; i < EmployeesStats.EmployeeList.List.Length; i++){
				if(EmployeesStats.EmployeeList.List[i].Salary == ShopStats.WorkersSalary.Waiter) totalcosts += EmployeesStats.EmployeeList.List[i].Employee.GetComponent<EmployeeInfo>().GetSalaryTotal();
			}
			Info.text = "Total Waiters: " + EmployeesStats.WaiterTotal.ToString() + ", Total Salary: " + totalcosts.ToString("C");
		}
	}
	
    /// <summary>
    /// Lists every employee in List order; each row's button gets its 1-based position as
    /// EmployeeNo.
    /// </summary>
    public void ShowAllEmployees()
    {
		Vector3 newpos = EmployeeInfo.transform.position;
        // One slot per list entry, so every index i has a row.
        ListOfEmployees = new GameObject[EmployeesStats.EmployeeList.List.Length];

        for (int i = 0; i < EmployeesStats.EmployeeList.List.Length; i++, newpos += new Vector3(0f, offset, 0f))
        {
            // The clone starts as a child of the template and is moved under ShowList below;
            // SetParent keeps its world transform, and the position is then set to newpos.
            GameObject worker = Instantiate(EmployeeInfo, EmployeeInfo.transform);

            GameObject workerno = worker.transform.Find("Num").gameObject;
            GameObject workername = worker.transform.Find("Name").gameObject;
            GameObject jobtime = worker.transform.Find("Job").gameObject;
            GameObject salary = worker.transform.Find("Salary").gameObject;
            GameObject btn = worker.transform.Find("Button").gameObject;

            // Num shows the overall EmployeeID here, while the typed views show EmployeeTypeID.
            workerno.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].EmployeeID.ToString() + ".";
            workername.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].EmployeeName.ToString();
            jobtime.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].Salary.ToString() + "(Lv" + EmployeesStats.EmployeeList.List[i].Employee.GetComponent<Worker>().GetLevel().ToString() + ")" ;
            salary.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].Employee.GetComponent<EmployeeInfo>().GetSalaryTotal().ToString("C");
            // FireWorkerFromAll uses this 1-based position as an index: EmployeeNo 3 removes
            // List[2].
            btn.GetComponent<EmployeeListButtons>().EmployeeNo = i+1;
            btn.GetComponent<EmployeeListButtons>().EmployeeTypeNo = EmployeesStats.EmployeeList.List[i].EmployeeTypeID;
            btn.GetComponent<EmployeeListButtons>().worker = EmployeesStats.EmployeeList.List[i].Employee;

            worker.transform.SetParent(ShowList.transform);
            worker.transform.position = newpos;
            // SetActive(true) makes the clone visible whatever the template's active state.
            worker.SetActive(true);
            ListOfEmployees[i] = worker;

            // The last employee of a type gets a grey button, and its Button component is left as
            // cloned. When more than one of the type exists, the Button is enabled.
            // EmployeeListButtons.CannotFireEmployee shows its message only while that Button is
            // disabled.
            switch (EmployeesStats.EmployeeList.List[i].Salary)
            {
                case ShopStats.WorkersSalary.Cleaner:
                    if (EmployeesStats.CleanerTotal == 1)
                        ListOfEmployees[i].transform.Find("Button").GetComponent<Image>().color = Color.grey;
                    else
                        ListOfEmployees[i].transform.Find("Button").GetComponent<Button>().enabled = true;
                    break;
                case ShopStats.WorkersSalary.Technician:
                    if (EmployeesStats.TechnicianTotal == 1)
                        ListOfEmployees[i].transform.Find("Button").GetComponent<Image>().color = Color.grey;
                    else
                        ListOfEmployees[i].transform.Find("Button").GetComponent<Button>().enabled = true;
                    break;
                case ShopStats.WorkersSalary.Waiter:
                    if (EmployeesStats.WaiterTotal == 1)
                        ListOfEmployees[i].transform.Find("Button").GetComponent<Image>().color = Color.grey;
                    else
                        ListOfEmployees[i].transform.Find("Button").GetComponent<Button>().enabled = true;
                    break;
            }

        }
		// Scrollbar and summary are refreshed only after all rows exist.
		UpdateScrollList(EmployeesStats.EmployeeList.List.Length);
		EmployeeStatistics();
    }

    /// <summary>
    /// Same row building as ShowAllEmployees, restricted to Technician entries: i walks the whole
    /// list and j counts only the rows made.
    /// </summary>
    public void ShowTechList()
    {
		Vector3 newpos = EmployeeInfo.transform.position;
        // Sized from TechnicianTotal, which must equal the number of Technician entries because j
        // indexes this array.
        ListOfEmployees = new GameObject[EmployeesStats.TechnicianTotal];
        for (int i = 0,j = 0; i < EmployeesStats.EmployeeList.List.Length; i++)
        {
            if (EmployeesStats.EmployeeList.List[i].Salary == ShopStats.WorkersSalary.Technician)
            {
                // A null Employee ends the build here: rows already made stay, and the scrollbar
                // reset and statistics update are skipped.
                if (EmployeesStats.EmployeeList.List[i].Employee == null)
                {
                    return;
                }

                GameObject worker = Instantiate(EmployeeInfo, EmployeeInfo.transform);

                GameObject workerno = worker.transform.Find("Num").gameObject;
                GameObject workername = worker.transform.Find("Name").gameObject;
                GameObject jobtime = worker.transform.Find("Job").gameObject;
                GameObject salary = worker.transform.Find("Salary").gameObject;
                GameObject btn = worker.transform.Find("Button").gameObject;

                // Num shows the per-type number here. EmployeeNo takes EmployeeID, which
                // FireWorkerFromAll also reads as a 1-based list position.
                workerno.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].EmployeeTypeID.ToString() + ".";
                workername.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].EmployeeName.ToString();
                jobtime.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].Salary.ToString() + "(Lv" + EmployeesStats.EmployeeList.List[i].Employee.GetComponent<Worker>().GetLevel().ToString() + ")";
                salary.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].Employee.GetComponent<EmployeeInfo>().GetSalaryTotal().ToString("C");
                btn.GetComponent<EmployeeListButtons>().EmployeeNo = EmployeesStats.EmployeeList.List[i].EmployeeID;
                btn.GetComponent<EmployeeListButtons>().EmployeeTypeNo = EmployeesStats.EmployeeList.List[i].EmployeeTypeID;
                btn.GetComponent<EmployeeListButtons>().worker = EmployeesStats.EmployeeList.List[i].Employee;

                worker.transform.SetParent(ShowList.transform);
                worker.transform.position = newpos;
                worker.SetActive(true);
                ListOfEmployees[j] = worker;

                // As in ShowAllEmployees, the only remaining technician's button is greyed rather
                // than enabled.
                if (EmployeesStats.TechnicianTotal > 1) ListOfEmployees[j].transform.Find("Button").GetComponent<Button>().enabled = true;
                else ListOfEmployees[j].transform.Find("Button").GetComponent<Image>().color = Color.grey;

                // newpos advances only for rows actually made.
                newpos += new Vector3(0f, offset, 0f);
                j++;

            }
        }
		UpdateScrollList(EmployeesStats.TechnicianTotal);
		EmployeeStatistics();
    }
    /// <summary>
    /// Cleaner version of ShowTechList; same rules, with CleanerTotal sizing the array.
    /// </summary>
    public void ShowCleanerList()
    {
		Vector3 newpos = EmployeeInfo.transform.position;
        ListOfEmployees = new GameObject[EmployeesStats.CleanerTotal];
        for (int i = 0, j = 0; i < EmployeesStats.EmployeeList.List.Length; i++)
        {
            if (EmployeesStats.EmployeeList.List[i].Salary == ShopStats.WorkersSalary.Cleaner)
            {
                if (EmployeesStats.EmployeeList.List[i].Employee == null)
                {
                    return;
                }

                GameObject worker = Instantiate(EmployeeInfo, EmployeeInfo.transform);

                GameObject workerno = worker.transform.Find("Num").gameObject;
                GameObject workername = worker.transform.Find("Name").gameObject;
                GameObject jobtime = worker.transform.Find("Job").gameObject;
                GameObject salary = worker.transform.Find("Salary").gameObject;
                GameObject btn = worker.transform.Find("Button").gameObject;

                workerno.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].EmployeeTypeID.ToString() + ".";
                workername.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].EmployeeName.ToString();
                jobtime.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].Salary.ToString() + "(Lv" + EmployeesStats.EmployeeList.List[i].Employee.GetComponent<Worker>().GetLevel().ToString() + ")"; ;
                salary.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].Employee.GetComponent<EmployeeInfo>().GetSalaryTotal().ToString("C");
                btn.GetComponent<EmployeeListButtons>().EmployeeNo = EmployeesStats.EmployeeList.List[i].EmployeeID;
                btn.GetComponent<EmployeeListButtons>().EmployeeTypeNo = EmployeesStats.EmployeeList.List[i].EmployeeTypeID;
                btn.GetComponent<EmployeeListButtons>().worker = EmployeesStats.EmployeeList.List[i].Employee;

                worker.transform.SetParent(ShowList.transform);
                worker.transform.position = newpos;
                worker.SetActive(true);
                ListOfEmployees[j] = worker;

                if (EmployeesStats.CleanerTotal > 1) ListOfEmployees[j].transform.Find("Button").GetComponent<Button>().enabled = true;
                else ListOfEmployees[j].transform.Find("Button").GetComponent<Image>().color = Color.grey;

                newpos += new Vector3(0f, offset, 0f);
                j++;
            }
        }
		UpdateScrollList(EmployeesStats.CleanerTotal);
		EmployeeStatistics();
    }
    /// <summary>
    /// Waiter version of ShowTechList; same rules, with WaiterTotal sizing the array.
    /// </summary>
    public void ShowWaiterList()
    {
		Vector3 newpos = EmployeeInfo.transform.position;
        ListOfEmployees = new GameObject[EmployeesStats.WaiterTotal];
        for (int i = 0, j = 0; i < EmployeesStats.EmployeeList.List.Length; i++)
        {
            if (EmployeesStats.EmployeeList.List[i].Salary == ShopStats.WorkersSalary.Waiter)
            {
                if (EmployeesStats.EmployeeList.List[i].Employee == null)
                {
                    return;
                }

                GameObject worker = Instantiate(EmployeeInfo, EmployeeInfo.transform);

                GameObject workerno = worker.transform.Find("Num").gameObject;
                GameObject workername = worker.transform.Find("Name").gameObject;
                GameObject jobtime = worker.transform.Find("Job").gameObject;
                GameObject salary = worker.transform.Find("Salary").gameObject;
                GameObject btn = worker.transform.Find("Button").gameObject;

                workerno.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].EmployeeTypeID.ToString() + ".";
                workername.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].EmployeeName.ToString();
                jobtime.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].Salary.ToString() + "(Lv" + EmployeesStats.EmployeeList.List[i].Employee.GetComponent<Worker>().GetLevel().ToString() + ")"; 
                salary.GetComponent<Text>().text = EmployeesStats.EmployeeList.List[i].Employee.GetComponent<EmployeeInfo>().GetSalaryTotal().ToString("C");
                btn.GetComponent<EmployeeListButtons>().EmployeeNo = EmployeesStats.EmployeeList.List[i].EmployeeID;
                btn.GetComponent<EmployeeListButtons>().EmployeeTypeNo = EmployeesStats.EmployeeList.List[i].EmployeeTypeID;
                btn.GetComponent<EmployeeListButtons>().worker = EmployeesStats.EmployeeList.List[i].Employee;

                worker.transform.SetParent(ShowList.transform);
                worker.transform.position = newpos;
                worker.SetActive(true);
                ListOfEmployees[j] = worker;

                if (EmployeesStats.WaiterTotal > 1) ListOfEmployees[j].transform.Find("Button").GetComponent<Button>().enabled = true;
                else ListOfEmployees[j].transform.Find("Button").GetComponent<Image>().color = Color.grey;

                newpos += new Vector3(0f, offset, 0f);
                j++;
            }
        }
		UpdateScrollList(EmployeesStats.WaiterTotal);
		EmployeeStatistics();
    }

    /// <summary>
    /// Destroys the shown rows; Destroy takes effect at the end of the frame. The array itself
    /// stays until the next build replaces it, and the null check skips empty slots and rows
    /// already destroyed.
    /// </summary>
    public void ClearList()
    {
        for (int i = 0; i < ListOfEmployees.Length; i++)
        {
            if (ListOfEmployees[i] != null) Destroy(ListOfEmployees[i]);
        }

    }
	
	/// <summary>
	/// Sets the scrollbar to value 1 for any row count; length does not change the result.
	/// </summary>
	public void UpdateScrollList(int length){
		scrolllength.value = 1f;
	}
	
	
	/// <summary>
	/// Removes the employee at 1-based position EmployeeNo by copying every other entry into an
	/// array one shorter. Later entries get EmployeeID = new position + 1, and those of the same
	/// Salary type lower EmployeeTypeID by 1. Example: [Tech ID1 type1, Cleaner ID2 type1, Tech ID3
	/// type2] minus EmployeeNo 1 gives [Cleaner ID1 type1, Tech ID2 type1]. The list must hold at
	/// least one entry, since an array length of -1 throws.
	/// </summary>
	public void FireWorkerFromAll(GameObject btn)
	{
        EmployeesStats.TypeOfEmployee[] ArrEmpStats = new EmployeesStats.TypeOfEmployee[EmployeesStats.EmployeeList.List.Length - 1];
        // Saved before the list is replaced, so its Salary still selects the counter to lower
        // below.
        EmployeesStats.TypeOfEmployee ArrEmpToDelete = EmployeesStats.EmployeeList.List[btn.GetComponent<EmployeeListButtons>().EmployeeNo - 1];

        for (int i = 0,j = 0; i < EmployeesStats.EmployeeList.List.Length; i++)
        {
            if (i + 1 != btn.GetComponent<EmployeeListButtons>().EmployeeNo)
            {
                ArrEmpStats[j] = EmployeesStats.EmployeeList.List[i];
                if (i + 1 > btn.GetComponent<EmployeeListButtons>().EmployeeNo)
                {
                    ArrEmpStats[j].EmployeeID =  j + 1;
                    if(ArrEmpToDelete.Salary == ArrEmpStats[j].Salary )ArrEmpStats[j].EmployeeTypeID =  ArrEmpStats[j].EmployeeTypeID - 1;
                }j++;
            }
        }
        // The shorter array replaces the shared list for every reader of EmployeesStats.
        EmployeesStats.EmployeeList.List = ArrEmpStats;
        EmployeesStats.TotalEmployees--; 


        // Only the counter matching the removed entry's type is decreased.
        switch (ArrEmpToDelete.Salary)
        {
            case ShopStats.WorkersSalary.Technician:
                EmployeesStats.TechnicianTotal--; break;
            case ShopStats.WorkersSalary.Cleaner:
                EmployeesStats.CleanerTotal--; break;
            case ShopStats.WorkersSalary.Waiter:
                EmployeesStats.WaiterTotal--; break;

        }

        // The employee's scene object is destroyed, then UpdateList rebuilds the rows for the
        // current filter, which also discards the row holding btn.
        Destroy(btn.GetComponent<EmployeeListButtons>().worker);
        UpdateList();
	}
}
