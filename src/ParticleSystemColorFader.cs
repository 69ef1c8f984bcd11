/*
 * Fades a particle system's start colour by global progress. It fades from the world's foreground
 * starting colour toward the system's original start colour while winning, or toward the
 * foreground losing colour otherwise.
 */
using UnityEngine;

public class ParticleSystemColorFader : MonoBehaviour {

	public WorldController controller;
	private Color targetColor;

	private ParticleSystem particleSystem;

	// Use this for initialization
	void Start () {
		particleSystem = GetComponent<ParticleSystem>();
		targetColor = particleSystem.startColor;
	}
	
	// Update is called once per frame
	void Update () {
		particleSystem.startColor = controller.getFadedColor (controller.foregroundStartingColor, getTargetColor());
	}

	private Color getTargetColor() {
		if (controller.isWinning ()) {
			return targetColor;
		} else {
			return controller.foregroundLosingColor;
		}
	}
}
