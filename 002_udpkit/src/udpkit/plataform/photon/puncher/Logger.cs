/*
 * Gives the punch-through code level-named logging helpers that all forward to one private Log
 * method, which adds a fixed punch tag and writes through UdpLog.Info.
 */
using System.Diagnostics;

namespace udpkit.plataform.photon.puncher
{
    public enum FilterLevel { Developer, Debug, Info, Warn, Error, Fatal }

    internal static class Logger
    {
        /// <summary>
        /// Process-wide setting shared by all callers; it starts at Developer, the first
        /// FilterLevel.
        /// </summary>
        private static FilterLevel s_CurrentLogLevel = FilterLevel.Developer;
        public static FilterLevel CurrentLogLevel
        {
            get
            {
                return s_CurrentLogLevel;
            }

            set
            {
                s_CurrentLogLevel = value;
            }
        }

        /// <summary>
        /// Each public helper passes its own FilterLevel plus the caller's format and arguments
        /// unchanged to Log.
        /// </summary>
        public static void LogDev(string format, params object[] args)
        {
            Log(FilterLevel.Developer, format, args);
        }

        public static void LogDebug(string format, params object[] args)
        {
            Log(FilterLevel.Debug, format, args);
        }

        public static void LogInfo(string format, params object[] args)
        {
            Log(FilterLevel.Info, format, args);
        }

        public static void LogWarn(string format, params object[] args)
        {
            Log(FilterLevel.Warn, format, args);
        }

        public static void LogError(string format, params object[] args)
        {
            Log(FilterLevel.Error, format, args);
        }

        public static void LogFatal(string format, params object[] args)
        {
            Log(FilterLevel.Fatal, format, args);
        }

        /// <summary>
        /// The tag is prepended to the format string, not to the formatted text, so the
        /// placeholders in format still line up with args.
        /// </summary>
        private static void Log(FilterLevel level, string format, params object[] args)
        {
            UdpKit.UdpLog.Info(">>>> [PUNCH] >>>> Logger >>>> " + format, args);
        }
    }
}
