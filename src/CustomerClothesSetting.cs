using UnityEngine;

public class CustomerClothesSetting : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// //custom setting
	/// </summary>

	public void CreateClothesColor()
	{	
			// Recolours only the first renderer whose object is named "Body". If there is none,
			// nothing changes.
			for (int index = 0; index < GetComponent<CustomerInformation> ().list.Length; index++) {
				if (GetComponent<CustomerInformation> ().list [index].gameObject.name == "Body") {
					// The upper bound 256 is excluded, so each channel is a random byte from 0 to
					// 255 at full opacity.
					GetComponent<CustomerInformation> ().list [index].material.color = new Color32 ((byte)Random.Range (0, 256), (byte)Random.Range (0, 256), (byte)Random.Range (0, 256), 255);
					break;
				}
			
			}
	}
	
}
