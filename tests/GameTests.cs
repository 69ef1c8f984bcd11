using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the scene that example/ builds, through the stand-in's frame loop, as the program
/// joins them. xunit makes a fresh instance, so a freshly loaded scene, for each test.
/// </summary>
public class GameTests {
	private readonly GlobalController global;
	private PlayerWhiteWorld white => (PlayerWhiteWorld)global.whitePlayer;
	private PlayerBlackWorld black => (PlayerBlackWorld)global.blackPlayer;

	public GameTests() {
		Random.InitState(1);
		Hold(0, 0, 0);
		Application.levels[0] = Scene.Build;
		Application.LoadLevel(0);
		global = Object.FindObjectOfType<GlobalController>();
	}

	private static void Hold(float horizontal, float vertical, float fire) {
		Input.SetAxis("Horizontal", horizontal);
		Input.SetAxis("Vertical", vertical);
		Input.SetAxis("Fire1", fire);
	}

	private static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Application.RunFrame();
		}
	}

	private static void RunUntil(System.Func<bool> done) {
		for (int i = 0; i < 300 && !done(); i++) {
			Application.RunFrame();
		}
		Assert.True(done());
	}

	/// <summary>Lets the white player fall out of its view, then puts the black one in the middle of its own.</summary>
	private void BlackPlayerInTheMiddle() {
		RunUntil(() => black.getIsCurrentPlayer());
		black.transform.position = new Vector3(100, 0, 0);
		Frames(1);
	}

	/// <summary>Fires the black player's tongue at a world point (1500 by 500 pixels over a 30 by 10 view).</summary>
	private void FireAt(Vector3 point) {
		Input.mousePosition = new Vector3((point.x - 100) * 50 + 750, point.y * 50 + 250, 0);
		Hold(0, 0, 1);
		Frames(1);
		Hold(0, 0, 0);
	}

	private MissileParent SpawnBomb() {
		global.nextBombCountdown = 1;
		Frames(2);
		return Object.FindObjectOfType<MissileParent>();
	}

	private static void AssertNear(Vector3 expected, Vector3 actual) {
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
	}

	private static void AssertBetween(Color from, Color to, float progress, Color actual) {
		Color expected = from + (to - from) * progress;
		Assert.Equal(expected.r, actual.r, 3);
		Assert.Equal(expected.g, actual.g, 3);
		Assert.Equal(expected.b, actual.b, 3);
	}

	[Fact]
	public void ReachingTongueCatchesTheCurrentColourballAndTheIdleOneDoesNot() {
		BlackPlayerInTheMiddle();
		global.nextColorballCountdown = 1;
		Frames(2);
		ColorballParent ball = Object.FindObjectOfType<ColorballParent>();
		ball.whiteWorldChild.transform.position = new Vector3(3, -6, 0);
		Frames(1);
		ColorballChild copy = ball.blackWorldChild;
		Assert.True(copy.connectedObject.isCurrentObject);
		copy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

		copy.transform.position = black.tongue.transform.position;
		Frames(2);
		Assert.Equal(0, global.currentStep);

		copy.transform.position = new Vector3(100, 2.6f, 0);
		FireAt(copy.transform.position);
		Frames(5);
		Assert.Equal(1, global.currentStep);
		Assert.Equal("Score: 1", global.scoreText.text);
		Assert.Empty(Object.FindObjectsOfType<ColorballChild>());
	}

	[Fact]
	public void BombCostsAStepOnAHitAndNoneWhenEatenOrGone() {
		// With this seed the first bomb lands in the white world and the second in the black one, so
		// neither is moved out of its own world's bounds.
		Random.InitState(8);
		MissileParent hit = SpawnBomb();
		Assert.InRange(hit.transform.position.x, -15, 15);
		hit.transform.position = white.transform.position;
		Frames(1);
		Assert.Equal(-1, global.currentStep);
		Assert.Empty(Object.FindObjectsOfType<MissileParent>());

		BlackPlayerInTheMiddle();
		MissileParent eaten = SpawnBomb();
		Assert.InRange(eaten.transform.position.x, 85, 115);
		eaten.transform.position = new Vector3(100, 2.6f, 0);
		FireAt(eaten.transform.position);
		Frames(5);
		Assert.Empty(Object.FindObjectsOfType<MissileParent>());

		SpawnBomb().transform.position = new Vector3(200, 0, 0);
		Frames(1);
		Assert.Empty(Object.FindObjectsOfType<MissileParent>());
		Assert.Equal(-1, global.currentStep);
	}

	[Fact]
	public void GameEndsAtLosingStepAndRestartsFresh() {
		global.incrementScore();
		global.currentStep = global.losingStep;
		Frames(2);
		Assert.False(global.gameIsOn);
		Assert.False(global.gamePlayUI.activeSelf);
		Assert.True(global.endGameUI.activeSelf);
		Assert.Equal("FINAL SCORE\n1", global.FinalScoreText.text);
		Assert.False(white.gameObject.activeSelf);
		Assert.False(black.gameObject.activeSelf);

		global.resetGame();
		Frames(1);
		GlobalController fresh = Object.FindObjectOfType<GlobalController>();
		Assert.NotSame(global, fresh);
		Assert.True(fresh.gameIsOn);
		Assert.Equal("Score: 0", fresh.scoreText.text);
	}

	[Fact]
	public void PlayersHandTheRoleOverWhenTheyLeaveTheirWorld() {
		RunUntil(() => black.getIsCurrentPlayer());
		Assert.False(white.getIsCurrentPlayer());
		Assert.InRange(black.getRelativePosition().y, 4, 5);
		Frames(1);
		AssertNear(black.getRelativePosition() - new Vector2(0, 10), white.getRelativePosition());

		Hold(0, 1, 0);
		RunUntil(() => white.getIsCurrentPlayer());
		Assert.False(black.getIsCurrentPlayer());
		AssertNear(new Vector2(0, 1), white.getVelocity());
	}

	[Fact]
	public void TongueReachesThreeUnitsAtHalfAUnitAFrameAndComesBack() {
		BlackPlayerInTheMiddle();
		Vector2 home = black.tongueHomeObject.transform.position;
		Vector2 target = home + (new Vector2(115, 0) - home).normalized * 3;
		FireAt(new Vector3(115, 0, 0));
		Assert.Equal(0.5f, ((Vector2)black.tongue.transform.position - home).magnitude, 3);

		Input.mousePosition = new Vector3(0, 250, 0);
		Hold(0, 0, 1);
		Frames(5);
		AssertNear(target, black.tongue.transform.position);

		Hold(0, 0, 0);
		Frames(6);
		AssertNear(home, black.tongue.transform.position);
		Assert.False(black.getTongueIsReaching());
		FireAt(new Vector3(115, 0, 0));
		Assert.True(black.getTongueIsReaching());
	}

	[Fact]
	public void BlackPlayerMovesAndFacesItsTravelAndUpLiftsTheWhitePlayer() {
		Hold(0, 1, 0);
		Frames(20);
		Assert.True(white.transform.position.y > 0.5f);

		Hold(0, 0, 0);
		RunUntil(() => black.getIsCurrentPlayer());
		Hold(0.5f, -1, 0);
		Frames(1);
		AssertNear(new Vector2(5, -10), black.getVelocity());
		AssertNear(new Vector2(5, -10).normalized, black.transform.rotation * new Vector3(1, 0, 0));
	}

	[Fact]
	public void PushDrivesBodiesAwayAndCoolsTheJetpackDown() {
		SpawnBomb();
		Rigidbody2D bomb = Object.FindObjectOfType<Missile>().GetComponent<Rigidbody2D>();
		bomb.transform.position = white.transform.position + new Vector3(2, 0, 0);
		Hold(0, 0, 1);
		Frames(1);
		Assert.Equal(10, bomb.velocity.magnitude, 3);
		Assert.True(bomb.velocity.x > 9.9f);

		Hold(0, 1, 0);
		float rising = white.getVelocity().y;
		Frames(5);
		Assert.True(white.getVelocity().y < rising);
	}

	[Fact]
	public void ColourballsAndBombsSpawnOnTheirCountdownsAwayFromPlayers() {
		Random.InitState(3);
		bool inWhiteWorld = Random.Range(0f, 1f) >= 0.5f;
		Vector3 spawn = new Vector3(Random.Range(-15f, 15f), Random.Range(-5f, 5f), 0);
		Random.InitState(3);
		global.nextColorballCountdown = 1;
		global.nextBombCountdown = 1;
		Frames(1);
		Assert.Single(Object.FindObjectsOfType<ColorballParent>());
		white.transform.position = spawn + new Vector3(1, 0, 0);
		black.transform.position = spawn + new Vector3(101, 0, 0);
		Frames(1);
		Vector2 bomb = Object.FindObjectOfType<Missile>().transform.position;
		Assert.Equal(spawn.y, bomb.y, 3);
		Assert.Equal((inWhiteWorld ? 0 : 100) + spawn.x - 4, bomb.x, 3);

		Frames(global.bombSpawnTime - 1);
		Assert.Equal(2, Object.FindObjectsOfType<Missile>().Length);
		Frames(global.colorballSpawnTime - global.bombSpawnTime);
		Assert.Equal(2, Object.FindObjectsOfType<ColorballParent>().Length);
	}

	[Fact]
	public void ColoursFadeTowardWinningAndLosingColoursWithTheStep() {
		WorldController whiteWorld = global.whiteWorldController;
		Camera camera = whiteWorld.GetComponent<Camera>();
		SpriteRenderer sprite = white.GetComponent<SpriteRenderer>();
		LineRenderer line = black.tongue.GetComponent<LineRenderer>();
		(Color background, Color spriteColor, Color jetColor) = (camera.backgroundColor, sprite.color, white.jetParticleSystem.startColor);
		Color lineColor = black.tongue.GetComponent<LineRendererColorFader>().targetStartColor;

		global.currentStep = 5;
		Frames(1);
		AssertBetween(whiteWorld.backgroundStartingColor, background, 0.5f, camera.backgroundColor);
		AssertBetween(whiteWorld.foregroundStartingColor, spriteColor, 0.5f, sprite.color);
		AssertBetween(whiteWorld.foregroundStartingColor, jetColor, 0.5f, white.jetParticleSystem.startColor);
		AssertBetween(global.blackWorldController.foregroundStartingColor, lineColor, 0.5f, line.startColor);

		global.currentStep = -2;
		Frames(1);
		AssertBetween(whiteWorld.backgroundStartingColor, whiteWorld.backgroundLosingColor, 0.4f, camera.backgroundColor);
		AssertBetween(whiteWorld.foregroundStartingColor, whiteWorld.foregroundLosingColor, 0.4f, sprite.color);
	}

	[Fact]
	public void ProgressIsTheFractionOfTheWayToTheBoundAhead() {
		global.currentStep = 4;
		Assert.Equal(0.4f, global.getProgress(), 3);
		global.currentStep = -2;
		Assert.Equal(0.4f, global.getProgress(), 3);
	}

	[Fact]
	public void StepIsCappedAtWinningStepAndFlooredAtLosingStep() {
		global.currentStep = global.winningStep;
		global.incrementScore();
		Assert.Equal(global.winningStep, global.currentStep);
		Assert.Equal("Score: 1", global.scoreText.text);
		global.currentStep = global.losingStep;
		global.loseStep();
		Assert.Equal(global.losingStep, global.currentStep);
	}
}
