/*
 * Keeps field-mapping rows in the FileFormat table and its per-language copies, and turns those
 * rows into SQL text that reads, inserts and deletes data in an external table. Each row is keyed
 * by ctype plus cfieldName or nseqno and maps an internal field name to a column expression in
 * cCustField, with flags for data, display, import, export and number type. The query builders
 * first look up the target table and base condition stored under the ctype "<type>DB". They then
 * load the mapping through getFileFormat or getUsedFieldsFileFormat and join select lists,
 * filters, grouping and ordering as text. Writers copy one statement to the other language tables
 * by replacing the table name in the text, and getEspecialData reshapes values before insert
 * builders quote them.
 */
using System;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;
using DBAccess;
namespace Control.STK
{
	/// <summary>
	/// 格式化控制器
	/// </summary>
	public class ClsFileFormatControl
    {

        /// <summary>
        /// The string keys below are compared literally against stored rows and caller settings, so
        /// their spelling and case must match exactly; none of them is normalised anywhere in this
        /// class.
        /// </summary>
        public const string FILETYPE = "FILETYPE"; //读入类型
        public const string SEPARATER = "SEPARATER"; //分隔符
        public const string HASTITLE = "HASTITLE";//带标题行
        public const string QUOTE = "QUOTE";//带引号
        public const string NUMBEREXCEPT = "NUMBEREXCEPT";
        public const string ALLOWNULL = "ALLOWNULL";
        public const string FIXEDSEPARATER = "FIXEDSEPARATER";
        /// <summary>
        /// TABLENAME and CONDITION are cfieldName values read under the ctype "&lt;type&gt;DB" by
        /// getFileFormatValue. The cdisplayName of those rows supplies the source table and the
        /// base WHERE text for every query builder below.
        /// </summary>
        public const string TABLENAME = "TABLENAME";
        public const string CONDITION = "CONDITION";
        public const string SEPARATERCOMMA = ",";
        public const string SEPARATERAffiliate = ";";
        /// <summary>
        /// SEPARATERTAB, SEPARATERFASTENLEN and SEPARATERRETURN are the word forms getSeparator
        /// turns into a tab, the SEPARATERFASTENChar marker and a carriage return. The comma and
        /// semicolon entries are matched as the literal characters themselves.
        /// </summary>
        public const string SEPARATERTAB = "Tab";
        public const string SEPARATERFASTENLEN = "Fixed";
        public const string SEPARATERRETURN = "CR";
        /// <summary>
        /// Returned by getSeparator for the "Fixed" setting. Because getSeparator otherwise returns
        /// the first character of its input, a setting of plain "F" yields this same char.
        /// </summary>
        public const char SEPARATERFASTENChar = 'F';
        public const string FILETYPEEXCEL = "MS Excel";
        public const string FILETYPECSV = "CSV";
        public const string FILETYPETXT = "TXT";
        public const string FILETYPEXML = "XML";
        public const string FILETYPECLIPBOARD = "Clipboard";
        public const string FILETYPECURSOR = "Cursor";
        public const string FILETYPEDRUGXML = "DRUGXML";
        public const string FILETYPEWPSET = "WPS ET";
        public const string FILETYPEDBF = "DBF";
        public const string FILETYPEDRUGXML3 = "DRUGXML3";
        public const string FILETYPEDRUGXML3E = "DRUGXML3e";
        public const string FILETYPEDRUGXML4 = "DRUGXML4";
        public const string NUMBERDIGIT = "NUMBERDIGIT";
        /// <summary>
        /// cfieldName under the ctype "&lt;type&gt;SELECT" whose cdisplayName holds the connective
        /// text that getSelectCon places between filter terms.
        /// </summary>
        public const string SELECTCONSEPARATE = "CONSEPARATE";//条件连接符
        /// <summary>
        /// FILEBILLS, FILEGOODS and FILEEXPORT double as ctype values in FileFormat. Appending "DB"
        /// or "SELECT" gives the ctype of their settings rows, e.g. "GOODS" + "DB" = "GOODSDB".
        /// </summary>
        public const string FILEBILLS = "BILLS";
        public const string FILETABLETYPE = "TABLETYPE";
        public const string FILEFILEFORMAT = "FILEFORMAT";
        public const string FILEFILEFORMAT_EN = "FILEFORMAT_EN";
        public const string FILEGOODS = "GOODS";
        public const string FILEUSERS = "USERS";
        public const string FILESTOCK = "STOCK";
        public const string FILEVENDOR = "VENDOR";
        public const string FILECUSTOMER = "CUSTOMER";
        public const string FILESAVEDATA = "Scaninfo";
        public const string FILEASSET = "ASSET";
        public const string FILEASSETM = "ASSETM";
        public const string FILEBASEDATA = "BASEDATA";
        public const string FILEPRICES = "PRICES";
        public const string TYPESHOWTITLE = "SHOWTITLE";
        public const string FILECOLOR = "Color";
        public const string FILESIZE = "Cize";
        public const string FILEEXPORT = "EXPORT";
        public const string FILEEXPORT_2 = "EXPORT_2";
        /// <summary>
        /// Table names for the mapping and its language copies. Statements are moved between tables
        /// with string.Replace, and "FileFormat" is a prefix of every other name, so each step of a
        /// chain replaces the previous name: FileFormat to FileFormat_en, then FileFormat_en to
        /// FileFormat_zhCHT. Replacing "FileFormat" again in an already-suffixed statement would
        /// give "FileFormat_zhCHT_en". Replace acts on the whole text, so the name is also changed
        /// wherever it occurs inside the statement.
        /// </summary>
        public const string FILEFORMATNAME = "FileFormat";
        public const string FILEFORMATNAME_EN = "FileFormat_en";
        public const string FILEFORMATNAME_ZHCHT = "FileFormat_zhCHT";
        public const string FILEFORMATNAME_ES = "FileFormat_es";

