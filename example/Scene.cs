using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene in code, wired as the scripts read their fields, as the engine would load
/// it: the project holds no engine scene. There is no art: renderers only hold their colours.
/// </summary>
public static class Scene {

	public static void Build() {
		WorldController whiteWorld = World("WhiteWorldCamera", 0, new Color(1, 1, 1), new Color(0.6f, 0.85f, 1), new Color(0.5f, 0.5f, 0.5f), new Color(0, 0, 0), new Color(0.4f, 0, 0));
		WorldController blackWorld = World("BlackWorldCamera", 100, new Color(0, 0, 0), new Color(0.1f, 0, 0.3f), new Color(0.3f, 0, 0), new Color(1, 1, 1), new Color(0.5f, 0.5f, 0.5f));

		GameObject whiteObject = Make("PlayerWhiteWorld", 0, 0, null);
		Body(whiteObject, 1);
		Sprite(whiteObject, whiteWorld, new Color(1, 0.5f, 0));
		PlayerWhiteWorld whitePlayer = whiteObject.AddComponent<PlayerWhiteWorld>();
		whitePlayer.jetParticleSystem = Make("JetParticleSystem", 0, -0.5f, whiteObject).AddComponent<ParticleSystem>();
		whitePlayer.jetParticleSystem.startColor = new Color(1, 0.8f, 0);
		whitePlayer.jetParticleSystem.gameObject.AddComponent<ParticleSystemColorFader>().controller = whiteWorld;
		whitePlayer.pushParticleSystem = Make("PushParticleSystem", 0, 0, whiteObject).AddComponent<ParticleSystem>();
		whitePlayer.isCurrentPlayer = true;
		whitePlayer.parentCamera = whiteWorld.GetComponent<Camera>();

		// The black player starts where it follows the white one: the black world lies below the white.
		GameObject blackObject = Make("PlayerBlackWorld", 100, 10, null);
		Body(blackObject, 0);
		Sprite(blackObject, blackWorld, new Color(0.3f, 1, 0.3f));
		PlayerBlackWorld blackPlayer = blackObject.AddComponent<PlayerBlackWorld>();
		blackPlayer.tongueHomeObject = Make("TongueHome", 100.6f, 10, blackObject);
		blackPlayer.tongue = Make("Tongue", 100.6f, 10, blackObject);
		blackPlayer.tongue.AddComponent<Tongue>();
		blackPlayer.tongue.AddComponent<CircleCollider2D>().radius = 0.25f;
		blackPlayer.tongue.AddComponent<LineRenderer>();
		LineRendererColorFader tongueFader = blackPlayer.tongue.AddComponent<LineRendererColorFader>();
		tongueFader.controller = blackWorld;
		tongueFader.targetStartColor = new Color(1, 0.3f, 0.5f);
		tongueFader.targetEndColor = new Color(0.8f, 0, 0.3f);
		blackPlayer.worldRelationPosition = new Vector2(0, -1);
		blackPlayer.parentCamera = blackWorld.GetComponent<Camera>();

		GlobalController global = new GameObject("GlobalController").AddComponent<GlobalController>();
		global.currentStep = 0;
		global.winningStep = 10;
		global.losingStep = -5;
		global.nextColorballCountdown = 200;
		global.nextBombCountdown = 350;
		global.whitePlayer = whitePlayer;
		global.blackPlayer = blackPlayer;
		global.whiteWorldController = whiteWorld;
		global.blackWorldController = blackWorld;
		global.gamePlayUI = new GameObject("GamePlayUI");
		global.scoreText = Make("ScoreText", 0, 0, global.gamePlayUI).AddComponent<Text>();
		global.endGameUI = new GameObject("EndGameUI");
		global.FinalScoreText = Make("FinalScoreText", 0, 0, global.endGameUI).AddComponent<Text>();
		global.endGameUI.SetActive(false);

		// Prefabs sit under an inactive root, out of play; their copies are active.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		ColorballParent colorball = Make("Colorball", 0, 0, prefabs).AddComponent<ColorballParent>();
		colorball.whiteWorldChild = ColorballChild(colorball, 3, 4, 0.05f, 0);
		colorball.blackWorldChild = ColorballChild(colorball, 103, 14, 0, -1);
		ConnectedObjects whiteCopy = colorball.whiteWorldChild.GetComponent<ConnectedObjects>();
		ConnectedObjects blackCopy = colorball.blackWorldChild.GetComponent<ConnectedObjects>();
		whiteCopy.isCurrentObject = true;
		whiteCopy.otherObject = blackCopy;
		blackCopy.otherObject = whiteCopy;
		global.originalColorball = colorball.gameObject;

		MissileParent bomb = Make("Bomb", 0, 0, prefabs).AddComponent<MissileParent>();
		GameObject missile = Make("Missile", 0, 0, bomb.gameObject);
		Body(missile, 0);
		missile.AddComponent<Missile>().parent = bomb;
		global.originalBomb = bomb.gameObject;
	}

	private static WorldController World(string name, float x, Color backgroundStarting, Color backgroundWinning, Color backgroundLosing, Color foregroundStarting, Color foregroundLosing) {
		Camera camera = new GameObject(name).AddComponent<Camera>();
		camera.transform.position = new Vector3(x, 0, -10);
		camera.pixelWidth = 1500;
		camera.pixelHeight = 500;
		camera.backgroundColor = backgroundWinning;
		WorldController world = camera.gameObject.AddComponent<WorldController>();
		world.backgroundStartingColor = backgroundStarting;
		world.backgroundLosingColor = backgroundLosing;
		world.foregroundStartingColor = foregroundStarting;
		world.foregroundLosingColor = foregroundLosing;
		return world;
	}

	private static ColorballChild ColorballChild(ColorballParent parent, float x, float y, float gravityScale, float worldRelationY) {
		GameObject child = Make("ColorballChild", x, y, parent.gameObject);
		Body(child, gravityScale);
		child.AddComponent<ConnectedObjects>().worldRelationPosition = new Vector2(0, worldRelationY);
		ColorballChild colorballChild = child.AddComponent<ColorballChild>();
		colorballChild.colorballParent = parent;
		return colorballChild;
	}

	private static GameObject Make(string name, float x, float y, GameObject parent) {
		GameObject made = new GameObject(name);
		if (parent != null) {
			made.transform.SetParent(parent.transform);
		}
		made.transform.position = new Vector3(x, y, 0);
		return made;
	}

	private static void Body(GameObject owner, float gravityScale) {
		owner.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
		owner.AddComponent<CircleCollider2D>();
	}

	private static void Sprite(GameObject owner, WorldController world, Color winningColor) {
		owner.AddComponent<SpriteRenderer>().color = winningColor;
		owner.AddComponent<SpriteColorFader>().controller = world;
	}
}
