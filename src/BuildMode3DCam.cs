using UnityEngine;

public class BuildMode3DCam : MonoBehaviour
{
    #region Variables

    private float rotationY;
    private float viewRange;

    #endregion


    /// <summary>
    /// Sets camera as not rotated
    /// </summary>
    void Start()
    {
        rotationY = 0;
        viewRange = 90;
    }

    /// <summary>
    /// Handles mouse movement and keyboard movement as well as rotation for 3rd person camera
    /// </summary>
    void Update()
    {
        // The camera moves only while the shop is closed.
        if (!ShopStats.Closed)
        {
            return;
        }
        //movement
        if (Input.GetKey(KeyCode.W))
        {
            // The two minus signs cancel, so W moves the camera forward along its own local axis
            // at 5 units per second.
            transform.Translate(-Vector3.forward * -5f * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.A))
        {
            // The two minus signs cancel, so A moves the camera left. D moves it right.
            transform.Translate(-Vector3.left * -5f * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(-Vector3.forward * 5f * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(-Vector3.left * 5f * Time.deltaTime);
        }

        //mouse rotation
        if (Input.GetMouseButton(1))
        {
            //x axis
            float mousex = Input.GetAxis("Mouse X") * 5f;
            // Horizontal mouse movement turns this object, the rig, around Y, so W, A, S and D
            // follow the new heading.
            transform.Rotate(0f, mousex, 0f);

            //Y axis
            rotationY = Input.GetAxis("Mouse Y") * 5f;
            // The clamp limits how far the camera can pitch in a single frame, not the total
            // pitch, so repeated movement can still tip the camera past vertical.
            rotationY = Mathf.Clamp(rotationY, -viewRange, viewRange);
            // Vertical mouse movement pitches only the child camera, so the rig and its movement
            // stay level.
            GetComponentInChildren<Camera>().transform.Rotate(-rotationY, 0, 0);
        }
    }
}
