/*
 * Each frame, recolors the attached LineRenderer by fading from the controller's starting
 * foreground color toward this component's target colors while the controller reports winning, or
 * toward the controller's losing color otherwise.
 */
using UnityEngine;

public class LineRendererColorFader : MonoBehaviour {

	public WorldController controller;
	public Color targetStartColor;
	public Color targetEndColor;

	private LineRenderer lineRenderer;

	// Use this for initialization
	void Start () 
	{
		lineRenderer = this.GetComponent<LineRenderer>();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Both ends fade from the same starting color, so only their targets can make them differ.
		lineRenderer.SetColors(controller.getFadedColor(controller.foregroundStartingColor, getTargetStartColor()), controller.getFadedColor(controller.foregroundStartingColor, getTargetEndColor()));
	}

	Color getTargetStartColor()
	{
		// When not winning, both ends share one target.
		if (controller.isWinning())
        {
            return targetStartColor;
        }
        else
        {
            return controller.foregroundLosingColor;
        }
	}
	
	Color getTargetEndColor()
	{
		if (controller.isWinning())
        {
            return targetEndColor;
        }
        else
        {
            return controller.foregroundLosingColor;
        }
	}
}
