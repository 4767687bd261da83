namespace Boundary.BRATANIA
{
    /// <summary>
    /// 导出文本文件时选用的编码（ClsFileOPControl.ExportText 的参数）。
    /// 实际对应的编码由 ExportText 决定；未单独处理的项使用系统默认 ANSI 编码（中文 Windows 上即 GB2312；Mono 下 GB2312 单独指定）。
    /// </summary>
    public enum EncodingType
    {
        /// <summary>不指定</summary>
        No,

        /// <summary>UTF-8</summary>
        UTF8,

        /// <summary>Unicode（UTF-16）</summary>
        Unicode,

        /// <summary>GB2312（简体中文 ANSI）</summary>
        GB2312
    }
}
