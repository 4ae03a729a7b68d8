/*
 * Keeps a static, scene-wide roster of hired staff. Awake zeroes the role counters and resets the
 * roster to an empty array. UpdateList appends one TypeOfEmployee by copying the roster into a new
 * array one slot longer.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmployeesStats : MonoBehaviour
{
    public static int TotalEmployees;
    public static int TechnicianTotal;
    public static int CleanerTotal;
    public static int WaiterTotal;

    /// <summary>
    /// The hire cost per role is read by casting to int; for example, (int)CostToHire.Cleaner is
    /// 300.
    /// </summary>
    public enum CostToHire
    {
        Techinician     = 500,
        Cleaner         = 300,
        Waiter          = 400,
    }

    public struct TypeOfEmployee
    {
        public int EmployeeID;
        public int EmployeeTypeID;
        public string EmployeeName;
        public ShopStats.WorkersSalary Salary;
        public GameObject Employee;
    }

    public struct ListOfEmployees
    {
        public TypeOfEmployee[] List;
    }

    public static ListOfEmployees EmployeeList;

    void Awake()
    {
        EmployeeList = new ListOfEmployees();
        EmployeeList.List = new TypeOfEmployee[0];
        WaiterTotal = TechnicianTotal = CleanerTotal = TotalEmployees = 0;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The array grows by exactly one per call. With 2 employees, a 3-slot array is built, entries
    /// 0 and 1 are copied, and the new one goes at index 2. Awake must have run first so that List
    /// is not null.
    /// </summary>
    public static void UpdateList(TypeOfEmployee NewEmployee)
    {
        TypeOfEmployee[] temp = new TypeOfEmployee[EmployeeList.List.Length + 1];

        for(int i = 0; i < EmployeeList.List.Length; i++)
        {
            temp[i] = EmployeeList.List[i];
        }

        temp[EmployeeList.List.Length] = NewEmployee;
        EmployeeList.List = temp;
    }

}
