/*
 * White-world player driven by forces: holding up thrusts upward with a jet effect, horizontal
 * input pushes sideways, and fire blasts nearby rigidbodies away. Firing disables thrust, sideways
 * force and further firing for attackCooldown physics steps, counted down in FixedUpdate. While in
 * control it stays rotated 90 degrees, and it flips its local y scale to follow horizontal input.
 */
using UnityEngine;

public class PlayerWhiteWorld : Player {

	public ParticleSystem jetParticleSystem;
	public ParticleSystem pushParticleSystem;
	private float jetpackPower = 20;
	private float sideSpeed = 7.5f;
	private int disabledTimer;
	public int attackCooldown = 40;
	public float attackReach = 5;
	public float attackForce = 10;

	void FixedUpdate() {
		disabledTimer = Mathf.Max (0, disabledTimer - 1);
	}

	protected override void updateWhenCurrentPlayer() {
		handleFireInput ();
		handleJetpackInput ();
		transform.rotation = Quaternion.AngleAxis (90, Vector3.forward);
	}

	protected override void updateWhenNotCurrentPlayer() {
		base.updateWhenNotCurrentPlayer ();
	}

	protected override void updateAlways() {
		base.updateAlways ();
		if (Input.GetAxis ("Horizontal") > 0) {
			transform.localScale = new Vector3 (transform.localScale.x, 1, transform.localScale.z);
		} else if (Input.GetAxis ("Horizontal") < 0) {
			transform.localScale = new Vector3 (transform.localScale.x, -1, transform.localScale.z);
		}
	}

	private void disable() {
		disabledTimer = attackCooldown;
	}

	private bool isEnabled() {
		return disabledTimer <= 0;
	}

	protected override void takeCurrentPlayerRole() {
		base.takeCurrentPlayerRole ();
		// Taking control starts the player with an upward velocity of 1.
		rb.velocity = new Vector2 (0, 1);
	}

	private void handleFireInput() {
		if (isEnabled () && Input.GetAxis ("Fire1") > 0) {
			disable();
			pushOtherRigidbodies();
		}
	}

	private void handleJetpackInput() {
		addJetpackForce ();
		addSidewaysForce ();
	}

	private void pushOtherRigidbodies() {
		Collider2D[] colliders = Physics2D.OverlapCircleAll (transform.position, attackReach);
		Vector2 currentPosition = new Vector2 (transform.position.x, transform.position.y);
		foreach(Collider2D collider in colliders) {
			Rigidbody2D otherRB = collider.GetComponent<Rigidbody2D>();
			// Its own rigidbody is skipped; every other body within attackReach gets an impulse of
			// attackForce pointing away from this player, the same strength at any distance.
			if (otherRB && otherRB != rb) {
				Vector2 otherPosition = new Vector2 (otherRB.transform.position.x, otherRB.transform.position.y);
				Vector2 diff = otherPosition - currentPosition;
				Vector2 direction = diff.normalized;
				Vector2 impact = direction * attackForce;
				otherRB.AddForce (impact, ForceMode2D.Impulse);
			}
		}
		pushParticleSystem.Play ();
	}

	private void addJetpackForce() {
		if (Input.GetAxis("Vertical") > 0 && isEnabled ()) {
			rb.AddForce(new Vector2(0, jetpackPower));
			jetParticleSystem.Play ();
		} else {
			jetParticleSystem.Stop();
		}
	}

	private void addSidewaysForce() {
		// The sideways force scales with the axis: full right input gives a force of 7.5 on each
		// Update frame.
		if(isEnabled ()) {
				rb.AddForce(new Vector2(Input.GetAxis("Horizontal") * sideSpeed, 0));
		}
	}
}
