namespace Control.STK
{
    /// <summary>
    /// 界面语言。数值即 ClsGlobal.languagetype：frmMain1.anaLanguage 按所选语言写入
    /// 0 简体中文、1 英文、2 繁体中文、3 西班牙文；调用方一律以 (int) 强制转换后比较。
    /// </summary>
    public enum EnumLanguage
    {
        /// <summary>简体中文（zh-cn）</summary>
        Simplified_Chinese = 0,

        /// <summary>英文（en），未识别的语言也归为此项</summary>
        English = 1,

        /// <summary>繁体中文（zh-CHT）</summary>
        Traditional_Chinese = 2,

        /// <summary>西班牙文（es）</summary>
        Spanish = 3
    }
}
