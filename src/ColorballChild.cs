/*
 * Forwards a collision to the shared colorball parent as a capture, but only while this copy is
 * the active one and the black-world player's tongue is extended.
 */
using UnityEngine;

public class ColorballChild : MonoBehaviour {

	public ColorballParent colorballParent;
	public ConnectedObjects connectedObject;

	void Start() {
		connectedObject = GetComponent<ConnectedObjects>();
	}

	void OnCollisionEnter2D(Collision2D other) {
		if (connectedObject.isCurrentObject) {
			PlayerBlackWorld player = other.gameObject.GetComponent<PlayerBlackWorld>();
			if (player && player.getTongueIsReaching ()) {
				colorballParent.gotCaptured ();
			}
		}
	}
}
