/*
 * Small helpers for the update steps: a User-Agent string built from the OS version, an awaitable
 * delay and a process launch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace AlreTraUtils
{
    /// <summary>
    /// 常用工具
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// 按本机 Windows 版本给出 User-Agent
        /// </summary>
        public static string GetUserAgent()
        {
            Version version = Environment.OSVersion.Version;
            // For example, version 5.1 gives "Windows XP" and 10.0 gives "Windows NT 10.0".
            return version.Major == 5 ? "Windows XP" : "Windows NT " + version.Major + "." + version.Minor;
        }

        /// <summary>
        /// 等待一段时间，不阻塞界面线程
        /// </summary>
        public static Task Delay(int milliseconds)
        {
            // The task finishes after the wait without holding a thread, so callers must await it.
            return Task.Delay(milliseconds);
        }

        /// <summary>
        /// 以程序所在文件夹为工作目录启动程序，失败时抛出异常
        /// </summary>
        public static void StartProcess(string fileName)
        {
            // Relative paths in the launched program then resolve against its own folder.
            Process.Start(new ProcessStartInfo(fileName) { WorkingDirectory = Path.GetDirectoryName(fileName) });
        }
    }
}
