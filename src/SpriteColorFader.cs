/*
 * Fades a sprite's colour by global progress. It fades from the world's foreground starting colour
 * toward the sprite's original colour while winning, or toward the foreground losing colour when
 * losing.
 */
using UnityEngine;

public class SpriteColorFader : MonoBehaviour {

	public WorldController controller;
	private Color targetColor;

	private SpriteRenderer spriteRenderer;

	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		targetColor = spriteRenderer.color;
	}
	
	void Update () {
		spriteRenderer.color = controller.getFadedColor (controller.foregroundStartingColor, getTargetColor());
	}

	private Color getTargetColor() {
		if (controller.isWinning ()) {
			return targetColor;
		} else {
			return controller.foregroundLosingColor;
		}
	}
}
