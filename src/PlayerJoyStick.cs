/*
 * Drives the player with an on-screen touch joystick. Update claims a touch that lands on the
 * stick's texture and keeps its finger id. While that finger stays in the left quarter of the
 * screen, moveJoyStick places the knob and picks a speed and a clip, and moveHorseWithRotation
 * then turns and moves the CharacterController. When the stick is let go, the knob returns to rest
 * and an idle clip plays. StaticVariables.isTouchPressed mirrors whether the stick is held.
 */
using UnityEngine;

public class PlayerJoyStick :  MonoBehaviour {

	public Transform player;
	float speed = 1f;
	public float playerSpeed = 0.5f;
	public float maxJoyDelta = .05f;
	/// <summary>
	/// This is the index of the joystick touch in this frame's touch list, or -1 when there is
	/// none.
	/// </summary>
	int touchToWatch = -1;
	int fingerId;
	private CharacterController controller;
	public GameObject MainCamera;
	bool isMovingBackWard;
	Vector3 joystickOrigionalpos;
	Vector3 joyDelta;
	Transform joyTrans;
	public bool isJoyStickTouched;
	float distanceSpeed;
	string[] AnimationClipsIdle;	
	string[] AnimationClipsWalk;
	int animIndex = 2;

	AudioScript mAudioScript;

	void Start()
	{
		player.animation["run"].speed = 1f;
		player.animation["Run 2"].speed = 1f;
		player.animation["walk"].speed = 1f;
		player.animation["walk2"].speed = 1f;
		joyTrans= transform;
		// This is the knob's rest position, and moveJoyStick measures every offset from it.
		joystickOrigionalpos= transform.position;
		controller = player.gameObject.GetComponent<CharacterController>();
		AnimationClipsIdle= new string[]{"idle","idle","idle"};	
		AnimationClipsWalk= new string[]{"walk","run","walk"};
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript>();
		controller = player.GetComponent<CharacterController>();
	}

	public bool isWallAppear;

void Update ()
{
	if (StaticVariables.game_Pause == false)
		{
			if (Input.touchCount > 0 && !isJoyStickTouched)
			{
				for (int touch = 0; touch < Input.touchCount; touch++)
				{
					if (guiTexture != null)
					{
						if (guiTexture.HitTest(Input.GetTouch(touch).position))
						{
							isJoyStickTouched = true;
							StaticVariables.isTouchPressed = true;
							touchToWatch = touch;  //  remember which touch is active for joystick AND only looking at it if we want.
							fingerId = Input.GetTouch (touch).fingerId;
							break;
						}
					}
						
		
				}
			}
			else if (Input.touchCount == 0 && isJoyStickTouched)
			{
				isJoyStickTouched = false;
				StaticVariables.isTouchPressed = false;
				joyTrans.position= joystickOrigionalpos;
				touchToWatch = -1;
				runIdleAnim();
			}
		

	if ( isJoyStickTouched && Input.touchCount > 0 )
{
						// Touch indices can shift when other fingers lift, so each frame the
						// joystick touch is found again by its finger id.
						touchToWatch = -1;
						for (int touch = 0; touch < Input.touchCount; touch++)
							if (Input.GetTouch (touch).fingerId == fingerId)
								touchToWatch = touch;
						// Lifting that finger, or dragging it out of the left quarter, releases
						// the stick.
						if (touchToWatch >= 0 && Input.GetTouch (touchToWatch).position.x < Screen.width / 4) {

								joyTrans.position = moveJoyStick ();
                                moveHorseWithRotation();
						}
						else
						{
							isJoyStickTouched = false;
							StaticVariables.isTouchPressed = false;
							joyTrans.position= joystickOrigionalpos;
							runIdleAnim();
						}
}
		}
}
	
	Vector3 moveJoyStick ()
	{
				float mousex = Input.GetTouch (touchToWatch).position.x / Screen.width;
				float mousey = Input.GetTouch (touchToWatch).position.y / Screen.height;
				// The touch becomes a 0..1 screen fraction, is offset from rest and is clamped to
				// maxJoyDelta. For example, an offset of (0.06, 0.08) is scaled down to length
				// 0.05, giving (0.03, 0.04).
				Vector3 newpos = Vector3.ClampMagnitude (new Vector3 (mousex - joystickOrigionalpos.x, mousey - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
				
				joyDelta = new Vector3 (-1 * (newpos.y - joystickOrigionalpos.y), 0, newpos.x - joystickOrigionalpos.x);
				distanceSpeed = Vector3.Distance (newpos, joystickOrigionalpos);

				// This reads the knob's position from the previous frame, because Update assigns
				// newpos only after this method returns.
				if (joyTrans.position.y < 0.11)
				{
						isMovingBackWard = true;
				}
				else
				{
						isMovingBackWard = false;
				}

				if (distanceSpeed < 0.04 || isMovingBackWard)
				{
						speed = 2;
						runWalkAnim (2);	
				}
				
				else if (distanceSpeed >= 0.04 && distanceSpeed <= .07)
				{
						speed = 1;
						runWalkAnim (0);	
				}
				else if (distanceSpeed > 0.07)
				{
						speed = 1;
						runWalkAnim (1);		
					
				}

				return newpos;
		}
		
		public void runIdleAnim()
		{
				// Starting from 2, the index cycles 2, 1, 2, 1.
				player.animation.Play (AnimationClipsIdle [animIndex]);
				animIndex++;
			if(animIndex >  2)
			{
					animIndex = 1;
			}
		}
		public void runWalkAnim(int animIndexX)
		{
				player.animation.Play (AnimationClipsWalk [animIndexX]);
		}
		
		public void moveHorseWithRotation ()
	{
				// The turn follows the horizontal offset. For example, joyDelta.z = 0.03 with
				// speed 2 gives 0.9 degrees per frame.
				player.Rotate (player.up * joyDelta.z * speed*15);

			// The -1 turns an upward push, which gives a negative joyDelta.x, into forward motion.
			controller.Move((player.forward * joyDelta.x - player.right * joyDelta.z) * playerSpeed * Time.deltaTime* -1 * speed*10);
		}
		
}
