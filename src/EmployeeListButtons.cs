using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds what a list row's fire button needs: the row number, the number within its job type, and
/// the worker object itself.
/// </summary>
public class EmployeeListButtons : MonoBehaviour
{
    public int EmployeeNo;
    public int EmployeeTypeNo;
    public GameObject worker;
    public Dropdown list;
    // Start is called before the first frame update
    void Start()
    {}

    // Update is called once per frame
    void Update()
    {

    }

    public void CannotFireEmployee()
    {
        // A disabled button means the last worker of a type, so clicking it only explains why
        // firing is refused.
        if(!GetComponent<Button>().enabled)GameObject.Find("ShopInfo").GetComponent<HelpController>().ShowInfo("You need at least one employee\nof each type.");
    }

}
