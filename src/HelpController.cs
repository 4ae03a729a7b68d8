using UnityEngine;

/// <summary>
/// Passes help text to FinancialInfoPerDay on the same object, which must be present.
/// </summary>
public class HelpController : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void ShowInfo(string txt)
    {
        GetComponent<FinancialInfoPerDay>().UpdateNewInfo(txt);
    }

    public void HideInfo()
    {
        GetComponent<FinancialInfoPerDay>().HideInfo();
    }
}
