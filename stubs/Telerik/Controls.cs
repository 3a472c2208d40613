// Stand-in for Telerik UI for WPF, with only the members Update uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// 保存程序的主题
    /// </summary>
    public static class StyleManager
    {
        public static Windows8Theme ApplicationTheme { get; set; }
    }

    /// <summary>
    /// Windows 8 主题
    /// </summary>
    public class Windows8Theme
    {
    }

    /// <summary>
    /// Windows 8 主题的共用调色板
    /// </summary>
    public class Windows8Palette
    {
        public static Windows8Palette Palette { get; } = new Windows8Palette();

        public Color AccentColor { get; set; }
        public Color MainColor { get; set; }
        public Color BasicColor { get; set; }
        public Color StrongColor { get; set; }
        public Color MarkerColor { get; set; }
        public FontFamily FontFamily { get; set; }
        public FontFamily FontFamilyLight { get; set; }
        public FontFamily FontFamilyStrong { get; set; }
        public double FontSize { get; set; }
        public double FontSizeL { get; set; }
    }

    /// <summary>
    /// 窗口，即 WPF 的 Window
    /// </summary>
    public class RadWindow : Window
    {
    }

    /// <summary>
    /// 忙碌指示：IsBusy 为 true 时显示 BusyContent，为 false 时什么也不显示
    /// </summary>
    public class RadBusyIndicator : ContentControl
    {
        private object busyContent;
        private bool isBusy;

        public object BusyContent
        {
            get { return busyContent; }
            set { busyContent = value; Refresh(); }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; Refresh(); }
        }

        private void Refresh()
        {
            // In this stub, Content is replaced by BusyContent while busy and set to null
            // otherwise, unlike Telerik's RadBusyIndicator, which keeps its own Content and shows
            // BusyContent in an overlay above it.
            Content = isBusy ? busyContent : null;
        }
    }
}

namespace Telerik.Windows.Controls.Navigation
{
    /// <summary>
    /// RadWindow 的附加属性
    /// </summary>
    public static class RadWindowInteropHelper
    {
        public static readonly DependencyProperty AllowTransparencyProperty =
            DependencyProperty.RegisterAttached("AllowTransparency", typeof(bool), typeof(RadWindowInteropHelper), new PropertyMetadata(true));
    }
}
