namespace Webdisk.DBUtility
{
    /// <summary>
    /// 路径文本处理
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// 把页面保存的文件路径文本（HTML转义的 &amp;lt; &amp;gt; &amp;quot; &amp;#39; &amp;amp;）还原为文件路径
        /// </summary>
        public static string FilterStrFileUnzip(string str)
        {
            return (str ?? "").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"")
                .Replace("&#39;", "'").Replace("&amp;", "&");
        }

        /// <summary>
        /// 把页面保存的文件夹路径文本还原为文件夹路径
        /// </summary>
        public static string FilterStrDirUnzip(string str)
        {
            return FilterStrFileUnzip(str);
        }
    }
}
