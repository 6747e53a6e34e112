/*
 * Free-fly camera for a player. Enable detaches the camera from the player model, and Disable
 * reattaches it, optionally moving the player to the camera. While enabled, Update either pins the
 * camera to a recorded spot or flies it using acceleration, a per-axis speed cap and damping, and
 * it keeps the player's own mouse look off. The recorded spot is stored in PlayerPrefs. It is
 * saved with PageDown and loaded when PageUp turns recording on, and both keys work only when
 * cheats are allowed and chat is not focused.
 */
using UnityEngine;

public class FlightCamera : MonoBehaviour
{
	[Tooltip("How fast does velocity go towards max velocity")]
	public float accelerationSpeed;

	[Tooltip("How fast does velocity go towards zero?")]
	public float deAccelerationSpeed;

	[Tooltip("Makes camera focus on a certain transform")]
	public Transform cameraLockTarget;

	public MouseLook mouseLookScript;

	[Tooltip("Max speed when flying")]
	public float maxVelocity = 10f;

	public float cameraOffset = 0.7f;

	private Network_Player player;
	
	/// <summary>
	/// The x and z components move along the camera's right and forward axes, while y moves along
	/// world up.
	/// </summary>
	private Vector3 velocity;

	private bool record;

	public Vector3 recordPosition = Vector3.zero;

	public Vector3 recordEuler = Vector3.zero;

	private void Awake()
	{
		player = GetComponentInParent<Network_Player>();
	}

	private void Update()
	{
		if (Cheat.AllowCheatsForLocalPlayer() && !ChatTextFieldController.IsChatWindowSelected)
		{
			if (Input.GetKeyDown(KeyCode.PageDown))
			{
				SaveRecordPos();
			}
			if (Input.GetKeyDown(KeyCode.PageUp))
			{
				ToggleRecordState();
			}
		}
		// Mouse look is off while locked on a target, because LookAt sets the rotation there, and
		// also while recording.
		mouseLookScript.enabled = cameraLockTarget == null && !record;
		if (record)
		{
			PlaceCameraAtRecordSpot();
		}
		else
		{
			// Holding left control multiplies both the acceleration and the speed cap by 5.
			bool controlHeld = Input.GetKey(KeyCode.LeftControl);
			Vector3 input = new Vector3(MyInput.GetAxis("Strafe"), 0f, MyInput.GetAxis("Walk"));
			// Space climbs and left shift descends. If both are held, space wins.
			if (Input.GetKey(KeyCode.Space))
			{
				input.y = 1f;
			}
			else if (Input.GetKey(KeyCode.LeftShift))
			{
				input.y = -1f;
			}
			// While chat is focused, input is read but no velocity change, movement or damping is
			// applied, so the camera stays put.
			if (!ChatTextFieldController.IsChatWindowSelected)
			{
				// For example, with accelerationSpeed 10 and a 0.02 second frame, each held axis
				// gains 0.2, or 1.0 with control held, before the clamp.
				velocity += input * (accelerationSpeed * (controlHeld ? 5f : 1f)) * Time.deltaTime;
				float speedLimit = (controlHeld ? (maxVelocity * 5f) : maxVelocity);
				velocity.x = Mathf.Clamp(velocity.x, -speedLimit, speedLimit);
				velocity.y = Mathf.Clamp(velocity.y, -speedLimit, speedLimit);
				velocity.z = Mathf.Clamp(velocity.z, -speedLimit, speedLimit);
				base.transform.position += base.transform.forward * velocity.z * Time.deltaTime;
				base.transform.position += base.transform.right * velocity.x * Time.deltaTime;
				base.transform.position += Vector3.up * velocity.y * Time.deltaTime;
				// Damping applies only on axes with no input, so a held key keeps accelerating up
				// to the cap.
				if (input.x == 0f)
				{
					velocity.x = Helper.Damp(velocity.x, 0f, 0.1f, Time.deltaTime * deAccelerationSpeed);
				}
				if (input.y == 0f)
				{
					velocity.y = Helper.Damp(velocity.y, 0f, 0.1f, Time.deltaTime * deAccelerationSpeed);
				}
				if (input.z == 0f)
				{
					velocity.z = Helper.Damp(velocity.z, 0f, 0.1f, Time.deltaTime * deAccelerationSpeed);
				}
			}
			if (cameraLockTarget != null)
			{
				base.transform.LookAt(cameraLockTarget.position + Vector3.up * cameraOffset);
			}
			else if (Cheat.AllowCheatsForLocalPlayer() && controlHeld && MyInput.GetButtonDown("RMB") && Helper.HitAtCursor(out var hitInfo, 1000f))
			{
				// This moves along the line to the cursor hit and stops 2 units short. A hit
				// closer than 2 units moves the camera backwards instead.
				base.transform.position = base.transform.position + (hitInfo.point - base.transform.position).normalized * (hitInfo.distance - 2f);
				velocity = Vector3.zero;
			}
		}
		// This is reapplied every frame so the player's own look scripts stay off and the player
		// pivot stays unrotated while flying, even if Enable left movement on.
		player.PlayerScript.SetMouseLookScripts(enable: false);
		player.playerPivot.localEulerAngles = Vector3.zero;
	}

