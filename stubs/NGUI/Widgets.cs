// Stand-in for the NGUI user-interface library (not available here): widgets hold their values and
// nothing is drawn; sprites are blank placeholders of one size.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public const int PlaceholderSize = 100;

	public Color color = Color.white;
	public int width = PlaceholderSize;
	public int height = PlaceholderSize;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>Sizes the widget to its art, which is a blank placeholder of one size.</summary>
	public void MakePixelPerfect()
	{
		width = PlaceholderSize;
		height = PlaceholderSize;
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	public Color defaultColor = Color.white;
	public Color disabledColor = Color.white;
	public bool isEnabled = true;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIScrollView : MonoBehaviour
{
}

/// <summary>Keeps one child of its scroll view in the centre and tells onCenter which.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	public GameObject centeredObject { get; private set; }

	void Start()
	{
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
			{
				CenterOn(child);
				return;
			}
		}
	}

	public void CenterOn(Transform target)
	{
		centeredObject = target.gameObject;
		if (onCenter != null) onCenter(centeredObject);
	}
}

/// <summary>Tapping a child of a centring scroll view brings that child to the centre.</summary>
public class UICenterOnClick : MonoBehaviour
{
	public void OnClick()
	{
		UICenterOnChild center = transform.parent.GetComponentInParent<UICenterOnChild>();
		if (center != null) center.CenterOn(transform);
	}
}

/// <summary>Springs a panel's local position to a target.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null) spring = go.AddComponent<SpringPanel>();
		spring.target = pos;
		spring.strength = strength;
		spring.enabled = true;
		return spring;
	}

	void Update()
	{
		Transform t = transform;
		t.localPosition = Vector3.Lerp(t.localPosition, target, Time.unscaledDeltaTime * strength);
		if (Vector3.Distance(t.localPosition, target) < 0.01f)
		{
			t.localPosition = target;
			enabled = false;
		}
	}
}

/// <summary>Steps a sprite through its frames; the frames are blank placeholders, so nothing shows.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public void Play() { }
	public void ResetToBeginning() { }
}

/// <summary>
/// A call to make later: a callback, or a method found by name on a target. A callback on a
/// component is kept as that target and method name, as NGUI does, so copies point at the copy.
/// </summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName = "";
	Callback callback;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		if (call.Target is MonoBehaviour owner)
		{
			target = owner;
			methodName = call.Method.Name;
		}
		else callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public bool Execute()
	{
		if (callback != null)
		{
			callback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		MethodInfo method = Messages.Find(target.GetType(), methodName);
		if (method == null)
		{
			Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
			return false;
		}
		Messages.Call(target, method, null);
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate call in list.ToArray()) call.Execute();
	}
}
