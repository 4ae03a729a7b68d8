using UnityEngine;

/// <summary>
/// The rodent on child 0 of the Pests prefab. It sits at the dining set CafeEvents gave it, moving
/// with it, and goes when that set is removed. Whichever of it and the prefab root is destroyed,
/// the other goes too, so no empty pest is left under the pest list.
/// </summary>
public class PestAI : MonoBehaviour
{
    private GameObject dining;
    private Vector3 offset;
    private bool saved;

    public void SaveLvl(GameObject diningset)
    {
        dining = diningset;
        offset = transform.parent.position - diningset.transform.position;
        saved = true;
    }

    void Update()
    {
        if (!saved)
        {
            return;
        }
        if (!dining)
        {
            Destroy(transform.parent.gameObject);
        }
        else
        {
            transform.parent.position = dining.transform.position + offset;
        }
    }

    void OnDestroy()
    {
        if (transform.parent)
        {
            Destroy(transform.parent.gameObject);
        }
    }
}
