// Stand-in for the Unity engine, not the engine itself: nothing is drawn. Renderers, materials and
// GUI elements keep the values they are given; the camera is orthographic and maps world to screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class LineRenderer : Renderer
	{
		public readonly List<Vector3> positions = new List<Vector3> { new Vector3(), new Vector3() };

		public void SetVertexCount (int count)
		{
			while (positions.Count < count)
				positions.Add(new Vector3());
			positions.RemoveRange(count, positions.Count - count);
		}

		public void SetPosition (int index, Vector3 position) { positions[index] = position; }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public Vector2 pixelOffset;
	}

	// Play makes isPlaying true for the clip's length.
	public class Animation : Behaviour
	{
		public float length = 1;
		float end = -1;

		public bool isPlaying { get { return Time.time < end; } }
		public void Play () { end = Time.time + length; }
		public void Play (string animation) { Play(); }
		public void Stop () { end = -1; }
	}

	// Orthographic: its x, y sit at the screen's centre, with Screen.height / (2 x orthographicSize)
	// pixels a unit; a ray goes along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (GameObject go in Host.objects)
					if (go.tag == "MainCamera" && go.activeSelf && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, c.z + p.z);
		}

		public Ray ScreenPointToRay (Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}
}
