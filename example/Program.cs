/*
 * Drives the game from standard input until it ends: the scene builder is registered as level 0
 * and loaded, then each line is one command. A numeric line sets the axes, and the mouse point if
 * given, runs N frames and prints one status line. `restart` resets only while the end screen
 * shows, and any other line prints the usage. The frame count carries across lines, so printed
 * frame numbers are cumulative.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene, then runs frames from typed input. Each line `N H V F [X Y]` holds
/// the axes Horizontal, Vertical and Fire1 (and the mouse at screen point X, Y) for N frames, then prints
/// the state; `restart` presses the end screen's button. Nothing is drawn.
/// </summary>
public static class Program {
	private const string Format = "format: N H V F [X Y]  (N frames of axes Horizontal, Vertical, Fire1 and the mouse's screen point), or restart";

	public static void Main() {
		Application.levels[0] = Scene.Build;
		Application.LoadLevel(0);
		int frame = 0;
		string line;
		while ((line = Console.ReadLine()) != null) {
			GlobalController global = UnityEngine.Object.FindObjectOfType<GlobalController>();
			// Tokens that fail to parse become NaN, which the numeric branch rejects. Contains can
			// find NaN because float.Equals, unlike ==, treats NaN as equal to itself. N must be a
			// whole number of at least 0.
			float[] values = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
			if (line.Trim() == "restart") {
				if (global.endGameUI.activeSelf) {
					global.resetGame();
				}
			} else if ((values.Length == 4 || values.Length == 6) && !values.Contains(float.NaN) && values[0] >= 0 && values[0] % 1 == 0) {
				Input.SetAxis("Horizontal", values[1]);
				Input.SetAxis("Vertical", values[2]);
				Input.SetAxis("Fire1", values[3]);
				if (values.Length == 6) {
					Input.mousePosition = new Vector3(values[4], values[5], 0);
				}
				// With N = 0 no frame runs but the status still prints, so `0 0 0 0` only reports
				// the state.
				for (int i = 0; i < values[0]; i++, frame++) {
					Application.RunFrame();
				}
				Console.WriteLine(Status(frame, global));
			} else {
				Console.WriteLine(Format);
			}
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
	/// </summary>
	private static float Number(string text) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : float.NaN;

	private static string Status(int frame, GlobalController global) {
		PlayerBlackWorld blackPlayer = (PlayerBlackWorld)global.blackPlayer;
		// Lists only the colour balls whose isCurrentObject is set.
		string balls = string.Join(" ", UnityEngine.Object.FindObjectsOfType<ConnectedObjects>().Where(c => c.isCurrentObject).Select(c => Point(c.transform.position)));
		string bombs = string.Join(" ", UnityEngine.Object.FindObjectsOfType<Missile>().Select(m => Point(m.transform.position)));
		Color background = global.whiteWorldController.GetComponent<Camera>().backgroundColor;
		string status = FormattableString.Invariant($"frame {frame} | {global.scoreText.text} | step {global.currentStep} | game on {global.gameIsOn} | current {(blackPlayer.getIsCurrentPlayer() ? "black" : "white")} | white {Point(global.whitePlayer.transform.position)} | black {Point(blackPlayer.transform.position)} | tongue {Point(blackPlayer.tongue.transform.position)} | colourballs [{balls}] | bombs [{bombs}] | white background ({background.r:F2}, {background.g:F2}, {background.b:F2})");
		// Newlines in the final score are replaced with spaces so that each status stays on one
		// output line.
		return global.endGameUI.activeSelf ? status + " | " + global.FinalScoreText.text.Replace('\n', ' ') : status;
	}

	private static string Point(Vector3 position) => FormattableString.Invariant($"({position.x:F1}, {position.y:F1})");
}
