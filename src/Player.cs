/*
 * Base for the player avatars, one per world, kept in step like ConnectedObjects but with any
 * number of partners. In LateUpdate, whichever player sits inside its camera's vertical view
 * claims control and tells every other player. The controlling player reads input each Update,
 * while the others copy its velocity and rotation and take the matching position in their own
 * world. Once the game ends, each player deactivates itself on its next Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {

	private const float playerSwitchMargin = 0;

	public Camera parentCamera;
	private List<Player> otherPlayers;
	public bool isCurrentPlayer;
	private Player currentPlayer;

	public Vector2 worldRelationPosition;
	
	protected Rigidbody2D rb;

	private GlobalController globalController;
	
	void Start () {
		globalController = GameObject.FindObjectOfType<GlobalController> ();
		otherPlayers = new List<Player> ();
		// Partners are gathered once at start, so players created later are not in this list.
		Player[] players = GameObject.FindObjectsOfType<Player> ();
		// rb must be assigned before the role is taken, because a subclass override of
		// takeCurrentPlayerRole sets its velocity.
		rb = GetComponent<Rigidbody2D>();
		foreach(Player p in players){
			if (p != this) {
				otherPlayers.Add (p);
			}
		}
		if (isCurrentPlayer) {
			takeCurrentPlayerRole();
		}
		StartAdditions();
	}

	protected virtual void StartAdditions() {}
	
	void Update(){
		if (globalController.gameIsOn) {
						if (isCurrentPlayer) {
								updateWhenCurrentPlayer ();
						} else {
								updateWhenNotCurrentPlayer ();
						}
						updateAlways ();
				} else {
			gameObject.SetActive(false);
		}
	}
	
	void LateUpdate () {
		updateCurrentPlayer();
	}
	
	private void updateCurrentPlayer() {
		if (!isCurrentPlayer && transform.position.y > parentCamera.transform.position.y - parentCamera.orthographicSize && transform.position.y < parentCamera.transform.position.y + parentCamera.orthographicSize) {
			takeCurrentPlayerRole();
		}
	}
	
	protected virtual void takeCurrentPlayerRole() {
		isCurrentPlayer = true;
		currentPlayer = this;
		foreach(Player p in otherPlayers) {
			p.setCurrentPlayer (this);
		}
	}
	
	protected virtual void updateAlways() {}

	protected virtual void updateWhenCurrentPlayer() {
		float speed = 10;
		// Input axes range from −1 to 1, so each velocity component is capped at 10.
		rb.velocity = new Vector2 (Input.GetAxis ("Horizontal") * speed, Input.GetAxis ("Vertical") * speed);
	}

	protected virtual void updateWhenNotCurrentPlayer() {
		rb.velocity = currentPlayer.getVelocity ();
		transform.position = getPositionFromCurrentPlayer ();
		transform.rotation = currentPlayer.transform.rotation;
	}
	
	private Vector3 getPositionFromCurrentPlayer() {
		// Uses the same offset rule as ConnectedObjects: a worldRelationPosition difference of one
		// unit moves the copy by one full camera height.
		return new Vector3 (parentCamera.transform.position.x + currentPlayer.getRelativePosition().x - (worldRelationPosition.x - currentPlayer.worldRelationPosition.x) * parentCamera.orthographicSize * 2, parentCamera.transform.position.y + currentPlayer.getRelativePosition().y - (worldRelationPosition.y - currentPlayer.worldRelationPosition.y) * parentCamera.orthographicSize * 2, transform.position.z);
	}

	public void setCurrentPlayer(Player player) {
		isCurrentPlayer = false;
		currentPlayer = player;
	}

	public Vector2 getRelativePosition() {
		return new Vector2 (transform.position.x - parentCamera.transform.position.x, transform.position.y - parentCamera.transform.position.y);
	}

	public Vector2 getVelocity() {
		return rb.velocity;
	}

	public bool getIsCurrentPlayer() {
		return isCurrentPlayer;
	}
}
