using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A player at the start: a fresh game in the lobby, with the same commands the start takes.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		Host.output = System.IO.TextWriter.Null;
		Scenes.Start();
		Random.InitState(7);
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Commands.Run(line);
	}

	/// <summary>The text shown by the active object of that name.</summary>
	protected static string Text(string objectName)
	{
		GameObject go = GameObject.Find(objectName);
		Assert.True(go != null, objectName + " is not on screen");
		return go.GetComponent<UILabel>().text;
	}

	protected static bool Shown(string objectName) { return GameObject.Find(objectName) != null; }

	protected static bool Printed(string line) { return Host.printed.Contains(line); }

	protected static int Pref(string key) { return PrefManager.instance.getIntValue(key); }
}
