/*
 * Black-world player that moves freely with input, faces its direction of travel and shoots a
 * tongue toward the mouse. A fire press sets a target clamped to 3 units from the tongue's home.
 * Each Update then steps the tongue 0.5 units toward the target and, once there, back home,
 * drawing a line between the tongue and its home. While the tongue is out, colorball copies that
 * are active count a collision with this player as a capture, and missiles are destroyed without
 * penalty.
 */
using UnityEngine;

public class PlayerBlackWorld : Player {

	public GameObject tongue;
	private bool tongueIsReaching = false;
	private bool tongueHasReachedTarget = false;
	private Vector2 tongueTarget;
	private Vector2 tongueHome;
	public GameObject tongueHomeObject;
	private LineRenderer tongueLineRenderer;
	private float tongueSpeed = 0.5f;
	private float tongueReach = 3f;

	protected override void StartAdditions() {
		base.StartAdditions ();
		tongueLineRenderer = tongue.GetComponent<LineRenderer>();
	}

	protected override void updateWhenCurrentPlayer() {
		handleMovement ();
		handleFireInput ();
		// Rotation changes only while moving, so the player keeps its last heading when still.
		if (rb.velocity.magnitude > 0) {
			float rotZ = Mathf.Atan2(rb.velocity.y, rb.velocity.x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.AngleAxis(rotZ, Vector3.forward);
		}
	}

	private void handleMovement() {
		float speed = 10;
		rb.velocity = new Vector2 (Input.GetAxis ("Horizontal") * speed, Input.GetAxis ("Vertical") * speed);
	}

	private void handleFireInput() {
		setTongueTargetIfFiring ();
	}
	
	protected override void updateAlways() {
		base.updateAlways ();
		updateTonguePositionAndStatus ();
		updateTongueLine ();
		// Home is refreshed after the tongue moves, so the tongue steps toward where home was on
		// the previous frame.
		tongueHome = new Vector2 (tongueHomeObject.transform.position.x, tongueHomeObject.transform.position.y);
	}
	
	private void setTongueTargetIfFiring() {
		// Fire is ignored while the tongue is out, so holding the button fires again only after
		// the tongue returns.
		if (!tongueIsReaching && Input.GetAxis ("Fire1") > 0) {
			Vector3 mouseWorldPosition = parentCamera.ScreenToWorldPoint(Input.mousePosition);
			tongueTarget = new Vector2(mouseWorldPosition.x, mouseWorldPosition.y);
			Vector2 diffToTarget = tongueTarget - tongueHome;
			if (diffToTarget.magnitude > tongueReach) {
				// For example, a mouse point 6 units right of home becomes a target 3 units right
				// of home.
				tongueTarget = tongueHome + diffToTarget.normalized * tongueReach;
			}
			tongueIsReaching = true;
		}
	}

	private void updateTonguePositionAndStatus() {
		if (tongueIsReaching) {
			Vector2 currentTonguePosition = new Vector2(tongue.transform.position.x, tongue.transform.position.y);
			Vector2 newPosition;
			if(!tongueHasReachedTarget) {
				Vector2 diffToTarget = tongueTarget - currentTonguePosition;
				// Steps are per frame, so a full 3-unit reach takes 6 frames out and about 6 back.
				if (diffToTarget.magnitude > tongueSpeed) {
					newPosition = currentTonguePosition + diffToTarget.normalized * tongueSpeed;
				} else {
					newPosition = tongueTarget;
					tongueHasReachedTarget = true;
				}
			} else {
				Vector2 diffToHome = tongueHome - currentTonguePosition;
				if(diffToHome.magnitude > tongueSpeed) {
					newPosition = currentTonguePosition + diffToHome.normalized * tongueSpeed;
				} else {
					newPosition = tongueHome;
					tongueHasReachedTarget = false;
					tongueIsReaching = false;
				}
			}
			tongue.transform.position = new Vector3(newPosition.x, newPosition.y, tongue.transform.position.z);
		}
	}

	private void updateTongueLine() {
		tongueLineRenderer.SetPosition(0, tongue.transform.position);
		tongueLineRenderer.SetPosition(1, tongueHomeObject.transform.position);
	}

	protected override void updateWhenNotCurrentPlayer() {
		base.updateWhenNotCurrentPlayer ();
	}

	public bool getTongueIsReaching() {
		return tongueIsReaching;
	}
}
