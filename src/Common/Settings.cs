using System;
using System.Collections;
using Microsoft.Win32;
using Rendavan.Environment;

namespace Common
{
	/// <summary>
	/// Registry access for the settings, and the user's own choices kept around an import.
	/// </summary>
	public class Settings
	{
		// The scheduler values that the user picks on the Schedule Updates screen.
		private static readonly EnviromentSettingName[] USER_SETTINGS = {
			EnviromentSettingName.SchedulerAbility,
			EnviromentSettingName.SchedulerSearchMode,
			EnviromentSettingName.SchedulerNotifyOptions,
			EnviromentSettingName.SchedulerFrecuency,
			EnviromentSettingName.SchedulerRunOn,
			EnviromentSettingName.SchedulerRunAt };

		private static Hashtable userSettings = new Hashtable();

		/// <summary>
		/// The .reg file of pending settings in the install folder.
		/// </summary>
		public static string RegFile
		{
			get { return EnvironmentManager.InstallDirectory + "settings.reg"; }
		}

		/// <summary>
		/// Reads a string value from the hive that root names; throws when the key or the value is missing.
		/// </summary>
		public static string getRegistryValueSZ(string root, string key, string name)
		{
			using (RegistryKey rk = Hive(root).OpenSubKey(key))
			{
				if (rk == null)
					throw new ArgumentException("Registry key " + root + "\\" + key + " does not exist.");
				object value = rk.GetValue(name);
				if (value == null)
					throw new ArgumentException("Registry value " + name + " does not exist in " + root + "\\" + key + ".");
				return value.ToString();
			}
		}

		/// <summary>
		/// Writes a string value into the hive that root names, creating the key.
		/// </summary>
		public static void setRegistryValueSZ(string root, string key, string name, string value)
		{
			using (RegistryKey rk = Hive(root).CreateSubKey(key))
				rk.SetValue(name, value, RegistryValueKind.String);
		}

		/// <summary>
		/// Keeps the user's own choices that are in the registry now.
		/// </summary>
		public static void BackupUserSettings()
		{
			userSettings = new Hashtable();
			RegistrySetting.GetSettings(userSettings, USER_SETTINGS);
		}

		/// <summary>
		/// Writes the choices kept by BackupUserSettings back to the registry.
		/// </summary>
		public static void RestoreUserSettings()
		{
			RegistrySetting.SetSettings(userSettings);
		}

		private static RegistryKey Hive(string root)
		{
			return root == "HKEY_CURRENT_USER" ? Registry.CurrentUser : Registry.LocalMachine;
		}
	}
}
