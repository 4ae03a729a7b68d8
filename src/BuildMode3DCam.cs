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
            // The step is clamped so that the camera's total pitch stays within viewRange of
            // level, so repeated movement stops at vertical and never tips past it.
            float pitch = Mathf.DeltaAngle(0f, GetComponentInChildren<Camera>().transform.localEulerAngles.x);
            rotationY = Mathf.Clamp(rotationY, pitch - viewRange, pitch + viewRange);
            // Vertical mouse movement pitches only the child camera, so the rig and its movement
            // stay level.
            GetComponentInChildren<Camera>().transform.Rotate(-rotationY, 0, 0);
        }
    }
}
