/*
 * Stores static tables of transform paths and names for customer heads, the skin area and five
 * mouth meshes, and offers static helpers that use them. Awake fills every table, so no static
 * method may run before an instance has woken, because until then the arrays are null.
 * UpdateFacialExpression uses the mouth table to pick the single visible mouth. RenderAreas checks
 * a name against the skin and bare head names, and CurrentObj checks it against the full head
 * paths.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerTypes : MonoBehaviour {

	public static string[] Teenhead;
	public static string[] Adulthead;
	public static string[] Seniorhead;
	public static string[] RenderArea;

	/// <summary>
	/// Holds the last path segment of each head, in the same order as Teenhead, Adulthead and
	/// Seniorhead.
	/// </summary>
	public static string[] Heads;

	/// <summary>
	/// Each index stands for one face: 0 smile, 1 normal, 2 sad, 3 eating and 4 gaming.
	/// UpdateFacialExpression refers to them only by index.
	/// </summary>
	public static string[] Mouths;

	// Use this for initialization
	void Awake () 
	{
		GetChildren ();
        GetRenderAreas();
        GetMouths();
    }

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Eating counts only when a destination exists and its wait flag is off. A customer waiting
	/// for a seat, or one that is leaving, gets a face from happiness instead. Happiness 85 gives
	/// the smile, 70 gives normal and 40 gives sad.
	/// </summary>
	public static void UpdateFacialExpression(double happiness, GameObject obj)
	{
        // if the customer is still around
        if (!obj.GetComponent<CustomerInformation>().Info.LeaveShop)
        {
            // if the customer is eating
            if (obj.GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Eating 
                && obj.GetComponent<CustomerInformation>().Info.Destination != null
                && !obj.GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().wait)
            {
                {
					obj.transform.Find(Mouths[0]).GetComponent<MeshRenderer>().enabled = false;
                }

                {
					obj.transform.Find(Mouths[1]).GetComponent<MeshRenderer>().enabled = false;
                }

                {
					obj.transform.Find(Mouths[2]).GetComponent<MeshRenderer>().enabled = false;
                }

                {
                    // Only the eating mouth stays on, and the return skips the happiness faces.
                    obj.transform.Find(Mouths[3]).GetComponent<MeshRenderer>().enabled = true;
                }

                {
                    obj.transform.Find(Mouths[4]).GetComponent<MeshRenderer>().enabled = false;
                }

                return;
            }
            // if the customer is gaming
            else if (obj.GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Gaming)
            {
                {
					obj.transform.Find(Mouths[0]).GetComponent<MeshRenderer>().enabled = false;
                }

                {
					obj.transform.Find(Mouths[1]).GetComponent<MeshRenderer>().enabled = false;
                }

                {
					obj.transform.Find(Mouths[2]).GetComponent<MeshRenderer>().enabled = false;
                }

                {
					obj.transform.Find(Mouths[3]).GetComponent<MeshRenderer>().enabled = false;
                }

                {
					// Only the gaming mouth stays on.
					obj.transform.Find(Mouths[4]).GetComponent<MeshRenderer>().enabled = true;
                }

                return;
            }
        }

        // if the customer exits the cafe or is doing something else
        {
			// The eating and gaming mouths are hidden first, so neither is left showing beside a
			// happiness mouth.
			obj.transform.Find(Mouths[3]).GetComponent<MeshRenderer>().enabled = false;
        }

        {
			obj.transform.Find(Mouths[4]).GetComponent<MeshRenderer>().enabled = false;
        }

        // if the customer is happy
        if (happiness > 70)
        {
			// Above 70, for example 71.
			obj.transform.Find(Mouths[0]).GetComponent<MeshRenderer>().enabled = true;
			obj.transform.Find(Mouths[1]).GetComponent<MeshRenderer>().enabled = false;
			obj.transform.Find(Mouths[2]).GetComponent<MeshRenderer>().enabled = false;
        }
            
		// if the customers is moderately happy
		else if (happiness > 40)
        {
			// From just over 40 up to 70 inclusive.
			obj.transform.Find(Mouths[1]).GetComponent<MeshRenderer>().enabled = true;
			obj.transform.Find(Mouths[2]).GetComponent<MeshRenderer>().enabled = false;
			obj.transform.Find(Mouths[0]).GetComponent<MeshRenderer>().enabled = false;
        }

		// if the customer is saddened
		else 
        {
			// 40 or less, including any negative value.
			obj.transform.Find(Mouths[2]).GetComponent<MeshRenderer>().enabled = true;
			obj.transform.Find(Mouths[1]).GetComponent<MeshRenderer>().enabled = false;
			obj.transform.Find(Mouths[0]).GetComponent<MeshRenderer>().enabled = false;
		}
	}

    private void GetMouths()
    {
        // Reordering these entries changes which face each index in UpdateFacialExpression shows.
        Mouths = new string[5];
        Mouths[0] = "Customer/Head/Facial Expression/Smile";
        Mouths[1] = "Customer/Head/Facial Expression/Normal";
        Mouths[2] = "Customer/Head/Facial Expression/Sad";
        Mouths[3] = "Customer/Head/Facial Expression/EatMouth";
        Mouths[4] = "Customer/Head/Facial Expression/PlayMouth";
    }

    private void GetRenderAreas()
    {
        RenderArea = new string[1];
        RenderArea[0] = "CustomerSkin";
    }

	private void GetChildren()
	{
		Teenhead = new string[2];
		Teenhead[0] = "Customer/Teen/TeenHead1";
		Teenhead[1] = "Customer/Teen/TeenHead2";

		Adulthead = new string[2];
		Adulthead[0] = "Customer/Adult/Adult1";
		Adulthead[1] = "Customer/Adult/Adult2";

		Seniorhead = new string[2];
		Seniorhead[0] = "Customer/Elderly/Elderly1";
		Seniorhead[1] = "Customer/Elderly/Elderly2";

		// The size is 2 + 2 + 2 = 6, but the entries are written by index. A head added to any of
		// the three arrays therefore needs its own entry here as well.
		Heads = new string[Teenhead.Length + Adulthead.Length + Seniorhead.Length];
		Heads[0] = "TeenHead1";
		Heads[1] = "TeenHead2";
		Heads[2] = "Adult1";
		Heads[3] = "Adult2";
		Heads[4] = "Elderly1";
		Heads[5] = "Elderly2";
	}

    /// <summary>
    /// Uses exact, case-sensitive equality, so "Adult1" matches but "Customer/Adult/Adult1" does
    /// not.
    /// </summary>
    public static bool RenderAreas(string obj)
    {
        for (int i = 0; i < RenderArea.Length; i++)
        {
            if (RenderArea[i] == obj)
            {
                return true;
            }
        }

        for (int i = 0; i < Heads.Length; i++)
        {
            if (Heads[i] == obj)
            {
                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Matches only full paths, so "Customer/Adult/Adult1" is true and "Adult1" is false.
	/// </summary>
	public static bool CurrentObj(string obj)
	{
		for (int i = 0; i < Teenhead.Length; i++)
		{
			if (Teenhead [i] == obj)
				return true;
		}

		for (int i = 0; i < Adulthead.Length; i++)
		{
			if (Adulthead [i] == obj)
				return true;
		}

		for (int i = 0; i < Seniorhead.Length; i++)
		{
			if (Seniorhead [i] == obj)
				return true;
		}

		return false;
	}
}
