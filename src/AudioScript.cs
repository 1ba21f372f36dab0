/*
 * Empty MonoBehaviour, attached to the object named HudCamera.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {
}
