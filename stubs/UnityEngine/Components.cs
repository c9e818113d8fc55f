// Stand-in for Unity's built-in components: Camera, renderers, lights, text meshes and 2D colliders,
// with Physics2D.OverlapPoint. Data only: nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Holds component data and draws nothing. The box and circle colliders test a world point
	/// against their shape scaled by lossyScale, and Physics2D picks the hit with the smallest z.
	/// </summary>
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }

		public void SetColor(string property, Color value) { color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material material_;

		public Material material
		{
			get { return material_ ?? (material_ = new Material((Shader)null)); }
			set { material_ = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}



	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
		public int cullingMask = -1;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// <summary>Orthographic, as the app's 2D camera: the view is 2 x orthographicSize high.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get {
				// Unity returns the first enabled camera tagged MainCamera, but this stub looks up
				// an active object named "Main Camera" instead.
				GameObject g = GameObject.Find("Main Camera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Unity scales these by the viewport rect, but here they are the full screen size and rect
		/// is ignored.
		/// </summary>
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x * 2 - 1) * orthographicSize * aspect, p.y + (v.y * 2 - 1) * orthographicSize, p.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z)); }
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3(((w.x - p.x) / (orthographicSize * aspect) + 1) / 2, ((w.y - p.y) / orthographicSize + 1) / 2, w.z - p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;

		/// <summary>Whether the world point lies inside this collider.</summary>
		public virtual bool OverlapPoint(Vector2 point) { return false; }
	}

	/// <summary>A box of size (default 1 x 1) scaled by the object's scale, centred on its position.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position;
			float halfW = Mathf.Abs(size.x * s.x) / 2, halfH = Mathf.Abs(size.y * s.y) / 2;
			float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
			return point.x >= cx - halfW && point.x <= cx + halfW && point.y >= cy - halfH && point.y <= cy + halfH;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			return Vector2.Distance(point, new Vector2(c.x + offset.x * s.x, c.y + offset.y * s.y)) <= r;
		}
	}

	public static class Physics2D
	{
		/// <summary>The front-most (smallest z) enabled collider on an active object that holds the point.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Engine.AllComponents().OfType<Collider2D>()
				.Where(c => c.enabled && c.OverlapPoint(point))
				.OrderBy(c => c.transform.position.z)
				.FirstOrDefault();
		}
	}
}
