/*
 * Turns this object each frame so that it faces the target transform.
 */
using UnityEngine;

public class ArrowMovement : MonoBehaviour {
public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	void Update () {
	iTween.LookTo(gameObject,target.position,2);
	transform.LookAt(target);
		}
}
