// Replacement of the maker's scheduler library (Tvt.Commonscheduler), written from its callers: the
// scheduler keeps one registry entry an application below HKLM\Software\Evritra\Scheduler.
using Microsoft.Win32;

namespace Tvt.Commonscheduler
{
    public class SchedulerParser
    {
        private const string SCHEDULER_KEY = @"Software\Evritra\Scheduler\";

        private string appName;

        public SchedulerParser(string appName)
        {
            this.appName = appName;
        }

        /// <summary>
        /// Writes a value into the scheduler's entry for this application.
        /// </summary>
        public void RegistryWrite(string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SCHEDULER_KEY + appName))
                key.SetValue(name, value);
        }
    }
}
