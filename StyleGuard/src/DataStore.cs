/*
 * Keeps string values by name in memory and serializes them as flat XML. Storing a value
 * overwrites any earlier one, reading a missing name gives null, and deleting a missing name does
 * nothing.
 */
using PrivoLix.StyleGuard.Core;

using System;
using System.Collections.Generic;
using System.Security;
using StyleGuard;


namespace StyleGuard
{
	public class DataStore : IStore
	{
		private	Dictionary<string,string>	DictStore;

		public DataStore()
		{
			DictStore = new Dictionary<string, string> ();
		}
		
		public string SerializeToXml()
		{
			string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<root>";
			
			foreach( string key in DictStore.Keys ) {
				// Each key becomes a node element whose value is escaped with
				// SecurityElement.Escape; the string is rebuilt for every key, and nodes follow
				// the dictionary's enumeration order.
				xml = String.Format("{0}<node key=\"{1}\" value=\"{2}\"></node>", xml, key, SecurityElement.Escape( GetStoredValue(key) ));
			}
			
			xml += "</root>";
			
			return xml;
		}

		public string GetStoredValue (string name)
		{
			return DictStore.ContainsKey (name) ? DictStore[name] : null;
		}

		public void StoreValue (string name, string value)
		{
			// Indexer assignment adds the key or replaces its existing value.
			DictStore[name] = value;
			Console.WriteLine ("[INFO] Storing -->{0}<--", name);
		}

		public void DeleteValue (string name)
		{
			if (DictStore.ContainsKey (name))
				DictStore.Remove (name);
		}
	}
}
