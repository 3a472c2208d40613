/*
 * Runs the update as one sequence. It reads a comma-separated "url,exe,version" argument and stops
 * any running copies of that exe. It then downloads an archive into the updater's folder, extracts
 * it into the parent folder, deletes it, and starts the exe from the Release folder. The
 * constructor parses the argument and derives the paths. The Loaded handler uses those fields to
 * run every step.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using AlreTraUtils;
using AlreTraLog;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;

namespace Update
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : RadWindow
    {
        /// <summary>
        /// These fields are filled only when the argument splits into exactly three parts;
        /// otherwise they stay null.
        /// </summary>
        string serverURL;
        string parentPath;
        string updateFolderPath;
        string releaseFolderPath;
        string exeFile;
        string version;
        public MainWindow(string serverurlExeFile)
        {
            InitializeComponent();
            if (Util.GetUserAgent().Contains("XP"))
            {
                this.SetValue(RadWindowInteropHelper.AllowTransparencyProperty, false);
            }
            string[] serverURLExe = (serverurlExeFile ?? "").Split(',');
            if (serverURLExe.Length != 3)
            {
                Log.Logger.Error("启动参数个数不正确，" + serverurlExeFile);
                // Returning here skips subscribing to Loaded, so none of the update steps run.
                App.Current.Shutdown();
                return;
            }
            this.serverURL = serverURLExe[0];
            this.exeFile = serverURLExe[1];
            this.version = serverURLExe[2];
            updateFolderPath = AppDomain.CurrentDomain.BaseDirectory;//...\Set up\Update\
            // The path is cut at the first "Update" anywhere in it, so "C:\Set up\Update\" gives
            // "C:\Set up\". If "Update" is absent, IndexOf returns -1 and Substring throws, which
            // App.OnStartup catches.
            parentPath = updateFolderPath.Substring(0, updateFolderPath.IndexOf("Update"));//...\Set up\
            releaseFolderPath = parentPath + "Release\\";//...\Set up\Release\
            this.Loaded += MainWindow_Loaded;
        }

        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (serverURL == null)
            {
                Application.Current.Shutdown();
            }
            // Processes are matched by the executable's name without extension, so "App.exe"
            // matches processes named "App".
            string appName = Path.GetFileNameWithoutExtension(exeFile);
            var processes = Process.GetProcessesByName(appName);
            foreach (Process process in processes)
            {
                try
                {
                    process.Kill();
                }
                catch (Exception ex)
                {
                    Log.Logger.Error(ex.ToString());
                }
                // Each killed process gets up to one second to exit. If one is still running, the
                // user is told to close it and the application shuts down.
                if (!process.WaitForExit(1000))
                {
                    MessageBox.Show("检测到该计算机上已有" + appName + "在运行，更新失败，请关掉相应软件后重试！", "提醒", MessageBoxButton.OK);
                    Application.Current.Shutdown();
                }
            }
            busyIndicator.IsBusy = true;
            busyIndicator.BusyContent = "正在下载更新,请稍候……";
            // The short pause gives the busy indicator time to appear before the download starts.
            await Util.Delay(500);
            #region 下载文件
            try
            {
                await HttpHelper.DownloadFileAsync(serverURL, updateFolderPath + "Release.rar");
            }
            catch (Exception ex)
            {
                Log.Logger.Error("更新文件下载失败！,错误消息:" + ex);
                Application.Current.Shutdown();
            }
            #endregion
            busyIndicator.BusyContent = "安装更新,请稍候……";
            await Util.Delay(500);
            #region 解压缩文件夹
            try
            {
                // The archive is extracted into the parent folder because the launch step looks
                // for the executable under Release\ in that folder.
                ZipHelper.UnZip(updateFolderPath + "Release.rar", parentPath);
                File.Delete(updateFolderPath + "Release.rar");
            }
            catch (Exception ex)
            {
                Log.Logger.Error("安装更新失败,错误消息:" + ex);
                // The partial archive is removed on failure too, so a later run starts from a
                // fresh download.
                File.Delete(updateFolderPath + "Release.rar");
                Application.Current.Shutdown();
            }
            #endregion
            #region 启动可执行文件
            try
            {
                Log.Logger.Info(releaseFolderPath + exeFile);
                Util.StartProcess(releaseFolderPath + exeFile);
            }
            catch (Exception ex)
            {
                Log.Logger.Error(ex.ToString());
                // A failure to start the program is still reported as a successful update, and the
                // user is asked to start it by hand.
                MessageBox.Show("更新已成功，请重新启动程序!", "提醒", MessageBoxButton.OK);
                Application.Current.Shutdown();
            }
            #endregion
            busyIndicator.IsBusy = false;
            // Closing the window ends ShowDialog in App.OnStartup, which then continues startup.
            this.Close();
        }
    }
}
