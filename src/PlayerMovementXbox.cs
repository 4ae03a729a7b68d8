/*
 * Lets a gamepad move an on-screen cursor image while the shop is open and a controller is
 * connected. The D-pad axes hide and lock the system cursor and move the image 5 pixels per frame.
 * Any mouse motion moves the image under the real pointer, hides it and frees the system cursor.
 * Stepping stops only once the image has passed an edge, so it can end up to 5 pixels beyond it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovementXbox : MonoBehaviour
{
	public Image m_mouse;
	public float PlayerMovementSpeed = 4.0f;
	public float PlayerRotationSpeed = 80.0f;

	// Update is called once per frame
	void Update ()
	{
		//This should handle the controller inputs only shoud be run when controller connected 
		
		if (ShopStats.Closed)
		{
			return;
		}

		if (!CheckController.m_connected)
			return;

		UserInputs();
	}
	
	/// <summary>
	/// Moves and turns the transform directly, scaled by deltaTime: a full stick at speed 4 covers
	/// 4 units per second.
	/// </summary>
	void Movement()
	{
		// Z axis
		transform.Translate(0, 0, Input.GetAxis("Vertical") * Time.deltaTime * PlayerMovementSpeed);
		
		// X axis
		transform.Translate(Input.GetAxis("Horizontal") * Time.deltaTime * PlayerMovementSpeed, 0, 0); 
		
		// Rotation
		transform.Rotate(0, Input.GetAxis("RightStick") * Time.deltaTime * PlayerRotationSpeed, 0);
	}

	void UserInputs()
	{
		//Moves the cursor along the X axis
		if (Input.GetAxis("360_HorizontalDPAD") > 0.001)
		{
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
			Vector3 tempPos = m_mouse.transform.position;
			
			if (tempPos.x < Screen.width)
				tempPos.x += 5.0f;
			m_mouse.transform.position = tempPos;
			m_mouse.enabled = true;
			
		}
		if (Input.GetAxis ("360_HorizontalDPAD") < 0)
		{
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
			Vector3 tempPos = m_mouse.transform.position;
			
			if (tempPos.x > 0)
				tempPos.x -= 5.0f;
			m_mouse.transform.position = tempPos;
			m_mouse.enabled = true;
			
		}

		// Any mouse motion hands control back to the system cursor. This runs between the
		// horizontal and vertical D-pad steps, so a vertical press in the same frame locks the
		// cursor again.
		if ((Input.GetAxis("Mouse X") != 0f) || (Input.GetAxis("Mouse Y") != 0f))
		{
			m_mouse.transform.position = Input.mousePosition;
			m_mouse.enabled = false;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}


		//Moves the cursor along the Y axis
		if (Input.GetAxis("360_VerticalDPAD") > 0.001)
		{
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
			Vector3 tempPos = m_mouse.transform.position;
			
			if (tempPos.y < Screen.height	)
				tempPos.y += 5.0f;
			m_mouse.transform.position = tempPos;
			m_mouse.enabled = true;
			
		}
		if (Input.GetAxis("360_VerticalDPAD") < 0)
		{
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
			Vector3 tempPos = m_mouse.transform.position;
			
			if (tempPos.y > 0)
				tempPos.y -= 5.0f;
			m_mouse.transform.position = tempPos;
			m_mouse.enabled = true;
		}
	}
}