        /// <summary>
        /// Converts one raw value according to a type flag. "Y" parses a number and formats it, "D"
        /// reparses a date string and reformats it, "N" pads the text. Any other flag returns data
        /// unchanged. The result is plain text that is not quoted yet; the insert builders quote it
        /// afterwards.
        /// </summary>
        public string getEspecialData(string data, string strisnumber, string strFormatStr, int numberlen)
        {
            string tempstr = string.Empty;
            tempstr = data;
            if (strisnumber.Equals("Y"))
            {
                double temptemper;
                try
                {
                    // double.Parse uses the current culture. Text that fails to parse becomes 0
                    // instead of throwing, so "abc" with numberlen 2 gives "0.00".
                    temptemper = double.Parse(tempstr);
                }
                catch
                {
                    temptemper = 0;
                }
                // A format string takes priority over numberlen. A format that ToString rejects is
                // logged and the value becomes "0", not the original text.
                if (strFormatStr != null && strFormatStr.Length > 0)
                {
                    try
                    {
                        tempstr = temptemper.ToString(strFormatStr);
                    }
                    catch (Exception ex)
                    {
                        ClsFormInfo.LogError(ex);
                        ClsFormInfo.LogInfo(strFormatStr + " format is error.");
                        tempstr = "0";
                    }
                }
                else
                {
                    // With no format string, numberlen n selects the fixed-point format "f" + n,
                    // so 12.5 with 2 gives "12.50". A negative numberlen, which both insert
                    // builders pass, skips conversion and returns the original text, even when
                    // parsing failed.
                    if (numberlen >= 0)
                    {
                        tempstr = temptemper.ToString("f" + numberlen.ToString());
                    }
                }
            }
            // The date branch acts only when a format string is given. The input length decides
            // which exact pattern is used to parse it, and every failure returns the original
            // data.
            if (strisnumber.Equals("D"))
            {
                if (strFormatStr != null && strFormatStr.Length > 0)
                {
                    System.DateTime temptemper;
                    // Ten or more characters must match "yyyy-MM-dd HH:mm:ss" exactly. A
                    // ten-character date without a time part fails the parse, is logged, and comes
                    // back unchanged.
                    if (tempstr.Length >= 10)
                    {
                        try
                        {
                            temptemper = System.DateTime.ParseExact(tempstr, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                            try
                            {
                                // A rejected output format falls back to the original data here,
                                // unlike the numeric branch, which falls back to "0".
                                tempstr = temptemper.ToString(strFormatStr);
                            }
                            catch (Exception ex)
                            {
                                ClsFormInfo.LogError(ex);
                                ClsFormInfo.LogInfo(strFormatStr + " format is error.");
                                tempstr = data;
                            }
                        }
                        catch (Exception ex)
                        {
                            ClsFormInfo.LogError(ex);
                            ClsFormInfo.LogInfo(tempstr + " datetime is error.");
                            tempstr = data;
                        }
                    }
                    else
                    {
                        // Exactly eight characters are read as the compact yyyyMMdd form. Lengths
                        // of nine, or below eight, fall through, and the data is returned as
                        // given.
                        if (tempstr.Length == 8)
                        {
                            try
                            {
                                temptemper = System.DateTime.ParseExact(tempstr, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                                try
                                {
                                    tempstr = temptemper.ToString(strFormatStr);
                                }
                                catch (Exception ex)
                                {
                                    ClsFormInfo.LogError(ex);
                                    ClsFormInfo.LogInfo(strFormatStr + " format is error.");
                                    tempstr = data;
                                }
                            }
                            catch (Exception ex)
                            {
                                ClsFormInfo.LogError(ex);
                                ClsFormInfo.LogInfo(tempstr + " datetime is error.");
                                tempstr = data;
                            }
                        }
                    }
                }
            }
            if (strisnumber.Equals("N"))
            {
                // The padding spec is a letter followed by a width, e.g. "L10" calls
                // FillStringLeft(text, 10) and "r4" calls FillString(text, 4) after ToUpper. The
                // rest must parse as an integer; int.Parse throws otherwise, and nothing here
                // catches it. A spec shorter than two characters, or with a first letter other
                // than L or R, leaves the text unchanged.
                if (strFormatStr != null && strFormatStr.Length >= 2)
                {
                    string leftflag = string.Empty;
                    string tempTitle = strFormatStr.Substring(0, 1).ToUpper(); //  R-right  L-left
                    int tempTitlelen = int.Parse(strFormatStr.Substring(1));
                    if (tempTitle.Equals("L"))
                    {
                        tempstr = ClsBitDataControl.FillStringLeft(tempstr, tempTitlelen);
                    }
                    if (tempTitle.Equals("R"))
                    {
                        tempstr = ClsBitDataControl.FillString(tempstr, tempTitlelen);
                    }
                }
            }
            return tempstr;
        }

        /// <summary>
        /// Runs three stored procedures named from the type, e.g. "GOODS" gives useOBM_GOODS,
        /// useOBM_GOODS_en and useOBM_GOODS_zhCHT. It then blanks cCustField on every non-displayed
        /// row of the three tables, for all types, because the update has no ctype filter. The
        /// blanking comes after the procedures, so any mapping they set on hidden rows is cleared
        /// as well. The Spanish table is not touched, and the update texts go through the same
        /// ExecuteSP call.
        /// </summary>
        public void useFileFormatDefaultSetting(string typename)
        {
            string cmdText = "useOBM_" + typename;
            ClsGlobal.objTempDataConnect.ExecuteSP(cmdText);
            cmdText = "useOBM_" + typename + "_en";
            ClsGlobal.objTempDataConnect.ExecuteSP(cmdText);
            cmdText = "useOBM_" + typename + "_zhCHT";
            ClsGlobal.objTempDataConnect.ExecuteSP(cmdText);
            cmdText = "update FileFormat set cCustField='' where bdisplayFlag<>'Y'";
            ClsGlobal.objTempDataConnect.ExecuteSP(cmdText);
            cmdText = "update FileFormat_en set cCustField='' where bdisplayFlag<>'Y'";
            ClsGlobal.objTempDataConnect.ExecuteSP(cmdText);
            cmdText = "update FileFormat_zhCHT set cCustField='' where bdisplayFlag<>'Y'";
            ClsGlobal.objTempDataConnect.ExecuteSP(cmdText);
        }

        /// <summary>
        /// Same naming scheme as useFileFormatDefaultSetting with the "clearOBM_" prefix. It covers
        /// the base, _en and _zhCHT procedures only and has no blanking step afterwards.
        /// </summary>
        public void clearFileFormatDefaultSetting(string typename)
        {
            string cmdText = "clearOBM_" + typename;
            ClsGlobal.objTempDataConnect.ExecuteSP(cmdText);
            cmdText = "clearOBM_" + typename + "_en";
            ClsGlobal.objTempDataConnect.ExecuteSP(cmdText);
            cmdText = "clearOBM_" + typename + "_zhCHT";
            ClsGlobal.objTempDataConnect.ExecuteSP(cmdText);
        }

        /// <summary>
        /// Empties the filter operator and value on every row of one type in all four tables, so
        /// getSelectCon then produces no terms for that type. The text is retargeted by chained
        /// Replace calls, each replacing the previous table name.
        /// </summary>
        public void clearFileFormatSelect(string typename)
        {
            string cmdText = "update FileFormat  set cOperator='',cReducedValue=''  where ctype=" + ClsCommon.GetSqlString(typename);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            cmdText = cmdText.Replace(FILEFORMATNAME_EN, FILEFORMATNAME_ZHCHT);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            cmdText = cmdText.Replace(FILEFORMATNAME_ZHCHT, FILEFORMATNAME_ES);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
        }

        /// <summary>
        /// Returns only rows that are both data fields and displayed, in nseqno order. Unlike the
        /// other readers, it picks the table from the name of ClsGlobal.AppCultureInfo instead of
        /// ClsGlobal.languagetype, so the two can disagree when those settings differ.
        /// </summary>
        public DataTable getUsedFieldsFileFormat(string typename)
        {
            string cmdText = "select *  from FileFormat where bDataFlag='Y' and bdisplayFlag='Y' and ctype=" + ClsCommon.GetSqlString(typename) + "order by nseqno";
            string tmpLangSetting = ClsGlobal.AppCultureInfo.Name.ToLower();
            // Examples of the culture test: an empty name, "zh-cn" or "zh-chs" keep FileFormat;
            // "zh-tw" goes to FileFormat_zhCHT; a name starting with "es" goes to FileFormat_es;
            // anything else, such as "en-us" or "fr-fr", goes to FileFormat_en.
            if (tmpLangSetting.Length != 0 && tmpLangSetting.IndexOf("zh-cn") < 0 && tmpLangSetting.IndexOf("zh-chs") < 0)
            {
                if (tmpLangSetting.IndexOf("zh-") >= 0)
                {
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ZHCHT);
                }
                else if (tmpLangSetting.StartsWith("es"))
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ES);
                else
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Returns every displayed row of the type in nseqno order, from the table that matches
        /// ClsGlobal.languagetype. Simplified Chinese and any value not listed read the base table.
        /// The query builders load their mappings through this method, so the columns they select
        /// depend on the current language setting.
        /// </summary>
        public DataTable getFileFormat(string typename)
        {
            string cmdText = "select *  from FileFormat where bdisplayFlag='Y' and ctype=" + ClsCommon.GetSqlString(typename) + "order by nseqno";
            switch (ClsGlobal.languagetype)
            {
                case (int)EnumLanguage.English:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                    break;
                case (int)EnumLanguage.Traditional_Chinese:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ZHCHT);
                    break;
                case (int)EnumLanguage.Spanish:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ES);
                    break;
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Returns all displayed SHOWTITLE rows with extra aliases: cfieldName as typeName,
        /// cdisplayName as menutitle, ctitle as subtitle, ccustfield as format, nimportLen as
        /// datatype and nimportindex as subtype. The source columns still come through a.*. Rows
        /// are sorted by field name, then by nimportIndex.
        /// </summary>
        public DataTable getFileFormatShowTitle()
        {
            string cmdText = "select a.*,cfieldName as typeName,cdisplayName as menutitle,ctitle as subtitle,ccustfield as format,nimportLen as datatype, nimportindex as subtype from FileFormat a where bdisplayFlag='Y' and ctype='SHOWTITLE'  order by Ctype,cfieldName,nimportIndex ";
            switch (ClsGlobal.languagetype)
            {
                case (int)EnumLanguage.English:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                    break;
                case (int)EnumLanguage.Traditional_Chinese:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ZHCHT);
                    break;
                case (int)EnumLanguage.Spanish:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ES);
                    break;
                default:
                    break;
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// When isLocal is true, keeps the rows marked for import. Otherwise it keeps the rows
        /// whose cCustField is non-empty, which are the ones mapped to an external column. This is
        /// the same split getSelectCon uses when it chooses between cfieldName and cCustField.
        /// </summary>
        public DataTable getFileFormatSelect(string typename, bool isLocal)
        {
            string cmdText = "select *  from FileFormat where bdisplayFlag='Y' and ctype=" + ClsCommon.GetSqlString(typename);
            if (isLocal)
            {
                cmdText = cmdText + " and  bimportFlag='Y'";
            }
            else
            {
                cmdText = cmdText + " and  cCustField<>'' ";
            }
            cmdText = cmdText + " order by nseqno";
            switch (ClsGlobal.languagetype)
            {
                case (int)EnumLanguage.English:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                    break;
                case (int)EnumLanguage.Traditional_Chinese:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ZHCHT);
                    break;
                case (int)EnumLanguage.Spanish:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ES);
                    break;
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Returns rows whose display flag is 'N', always from the base table whatever the
        /// language. A row with any other flag value is returned neither here nor by getFileFormat.
        /// </summary>
        public DataTable getHideFields(string typename)
        {
            string cmdText = "select *  from FileFormat where bdisplayFlag='N' and ctype=" + ClsCommon.GetSqlString(typename) + "order by nseqno";
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Writes the import and export flags, indexes and lengths, the custom field and the format
        /// string of one row, chosen by ctype and nseqno, into all four tables. ctitle goes only
        /// into the table of the current language, so titles stay per language while the mapping is
        /// shared. The method always returns 1, however many rows were changed.
        /// </summary>
        public int updateFileFormat(DataRow row)
        {
            string sqlWhere;
            string sqlNomalStr;
            string sqlTitle = ",ctitle=" + ClsCommon.GetSqlString(row["ctitle"].ToString());
            string sqlSubHead = "update FileFormat  set bimportFlag=" + ClsCommon.GetSqlString(row["bimportFlag"].ToString());
            string numberStr;
            numberStr = row["nimportIndex"].ToString();
            // An empty cell becomes 0 so the SET clause always has a value. Indexes pass through
            // ClsCommon.GetSqlString, while the lengths are added as bare text.
            if (numberStr.Length == 0)
                numberStr = "0";
            sqlSubHead = sqlSubHead + " ,nimportIndex=" + ClsCommon.GetSqlString(numberStr);
            numberStr = row["nimportLen"].ToString();
            if (numberStr.Length == 0)
                numberStr = "0";
            sqlSubHead = sqlSubHead + " ,nimportLen=" + numberStr;
            sqlSubHead = sqlSubHead + " ,bexportFlag=" + ClsCommon.GetSqlString(row["bexportFlag"].ToString());
            numberStr = row["nexportIndex"].ToString();
            if (numberStr.Length == 0)
                numberStr = "0";
            sqlSubHead = sqlSubHead + " ,nexportIndex=" + ClsCommon.GetSqlString(numberStr);
            numberStr = row["nexportLen"].ToString();
            if (numberStr.Length == 0)
                numberStr = "0";
            sqlSubHead = sqlSubHead + " ,nexportLen=" + numberStr;
            sqlSubHead = sqlSubHead + " ,cCustField=" + ClsCommon.GetSqlString(row["cCustField"].ToString());
            sqlSubHead = sqlSubHead + " ,cFormatStr=" + ClsCommon.GetSqlString(row["cFormatStr"].ToString());
            sqlWhere = " where ctype=" + ClsCommon.GetSqlString(row["ctype"].ToString()) + "   and nseqno=" + row["nseqno"].ToString();
            string tmepSqlStr = "";
            sqlNomalStr = sqlSubHead;
            // The table rename is applied to the SET part before the WHERE part is added, so the
            // ctype value in the WHERE clause is never altered by Replace. With languagetype
            // English, FileFormat is updated without a title, FileFormat_en with ctitle, and zhCHT
            // and es without one.
            tmepSqlStr = sqlNomalStr + ((ClsGlobal.languagetype == (int)EnumLanguage.Simplified_Chinese) ? sqlTitle : "") + sqlWhere;
            ClsGlobal.objTempDataConnect.DataExecute(tmepSqlStr);
            // Each table name is derived from the previous string, as described at the
            // FILEFORMATNAME constants, to avoid doubled suffixes.
            string tempSqlStr2 = sqlNomalStr.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            tmepSqlStr = tempSqlStr2 + ((ClsGlobal.languagetype == (int)EnumLanguage.English) ? sqlTitle : "") + sqlWhere;
            ClsGlobal.objTempDataConnect.DataExecute(tmepSqlStr);
            string tempSqlStr3 = tempSqlStr2.Replace(FILEFORMATNAME_EN, FILEFORMATNAME_ZHCHT);
            tmepSqlStr = tempSqlStr3 + ((ClsGlobal.languagetype == (int)EnumLanguage.Traditional_Chinese) ? sqlTitle : "") + sqlWhere;
            ClsGlobal.objTempDataConnect.DataExecute(tmepSqlStr);
            tmepSqlStr = tempSqlStr3.Replace(FILEFORMATNAME_ZHCHT, FILEFORMATNAME_ES) + ((ClsGlobal.languagetype == (int)EnumLanguage.Spanish) ? sqlTitle : "") + sqlWhere;
            ClsGlobal.objTempDataConnect.DataExecute(tmepSqlStr);
            return 1;
        }

        /// <summary>
        /// Updates the format string, import index and length of one SHOWTITLE-style row in the
        /// base and English tables only. ctitle and cdisplayName go into just one of the two
        /// tables, depending on the culture.
        /// </summary>
        public int updateFileFormatShowTitle(DataRow row)
        {
            string sqlWhere;
            string sqlNomalStr;
            string cmdText;
            string sqlTitle = ",ctitle=" + ClsCommon.GetSqlString(row["ctitle"].ToString()) + ",cdisplayName=" + ClsCommon.GetSqlString(row["cdisplayName"].ToString());
            string sqlSubHead = "update FileFormat  set cFormatStr=" + ClsCommon.GetSqlString(row["cFormatStr"].ToString());
            string numberStr;
            numberStr = row["nimportIndex"].ToString();
            if (numberStr.Length == 0)
                numberStr = "0";
            sqlSubHead = sqlSubHead + " ,nimportIndex=" + numberStr;
            numberStr = row["nimportLen"].ToString();
            if (numberStr.Length == 0)
                numberStr = "0";
            sqlSubHead = sqlSubHead + " ,nimportLen=" + numberStr;
            sqlWhere = " where ctype=" + ClsCommon.GetSqlString(row["ctype"].ToString()) + "   and nseqno=" + row["nseqno"].ToString();
            string tmpLangSetting = ClsGlobal.AppCultureInfo.Name;
            // If the culture name is non-empty and does not contain "zh-cn" in any case, the
            // titles go to FileFormat_en. If the name is empty or zh-cn, they go to FileFormat.
            // Unlike getUsedFieldsFileFormat, "zh-chs" and "zh-tw" count as non-Chinese here and
            // write the English table.
            if (tmpLangSetting.Length > 0 && tmpLangSetting.ToLower().IndexOf("zh-cn") < 0)
            {
                cmdText = sqlSubHead + sqlWhere;
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                // sqlSubHead is reassigned to its _en form. The WHERE text is added after the
                // rename, so its values are left as they are.
                sqlSubHead = sqlSubHead.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                cmdText = sqlSubHead + sqlTitle + sqlWhere;
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            }
            else
            {
                cmdText = sqlSubHead + sqlTitle + sqlWhere;
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                sqlSubHead = sqlSubHead.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                cmdText = sqlSubHead + sqlWhere;
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            }
            return 1;
        }

        /// <summary>
        /// Sets the display name, title and format of one SHOWTITLE row, chosen by cfieldName and
        /// nimportIndex, in the base table only. It follows the same single-space quoting rule as
        /// updateFileFormatValue and always returns 1.
        /// </summary>
        public int updateFileFormatShowNameTitle(string fieldname, int nimportIndex, string value, string value2, string value3)
        {
            string cmdText;
            string wrkStr = value;
            if (!wrkStr.Equals(" "))
            {
                wrkStr = ClsCommon.GetSqlString(value);
            }
            else
            {
                wrkStr = "'" + value + "'";
            }
            cmdText = "update  FileFormat set cdisplayName=" + wrkStr + " , ctitle=" + ClsCommon.GetSqlString(value2) + " , cFormatStr=" + ClsCommon.GetSqlString(value3) + " where  ctype='SHOWTITLE'  and cfieldName=" + ClsCommon.GetSqlString(fieldname) + " and nimportIndex=" + ClsCommon.GetSqlString(nimportIndex);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return 1;
        }

        /// <summary>
        /// Stores the filter operator and value that getSelectCon later reads for one row, chosen
        /// by ctype and nseqno, in all four tables. The return value is the base table's result
        /// only; the results for the language copies are ignored.
        /// </summary>
        public int updateFileFormatSELECT(DataRow row)
        {
            string sqlWhere;
            string cmdText;
            string sqlSubHead = "update FileFormat  set cOperator=" + ClsCommon.GetSqlString(row["cOperator"].ToString());
            sqlSubHead = sqlSubHead + " ,cReducedValue=" + ClsCommon.GetSqlString(row["cReducedValue"].ToString());
            sqlWhere = " where ctype=" + ClsCommon.GetSqlString(row["ctype"].ToString()) + "   and nseqno=" + row["nseqno"].ToString();
            cmdText = sqlSubHead + sqlWhere;
            int returnValue = ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            cmdText = cmdText.Replace(FILEFORMATNAME_EN, FILEFORMATNAME_ZHCHT);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            cmdText = cmdText.Replace(FILEFORMATNAME_ZHCHT, FILEFORMATNAME_ES);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return returnValue;
        }

        /// <summary>
        /// Returns cdisplayName, the first column of the first row; ctitle is selected but not
        /// returned. It always reads the base table. When the query gives null or no rows it
        /// returns an empty string, which the builders below treat as a missing setting. If several
        /// rows match, whichever comes first wins.
        /// </summary>
        public string getFileFormatValue(string typename, string fieldname)
        {
            string cmdText = "select cdisplayName,ctitle  from FileFormat where ctype=" + ClsCommon.GetSqlString(typename) + "and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            string tmpLangSetting = ClsGlobal.AppCultureInfo.Name;
            DataTable tmpTable = ClsGlobal.objTempDataConnect.DataQuery(cmdText);
            if (tmpTable != null && tmpTable.Rows.Count > 0)
            {
                return tmpTable.Rows[0][0].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets cdisplayName on every row matching ctype and cfieldName in FileFormat,
        /// FileFormat_en and FileFormat_zhCHT; the Spanish table is not part of the chain. It
        /// always returns 1.
        /// </summary>
        public int updateFileFormatValue(string typename, string fieldname, string value)
        {
            string cmdText;
            string wrkStr = value;
            // A value of exactly one space skips ClsCommon.GetSqlString and is wrapped in single
            // quotes by hand, so the stored text is that single space. The other single-value
            // writers below repeat this rule.
            if (!wrkStr.Equals(" "))
            {
                wrkStr = ClsCommon.GetSqlString(value);
            }
            else
            {
                wrkStr = "'" + value + "'";
            }
            cmdText = "update FileFormat  set cdisplayName=" + wrkStr + " where  ctype=" + ClsCommon.GetSqlString(typename) + " and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            cmdText = cmdText.Replace(FILEFORMATNAME_EN, FILEFORMATNAME_ZHCHT);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return 1;
        }

        /// <summary>
        /// Targets the base FileFormat table through the overload that takes a table name.
        /// </summary>
        public int updateFileFormatTitle(string typename, string fieldname, string value)
        {
            updateFileFormatTitle(FILEFORMATNAME, typename, fieldname, value);
            return 1;
        }
        /// <summary>
        /// tablename is placed directly into the statement, so it must be an existing table such as
        /// one of the FILEFORMATNAME constants. Only that one table is updated.
        /// </summary>
        public int updateFileFormatTitle(string tablename, string typename, string fieldname, string value)
        {
            string cmdText;
            string wrkStr = value;
            if (!wrkStr.Equals(" "))
            {
                wrkStr = ClsCommon.GetSqlString(value);
            }
            else
            {
                wrkStr = "'" + value + "'";
            }
            cmdText = "update  " + tablename + " set ctitle=" + wrkStr + " where  ctype=" + ClsCommon.GetSqlString(typename) + " and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return 1;
        }

        /// <summary>
        /// Targets the base table through the overload below.
        /// </summary>
        public int updateFileFormatNameTitle(string typename, string fieldname, string value)
        {
            updateFileFormatNameTitle(FILEFORMATNAME, typename, fieldname, value);
            return 1;
        }
        /// <summary>
        /// Writes the same quoted value into both cdisplayName and ctitle of all rows matching
        /// ctype and cfieldName in the given table.
        /// </summary>
        public int updateFileFormatNameTitle(string tablename, string typename, string fieldname, string value)
        {
            string cmdText;
            string wrkStr = value;
            if (!wrkStr.Equals(" "))
            {
                wrkStr = ClsCommon.GetSqlString(value);
            }
            else
            {
                wrkStr = "'" + value + "'";
            }
            cmdText = "update  " + tablename + " set cdisplayName=" + wrkStr + " , ctitle=" + wrkStr + " where  ctype=" + ClsCommon.GetSqlString(typename) + " and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return 1;
        }

        /// <summary>
        /// Sets bdisplayFlag in the base table only. A 'Y' makes the row visible to the base-table
        /// readers, and an 'N' moves it to getHideFields. The language copies keep whatever flag
        /// they had.
        /// </summary>
        public int updateFileFormatdisplayFlag(string typename, string fieldname, string value)
        {
            if (value.Equals(""))
            { }
            string cmdText;
            cmdText = "update FileFormat  set bdisplayFlag=" + ClsCommon.GetSqlString(value) + " where  ctype=" + ClsCommon.GetSqlString(typename) + " and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return 1;
        }

        /// <summary>
        /// Works as an update-or-insert decided by the base table alone. If updating cdisplayName
        /// there changes fewer than one row, a new row with nseqno 0 holding only ctype, cfieldName
        /// and cdisplayName is inserted into the base, _en and _zhCHT tables. Otherwise the update
        /// is repeated on _en and _zhCHT. The value always goes through ClsCommon.GetSqlString,
        /// with no single-space rule.
        /// </summary>
        public int updateFileFormatValueSELECT(string typename, string fieldname, string value)
        {
            string cmdText;
            string wrkStr = ClsCommon.GetSqlString(value);
            cmdText = "update FileFormat  set cdisplayName=" + wrkStr + " where  ctype=" + ClsCommon.GetSqlString(typename) + " and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            if (ClsGlobal.objTempDataConnect.DataExecute(cmdText) < 1)
            {
                cmdText = "insert into FileFormat (nseqno,ctype,cfieldName,cdisplayName) values(0," + ClsCommon.GetSqlString(typename) + "," + ClsCommon.GetSqlString(fieldname) + "," + wrkStr + ")";
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                // The copies get an insert even if they already hold a matching row, because only
                // the base table's count was checked.
                cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                cmdText = cmdText.Replace(FILEFORMATNAME_EN, FILEFORMATNAME_ZHCHT);
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            }
            else
            {
                cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                cmdText = cmdText.Replace(FILEFORMATNAME_EN, FILEFORMATNAME_ZHCHT);
                ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            }
            return 1;
        }

        /// <summary>
        /// Maps a separator setting to a char. Empty gives ';'; "Tab" gives '\t'; "Fixed" gives
        /// 'F'; "CR" gives '\r'. Anything else gives its first character, e.g. "|" gives '|' and
        /// "Pipe" gives 'P'.
        /// </summary>
        public char getSeparator(string strtemp)
        {
            if (strtemp.Length < 1)
                return ';';
            if (strtemp.Equals(","))
                return ',';
            if (strtemp.Equals(";"))
            {
                return ';';
            }
            if (strtemp.Equals(SEPARATERTAB))
            {
                return '\t';
            }
            if (strtemp.Equals(SEPARATERFASTENLEN))
            {
                return SEPARATERFASTENChar;
            }
            if (strtemp.Equals(SEPARATERRETURN))
            {
                return '\r';
            }
            return strtemp[0];
        }

        public static void checkunicode(string inputstr)
        {

        }

        /// <summary>
        /// Uses filetype directly as a table name with no filter, so "GOODS" gives "select * from
        /// GOODS".
        /// </summary>
        public string getLocalEmptySQLCommand(string filetype)
        {
            return "select * from " + filetype;
        }

        /// <summary>
        /// Builds the extra filter from the stored operator and value of each row in dt. It returns
        /// an empty string when ClsGlobal.defaultSelectDataSetting is false or when no row has both
        /// an operator and a value.
        /// </summary>
        public string getSelectCon(string filetype, DataTable dt, bool isLocal)
        {
            string selectcon = string.Empty;
            string selectcon2 = string.Empty;
            if (ClsGlobal.defaultSelectDataSetting == true)
            {
                string tempfield = filetype + "SELECT";
                // The connective comes from the "<type>SELECT" settings row. If it is empty, terms
                // are joined by spaces only.
                string con = getFileFormatValue(tempfield, SELECTCONSEPARATE);
                string tempStr;
                string tempOP;
                string tempValue;
                string xgettemper;
                int selectcount = 0;
                foreach (DataRow row in dt.Rows)
                {
                    tempOP = row["cOperator"].ToString();
                    tempValue = row["cReducedValue"].ToString();

                    tempStr = row["cfieldName"].ToString();
                    xgettemper = row["cCustField"].ToString();
                    // Rows need both an operator and a value. Both are joined as raw text, so the
                    // stored value must carry its own SQL quoting, e.g. cReducedValue "'A1'".
                    if (tempOP.Length > 0 && tempValue.Length > 0)
                    {
                        // Local filters use the internal field name. Remote filters need a mapped
                        // external column and use that column, so rows with no mapping are skipped
                        // on the remote side.
                        if (isLocal || (xgettemper.Length > 0))
                        {
                            selectcon2 = string.Empty;
                            if (isLocal)
                            {
                                selectcon2 = tempStr + tempOP + tempValue;
                            }
                            else
                            {
                                selectcon2 = xgettemper + tempOP + tempValue;
                            }
                            // Example: a local filter with cgoodsID "=" "'A1'", famount ">" "0"
                            // and connective "and" ends as " and (cgoodsID='A1'  and
                            // famount>0)".
                            if (selectcon.Length > 0)
                                selectcon = selectcon + "  " + con + "   " + selectcon2;
                            else
                                selectcon = selectcon2;
                            selectcount++;
                        }
                    }
                }
                // The leading " and (" lets the result be added straight onto a base condition
                // such as "1=1".
                if (selectcount > 0)
                {
                    selectcon = " and (" + selectcon + ")";
                }
            }
            return selectcon;
        }
        /// <summary>
        /// 生成读取数据的SQL语句
        /// </summary>
        /// <returns></returns>
        public string getSQLCommand(string filetype, bool hasSelect)
        {
            string tempField = filetype + "DB";
            string sqlCommand = string.Empty;
            string xtemp;
            string xtempf;
            string cmdText;
            int isearchfield = 0;
            int selectfields = 0;
            string tablename = getFileFormatValue(tempField, TABLENAME);
            if (tablename.Length == 0)
            {
                return string.Empty;
            }
            string condition = getFileFormatValue(tempField, CONDITION);
            // "1=1" stands in for a missing condition, so that later " and ..." terms always have
            // something to attach to.
            if (condition.Length == 0)
            {
                condition = "1=1";
            }
            DataTable dt = getFileFormat(filetype);

            foreach (DataRow row in dt.Rows)
            {
                // Each data row becomes "<expression> as <field>". A blank expression becomes 0
                // for number fields and '' for others, so the column still exists. Example:
                // cgoodsID mapped to "ItemCode" gives "ItemCode as cgoodsID", and an unmapped
                // numeric famount gives "0 as famount".
                if (row["bDataFlag"].ToString().Equals("Y"))
                {
                    xtemp = row["cfieldName"].ToString();
                    xtempf = row["cCustField"].ToString();
                    string isnumberflag = row["bisNumber"].ToString();
                    xtempf = xtempf.Trim();
                    if (isnumberflag.Equals("Y"))
                    {
                        if (xtempf.Length == 0)
                            xtempf = "0";
                    }
                    else
                    {
                        if (xtempf.Length == 0)
                            xtempf = "''";

                    }
                    cmdText = xtempf + " as " + xtemp;
                    if (selectfields > 0)
                        sqlCommand = sqlCommand + "," + cmdText;
                    else
                        sqlCommand = cmdText;
                    selectfields++;
                }
                isearchfield++;
            }
            if (selectfields == 0)
            {
                return string.Empty;
            }
            // Only the remote form of getSelectCon is used, so filters refer to the mapped
            // external columns.
            if (hasSelect == true)
            {
                condition = condition + getSelectCon(filetype, dt, false);
            }
            return "select " + sqlCommand + " from " + tablename + " where " + condition;
        }

        /// <summary>
        /// Builds a per-batch summary for goods matching an ID and/or barcode. It groups by the
        /// batch column and takes the earliest product date, the latest expiry date and the summed
        /// amount. Example: with cBatch as "Lot" and famount as "Qty", it starts "select Lot as
        /// Batch,min(...) as ProductDate,... sum(Qty ) as qty from ...".
        /// </summary>
        public string getconLOTSSQLCommand(string barcode, string selfID)
        {
            string filetype = FILEGOODS;
            string tempField = "GOODSDB";
            string sqlCommand = string.Empty;
            string xtempf = string.Empty;
            string gettemper = string.Empty;
            string cmdText;
            int isearchfield = 0;
            string tablename = getFileFormatValue(tempField, TABLENAME);
            if (tablename.Length == 0)
            {
                return string.Empty;
            }
            string condition = getFileFormatValue(tempField, CONDITION);
            string selectcon = string.Empty;
            if (condition.Length == 0)
            {
                condition = "1=1";
            }
            DataTable dt = getFileFormat(filetype);

            string groupby = String.Empty;
            DataRow[] rows = dt.Select("cfieldName='cgoodsID'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                // Filters are added only for non-empty arguments. When the key is not mapped, the
                // term compares '' with the argument, which never holds for a non-empty value, so
                // the query returns no rows.
                if (selfID.Length > 0)
                {
                    condition = condition + " and " + gettemper + " = " + ClsCommon.GetSqlString(selfID);
                }
            }
            else
            {
                if (selfID.Length > 0)
                {
                    condition = condition + " and  '' = " + ClsCommon.GetSqlString(selfID);
                }
            }
            rows = dt.Select("cfieldName='cbarcode'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                if (barcode.Length > 0)
                {
                    condition = condition + " and " + gettemper + " = " + ClsCommon.GetSqlString(barcode);
                }
            }
            else
            {
                if (barcode.Length > 0)
                {
                    condition = condition + " and '' = " + ClsCommon.GetSqlString(barcode);
                }
            }
            // When cBatch is unmapped, the query groups and orders by the constant '', collapsing
            // all rows into one group.
            rows = dt.Select("cfieldName='cBatch'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = gettemper + " as Batch";
                groupby = gettemper;
            }
            else
            {
                xtempf = "  '' as Batch";
                groupby = " '' ";
            }
            rows = dt.Select("cfieldName='cProductDate'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",min(" + gettemper + " ) as ProductDate";
            }
            else
            {
                xtempf = xtempf + ",'' as ProductDate ";
            }
            rows = dt.Select("cfieldName='cExpireDate'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as ExpireDate";
            }
            else
            {
                xtempf = xtempf + ",'' as ExpireDate ";
            }
            rows = dt.Select("cfieldName='famount'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",sum(" + gettemper + " ) as qty";
            }
            else
            {
                xtempf = xtempf + ", 0 as qty ";
            }
            return "select " + xtempf + " from " + tablename + " where " + condition + " group by " + groupby + " order by " + groupby;
        }
        /// <summary>
        /// Builds one summary row per bill, goods ID and barcode combination, with lot count,
        /// descriptive columns, prices and summed amount. It uses the same '' comparison rule for
        /// unmapped keys as getconLOTSSQLCommand.
        /// </summary>
        public string getconBILLSSQLCommand(string bill, string barcode, string selfID)
        {
            string filetype = FILEBILLS;
            string tempField = "BILLSDB";
            string sqlCommand = string.Empty;
            string xtempf = string.Empty;
            string gettemper = string.Empty;
            string cmdText;
            int isearchfield = 0;
            string tablename = getFileFormatValue(tempField, TABLENAME);
            if (tablename.Length == 0)
            {
                return string.Empty;
            }
            string condition = getFileFormatValue(tempField, CONDITION);
            string selectcon = string.Empty;
            if (condition.Length == 0)
            {
                condition = "1=1";
            }
            DataTable dt = getFileFormat(filetype);

            string groupby = String.Empty;
            DataRow[] rows = dt.Select("cfieldName='cBillNo'", "cfieldName");
            // groupby collects the mapped key columns in the order bill, goods ID, barcode. The
            // ORDER BY reuses that same list.
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = gettemper + " as BillNo";
                groupby = gettemper;
                if (bill.Length > 0)
                {
                    condition = condition + " and " + gettemper + " = " + ClsCommon.GetSqlString(bill);
                }
            }
            else
            {
                xtempf = "  '' as BillNo";
                if (bill.Length > 0)
                {
                    condition = condition + " and  '' = " + ClsCommon.GetSqlString(bill);
                }
            }
            rows = dt.Select("cfieldName='cgoodsID'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ", " + gettemper + " as goodsID";
                if (groupby.Length > 0)
                    groupby = groupby + "," + gettemper;
                else
                    groupby = gettemper;
                if (selfID.Length > 0)
                {
                    condition = condition + " and " + gettemper + " = " + ClsCommon.GetSqlString(selfID);
                }
            }
            else
            {
                xtempf = xtempf + ",  '' as goodsID";
                if (selfID.Length > 0)
                {
                    condition = condition + " and  '' = " + ClsCommon.GetSqlString(selfID);
                }
            }
            rows = dt.Select("cfieldName='cbarcode'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ", " + gettemper + " as barcode";
                if (groupby.Length > 0)
                    groupby = groupby + "," + gettemper;
                else
                    groupby = gettemper;
                if (barcode.Length > 0)
                {
                    condition = condition + " and " + gettemper + " = " + ClsCommon.GetSqlString(barcode);
                }
            }
            else
            {
                xtempf = xtempf + ", '' as barcode";
                if (barcode.Length > 0)
                {
                    condition = condition + " and '' = " + ClsCommon.GetSqlString(barcode);
                }
            }
            rows = dt.Select("cfieldName='cBatch'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                // lotcount counts the rows whose batch value is neither null nor empty, e.g.
                // batches "A", "" and null give 1. A blank or missing batch mapping gives a
                // constant 0.
                if (gettemper.Trim().Length > 0)
                {
                    xtempf = xtempf + ",sum(case when  " + gettemper + " is null or " + gettemper + "='' then 0 else 1 end) as lotcount";
                }
                else
                {
                    xtempf = xtempf + ",  0 as lotcount ";
                }
            }
            else
            {
                xtempf = xtempf + ",  0 as lotcount ";
            }
            // Descriptive and price columns are wrapped in max so that each group returns a single
            // value; the amount is wrapped in sum.
            rows = dt.Select("cfieldName='cgoodsname'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as goodsname";
            }
            else
            {
                xtempf = xtempf + ",  '' as goodsname ";
            }
            rows = dt.Select("cfieldName='cspec'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as spec";
            }
            else
            {
                xtempf = xtempf + ",  '' as spec ";
            }
            rows = dt.Select("cfieldName='cunits'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as units";
            }
            else
            {
                xtempf = xtempf + ",  '' as units ";
            }
            rows = dt.Select("cfieldName='finprice'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as inprice";
            }
            else
            {
                xtempf = xtempf + ", 0 as inprice ";
            }
            rows = dt.Select("cfieldName='foutprice_1'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as outprice";
            }
            else
            {
                xtempf = xtempf + ", 0 as outprice ";
            }
            rows = dt.Select("cfieldName='foutprice_2'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as outprice2";
            }
            else
            {
                xtempf = xtempf + ", 0 as outprice2 ";
            }
            rows = dt.Select("cfieldName='famount'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",sum(" + gettemper + " ) as qty";
            }
            else
            {
                xtempf = xtempf + ", 0 as qty ";
            }
            return "select " + xtempf + " from " + tablename + " where " + condition + " group by " + groupby + " order by " + groupby;
        }
        /// <summary>
        /// Builds one summary row per goods ID and barcode. It adds product date and remark to the
        /// columns used by getconBILLSSQLCommand and has no bill key.
        /// </summary>
        public string getconGOODSSQLCommand(string barcode, string selfID)
        {
            string filetype = FILEGOODS;
            string tempField = "GOODSDB";
            string sqlCommand = string.Empty;
            string xtempf = string.Empty;
            string gettemper = string.Empty;
            string cmdText;
            int isearchfield = 0;
            string tablename = getFileFormatValue(tempField, TABLENAME);
            if (tablename.Length == 0)
            {
                return string.Empty;
            }
            string condition = getFileFormatValue(tempField, CONDITION);
            string selectcon = string.Empty;
            if (condition.Length == 0)
            {
                condition = "1=1";
            }
            DataTable dt = getFileFormat(filetype);

            string groupby = String.Empty;
            DataRow[] rows = dt.Select("cfieldName='cgoodsID'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = gettemper + " as goodsID";
                groupby = gettemper;
                if (selfID.Length > 0)
                {
                    condition = condition + " and " + gettemper + " = " + ClsCommon.GetSqlString(selfID);
                }
            }
            else
            {
                xtempf = "  '' as goodsID";
                if (selfID.Length > 0)
                {
                    condition = condition + " and  '' = " + ClsCommon.GetSqlString(selfID);
                }
            }
            rows = dt.Select("cfieldName='cbarcode'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ", " + gettemper + " as barcode";
                if (groupby.Length > 0)
                    groupby = groupby + "," + gettemper;
                else
                    groupby = gettemper;
                if (barcode.Length > 0)
                {
                    condition = condition + " and " + gettemper + " = " + ClsCommon.GetSqlString(barcode);
                }
            }
            else
            {
                xtempf = xtempf + ", '' as barcode";
                if (barcode.Length > 0)
                {
                    condition = condition + " and '' = " + ClsCommon.GetSqlString(barcode);
                }
            }
            rows = dt.Select("cfieldName='cBatch'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                if (gettemper.Trim().Length > 0)
                {
                    xtempf = xtempf + ",sum(case when  " + gettemper + " is null or " + gettemper + "='' then 0 else 1 end) as lotcount";
                }
                else
                {
                    xtempf = xtempf + ",  0 as lotcount ";
                }
            }
            else
            {
                xtempf = xtempf + ",  0 as lotcount ";
            }
            rows = dt.Select("cfieldName='cgoodsname'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as goodsname";
            }
            else
            {
                xtempf = xtempf + ",  '' as goodsname ";
            }
            rows = dt.Select("cfieldName='cspec'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as spec";
            }
            else
            {
                xtempf = xtempf + ",  '' as spec ";
            }
            rows = dt.Select("cfieldName='cunits'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                xtempf = xtempf + ",max(" + gettemper + " ) as units";
            }
            else
            {
                xtempf = xtempf + ",  '' as units ";
            }
            rows = dt.Select("cfieldName='finprice'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                // An expression that contains "(" is used as written, without a max wrapper, so a
                // mapping can supply its own aggregate: "avg(Cost)" gives "avg(Cost)  as inprice",
                // while "Cost" gives "max(Cost ) as inprice". Any parenthesis triggers this, not
                // only aggregate calls.
                if (gettemper.IndexOf("(") >= 0)
                {
                    xtempf = xtempf + "," + gettemper + "  as inprice";
                }
                else
                {
                    xtempf = xtempf + ",max(" + gettemper + " ) as inprice";
                }
            }
            else
            {
                xtempf = xtempf + ", 0 as inprice ";
            }
            rows = dt.Select("cfieldName='foutprice_1'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                if (gettemper.IndexOf("(") >= 0)
                {
                    xtempf = xtempf + "," + gettemper + "  as outprice";
                }
                else
                {
                    xtempf = xtempf + ",max(" + gettemper + " ) as outprice";
                }
            }
            else
            {
                xtempf = xtempf + ", 0 as outprice ";
            }
            rows = dt.Select("cfieldName='foutprice_2'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                if (gettemper.IndexOf("(") >= 0)
                {
                    xtempf = xtempf + "," + gettemper + "  as outprice2";
                }
                else
                {
                    xtempf = xtempf + ",max(" + gettemper + " ) as outprice2";
                }
            }
            else
            {
                xtempf = xtempf + ", 0 as outprice2 ";
            }


            rows = dt.Select("cfieldName='cProductDate'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                if (gettemper.IndexOf("(") >= 0)
                {
                    xtempf = xtempf + "," + gettemper + "  as ProductDate";
                }
                else
                {
                    xtempf = xtempf + ",max(" + gettemper + " ) as ProductDate";
                }
            }
            else
            {
                xtempf = xtempf + ", '' as ProductDate ";
            }
            rows = dt.Select("cfieldName='cremark'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                if (gettemper.IndexOf("(") >= 0)
                {
                    xtempf = xtempf + "," + gettemper + "  as remark";
                }
                else
                {
                    xtempf = xtempf + ",max(" + gettemper + " ) as remark";
                }
            }
            else
            {
                xtempf = xtempf + ", '' as remark ";
            }
            rows = dt.Select("cfieldName='famount'", "cfieldName");
            if (rows.Length != 0)
            {
                gettemper = rows[0]["cCustField"].ToString();
                // The amount follows the same rule, with sum as the default wrapper instead of
                // max.
                if (gettemper.IndexOf("(") >= 0)
                {
                    xtempf = xtempf + "," + gettemper + "  as qty";
                }
                else
                {
                    xtempf = xtempf + ",sum(" + gettemper + " ) as qty";
                }
            }
            else
            {
                xtempf = xtempf + ", 0 as qty ";
            }
            return "select " + xtempf + " from " + tablename + " where " + condition + " group by " + groupby + " order by " + groupby;
        }
        /// <summary>
        /// Plain goods rows filtered by barcode, ID and lot, with the length-based ordering of
        /// ordertype 0.
        /// </summary>
        public string getGOODSSQLCommand(string barcode, string selfID, string lotNo)
        {
            return getDATASSQLCommand(FILEGOODS, barcode, selfID, lotNo, string.Empty, string.Empty, string.Empty, 0);
        }
        /// <summary>
        /// Builds an unaggregated SELECT of every data field for a type. It is filtered by barcode,
        /// ID, lot, bill, one extra field/value pair and the stored filters, and ordered by the key
        /// columns.
        /// </summary>
        public string getDATASSQLCommand(string filetype, string barcode, string selfID, string lotNo, string bill, string selectfield, string selectvalue, int ordertype)
        {
            string tempField = filetype + "DB";
            string sqlCommand = string.Empty;
            string sqlfield = string.Empty;
            string xtempf = string.Empty;
            string gettemper = string.Empty;
            string cmdText;
            int isearchfield = 0;
            int selectfields = 0;
            string tablename = getFileFormatValue(tempField, TABLENAME);
            if (tablename.Length == 0)
            {
                return string.Empty;
            }
            string condition = getFileFormatValue(tempField, CONDITION);
            string ordercon = string.Empty;
            if (condition.Length == 0)
            {
                condition = "1=1";
            }
            DataTable dt = getFileFormat(filetype);
            xtempf = string.Empty;
            gettemper = string.Empty;
            // Up to two key columns are taken from the barcode and ID names, in cfieldName order.
            // The first becomes xtempf and the second gettemper, and a missing or blank one
            // becomes the literal ''.
            DataRow[] rows = dt.Select("cfieldName='cbarcode' or cfieldName='cgoodsID' or cfieldName='barcode' or cfieldName='PluCode'", "cfieldName");
            if (rows.Length != 0)
            {
                xtempf = rows[0]["cCustField"].ToString();
            }
            if (rows.Length > 1)
            {
                gettemper = rows[1]["cCustField"].ToString();
            }
            if (xtempf.Trim().Length == 0)
                xtempf = "''";
            if (gettemper.Trim().Length == 0)
                gettemper = "''";
            // The barcode may match either key column, so one value finds rows by barcode or by
            // goods ID.
            if (barcode.Length > 0)
            {
                condition = condition + " and (" + xtempf + "=" + ClsCommon.GetSqlString(barcode) + " or " + gettemper + "=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            if (rows.Length != 0)
            {
                ordercon = "  ";
                if (rows.Length != 0)
                {
                    // With ordertype 0, each key orders by length first, then by the text with
                    // hyphens changed to commas, so "A9" (length 2) sorts before "A10" (length 3).
                    // Any other ordertype orders by the plain column.
                    if (ordertype == 0)
                    {
                        ordercon = ordercon + " len(" + xtempf + "),replace(" + xtempf + ",'-',',')";
                    }
                    else
                    {
                        ordercon = ordercon + xtempf;
                    }
                }
                if (rows.Length > 1)
                {
                    if (ordertype == 0)
                    {
                        ordercon = ordercon + ", len(" + gettemper + "),replace(" + gettemper + ",'-',',')";
                    }
                    else
                    {
                        ordercon = ordercon + ", " + gettemper;
                    }
                }
                // Bill data is ordered by bill number first. If neither bill field is mapped,
                // xtempf still holds the first key column, which is then repeated at the front of
                // the list.
                if (filetype.Equals(FILEBILLS))
                {
                    rows = dt.Select("cfieldName='cBillNo' or cfieldName='BillNo'", "cfieldName");
                    if (rows.Length != 0)
                    {
                        xtempf = rows[0]["cCustField"].ToString();
                    }
                    ordercon = xtempf + "," + ordercon;
                }

                // With no key column mapped, ordercon stays empty and the query has no ORDER BY.
                ordercon = " order by " + ordercon;
            }
            foreach (DataRow row in dt.Rows)
            {
                if (row["bDataFlag"].ToString().Equals("Y"))
                {
                    xtempf = row["cfieldName"].ToString();
                    gettemper = row["cCustField"].ToString();
                    string isnumberflag = row["bisNumber"].ToString();
                    gettemper = gettemper.Trim();
                    if (isnumberflag.Equals("Y"))
                    {
                        if (gettemper.Length == 0)
                            gettemper = "0";
                    }
                    else
                    {
                        if (gettemper.Length == 0)
                            gettemper = "''";
                    }
                    cmdText = gettemper + " as " + xtempf;
                    if (selectfields > 0)
                        sqlCommand = sqlCommand + "," + cmdText;
                    else
                        sqlCommand = cmdText;
                    if (selfID.Length > 0)
                    {
                        if (xtempf.Equals("cgoodsID") || xtempf.Equals("PluCode"))
                        {
                            condition = condition + "and " + gettemper + "=" + ClsCommon.GetSqlString(selfID);
                        }
                    }
                    if (lotNo.Length > 0)
                    {
                        if (xtempf.Equals("cBatch"))
                        {
                            condition = condition + "and " + gettemper + "=" + ClsCommon.GetSqlString(lotNo);
                        }
                    }
                    if (bill.Length > 0)
                    {
                        if (xtempf.Equals("cBillNo") || xtempf.Equals("BillNo"))
                        {
                            condition = condition + "and " + gettemper + "=" + ClsCommon.GetSqlString(bill);
                        }
                    }
                    selectfields++;
                }
                isearchfield++;
            }
            if (selectfields == 0)
            {
                return string.Empty;
            }
            // The extra pair filters on the mapped column of selectfield. A field name with no
            // mapping row adds no term.
            if (selectfield.Length > 0 && selectvalue.Length > 0)
            {
                rows = dt.Select("cfieldName=" + ClsCommon.GetSqlString(selectfield), "cfieldName");
                if (rows.Length != 0)
                {
                    xtempf = rows[0]["cCustField"].ToString();
                    condition = condition + "and " + xtempf + "=" + ClsCommon.GetSqlString(selectvalue);
                }
            }
            // The stored filters are always applied here, unlike getSQLCommand, which applies them
            // only when asked.
            condition = condition + getSelectCon(filetype, dt, false);
            return "select " + sqlCommand + " from " + tablename + " where " + condition + ordercon;
        }

        /// <summary>
        /// Builds an INSERT for the export table from one scan record. Only data fields with a
        /// mapped column take part, and the column list and value list stay in the same order.
        /// </summary>
        public string getINSERTSQLCommand(ClsScanInfo obj)
        {
            string filetype = FILEEXPORT;
            string tempField = "EXPORTDB";
            string sqlCommand = string.Empty;
            string sqlField = string.Empty;
            string xtempf = string.Empty;
            string gettemper = string.Empty;
            string xValue = string.Empty;
            string xType;
            int isearchfield = 0;
            int selectfields = 0;
            string tablename = getFileFormatValue(tempField, TABLENAME);
            if (tablename.Length == 0)
            {
                // A missing export table is logged with an error code and yields an empty string,
                // which callers must treat as nothing to run.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005003", "getINSERTSQL发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return string.Empty;
            }
            string condition = getFileFormatValue(tempField, CONDITION);

            if (condition.Length == 0)
            {
            }
            DataTable dt = getFileFormat(filetype);
            foreach (DataRow row in dt.Rows)
            {
                if (row["bDataFlag"].ToString().Equals("Y"))
                {

                    xtempf = row["cfieldName"].ToString();
                    gettemper = row["cCustField"].ToString();
                    xType = row["bisNumber"].ToString();
                    gettemper = gettemper.Trim();
                    string cFormatStr = row["cFormatStr"].ToString();
                    if (gettemper.Length > 0)
                    {
                        // Defaults apply when obj is null or the field name is not listed below: 0
                        // for number fields and '' for others.
                        xValue = "''";
                        if (xType.Equals("Y"))
                        {
                            xValue = "0";
                        }
                        else
                        {
                            xValue = "''";
                        }
                        if (obj != null)
                        {
                            // Every flag except "N" is formatted through getEspecialData with the
                            // row's format string and then quoted, so numbers become quoted text
                            // too. Example: a "D" field "Receive" with format "yyyyMMdd" is
                            // written as "yyyy-MM-dd HH:mm:ss", parsed back by getEspecialData,
                            // and reformatted.
                            if (!xType.Equals("N"))
                            {

                                if (xtempf.Equals("Amount"))
                                {
                                    xValue = obj.nAmount.ToString();
                                }
                                else if (xtempf.Equals("Price"))
                                {
                                    xValue = obj.nPrice.ToString();
                                }
                                else if (xtempf.Equals("Optime"))
                                {
                                    xValue = obj.cOPTime;
                                }
                                else if (xtempf.Equals("Receive"))
                                {
                                    xValue = obj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss");
                                }
                                else if (xtempf.Equals("SumAmount"))
                                {
                                    xValue = obj.nSumAmount.ToString();
                                }
                                xValue = getEspecialData(xValue, xType, cFormatStr, -1);
                                xValue = ClsCommon.GetSqlString(xValue);
                            }
                            else
                            {
                                // For "N" fields, text members are quoted, while Amount, Price and
                                // Channel go in as bare numbers. Names not listed keep the ''
                                // default.
                                if (xtempf.Equals("SelfID"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cSelfID);
                                }
                                else if (xtempf.Equals("Barcode"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cBarcode);
                                }
                                else if (xtempf.Equals("ProductDate"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cProductDate);
                                }
                                else if (xtempf.Equals("ExpireDate"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cExpireDate);
                                }
                                else if (xtempf.Equals("MachineNo"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cMachineNo);
                                }
                                else if (xtempf.Equals("Batch"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cBatch);
                                }
                                else if (xtempf.Equals("Amount"))
                                {
                                    xValue = obj.nAmount.ToString();
                                }
                                else if (xtempf.Equals("Price"))
                                {
                                    xValue = obj.nPrice.ToString();
                                }
                                else if (xtempf.Equals("Optime"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cOPTime);
                                }
                                else if (xtempf.Equals("Receive"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.dtReceive);
                                }
                                else if (xtempf.Equals("Channel"))
                                {
                                    xValue = obj.nChannel.ToString();
                                }
                                else if (xtempf.Equals("Port"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.nPort.ToString());
                                }
                                else if (xtempf.Equals("Type"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.nType);
                                }

                                else if (xtempf.Equals("SubType"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.nSubType);
                                }
                                else if (xtempf.Equals("Bill"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cBill);
                                }

                                else if (xtempf.Equals("Operator"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cOperator);
                                }
                                else if (xtempf.Equals("Stock"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cStock);
                                }

                                else if (xtempf.Equals("Comrade"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cComrade);
                                }
                                else if (xtempf.Equals("Remark1"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cRemark1);
                                }
                                else if (xtempf.Equals("Remark2"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cRemark2);
                                }
                                else if (xtempf.Equals("Remark3"))
                                {
                                    xValue = ClsCommon.GetSqlString(obj.cRemark3);
                                }
                            }
                        }
                        // The mapped column and its value are added at the same position, so the
                        // n-th column always pairs with the n-th value.
                        if (selectfields > 0)
                        {
                            sqlField = sqlField + "," + gettemper;
                            sqlCommand = sqlCommand + "," + xValue;
                        }
                        else
                        {

                            sqlField = gettemper;
                            sqlCommand = xValue;
                        }

                        selectfields++;

                    }
                }
                isearchfield++;
            }
            if (selectfields == 0)
            {
                return string.Empty;
            }
            return "insert into " + tablename + "( " + sqlField + ") values ( " + sqlCommand + ")";
        }


        /// <summary>
        /// Builds the same kind of export INSERT from a DataRow instead of a scan record. Values
        /// are read by internal field name, and the field list comes from getUsedFieldsFileFormat,
        /// so only displayed data fields in the culture's table are used.
        /// </summary>
        public string getINSERTSQLCommand2(DataRow valuerow)
        {
            string filetype = FILEEXPORT;
            string tempField = "EXPORTDB";
            string sqlCommand = string.Empty;
            string sqlField = string.Empty;
            string xtempf = string.Empty;
            string gettemper = string.Empty;
            string xValue = string.Empty;
            string xType;
            int isearchfield = 0;
            int selectfields = 0;
            string tablename = getFileFormatValue(tempField, TABLENAME);
            if (tablename.Length == 0)
            {
                return string.Empty;
            }
            string condition = getFileFormatValue(tempField, CONDITION);

            if (condition.Length == 0)
            {
            }
            DataTable dt = getUsedFieldsFileFormat(filetype);
            foreach (DataRow row in dt.Rows)
            {
                if (row["bDataFlag"].ToString().Equals("Y"))
                {

                    xtempf = row["cfieldName"].ToString();
                    gettemper = row["cCustField"].ToString();
                    xType = row["bisNumber"].ToString();
                    gettemper = gettemper.Trim();
                    string cFormatStr = row["cFormatStr"].ToString();
                    if (gettemper.Length > 0)
                    {
                        xValue = "''";
                        if (xType.Equals("Y"))
                        {
                            xValue = "0";
                        }
                        else
                        {
                            xValue = "''";
                        }

                        if (!xType.Equals("N"))
                        {
                            // valuerow must contain a column for every such field; the DataRow
                            // indexer throws for a missing column name. Flags other than "N" are
                            // formatted as in getINSERTSQLCommand before quoting.
                            xValue = valuerow[xtempf].ToString();
                            xValue = getEspecialData(xValue, xType, cFormatStr,-1);
                            xValue = ClsCommon.GetSqlString(xValue);
                        }
                        else
                        {
                            // "N" fields are quoted directly, with no formatting.
                            xValue = ClsCommon.GetSqlString(valuerow[xtempf].ToString());
                        }

                        if (selectfields > 0)
                        {
                            sqlField = sqlField + "," + gettemper;
                            sqlCommand = sqlCommand + "," + xValue;
                        }
                        else
                        {

                            sqlField = gettemper;
                            sqlCommand = xValue;
                        }

                        selectfields++;

                    }
                }
                isearchfield++;
            }
            if (selectfields == 0)
            {
                return string.Empty;
            }
            return "insert into " + tablename + "( " + sqlField + ") values ( " + sqlCommand + ")";
        }


        /// <summary>
        /// Deletes every row of the export table with no condition. It returns an empty string when
        /// no export table is configured.
        /// </summary>
        public string getDeleteSQLCommand()
        {
            string tempField = "EXPORTDB";
            string sqlCommand = string.Empty;
            string tablename = getFileFormatValue(tempField, TABLENAME);
            if (tablename.Length == 0)
            {
                return string.Empty;
            }
            return "delete from " + tablename;
        }


        /// <summary>
        /// Returns displayed rows of one type and field, ordered by nimportindex. The first six
        /// characters of cFormatStr are split into one-character flag columns, so "YNYNNY" gives
        /// showStock 'Y', showcomrade 'N', useprices 'Y', FirstPrice 'N', SecondPrice 'N',
        /// checkBill 'Y'. Three constant blank title columns are added.
        /// </summary>
        public DataTable getFileFormatShowTitle(string typename, string fieldname)
        {
            string cmdText = "select a.* " + ",mid(cFormatStr,1,1)  as showStock" + ",mid(cFormatStr,2,1)  as showcomrade" + ",mid(cFormatStr,3,1)  as useprices" + ",mid(cFormatStr,4,1)  as FirstPrice" + ",mid(cFormatStr,5,1)  as SecondPrice" + ",mid(cFormatStr,6,1)  as checkBill " + ",'  '  as comradetitle" + ",'   '  as FirstPricetitle" + ",'   '  as SecondPricetitle" + " from FileFormat a where bdisplayFlag='Y' and ctype=" + ClsCommon.GetSqlString(typename) + "and cfieldName=" + ClsCommon.GetSqlString(fieldname) + "order by nimportindex";
            switch (ClsGlobal.languagetype)
            {
                case (int)EnumLanguage.English:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                    break;
                case (int)EnumLanguage.Traditional_Chinese:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ZHCHT);
                    break;
                case (int)EnumLanguage.Spanish:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ES);
                    break;
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Same flag split as the overload above, but rows are chosen by nImportLen and
        /// nImportIndex. These are the columns the parameterless getFileFormatShowTitle exposes as
        /// datatype and subtype, so its rows can be looked up here by those two numbers.
        /// </summary>
        public DataTable getFileFormatShowTitle(string typename, int type, int subtype)
        {
            string cmdText = "select a.* " + ",mid(cFormatStr,1,1)  as showStock" + ",mid(cFormatStr,2,1)  as showcomrade" + ",mid(cFormatStr,3,1)  as useprices" + ",mid(cFormatStr,4,1)  as FirstPrice" + ",mid(cFormatStr,5,1)  as SecondPrice" + ",mid(cFormatStr,6,1)  as checkBill " + ",'  '  as comradetitle" + ",'   '  as FirstPricetitle" + ",'   '  as SecondPricetitle" + " from FileFormat a where bdisplayFlag='Y' and ctype=" + ClsCommon.GetSqlString(typename) + "and nImportLen=" + ClsCommon.GetSqlString(type) + "and nImportIndex=" + ClsCommon.GetSqlString(subtype) + " order by nimportindex";
            switch (ClsGlobal.languagetype)
            {
                case (int)EnumLanguage.English:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                    break;
                case (int)EnumLanguage.Traditional_Chinese:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ZHCHT);
                    break;
                case (int)EnumLanguage.Spanish:
                    cmdText = cmdText.Replace(FILEFORMATNAME, FILEFORMATNAME_ES);
                    break;
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }


    }
}
