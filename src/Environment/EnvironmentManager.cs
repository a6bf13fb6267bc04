/*
 * Loads, holds and persists the application's configuration as a process-wide singleton, and
 * imports registry files through regedit when it starts and closes. The constructor may first
 * import and delete a pending start.reg file, then fills a private Hashtable from the registry,
 * adjusts scheduler and recovery settings, and imports the settings reg file. Most instance
 * properties read and write only that table, so changes reach the registry only when closeEM hands
 * the table back. Static and some instance getters read the product registry key directly on each
 * call instead. If startup fails, a registry RecoveryFlag decides between importing default.reg
 * and asking for a reboot, or asking for a shutdown when defaults were already applied on the
 * previous start.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

using Common;

using Rendavan.Util.Log;
using Rendavan.Util;

namespace Rendavan.Environment
{ 
    /// <summary>
	/// The Environment Manager allows you to obtain environment information such as: 
	/// location of the Environment Manager, Install Directory etc., as well as setting the 
	/// environment information you need in your program.
	/// </summary>
    public class EnvironmentManager
    {

        /// <summary>
        /// Set only by the Instance getter; stays null while the constructor throws.
        /// </summary>
        private static EnvironmentManager instance = null;
        private static RendavanLogger logger = RendavanLogger.Instance;

        /// <summary>
        /// Set to true by the constructor once the settings table has been loaded from the
        /// registry.
        /// </summary>
        private static bool regSwitch = false;
        private static bool packageFromUser = false;

        /// <summary>
        /// Any exception inside the try block, including one from a property that casts or compares
        /// a missing table entry, goes to the recovery path below, and both paths there end by
        /// throwing, so a failed construction never leaves an instance behind.
        /// </summary>
        private EnvironmentManager()
        {
            try
            {

                // MatchingTable initialisation
                MatchingTable.Table();

                logger.Logger.Log(Tvt.Util.Log.Level.INFO, "Starting Environment Manager...");

                // InstallDirectory is joined without a separator, so the stored directory must
                // already end in one for this to name a file inside it.
                string regFile = EnvironmentManager.InstallDirectory + "start.reg";

                if (File.Exists(regFile))
                {
                    // This call to BackupUserSettings makes us to backup only these settings we are interested in.
                    Settings.BackupUserSettings();

                    // Passing true removes start.reg after import, so the file takes effect only
                    // once.
                    regFilesProcessor(regFile, true);
                    Settings.RestoreUserSettings();
                }

                // The table is created only after the reg files are imported, so GetSettings sees
                // the merged registry state. Every instance setting property reads and writes this
                // table, so before this line they see only the empty table that the field starts with.
                _settings = new Hashtable();
                
                // Fills the fresh table from the registry; every table-backed property below
                // depends on this load.
                RegistrySetting.GetSettings(_settings);

                RegSwitch = true;

                // Read and verify information of Scheduler
                if (this.SchedulerLock.Equals("SHOW")) SchedulerIsInstalled();

                // Matches only when there is exactly one repository and it equals SUPPORTCENTER
                // after trimming and lowercasing, so " SupportCenter " matches but a list of two
                // entries does not; in that case the scheduler is hidden and disabled, otherwise a
                // lock left at HIDE is turned back to SHOW.
                if (this.AryStrLocalRepositories.Length == 1 && this.AryStrLocalRepositories[0].Trim().ToLower() == SUPPORTCENTER)
                {
                    this.SchedulerLock = "HIDE";
                    this.SchedulerAbility = "NO";
                    // once the query task is scheduled to accomplish in supportcentermode application,
                    // here delete this setting, make system do scheduled task forever as setting before.
                    // this defect: (263) SUS 4.7.5 started in SupportCenter mode after it did a scheduled task
                    try
                    {
                        Tvt.Commonscheduler.SchedulerParser schp = new Tvt.Commonscheduler.SchedulerParser("System Update");
                        schp.RegistryWrite("Task", "");
                    }
                    catch (Exception)
                    {
                        // A failure to clear the task is only logged, so startup carries on in
                        // this mode.
                        logger.Logger.Log(Tvt.Util.Log.Level.INFO, "Fail to clean Task setting for scheduled query to SUPPORTCENTER.");
                    }
                }
                else if (this.SchedulerLock == "HIDE") this.SchedulerLock = "SHOW";

                this.RecoveryFlag = FALSE; // regulary initial to false or disable to prevent some exception

                // Writing FALSE to the registry marks this start as successful, so a later failed
                // start gets a fresh attempt with defaults instead of the shutdown path.
                Settings.setRegistryValueSZ(root, "SOFTWARE\\Evritra\\System Update\\Preferences\\UCSettings\\General", "RecoveryFlag", FALSE);
                // Imports and then deletes Settings.RegFile, the same step closeEM performs.
                regFilesProcessor(Settings.RegFile, true);
            }
            catch (Exception e)
            {
                // Starts at FALSE so that a missing or unreadable registry value is treated as no
                // previous recovery.
                String recoveryFlag = FALSE;

                try
                {
                    recoveryFlag = Settings.getRegistryValueSZ("HKEY_LOCAL_MACHINE", "SOFTWARE\\Evritra\\System Update\\Preferences\\UCSettings\\General", "RecoveryFlag");
                }
                catch (Exception es)
                {
                    logger.Severe("Recovery Flag doesn not exist!!!\n" + es.Message);
                }

                // TRUE means the previous start already imported default.reg and asked for a
                // reboot; failing again then ends in shutdown instead of another default import,
                // so the two outcomes alternate rather than loop.
                if (recoveryFlag.Equals(TRUE))
                {

                    logger.Logger.Log(Tvt.Util.Log.Level.SEVERE, e.Message);

                    //Reset to default, because default settings has been applied.
                    Settings.setRegistryValueSZ(root, "SOFTWARE\\Evritra\\System Update\\Preferences\\UCSettings\\General", "RecoveryFlag", FALSE);
                    this.RecoveryFlag = FALSE;
                    // The flag is cleared first so that the start after this shutdown is again
                    // allowed one default import.
                    throw new EnvManShutDownException("Error loading properties from Windows Registry.");
                }

                logger.Logger.Log(Tvt.Util.Log.Level.SEVERE, e.Message);

                // Import Default settings    
                this.path = InstallDirectory + "default\\default.reg";

                //need to pass the default eta value to the registry

                UpdateDefaultReg(this.path);

                // Passing false keeps default.reg on disk so the same defaults can be imported on
                // a later failure.
                regFilesProcessor(this.path, false);

                this.RecoveryFlag = TRUE;
                // The registry copy of the flag is what the next start reads in the catch block
                // above, since this instance is never returned.
                Settings.setRegistryValueSZ(root, "SOFTWARE\\Evritra\\System Update\\Preferences\\UCSettings\\General", "RecoveryFlag", TRUE);

                // Because the constructor throws, instance stays null and the next Instance access
                // runs the whole constructor again.
                throw new EnvManRebootException("Error loading properties from Windows Registry.");
            }

            //Deletes the old path trace files for appltest
            if (File.Exists(InstallDirectory + "\\logs\\ApplicabilityRulesTrace.txt"))
            {
                // Reached only when the try block completed, since both catch paths throw.
                FileInfo traceFile = new FileInfo(InstallDirectory + "\\logs\\ApplicabilityRulesTrace.txt");
                traceFile.Delete();
                logger.Info("File " + InstallDirectory + "\\logs\\ApplicabilityRulesTrace.txt has been deleted.");
            }

            // Sets the table value again just before the instance is handed out, so the flag
            // written back by closeEM is FALSE after a normal start.
            RecoveryFlag = FALSE;

        }

        /// <summary>
		/// Gets the global environment manager instance.  If no instance is
		/// present, a new instance will be created and returned
		/// </summary>
		/// <value>A reference to the Environment Manager</value>
		public static EnvironmentManager Instance
        {
            // Lazily creates the singleton on first access; later calls return the same object
            // until the process ends.
            get
            {
                logger.Finest("Getting an Environment Manager instace.");
                if (instance == null)
                {
                    instance = new EnvironmentManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Scratch path shared by the constructor's recovery path, which stores the default.reg
        /// location, and the Vendor getter, which stores the BIOS check executable location.
        /// </summary>
        private string path = null;

        #region Memidoc Generation PM property values

        /// <summary>
        /// Gets the install directory of the application
        /// </summary>
        /// <value>
        /// A string value presents the install directory
        /// </value>  
        public static String InstallDirectory
        {
            get
            {
                // Each call reopens the product key under HKLM; a missing value gives null, while
                // a missing key makes OpenSubKey return null and the GetValue call throw. Version,
                // ProductName, BuildLevel, BuildDate and DefaultLanguage read their values the
                // same way.
                return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                 GetValue(VALUE_DIRECTORY);
            }
        }

        public static String UncServerProcess
        {
            get
            {
                // Returns the constant's text itself, not anything read from the registry.
                return UNCSERVER;
            }
        }

        /// <summary>
        /// Gets or sets the Hello client level
        /// </summary>
        /// <value> 
        /// A string value presents the Client level 
        /// </value>
        public String HelloClientLevel
        {

            get
            {

                // The getter reads the registry value, but the setter writes only to the table. A
                // value that is set is not seen by a get until closeEM writes the table back.
                return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                GetValue(VALUE_CLIENTLEVEL);
            }

            set
            {
                _settings[EnviromentSettingName.HelloClientLevel] = value;
            }
        }

        /// <summary>
        /// Gets the version number of the application 
        /// </summary>
        /// <value> 
        /// A string value presents the version number of the application 
        /// </value>
        public static string Version
        {
            get
            {
                return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                GetValue(VALUE_VERSION);
            }
        }

        /// <summary>
        /// Gets the internal name of the product
        /// </summary>
        /// <value> 
        /// A string value presents the internal name of product 
        /// </value>
        public static string ProductName
        {
            get
            {
                return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                GetValue(VALUE_PRODUCT_NAME);
            }
        }

        /// <summary>
        /// Gets the build level of the application
        /// </summary>
        /// <value> 
        /// A string value presents the build level of the application
        /// </value>
        public static string BuildLevel
        {
            get
            {
                return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                GetValue(VALUE_BUILD_LEVEL);
            }
        }

        /// <summary>
        /// Gets the build date of the application
        /// </summary>
        /// <value> 
        /// A string value presents the build date of the application
        /// </value>
        public static string BuildDate
        {
            get
            {
                return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                               GetValue(VALUE_BUILD_DATE);
            }
        }

        public static bool PackageFromUser
        {
            get { return packageFromUser; }
            set { packageFromUser = value; }
        }

        /// <summary>
        /// Gets the default language of the application
        /// </summary>
        /// <value> 
        /// A string value presents the default language of the application
        /// </value>

        public string DefaultLanguage
        {
            get
            {
                return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                GetValue(VALUE_DEFAULT_LANGUAGE);
            }
        }

        /// <summary>
        /// Gets the local override language of the application
        /// </summary>
        /// <value> 
        /// A string value presents the local override language of the application
        /// </value>
        public string LanguageOverride
        {

            get
            {
                // Has no setter, so only the registry load in the constructor fills this entry.
                return (string)_settings[EnviromentSettingName.LanguageOverride];
            }

        }

        /// <summary>
        /// Gets or sets the local LastLaunchedArgs language of the application
        /// </summary>
        /// <value> 
        /// A string value presents the LastLaunchedArgs language of the application
        /// </value>
        public String LastLaunchedArgs
        {

            get
            {

                return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                GetValue(VALUE_LASTLAUNCHEDARGS);
            }

            set
            {

                // Opens the key writable; a null value is stored as an empty string so the value
                // always exists after a set.
                Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY, true).
                                SetValue(VALUE_LASTLAUNCHEDARGS, value ?? string.Empty, RegistryValueKind.String);

            }

        }

        /// <summary>
        /// Gets or sets the local LastCheckForUpdatesDateTime language of the application
        /// </summary>
        /// <value> 
        /// A string value presents the LastCheckForUpdatesDateTime language of the application
        /// In UTC format "02/06/2005 07:27:04 PM"
        /// </value>
        public String LastCheckForUpdatesDateTime
        {

            get
            {

                return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                GetValue(VALUE_LASTCHECKFORUPDATESDATETIME);
            }

            set
            {
                // The string is stored as given; no date format is checked or applied here.
                Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY, true).
                                SetValue(VALUE_LASTCHECKFORUPDATESDATETIME, value ?? string.Empty, RegistryValueKind.String);

            }

        }

        /// <summary>
        /// Gets or sets the local NumberOfCriticalPending language of the application
        /// </summary>
        /// <value> 
        /// A int value presents the NumberOfCriticalPending language of the application
        /// </value>
        public int NumberOfCriticalPending
        {

            get
            {
                // Reads the count as a registry string and converts it; a missing or empty value
                // counts as 0, while non-numeric text makes Convert.ToInt32 throw FormatException.
                string cant = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                GetValue(VALUE_NUMBEROFCRITICALPENDING);

                int cant_total = 0;

                if (cant != null && cant.Length > 0)
                    cant_total = Convert.ToInt32(cant);

                return cant_total;
            }

            set
            {
                // Writes through RegistryUtil with a command string into the same product key the
                // getter reads, as a string value; setting 3 sends "/value 3 /type sz", which the
                // getter reads back as 3.
                RegistryUtil.ExecuteRegistryOperation("/add /path HKEY_LOCAL_MACHINE\\SOFTWARE\\Evritra\\System Update /key NumberOfCriticalPending /value " + value.ToString() + " /type sz");

            }

        }

        /// <summary>
        /// Gets or sets the local LastNumberOfUpdatesInstalled language of the application
        /// </summary>
        /// <value> 
        /// A int value presents the LastNumberOfUpdatesInstalled language of the application
        /// </value>
        public int LastNumberOfUpdatesInstalled
        {

            get
            {
                // Same string-to-int reading as NumberOfCriticalPending: null or empty gives 0,
                // other text must parse as an integer.
                string cant = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).
                                GetValue(VALUE_LASTNUMBEROFUPDATESINSTALLED);

                int cant_total = 0;

                if (cant != null && cant.Length > 0)
                    cant_total = Convert.ToInt32(cant);

                return cant_total;
            }

            set
            {
                RegistryUtil.ExecuteRegistryOperation("/add /path HKEY_LOCAL_MACHINE\\SOFTWARE\\Evritra\\System Update /key LastNumberOfUpdatesInstalled /value " + value.ToString() + " /type sz");

            }

        }

        /// <summary>
        /// Gets the machine brand id of this pc
        /// </summary>
        /// <value> 
        /// A string value presents the machineid of this pc 
        /// </value>
        public String Vendor
        {

            get
            {
                // The result of the BIOS check is cached in the product key, so normally the
                // external program runs only once per machine.
                object v = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY).GetValue(VALUE_VENDOR);

                // Only "THINK", "EVRITRA" or "UNDEFINED" is taken as cached. Any other value, or
                // none, runs the BIOS check again and overwrites it. Since "UNDEFINED" is cached,
                // a failed check is not repeated.
                if (v == null || ((string)v != "THINK" && (string)v != "EVRITRA" && (string)v != "UNDEFINED"))
                {
                    string vendor = "";

                    //call to tvtbioscheck:
                    path = InstallDirectory + "TvtBiosCheck.exe";
                    // Starts the check program and blocks until it exits, so an uncached Vendor
                    // read, and any Skin read, waits for that process.
                    Process process = new Process();
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                    process.StartInfo.FileName = path;
                    process.Start();
                    process.WaitForExit();
                    int exitStatus = process.ExitCode;
                    process.Close();

                    // Exit code 0 maps to THINK, 1 to EVRITRA, and any other code to UNDEFINED.
                    switch (exitStatus)
                    {
                        case 0:
                            logger.Info("SystemVendor set to THINK");
                            vendor = "THINK";
                            break;
                        case 1:
                            logger.Info("SystemVendor set to EVRITRA");
                            vendor = "EVRITRA";
                            break;
                        default:
                            logger.Severe("Error " + exitStatus + " trying to get SystemVendor, SystemVendor set to UNDEFINED.");
                            vendor = "UNDEFINED";
                            break;
                    }

                    // Storing the mapped value makes the next read take the cached branch above.
                    Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PRODUCT_KEY, true).SetValue(VALUE_VENDOR, vendor);
                    return vendor;

                }
                else
                    return (string)v;
            }

        }

        public String HTTPCustomHeader
         {
             get
             {
                // Lowercased with the invariant culture so the mode prefixes below, which are all
                // lowercase, match regardless of how the arguments were typed; a null value is
                // treated as empty.
                string cmd = (LastLaunchedArgs ?? string.Empty).ToLower(CultureInfo.InvariantCulture);
                if (cmd == null || cmd.Trim().Equals(string.Empty))
                {
                    return HTTP_MANUAL;
                }
                else if (cmd.StartsWith(TVT_MODE))
                {
                    return HTTP_ACTIVE_UPDATE;
                }
                else if (cmd.EndsWith(SCHEDULER_MODE))
                {
                    return HTTP_SCHEDULER;
                }
                else if (cmd.StartsWith(COMMAND_LINE_MODE))
                {
                    return HTTP_COMMAND_LINE;
                }
                else
                {
                    // Unrecognised arguments, such as "/foo", give an empty header; all four named
                    // headers currently hold the same text, so only this case differs.
                    return "";
                }
             }
         }

        public static bool RegSwitch
        {
            get { return regSwitch; }
            set { regSwitch = value; }
        }

        #endregion

        /// <summary>
        /// Plain instance flag, not stored in the settings table, so closeEM does not persist it.
        /// </summary>
        private bool repositorySwitch = false;
        public bool RepositorySwitch
        {
            get { return this.repositorySwitch; }
            set { this.repositorySwitch = value; }
        }


        public bool RegistrationBillboard
        {
            get
            {
                try
                {
                    // Returns true unless RegStatus differs from 1 and NeverRegister equals 0 are
                    // both false. Missing values default to -1, so a missing RegStatus counts as
                    // not registered, while a missing NeverRegister makes the result false. A
                    // missing key, or a value that is not a DWORD and fails the int cast, makes
                    // the result true.
                    RegistryKey rkReg = Registry.LocalMachine.OpenSubKey(REGSTATUS_KEY);
                    RegistryKey rkNotReg =  Registry.LocalMachine.OpenSubKey(NEVERREG_KEY);

                    if (rkReg != null && rkNotReg != null)
                    {
                        return (((int)rkReg.GetValue(REGSTATUS_VALUE, -1) != 1 &&
                        (int)rkNotReg.GetValue(NEVERREG_VALUE, -1) == 0));
                    }
                    else
                    {
                        return true;
                    }
                }
                catch
                {
                    return true;
                }                
             }
         }

        public string LiveFeed
        {
            // Table-backed pattern used by most properties below: a getter returns null for an
            // entry the registry load did not add, and a set value stays in memory until closeEM
            // writes the table back.
            get { return (string)_settings[EnviromentSettingName.LiveFeed]; }
            set { _settings[EnviromentSettingName.LiveFeed] = value; }
        }

        public string LocalRepositoryBlockSize
        {
            get { return (string)_settings[EnviromentSettingName.LocalRepositoryBlockSize]; }
            set { _settings[EnviromentSettingName.LocalRepositoryBlockSize] = value; }
        }

        /// <summary>
        /// The constructor sets this entry to FALSE on a normal start and TRUE before the reboot
        /// exception, keeping it in step with the registry value it writes.
        /// </summary>
        public string RecoveryFlag
        {
            get { return (string)_settings[EnviromentSettingName.RecoveryFlag]; }
            set { _settings[EnviromentSettingName.RecoveryFlag] = value;  }
        }

        public string ClientLevel
        {
            get { return (string)_settings[EnviromentSettingName.ClientLevel]; }
            set { _settings[EnviromentSettingName.ClientLevel] = value; }
        }

        public string ContactQuest
        {
            get { return (string)_settings[EnviromentSettingName.ContactQuest]; }
            set { _settings[EnviromentSettingName.ContactQuest] = value;  }
        }

        public string Disable
        {
            get { return (string)_settings[EnviromentSettingName.Disable]; }
            set { _settings[EnviromentSettingName.Disable] = value; }
        }


        public string[] Domains
        {
            // Array-valued settings are stored in the table as string arrays and cast back without
            // copying, so changes to the returned array change the table entry.
            get { return (string[])_settings[EnviromentSettingName.Domains]; }
            set { _settings[EnviromentSettingName.Domains] = value;   }
        }

        public string SelectionServer
        {
            get { return (string)_settings[EnviromentSettingName.SelectionServer]; }
            set { _settings[EnviromentSettingName.SelectionServer] = value;    }
        }

        public string LoggerFileName
        {
            get { return (string)_settings[EnviromentSettingName.LoggerFileName]; }
            set { _settings[EnviromentSettingName.LoggerFileName] = value; }
        }

        public string LoggerLevel 
        {
            get { return (string)_settings[EnviromentSettingName.LoggerLevel]; }
            set { _settings[EnviromentSettingName.LoggerLevel] = value; }
        }

        public string Installed
        {
            // Backed by the SchedulerInstalled entry and written by SchedulerIsInstalled as TRUE
            // or FALSE.
            get { return (string)_settings[EnviromentSettingName.SchedulerInstalled]; }
            set { _settings[EnviromentSettingName.SchedulerInstalled] = value; }
        }

        public string Path
        {
            // Backed by the SchedulerPath entry; SchedulerIsInstalled fills it from the
            // scheduler's InstallPath.
            get { return (string)_settings[EnviromentSettingName.SchedulerPath]; }
            set { _settings[EnviromentSettingName.SchedulerPath] = value; }
        }

        public string HTTPSPackageBlockSize
        {
            get { return (string)_settings[EnviromentSettingName.HTTPSPackageBlockSize]; }
            set { _settings[EnviromentSettingName.HTTPSPackageBlockSize] = value; }
        }

        public string HTTPSPackageRetryLimit
        {
            get { return (string)_settings[EnviromentSettingName.HTTPSPackageRetryLimit]; }
            set { _settings[EnviromentSettingName.HTTPSPackageRetryLimit] = value; }
        }

        public string HTTPSPackageRetryWaitTime
        {
            get { return (string)_settings[EnviromentSettingName.HTTPSPackageRetryWaitTime]; }
            set { _settings[EnviromentSettingName.HTTPSPackageRetryWaitTime] = value; }
        }

        public string HTTPSPackageServerName
        {
            get { return (string)_settings[EnviromentSettingName.HTTPSPackageServerName]; }
            set { _settings[EnviromentSettingName.HTTPSPackageServerName] = value; }
        }

        public string[] HTTPSPackageDomains
        {
            get { return (string[])_settings[EnviromentSettingName.HTTPSPackageDomains]; }
            set { _settings[EnviromentSettingName.HTTPSPackageDomains] = value; }
        }

        public string HTTPSHelloBlockSize
        {
            get { return (string)_settings[EnviromentSettingName.HTTPSHelloBlockSize]; }
            set { _settings[EnviromentSettingName.HTTPSHelloBlockSize] = value; }
        }

        public string HTTPSHelloRetryLimit
        {
            get { return (string)_settings[EnviromentSettingName.HTTPSHelloRetryLimit]; }
            set { _settings[EnviromentSettingName.HTTPSHelloRetryLimit] = value; }
        }

        public string HTTPSHelloRetryWaitTime
        {
            get { return (string)_settings[EnviromentSettingName.HTTPSHelloRetryWaitTime]; }
            set { _settings[EnviromentSettingName.HTTPSHelloRetryWaitTime] = value; }
        }

        public string HTTPSHelloServerName
        {
            get
            {
                string hTTPSHelloServerName = (string)_settings[EnviromentSettingName.HTTPSHelloServerName];
                if (!hTTPSHelloServerName.EndsWith("/") && !hTTPSHelloServerName.EndsWith("\\"))
                    hTTPSHelloServerName = hTTPSHelloServerName + "/";
                return hTTPSHelloServerName;
            }
            set { _settings[EnviromentSettingName.HTTPSHelloServerName] = value; }
        }

        public string[] HTTPSHelloDomains
        {
            get { return (string[])_settings[EnviromentSettingName.HTTPSHelloDomains]; }
            set { _settings[EnviromentSettingName.HTTPSHelloDomains] = value; }
        }

        public string InvokeStyle
        {
            get { return (string)_settings[EnviromentSettingName.InvokeStyle]; }
            set { _settings[EnviromentSettingName.InvokeStyle] = value; }
        }

        public string Skin
        {
            get
            {
                // Reading Vendor may run the BIOS check; any value other than the two named
                // vendors, including UNDEFINED, falls back to the same skin as exit code 0.
                string v = Vendor;

                if (v != "THINK" && v != "EVRITRA")
                    return "THINK";
                else
                    return v;
            }
        }

        public string MTM
        {
            get { return (string)_settings[EnviromentSettingName.MTM]; }
            set { _settings[EnviromentSettingName.MTM] = value; }
        }

        public string NLSOS
        {
            get { return (string)_settings[EnviromentSettingName.NLSOS]; }
            set { _settings[EnviromentSettingName.NLSOS] = value; }
        }

        public string NLSOSNLang
        {
            get { return (string)_settings[EnviromentSettingName.NLSOSNLang]; }
            set { _settings[EnviromentSettingName.NLSOSNLang] = value; }
        }

        public string QOS
        {
            get { return (string)_settings[EnviromentSettingName.QOS]; }
            set { _settings[EnviromentSettingName.QOS] = value; }
        }

        public string NLSOSLang
        {
            get { return (string)_settings[EnviromentSettingName.NLSOSLang]; }
            set { _settings[EnviromentSettingName.NLSOSLang] = value; }
        }

        public string QOSLang
        {
            get { return (string)_settings[EnviromentSettingName.QOSLang]; }
            set { _settings[EnviromentSettingName.QOSLang] = value; }
        }

        public string HelpFileName
        {
            get { return (string)_settings[EnviromentSettingName.HelpFileName]; }
            set { _settings[EnviromentSettingName.HelpFileName] = value; }
        }
        
        public string Valid_TimeSpan
        {
            get { return (string)_settings[EnviromentSettingName.Valid_TimeSpan]; }
            set { _settings[EnviromentSettingName.Valid_TimeSpan] = value; }
        }

        public string ActiveLanguage
        {
            get { return (string)_settings[EnviromentSettingName.ActiveLanguage]; }
            set { _settings[EnviromentSettingName.ActiveLanguage] = value; }
        }

        public string AskBeforeClosing
        {
            get { return (string)_settings[EnviromentSettingName.AskBeforeClosing]; }
            set { _settings[EnviromentSettingName.AskBeforeClosing] = value; }
        }

        public string[] AryStrLocalRepositories
        {
            get { return (string[])_settings[EnviromentSettingName.AryStrLocalRepositories]; }
            set { _settings[EnviromentSettingName.AryStrLocalRepositories] = value; }
        }

        public string NetworkShareFolder
        {
            get
            {
                // Returns the first repository that IsNetworkShared accepts, in list order, or
                // null when none does; a missing repository list throws.
                string[] folders = AryStrLocalRepositories;
                foreach(string folder in folders)
                    if(IsNetworkShared(folder))
                        return folder;
                return null;
            }
            // The setter ignores its value; the result is always derived from
            // AryStrLocalRepositories.
            set
            {
            }
        }

        public string DisplayInformationScreen
        {
            get { return (string)_settings[EnviromentSettingName.DisplayInformationScreen]; }
            set { _settings[EnviromentSettingName.DisplayInformationScreen] = value;  }
        }

        public string DisplayLicenseNotice
        {
            get { return (string)_settings[EnviromentSettingName.DisplayLicenseNotice]; }
            set { _settings[EnviromentSettingName.DisplayLicenseNotice] = value;  }
        }

        public string DisplayLicenseNoticeSU
        {
            get { return (string)_settings[EnviromentSettingName.DisplayLicenseNoticeSU]; }
            set { _settings[EnviromentSettingName.DisplayLicenseNoticeSU] = value; }
        }

        public bool IgnoreRMLicCRCSize
        {
            get { 
                // True when the stored text is "YES", as the setter stores it. A missing entry
                // throws.
                return ((string)_settings[EnviromentSettingName.IgnoreRMLicCRCSize]).ToUpper().Equals("YES");
            }
            set
            {
                _settings[EnviromentSettingName.IgnoreRMLicCRCSize] = value?"YES":"NO";
            }
        }

        public string UNCMaxAttempts
        {
            get { return (string)_settings[EnviromentSettingName.UNCMaxAttempts]; }
            set { _settings[EnviromentSettingName.UNCMaxAttempts] = value;  }
        }

        public string DebugEnable
        {
            get { return (string)_settings[EnviromentSettingName.DebugEnable]; }
            set { _settings[EnviromentSettingName.DebugEnable] = value; }
        }

        public string NotifyInterval
        {
            get { return (string)_settings[EnviromentSettingName.NotifyInterval]; }
            set { _settings[EnviromentSettingName.NotifyInterval] = value;}
        }

        public string User
        {
            get { return (string)_settings[EnviromentSettingName.User]; }
            set { _settings[EnviromentSettingName.User] = value;}
        }

        /// <summary>
        /// Reverses encodePassword: Base64 text becomes bytes and each byte becomes the character
        /// with the same code, 0 to 255. Invalid Base64 text, or a null stored value, is logged and
        /// yields an empty string.
        /// </summary>
        private string decodePassword(string pw)
        {
            string retstr = "";
            try
            {
               byte[] b = Convert.FromBase64String(pw);

               char[] cc = new char[b.Length];

                for (int ii = 0; ii < b.Length; ii++)
                {
                   cc[ii] = Convert.ToChar(b[ii]);
                }
                retstr = new string(cc);
            }
            catch(Exception e)
            {
                logger.Severe("Password has been corrupted at registry!!!\n"+e.StackTrace);
                retstr = "";
            }

            return retstr;
        }

        /// <summary>
        /// Each character becomes one byte and the bytes are Base64-encoded; "ab" gives bytes 0x61
        /// 0x62 and the text "YWI=". This is an encoding, not encryption, and decodePassword
        /// reverses it exactly.
        /// </summary>
        private string encodePassword(string pw)
        {
            char[] oriCC = pw.ToCharArray();

            byte[] b = new byte[oriCC.Length];
            for (int i = 0; i < oriCC.Length; i++)
            {
                // Convert.ToByte throws OverflowException for any character above code 255, so
                // such a password cannot be set.
                b[i] = Convert.ToByte(oriCC[i]);
            }
            return Convert.ToBase64String(b);
        }

        /// <summary>
        /// The table holds only the encoded form; closeEM persists that form and the getter decodes
        /// it on each read.
        /// </summary>
        public string Password
        {
            get {
                return decodePassword((string)_settings[EnviromentSettingName.Password]); 
            }
            set { 
                _settings[EnviromentSettingName.Password] = encodePassword(value); 
            }
        }

        public string CSMaxAttempts
        {
            get { return (string)_settings[EnviromentSettingName.CSMaxAttempts]; }
            set { _settings[EnviromentSettingName.CSMaxAttempts] = value; }
        }

        public string SchedulerAbility
        {
            get { return (string)_settings[EnviromentSettingName.SchedulerAbility]; }
            set { _settings[EnviromentSettingName.SchedulerAbility] = value; }
        }

        public string SchedulerLock
        {
            get { return (string)_settings[EnviromentSettingName.SchedulerLock]; }
            set { _settings[EnviromentSettingName.SchedulerLock] = value; }
        }

        public string SchedulerSearchMode
        {
            get { return (string)_settings[EnviromentSettingName.SchedulerSearchMode]; }
            set { _settings[EnviromentSettingName.SchedulerSearchMode] = value; }
        }

        public string SchedulerNotifyOptions
        {
            get { return (string)_settings[EnviromentSettingName.SchedulerNotifyOptions]; }
            set { _settings[EnviromentSettingName.SchedulerNotifyOptions] = value; }
        }

        public string SchedulerFrecuency
        {
            get { return (string)_settings[EnviromentSettingName.SchedulerFrecuency]; }
            set { _settings[EnviromentSettingName.SchedulerFrecuency] = value; }
        }

        public string SchedulerRunOn
        {
            get { return (string)_settings[EnviromentSettingName.SchedulerRunOn]; }
            set { _settings[EnviromentSettingName.SchedulerRunOn] = value; }
        }

        public string SchedulerRunAt
        {
            get { return (string)_settings[EnviromentSettingName.SchedulerRunAt]; }
            set { _settings[EnviromentSettingName.SchedulerRunAt] = value; }
        }

        public string Extras
        {
            get { return (string)_settings[EnviromentSettingName.Extras]; }
            set { _settings[EnviromentSettingName.Extras] = value; }
        }

        public string IgnoreLocalLicense
        {
            get { return (string)_settings[EnviromentSettingName.IgnoreLocalLicense]; }
            set { _settings[EnviromentSettingName.IgnoreLocalLicense] = value; }
        }

        public string ContentMode
        {
            get { return (string)_settings[EnviromentSettingName.ContentMode]; }
            set { _settings[EnviromentSettingName.ContentMode] = value; }
        }
        

        

        private static Hashtable registryLevelTable = null;

        /// <summary>
        /// Lazily creates an empty static table on first access and returns the same table
        /// afterwards.
        /// </summary>
        public static Hashtable RegistryLevelTable
        {
            get
            {
                if (registryLevelTable == null)
                    registryLevelTable = new Hashtable();

                return registryLevelTable;
            }
        }

        /// <summary>
        /// Six levels numbered 1 to 6, the same count as the Level constant that sizes the arrays
        /// at the end of the class.
        /// </summary>
        private enum RegLevel {
			ComputerPolicies = 1,
			UserPolicies = 2,
			DefaultUserPolicies = 3,
			ComputerPreferences = 4,
			UserPreferences = 5,
			DefaultUserPreferences = 6
		};
      
        /// <summary>
        /// Rewrites default.reg with a new random RunOn day and RunAt time before the constructor
        /// imports it. Every other line is copied unchanged, and any failure is logged and
        /// swallowed, so the import then uses the file as it was.
        /// </summary>
        private void UpdateDefaultReg(string regFile)
        {
            try
            {
                string time = "";
                // Draws the day, hour and minute separately; see RandomGenerator for their ranges.
                int day = RandomGenerator("day");
                int hours = RandomGenerator("hour");
                int minutes = RandomGenerator("minute");

                // Pads only the minutes: hour 9 and minute 5 give "9:05", hour 14 and minute 30
                // give "14:30".
                if (minutes.ToString().Length < 2)
                    time = hours.ToString() + ":0" + minutes.ToString();
                else
                    time = hours.ToString() + ":" + minutes.ToString();

                //here we update default.reg file with new random times
                if (File.Exists(regFile))
                {
                    // Reads default.reg from the install directory and writes the edited copy to
                    // default_back.reg next to it.
                    using (StreamReader read = new StreamReader(InstallDirectory + "default\\default.reg"))
                    using (StreamWriter write = new StreamWriter(InstallDirectory + "default\\default_back.reg"))
                    {
                        String text = String.Empty;
                        String line = String.Empty;

                        while (read.Peek() >= 0)
                        {
                            line = read.ReadLine();

                            // Lines are matched after trimming, and each rewritten line uses CRLF
                            // endings; the value is quoted, e.g. day 17 gives "RunOn"="17".
                            if (line.Trim().StartsWith("\"RunOn\""))
                                text = text + "\"RunOn\"=\"" + day.ToString() + "\"" + "\r\n";
                            else if (line.Trim().StartsWith("\"RunAt\""))
                                text = text + "\"RunAt\"=\"" + time + "\"" + "\r\n";
                            else
                                text = text + line + "\r\n";
                        }

                        write.Write(text);
                    }

                    // deleting the old default file and coping the new one with the new values o runOn an runAt
                    File.Delete(System.IO.Path.Combine(InstallDirectory, @"default\default.reg"));
                    // The original is deleted, then replaced by a copy of the edited file, and the
                    // edited file is removed, leaving only default.reg.
                    File.Copy(System.IO.Path.Combine(InstallDirectory, @"default\default_back.reg"), System.IO.Path.Combine(InstallDirectory, @"default\default.reg"), true);
                    File.Delete(System.IO.Path.Combine(InstallDirectory, @"default\default_back.reg"));

                    logger.Info("update default.reg successfully ");
                }
            }

            catch (Exception e)
            {
                logger.Info("error in updating default.reg, error message: " + e.Message);
            }
        }

        /// <summary>
        /// Returns 0 for an unknown type. Random.Next excludes its upper bound, so hours fall in 1
        /// to 22 and minutes in 1 to 58.
        /// </summary>
        private int RandomGenerator(String type)
        {
            int random = 0;
            Random generator = new Random();

            if (type == "day")
            {
                DateTime Today = DateTime.Today;
                int todaysDay = Today.Day;

                // Days before the 25th pick a later day of this month: on the 10th the range is 11
                // to 27. From the 25th to the 28th the range is 2 to 23, and after the 28th it is
                // 2 to 27.
                if (1 <= todaysDay && todaysDay < 25)
                    random = generator.Next(todaysDay + 1, 28);
                else if (25 <= todaysDay && todaysDay <= 28)
                    random = generator.Next(2, 24);
                else if (28 < todaysDay && todaysDay <= 31)
                    random = generator.Next(2, 28);
            }
            else if (type == "hour")
                random = generator.Next(1, 23);
            else if (type == "minute")
                random = generator.Next(1, 59);

            return random;
        }

        /// <summary>
        /// Imports a reg file silently with regedit and waits for it, then deletes the file when
        /// asked. A missing file does nothing; a failure to start regedit is only logged, and the
        /// file is still deleted when delete is true.
        /// </summary>
        private void regFilesProcessor(string path, bool delete)
        {
            FileInfo fi = new FileInfo(path);
            System.Console.WriteLine("Does " + path + " file exist?");
            if (fi.Exists)
            {
                logger.Logger.Log(Tvt.Util.Log.Level.INFO, "Running the " + path + " file");
                System.Console.WriteLine("True");
                Process process = new Process();
                ProcessStartInfo processInfo = new ProcessStartInfo("Regedit");
                processInfo.WindowStyle = ProcessWindowStyle.Minimized;
                // /s suppresses regedit's prompts, and the path is quoted so install directories
                // with spaces work.
                processInfo.Arguments = @" /s """ + path + @"""";
                process.StartInfo = processInfo;
                int exitstatus = 0;

                try
                {
                    process.Start();
                    while (!process.HasExited) process.WaitForExit();

                    exitstatus = process.ExitCode;
                    process.Close();
                }
                catch (Exception e)
                {
                    logger.Logger.Log(Tvt.Util.Log.Level.INFO, e.Message);
                }
            }

            // Uses the existence seen when fi was created, before the import ran.
            if (delete && fi.Exists)
            {
                logger.Logger.Log(Tvt.Util.Log.Level.INFO, "Delating " + path + " file");
                fi.Delete();
            }
        }

        /// <summary>
        /// Records whether the scheduler is installed by checking its key under HKLM. A present key
        /// sets Installed to TRUE and, when InstallPath exists, stores that path and disables the
        /// lock unless the scheduler_proxy process is running. A missing key clears the path, sets
        /// Installed to FALSE and disables the lock.
        /// </summary>
        private void SchedulerIsInstalled()
        {
            string key = @"Software\Evritra\Scheduler";
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(key);
                if (rk != null)
                {
                    Installed = TRUE;
                    string path = (string)Registry.LocalMachine.OpenSubKey(key).GetValue("InstallPath");

                    if (path != null)
                    {
                        this.Path = path;
                        // Check if the "scheduler_proxy" process exists
                        Tvt.Util.ProcessRunningUtil.Logger = RendavanLogger.Instance.Logger;

                        // Only a stopped scheduler process changes the lock; when it runs, the
                        // lock keeps the value the constructor saw.
                        if (!Tvt.Util.ProcessRunningUtil.IsProcessRunning(SCHEDULER_PROCESS_NAME))
                            SchedulerLock = "DISABLE";
                    }
                }
                else
                {
                    logger.Info("No Scheduler Installed in this system.\n");
                    this.Path = null;
                    Installed = FALSE;
                    SchedulerLock = "DISABLE";
                }
            }
            catch (NullReferenceException e)
            {
                // This path clears the path and the installed flag but leaves SchedulerLock
                // unchanged, unlike the missing-key branch.
                logger.Info("No Scheduler Installed in this system.\n" + e.Message);
                this.Path = null;
                Installed = FALSE;
            }
        }

        /// <summary>
        /// Lists every value under key's subkeys, at any depth, as relative paths such as "A\\B\\y"
        /// and "A\\x"; values directly under key are not included. Integer keys 0, 1, 2... make the
        /// SortedList keep insertion order, with nested entries listed before a subkey's own
        /// values.
        /// </summary>
        private SortedList GetSubKeys(RegistryKey key)
        {
                string[] subKeys = key.GetSubKeyNames();
                SortedList aux = new SortedList();

                for (int i = 0; i < subKeys.Length; i++)
                {
                    RegistryKey el = key.OpenSubKey(subKeys[i]);

                    if(el.SubKeyCount > 0)
                    {
                        SortedList sl = GetSubKeys(el);
                        // Offsets each new key by the current count so keys stay unique and
                        // continue the sequence.
                        int auxint = aux.Count;

                        for(int j = 0; j < sl.Count; j++)
                            aux.Add(auxint + j, subKeys[i] + "\\" + sl.GetByIndex(j));

                        string[] es = el.GetValueNames();
                        auxint = aux.Count;

                        for(int k = 0; k < es.Length; k++)
                            aux.Add(auxint + k, subKeys[i] + "\\" + es[k]);

                    } else {
                        string[] es = el.GetValueNames();
                        int auxint = aux.Count;

                        for (int k = 0; k < es.Length; k++)
                            aux.Add(auxint + k, subKeys[i] + "\\" + es[k]);
                    }
                }

                return aux;
        }

        /// <summary>
        /// Product key shared by the direct registry getters and setters above.
        /// </summary>
        const string PRODUCT_KEY = @"SOFTWARE\Evritra\System Update";
        /// <summary>
        /// Root name passed to Settings.setRegistryValueSZ; the constructor's catch block spells
        /// out the same root for the read.
        /// </summary>
        const string root = "HKEY_LOCAL_MACHINE";


        // Environment Manager Published properties.
        const string VALUE_DIRECTORY = "InstallationDir";
        const string VALUE_CLIENTLEVEL = "HelloClientLevel";
        const string VALUE_VERSION = "Version";
        const string VALUE_BUILD_DATE = "BuildDate";
        const string VALUE_BUILD_LEVEL = "BuildLevel";
        const string VALUE_DEFAULT_LANGUAGE = "DefaultLanguage";
        const string VALUE_PRODUCT_NAME = "Product Name";
        const string VALUE_LASTLAUNCHEDARGS = "LastLaunchedArgs";
        const string REGSTATUS_KEY = @"Software\Evritra\Registration";
        const string REGSTATUS_VALUE = "RegStatus";
        const string NEVERREG_KEY = @"Software\Evritra\Registration\RENDAVAN";
        const string NEVERREG_VALUE = "NeverRegister";
        const string VALUE_LASTCHECKFORUPDATESDATETIME = "LastCheckForUpdatesDateTime";
        const string VALUE_NUMBEROFCRITICALPENDING = "NumberOfCriticalPending";
        const string VALUE_LASTNUMBEROFUPDATESINSTALLED = "LastNumberOfUpdatesInstalled";

        const string Preferences = @"SOFTWARE\Evritra\System Update\Preferences";
        
        const string SYSTEM_VENDOR = @"Software\Evritra\Psadd";

        private const string SCHEDULER_PROCESS_NAME = "scheduler_proxy";

        private const string VALUE_EXTRAS = "Extras";
        
        private const string VALUE_VENDOR = "Vendor";

        // // http header setting begins
        private const string UNCSERVER   = "UNCServer";
        
        /// <summary>
        /// Flags such as RecoveryFlag and Installed are stored as these strings, not as booleans.
        /// </summary>
        private const string TRUE = "TRUE";
        private const string FALSE = "FALSE";
        private const string YES = "YES";
        private const string NO = "NO";

        /// <summary>
        /// All four header values are identical, so HTTPCustomHeader's branches return the same
        /// text except for the empty case.
        /// </summary>
        private const string HTTP_MANUAL         = "RENDAVANWeb/1";
        private const string HTTP_COMMAND_LINE   = "RENDAVANWeb/1";
        private const string HTTP_ACTIVE_UPDATE  = "RENDAVANWeb/1";
        private const string HTTP_SCHEDULER      = "RENDAVANWeb/1";
        
        /// <summary>
        /// Compared against lowercased arguments, so they must stay lowercase.
        /// </summary>
        private const string TVT_MODE = "/tvt";
        private const string SCHEDULER_MODE = "scheduler";
        private const string COMMAND_LINE_MODE = "/cm";

        // // http header setting ends

        private const int	Level    = 6;
        private const string SUPPORTCENTER = "supportcenter";
        private const string ALL = "all";



        /// <summary>
        /// Rewrites one entry in a reg file in place. Inside each section whose header line starts
        /// with "[key]", lines starting with a quote and entry get the new quoted value, until the
        /// first empty line ends the section; all other lines are copied, and the whole file is
        /// rewritten with "\n" endings.
        /// </summary>
        public void RegFileEditor(String regPath, String key, String entry, String val)
        {

            // Read the regFile and save it in a char[]
            StreamReader sr = new StreamReader(regPath);
            String content = "";
            StringBuilder sb = new StringBuilder();
            int i = 0;

            while (true)
            {
                try
                {
                    // ReadLine returns null at end of file, and the following StartsWith call then
                    // throws NullReferenceException, which the catch below treats as the end of
                    // input, also when the file ends inside a section.
                    content = sr.ReadLine();

                    // Key founded 
                    if (content.StartsWith(@"[" + key + @"]"))
                    {
                        sb.Append(content + "\n");
                        // Matching is by prefix, so entry "Run" matches both "RunOn" and "RunAt"
                        // lines within the section.
                        while (!content.Equals(""))
                        {
                            content = sr.ReadLine();

                            if (content.StartsWith("\"" + entry))
                            {
                                //change and save line
                                String[] entries = content.Split('=');
                                // Keeps the name before the first '=' and replaces the rest: for
                                // entry "RunAt" and val "10:30", the line "RunAt"="9:15" becomes
                                // "RunAt"="10:30".
                                sb.Append(entries[0] + "=\"" + val + "\"" + "\n");
                                i++;
                            }
                            else
                            {
                                //save line
                                sb.Append(content + "\n");
                                i++;
                            }
                        }
                        sb.Append("\n");
                        i++;
                    }
                    else
                    {
                        // save line
                        sb.Append(content + "\n");
                        i++;
                    }

                }
                catch (NullReferenceException e)
                {
                    // EOF
                    System.Console.WriteLine(e.Message);
                    break;

                }

            }

            sr.Close();

            // The file is reopened for writing only after reading finishes, so the content is
            // replaced in one write.
            StreamWriter wr = new StreamWriter(regPath);
            wr.Write(sb);
            wr.Close();
        }
        /// <summary>
        /// Treats a location as network shared when it starts with two backslashes or when its
        /// drive letter has a RemotePath under HKCU\Network, as a mapped drive does. "Z:\\repo" is
        /// looked up under Network\Z. Locations shorter than two characters, missing values and any
        /// lookup error give false.
        /// </summary>
        private bool IsNetworkShared(string location)
        {
            if (location.Length < 2) return false;

            string drive = location.Substring(0, 2);

            if (drive.Equals("\\\\")) return true;

            try
            {
                string RemotePath = Settings.getRegistryValueSZ("HKEY_CURRENT_USER", "Network\\" + drive[0], "RemotePath");
                if (RemotePath != null && RemotePath.Length > 0) return true;
                
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sample run: loads the singleton, sets two table values, prints a few properties and
        /// persists the table through closeEM.
        /// </summary>
        public static void Main(string[] a)
        {   
            EnvironmentManager em = EnvironmentManager.Instance;
            String lastCheck = em.LastCheckForUpdatesDateTime;
              
            em.Password = "<password>";
            em.User = "sample.user";

            Console.WriteLine("Valid Time Span: " + em.Valid_TimeSpan);
            Console.WriteLine("InstallDirectory = " + InstallDirectory);
            Console.WriteLine("BuildDate = " + BuildDate);
            Console.WriteLine("BuildLevel = " + BuildLevel);
            Console.WriteLine("ProductName = " + ProductName);
            em.closeEM();
        }

        /// <summary>
        /// Writes the settings table back through RegistrySetting.SetSettings, then imports and
        /// deletes Settings.RegFile as the constructor does at its end; table changes made without
        /// calling this are lost.
        /// </summary>
        public void closeEM()
        {

            logger.Logger.Log(Tvt.Util.Log.Level.INFO, "Closing Environment Manager.");
            RegistrySetting.SetSettings(_settings);
            regFilesProcessor(Settings.RegFile, true);
        }

        #region INTERNAL DATA
        /// <summary>
        /// Starts empty and is replaced by the constructor after the reg file imports; all
        /// table-backed properties share it.
        /// </summary>
        private Hashtable _settings = new Hashtable();

        // FOR EASY MATTERS WE DECIDED TO WORK IT THIS WAY
        string[] level = new string[Level];
        /// <summary>
        /// Sized by the Level constant, one slot per RegLevel value.
        /// </summary>
        string[] regroot = new string[Level];
        string[] type = new string[Level];

        #endregion

    }

}//namespace
