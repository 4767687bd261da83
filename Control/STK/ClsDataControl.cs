/*
 * Loads an external data file into a database table named after the file type, then offers passes
 * that rewrite or prune the imported rows. importdata reads the "<filetype>IN" format settings and
 * hands the file to the Excel, delimited/fixed-width text or DBF reader. Each reader takes the
 * column layout, which is the format rows with bimportFlag='Y' sorted by nimportIndex then nseqno,
 * and turns every source record into one INSERT. Excel and text go through insertDataInfo, while
 * DBF builds its statement inline. Every statement runs on the shared
 * ClsGlobal.objTempDataConnect, and updateZJF, updateDX, updateGoodsIMAGE and deleteGoodsRepeat
 * work in place on rows already in a table.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using Boundary.BRATANIA;
using Control.CAM;
using DBAccess.EAI;
using Control.STK;
using System.Windows.Forms;

namespace Control.STK
{
    /// <summary>
    /// Adds import logic on top of ClsDataOPControl; its only own state is objFileFormatControl,
    /// which supplies both format settings and column layouts.
    /// </summary>
    public class ClsDataControl : ClsDataOPControl
    {

        #region 数据文件导入
        /// <summary>
        /// Returns a localized resource message rather than a flag; any failure in the chosen
        /// reader, or a FILETYPE setting matching none of the four names, yields the failure
        /// message.
        /// </summary>
        public String importdata(String filetype, String filename)
        {

            // The settings for a file type are stored under its name with "IN" appended, while the
            // column layout is read later by the bare file type.
            String strfrom = filetype + "IN";

            String strFileType = objFileFormatControl.getFileFormatValue(strfrom, "FILETYPE");
            String strSeparater = objFileFormatControl.getFileFormatValue(strfrom, "SEPARATER");
            // The char produced here reaches ImportText, where 'F' switches GetDataFormatDatas to
            // fixed-width slicing instead of splitting.
            char separator = objFileFormatControl.getSeparator(strSeparater);

            // Only an exact "Y" means the first record is a header; anything else imports every
            // record.
            bool HasTitle = objFileFormatControl.getFileFormatValue(strfrom, "HASTITLE").Equals("Y");

            bool bret = false;
            // The comparisons are exact and case-sensitive, and CSV and TXT share the same text
            // reader with the configured separator.
            if (strFileType.Equals("MS Excel"))
            {
                bret = ImportExcel(filetype, filename, HasTitle);
            }
            if (strFileType.Equals("CSV"))
            {
                bret = ImportText(filetype, filename, HasTitle, separator);
            }
            if (strFileType.Equals("TXT"))
            {
                bret = ImportText(filetype, filename, HasTitle, separator);
            }
            if (strFileType.Equals("DBF"))
            {
                bret = ImportDBF(filetype, filename);
            }

            if (bret)
                return BRATENO.Properties.CommResource.rsImportSuccess;
            else
                return BRATENO.Properties.CommResource.rsImportFail;
        }

        /// <summary>
        /// Chooses a sheet, loads it into a DataTable, converts letter column indexes in the layout
        /// to numbers, then copies each sheet row into vals and inserts it through insertDataInfo.
        /// </summary>
        private bool ImportExcel(String filetype, String filename, bool hastitle)
        {
            string[] vals;
            string value;
            int nfailcount = 0;
            int nright = 0;

            // nbegin starts one higher when a header exists and is only used to pump window
            // messages every 100 rows.
            int nbegin = 1;
            int colid = 0;

            if (hastitle)
            {
                nbegin = 2;
            }

            try
            {
                DataTable ExcelSheets = ClsNPOIControl.getExcelSheets(filename);
                if (ExcelSheets == null)
                {
                    return false;
                }

                //当sheet有2个或者2个以上的时候使用窗体让用户选择！
                String SheetName = "";
                // A single sheet is used directly; with several, a modal picker appears and
                // cancelling it ends the import with false.
                if (ExcelSheets.Rows.Count == 1)
                {
                    SheetName = ExcelSheets.Rows[0][0].ToString().Trim();
                }
                else
                {
                    Boundary.BRATANIA.FrmShowSelect frmShowSelect = new Boundary.BRATANIA.FrmShowSelect();
                    frmShowSelect.setData(ExcelSheets, 0);
                    frmShowSelect.ShowDialog();
                    if (frmShowSelect.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        SheetName = frmShowSelect.selectvalue;
                    }
                    else
                    {
                        return false;
                    }
                }

                // The header flag goes to ExcelToDataTable, so every row of dt is treated as data
                // here and no row is skipped.
                DataTable dt = ClsNPOIControl.ExcelToDataTable(filename, SheetName, hastitle);
                int degree = dt.Columns.Count;

                // The layout table is fetched once so that the letter-to-number rewrite below
                // changes the same rows that the later Select returns.
                DataTable dtin = objFileFormatControl.getFileFormat(filetype);

                //实现将导入字段为字母的转成数值
                foreach (DataRow dr in dtin.Select("bimportFlag='Y'", "nimportIndex,nseqno"))
                {
                    // Only the first character decides whether the index is a column letter; an
                    // empty index makes this indexing throw, which the catch turns into false.
                    Int16 num = System.Text.Encoding.ASCII.GetBytes(dr["nimportIndex"].ToString())[0];
                    if ((num >= 97 && num <= 122) || (num >= 65 && num <= 90))
                    {
                        char[] strChArray = dr["nimportIndex"].ToString().ToUpper().ToCharArray();
                        int iSeq = 0;
                        for (int i = 0; i < strChArray.Length; i++)
                        {
                            // Base-26 letter arithmetic: "A" gives 1, "Z" gives 26, and "AB" gives
                            // (1*26)+2 = 28, matching the 1-based numeric indexes that
                            // insertDataInfo expects.
                            iSeq += ((int)strChArray[i] - 65 + 1) * (int)Math.Pow(26, strChArray.Length - i - 1);
                        }
                        dr["nimportIndex"] = iSeq;

                    }
                }

                DataRow[] rows = dtin.Select("bimportFlag='Y'", "nimportIndex,nseqno");
                if (rows.Length == 0)
                {
                    return false;
                }

                // The buffer holds the larger of the sheet width and the layout size so every
                // layout position has a slot.
                vals = new string[Math.Max(degree, rows.Length)];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if ((nbegin % 100) == 0)
                    {
                        Application.DoEvents();
                    }

                    colid = 0;
                    value = string.Empty;
                    // colid advances with j, so after the loop it equals the buffer size; with 5
                    // sheet columns and 7 layout rows, positions 5 and 6 become empty strings and
                    // 7 is passed as the value count.
                    for (int j = 0; j < Math.Max(degree, rows.Length); j++)
                    {
                        if (colid >= degree)
                        {
                            value = string.Empty;
                        }
                        else
                        {
                            value = dt.Rows[i][colid].ToString();
                        }

                        value = value.Trim();
                        vals[colid] = value;
                        colid++;
                    }

                    if (colid > 0)
                    {
                        if (insertDataInfo(filetype, rows, vals, colid) > 0)
                        {
                            nright++;
                        }
                        else
                        {
                            nfailcount++;
                        }
                    }

                    nbegin++;
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
            }
            if (nright > 0)
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Reads the file line by line, skips the header line if present, splits each line with
        /// GetDataFormatDatas and inserts it through insertDataInfo.
        /// </summary>
        private bool ImportText(String filetype, String filename, bool hastitle, char separator)
        {

            // Encoding.Default is the system's default code page, so files saved in another
            // encoding are decoded with it anyway.
            Encoding encoder = Encoding.Default;
            StreamReader objs = null;
            try
            {
                // An unopenable file is logged and reported as false before the layout is even
                // read.
                objs = new StreamReader(filename, encoder);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }

            DataRow[] rows = objFileFormatControl.getFileFormat(filetype).Select("bimportFlag='Y'", "nimportIndex,nseqno");
            if (rows.Length == 0)
            {
                return false;
            }

            String strlinedata = string.Empty;
            int colid;
            String[] data = new String[1];

            int nfailcount = 0;
            int nright = 0;
            int rowid = 0;

            strlinedata = objs.ReadLine();
            try
            {
                // Reading stops at the first empty line as well as at end of file, so records
                // after a blank line are not imported.
                while ((null != strlinedata) && ((strlinedata.Length > 0)))
                {
                    // DoEvents every 100 lines lets the window repaint while the import runs on
                    // the calling thread.
                    if ((rowid % 100) == 0)
                    {
                        Application.DoEvents();
                    }

                    // With a header, only the very first line (rowid 0) is skipped.
                    if (!hastitle || rowid != 0)
                    {
                        // data is replaced by the callee; in delimited mode its length, the field
                        // count of that line, becomes the value count for insertDataInfo.
                        colid = GetDataFormatDatas(rows, separator, strlinedata, ref data);
                        if (colid > 0)
                        {
                            if (insertDataInfo(filetype, rows, data, colid) > 0)
                            {
                                nright++;
                            }
                            else
                            {
                                nfailcount++;
                            }
                        }
                    }

                    rowid++;
                    strlinedata = objs.ReadLine();
                }

            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // The reader is closed on both normal exit and exception.
                objs.Close();
            }

            if (nright > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Builds each INSERT inline instead of using insertDataInfo, so bDataFlag filtering, quote
        /// stripping and date trimming are not applied here.
        /// </summary>
        private bool ImportDBF(string filetype, string filename)
        {
            clsDBFParser objDBFParser = new clsDBFParser();
            DataRow[] rows = objFileFormatControl.getFileFormat(filetype).Select("bimportFlag='Y'", "nimportIndex,nseqno");
            if (rows.Length == 0)
            {
                return false;
            }

            string strName, strValue;
            string strSQL = string.Empty;
            string strField = string.Empty;
            string strSegment = string.Empty;
            int nfailcount = 0;
            int colid = 0;
            int nright = 0;

            // The parser is opened outside the try, but the finally below closes it whether the
            // loop ends normally or throws.
            objDBFParser.opendbf(filename);

            try
            {
                for (int i = 0; i < objDBFParser.dbstr.reCord; i++)
                {
                    // Record i must be loaded before its field values are read from
                    // objDBFParser.dbf.
                    objDBFParser.read_fileds(i);
                    colid = 0;

                    foreach (DataRow dr in rows)
                    {
                        strName = dr["cfieldName"].ToString();
                        // Here nimportIndex must be a plain 1-based number; a letter index makes
                        // int.Parse throw and the import returns false.
                        strValue = objDBFParser.dbf[int.Parse(dr["nimportIndex"].ToString()) - 1].value;

                        // Numeric fields: empty becomes 0, text that IsSqlNumber accepts goes in
                        // unquoted, and anything else is quoted, so "12.5" stays 12.5 but "12,5"
                        // is inserted as a quoted string.
                        if (dr["bisNumber"].ToString().Equals("Y"))
                        {
                            if (strValue.Length == 0)
                            {
                                strValue = "0";
                            }
                            else if (!IsSqlNumber(strValue))
                            {
                                strValue = ClsCommon.GetSqlString(strValue);
                            }
                        }
                        else
                        {
                            strValue = ClsCommon.GetSqlString(strValue);
                        }

                        // colid is reset per record, so the first field restarts both lists and
                        // later fields are appended after a comma.
                        if (colid > 0)
                        {
                            strField = strField + "," + strName;
                            strSegment = strSegment + "," + strValue;
                        }
                        else
                        {
                            strField = strName;
                            strSegment = strValue;
                        }
                        colid++;
                    }

                    strSQL = "Insert into " + filetype + " (" + strField + ") ";
                    strSQL = strSQL + "values ( " + strSegment + ")";

                    // A negative result from DataExecute counts as a failure, and any failure
                    // makes the whole import return false.
                    if (ClsGlobal.objTempDataConnect.DataExecute(strSQL) < 0)
                    {
                        nfailcount++;
                    }

                    nright++;
                }
            }
            catch (Exception Exp)
            {
                ClsFormInfo.LogError(Exp);
                return false;
            }
            finally
            {
                objDBFParser.close();
            }
            if (nfailcount > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns how many values were produced and replaces values; an empty line or empty layout
        /// returns 0 and leaves values untouched.
        /// </summary>
        public int GetDataFormatDatas(DataRow[] rows, char separator, string strData, ref string[] values)
        {
            if ((strData == null) || (strData.Length == 0))
            {
                return 0;
            }
            if (rows.Length == 0)
            {
                return 0;
            }

            // Any separator except 'F' splits the whole line, so the count follows the line, not
            // the layout; Split does no quote handling, and surrounding quotes are removed later
            // by insertDataInfo.
            if (!separator.Equals('F'))
            {
                values = strData.Split(separator);
                return values.Length;
            }

            // Fixed-width mode: each layout row, in sort order, takes nimportLen characters from a
            // running offset, so lengths 3 and 5 on "ABC12345X" give "ABC" and "12345" and the
            // rest is ignored.
            values = new string[rows.Length];

            int i = 0;
            int nleth;
            int nstartpos = 0;


            i = 0;
            nstartpos = 0;
            foreach (DataRow dr in rows)
            {
                nleth = int.Parse(dr["nimportLen"].ToString());
                string strvalue = ClsBitDataControl.getSubString(strData, nstartpos, nleth);
                strvalue = strvalue.Trim();
                values[i] = strvalue;
                nstartpos += nleth;
                i++;
            }
            return i;
        }

        /// <summary>
        /// Same value pipeline as insertDataInfo, but always inserts into Goods and skips the
        /// decimal-comma conversion; returns 0 on success, 1 when nothing was selected, 2 on
        /// failure.
        /// </summary>
        public int insertGoodsInfo2(DataRow[] rows, string[] values, int valueslen)
        {
            if (rows.Length == 0)
            {
                return 1;
            }

            String strSQL = string.Empty;
            String field = string.Empty;
            String strValue = string.Empty;

            int colid = 0;
            int filleddata = 0;

            string strName;
            string objValue;
            int id = 0;

            colid = 0;
            filleddata = 0;
            try
            {
                foreach (DataRow dr in rows)
                {
                    // Only layout rows with bDataFlag 'Y' become columns; colid counts every row
                    // but takes no part in the statement.
                    if (dr["bDataFlag"].ToString().Equals("Y"))
                    {

                        strName = dr["cfieldName"].ToString();

                        try
                        {
                            // A non-numeric index falls back to 1, the first value; an index below
                            // 1 or beyond valueslen drops that column without error.
                            id = int.Parse(dr["nimportIndex"].ToString());
                        }
                        catch
                        {
                            id = 1;
                        }
                        if (((id - 1) >= valueslen) || ((id - 1) < 0))
                        {
                            continue;
                        }

                        objValue = values[id - 1];
                        objValue = objValue.Replace("\"", "");
                        objValue = objValue.Trim();

                        if (dr["bisNumber"].ToString().Equals("Y"))
                        {
                            if (objValue.Length == 0)
                            {
                                objValue = "0";
                            }
                            else if (!IsSqlNumber(objValue))
                            {
                                objValue = ClsCommon.GetSqlString(objValue);
                            }
                        }
                        else
                        {
                            // For these date columns a midnight time part " 00:00:00" is removed
                            // so only the date text is stored.
                            if ((strName.Equals("cProductDate"))
                                || (strName.Equals("cExpireDate"))
                                || (strName.Equals("ProductDate"))
                                || (strName.Equals("ExpireDate")))
                            {
                                if (objValue.Length > 0)
                                {
                                    objValue = objValue.Replace(" 00:00:00", "");
                                }
                            }
                            objValue = ClsCommon.GetSqlString(objValue);
                        }

                        if (filleddata > 0)
                        {
                            field = field + "," + strName;
                            strValue = strValue + "," + objValue;
                        }
                        else
                        {
                            field = strName;
                            strValue = objValue;
                        }
                        filleddata++;
                    }
                    colid++;
                }

                if (filleddata == 0)
                {
                    return 1;
                }

                strSQL = "Insert into Goods (" + field + ") ";
                strSQL = strSQL + "values ( " + strValue + ")";

                if (ClsGlobal.objTempDataConnect.DataExecute(strSQL) < 0)
                {
                    return 2;
                }

            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSQL);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Inserts one record into the table named by filetype, mapping each layout row to
        /// values[nimportIndex-1]; returns 0 on success, 1 when the layout is empty or no column
        /// was filled, 2 when execution fails or throws.
        /// </summary>
        public int insertDataInfo(string filetype, DataRow[] rows, string[] values, int valueslen)
        {
            if (rows.Length == 0)
            {
                return 1;
            }


            String strSQL = string.Empty;
            String field = string.Empty;
            String strValue = string.Empty;

            int colid = 0;
            int filleddata = 0;

            string strName;
            string objValue;
            int id = 0;

            colid = 0;
            filleddata = 0;
            try
            {
                foreach (DataRow dr in rows)
                {
                    if (dr["bDataFlag"].ToString().Equals("Y"))
                    {

                        strName = dr["cfieldName"].ToString();

                        try
                        {
                            id = int.Parse(dr["nimportIndex"].ToString());
                        }
                        catch
                        {
                            id = 1;
                        }
                        if (((id - 1) >= valueslen) || ((id - 1) < 0))
                        {
                            continue;
                        }

                        objValue = values[id - 1];
                        objValue = objValue.Replace("\"", "");
                        objValue = objValue.Trim();
                        // Only when defaultLocalLanguage is "iso-8859-1" do these four price and
                        // amount fields get commas turned into points, so "12,50" becomes "12.50",
                        // passes IsSqlNumber and is inserted unquoted.
                        if (!ClsGlobal.defaultLocalLanguage.Equals("default"))
                        {
                            if (ClsGlobal.defaultLocalLanguage.Equals("iso-8859-1"))
                            {
                                if ((strName.Equals("finprice"))
                                || (strName.Equals("foutprice_1"))
                                || (strName.Equals("foutprice_2"))
                                || (strName.Equals("famount")))
                                {
                                    objValue = objValue.Replace(",", ".");
                                }
                            }
                        }

                        // Same numeric rule as the DBF reader: empty gives 0, invariant numbers
                        // stay unquoted, other text is quoted.
                        if (dr["bisNumber"].ToString().Equals("Y"))
                        {
                            if (objValue.Length == 0)
                            {
                                objValue = "0";
                            }
                            else if (!IsSqlNumber(objValue))
                            {
                                objValue = ClsCommon.GetSqlString(objValue);
                            }
                        }
                        else
                        {
                            if ((strName.Equals("cProductDate"))
                                || (strName.Equals("cExpireDate"))
                                || (strName.Equals("ProductDate"))
                                || (strName.Equals("ExpireDate")))
                            {
                                if (objValue.Length > 0)
                                {
                                    objValue = objValue.Replace(" 00:00:00", "");
                                }
                            }
                            objValue = ClsCommon.GetSqlString(objValue);
                        }

                        if (filleddata > 0)
                        {
                            field = field + "," + strName;
                            strValue = strValue + "," + objValue;
                        }
                        else
                        {
                            field = strName;
                            strValue = objValue;
                        }
                        filleddata++;
                    }
                    colid++;
                }

                if (filleddata == 0)
                {
                    return 1;
                }

                // filetype doubles as the table name, so the import table must be named exactly
                // like the file type.
                strSQL = "Insert into " + filetype + " (" + field + ") ";
                strSQL = strSQL + "values ( " + strValue + ")";

                if (ClsGlobal.objTempDataConnect.DataExecute(strSQL) < 0)
                {
                    return 2;
                }

            }
            catch (Exception ex)
            {
                // The SQL is logged as far as it was built; if the exception came before the
                // statement was assembled, the logged text is empty.
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSQL);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Inserts one goods record with a fixed set of twelve columns; every value, prices and
        /// amount included, goes through GetSqlString. Returns 0 on success and 2 on failure.
        /// </summary>
        public int insertGoodsInfo(Entity.STK.ClsGoodsInfo Aobj)
        {
            try
            {
                string strSQL = "Insert into Goods (cID,cgoodsID, cbarcode, cBatch,cgoodsname, cspec, cunits, finprice, foutprice_1, foutprice_2, famount, cremark) ";
                strSQL += "values ( ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.cID) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.cgoodsID) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.cbarcode) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.cBatch) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.cgoodsname) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.cspec) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.cunits) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.finprice) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.foutprice_1) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.foutprice_2) + ", ";
                strSQL = strSQL + ClsCommon.GetSqlString(Aobj.famount) + ", ";
                strSQL += ClsCommon.GetSqlString(Aobj.cRemark);
                strSQL += ")";

                if (ClsGlobal.objTempDataConnect.DataExecute(strSQL) < 0)
                {
                    return 2;
                }

            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// 生成拼音缩写字段
        /// </summary>
        public int updateZJF(String filetype, String fieldname, String field2name)
        {
            // Only rows whose zjf is still null are processed; each gets GetChineseSpell of
            // field2name, written back by matching fieldname, so a non-unique key updates every
            // row sharing it. Results of the individual updates are ignored.
            string strsql = "select * from " + filetype + " where zjf is null ";
            DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(strsql);
            if (dt == null)
            {
                return -1;
            }

            string strzjf = string.Empty;
            string id = string.Empty;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    id = dr[fieldname].ToString();
                    strzjf = ClsChSFirstControl.GetChineseSpell(dr[field2name].ToString());
                    strsql = "update " + filetype + " set zjf=" + ClsCommon.GetSqlString(strzjf) + " where " + fieldname + "=" + ClsCommon.GetSqlString(id);
                    ClsGlobal.objTempDataConnect.DataExecute(strsql);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }

        public int updateDX(String filetype, String filename)
        {
            try
            {
                // Uppercases the named column in every row of the table through the SQL UCASE
                // function; here the filename parameter is a column name.
                string strsql = "update " + filetype + " set " + filename + " = ucase(" + filename + ")";
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }


        public int updateGoodsIMAGE(String filetype, String path)
        {
            // Distinct values let one UPDATE rewrite all rows sharing an image path at once.
            string strsql = "select  distinct imagepath  from " + filetype + " where imagepath is not null and imagepath<>'' ";

            DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(strsql);
            if (dt == null)
            {
                return -1;
            }

            string oldvalue = string.Empty;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    oldvalue = (dr["imagepath"].ToString());
                    // Replace removes every occurrence of path, not just a leading one: with path
                    // "C:\img\" the value "C:\img\a.jpg" becomes "a.jpg".
                    string newvalue = oldvalue.Replace(path, "");
                    strsql = "update " + filetype + " set imagepath = " + ClsCommon.GetSqlString(newvalue) + " where imagepath = " + ClsCommon.GetSqlString(oldvalue);
                    ClsGlobal.objTempDataConnect.DataExecute(strsql);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }



        public int deleteGoodsRepeat()
        {
            //删除重复数据
            string strsql = "select ID,PluCode,barcode from Goods order by PluCode,barcode,ID desc ";
            DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(strsql);
            if (dt == null)
            {
                return -1;
            }

            string objvalue = string.Empty;
            string plucode = string.Empty;
            string barcode = string.Empty;
            string oldvalue = string.Empty;
            string oldvalue2 = string.Empty;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    plucode = dr["PluCode"].ToString();
                    barcode = dr["barcode"].ToString();
                    objvalue = dr["ID"].ToString();
                    if ((oldvalue.Equals(plucode)) && (oldvalue2.Equals(barcode)))
                    {
                        // ID is inserted unquoted, so this statement expects a numeric ID column.
                        strsql = "delete from Goods where ID=" + objvalue;
                        ClsGlobal.objTempDataConnect.DataExecute(strsql);
                    }
                    else
                    {
                        oldvalue = plucode;
                        oldvalue2 = barcode;
                    }
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Decides whether a value can be written unquoted; invariant culture with
        /// NumberStyles.Float accepts "12.5", "-3" and "1e3" but rejects "1,000" and "12,5", which
        /// are then quoted as text.
        /// </summary>
        private static bool IsSqlNumber(string value)
        {
            decimal number;
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        /// <summary>
        /// One instance per object, shared by importdata and all three readers.
        /// </summary>
        private ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();
    }
}
