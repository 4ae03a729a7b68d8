/*
 * Pans this camera with WASD and zooms it with the keypad plus and minus keys, but only while the
 * shop is closed or workers are being placed. Panning moves in local x/y scaled by frame time.
 * Zoom moves along local z by a fixed step per frame, clamped by the local height.
 */
using UnityEngine;

public class CameraBuildMode : MonoBehaviour
{
    /// <summary>
    /// Pan rate in units per second; it is multiplied by Time.deltaTime.
    /// </summary>
    private float speed = 7f;
    /// <summary>
    /// Zoom step per frame, not scaled by frame time.
    /// </summary>
    private float zoomSpeed = 0.5f;
    /// <summary>
    /// Static flag that allows camera control even when the shop is open; it is reset to false on
    /// Start.
    /// </summary>
    public static bool placingWorkers;

    void Start()
    {
        placingWorkers = false;
    }

    void Update()
    {
        // The camera stays still while the shop is open unless workers are being placed.
        if (!ShopStats.Closed && !placingWorkers)
            return;

        CameraMove2D();
    }

    private void CameraMove2D()
    {
        if (this.isActiveAndEnabled)
        {
            if (Input.GetKey(KeyCode.D))
            {
                transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
            }

            if (Input.GetKey(KeyCode.A))
            {
                transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
            }

            // Vertical movement
            if (Input.GetKey(KeyCode.S))
            {
                transform.Translate(new Vector3(0, -speed * Time.deltaTime, 0));
            }

            if (Input.GetKey(KeyCode.W))
            {
                transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
            }

            if (Input.GetKey(KeyCode.KeypadMinus))
            {
                // Zooming out is allowed only below a local height of 52 and zooming in only above
                // 8, so one step can pass a limit by up to 0.5.
                if (this.transform.localPosition.y < 52)
                {
                    transform.Translate(0, 0, -zoomSpeed);
                }
            }

            if (Input.GetKey(KeyCode.KeypadPlus))
            {
                if (this.transform.localPosition.y > 8)
                {
                    transform.Translate(0, 0, zoomSpeed);
                }
            }
        }
    }
}
