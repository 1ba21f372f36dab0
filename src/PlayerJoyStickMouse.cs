/*
 * Moves the player with an on-screen joystick that takes touches on iPhone and Android and the
 * mouse elsewhere. Update decides each frame whether the stick is held. On mobile, any touch that
 * hits the texture holds it and stores TouchPosition, and the end of that finger's touch releases
 * it. With the mouse, a press on the texture holds it and any button release lets it go. While the
 * stick is held and the pointer is in the left quarter of the screen, moveJoyStick sets the knob,
 * speed and clip, and moveHorseWithRotation turns the player and drives it straight forward or
 * back.
 */
using UnityEngine;

public class PlayerJoyStickMouse : MonoBehaviour {

	public Transform player;
	float speed = 1f;
	public float playerSpeed = 0.5f;
	public float maxJoyDelta = .05f;
	public bool isMovingBackWard;
	private CharacterController controller;

	public GameObject MainCamera;

	Vector3 joystickOrigionalpos;
	Vector3 joyDelta;
	Transform joyTrans;
	public bool isJoyStickTouched;
	float distanceSpeed;
	
	public string[] AnimationClipsIdle;	
	public string[] AnimationClipsWalk;
	
	Vector3 TouchPosition;

	int fingerId;
	/// <summary>
	/// Here runIdleAnim cycles the index 1, 2, 1, 2.
	/// </summary>
	public int animIndex = 1;
	AudioScript mAudioScript;

	void Start()
	{
		joyTrans= transform;
		joystickOrigionalpos= transform.position;
		controller = player.gameObject.GetComponent<CharacterController>();
		AnimationClipsIdle= new string[]{"idle","idle","idle"};	
		AnimationClipsWalk= new string[]{"walk","run","walk2"};
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript>();
		controller = player.GetComponent<CharacterController>();
	}
	
	void Update()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer			// Override Controllers for IPhone/IPad Platform
				    || Application.platform == RuntimePlatform.Android)
		{
		
				// On mobile, the held state is rebuilt from scratch every frame, so the stick
				// stays held only while some touch is over the texture.
				isJoyStickTouched = false;
				for (int touch = 0; touch < Input.touchCount; touch++)
				{
						if (guiTexture != null)
							if (guiTexture.HitTest (Input.GetTouch (touch).position) && !isJoyStickTouched)

										{ 
												// TouchPosition is updated only while the touch is
												// over the texture, so the knob follows the finger
												// only inside that area.
												TouchPosition = Input.GetTouch (touch).position;
												isJoyStickTouched = true;
												fingerId = Input.GetTouch (touch).fingerId;
										}
				
						// When this touch has ended and it is the stored finger, the stick is
						// released, even if the same touch set the held state earlier in this
						// loop.
						if (Input.GetTouch (touch).phase == TouchPhase.Ended)
						{
								if (Input.GetTouch (touch).fingerId == fingerId)
								{
										isJoyStickTouched = false;
										joyTrans.position = joystickOrigionalpos;
										fingerId = -1;
										runIdleAnim ();
								}
						}
						
				}
		} 
		else
		{
				// Override Controllers for Mouse Platform

				if (Input.GetMouseButtonDown (0))
				{
						if (guiTexture != null && guiTexture.HitTest (Input.mousePosition))
						{
								print ("Joystick Touch");
								isJoyStickTouched = true;
						StaticVariables.isTouchPressed = true;
					}
				}
				else if (Input.GetMouseButtonUp (0))
				{
						isJoyStickTouched = false;
						joyTrans.position = joystickOrigionalpos;
						StaticVariables.isTouchPressed = false;
						print ("Joystick Touch Not");
						runIdleAnim ();
				}
		}		// Override Controller for Mouse Platform END HERE ***************


		if (isJoyStickTouched)
			{
				// Mobile tests the stored TouchPosition, while the mouse path tests the live
				// cursor position.
				if ((Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ? TouchPosition.x : Input.mousePosition.x) < Screen.width / 4) {
						joyTrans.position = moveJoyStick ();
						moveHorseWithRotation ();
				} else {
						isJoyStickTouched = false;
						joyTrans.position = joystickOrigionalpos;
						runIdleAnim ();
				}
		}
}
	
	Vector3 moveJoyStick ()
	{
				float mousex = Input.mousePosition.x / Screen.width;
				float mousey = Input.mousePosition.y / Screen.height;
				// On mobile, TouchPosition replaces the mouse position as the input.
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
						mousex = TouchPosition.x / Screen.width;
						mousey = TouchPosition.y / Screen.height;
				}
				// The offset is clamped to maxJoyDelta, so a push of (0.06, 0.08) becomes (0.03,
				// 0.04) at the default of 0.05.
				Vector3 newpos = Vector3.ClampMagnitude (new Vector3 (mousex - joystickOrigionalpos.x, mousey - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
				
				joyDelta = new Vector3 (-1 * (newpos.y - joystickOrigionalpos.y), 0, newpos.x - joystickOrigionalpos.x);
				distanceSpeed = Vector3.Distance (newpos, joystickOrigionalpos);
				// This reads the knob's position from the previous frame, because Update assigns
				// the new position only after this method returns.
				if (joyTrans.position.y < 0.11) {					
						isMovingBackWard = true;
				} else {
						isMovingBackWard = false;
				}
				
				// Speeds here are 2 for small or backward pushes, 1.5 for the middle band and 3
				// past 0.07.
				if (distanceSpeed < 0.04 || isMovingBackWard) {
						speed = 2;
						runWalkAnim (2);	
				} 
				else if (distanceSpeed >= 0.04 && distanceSpeed <= .07) {
						speed = 1.5f;
						runWalkAnim (0);	
				} 
				else if (distanceSpeed > .07) {
						speed = 3;
						runWalkAnim (1);				
						
				}

				return newpos;
		}
	public void runIdleAnim ()
	{
				player.animation.Play (AnimationClipsIdle [animIndex]);
				animIndex++;
		if (animIndex > 2)
		{
						animIndex = 1;
		}
}
public void runWalkAnim (int animIndexX)
{
				player.animation.Play (AnimationClipsWalk [animIndexX]);
		}
	public void moveHorseWithRotation ()
	{
		// The turn follows the horizontal offset. For example, joyDelta.z = 0.03 with speed 1.5
		// gives 0.45 degrees per frame.
		player.Rotate (player.up * joyDelta.z * speed * 10);
		if (isMovingBackWard)
		{
			// Backing up runs at a fixed 10 units per second and ignores playerSpeed and speed.
			controller.Move (player.TransformDirection (Vector3.forward * Time.deltaTime * 10 * -1));
		}
		else
		{
			
			// Forward motion runs along the player's facing at playerSpeed × speed, for example
			// 0.5 × 3 = 1.5 units per second.
			controller.Move (player.TransformDirection (Vector3.forward * Time.deltaTime * playerSpeed * speed));
		}
	}
}
