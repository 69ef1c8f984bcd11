// A plain stand-in for the Unity engine: the frame loop, levels, input, logging, camera and renderers.
// Nothing is drawn: renderers only hold what they are given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Application {
		/// <summary>The host registers each scene's builder here, by level number.</summary>
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();

		public static int loadedLevel { get; private set; }

		/// <summary>Removes every object of the scene and builds level n again.</summary>
		public static void LoadLevel(int index) {
			GameObject.all.ForEach(g => g.destroyed = true);
			GameObject.all.Clear();
			loadedLevel = index;
			levels[index]();
		}

		/// <summary>
		/// One frame: Start for each new behaviour, FixedUpdate, one physics step of 0.02 s, Update and
		/// LateUpdate; destroyed objects are gone at its end.
		/// </summary>
		public static void RunFrame() {
			foreach (var behaviour in Behaviours().Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Send("Start");
			}
			Send("FixedUpdate");
			Physics2D.Step(0.02f);
			Send("Update");
			Send("LateUpdate");
			GameObject.all.RemoveAll(g => !g.alive);
		}

		private static List<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>().ToList();

		private static void Send(string message) {
			foreach (var behaviour in Behaviours().Where(b => b.started)) {
				behaviour.Send(message);
			}
		}
	}

	public static class Input {
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);

		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public class Camera : Component {
		public float orthographicSize = 5;
		public Color backgroundColor;
		public int pixelWidth, pixelHeight;

		/// <summary>Maps a screen point over pixelWidth by pixelHeight onto the view centred on the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float height = 2 * orthographicSize;
			float width = height * pixelWidth / pixelHeight;
			return transform.position + new Vector3((position.x / pixelWidth - 0.5f) * width, (position.y / pixelHeight - 0.5f) * height, position.z);
		}
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1);
	}

	public class LineRenderer : Component {
		public Color startColor, endColor;
		public Vector3[] positions = new Vector3[2];

		public void SetColors(Color start, Color end) => (startColor, endColor) = (start, end);

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class ParticleSystem : Component {
		public Color startColor = new Color(1, 1, 1);
		public bool isPlaying;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
