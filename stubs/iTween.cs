// Stand-in for the iTween plug-in: LookTo turns the object toward the point by this frame's share of the turn.
using UnityEngine;
using Q = System.Numerics.Quaternion;

public class iTween {
	public static void LookTo (GameObject target, Vector3 looktarget, float time) {
		Transform t = target.transform;
		Q from = t.rotation;
		t.LookAt (looktarget);
		t.rotation = Q.Slerp (from, t.rotation, Time.deltaTime / time);
	}
}
