using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a clean phone, may store PlayerPrefs, then opens the game as the example
/// lays it out, and plays it with the example's input lines.
/// </summary>
public abstract class Scene
{
	protected Scene()
	{
		Application.Quit();
		PlayerPrefs.DeleteAll();
		VoodooSauce.asked.Clear();
	}

	protected static void Open()
	{
		Application.Quit();
		Example.LayOutStart();
		Example.LayOutGame();
	}

	protected static void Do(string line) => Example.Run(line.Split(' '));

	protected static void Frames(int count) => Do("frames " + count);

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
