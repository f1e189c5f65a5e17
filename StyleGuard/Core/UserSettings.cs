using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// The installed collections and the user's choices, kept in the IStore handed to
	/// StyleGuardSystem.Init.
	/// </summary>
	public static class UserSettings
	{
		private const string KeyPrefix = "StyleGuard.";
		private static readonly string[] PackageExtensions = { ".styleguard", ".sgcollection" };

		private static List<StyleCollection> collections = new List<StyleCollection>();

		static UserSettings()
		{
			ShowIssues = true;
		}

		/// <summary>Every installed collection, activated or not, in file name order.</summary>
		public static List<StyleCollection> AllUserStyleCollections
		{
			get { return collections; }
		}

		/// <summary>The collections whose rules check the text: activated, enabled and not expired.</summary>
		public static IEnumerable<StyleCollection> EnabledCollections
		{
			get { return collections.Where(sc => sc.Activated && sc.Enabled && !sc.IsExpired); }
		}

		public static bool ShowInformational { get; set; }

		public static bool ShowIssues { get; private set; }

		/// <summary>The lowest style importance that is checked.</summary>
		public static int Importance { get; private set; }

		/// <summary>
		/// Writes the settings and each collection's switches to the store; with reload the
		/// collections are then read again from their packages.
		/// </summary>
		public static void Save(bool reload)
		{
			IStore store = StyleGuardSystem.Store;
			if (store == null)
			{
				return;
			}
			store.StoreValue(KeyPrefix + "ShowInformational", ShowInformational.ToString());
			store.StoreValue(KeyPrefix + "ShowIssues", ShowIssues.ToString());
			store.StoreValue(KeyPrefix + "Importance", Importance.ToString(CultureInfo.InvariantCulture));
			foreach (StyleCollection sc in collections)
			{
				store.StoreValue(CollectionKey(sc, "Enabled"), sc.Enabled.ToString());
				foreach (KeyValuePair<RuleCategory, bool> category in sc.CategoryList)
				{
					store.StoreValue(CollectionKey(sc, category.Key.ToString()), category.Value.ToString());
				}
			}
			if (reload)
			{
				Load(true);
			}
		}

		/// <summary>
		/// Reads the settings from the store; with reload the packages in StylesPath are read
		/// again first. Stored switches apply to the collections; an inactive collection stays disabled.
		/// </summary>
		public static void Load(bool reload)
		{
			IStore store = StyleGuardSystem.Store;
			if (reload)
			{
				collections = ReadPackages(store);
			}
			if (store == null)
			{
				return;
			}
			ShowInformational = ReadBool(store, KeyPrefix + "ShowInformational", ShowInformational);
			ShowIssues = ReadBool(store, KeyPrefix + "ShowIssues", ShowIssues);
			int importance;
			if (int.TryParse(store.GetStoredValue(KeyPrefix + "Importance"), NumberStyles.Integer, CultureInfo.InvariantCulture, out importance))
			{
				Importance = importance;
			}
			foreach (StyleCollection sc in collections)
			{
				sc.Enabled = sc.Activated && ReadBool(store, CollectionKey(sc, "Enabled"), sc.Enabled);
				foreach (RuleCategory category in sc.CategoryList.Keys.ToList())
				{
					sc.CategoryList[category] = ReadBool(store, CollectionKey(sc, category.ToString()), sc.CategoryList[category]);
				}
			}
		}

		private static List<StyleCollection> ReadPackages(IStore store)
		{
			List<StyleCollection> list = new List<StyleCollection>();
			string stylesPath = StyleGuardSystem.StylesPath;
			if (!Directory.Exists(stylesPath))
			{
				return list;
			}
			IEnumerable<string> packages = Directory.GetFiles(stylesPath)
				.Where(f => PackageExtensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase))
				.OrderBy(f => f, StringComparer.Ordinal);
			foreach (string package in packages)
			{
				try
				{
					list.Add(StyleCollection.Load(package, store));
				}
				catch (Exception ex)
				{
					Console.WriteLine("[ERROR] The style collection {0} cannot be read. {1}", package, ex.Message);
				}
			}
			return list;
		}

		private static string CollectionKey(StyleCollection sc, string name)
		{
			return KeyPrefix + sc.ID + "." + name;
		}

		private static bool ReadBool(IStore store, string key, bool fallback)
		{
			bool value;
			return bool.TryParse(store.GetStoredValue(key), out value) ? value : fallback;
		}
	}
}
