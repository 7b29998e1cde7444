// A plain stand-in of the Unity engine: the built-in components the scripts use, in their plainest working form.
namespace UnityEngine {
	public class GUIText : Component {
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Animator : Component {
		public string trigger;  // the last trigger set; there are no animations to play

		public void SetTrigger(string name) => trigger = name;
	}

	// An axis-aligned box around its object's position; touching boxes send OnTriggerEnter2D.
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
	}

	// Top-down, no gravity: forces of a step accelerate the body, drag slows it, and it moves.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public float drag = 3;
		Vector2 force;

		public void AddForce(Vector2 f) => force += f;

		public void Sleep() {
			velocity = Vector2.zero;
			force = Vector2.zero;
		}

		internal void Step(float dt) {
			velocity = (velocity + force * dt) * (1 - drag * dt);
			force = Vector2.zero;
			transform.position += new Vector3(velocity.x * dt, velocity.y * dt);
		}
	}

	// Plays a silent placeholder clip of the given length.
	public class AudioSource : Component {
		public float length;
		public float time;
		public bool isPlaying { get; private set; }
		public int timeSamples => (int)(time * 44100);

		public void Play() {
			time = 0;
			isPlaying = true;
		}

		internal void Advance(float dt) {
			if (isPlaying && (time += dt) >= length) isPlaying = false;
		}
	}

	// Orthographic: orthographicSize world units from the centre to the top of the screen.
	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			var c = transform.position;
			float height = orthographicSize, width = height * Screen.width / Screen.height;
			return new Vector3(c.x + (2 * p.x / Screen.width - 1) * width, c.y + (2 * p.y / Screen.height - 1) * height, c.z + p.z);
		}
	}
}
