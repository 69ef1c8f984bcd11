/*
 * Links the white and black copies of one colorball to their worlds' cameras; a capture reported
 * by either copy adds to the score and destroys this object.
 */
using UnityEngine;

public class ColorballParent : MonoBehaviour {

	private GlobalController globalController;
	public ColorballChild whiteWorldChild;
	public ColorballChild blackWorldChild;

	void Start(){
		globalController = GameObject.FindObjectOfType<GlobalController> ();
		// Each copy measures its position against its own world's camera, taken from the matching
		// world controller.
		whiteWorldChild.GetComponent<ConnectedObjects> ().parentCamera = globalController.whiteWorldController.GetComponent<Camera>();
		blackWorldChild.GetComponent<ConnectedObjects> ().parentCamera = globalController.blackWorldController.GetComponent<Camera>();
	}

	public void gotCaptured() {
		globalController.incrementScore ();
		Destroy (gameObject);
	}
}
