using ICSharpCode.SharpZipLib.Zip;

namespace AlreTraUtils
{
    /// <summary>
    /// zip 解压
    /// </summary>
    public static class ZipHelper
    {
        /// <summary>
        /// 把 zip 的全部内容解压到文件夹，保留子文件夹并覆盖已有文件
        /// </summary>
        public static void UnZip(string zipFile, string targetFolder)
        {
            new FastZip().ExtractZip(zipFile, targetFolder, null);
        }
    }
}
