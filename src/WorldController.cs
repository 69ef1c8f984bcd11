/*
 * Colours one world's camera background by game progress, fading from the starting colour to the
 * camera's original colour when winning, or to the losing colour otherwise. It also provides the
 * same fade to the sprite and particle colour faders.
 */
using UnityEngine;

public class WorldController : MonoBehaviour {

	public Color backgroundStartingColor;
	Color backgroundWinningColor;
	public Color backgroundLosingColor;

	public Color foregroundStartingColor;
	public Color foregroundLosingColor;

	private GlobalController globalController;

	private Camera camera;

	void Start () {
		camera = GetComponent<Camera> ();
		backgroundWinningColor = camera.backgroundColor;
		globalController = GameObject.FindObjectOfType <GlobalController> ();
		if (!globalController) {
			Debug.LogError("No global world controller found. Please add one.");
		}
	}
	
	void Update () {
		camera.backgroundColor = getFadedColor (backgroundStartingColor, getTargetColor ());
	}

	private Color getTargetColor() {
		if (isWinning ()) {
			return backgroundWinningColor;
		} else {
			return backgroundLosingColor;
		}
	}

	public bool isWinning() {
		return globalController.isWinning ();
	}

	public Color getFadedColor(Color startingColor, Color targetColor) {
		// This is a per-channel linear blend: progress 0.25 from black to white gives 25% grey.
		Color diffColor = targetColor - startingColor;
		return startingColor + diffColor * globalController.getProgress ();
	}
}
