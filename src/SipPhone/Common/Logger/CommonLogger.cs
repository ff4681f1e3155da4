using System;
using log4net;

namespace SipPhone.Common.Logger
{
    /// <summary>
    /// The program's one log, written through log4net as App.config's log4net section sets it up
    /// (a rolling file in the logs folder).
    /// </summary>
    public static class CommonLogger
    {
        private static readonly ILog log = CreateLog();

        private static ILog CreateLog()
        {
            log4net.Config.XmlConfigurator.Configure();
            return LogManager.GetLogger("DorveNex");
        }

        public static void Debug(string message, Exception exception = null)
        {
            log.Debug(message, exception);
        }

        public static void Info(string message, Exception exception = null)
        {
            log.Info(message, exception);
        }

        public static void Warn(string message, Exception exception = null)
        {
            log.Warn(message, exception);
        }

        public static void Error(string message, Exception exception = null)
        {
            log.Error(message, exception);
        }

        public static void Fatal(string message, Exception exception = null)
        {
            log.Fatal(message, exception);
        }
    }
}
