/*
 * Holds static, scene-wide equipment records. Awake replaces Equipments with fresh empty arrays
 * for computers, dining tables, toilets and the combined list. AddNewEquipment bumps the overall
 * TotalEquipment counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentStats : MonoBehaviour
{
    public static int TotalEquipment;
    public static int TotalComputers;
    public static int TotalDiningTables;
    public static int TotalToliet;


    /// <summary>
    /// Each record pairs an ID and a name with its FurnitureInfo furniture type and monthly
    /// maintenance cost.
    /// </summary>
    public struct TypeOfEquipment
    {
        public int EquipmentID;
        public int EquipmentTypeID;
        public string EquipmentName;
        public FurnitureInfo.FurnitureType Type;
        public FurnitureInfo.MonthlyMaintance Cost;
    }

    public struct ListOfEquipment
    {
        public TypeOfEquipment[] Computers;
        public TypeOfEquipment[] DiningTables;
        public TypeOfEquipment[] Toilets;
        public TypeOfEquipment[] List;
    }

    public static ListOfEquipment Equipments;

    void Awake()
    {
        
        Equipments = new ListOfEquipment();
        // The arrays start empty rather than null, so code that reads Length or loops over them
        // works before anything is added.
        Equipments.Computers = new TypeOfEquipment[0];
        Equipments.DiningTables = new TypeOfEquipment[0];
        Equipments.Toilets = new TypeOfEquipment[0];
        Equipments.List = new TypeOfEquipment[0];

    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static void AddNewEquipment()
    {
        // Only the overall count changes here; the per-category totals and arrays are left as they
        // are.
        TotalEquipment++;
    }

    public static void AddEquipment(FurnitureInfo.FurnitureType Type, FurnitureInfo.MonthlyMaintance Cost, GameObject obj, TypeOfEquipment [] list)
    {
        
    }
}
