using UnityEngine;

/// <summary>
/// Holds no logic. PlayerBlackWorld moves the tongue object and draws its line.
/// </summary>
public class Tongue : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
