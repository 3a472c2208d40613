/*
 * Applies the Telerik Windows8 theme and palette, logs the command-line argument, then opens the
 * update window modally with that argument. Only an exactly single argument is passed on;
 * otherwise the window receives null. Errors thrown while the window is built or shown are logged
 * and end the application.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AlreTraLog;
using Telerik.Windows.Controls;

namespace Update
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // The theme is set in the constructor so it is in place before any window or control
            // is created.
            StyleManager.ApplicationTheme = new Windows8Theme();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            Windows8Palette.Palette.AccentColor = (Color)ColorConverter.ConvertFromString("#FF26957E");//主色
            Windows8Palette.Palette.MainColor = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");//主背景色
            Windows8Palette.Palette.BasicColor = (Color)ColorConverter.ConvertFromString("#A523927B");
            Windows8Palette.Palette.StrongColor = (Color)ColorConverter.ConvertFromString("#FF353A30");
            Windows8Palette.Palette.MarkerColor = (Color)ColorConverter.ConvertFromString("#FF393939");//标题文字颜色
            Windows8Palette.Palette.FontFamily = new System.Windows.Media.FontFamily("微软雅黑");
            Windows8Palette.Palette.FontFamilyLight = new System.Windows.Media.FontFamily("微软雅黑");
            Windows8Palette.Palette.FontFamilyStrong = new System.Windows.Media.FontFamily("微软雅黑");
            Windows8Palette.Palette.FontSize = 12.0;
            Windows8Palette.Palette.FontSizeL = 16.0;
            // With several arguments only the first is logged, yet it is not used, because the
            // next step requires exactly one.
            if (e.Args.Count() > 0)
            {
                Log.Logger.Debug("更新文件地址：" + e.Args[0]);
            }
            else
            {
                Log.Logger.Error("没有传入更新文件的地址。");
            }
            string url = e.Args.Count() == 1 ? e.Args[0] : null;
            try
            {
                // ShowDialog blocks until the update window closes, so base.OnStartup runs only
                // after the whole update sequence.
                new MainWindow(url).ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Logger.Error(ex);
                Shutdown();
            }
            base.OnStartup(e);
        }
    }
}