	public void Enable(bool disablePlayerMovement)
	{
		// The camera is unparented so the player's movement no longer carries it. It is turned on
		// before the player's look angles are copied into the flight mouse look.
		enabled = (mouseLookScript.enabled = true);
		player.currentModel.thirdPersonSettings.ThirdPersonModel = true;
		player.cameraBobAnimator.enabled = false;
		base.transform.SetParent(null);
		if (disablePlayerMovement)
		{
			player.PersonController.IsMovementFree = false;
			player.PlayerScript.SetMouseLookScripts(enable: false);
		}
		// Camera shake is turned off while flying, and Disable turns it back on.
		base.transform.GetComponent<EZCameraShake.CameraShaker>().enabled = false;
		// Rotation is zeroed before the player's X and Y look angles are copied in, then the
		// camera is lifted by one unit.
		base.transform.rotation = Quaternion.identity;
		player.PlayerScript.mouseLookXScript.CopyXRotationToOther(mouseLookScript);
		player.PlayerScript.mouseLookYScript.CopyYRotationToOther(mouseLookScript);
		base.transform.position += Vector3.up;
	}

	public void Disable(bool teleportPlayerToCamera)
	{
		// This puts the player back on ground control with no external velocity, no submersion
		// state and mouse look on, whether or not the player is teleported.
		enabled = (mouseLookScript.enabled = false);
		player.flightCamera.cameraLockTarget = null;
		player.currentModel.thirdPersonSettings.ThirdPersonModel = false;
		player.PersonController.IsMovementFree = true;
		player.PersonController.externalVelocity = Vector3.zero;
		player.PersonController.CameraSubmersionChanged(UltimateWater.SubmersionState.None);
		player.PersonController.SwitchControllerType(ControllerType.Ground);
		player.PlayerScript.SetMouseLookScripts(enable: true);
		if (teleportPlayerToCamera)
		{
			// The look direction is copied back to the player before the player is moved to the
			// camera's position.
			mouseLookScript.CopyXRotationToOther(player.PlayerScript.mouseLookXScript);
			mouseLookScript.CopyYRotationToOther(player.PlayerScript.mouseLookYScript);
			player.PersonController.transform.position = base.transform.position;
		}
		// The camera is reparented under the model's camera holder, and its local position and
		// angles are zeroed so it returns to its normal spot.
		base.transform.SetParent(player.currentModel.cameraHolder);
		base.transform.localPosition = (base.transform.localEulerAngles = Vector3.zero);
		base.transform.GetComponent<EZCameraShake.CameraShaker>().enabled = true;
		player.cameraBobAnimator.enabled = true;
	}

	public void Toggle(bool disablePlayerMovement)
	{
		if (enabled)
		{
			// The disablePlayerMovement argument is not used when turning off. The player is
			// teleported only if left shift is held at that moment.
			Disable(Input.GetKey(KeyCode.LeftShift));
		}
		else
		{
			Enable(disablePlayerMovement);
		}
	}

	public void ToggleRecordState()
	{
		// Turning recording on loads the saved spot, and turning it off leaves the camera where it
		// is.
		record = !record;
		if (record)
		{
			LoadRecordPos();
			ChatManager.SendDebugChatMessage("Camera recording enabled");
		}
		else
		{
			ChatManager.SendDebugChatMessage("Camera recording disabled");
		}
	}

	private void SaveRecordPos()
	{
		PlayerPrefs.SetFloat("CameraRecordPosX", base.transform.position.x);
		PlayerPrefs.SetFloat("CameraRecordPosY", base.transform.position.y);
		PlayerPrefs.SetFloat("CameraRecordPosZ", base.transform.position.z);
		PlayerPrefs.SetFloat("CameraRecordRotX", base.transform.eulerAngles.x);
		PlayerPrefs.SetFloat("CameraRecordRotY", base.transform.eulerAngles.y);
		PlayerPrefs.SetFloat("CameraRecordRotZ", base.transform.eulerAngles.z);
		ChatManager.SendDebugChatMessage("Camera record pos/rot saved");
	}

	private void LoadRecordPos()
	{
		// Missing PlayerPrefs keys read as 0, so with nothing saved the camera goes to the world
		// origin with zero angles.
		base.transform.position = recordPosition = new Vector3(PlayerPrefs.GetFloat("CameraRecordPosX"), PlayerPrefs.GetFloat("CameraRecordPosY"), PlayerPrefs.GetFloat("CameraRecordPosZ"));
		base.transform.eulerAngles = recordEuler = new Vector3(PlayerPrefs.GetFloat("CameraRecordRotX"), PlayerPrefs.GetFloat("CameraRecordRotY"), PlayerPrefs.GetFloat("CameraRecordRotZ"));
	}

	private void PlaceCameraAtRecordSpot()
	{
		// Called every frame while recording, this overrides any other movement so the camera
		// stays fixed at the loaded spot.
		base.transform.position = recordPosition;
		base.transform.eulerAngles = recordEuler;
	}
}
