// Stand-in for the Soomla SDK's storage: balances, equipped goods, current upgrades and key-values,
// saved to "store.txt" under Application.persistentDataPath (apart from PlayerPrefs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Soomla
{
	internal static class StoreStorage
	{
		private const string FileName = "store.txt";

		private static bool loaded;
		private static readonly Dictionary<string, int> balances = new Dictionary<string, int>();
		private static readonly HashSet<string> equipped = new HashSet<string>();
		private static readonly Dictionary<string, string> upgrades = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static Dictionary<string, int> Balances { get { EnsureLoaded(); return balances; } }
		public static HashSet<string> Equipped { get { EnsureLoaded(); return equipped; } }
		/// <summary>Good item id to the item id of its current upgrade.</summary>
		public static Dictionary<string, string> Upgrades { get { EnsureLoaded(); return upgrades; } }
		public static Dictionary<string, string> Values { get { EnsureLoaded(); return values; } }

		private static string FilePath
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, FileName); }
		}

		private static void EnsureLoaded()
		{
			if (!loaded)
			{
				Load();
			}
		}

		/// <summary>
		/// Forgets the state in memory and reads it again from the file (none when it is missing).
		/// </summary>
		public static void Load()
		{
			loaded = true;
			balances.Clear();
			equipped.Clear();
			upgrades.Clear();
			values.Clear();
			if (!File.Exists(FilePath))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t').Select(Uri.UnescapeDataString).ToArray();
				switch (parts[0])
				{
					case "balance":
						balances[parts[1]] = int.Parse(parts[2]);
						break;
					case "equipped":
						equipped.Add(parts[1]);
						break;
					case "upgrade":
						upgrades[parts[1]] = parts[2];
						break;
					case "value":
						values[parts[1]] = parts[2];
						break;
				}
			}
		}

		public static void Save()
		{
			EnsureLoaded();
			var lines = new List<string>();
			foreach (var b in balances)
			{
				lines.Add(Line("balance", b.Key, b.Value.ToString()));
			}
			foreach (string id in equipped)
			{
				lines.Add(Line("equipped", id));
			}
			foreach (var u in upgrades)
			{
				lines.Add(Line("upgrade", u.Key, u.Value));
			}
			foreach (var v in values)
			{
				lines.Add(Line("value", v.Key, v.Value));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, lines);
		}

		private static string Line(params string[] parts)
		{
			return string.Join("\t", parts.Select(Uri.EscapeDataString));
		}
	}
}
