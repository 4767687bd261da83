/*
 * Holds process-wide static state: fixed constants for customers, system numbers, language,
 * communication and date formats, and mutable settings whose shown defaults apply until they are
 * overwritten at run time. Other classes read and write these fields directly, with no locking, so
 * code running before a refresh sees the defaults. The shared database objects start as null and
 * must be assigned before use, while the error-control object exists from the start.
 * ClsDataConnect.CreateConnection reads DBType each time it creates a connection.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace DBAccess.EAI
{
    /// <summary>
    /// 全局变量：版本(客户/系统号)、通讯与条码参数、文件目录、界面语言，以及共用的数据库连接和错误日志对象。
    /// 可编辑的参数保存在 Control.STK.ClsParameterControl 中，由 ClsParameterControl.FreshGlobalValues()
    /// 复制到这里同名的字段。
    /// </summary>
    public static class ClsGlobal
    {
        #region 常量

        /// <summary>
        /// 缺省版本的客户名。它同时是缺省版本所用软件的标志，插件程序集为 "junction" + 该值。
        /// </summary>
        public static readonly string defaultCustomerDefault = "default";
        /// <summary>
        /// A second customer value beside defaultCustomerDefault. Being static readonly rather than
        /// const, it is read at run time from this assembly.
        /// </summary>
        public static readonly string defaultCustomerTORRINIX = "TORRINIX";

        /// <summary>
        /// The three system number values; defaultSystemNo starts as the 747 value.
        /// </summary>
        public static readonly string defaultSystemNo737 = "737";
        public static readonly string defaultSystemNo747 = "747";
        public static readonly string defaultSystemNo757 = "757";

        /// <summary>
        /// 界面语言的缺省标志：defaultShowLanguage 等于它时使用操作系统的语言。
        /// </summary>
        public static readonly string defaultShowLanguageDefault = "default";

        /// <summary>
        /// 通讯方式：COMMUType 等于它时用 WIFI(TCP) 接收，否则用串口。
        /// </summary>
        public static readonly string COMMUTypeWIFI = "WIFI";

        /// <summary>
        /// 日期时间格式，与 ScanInfo 中 dtReceive/cOPtime 的文本格式一致。
        /// </summary>
        public static readonly string dtFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// 日期格式，查询条件在其后拼接 " 00:00:00"/" 23:59:59"。
        /// </summary>
        public static readonly string dtShortFormat = "yyyy-MM-dd";

        /// <summary>
        /// 错误日志的配置类型名，WriteErrorLog 用它命名日志文件。
        /// </summary>
        public static readonly string ConfigTypeName = "BRATENO";

        #endregion

        #region 运行环境

        /// <summary>
        /// 程序所在目录(无结尾分隔符)，参数文件、日志和各软件的文件目录都在它下面。
        /// </summary>
        public static string xmlConfigPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');

        /// <summary>
        /// 版本：窗体加载时由 ImgResources.rsSystemCustomer / rsSystemNo 覆盖。
        /// </summary>
        public static string defaultCustomer = defaultCustomerDefault;
        public static string defaultSystemNo = defaultSystemNo747;

        /// <summary>
        /// Null until something assigns an icon, so code that uses it must allow null.
        /// </summary>
        public static Icon appicon = null;

        /// <summary>
        /// 当前界面文化。中性(空名)文化即中文界面。
        /// </summary>
        public static CultureInfo AppCultureInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// 语言类型：0 简体中文，1 英文，2 繁体中文，3 西班牙文。
        /// </summary>
        public static int languagetype = 0;

        /// <summary>
        /// 本地数据库(临时库)。
        /// </summary>
        public static ClsOleDataHepler objTempDataConnect = null;

        /// <summary>
        /// 业务软件数据库。
        /// </summary>
        public static ClsDataConnect objDataConnect = null;

        /// <summary>
        /// Created by the static initializer, unlike the two connection fields, so it can be used
        /// before any settings are loaded.
        /// </summary>
        public static ClsErrorControl objErrorControl = new ClsErrorControl();

        #endregion

        #region 参数(由 ClsParameterControl.FreshGlobalValues 刷新)

        /// <summary>
        /// Starts as "zh-cn" rather than the "default" marker.
        /// </summary>
        public static string defaultShowLanguage = "zh-cn";
        public static string defaultLocalLanguage = "default";
        public static string defaultSkinName = "";
        public static string defaultUsedSoftware = defaultCustomerDefault;
        /// <summary>
        /// The default equals ClsDataConnect.DBTYPEODBC, so before a refresh connections go through
        /// ODBC; the comparison there is case-sensitive.
        /// </summary>
        public static string DBType = "ODBC";
        public static string connectionsoftPass = "";

        //通讯
        public static string COMMUType = "COM";
        /// <summary>
        /// Serial defaults: COM1 at 9600 baud.
        /// </summary>
        public static string defaultComPort = "COM1";
        public static int defaultBaudRate = 9600;
        /// <summary>
        /// The socket defaults, the loopback address and port 2137, apply when COMMUType equals
        /// COMMUTypeWIFI.
        /// </summary>
        public static string defaultSocketIP = "127.0.0.1";
        public static int defaultSocketPort = 2137;

        //数据保存
        public static bool isInsertSoftwareDB = false;
        /// <summary>
        /// These flags start with the values shown and keep them until FreshGlobalValues copies the
        /// saved settings over them.
        /// </summary>
        public static bool isLocalQuery = true;
        public static bool isInsertDB = false;
        public static bool isLocalBackup = true;
        public static bool isBarcodeRepeat = true;
        public static bool isAutoRunOnStart = false;
        public static bool isAccordingtoBills = false;
        public static bool isUpdateDataFromDB = false;
        public static bool defaultSelectDataSetting = false;
        public static bool isDevelop = false;

        //文件目录
        public static string ssFileSaveDir = "";
        /// <summary>
        /// Both directories start empty.
        /// </summary>
        public static string ssFileSendDir = "";

        //输出光标按键
        public static bool isOutputCursorKey = false;
        public static int defaultOutputCursorKeyType = 0;
        /// <summary>
        /// Separators are given by name ("CR", "Tab"), each paired with a repeat count that starts
        /// at 1.
        /// </summary>
        public static string defaultBarcodeSeparate = "CR";
        public static int defaultBarcodeSeparateNum = 1;
        public static string defaultBarcodeBetweenSeparate = "Tab";
        public static int defaultBarcodeBetweenSeparateNum = 1;
        public static int defaultCursorBlankTime = 0;

        //数量与小数位
        public static int defaultNumber = 0;
        /// <summary>
        /// These four settings are doubles that start at 2.
        /// </summary>
        public static double defaultNumberUpQty = 2;
        public static double defaultNumberUpPrice = 2;
        public static double defaultNumberDownQty = 2;
        public static double defaultNumberDownPrice = 2;

        //条码截取
        public static int defaultBarcodeLeftUseNum = 0;
        public static int defaultBarcodeLeftCutNum = 0;
        public static int defaultBarcodeRightUseNum = 0;
        public static int defaultBarcodeRightCutNum = 0;
        public static int defaultUnionBarcodeLeftUseNum = 0;
        public static int defaultUnionBarcodeRightCutNum = 0;

        //下载到盘点机
        public static int defaultGoodsNameLen = 0;
        /// <summary>
        /// Stock quantity shown by default; purchase price hidden by default.
        /// </summary>
        public static bool isShowStockqty = true;
        public static bool isShowInPrice = false;
        public static bool defaultShowInprice = false;
        public static int defaultShowSaleType = 0;
        public static bool ProcessLotDateLine = false;
        public static int defaultStatisticalType = 0;

        //服装条码导出
        public static string defaultFZTitle = "款号,颜色,尺码";
        public static int defaultFZBarcodeFirstLen = 99;
        public static int defaultFZBarcodeSecondLen = 0;
        public static int defaultFZBarcodeThirdLen = 0;

        #endregion
    }
}
