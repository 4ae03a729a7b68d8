using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One saved placeable object: its prefab name under Resources, the names of its grandparent and
/// parent (Deserialize re-parents it under "parent1/parent2"), and its world position and local
/// Euler angles. Plain fields only, so SavedGamesBinder admits it.
/// </summary>
[System.Serializable]
public class myObj
{
    public string parent1;
    public string parent2;
    public string prefabName;
    public float posX, posY, posZ;
    public float rotX, rotY, rotZ;
    public List<ToBeSaved> tbSaved = new List<ToBeSaved>();

    public myObj(string p1, string p2, string prefab, Vector3 pos, Vector3 rot)
    {
        parent1 = p1;
        parent2 = p2;
        prefabName = prefab;
        posX = pos.x; posY = pos.y; posZ = pos.z;
        rotX = rot.x; rotY = rot.y; rotZ = rot.z;
    }
}
