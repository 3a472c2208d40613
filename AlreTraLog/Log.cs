/*
 * Builds one log4net logger, shared by the whole program, when the class is first used. Entries go
 * through a file appender to Log\log.txt under the program's base folder, and the appender is
 * registered with this assembly's repository.
 */
using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace AlreTraLog
{
    /// <summary>
    /// 程序日志，写入程序目录下的 Log\log.txt
    /// </summary>
    public static class Log
    {
        public static ILog Logger { get; } = CreateLogger();

        private static ILog CreateLogger()
        {
            // Each entry is the date, the level padded to five characters and the message,
            // followed by any exception text.
            var layout = new PatternLayout("%date %-5level %message%newline%exception");
            var appender = new FileAppender
            {
                File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "log.txt"),
                Layout = layout
            };
            // Must run after File and Layout are set, because it opens the file with those
            // settings.
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Log).Assembly), appender);
            return LogManager.GetLogger(typeof(Log));
        }
    }
}
