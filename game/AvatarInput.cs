/*
 * Lets the player drag the avatar with the mouse or a finger and records the trail it leaves for a
 * line display. Start finds the controller, avatar, line object and game variables by name, seeds
 * the trail with the avatar's start point, and enables input after a delay. Update clamps each
 * dragged hit point to the field, passes it to the avatar and appends a scaled line point; while
 * no drag is feeding points and the avatar sprints, its own position is appended instead.
 * OnMouseDown and OnMouseUp start and end a drag, and releasing tells the avatar to run on its
 * own.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class AvatarInput : MonoBehaviour
{
	public AudioClip soundSelect;
	public AudioClip soundUnselect;
	public AudioClip soundSprint;
	private float soundSprintWaitTime = 3f;
	private float soundSprintCurrentWait = 3f;
	private bool draggingPlayer;
	private bool playerHasMoved;
	private UnityScript.Lang.Array wayPoints;
	private LineObject lineObjComp;
	private PlayerAvatar avatarComp;
	private float LINE_Y = -1.1f;
	private float LINE_SHRINK_VALUE_X = 10f;
	private float LINE_SHRINK_VALUE_Z = 20f;
	private float PAD_FOR_USER_FINGER_X = -0.2f;
	private float PAD_FOR_USER_FINGER_Z = 0.3f;
	private GameController gameController;
	private GameObject avatarObj;
	private GameObject lineObject;
	private bool allowInput;
	private GameVars gameVars;
	/// <summary>
	/// Minimum gap between sampled drag points; Update only takes a new point once inputBufferTimer
	/// has run down to zero or below.
	/// </summary>
	private float inputBufferTimeout = 0.01f;
	private float inputBufferTimer;
	private AudioSource audioS;
	private Collider col;

	public virtual System.Collections.IEnumerator Start()
	{
		gameController = (GameController)(GameObject.Find("GameController")).GetComponent(typeof(GameController));
		avatarObj = GameObject.Find("PlayerAvatar(Clone)");
		lineObject = GameObject.Find("LineObject(Clone)");
		gameVars = (GameVars)(GameObject.Find("GameVars")).GetComponent(typeof(GameVars));
		audioS = GetComponent<AudioSource>();
		col = GetComponent<Collider>();
		draggingPlayer = false;
		playerHasMoved = false;
		wayPoints = new UnityScript.Lang.Array();
		// Seeds the trail with the avatar's position in line space: x is negated and divided by
		// 10, z divided by 20, and y is set to LINE_Y itself rather than offset by it as
		// GetLinePositionFromHitPoint does.
		wayPoints.push(new Vector3(avatarObj.transform.position.x / LINE_SHRINK_VALUE_X * -1, LINE_Y, avatarObj.transform.position.z / LINE_SHRINK_VALUE_Z));
		lineObjComp = (LineObject)lineObject.GetComponent(typeof(LineObject));
		lineObjComp.wayPoints = wayPoints;
		avatarComp = (PlayerAvatar)avatarObj.GetComponent(typeof(PlayerAvatar));
		// Input is enabled at once during the early intro on stage 0; otherwise it waits 0.75 s if
		// any tackle or touchdown has been counted, or 1.5 s if none has.
		if (gameVars.introStep < 4 && gameVars.currentStage.num == 0)
		{
			// intro nothing
		}
		else
		{
			if ((gameVars.tackles + gameVars.tds) > 0)
			{
				yield return new WaitForSeconds(0.75f);
			}
			else
			{
				yield return new WaitForSeconds(1.5f);
			}
		}
		allowInput = true;
	}

	public virtual void Update()
	{
		// Counts the throttle down; it may end slightly below zero, which still allows the next
		// sample.
		if (!(inputBufferTimer <= 0))
		{
			inputBufferTimer -= Time.deltaTime;
		}
		if (gameController.isPaused)
		{
		}
		else
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = default(RaycastHit);
			Vector3 hitPoint;
			if (draggingPlayer && col.Raycast(ray, out hit, 100f))
			{
				if (!(inputBufferTimer > 0))
				{
					inputBufferTimer = inputBufferTimeout;
					// Clamps the target so x stays in [-5.6, 4] and z is at least -7.8, then
					// levels y to the avatar's height; for example a hit at (5, 0, -9) becomes (4,
					// avatarY, -7.8), and after the finger padding (3.8, avatarY, -7.5).
					if (hit.point.x < -5.6f)
					{
						Vector3 clampedPoint = hit.point;
						clampedPoint.x = -5.6f;
						hit.point = clampedPoint;
					}
					else
					{
						if (hit.point.x > 4f)
						{
							Vector3 clampedPoint = hit.point;
							clampedPoint.x = 4f;
							hit.point = clampedPoint;
						}
					}
					if (hit.point.z < -7.8f)
					{
						Vector3 clampedPoint = hit.point;
						clampedPoint.z = -7.8f;
						hit.point = clampedPoint;
					}
					Vector3 levelPoint = hit.point;
					levelPoint.y = avatarObj.transform.position.y;
					hit.point = levelPoint;
					hitPoint = new Vector3(hit.point.x + (PAD_FOR_USER_FINGER_X), hit.point.y, hit.point.z + (PAD_FOR_USER_FINGER_Z));
					avatarComp.NewHitPoint(hitPoint);
					wayPoints.push(GetLinePositionFromHitPoint(hitPoint));
				}
			}
			else
			{
				// The sprint branch records the avatar's own position, clamped to x in [-6.07,
				// 3.97], so the trail keeps growing while no drag is feeding it.
				if (avatarComp.isInSprint)
				{
					Vector3 sprintPoint = avatarObj.transform.position;
					if (sprintPoint.x < -6.07f)
					{
						sprintPoint.x = -6.07f;
					}
					else
					{
						if (sprintPoint.x > 3.97f)
						{
							sprintPoint.x = 3.97f;
						}
					}
					wayPoints.push(GetLinePositionFromHitPoint(sprintPoint));
					// Since the wait starts equal to its 3 s limit, the first sprint frame plays
					// the sound, and then at most once per 3 s; the wait only advances while the
					// game is not paused.
					if (!(soundSprintCurrentWait < soundSprintWaitTime))
					{
						audioS.PlayOneShot(soundSprint, 0.1f);
						soundSprintCurrentWait = 0;
					}
				}
			}
			soundSprintCurrentWait += Time.deltaTime;
		}
	}

	public virtual void OnMouseDown()
	{
		// Presses are ignored while paused or before Start has finished its delay.
		if (gameController.isPaused || !allowInput)
		{
			return;
		}
		draggingPlayer = true;
		audioS.PlayOneShot(soundSelect);
	}

	public virtual void OnMouseUp()
	{
		if (gameController.isPaused || !allowInput)
		{
			return;
		}
		draggingPlayer = false;
		playerHasMoved = true;
		audioS.PlayOneShot(soundUnselect);
		// Sent as a message, so any component on the avatar with an AutoRun method receives it.
		avatarComp.SendMessage("AutoRun");
	}

	public virtual Vector3 GetLinePositionFromHitPoint(Vector3 hitPoint)
	{
		// Maps a field point into line space: (3.8, y, -7.5) gives (-0.38, y - 1.1, -0.375).
		float newX = hitPoint.x * -1 / LINE_SHRINK_VALUE_X;
		float newZ = hitPoint.z / LINE_SHRINK_VALUE_Z;
		return new Vector3(newX, hitPoint.y + LINE_Y, newZ);
	}

}
