// Stand-in for the Unity engine (not rebuilt): renderers, cameras, canvases, animators and audio
// as plain holders of their values. Nothing is drawn (art is a blank placeholder), animators keep
// the state's name (no clips, so animation events do not fire), and playing a sound prints its name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Vector2 size = Vector2.one;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	/// <summary>An orthographic camera over a fixed screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.AllActive())
				{
					Camera camera = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (point.x - Screen.width / 2f) * UnitsPerPixel, c.y + (point.y - Screen.height / 2f) * UnitsPerPixel, c.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Vector3((point.x - c.x) / UnitsPerPixel + Screen.width / 2f, (point.y - c.y) / UnitsPerPixel + Screen.height / 2f, point.z - c.z);
		}
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay,
		ScreenSpaceCamera,
		WorldSpace,
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
	}

	public static class RectTransformUtility
	{
		/// <summary>An overlay canvas lays its rects out in screen pixels; otherwise the camera maps them.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 point = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			localPoint = rect.InverseTransformPoint(point);
			return true;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		string state = "";

		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			if (!mute && clip != null) Host.Print("music: " + clip.name);
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip sound)
		{
			if (!mute && sound != null) Host.Print("sound: " + sound.name);
		}
	}

	namespace UI
	{
		public class Image : Behaviour
		{
			public Color color = Color.white;
		}
	}

	namespace EventSystems
	{
		public class PointerEventData
		{
			public int pointerId;
			public Vector2 position;
		}

		public interface IPointerDownHandler
		{
			void OnPointerDown(PointerEventData eventData);
		}

		public interface IPointerUpHandler
		{
			void OnPointerUp(PointerEventData eventData);
		}

		public interface IDragHandler
		{
			void OnDrag(PointerEventData eventData);
		}
	}

	namespace Events
	{
		public delegate void UnityAction();

		/// <summary>
		/// A listener on an engine object is kept as that object and a method name, as an inspector
		/// wiring would be, so Instantiate points the copy's event at the copied object.
		/// </summary>
		[System.Serializable]
		public class UnityEvent
		{
			[System.Serializable]
			public class PersistentCall
			{
				public Object target;
				public string methodName;
			}

			[SerializeField] List<PersistentCall> calls = new List<PersistentCall>();
			readonly List<UnityAction> listeners = new List<UnityAction>();

			public void AddListener(UnityAction call)
			{
				if (call.Target is MonoBehaviour target) calls.Add(new PersistentCall { target = target, methodName = call.Method.Name });
				else listeners.Add(call);
			}

			public void Invoke()
			{
				foreach (PersistentCall call in calls.ToArray())
					if (call.target != null) Messages.Call(call.target, Messages.Find(call.target.GetType(), call.methodName), null);
				foreach (UnityAction call in listeners.ToArray()) call();
			}
		}
	}
}
