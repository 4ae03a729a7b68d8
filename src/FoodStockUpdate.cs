using UnityEngine;

public class FoodStockUpdate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdateInnerBar();
    }

    void UpdateInnerBar()
    {
        float ratio = (float)CafeEvents.FoodStock / CafeEvents.MaxFoodStock;
        // The bar grows at 0.2 per real second toward the stock ratio, but it drops to a lower
        // ratio at once; a negative ratio is clamped to 0.
        if (transform.localScale.x < ratio) transform.localScale +=
                new Vector3(Time.timeScale > 0 ? Time.deltaTime / Time.timeScale * 0.2f : 0, 0, 0);
        else transform.localScale = new Vector3(ratio >= 0 ? ratio : 0, 1, 1);
    }
}
