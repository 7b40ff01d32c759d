// Stand-in for the Qarth framework (Qarth): the log, written to the console through the engine stand-in's Debug.
namespace Qarth
{
    public static class Log
    {
        public static void i(string msg, params object[] args)
        {
            UnityEngine.Debug.Log(Format(msg, args));
        }

        public static void w(string msg, params object[] args)
        {
            UnityEngine.Debug.LogWarning(Format(msg, args));
        }

        public static void e(string msg, params object[] args)
        {
            UnityEngine.Debug.LogError(Format(msg, args));
        }

        private static string Format(string msg, object[] args)
        {
            return args == null || args.Length == 0 ? msg : string.Format(msg, args);
        }
    }
}
