// Replacement of the maker's logging library (Tvt.Util.Log), written from its callers: a logger that
// writes one readable line a message to the standard error stream.
using System;

namespace Tvt.Util.Log
{
    public enum Level
    {
        FINEST,
        FINE,
        INFO,
        SEVERE
    }

    public class Logger
    {
        private Level threshold;

        /// <summary>
        /// Creates a logger that writes the messages of the given level and above.
        /// </summary>
        public Logger(Level threshold)
        {
            this.threshold = threshold;
        }

        public void Log(Level level, string message)
        {
            if (level >= threshold)
                Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + ": " + message);
        }
    }
}
