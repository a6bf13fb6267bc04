/*
 * Each member is a key in MatchingTable's table and in the Hashtables that RegistrySetting fills.
 * Its name, less any section prefix, is also the registry value it reads, so renaming a member
 * renames that value.
 */
namespace Common
{
	/// <summary>
	/// One name for each setting that EnvironmentManager keeps in its table.
	/// </summary>
	public enum EnviromentSettingName
	{
		/// <summary>
		/// The only setting kept directly in the product key rather than in a UCSettings section.
		/// </summary>
		HelloClientLevel,
		RecoveryFlag, Valid_TimeSpan, ActiveLanguage, LanguageOverride, AskBeforeClosing,
		DisplayInformationScreen, DisplayLicenseNotice, DisplayLicenseNoticeSU, IgnoreRMLicCRCSize,
		IgnoreLocalLicense, DebugEnable, NotifyInterval, InvokeStyle, HelpFileName, ContentMode, Extras,
		LiveFeed, Disable, ContactQuest, ClientLevel, MTM, NLSOS, NLSOSNLang, NLSOSLang, QOS, QOSLang,
		SelectionServer, Domains,
		LoggerFileName, LoggerLevel,
		SchedulerInstalled, SchedulerPath, SchedulerAbility, SchedulerLock, SchedulerSearchMode,
		SchedulerNotifyOptions, SchedulerFrecuency, SchedulerRunOn, SchedulerRunAt,
		HTTPSHelloBlockSize, HTTPSHelloRetryLimit, HTTPSHelloRetryWaitTime, HTTPSHelloServerName, HTTPSHelloDomains,
		HTTPSPackageBlockSize, HTTPSPackageRetryLimit, HTTPSPackageRetryWaitTime, HTTPSPackageServerName, HTTPSPackageDomains,
		AryStrLocalRepositories, LocalRepositoryBlockSize, UNCMaxAttempts, CSMaxAttempts, User, Password
	}
}
