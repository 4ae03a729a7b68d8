using UnityEngine;

/// <summary>
/// Build data for one catalogue item: the preview, blocked and final prefabs, the price for each
/// piece, and the daily running cost.
/// </summary>
public class Details : MonoBehaviour
{
    public Sprite spriteImg;
    public Sprite spriteStatsImg;
    public Sprite availableImg;
    public GameObject selectPrefab;
    public GameObject notAvailablePrefab;
    public GameObject createPrefab;
    public int costOfObj;
    public int expensesPerDay;
    public AreaOfBuild area;
    public enum AreaOfBuild
    {
        None, Worker, Dining, Gaming, Toilet
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
