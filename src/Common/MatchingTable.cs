/*
 * Lazily builds one static Hashtable that maps every EnviromentSettingName to two strings, a
 * subkey below HKLM and a value name, which RegistrySetting looks up to read and write each
 * setting. The first call to Table fills it: HelloClientLevel goes straight into the product key,
 * and every other name goes through Section, which puts it in a UCSettings section. Later calls
 * return the same table.
 */
using System.Collections;

namespace Common
{
	/// <summary>
	/// Matches each setting name to the registry key and value name that hold it.
	/// </summary>
	public class MatchingTable
	{
		/// <summary>
		/// The product's own key below HKLM; only HelloClientLevel is read from it directly.
		/// </summary>
		private const string PRODUCT_KEY = @"SOFTWARE\Evritra\System Update";
		/// <summary>
		/// Ends in a backslash so Section can append the section name: UCSETTINGS + "Logger" is the
		/// Logger section's key.
		/// </summary>
		private const string UCSETTINGS = PRODUCT_KEY + @"\Preferences\UCSettings\";

		/// <summary>
		/// Null until the first Table call; Section writes into this field, so the table has to
		/// exist before any Section call runs.
		/// </summary>
		private static Hashtable table = null;

		/// <summary>
		/// Builds the table once and returns it: setting name to { key below HKLM, value name }.
		/// </summary>
		public static Hashtable Table()
		{
			if (table == null)
			{
				table = new Hashtable();
				table[EnviromentSettingName.HelloClientLevel] = new string[] { PRODUCT_KEY, "HelloClientLevel" };
				// An empty prefix keeps the whole name, so RecoveryFlag is the value RecoveryFlag
				// in UCSettings\General.
				Section("General", "",
					EnviromentSettingName.RecoveryFlag, EnviromentSettingName.Valid_TimeSpan, EnviromentSettingName.ActiveLanguage,
					EnviromentSettingName.LanguageOverride, EnviromentSettingName.AskBeforeClosing,
					EnviromentSettingName.DisplayInformationScreen, EnviromentSettingName.DisplayLicenseNotice,
					EnviromentSettingName.DisplayLicenseNoticeSU, EnviromentSettingName.IgnoreRMLicCRCSize,
					EnviromentSettingName.IgnoreLocalLicense, EnviromentSettingName.DebugEnable, EnviromentSettingName.NotifyInterval,
					EnviromentSettingName.InvokeStyle, EnviromentSettingName.HelpFileName, EnviromentSettingName.ContentMode,
					EnviromentSettingName.Extras, EnviromentSettingName.LiveFeed, EnviromentSettingName.Disable,
					EnviromentSettingName.ContactQuest, EnviromentSettingName.ClientLevel, EnviromentSettingName.MTM,
					EnviromentSettingName.NLSOS, EnviromentSettingName.NLSOSNLang, EnviromentSettingName.NLSOSLang,
					EnviromentSettingName.QOS, EnviromentSettingName.QOSLang, EnviromentSettingName.SelectionServer,
					EnviromentSettingName.Domains);
				Section("Logger", "Logger", EnviromentSettingName.LoggerFileName, EnviromentSettingName.LoggerLevel);
				Section("Scheduler", "Scheduler",
					EnviromentSettingName.SchedulerInstalled, EnviromentSettingName.SchedulerPath,
					EnviromentSettingName.SchedulerAbility, EnviromentSettingName.SchedulerLock,
					EnviromentSettingName.SchedulerSearchMode, EnviromentSettingName.SchedulerNotifyOptions,
					EnviromentSettingName.SchedulerFrecuency, EnviromentSettingName.SchedulerRunOn,
					EnviromentSettingName.SchedulerRunAt);
				// HTTPSHello and HTTPSPackage yield the same value names, BlockSize through
				// Domains, told apart only by their keys.
				Section("HTTPSHello", "HTTPSHello",
					EnviromentSettingName.HTTPSHelloBlockSize, EnviromentSettingName.HTTPSHelloRetryLimit,
					EnviromentSettingName.HTTPSHelloRetryWaitTime, EnviromentSettingName.HTTPSHelloServerName,
					EnviromentSettingName.HTTPSHelloDomains);
				Section("HTTPSPackage", "HTTPSPackage",
					EnviromentSettingName.HTTPSPackageBlockSize, EnviromentSettingName.HTTPSPackageRetryLimit,
					EnviromentSettingName.HTTPSPackageRetryWaitTime, EnviromentSettingName.HTTPSPackageServerName,
					EnviromentSettingName.HTTPSPackageDomains);
				// The prefix is empty again, so LocalRepositoryBlockSize keeps its full name as
				// its value name.
				Section("LocalRepository", "",
					EnviromentSettingName.AryStrLocalRepositories, EnviromentSettingName.LocalRepositoryBlockSize,
					EnviromentSettingName.UNCMaxAttempts, EnviromentSettingName.CSMaxAttempts,
					EnviromentSettingName.User, EnviromentSettingName.Password);
			}
			return table;
		}

		/// <summary>
		/// Matches the names to values of the UCSettings section; a value is named like its setting,
		/// without the prefix: SchedulerRunOn is "RunOn" in the section Scheduler.
		/// </summary>
		private static void Section(string section, string prefix, params EnviromentSettingName[] names)
		{
			// Substring drops only the prefix's length without checking it, so each name must
			// start with the prefix: HTTPSPackageRetryWaitTime less 12 characters gives
			// RetryWaitTime. A prefix longer than a name throws ArgumentOutOfRangeException, and a
			// name listed twice keeps its last entry.
			foreach (EnviromentSettingName name in names)
				table[name] = new string[] { UCSETTINGS + section, name.ToString().Substring(prefix.Length) };
		}
	}
}
