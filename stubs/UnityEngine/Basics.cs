// Stands in for the Unity engine: the log, the saved settings, colours and the inspector's attribute.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine(message);
	}

	//the values are kept as Key=Value lines in PlayerPrefs.txt, in the working folder, from one run to the next
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";

		private static Dictionary<string, int> Load ()
		{
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
			{
				string[] pair = line.Split('=');
				prefs[pair[0].Trim()] = int.Parse(pair[1]);
			}
			return prefs;
		}

		public static int GetInt (string key) => Load().GetValueOrDefault(key);

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(FileName, prefs.Select(pref => pref.Key + "=" + pref.Value));
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class HideInInspector : Attribute { }
}
