/*
 * Runs the round. Update counts down frame-based timers to spawn colorballs and bombs, and ends
 * the game once currentStep falls to losingStep, swapping the gameplay UI for the end screen.
 * Captures raise currentStep toward winningStep and add to the score, while impacts lower it
 * toward losingStep. getProgress and isWinning turn currentStep into the fade amount that the
 * world controllers use.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalController : MonoBehaviour {

	public int currentStep;
	public int winningStep;
	public int losingStep;
	public int colorballSpawnTime = 1200;
	private int score;
	public GameObject originalColorball;
	public int nextColorballCountdown;

	public int bombSpawnTime = 350;
	public GameObject originalBomb;
	public int nextBombCountdown;

	public Player whitePlayer;
	public Player blackPlayer;

	public GameObject gamePlayUI;
	public GameObject endGameUI;
	public Text scoreText;
	public Text FinalScoreText;

	public bool gameIsOn = true;


	public WorldController whiteWorldController;
	public WorldController blackWorldController;
	
	void Start () {
		updateUI ();
	}

	void Update () {
		if (gameIsOn) {
			// The countdowns run in frames, not seconds, so the spawn rate follows the frame rate.
			nextColorballCountdown--;
			nextBombCountdown--;
			if (nextColorballCountdown <= 0) {
				Instantiate(originalColorball);
				nextColorballCountdown = colorballSpawnTime;
			}
			if (nextBombCountdown <= 0) {
				Instantiate (originalBomb);
				nextBombCountdown = bombSpawnTime;
			}
			if (currentStep <= losingStep) {
				gameIsOn = false;
			}
		}
		if (!gameIsOn) {
			gamePlayUI.SetActive(false);
			endGameUI.SetActive(true);
		}
	}

	public float getProgress() {
		float currentAbsoluteStep = Mathf.Abs (currentStep);
		float maxStep;
		if (isWinning ()) {
			maxStep = Mathf.Abs(winningStep);
		} else {
			maxStep = Mathf.Abs(losingStep);
		}
		// For example, currentStep −3 with losingStep −10 gives 0.3; the result is clamped to the
		// range 0 to 1.
		return Mathf.Max (0, Mathf.Min (1, currentAbsoluteStep / maxStep));
	}

	public bool isWinning () {
		return currentStep >= 0;
	}

	public void incrementScore() {
		currentStep = Mathf.Min (winningStep, currentStep + 1);
		score++;
		updateUI ();
	}

	public void loseStep() {
		currentStep = Mathf.Max (losingStep, currentStep - 1);
		updateUI ();
	}

	private void updateUI() {
		scoreText.text = "Score: " + score;
		FinalScoreText.text = "FINAL SCORE\n" + score;
	}

	public void resetGame() {
		Application.LoadLevel (Application.loadedLevel);
	}
}
