/*
 * Drives aiming, shooting, zooming and pausing. When not zoomed, a drag moves a screen-space
 * crosshair; when zoomed, a drag spins the camera through its rigidbody. A short tap raycasts
 * through the crosshair, or through the screen centre when zoomed. A pinch or the mouse wheel
 * starts a zoom that Update animates by field of view and then swaps which map renderers show.
 * Firing waits on canFire and a counter of delay coroutines, and onPause sets Time.timeScale every
 * frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerInputControl : MonoBehaviour
{

	public float shotDelay = 0.5f;
	public float zoomSpeedTime = 0.5f;
	public float normalViewFar = 60;
	public float zoomViewFar = 10;
	/// <summary>
	/// While zoomed, drag deltas are divided by this to get torque; a 25-pixel horizontal drag with
	/// 50 gives 0.5 around the y axis.
	/// </summary>
	public float onZoomSpeedDivide = 50;
	public Transform hitEffect;
	public AudioClip fireSoundEffect;
	
	private bool delayAfterUnPause;
	private bool onPause;
	private bool onZoom;
	/// <summary>
	/// True while Update is animating a zoom transition; a pinch that would start another one is
	/// ignored until it clears.
	/// </summary>
	private bool onZoomAction;
	private float onZoomTime;
	/// <summary>
	/// On zoom-in this is the world point under the crosshair centre at the near clip plane, which
	/// the camera turns to face. On zoom-out it is the screen centre at depth 132, projected back
	/// in Update to place the crosshair.
	/// </summary>
	private Vector3 worldPosition;
	private Vector3 screenPosition;
	/// <summary>
	/// Cached copy of the normal crosshair's rect; each write to the texture is followed by a
	/// re-read so this stays in step.
	/// </summary>
	private Rect crossHairPixelInset;
	private Transform cameraTransform;
	private Rigidbody cameraRigidbody;
	private NormalCrossHair normalCrossHair;
	private Camera cameraObject;
	private ZoomCrossHair zoomCrossHair;
	private PlayerStatus playerHealth;
	private PauseGame pauseGame;
	private bool canFire = true;
	private int fireBlocks;
	private Vector2 leftFingerPosition;
	private Vector2 rightFingerPosition;
	/// <summary>
	/// Holds the camera's starting Euler angles, not a position; they are restored when a zoom-out
	/// completes.
	/// </summary>
	private Vector3 originCameraPosition;

	/// <summary>
	/// Objects are found by scene name, so each named object must exist with the cast component,
	/// and Main Camera needs a Rigidbody.
	/// </summary>
	public void Start()
	{
		crossHairPixelInset = GameObject.Find("Normal Cross Hair").guiTexture.pixelInset;
		cameraObject = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		cameraRigidbody = (Rigidbody)GameObject.Find("Main Camera").GetComponent(typeof(Rigidbody));
		cameraTransform = GameObject.Find("Main Camera").transform;
		normalCrossHair = (NormalCrossHair)GameObject.Find("Normal Cross Hair").GetComponent(typeof(NormalCrossHair));
		zoomCrossHair = (ZoomCrossHair)GameObject.Find("Zoom Cross Hair").GetComponent(typeof(ZoomCrossHair));
		playerHealth = (PlayerStatus)GameObject.Find("Player Status").GetComponent(typeof(PlayerStatus));
		pauseGame = (PauseGame)GameObject.Find("Pause Game").GetComponent(typeof(PauseGame));
		// Centres the crosshair using its authored size; with a 1024-pixel-wide screen and a
		// 64-pixel crosshair, xMin becomes 512 - 32 = 480.
		GameObject.Find("Normal Cross Hair").guiTexture.pixelInset = new Rect(Screen.width / 2 - crossHairPixelInset.width / 2, Screen.height / 2 - crossHairPixelInset.height / 2, crossHairPixelInset.width, crossHairPixelInset.height);
		originCameraPosition = cameraTransform.eulerAngles;
		crossHairPixelInset = GameObject.Find("Normal Cross Hair").guiTexture.pixelInset;
	}
	
	public void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
	{
		// Acts only on a single touch, or always on editor, web and Windows builds, and does
		// nothing when the player is dead or the game is paused. Drags that are not zoomed move
		// the crosshair, and zoomed drags add torque to the camera.
		if (Input.touchCount == 1 || Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer) if (!(playerHealth.GetPlayerHealth() <= 0) && !onPause) if (!onZoom)
		{
			// Trims the delta so the crosshair rect stays inside the screen; at xMin 10, a delta
			// of -30 becomes -10, leaving xMin at 0.
			if (!(crossHairPixelInset.xMin + delta.x >= 0)) delta.x = -crossHairPixelInset.xMin; else if (!(crossHairPixelInset.xMin + delta.x <= Screen.width - crossHairPixelInset.width)) delta.x = Screen.width - crossHairPixelInset.width - crossHairPixelInset.xMin;
			if (!(crossHairPixelInset.yMin + delta.y >= 0)) delta.y = -crossHairPixelInset.yMin; else if (!(crossHairPixelInset.yMin + delta.y <= Screen.height - crossHairPixelInset.height)) delta.y = Screen.height - crossHairPixelInset.height - crossHairPixelInset.yMin;
			GameObject.Find("Normal Cross Hair").guiTexture.pixelInset = new Rect(crossHairPixelInset.xMin + delta.x, crossHairPixelInset.yMin + delta.y, crossHairPixelInset.width, crossHairPixelInset.height);
			crossHairPixelInset = GameObject.Find("Normal Cross Hair").guiTexture.pixelInset;
		} else cameraRigidbody.AddTorque(-delta.y / onZoomSpeedDivide, delta.x / onZoomSpeedDivide, 0);
	}
	
	public void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		float crossHairPositionX = crossHairPixelInset.xMin + crossHairPixelInset.width / 2;
		float crossHairPositionY = crossHairPixelInset.yMin + crossHairPixelInset.height / 2;
		if (onZoom)
		{
			crossHairPositionX = Screen.width / 2;
			crossHairPositionY = Screen.height / 2;
		}
		Ray ray = Camera.main.ScreenPointToRay(new Vector2(crossHairPositionX, crossHairPositionY));
		RaycastHit hit;
		// Fires only when the ray hits within 2500 units, the player is alive, the game is not
		// paused or just unpaused, the finger was held under 0.2 s, and no delay is blocking.
		if (Physics.Raycast(ray, out hit, 2500) && !(playerHealth.GetPlayerHealth() <= 0) && !onPause && !(timeHeldDown >= 0.2f) && !delayAfterUnPause && canFire)
		{
			audio.PlayOneShot(fireSoundEffect);
			StartCoroutine(ShotDelay());
			// The hit effect spawns at every hit point; only objects tagged Enemy or Human are
			// also passed to their action component's HitTarget.
			Transform hitObject = (Transform)Instantiate(hitEffect, hit.point, Quaternion.identity);
			if (hit.collider.gameObject.tag == "Enemy")
			{
				EnemyAction hitEnemyObject = (EnemyAction)hit.collider.gameObject.GetComponent(typeof(EnemyAction));
				hitEnemyObject.HitTarget(hit.collider.gameObject);
			}
			else if (hit.collider.gameObject.tag == "Human")
			{
				HumanAction hitHumanObject = (HumanAction)hit.collider.gameObject.GetComponent(typeof(HumanAction));
				hitHumanObject.HitTarget(hit.collider.gameObject);
			}
		}
	}
	
	public void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		if (Input.touchCount == 2 || Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer) if (!(playerHealth.GetPlayerHealth() <= 0) && !onPause)
		{
			// Any pinch blocks firing for 0.2 s through DelayOnZoom, so a finger lifted right
			// after a pinch does not shoot.
			canFire = false;
			StartCoroutine(DelayOnZoom());
			// Spreading the fingers (positive delta) zooms in when not zoomed, and pinching in
			// (negative delta) zooms out when zoomed; a zero delta does nothing.
			if (!onZoomAction) if (!(delta <= 0))
				{
					if (!onZoom)
					{
						cameraRigidbody.freezeRotation = false;
						onZoom = true;
						onZoomTime = 0;
						onZoomAction = true;
						worldPosition = cameraObject.ScreenToWorldPoint(new Vector3(crossHairPixelInset.xMin + crossHairPixelInset.width / 2, crossHairPixelInset.yMin + crossHairPixelInset.height / 2, cameraObject.nearClipPlane));
						normalCrossHair.OnZoom(true);
						zoomCrossHair.OnZoom(true);
						cameraTransform.LookAt(worldPosition);
					}
				}
				else if (!(delta >= 0) && onZoom)
					{
						onZoom = false;
						cameraRigidbody.freezeRotation = true;
						onZoomTime = 0;
						onZoomAction = true;
						worldPosition = cameraObject.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 132));
					}
		}
	}
	
	public void Update()
	{
		// Field of view moves linearly between the two values; zooming in with 60 and 10, at 0.25
		// s of a 0.5 s transition, gives 60 - 50 * 0.5 = 35.
		if (onZoomAction) if (!(onZoomTime >= zoomSpeedTime))
			{
				if (onZoom) cameraObject.fieldOfView = normalViewFar - (normalViewFar - zoomViewFar) * (onZoomTime / zoomSpeedTime); else cameraObject.fieldOfView = zoomViewFar + (normalViewFar - zoomViewFar) * (onZoomTime / zoomSpeedTime);
				onZoomTime += Time.deltaTime;
			}
			else
			{
				if (onZoom)
				{
					cameraObject.fieldOfView = zoomViewFar;
					// Only direct children are toggled, and each one needs a Renderer; zoom-in
					// shows Map 1 and hides its billboard set, and zoom-out does the reverse.
					foreach (Transform target in GameObject.Find("Map 1").transform)
					{
						target.transform.gameObject.renderer.enabled = true;
					}
					foreach (Transform target2 in GameObject.Find("Map 1 BillBoard").transform)
					{
						target2.transform.gameObject.renderer.enabled = false;
					}
				}
				else
				{
					// Restoring the starting angles before projecting worldPosition makes the
					// crosshair land where the zoomed view was aimed.
					cameraTransform.eulerAngles = originCameraPosition;
					cameraObject.fieldOfView = normalViewFar;
					normalCrossHair.OnZoom(false);
					zoomCrossHair.OnZoom(false);
					foreach (Transform target3 in GameObject.Find("Map 1").transform)
					{
						target3.transform.gameObject.renderer.enabled = false;
					}
					foreach (Transform target4 in GameObject.Find("Map 1 BillBoard").transform)
					{
						target4.transform.gameObject.renderer.enabled = true;
					}
					screenPosition = cameraObject.WorldToScreenPoint(worldPosition);
					// Keeps the projected point at least half a crosshair from the left and bottom
					// edges; x 5 with a 64-pixel crosshair becomes 32.
					if (!(screenPosition.x >= crossHairPixelInset.width / 2)) screenPosition.x = crossHairPixelInset.width / 2; else if (!(screenPosition.x <= Screen.width - crossHairPixelInset.width)) screenPosition.x = Screen.width - crossHairPixelInset.width / 2;
					if (!(screenPosition.y >= crossHairPixelInset.height / 2)) screenPosition.y = crossHairPixelInset.height / 2; else if (!(screenPosition.y <= Screen.height - crossHairPixelInset.height)) screenPosition.y = Screen.height - crossHairPixelInset.height / 2;
					GameObject.Find("Normal Cross Hair").guiTexture.pixelInset = new Rect(screenPosition.x - crossHairPixelInset.width / 2, screenPosition.y - crossHairPixelInset.height / 2, crossHairPixelInset.width, crossHairPixelInset.height);
					crossHairPixelInset = GameObject.Find("Normal Cross Hair").guiTexture.pixelInset;
				}
				onZoomTime = 0;
				onZoomAction = false;
			}
		// Limits yaw: angles from 300 to 325 snap to 325 and from 35 to 50 snap to 35, so 310
		// becomes 325 and 40 becomes 35; angles from 50 to 300 are left alone.
		if (!(cameraTransform.eulerAngles.y >= 325)) if (!(cameraTransform.eulerAngles.y <= 300)) cameraTransform.eulerAngles = new Vector3(cameraTransform.eulerAngles.x, 325, cameraTransform.eulerAngles.z); else if (!(cameraTransform.eulerAngles.y >= 50)) if (!(cameraTransform.eulerAngles.y <= 35)) cameraTransform.eulerAngles = new Vector3(cameraTransform.eulerAngles.x, 35, cameraTransform.eulerAngles.z);
		// Limits pitch the same way: 350 to 357 snaps to 357, and 52 to 60 snaps to 52.
		if (!(cameraTransform.eulerAngles.x >= 357)) if (!(cameraTransform.eulerAngles.x <= 350)) cameraTransform.eulerAngles = new Vector3(357, cameraTransform.eulerAngles.y, cameraTransform.eulerAngles.z); else if (!(cameraTransform.eulerAngles.x <= 52)) if (!(cameraTransform.eulerAngles.x >= 60)) cameraTransform.eulerAngles = new Vector3(52, cameraTransform.eulerAngles.y, cameraTransform.eulerAngles.z);
		if (!(Input.GetAxis("Mouse ScrollWheel") >= 0) && !onPause)
		{
			if (onZoom)
			{
				onZoom = false;
				cameraRigidbody.freezeRotation = true;
				onZoomTime = 0;
				onZoomAction = true;
				worldPosition = cameraObject.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 132));
			}
		}
		else
		{
			if (!(Input.GetAxis("Mouse ScrollWheel") <= 0) && !onPause && !onZoom)
			{
				cameraRigidbody.freezeRotation = false;
				onZoom = true;
				onZoomTime = 0;
				onZoomAction = true;
				worldPosition = cameraObject.ScreenToWorldPoint(new Vector3(crossHairPixelInset.xMin + crossHairPixelInset.width / 2, crossHairPixelInset.yMin + crossHairPixelInset.height / 2, cameraObject.nearClipPlane));
				normalCrossHair.OnZoom(true);
				zoomCrossHair.OnZoom(true);
				cameraTransform.LookAt(worldPosition);
			}
		}
		if (Input.GetKeyUp("space"))
			if (onPause)
			{
				Time.timeScale = 1f;
				onPause = false;
				pauseGame.OnPause(onPause);
			}
			else
			{
				Time.timeScale = 0;
				onPause = true;
				pauseGame.OnPause(onPause);
			}
		// Time scale is reasserted from onPause every frame, so the OnPause coroutine, which never
		// sets it, still stops or restarts time here.
		if (!onPause) Time.timeScale = 1f; else Time.timeScale = 0;
	}

	public void OnEnable()
	{
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
		FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
	}

	public void OnDisable()
	{
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
	}

	public void OnApplicationPause()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Time.timeScale = 0;
			onPause = true;
			pauseGame.OnPause(onPause);
		}
	}
	
	/// <summary>
	/// Must be started with StartCoroutine, as ResumeGame does; firing stays blocked for 0.1 s of
	/// scaled time after the state changes.
	/// </summary>
	public IEnumerator OnPause(bool state)
	{
		delayAfterUnPause = true;
		pauseGame.OnPause(state);
		onPause = state;
		yield return new WaitForSeconds(0.1f);
		delayAfterUnPause = false;
	}

	public bool GetOnPause() { return onPause; }

	public IEnumerator DelayOnZoom()
	{
		fireBlocks++;
		yield return new WaitForSeconds(0.2f);
		canFire = --fireBlocks == 0;
	}

	/// <summary>
	/// Delays overlap through fireBlocks. A shot followed by a pinch 0.1 s later gives 2 blocks.
	/// The pinch delay ends at 0.3 s, leaving 1 block and canFire false, and the shot delay ends at
	/// 0.5 s, bringing it to 0 and canFire true.
	/// </summary>
	public IEnumerator ShotDelay()
	{
		canFire = false;
		fireBlocks++;
		yield return new WaitForSeconds(shotDelay);
		canFire = --fireBlocks == 0;
	}

}
