/*
 * Each test runs against its own install folder from Machine.Install, which Dispose deletes, and
 * loads EnvironmentManager through Machine.Load. Registry values are read and written with
 * Machine.Get and Machine.Set, by UCSettings section and value name. Standard error is swapped for
 * a StringWriter while a test runs, so the lines that Tvt.Util.Log's Logger writes there can be
 * matched. The tests pin down the .reg imports at load time, the keeping of the user's scheduler
 * choices, recovery from a failed load, and settings saved by closeEM.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Common;
using Microsoft.Win32;
using Rendavan.Environment;
using Xunit;

public class EnvironmentManagerTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets a fresh folder;
	/// ProductFactsComeFromTheProductKey checks that it becomes InstallDirectory.
	/// </summary>
	readonly string dir = Machine.Install();
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stderr = Console.Error;

	public EnvironmentManagerTests()
	{
		// Swapped in the constructor and restored in Dispose, so a failing test still gives
		// standard error back.
		Console.SetError(log);
	}

	public void Dispose()
	{
		Console.SetError(stderr);
		Directory.Delete(dir, true);
	}

	[Fact]
	public void MainPrintsTheProductFactsAndSavesTheSettings()
	{
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		// Main prints to standard output; the finally restores the console even when Main throws.
		Console.SetOut(output);
		try
		{
			EnvironmentManager.Main(new string[0]);
		}
		finally
		{
			Console.SetOut(stdout);
		}

		// Splitting on '\n' and trimming '\r' lets the exact-line checks pass with either line
		// ending.
		string[] lines = output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		Assert.Contains("Valid Time Span: 30", lines);
		Assert.Contains("InstallDirectory = " + dir, lines);
		Assert.Contains("BuildDate = 2026-08-01", lines);
		Assert.Contains("BuildLevel = 0001", lines);
		Assert.Contains("ProductName = System Update", lines);
		// This is the Logger's line format: time stamp, level, then message. (?m) and the optional
		// \r let it match any line of the log.
		Assert.Matches(@"(?m)^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d INFO: Starting Environment Manager\.\.\.\r?$", log.ToString());
		// The registry holds the password in an encoded form, while a loaded EnvironmentManager
		// gives it back as plain text.
		Assert.Equal("PHTpy6F1b7MtYe==", Machine.Get("LocalRepository", "Password"));
		Assert.Equal("<password>", Machine.Load().Password);
		Assert.Equal("sample.user", EnvironmentManager.Instance.User);
	}

	[Fact]
	public void LoadImportsStartRegButKeepsTheUsersChoices()
	{
		// RunOn is in Settings' USER_SETTINGS and Lock is not, so the load should keep the user's
		// 3 over start.reg's 5 while Lock takes start.reg's LOCK.
		Machine.Set("Scheduler", "RunOn", "3");
		Machine.Set("General", "RecoveryFlag", "TRUE");
		File.WriteAllText(dir + "start.reg", "Windows Registry Editor Version 5.00\r\n\r\n"
			+ "[HKEY_LOCAL_MACHINE\\SOFTWARE\\Evritra\\System Update\\Preferences\\UCSettings\\Scheduler]\r\n\"RunOn\"=\"5\"\r\n\"Lock\"=\"LOCK\"\r\n");
		// Written with bare \n line endings, unlike start.reg; its value must still reach the
		// registry.
		File.WriteAllText(Settings.RegFile, "[HKEY_LOCAL_MACHINE\\SOFTWARE\\Evritra\\System Update\\Preferences\\UCSettings\\General]\n\"NotifyInterval\"=\"60\"\n");
		File.WriteAllText(dir + "logs/ApplicabilityRulesTrace.txt", "old trace");

		EnvironmentManager em = Machine.Load();

		Assert.Equal("3", em.SchedulerRunOn);
		Assert.Equal("LOCK", em.SchedulerLock);
		// Both imported files and the old trace file are expected to be gone, and RecoveryFlag,
		// TRUE before, is reset both in the object and in the registry.
		Assert.False(File.Exists(dir + "start.reg"));
		Assert.Equal("60", Machine.Get("General", "NotifyInterval"));
		Assert.False(File.Exists(Settings.RegFile));
		Assert.False(File.Exists(dir + "logs/ApplicabilityRulesTrace.txt"));
		Assert.Equal("FALSE", em.RecoveryFlag);
		Assert.Equal("FALSE", Machine.Get("General", "RecoveryFlag"));
	}

	/// <summary>
	/// In the first case the one repository counts despite its spaces, and the Task written below
	/// is expected to be emptied. In the second, two items split on ';' leave Task alone and show
	/// the scheduler.
	/// </summary>
	[Theory]
	[InlineData(" SupportCenter ", "HIDE", "NO", "")]
	[InlineData("supportcenter;c:\\updates", "SHOW", "YES", "weekly")]
	public void OneSupportCenterRepositoryHidesTheScheduler(string repositories, string schedulerLock, string ability, string task)
	{
		Machine.Set("LocalRepository", "AryStrLocalRepositories", repositories);
		Machine.Set("Scheduler", "Lock", "HIDE");
		// Puts a Task value in the scheduler's entry for this application, so the test can see
		// whether the load clears it.
		new Tvt.Commonscheduler.SchedulerParser("System Update").RegistryWrite("Task", "weekly");

		EnvironmentManager em = Machine.Load();

		Assert.Equal(schedulerLock, em.SchedulerLock);
		Assert.Equal(ability, em.SchedulerAbility);
		using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Evritra\Scheduler\System Update"))
			Assert.Equal(task, key.GetValue("Task"));
	}

	[Fact]
	public void TheSchedulerCheckFindsTheSchedulerAndItsProxyProcess()
	{
		EnvironmentManager em = Machine.Load();
		// Without InstallPath the scheduler is not installed and locked as DISABLE; InstallPath
		// alone still gives DISABLE, and only a running scheduler_proxy process gives SHOW.
		Assert.Equal("FALSE", em.Installed);
		Assert.Null(em.Path);
		Assert.Equal("DISABLE", em.SchedulerLock);

		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Evritra\Scheduler"))
			key.SetValue("InstallPath", "/opt/scheduler");
		em = Machine.Load();
		Assert.Equal("TRUE", em.Installed);
		Assert.Equal("/opt/scheduler", em.Path);
		Assert.Equal("DISABLE", em.SchedulerLock);

		using (Process proxy = Process.Start(Path.Combine(Machine.Root, "stubs/bin/scheduler_proxy")))
		{
			try
			{
				// Process.Start can return before the process is listed by name, which is how the
				// check finds it, so this polls up to 100 times 100 ms, ten seconds in all.
				for (int i = 0; i < 100 && Process.GetProcessesByName("scheduler_proxy").Length == 0; i++)
					System.Threading.Thread.Sleep(100);
				Assert.Equal("SHOW", Machine.Load().SchedulerLock);
			}
			finally
			{
				// Killed in finally so the proxy does not outlive a failing assertion and look
				// running to later checks.
				proxy.Kill();
			}
		}
	}

	[Fact]
	public void AFailedLoadRecoversWithTheDefaultsThenShutsDown()
	{
		// With the settings gone the first load fails, sets RecoveryFlag TRUE, logs at SEVERE and
		// throws EnvManRebootException.
		Machine.DeleteSettings();
		Assert.Throws<EnvManRebootException>(() => Machine.Load());
		Assert.Equal("TRUE", Machine.Get("General", "RecoveryFlag"));
		Assert.Matches(@"SEVERE: ", log.ToString());
		// default.reg was imported with a random day and time of day.
		Assert.InRange(int.Parse(Machine.Get("Scheduler", "RunOn")), 2, 27);
		Assert.Matches(@"^([1-9]|1\d|2[0-2]):\d\d$", Machine.Get("Scheduler", "RunAt"));

		// The load after the recovery succeeds on the imported defaults and sets RecoveryFlag back
		// to FALSE.
		Assert.Equal("30", Machine.Load().Valid_TimeSpan);
		Assert.Equal("FALSE", Machine.Get("General", "RecoveryFlag"));

		Machine.DeleteSettings();
		Machine.Set("General", "RecoveryFlag", "TRUE");
		// A failure while RecoveryFlag is already TRUE throws EnvManShutDownException instead, and
		// clears the flag.
		Assert.Throws<EnvManShutDownException>(() => Machine.Load());
		Assert.Equal("FALSE", Machine.Get("General", "RecoveryFlag"));

		// A load that fails before the table is made, on a RunOn that is no string while start.reg is
		// imported, recovers and then shuts down the same way.
		File.WriteAllText(dir + "start.reg", "");
		// RegistrySetting.GetSettings casts each value it reads to string, so this RunOn throws as
		// soon as the user's choices are read.
		Machine.Set("Scheduler", "RunOn", 3);
		Assert.Throws<EnvManRebootException>(() => Machine.Load());
		Assert.Equal("TRUE", Machine.Get("General", "RecoveryFlag"));
		// Set again because the recovery imports defaults that rewrite RunOn as a string, as the
		// range check above shows.
		Machine.Set("Scheduler", "RunOn", 3);
		Assert.Throws<EnvManShutDownException>(() => Machine.Load());
		Assert.Equal("FALSE", Machine.Get("General", "RecoveryFlag"));
	}

	[Fact]
	public void ProductFactsComeFromTheProductKey()
	{
		EnvironmentManager em = Machine.Load();

		Assert.Equal(dir, EnvironmentManager.InstallDirectory);
		Assert.Equal("4.0.0", EnvironmentManager.Version);
		Assert.Equal("2026-08-01", EnvironmentManager.BuildDate);
		Assert.Equal("0001", EnvironmentManager.BuildLevel);
		Assert.Equal("System Update", EnvironmentManager.ProductName);
		Assert.Equal("EN", em.DefaultLanguage);
		Assert.Equal("UNCServer", EnvironmentManager.UncServerProcess);
		// The getter does not see the new level until closeEM stores it.
		em.HelloClientLevel = "2";
		Assert.Equal("1", em.HelloClientLevel);
		em.closeEM();
		Assert.Equal("2", em.HelloClientLevel);
	}

	[Fact]
	public void LaunchStateIsKeptInTheProductKey()
	{
		EnvironmentManager em = Machine.Load();

		// Null reads back as an empty string; a counter never stored reads as 0.
		em.LastLaunchedArgs = null;
		Assert.Equal("", em.LastLaunchedArgs);
		em.LastCheckForUpdatesDateTime = "02/06/2005 07:27:04 PM";
		Assert.Equal("02/06/2005 07:27:04 PM", em.LastCheckForUpdatesDateTime);
		Assert.Equal(0, em.NumberOfCriticalPending);
		em.NumberOfCriticalPending = 3;
		em.LastNumberOfUpdatesInstalled = 12;
		Assert.Equal(3, em.NumberOfCriticalPending);
		Assert.Equal(12, em.LastNumberOfUpdatesInstalled);
		// The counters are stored as string values in the product key, not as DWords.
		using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Evritra\System Update"))
			Assert.Equal(RegistryValueKind.String, key.GetValueKind("NumberOfCriticalPending"));
	}

	/// <summary>
	/// Only exactly "/q" drops the header; a blank, other switches, or "/q" followed by more words
	/// all keep it.
	/// </summary>
	[Theory]
	[InlineData(" ", "RENDAVANWeb/1")]
	[InlineData("/TVT /x", "RENDAVANWeb/1")]
	[InlineData("/q Scheduler", "RENDAVANWeb/1")]
	[InlineData("/cm /q", "RENDAVANWeb/1")]
	[InlineData("/q", "")]
	public void TheHttpHeaderFollowsTheLastLaunchedArgs(string args, string header)
	{
		EnvironmentManager em = Machine.Load();
		em.LastLaunchedArgs = args;
		Assert.Equal(header, em.HTTPCustomHeader);
	}

	[Theory]
	[InlineData(null, null, true)]
	[InlineData(0, null, true)]
	[InlineData(0, 0, true)]
	[InlineData(1, 0, false)]
	[InlineData(0, 1, false)]
	public void TheRegistrationBillboardShowsUntilRegisteredOrDeclined(int? regStatus, int? neverRegister, bool shown)
	{
		// A missing value counts like 0: the billboard shows unless RegStatus or NeverRegister is
		// 1.
		if (regStatus != null)
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Evritra\Registration"))
				key.SetValue("RegStatus", regStatus, RegistryValueKind.DWord);
		if (neverRegister != null)
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Evritra\Registration\RENDAVAN"))
				key.SetValue("NeverRegister", neverRegister, RegistryValueKind.DWord);

		Assert.Equal(shown, Machine.Load().RegistrationBillboard);
	}

	[Theory]
	[InlineData("THINK", "THINK", "THINK")]
	[InlineData("EVRITRA", "EVRITRA", "EVRITRA")]
	[InlineData("", "UNDEFINED", "THINK")]
	public void TheVendorComesFromTheBiosCheckAndIsCached(string bios, string vendor, string skin)
	{
		EnvironmentManager em = Machine.Load();
		try
		{
			// The first read takes the vendor from BIOS_VENDOR; an empty variable gives UNDEFINED,
			// and Skin then falls back to THINK.
			System.Environment.SetEnvironmentVariable("BIOS_VENDOR", bios);
			Assert.Equal(vendor, em.Vendor);
			// A value other than bios, so only a cached vendor keeps the same answer.
			System.Environment.SetEnvironmentVariable("BIOS_VENDOR", "EVRITRA".Equals(bios) ? "THINK" : "EVRITRA");
			Assert.Equal(vendor, em.Vendor);
			Assert.Equal(skin, em.Skin);
		}
		finally
		{
			// Cleared in finally because the variable belongs to the whole test process.
			System.Environment.SetEnvironmentVariable("BIOS_VENDOR", null);
		}
	}

	[Fact]
	public void TableSettingsAreSavedByCloseEMAndLoadedAgain()
	{
		EnvironmentManager em = Machine.Load();
		em.Password = "ab";
		em.HTTPSHelloServerName = "https://hello.local";
		em.IgnoreRMLicCRCSize = true;
		em.AryStrLocalRepositories = new string[] { "c:\\updates", "\\\\server\\updates" };
		// A null Path is expected to load back as null after the save.
		em.Path = null;
		em.closeEM();

		Assert.Equal("YWI=", Machine.Get("LocalRepository", "Password"));
		em = Machine.Load();
		Assert.Equal("ab", em.Password);
		// The server name loads back with a trailing slash. The array goes through the one
		// ';'-joined string that RegistrySetting writes for list settings.
		Assert.Equal("https://hello.local/", em.HTTPSHelloServerName);
		Assert.True(em.IgnoreRMLicCRCSize);
		Assert.Equal(new string[] { "c:\\updates", "\\\\server\\updates" }, em.AryStrLocalRepositories);
		Assert.Null(em.Path);

		// A stored password that cannot be decoded loads as an empty string instead of failing the
		// load.
		Machine.Set("LocalRepository", "Password", "not base64!");
		Assert.Equal("", Machine.Load().Password);
	}

	[Fact]
	public void TheNetworkShareFolderIsTheFirstRepositoryOnAShareOrAMappedDrive()
	{
		EnvironmentManager em = Machine.Load();
		try
		{
			// A RemotePath under HKCU\Network\Q marks drive Q as mapped to a share.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Network\Q"))
				key.SetValue("RemotePath", "\\\\server\\q");
			em.AryStrLocalRepositories = new string[] { "c:\\updates", "Q:\\updates", "\\\\server\\updates" };
			Assert.Equal("Q:\\updates", em.NetworkShareFolder);
			em.AryStrLocalRepositories = new string[] { "c:\\updates", "u" };
			// With neither a UNC path nor a mapped drive in the list, there is no folder.
			Assert.Null(em.NetworkShareFolder);
		}
		finally
		{
			// HKCU lies outside the folder that Dispose deletes, so the mapping is removed here.
			Registry.CurrentUser.DeleteSubKeyTree(@"Network\Q", false);
		}
	}

	[Fact]
	public void RegFileEditorRewritesTheMatchingEntriesOfOneSection()
	{
		string reg = dir + "edit.reg";
		// Both sections hold a RunOn, so the edit has to stay inside section A.
		File.WriteAllText(reg, "[A]\n\"RunOn\"=\"1\"\n\"RunAt\"=\"0:00\"\n\"Other\"=\"x\"\n\n[B]\n\"RunOn\"=\"1\"\n");

		// Every entry of section A whose name starts with Run gets the value 9: RunOn and RunAt
		// change, while Other and section B's RunOn do not.
		Machine.Load().RegFileEditor(reg, "A", "Run", "9");

		// Blank lines are left out so the check does not depend on how the editor writes them.
		Assert.Equal(new string[] { "[A]", "\"RunOn\"=\"9\"", "\"RunAt\"=\"9\"", "\"Other\"=\"x\"", "[B]", "\"RunOn\"=\"1\"" },
			File.ReadAllLines(reg).Where(l => l != ""));
	}
}
