/*
 * Drives one world's copy of a bomb. On start, it places the shared parent at a random spot in the
 * white or black world, then nudges it 4 units sideways away from any player closer than 4 units.
 * Each frame, it destroys the parent once this copy leaves a 30 by 10 box around the chosen
 * world's controller. On a collision, an extended black-world tongue destroys the bomb with no
 * penalty; any other hit costs a step through the parent.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	GlobalController globalController;
	public MissileParent parent;

	private bool white;

	void Start(){
		globalController = GameObject.FindObjectOfType<GlobalController> ();
		white = Random.Range (0.0f, 1.0f) >= 0.5f;
		if (white) {
			parent.transform.position = globalController.whiteWorldController.transform.position + new Vector3 (Random.RandomRange (-15f, 15f), Random.Range (-5f, 5f), 10);
		} else {
			parent.transform.position = globalController.blackWorldController.transform.position + new Vector3 (Random.RandomRange (-15f, 15f), Random.Range (-5f, 5f), 10);
		}
		Player[] players = GameObject.FindObjectsOfType<Player>();
		foreach(Player p in players){
			// The shift is along x only and is applied once for each nearby player, moving away
			// from the side that player is on.
			if((parent.transform.position-p.transform.position).magnitude < 4){
				Debug.Log("Spawned too close ");
				if(parent.transform.position.x < p.transform.position.x){
					parent.transform.position = new Vector3(parent.transform.position.x - 4, parent.transform.position.y, parent.transform.position.z);
				}
				else{
					parent.transform.position = new Vector3(parent.transform.position.x + 4, parent.transform.position.y, parent.transform.position.z);
				}
			}
		}
	}

	void Update() {
		if (white) {
			// The box is ±15 on x and ±5 on y, matching the spawn range.
			if (transform.position.x < globalController.whiteWorldController.transform.position.x - 15 || transform.position.x > globalController.whiteWorldController.transform.position.x + 15 || transform.position.y < globalController.whiteWorldController.transform.position.y - 5 || transform.position.y > globalController.whiteWorldController.transform.position.y + 5) {
				parent.destroy ();
			}
		} else {
			if (transform.position.x < globalController.blackWorldController.transform.position.x - 15 || transform.position.x > globalController.blackWorldController.transform.position.x + 15 || transform.position.y < globalController.blackWorldController.transform.position.y - 5 || transform.position.y > globalController.blackWorldController.transform.position.y + 5) {
				parent.destroy ();
			}
		}
	}

	void OnCollisionEnter2D(Collision2D other) {
		PlayerBlackWorld player = other.gameObject.GetComponent<PlayerBlackWorld>();
		if (player && player.getTongueIsReaching ()) {
			parent.destroy ();
			return;
		}
		parent.impact ();
	}
}
