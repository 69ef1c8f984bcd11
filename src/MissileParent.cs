/*
 * Owns a bomb's two world copies: impact costs the player one step before destroying the bomb,
 * while destroy removes it with no penalty.
 */
using UnityEngine;

public class MissileParent : MonoBehaviour {
	
	private GlobalController globalController;
	public Missile whiteWorldChild;
	public Missile blackWorldChild;

	void Start(){
		globalController = GameObject.FindObjectOfType<GlobalController> ();
	}

	public void impact() {
		globalController.loseStep ();
		Destroy (gameObject);
	}

	public void destroy() {
		Destroy (gameObject);
	}
}
