/*
 * GetLogger makes a new Logger per call, bound to a name; its LogWarning formats with
 * string.Format and passes Debug.LogWarning the result after "[name] ", for example "[fx] 3 left".
 */
using UnityEngine;

namespace Nirvana
{
    public static class LogSystem
    {
        public static Logger GetLogger(string name)
        {
            return new Logger(name);
        }
    }

    public sealed class Logger
    {
        private readonly string name;

        public Logger(string name)
        {
            this.name = name;
        }

        public void LogWarning(string format, params object[] args)
        {
            Debug.LogWarning("[" + name + "] " + string.Format(format, args));
        }
    }
}
