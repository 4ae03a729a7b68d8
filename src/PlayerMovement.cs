/*
 * Controls the player in a multi-floor shop. Mouse, keyboard or gamepad input turns the body and
 * camera and pushes the Rigidbody, and the page keys or the up/down buttons jump the player
 * between the heights in m_yLevel. Collision callbacks keep the flags that gate this: m_onFloor
 * for standing on Floor or Pavement, m_climing and m_steps for touching step colliders, and
 * m_trans for a teleport still in progress. The Rigidbody's Y position is frozen while the player
 * is on a floor and left free otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
	public GameObject upBtn;
	public GameObject downBtn;
	public GameObject currLevel;
	public GameObject m_story;

	private DestoryComponents m_destroy;
	private float m_speed = 300.0f;
	/// <summary>
	/// m_speed / m_clamp is the drag set while a movement key is held: 300 / 300 = 1.
	/// </summary>
	private float m_clamp = 300.0f;
	private float m_rotationY = 0.0f;
	/// <summary>
	/// Pitch limit in degrees. m_rotationY itself is not clamped, only the applied angle, so a pull
	/// past ±50 must be undone before the view tilts back.
	/// </summary>
	private float m_viewRange = 50.0f;
	private Camera m_cam;

	public bool m_collided = false;     // for making good controls

	public bool m_climing = false;      // the atrtibutes to allow to climb
	public bool m_steps = false;        // the attribtures to allow to climb steps

	/// <summary>
	/// The Stairs collision whose contacts are switched off on entry; the next Floor or Pavement
	/// contact switches them back on.
	/// </summary>
	Collision m_col;                    // the initial collison
	/// <summary>
	/// Index into m_yLevel of the current floor, kept between 0 and TotalUnlockedLevels - 1 by the
	/// teleport code.
	/// </summary>
	public int m_level = 0;

	/// <summary>
	/// Local Y positions for floors 1, 2 and 3, indexed by m_level.
	/// </summary>
	private float[] m_yLevel = new float[] { 1.35f,
											 6.25f,
											 11.25f };

	/// <summary>
	/// Start pose, restored when the shop closes or the player drops below local Y 0.
	/// </summary>
	private Vector3 m_iPos = new Vector3(31.5f, 1.5f, 2);
	private Vector3 m_iRot = new Vector3(0, -90.0f, 0);

	public bool m_onFloor = false;
	/// <summary>
	/// Set when a teleport moves the player and cleared in FixedUpdate once the floor is touched.
	/// While it is set, movement forces and the keyboard teleport are skipped.
	/// </summary>
	private bool m_trans = false;
	
	private void Awake()
	{
		m_destroy = GetComponent<DestoryComponents>();
	}
	
	// Use this for initialization
	void Start ()
	{
		// hide the objects on runtime
		m_destroy.DestroyMesh();
		m_cam = GameObject.FindGameObjectWithTag("PlayerCam").GetComponent<Camera>();
    }

	void OnCollisionEnter(Collision collision)
	{
		
		// Staff and customers stop colliding with the player from then on, so they cannot push or
		// block it.
		if (collision.gameObject.tag == "Technician")
		{
			Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
		}
		else if (collision.gameObject.tag == "Waiter")
		{
			Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
		}
		else if (collision.gameObject.tag == "Cleaner")
		{
			Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
		}
		else if (collision.gameObject.tag == "Customer")
		{
			Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
		}
        else if (collision.gameObject.tag == "Stairs")
        {
            // On stairs, rotation stays frozen but Y is freed. The stairs collider's contacts are
            // ignored and the collision is kept in m_col until a floor restores it.
            Rigidbody r = GetComponent<Rigidbody>();
            r.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            m_col = collision;
			Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
            m_collided = true;
        }
        else if (collision.gameObject.tag == "StepSide")
        {
            // Touching a step side sets climbing, which turns W, S and D into camera-relative
            // pushes and blocks teleports; Y is freed.
            m_climing = true;

            Rigidbody r = GetComponent<Rigidbody>();
            r.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }
        else if (collision.gameObject.tag == "Steps")
        {
            m_steps = true;
        }
		else if (collision.gameObject.tag == "Floor" || collision.gameObject.tag == "Pavement")
		{
			// Landing clears the stairs state, freezes Y at this height and gives the remembered
			// stairs collider its contacts back.
			m_collided = false;

			Rigidbody r = GetComponent<Rigidbody>();
			r.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

			if (m_col != null)
			{
                Physics.IgnoreCollision(m_col.collider, GetComponent<Collider>(), false);
                m_col = null;
			}

			m_onFloor = true;
		}
		else
		{
			// GG! you are not on the floor
			m_onFloor = false;
		}
	}

	// A wall or shelf bumped clears m_onFloor in OnCollisionEnter; the floor still under the player
	// sets it again.
	void OnCollisionStay(Collision collision)
	{
		if (collision.gameObject.tag == "Floor" || collision.gameObject.tag == "Pavement")
			m_onFloor = true;
	}

    void OnCollisionExit(Collision collision)
    {
        // Leaving a step collider clears the matching flag. Leaving the floor changes nothing
        // here, so m_onFloor drops only when the player touches some other tag or teleports.
        if (collision.gameObject.tag == "StepSide")
        {
            m_climing = false;
        }

        else if (collision.gameObject.tag == "Steps")
        {
            m_steps = false;
        }
    }

	// Update is called once per frame
	void Update ()
	{
		// While paused nothing moves. While the shop is closed, the pose, floor index, child
		// camera angles and constraints are reset every frame.
		if (ShopStats.Closed || GameController.IsGamePause())
		{
			if(ShopStats.Closed)
			{
				transform.localPosition = m_iPos;
				transform.localEulerAngles = m_iRot;
				m_level = 0;
				GetComponentInChildren<Camera>().gameObject.transform.localEulerAngles = Vector3.zero;
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

			}
			return;
		}

		if (AutoPlayCheat.m_block)
			return;

		// The floor buttons and label follow the real height: below 2 is floor 1, above 5 is floor
		// 2, above 10 is floor 3. For example, at y 6.25 the label reads 2 and the up button hides
		// when only two floors are unlocked.
		if (transform.position.y < 2f)
		{
			downBtn.SetActive(false);
			currLevel.GetComponent<Text>().text = "1";
		}

		else
			downBtn.SetActive(true);

		if(transform.position.y > 10f)
		{
			upBtn.SetActive(false);
			currLevel.GetComponent<Text>().text = "3";
		}
		else if(transform.position.y > 5f)
		{
			currLevel.GetComponent<Text>().text = "2";
			if (StoreExpansion.TotalUnlockedLevels == 2)
				upBtn.SetActive(false);
			else if (StoreExpansion.TotalUnlockedLevels == 3)
				upBtn.SetActive(true);
		}
		else
		{
			// On the ground floor with more than one floor unlocked, the story object is shown and
			// the up button enabled every frame.
			if (StoreExpansion.TotalUnlockedLevels != 1)
			{
				// Story Trigger
				m_story.SetActive(true);
				upBtn.SetActive(true);
			}
		}

		// Go to a set level
		if (!m_trans)
			Teleport();

		// In CCTV mode the teleport keys still work, but the fall reset and mouse look are
		// skipped.
		if (ShowSideUIBar.CCTVMode)
			return;

		// Falling through the world, below local Y 0, returns the player to the start pose on
		// floor 0.
		if (transform.localPosition.y < 0)
		{
			transform.localPosition = m_iPos;
			transform.localEulerAngles = m_iRot;
			m_level = 0;
			GetComponentInChildren<Camera>().gameObject.transform.localEulerAngles = Vector3.zero;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		}
		// check if the player is pressing the right button which is 1 for the mouse
		
		// Movement controls
		if (Input.GetMouseButton(1))
		{
			float rotationSpd = Input.GetAxis("Mouse X") * 10.0f;
			transform.Rotate(0.0f, rotationSpd, 0.0f);

			// rotate the camera too
			m_rotationY -= Input.GetAxis("Mouse Y") * 10.0f;
			m_cam.transform.localRotation = Quaternion.AngleAxis(Mathf.Clamp(m_rotationY, -m_viewRange, m_viewRange), Vector3.right);
		}

		if (CheckController.m_connected)
		{
			// The right stick turns the body only; the camera's pitch does not change.
			float spd = Input.GetAxis("Rightstick") * 10.0f;
			transform.Rotate(0.0f, spd, 0.0f );
		}
	}

	/// <summary>
	/// A teleport needs the player standing on a floor and not touching a step side.
	/// </summary>
	private bool IsAbleToTeleport()
	{
		return !m_climing && m_onFloor;
	}

	public void TeleportUp()
	{
		if (IsAbleToTeleport())
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

			m_level++;
			m_trans = true;
			// Past the top unlocked floor, the index is pulled back and the player does not move.
			// With two floors unlocked, floor 1 + 1 = 2 becomes 1 again.
			if (m_level >= StoreExpansion.TotalUnlockedLevels)
			{
				m_level = StoreExpansion.TotalUnlockedLevels - 1;
				m_trans = false;
				return;
			}

			// Clearing m_onFloor makes FixedUpdate free Y, and it keeps m_trans set until a Floor
			// or Pavement contact lands the player.
			m_onFloor = false;
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, m_yLevel[m_level], gameObject.transform.localPosition.z);
		}
	}

	public void TeleportDown()
	{
		if (IsAbleToTeleport())
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			m_level--;
			m_trans = true;
			// Below the ground floor, the index stays at 0 and no move happens.
			if (m_level < 0)
			{
				m_level = 0;
				m_trans = false;
				return;
			}
			m_onFloor = false;
			// Move the position of the player down
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, m_yLevel[m_level], gameObject.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Keyboard version of TeleportUp and TeleportDown, polled from Update so that each press is
	/// read once.
	/// </summary>
	private void Teleport()
	{
		// Applies the same rules as TeleportUp and TeleportDown. The Y freeze is set on every call
		// where a teleport is allowed, even when no key is pressed.
		if (IsAbleToTeleport())
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			// Mobility controls
			if (Input.GetKeyDown(KeyCode.PageUp))
			{
				m_level++;
				m_trans = true;
				if (m_level >= StoreExpansion.TotalUnlockedLevels)
				{
					m_level = StoreExpansion.TotalUnlockedLevels - 1;
					m_trans = false;
					return;
				}
				m_onFloor = false;
				// Move the position of the player up
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, m_yLevel[m_level], gameObject.transform.localPosition.z);	
			}
			if (Input.GetKeyDown(KeyCode.PageDown))
			{
				m_level--;
				m_trans = true;
				if (m_level < 0)
				{
					m_level = 0;
					m_trans = false;
					return;
				}
				m_onFloor = false;
				// Move the position of the player down
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, m_yLevel[m_level], gameObject.transform.localPosition.z);
			}
			
		}
	}

	private void FixedUpdate()
	{
		if (ShopStats.Closed || GameController.IsGamePause())
		{
			return;
		}

		if (AutoPlayCheat.m_block)
			return;

		// Off the floor, only rotation is frozen, so gravity and climbing forces can move Y.
		if (m_onFloor == false)
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

		// While a teleport is in progress, input does not move the player until a floor contact
		// sets m_onFloor.
		if (m_trans)
		{
			if (m_onFloor)
				m_trans = false;
			return;
		}

		if (ShowSideUIBar.CCTVMode)
			return;

		Rigidbody r = GetComponent<Rigidbody>();

		if (!CheckController.m_connected)
		{
			// Velocity is zeroed every physics step, so the player moves only by this step's
			// forces and stops as soon as the keys are released.
			r.velocity = Vector3.zero;
			if (Input.GetKey(KeyCode.W))
			{
				r.drag = m_speed / m_clamp;
				// Touching a step side turns W into a push along the camera's up vector instead of
				// forward.
				if (m_climing)
				{
					// climbing the steps
					r.AddForce(m_cam.transform.up * m_speed);
				}
				else
				{
					// Away from steps, walking adds eleven times gravity to press the player down;
					// on steps that force is left out.
					if (!m_steps)
					{
						// to make the player fall more faster
						// m_speed is a constant, pointless to declare more
						r.AddForce(Physics.gravity * 11.0f);
					}
					r.AddForce(transform.forward * m_speed);
				}
			}

			// S also pushes upward when climbing, the same as W.
			if (Input.GetKey(KeyCode.S))
			{
				r.drag = m_speed / m_clamp;
				if (m_climing)
				{
					// for climbing uo about anything 
					r.AddForce(m_cam.transform.up * m_speed);
				}
				else
				{
					if (!m_steps)
					{
						// to make the player fall more faster
						// m_speed is a constant, pointless to declare more
						r.AddForce(Physics.gravity * 11.0f);
					}
					r.AddForce(-transform.forward * m_speed);
				}
			}

			if (Input.GetKey(KeyCode.A))
			{
				r.drag = m_speed / m_clamp;
				r.AddForce(-m_cam.transform.right * m_speed);
			}

			if (Input.GetKey(KeyCode.D))
			{
				r.drag = m_speed / m_clamp;
				if (m_climing)
				{
					// for climbing uo about anything 
					r.AddForce(m_cam.transform.right * m_speed);
				}
				else
				{
					if (!m_steps)
					{
						// to make the player fall more faster
						// m_speed is a constant, pointless to declare more
						r.AddForce(Physics.gravity * 11.0f);
					}
					r.AddForce(transform.right * m_speed);
				}
			}
		}
		else
		{
			// use xbox controller instead
			r.velocity = Vector3.zero;
			// Gamepad input pushes along the camera's forward and right vectors, so the camera's
			// pitch tilts the push. Only the climbing branch uses the up vector, and no extra
			// gravity is added.
			if (Input.GetAxis("Vertical") > 0)
			{
				r.drag = m_speed / m_clamp;
				if (m_climing)
				{
					// for climbing uo about anything 
					r.AddForce(m_cam.transform.up * m_speed);
				}
				else
				{
					r.AddForce(m_cam.transform.forward * m_speed);
				}

			}

			if (Input.GetAxis("Vertical") < 0)
			{
				r.drag = m_speed / m_clamp;
				if (m_climing)
				{
					// for climbing uo about anything 
					r.AddForce(m_cam.transform.up * m_speed);
				}
				else
				{
					r.AddForce(-m_cam.transform.forward * m_speed);
				}
			}

			if (Input.GetAxis("Horizontal") > 0)
			{
				r.drag = m_speed / m_clamp;
				r.AddForce(m_cam.transform.right * m_speed);
			}

			if (Input.GetAxis("Horizontal") < 0)
			{
				r.drag = m_speed / m_clamp;
				r.AddForce(-m_cam.transform.right * m_speed);
			}
		}
	}
}
