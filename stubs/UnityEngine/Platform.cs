// Stand-in for the Unity engine's platform side: screen, touch input, PlayerPrefs (a plain text
// file in the working folder, so values outlive the run as on a phone) and the leaderboard UI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		/// <summary>Host: the touch went down or came up in this frame; cleared when the frame ends.</summary>
		public static bool mouseWentDown, mouseWentUp;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseWentDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseWentUp;
	}

	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(FileName);
		}
	}

	public static class Social
	{
		public static void ShowLeaderboardUI() => Console.WriteLine("Leaderboard shown");
	}
}
