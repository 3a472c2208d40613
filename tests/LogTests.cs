/*
 * Checks that an error logged with an exception reaches Log\log.txt. The GUID in the message keeps
 * text from earlier runs from satisfying the assertion.
 */
using System;
using System.IO;
using AlreTraLog;
using Xunit;

namespace Tests
{
    public class LogTests
    {
        [Fact]
        public void ErrorWithExceptionIsWrittenToLogFile()
        {
            string message = "更新失败 " + Guid.NewGuid();
            Log.Logger.Error(new InvalidOperationException(message));

            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "log.txt");
            // ReadWrite sharing is needed because the appender still holds the file open for
            // writing.
            using (var reader = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains(message, reader.ReadToEnd());
            }
        }
    }
}
