/*
 * Fails the level when an object whose root is tagged HeavyTruck enters this trigger, by freezing
 * the player's rigidbody and showing the level-failed object.
 */
using UnityEngine;

public class HitAndRun : MonoBehaviour {
	public GameObject  player;
	public GameObject levelFailed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider col){
    if(col.transform.root.tag == "HeavyTruck")
    {
			// In these two levels, the player's rigidbody sits on a child object.
			if(Application.loadedLevelName == "Level5"  || Application.loadedLevelName == "Level1")
			{
				player.GetComponentInChildren<Rigidbody>().isKinematic=true;
			}
			else
			{
				player.GetComponent<Rigidbody>().isKinematic=true;
			}
			levelFailed.SetActive(true);
	}
}
}
