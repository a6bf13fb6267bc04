// Replacement of the maker's process helper (Tvt.Util.ProcessRunningUtil), written from its callers.
using System.Diagnostics;
using Tvt.Util.Log;

namespace Tvt.Util
{
    public class ProcessRunningUtil
    {
        public static Logger Logger;

        /// <summary>
        /// True while a process of that name (its program's name without extension) runs.
        /// </summary>
        public static bool IsProcessRunning(string name)
        {
            bool running = Process.GetProcessesByName(name).Length > 0;
            if (Logger != null)
                Logger.Log(Level.FINE, "Process " + name + (running ? " is running." : " is not running."));
            return running;
        }
    }
}
