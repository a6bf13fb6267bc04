using System;
using System.Collections;
using Microsoft.Win32;

namespace Common
{
	/// <summary>
	/// Moves the settings between the registry and a table, through MatchingTable.
	/// </summary>
	public class RegistrySetting
	{
		// Settings that hold a list; the registry keeps each in one string, the items joined by LIST_SEPARATOR.
		private static readonly ArrayList LISTS = new ArrayList(new EnviromentSettingName[] {
			EnviromentSettingName.Domains, EnviromentSettingName.HTTPSPackageDomains,
			EnviromentSettingName.HTTPSHelloDomains, EnviromentSettingName.AryStrLocalRepositories });
		private const char LIST_SEPARATOR = ';';

		/// <summary>
		/// Reads every matched setting into the table. A value that is missing is left out.
		/// </summary>
		public static void GetSettings(Hashtable settings)
		{
			GetSettings(settings, MatchingTable.Table().Keys);
		}

		/// <summary>
		/// Reads the named settings into the table. A value that is missing is left out.
		/// </summary>
		public static void GetSettings(Hashtable settings, ICollection names)
		{
			foreach (EnviromentSettingName name in names)
			{
				string[] place = (string[])MatchingTable.Table()[name];
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(place[0]))
				{
					string value = key == null ? null : (string)key.GetValue(place[1]);
					if (value == null)
						continue;
					if (LISTS.Contains(name))
						settings[name] = value.Split(new char[] { LIST_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
					else
						settings[name] = value;
				}
			}
		}

		/// <summary>
		/// Writes every setting of the table to its place in the registry; a null setting is deleted.
		/// </summary>
		public static void SetSettings(Hashtable settings)
		{
			foreach (DictionaryEntry setting in settings)
			{
				string[] place = (string[])MatchingTable.Table()[setting.Key];
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(place[0]))
				{
					if (setting.Value == null)
						key.DeleteValue(place[1], false);
					else if (setting.Value is string[])
						key.SetValue(place[1], String.Join(LIST_SEPARATOR.ToString(), (string[])setting.Value));
					else
						key.SetValue(place[1], setting.Value);
				}
			}
		}
	}
}
