using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// What a player does, one command a line: load a scene, set a saved value, press a button, drag
/// on the play area, press back, wait, and look at the screen.
/// </summary>
public static class Commands
{
	static readonly HashSet<UILabel> shownToasts = new HashSet<UILabel>();

	public static void Run(string line)
	{
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		try
		{
			switch (words[0])
			{
				case "scene": Scene(words[1]); break;
				case "pref": Pref(words[1], words[2]); break;
				case "tap": Tap(words[1], words[2]); break;
				case "drag": Drag(Number(words[1]), Number(words[2])); break;
				case "back": Back(); break;
				case "wait": Wait(Number(words[1])); break;
				case "look": Look(); break;
				default: Host.Print("unknown command: " + words[0]); break;
			}
		}
		catch (IndexOutOfRangeException)
		{
			Host.Print("missing a value: " + line);
		}
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	public static void Scene(string name)
	{
		Application.LoadLevel(name);
		Host.Step();
		Host.Step();
	}

	/// <summary>Sets a saved value, as an existing save would hold it.</summary>
	public static void Pref(string key, string value)
	{
		if (int.TryParse(value, out int small)) PrefManager.instance.setIntValue(key, small);
		else PrefManager.instance.setLongValue(key, long.Parse(value));
	}

	/// <summary>Presses a button: runs the method on the active object of that name.</summary>
	public static void Tap(string objectName, string method)
	{
		GameObject go = GameObject.Find(objectName);
		if (go == null)
		{
			Host.Print("no active " + objectName);
			return;
		}
		foreach (MonoBehaviour component in go.GetComponents<MonoBehaviour>())
		{
			for (Type t = component.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try
				{
					m.Invoke(component, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
				Host.Step();
				Host.Step();
				return;
			}
		}
		Host.Print(objectName + " has no " + method);
	}

	/// <summary>Touches the middle of the play area, drags by (dx, dy) pixels over ten frames and lets go.</summary>
	public static void Drag(float dx, float dy)
	{
		GameObject area = null;
		foreach (GameObject go in Host.AllObjects())
			if (go.activeInHierarchy && go.GetComponent<IPointerDownHandler>() != null) { area = go; break; }
		if (area == null)
		{
			Host.Print("nothing to drag here");
			return;
		}
		Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
		area.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData { position = start });
		Host.Step();
		for (int i = 1; i <= 10; i++)
		{
			area.GetComponent<IDragHandler>().OnDrag(new PointerEventData { position = start + new Vector2(dx, dy) * (i / 10f) });
			Host.Step();
		}
		area.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData { position = start + new Vector2(dx, dy) });
		Host.Step();
	}

	/// <summary>The Android back key, held for one frame.</summary>
	public static void Back()
	{
		Input.SetKey(KeyCode.Escape, true);
		Host.Step();
		Input.SetKey(KeyCode.Escape, false);
	}

	public static void Wait(float seconds) { Host.Run(seconds); }

	/// <summary>Prints the open windows and every text on screen.</summary>
	public static void Look()
	{
		Host.Print("scene: " + Application.loadedLevelName);
		foreach (GameObject go in Host.AllObjects())
		{
			if (!go.activeInHierarchy) continue;
			string name = go.name;
			if (name.EndsWith("Window") || name.EndsWith("Dialog") || name.EndsWith("PopUp") || name.EndsWith("Loading"))
				Host.Print("[" + name + "]");
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.text.Length > 0 && label.alpha > 0.01f) Host.Print("  " + Path(go) + ": " + label.text);
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null && mesh.text.Length > 0) Host.Print("  " + Path(go) + ": " + mesh.text);
		}
	}

	static string Path(GameObject go)
	{
		Transform parent = go.transform.parent;
		return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
	}

	/// <summary>Prints each toast as it appears.</summary>
	public static void PrintToasts()
	{
		if (ToastMessenger.instance == null) return;
		foreach (Transform toast in ToastMessenger.instance.messagePool.transform)
		{
			UILabel label = toast.GetComponent<UILabel>();
			if (!toast.gameObject.activeSelf) shownToasts.Remove(label);
			else if (shownToasts.Add(label)) Host.Print("toast: " + label.text);
		}
	}
}
