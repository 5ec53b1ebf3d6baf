// A plain stand-in for the Unity engine's PlayerPrefs: whole numbers by key, kept in a text file
// so that they last from one run to the next. The file is named by the environment variable
// PLAYERPREFS_FILE, by default in the user's local data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath {
			get {
				return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE")
					?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "unity-standin", "playerprefs.txt");
			}
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = File.Exists (FilePath)
						? File.ReadAllLines (FilePath).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => int.Parse (p [1]))
						: new Dictionary<string, int> ();
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
		}

		public static void Save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (FilePath)));
			File.WriteAllLines (FilePath, Values.Select (p => p.Key + "\t" + p.Value));
		}

		/// <summary>
		/// Drops what is held in memory, so the next read comes from the file.
		/// </summary>
		internal static void Forget ()
		{
			values = null;
		}
	}
}
