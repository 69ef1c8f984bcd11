/*
 * Keeps two copies of one object moving as one, each in its own world under its own camera. In
 * LateUpdate, the copy that lies inside its camera's vertical view takes the active role and tells
 * its partner. On each Update, the passive copy copies the active one's velocity and rotation. It
 * then places itself at the same offset from its own camera, shifted by the difference in
 * worldRelationPosition. Subclasses hook in through the virtual start and update methods.
 */
using UnityEngine;

public class ConnectedObjects : MonoBehaviour {

	private const float objectSwitchMargin = 0;

	public Camera parentCamera;
	public ConnectedObjects otherObject;
	public bool isCurrentObject;
	private ConnectedObjects currentObject;

	public Vector2 worldRelationPosition;
	
	protected Rigidbody2D rb;
	
	void Start () {
		StartAdditions();
		rb = GetComponent<Rigidbody2D>();
		if (isCurrentObject) {
			takeCurrentObjectRole();
		}
	}

	protected virtual void StartAdditions() {}
	
	void Update(){
		updateAlways ();
		if (isCurrentObject) {
			updateWhenCurrentObject ();
		} else {
			updateWhenNotCurrentObject ();
		}
	}
	
	void LateUpdate () {
		updateCurrentObject();
	}

	protected virtual void updateCurrentObject() {
		// Only a passive copy can claim the role, and only when its y lies strictly within one
		// orthographic size above or below the camera centre.
		if (!isCurrentObject && transform.position.y > parentCamera.transform.position.y - parentCamera.orthographicSize && transform.position.y < parentCamera.transform.position.y + parentCamera.orthographicSize) {
			takeCurrentObjectRole();
		}
	}
	
	protected virtual void takeCurrentObjectRole() {
		isCurrentObject = true;
		currentObject = this;
		otherObject.setCurrentObject (this);
	}
	
	protected virtual void updateAlways() {}

	protected virtual void updateWhenCurrentObject() {}

	protected virtual void updateWhenNotCurrentObject() {
		rb.velocity = currentObject.getVelocity();
		transform.position = getPositionFromCurrentObject ();
		transform.rotation = currentObject.transform.rotation;
	}
	
	private Vector3 getPositionFromCurrentObject() {
		// The offset is the active copy's camera-relative position minus the relation difference
		// scaled by the camera height; for example, a relation difference of 1 on x with
		// orthographic size 5 shifts x by −10.
		return new Vector3 (parentCamera.transform.position.x + currentObject.getRelativePosition ().x - (worldRelationPosition.x - currentObject.worldRelationPosition.x) * parentCamera.orthographicSize * 2, parentCamera.transform.position.y + currentObject.getRelativePosition ().y - (worldRelationPosition.y - currentObject.worldRelationPosition.y) * parentCamera.orthographicSize * 2, transform.position.z);
	}

	public void setCurrentObject(ConnectedObjects obj) {
		isCurrentObject = false;
		currentObject = obj;
	}

	public Vector2 getRelativePosition() {
		return new Vector2 (transform.position.x - parentCamera.transform.position.x, transform.position.y - parentCamera.transform.position.y);
	}

	public Vector2 getVelocity() {
		return rb.velocity;
	}

	public bool getIsCurrentObject() {
		return isCurrentObject;
	}
}
