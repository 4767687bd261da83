using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// 系统参数：参数设置窗体编辑的参数，保存在 ClsGlobal.xmlConfigPath 下的参数文件 Parameter.xml 中。
    /// 每个公共静态字段对应参数文件中的一个同名元素；FreshGlobalValues() 把它们复制到 ClsGlobal 的同名字段。
    /// </summary>
    public static class ClsParameterControl
    {
        /// <summary>
        /// Name of the parameter file under ClsGlobal.xmlConfigPath; the program ships it beside
        /// the exe with the default values.
        /// </summary>
        private const string ParameterFileName = "Parameter.xml";
        private const string RootElementName = "Parameter";

        /// <summary>
        /// appSettings key of the encrypted business-database connection string, read by the
        /// parameter forms as ClsEncryption.Decrypt(ConfigurationManager.AppSettings["connectionstring"]).
        /// </summary>
        private const string ConnectionStringName = "connectionstring";

        #region 参数设置窗体编辑的参数

        //通讯
        public static string defaultComPort = "COM1";
        public static string defaultInterfaceType = "";
        /// <summary>
        /// 0 蓝牙，1 433无线。
        /// </summary>
        public static int defaultComType = 1;
        public static string defaultSocketIP = "127.0.0.1";
        public static int defaultSocketPort = 2137;

        //界面
        public static string defaultSkinName = "";

        //所用软件与数据保存
        public static string defaultUsedSoftware = ClsGlobal.defaultCustomerDefault;
        public static string defaultTransFileVer = "";
        public static int defaultConnection = 0;
        public static bool isInsertSoftwareDB = false;
        public static bool isLocalQuery = true;
        public static bool isInsertDB = false;
        public static bool isLocalBackup = true;
        public static bool isBarcodeRepeat = true;
        public static bool isAutoRunOnStart = false;
        public static bool isAccordingtoBills = false;
        public static bool isUpdateDataFromDB = false;
        public static bool defaultSelectDataSetting = false;
        public static bool isBarcodenum = false;
        public static bool isSelfIDBarnum = false;

        //软件数据库账号，密码为 ClsEncryption 加密后的文本
        public static string connectionsoftname = "";
        public static string connectionsoftPass = "";

        //数量：条码最后几位为数量
        public static int defaultNumber = 0;
        public static bool hasNumberDigit = false;

        //输出光标按键
        public static bool isOutputCursorKey = false;
        /// <summary>
        /// 0 条码+数量，1 按数量重复条码。
        /// </summary>
        public static int defaultOutputCursorKeyType = 0;
        public static string defaultBarcodeSeparate = "CR";
        public static int defaultBarcodeSeparateNum = 1;
        public static string defaultBarcodeBetweenSeparate = "Tab";
        public static int defaultBarcodeBetweenSeparateNum = 1;

        //文件目录：为空时取 xmlConfigPath 下以所用软件命名的目录
        public static string ssFileSaveDir = "";
        public static string ssFileSendDir = "";

        #endregion

        #region 只在参数文件中设置的参数

        /// <summary>
        /// 界面语言("zh-cn"、"zh-CHT"、"en"、"es")，等于 ClsGlobal.defaultShowLanguageDefault 时跟随操作系统。
        /// </summary>
        public static string defaultShowLanguage = "zh-cn";
        /// <summary>
        /// 下载文本的编码名，"default" 为系统缺省编码。
        /// </summary>
        public static string defaultLocalLanguage = "default";
        /// <summary>
        /// 软件数据库的访问方式："ODBC" 或 "OLEDB"。
        /// </summary>
        public static string DBType = "ODBC";
        /// <summary>
        /// 通讯方式：ClsGlobal.COMMUTypeWIFI 或 "COM"(串口)。
        /// </summary>
        public static string COMMUType = "COM";
        public static int defaultBaudRate = 9600;
        public static int defaultCursorBlankTime = 0;
        public static bool isDevelop = false;

        //小数位(小于等于0时按2位)
        public static double defaultNumberUpQty = 2;
        public static double defaultNumberUpPrice = 2;
        public static double defaultNumberDownQty = 2;
        public static double defaultNumberDownPrice = 2;

        //条码截取(0 不截取)
        public static int defaultBarcodeLeftUseNum = 0;
        public static int defaultBarcodeLeftCutNum = 0;
        public static int defaultBarcodeRightUseNum = 0;
        public static int defaultBarcodeRightCutNum = 0;
        public static int defaultUnionBarcodeLeftUseNum = 0;
        public static int defaultUnionBarcodeRightCutNum = 0;

        //下载到盘点机
        public static int defaultGoodsNameLen = 0;
        public static bool isShowStockqty = true;
        public static bool isShowInPrice = false;
        public static bool defaultShowInprice = false;
        public static int defaultShowSaleType = 0;
        public static bool ProcessLotDateLine = false;
        public static int defaultStatisticalType = 0;

        //服装条码导出：标题用逗号分隔，条码按三段长度拆分
        public static string defaultFZTitle = "款号,颜色,尺码";
        public static int defaultFZBarcodeFirstLen = 99;
        public static int defaultFZBarcodeSecondLen = 0;
        public static int defaultFZBarcodeThirdLen = 0;

        #endregion

        /// <summary>
        /// The built-in value of every parameter, taken before anything can change them.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>();

        static ClsParameterControl()
        {
            // Field initialisers run before this constructor, so the fields still hold their
            // built-in values here.
            foreach (FieldInfo field in GetParameterFields())
            {
                defaultValues[field.Name] = field.GetValue(null);
            }
        }

        #region 读取

        /// <summary>
        /// 初始化参数：先恢复为缺省值，再读取参数文件中保存的值。
        /// </summary>
        public static void initValues()
        {
            ResetToDefaults();
            LoadFromFile();
        }

        /// <summary>
        /// 刷新参数：从参数文件重新读取保存的值。参数文件不存在时使用缺省值，并用缺省值建立参数文件。
        /// </summary>
        public static void Freshvalues()
        {
            LoadFromFile();
        }

        /// <summary>
        /// 把参数复制到 ClsGlobal 中同名、同类型的字段。
        /// </summary>
        public static void FreshGlobalValues()
        {
            foreach (FieldInfo field in GetParameterFields())
            {
                FieldInfo globalField = typeof(ClsGlobal).GetField(field.Name, BindingFlags.Public | BindingFlags.Static);
                if (globalField == null || globalField.IsInitOnly || globalField.IsLiteral
                    || globalField.FieldType != field.FieldType)
                {
                    continue;
                }
                globalField.SetValue(null, field.GetValue(null));
            }
        }

        #endregion

        #region 保存

        /// <summary>
        /// 把全部参数写入参数文件。文件中其他的元素保持不变。
        /// </summary>
        public static void Savevalues()
        {
            XmlDocument doc = OpenDocument();
            foreach (FieldInfo field in GetParameterFields())
            {
                SetElement(doc, field.Name, ToText(field.GetValue(null)));
            }
            SaveDocument(doc);
        }

        /// <summary>
        /// 保存一个参数：更新同名字段(若有)，并只把这一项写入参数文件。
        /// </summary>
        /// <param name="name">参数名，例如 "defaultShowLanguage"</param>
        /// <param name="value">参数值的文本</param>
        public static void savevalue(string name, string value)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name");
            }
            FieldInfo field = typeof(ClsParameterControl).GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (field != null && !field.IsInitOnly && !field.IsLiteral)
            {
                object converted;
                if (TryConvert(value, field.FieldType, out converted))
                {
                    field.SetValue(null, converted);
                }
            }
            XmlDocument doc = OpenDocument();
            SetElement(doc, name, value ?? string.Empty);
            SaveDocument(doc);
        }

        /// <summary>
        /// 保存软件数据库的连接字符串：加密后写入程序配置文件 appSettings 的 "connectionstring" 项，
        /// 并刷新该节，使 ConfigurationManager.AppSettings 立即读到新值。
        /// </summary>
        /// <param name="connection">连接字符串(明文)</param>
        public static void SaveConnection(string connection)
        {
            // The file that ConfigurationManager.AppSettings reads for this process (the exe's
            // .config); saving through a map to exactly that file keeps writer and readers on the
            // same file.
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            string encrypted = ClsEncryption.Encrypt(connection);
            KeyValueConfigurationElement element = config.AppSettings.Settings[ConnectionStringName];
            if (element == null)
            {
                config.AppSettings.Settings.Add(ConnectionStringName, encrypted);
            }
            else
            {
                element.Value = encrypted;
            }
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            DropCachedConfiguration();
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Mono adaptation: Mono's ConfigurationManager.RefreshSection does nothing, and its
        /// configuration system keeps the configuration it read first (private field "cfg"), so
        /// AppSettings would go on returning the old value. Dropping that cached configuration makes
        /// the next read load the saved file. On .NET these fields do not exist and nothing happens.
        /// </summary>
        private static void DropCachedConfiguration()
        {
            FieldInfo systemField = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object configSystem = systemField == null ? null : systemField.GetValue(null);
            FieldInfo cfgField = configSystem == null ? null : configSystem.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance);
            if (cfgField != null && cfgField.FieldType == typeof(Configuration))
            {
                cfgField.SetValue(configSystem, null);
            }
        }

        /// <summary>
        /// Every public static field that can be assigned is a parameter stored in the file.
        /// </summary>
        private static FieldInfo[] GetParameterFields()
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (FieldInfo field in typeof(ClsParameterControl).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!field.IsInitOnly && !field.IsLiteral)
                {
                    fields.Add(field);
                }
            }
            return fields.ToArray();
        }

        private static string GetParameterFile()
        {
            return Path.Combine(ClsGlobal.xmlConfigPath, ParameterFileName);
        }

        private static void ResetToDefaults()
        {
            foreach (FieldInfo field in GetParameterFields())
            {
                object value;
                if (defaultValues.TryGetValue(field.Name, out value))
                {
                    field.SetValue(null, value);
                }
            }
        }

        /// <summary>
        /// Reads every parameter present in the file; a missing or unreadable element keeps the
        /// field's current value. A missing file is created from the defaults.
        /// </summary>
        private static void LoadFromFile()
        {
            string fileName = GetParameterFile();
            if (!File.Exists(fileName))
            {
                ResetToDefaults();
                FillFileDirs();
                try
                {
                    XmlDocument newDoc = OpenDocument();
                    foreach (FieldInfo field in GetParameterFields())
                    {
                        SetElement(newDoc, field.Name, ToText(field.GetValue(null)));
                    }
                    SaveDocument(newDoc);
                }
                catch (Exception ex)
                {
                    // A folder that cannot be written to still leaves the defaults in use.
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001001", "参数文件无法建立", ex.Message, ClsGlobal.ConfigTypeName);
                }
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlElement root = doc.DocumentElement;
            foreach (FieldInfo field in GetParameterFields())
            {
                XmlNode node = root == null ? null : root.SelectSingleNode(field.Name);
                if (node == null)
                {
                    continue;
                }
                object value;
                if (TryConvert(node.InnerText, field.FieldType, out value))
                {
                    field.SetValue(null, value);
                }
            }
            FillFileDirs();
        }

        /// <summary>
        /// An empty save or send folder becomes the folder named after the used software under
        /// ClsGlobal.xmlConfigPath, as the parameter forms set it; like those forms, it is created
        /// when missing, because the list log and the exports write into it without checking.
        /// </summary>
        private static void FillFileDirs()
        {
            if (ssFileSaveDir == null || ssFileSaveDir.Trim().Length == 0)
            {
                ssFileSaveDir = Path.Combine(ClsGlobal.xmlConfigPath, defaultUsedSoftware ?? string.Empty);
                CreateFolder(ssFileSaveDir);
            }
            if (ssFileSendDir == null || ssFileSendDir.Trim().Length == 0)
            {
                ssFileSendDir = Path.Combine(ClsGlobal.xmlConfigPath, defaultUsedSoftware ?? string.Empty);
                CreateFolder(ssFileSendDir);
            }
        }

        private static void CreateFolder(string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception ex)
            {
                // A folder that cannot be made leaves the path as it is; the job that writes there reports it.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001003", "目录无法建立：" + folder, ex.Message, ClsGlobal.ConfigTypeName);
            }
        }

        /// <summary>
        /// The parameter file as it is now, or a new document with an empty root element.
        /// </summary>
        private static XmlDocument OpenDocument()
        {
            XmlDocument doc = new XmlDocument();
            string fileName = GetParameterFile();
            if (File.Exists(fileName))
            {
                doc.Load(fileName);
            }
            if (doc.DocumentElement == null)
            {
                doc.RemoveAll();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                doc.AppendChild(doc.CreateElement(RootElementName));
            }
            return doc;
        }

        private static void SetElement(XmlDocument doc, string name, string value)
        {
            XmlElement root = doc.DocumentElement;
            XmlNode node = root.SelectSingleNode(name);
            if (node == null)
            {
                node = doc.CreateElement(name);
                root.AppendChild(node);
            }
            node.InnerText = value;
        }

        private static void SaveDocument(XmlDocument doc)
        {
            string fileName = GetParameterFile();
            string folder = Path.GetDirectoryName(fileName);
            if (folder.Length > 0 && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                doc.Save(writer);
            }
        }

        /// <summary>
        /// Values are written culture-independently: invariant numbers, "true"/"false".
        /// </summary>
        private static string ToText(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is bool)
            {
                return XmlConvert.ToString((bool)value);
            }
            if (value is double)
            {
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is int)
            {
                return ((int)value).ToString(CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        private static bool TryConvert(string text, Type type, out object value)
        {
            value = null;
            if (type == typeof(string))
            {
                value = text ?? string.Empty;
                return true;
            }
            string trimmed = (text ?? string.Empty).Trim();
            if (type == typeof(int))
            {
                int i;
                if (int.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                {
                    value = i;
                    return true;
                }
                return false;
            }
            if (type == typeof(double))
            {
                double d;
                if (double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    value = d;
                    return true;
                }
                return false;
            }
            if (type == typeof(bool))
            {
                bool b;
                if (bool.TryParse(trimmed, out b))
                {
                    value = b;
                    return true;
                }
                return false;
            }
            return false;
        }

        #endregion
    }
}
