/*
 * Exports a DataTable of scan records to HSSF (.xls) workbooks through NPOI, to delimited or
 * fixed-width text, XML, DBF, the clipboard, or through clsKeyBoard.SetCharTokeyboard. Most
 * exporters get their column layout from objFileFormatControl.getFileFormat(filetype), keeping
 * rows with bexportFlag='Y' sorted by nexportIndex and then nseqno. They read options such as
 * NUMBERDIGIT, NUMBEREXCEPT, QUOTE and FIXEDSEPARATER from the section filetype+"OUT". For each
 * layout row, a value comes from the data column named cfieldName when bDataFlag is "Y", is
 * trimmed by getChangeBarcode when that name contains "barcode" (in every layout-driven exporter
 * except ExportCursor), and is then formatted by getEspecialData. Errors inside the main try
 * blocks are logged with ClsFormInfo.LogError and turned into a false result.
 */
using System;
using System.Data;
using System.IO;
using Boundary.BRATANIA;
using DBAccess.EAI;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;             
using System.Windows.Forms;
using System.Xml;
namespace Control
{
    namespace STK
    {
        /// <summary>
        /// Its only state is one ClsFileFormatControl, so the export methods are independent calls.
        /// The file-based ones replace any existing target rather than appending to it.
        /// </summary>
        public class ClsFileOPControl
        {
            /// <summary>
            /// The single source of layout and formatting for the layout-driven exports:
            /// getFileFormat supplies the field rows, getFileFormatValue the section options,
            /// getSeparator the fixed-width gap character and getEspecialData the final value
            /// formatting. It is protected, so a subclass can use or replace the instance.
            /// </summary>
            protected ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();
/// <summary>
/// 根据系统配置的返厂平台校验规则，转换条码
/// </summary>
/// <param name="barcode"></param>
/// <returns></returns>
            private string getChangeBarcode(string barcode)
            {
                // Applies up to four trims in a fixed order, each active only when its ClsGlobal
                // setting is above zero: keep the leftmost LeftUseNum characters, drop LeftCutNum
                // from the left, keep the rightmost RightUseNum, then drop RightCutNum from the
                // right. Example with settings 10, 2, 0, 1 and "ABCDEFGHIJKLMN": keep 10 gives
                // "ABCDEFGHIJ", cut 2 gives "CDEFGHIJ", the right keep is off, and cut 1 gives
                // "CDEFGHI".
                string tmpBarcode = barcode;
                if (ClsGlobal.defaultBarcodeLeftUseNum > 0)
                {
                    // A keep step leaves a barcode that is already no longer than its limit
                    // unchanged.
                    if (tmpBarcode.Length > ClsGlobal.defaultBarcodeLeftUseNum)
                    {
                        tmpBarcode = tmpBarcode.Substring(0,ClsGlobal.defaultBarcodeLeftUseNum);
                    }
                }
                if (ClsGlobal.defaultBarcodeLeftCutNum > 0)
                {
                    if (tmpBarcode.Length > ClsGlobal.defaultBarcodeLeftCutNum)
                    {
                        tmpBarcode = tmpBarcode.Substring(ClsGlobal.defaultBarcodeLeftCutNum, tmpBarcode.Length-ClsGlobal.defaultBarcodeLeftCutNum);
                    }
                    else
                    {
                        // Unlike the keep steps, a cut step whose count is equal to or larger than
                        // the remaining length returns an empty barcode at once. For example,
                        // cutting 3 from "ABC" returns an empty string and skips the later steps.
                        return string.Empty;
                    }
                }
                if (ClsGlobal.defaultBarcodeRightUseNum > 0)
                {
                    if (tmpBarcode.Length > ClsGlobal.defaultBarcodeRightUseNum)
                    {
                        // Keeps the last RightUseNum characters: with 4 and "CDEFGHIJ" the start
                        // index is 8 - 4 = 4, giving "GHIJ".
                        tmpBarcode = tmpBarcode.Substring(tmpBarcode.Length - ClsGlobal.defaultBarcodeRightUseNum, ClsGlobal.defaultBarcodeRightUseNum);
                    }
                }
                if (ClsGlobal.defaultBarcodeRightCutNum > 0)
                {
                    if (tmpBarcode.Length > ClsGlobal.defaultBarcodeRightCutNum)
                    {
                        tmpBarcode = tmpBarcode.Substring(0, tmpBarcode.Length - ClsGlobal.defaultBarcodeRightCutNum);
                    }
                    else
                    {
                        // Same empty result as the left cut when removing RightCutNum characters
                        // would leave nothing.
                        return string.Empty;
                    }
                }
                return tmpBarcode;
            }
           
            /// <summary>
            /// This base version writes nothing and reports success. Because it is virtual, a
            /// subclass can override it.
            /// </summary>
            public virtual bool ExportText(string filename, DataTable dtData)
            {
                return true;
            }

            /// <summary>
            /// Supplies ',' as the separator and forwards to the five-argument ExportExcel, so the
            /// result is an HSSF workbook laid out by filetype.
            /// </summary>
            public bool ExportWPSET(string filename, bool hastitle, DataTable dtData,string filetype)
            {
                return ExportExcel(filename, hastitle, ',', dtData,filetype);
            }
            /// <summary>
            /// Convenience overload that supplies ',' and forwards to the five-argument version.
            /// </summary>
            public bool ExportExcel(string filename, bool hastitle, DataTable dtData,string filetype)
            {
                return ExportExcel(filename, hastitle, ',', dtData,filetype);
            }

            /// <summary>
            /// Writes one sheet: an optional title row built from ctitle, then one row per data row
            /// with one bordered string cell per layout row. The target file is deleted first. If
            /// that fails, the method logs the error and returns false before building anything.
            /// </summary>
            public bool ExportExcel(string filename, bool hastitle, char speratechar, DataTable dtData,string filetype)
            {
                //先删除文件
                try
                {
                    // File.Delete throws for a file that is open elsewhere or read-only. That case
                    // is logged and ends the call with false.
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                try
                {
                    HSSFWorkbook mWorkBook = new HSSFWorkbook();
                    HSSFSheet mSheet = mWorkBook.CreateSheet() as HSSFSheet;
                    // These are the layout rows with bexportFlag='Y', sorted by nexportIndex and
                    // then nseqno. Their order fixes the column order in the title row and in
                    // every data row alike.
                    DataRow[] drs = objFileFormatControl.getFileFormat(filetype).Select("bexportFlag='Y'", "nexportIndex,nseqno");
                    mSheet.DefaultColumnWidth = 9;

                    // One style with thin borders on all four sides is created once and applied to
                    // every title and data cell. This keeps the workbook to a single added style
                    // regardless of the row count.
                    HSSFCellStyle CellStyle = mWorkBook.CreateCellStyle()  as HSSFCellStyle;
                    CellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;

                    int colIndex_i = 0;
                    int rowIndex_j = 0;
                    HSSFRow mRow = null;

                    // With a title row, the data starts at sheet row 1; without one, it starts at
                    // row 0. rowIndex_j carries that offset and kk counts the data rows.
                    if (hastitle)
                    {
                        rowIndex_j = 0;
                        mRow = mSheet.CreateRow(rowIndex_j) as HSSFRow;

                        // Each layout row's ctitle becomes one bordered title cell, in layout
                        // order.
                        foreach (DataRow dr in drs)
                        {

                            mRow.CreateCell(colIndex_i).SetCellValue(dr["ctitle"].ToString());
                            mRow.Cells[colIndex_i].CellStyle = CellStyle;
                            colIndex_i++;
                            
                        }
                        rowIndex_j++;
                    }
                    else
                    {
                        colIndex_i = drs.Length;
                    }

                    string tmpFieldData = string.Empty;
                    // NUMBERDIGIT goes through int.Parse, so a non-numeric value throws and is
                    // logged, and the call returns false. By then the old file has already been
                    // deleted and no new workbook is written.
                    int mbitFormat = int.Parse(objFileFormatControl.getFileFormatValue(filetype+"OUT","NUMBERDIGIT"));
                    // Only the exact string "Y" enables the sheet protection below.
                    bool mbitBackFormat = objFileFormatControl.getFileFormatValue(filetype+"OUT","NUMBEREXCEPT").Equals("Y");
                    string tmpPassword = string.Empty;
                    if (mbitBackFormat)
                    {
                        // The protection password is the decrypted value of
                        // DBAccess.EAI.ClsGlobal.connectionsoftPass. ProtectSheet applies it to
                        // this one sheet.
                        tmpPassword = DBAccess.EAI.ClsEncryption.Decrypt(DBAccess.EAI.ClsGlobal.connectionsoftPass);

                        mSheet.ProtectSheet(tmpPassword);
                    }
                    int kk = 0;
                    foreach (DataRow dr in dtData.Rows)
                    {
                        colIndex_i = 0;
                        // Each data row becomes sheet row rowIndex_j + kk. For example, the third
                        // data row lands on row 3 with a title row and on row 2 without one.
                        mRow = mSheet.CreateRow(rowIndex_j+kk) as HSSFRow;

                        foreach (DataRow drf in drs)
                        {
                            // A layout row whose bDataFlag is not "Y" still takes a column, but
                            // its value is empty before formatting, so the column positions stay
                            // fixed.
                            if (drf["bDataFlag"].ToString().Equals("Y"))
                            {
                                // The DataRow indexer throws when cfieldName names no column of
                                // dtData, which aborts the whole export with false.
                                tmpFieldData = dr[drf["cfieldName"].ToString()].ToString();
                                // Any field whose name contains "barcode" in any letter case, such
                                // as "Barcode" or "subbarcode", goes through getChangeBarcode.
                                if (drf["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                                {
                                    tmpFieldData = getChangeBarcode(tmpFieldData);
                                }
                            }
                            else
                            {
                                tmpFieldData = "";
                            }
                            string tmpbitNumberStyle = drf["bisNumber"].ToString();
                            string tmpcFormatStr = drf["cFormatStr"].ToString();
                            // getEspecialData receives the row's bisNumber and cFormatStr plus the
                            // NUMBERDIGIT count. Its result is written as a string cell, even for
                            // numeric fields.
                            tmpFieldData = objFileFormatControl.getEspecialData(tmpFieldData, tmpbitNumberStyle, tmpcFormatStr,mbitFormat);
                            mRow.CreateCell(colIndex_i).SetCellValue(tmpFieldData);
                            mRow.Cells[colIndex_i].CellStyle = CellStyle;
                            colIndex_i++;
                           
                        }
                        kk++;
                    }
                    // File.OpenWrite does not truncate an existing file. The delete at the start
                    // is what guarantees that no old bytes remain past the end of the new
                    // workbook.
                    FileStream fs = File.OpenWrite(filename);
                    mWorkBook.Write(fs);
                    fs.Close();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                finally
                {
                }
                return true;
            }
            public bool ExportExcel(string filename, bool hastitle, DataTable dtData)
            {
                //先删除文件
                try
                {
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                try
                {
                    HSSFWorkbook mWorkBook = new HSSFWorkbook();
                    HSSFSheet mSheet = mWorkBook.CreateSheet() as HSSFSheet;

                    HSSFCellStyle CellStyle = mWorkBook.CreateCellStyle() as HSSFCellStyle;
                    CellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;


                    int colIndex_i = 0;
                    int rowIndex_j = 0;
                    HSSFRow mRow = null;
                    if (hastitle)
                    {
                        rowIndex_j = 0;
                        mRow = mSheet.CreateRow(rowIndex_j) as HSSFRow;

                        foreach (DataColumn dc in dtData.Columns)
                        {
                            mRow.CreateCell(colIndex_i).SetCellValue(dc.ColumnName);
                            mRow.Cells[colIndex_i].CellStyle = CellStyle;
                            colIndex_i++;
                            // The title row stops after nine names to match the nine-cell limit on
                            // the data rows below.
                            if (colIndex_i == 9)
                            {
                                break;
                            }
                        }
                        rowIndex_j++;
                    }
                    else
                    {
                        colIndex_i = dtData.Columns.Count;
                    }

                    string tmpFieldData = string.Empty;
                    int kk = 0;
                    foreach (DataRow dr in dtData.Rows)
                    {
                        mRow = mSheet.CreateRow(rowIndex_j+kk) as HSSFRow;

                        // Cells are taken by position, so the sheet follows the DataTable's column
                        // order. A table with fewer than nine columns is written in full.
                        for (colIndex_i= 0; colIndex_i < 9 && colIndex_i < dtData.Columns.Count; colIndex_i++)
                        {
                            tmpFieldData = dr[colIndex_i].ToString();
                            mRow.CreateCell(colIndex_i).SetCellValue(tmpFieldData);
                            mRow.Cells[colIndex_i].CellStyle = CellStyle;
                            
                        }
                        kk++;
                    }

                    FileStream fs = File.OpenWrite(filename);
                    mWorkBook.Write(fs);
                    fs.Close();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                finally
                {
                }
                return true;
            }
            /// <summary>
            /// Exports what a DataGridView defines: only its visible columns, with HeaderText as
            /// titles and values read from dtData through each column's DataPropertyName.
            /// </summary>
            public bool ExportDiffExcel2(string filename, bool hastitle, DataTable dtData,DataGridView dv)
            {
                //先删除文件
                try
                {
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                try
                {
                    HSSFWorkbook mWorkBook = new HSSFWorkbook();
                    HSSFSheet mSheet = mWorkBook.CreateSheet() as HSSFSheet;

                    HSSFCellStyle CellStyle = mWorkBook.CreateCellStyle() as HSSFCellStyle;
                    CellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;


                    int colIndex_i = 0;
                    int rowIndex_j = 0;
                    HSSFRow mRow = null;
                    if (hastitle)
                    {
                        rowIndex_j = 0;
                        mRow = mSheet.CreateRow(rowIndex_j) as HSSFRow;

                        // Enumerating dv.Columns follows the collection index, not DisplayIndex,
                        // so columns the user dragged into a new order on screen come out in
                        // collection order.
                        foreach (DataGridViewColumn c in dv.Columns)
                        {
                            if (c.Visible)
                            {
                                mRow.CreateCell(colIndex_i).SetCellValue(c.HeaderText);
                                mRow.Cells[colIndex_i].CellStyle = CellStyle;
                                colIndex_i++;
                            }
                        }
                        rowIndex_j++;
                    }
                    else
                    {
                        colIndex_i = dtData.Columns.Count;
                    }

                    string tmpFieldData = string.Empty;
                    int kk = 0;
                    foreach (DataRow dr in dtData.Rows)
                    {
                        mRow = mSheet.CreateRow(rowIndex_j + kk) as HSSFRow;

                        // colIndex_i restarts at 0 for every row and advances only on visible
                        // columns, so hidden columns leave no empty cells.
                        colIndex_i = 0;
                        foreach (DataGridViewColumn c in dv.Columns)
                        {
                            if (c.Visible)
                            {
                                // A visible column whose DataPropertyName is empty or not a column
                                // of dtData makes the row indexer throw. The error is logged and
                                // the method returns false.
                                mRow.CreateCell(colIndex_i).SetCellValue(dr[c.DataPropertyName].ToString());
                                mRow.Cells[colIndex_i].CellStyle = CellStyle;
                                colIndex_i++;
                            }
                        }
                        kk++;
                    }

                    FileStream fs = File.OpenWrite(filename);
                    mWorkBook.Write(fs);
                    fs.Close();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                finally
                {
                }
                return true;
            }
            /// <summary>
            /// Writes a text file in the chosen encoding, replacing any existing file: an optional
            /// title line, then one line per data row built from the filetype layout. A separator
            /// of 'F' selects fixed-width output, '\r' puts each field of a record on its own line,
            /// and any other character gives delimited output with quoting.
            /// </summary>
            public bool ExportText(string filename, bool hastitle, char speratechar, DataTable dtData,string filetype,EncodingType selectEncodingType)
            {
                System.Text.Encoding sCoding=System.Text.Encoding.Default;
                // No and UTF8 both map to UTF-8. Any value not listed keeps the system default
                // ANSI encoding.
                switch (selectEncodingType)
                { 
                    case EncodingType.Unicode:
                        sCoding = System.Text.Encoding.Unicode;
                        break;
                    case EncodingType.No:
                        sCoding = System.Text.Encoding.UTF8;
                        break;
                    case EncodingType.UTF8:
                        sCoding = System.Text.Encoding.UTF8;
                        break;
                    case EncodingType.GB2312:
                        // Mono adaptation: Mono's default encoding is UTF-8; on the Chinese Windows the code was written for it is GB2312.
                        if (System.Type.GetType("Mono.Runtime") != null) sCoding = System.Text.Encoding.GetEncoding("GB2312");
                        break;
                }
                // The writer is opened before the try block. A failure to open the file is
                // therefore not logged here and reaches the caller as an exception.
                StreamWriter sw = new StreamWriter(filename, false, sCoding);
                try
                {
                    DataRow[] drs = objFileFormatControl.getFileFormat(filetype).Select("bexportFlag='Y'", "nexportIndex,nseqno");
                    string mstrData = string.Empty;
                    int i = 0;
                    string tmpSectName = filetype+"OUT";
                    // FIXEDSEPARATER matters only in fixed-width mode. When it is non-empty,
                    // getSeparator turns it into the one character placed between padded fields;
                    // when it is empty, padded fields are joined directly.
                    string tmpSpecChar = objFileFormatControl.getFileFormatValue(tmpSectName, "FIXEDSEPARATER");
                    char tmpSperatechar = objFileFormatControl.getSeparator(tmpSpecChar);
                    int mbitFormat = int.Parse(objFileFormatControl.getFileFormatValue(tmpSectName, "NUMBERDIGIT"));

                    if (hastitle)
                    {
                        foreach (DataRow dr in drs)
                        {
                            i++;
                            // In fixed-width mode, titles are padded with FillString to the same
                            // nexportLen widths as the data, so the headings line up with the
                            // columns below.
                            if (speratechar.Equals('F'))
                            {
                                if (i > 1 && tmpSpecChar.Length > 0)
                                {
                                    //固定长度,根据STKFileFormat来判断是否有间隔符号,比如导出时，间隔符号为0，每个字段有2个空格
                                    mstrData += tmpSperatechar.ToString();
                                }
                                mstrData += ClsBitDataControl.FillString(dr["ctitle"].ToString(), int.Parse(dr["nexportLen"].ToString()));
                            }
                            else
                            {
                                if (i == 1)
                                {
                                    mstrData = dr["ctitle"].ToString();
                                }
                                else
                                {
                                    // Delimited titles are joined with the separator and are
                                    // neither quoted nor escaped.
                                    mstrData = mstrData + speratechar.ToString() + dr["ctitle"].ToString();
                                }
                            }
                        }
                        sw.WriteLine(mstrData);
                    }
                    // QUOTE plays two roles. If it is empty, a field is wrapped only when it
                    // contains the separator, using a double quote. If it is set, its value is the
                    // wrapping string for every quoted field.
                    string tmpQuote = objFileFormatControl.getFileFormatValue(tmpSectName, "QUOTE");
                    bool mbitBackFormat = objFileFormatControl.getFileFormatValue(tmpSectName, "NUMBEREXCEPT").Equals("Y");
                    string chQuote = tmpQuote;
                    if (chQuote.Length == 0)
                    {
                        chQuote = "\"";
                    }
                    // bFlag marks a field already wrapped because it contained the separator, so
                    // the general quoting step further down does not wrap it a second time.
                    bool bFlag = false;
                    string tmpFieldData = string.Empty;
                    
                    foreach (DataRow dr in dtData.Rows)
                    {
                        mstrData = string.Empty;
                        i = 0;
                        
                        foreach (DataRow drf in drs)
                        {
                            i++;
                            bFlag = false;
                            string tmpbitNumberStyle = drf["bisNumber"].ToString();
                            string tmpcFormatStr = drf["cFormatStr"].ToString();
                            if (drf["bDataFlag"].ToString().Equals("Y"))
                            {
                                tmpFieldData = dr[drf["cfieldName"].ToString()].ToString();
                                if (drf["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                                {
                                    tmpFieldData = getChangeBarcode(tmpFieldData);
                                }
                                // Escaping applies only to values that contain the separator:
                                // inner double quotes are doubled and the value is wrapped. For
                                // example, with ',' the value say "hi", ok becomes "say ""hi"",
                                // ok". A double quote in a value without the separator is written
                                // unchanged.
                                if (!speratechar.Equals('F'))
                                {
                                    if (tmpFieldData.IndexOf(speratechar) >= 0)
                                    {
                                        if (tmpFieldData.IndexOf('"') >= 0)
                                        {
                                            //替换在双引号
                                            tmpFieldData = tmpFieldData.Replace("\"", "\"\"");
                                        }
                                        tmpFieldData = chQuote + tmpFieldData + chQuote;
                                        bFlag = true;
                                    }
                                }
                            }
                            else
                            {
                                tmpFieldData = "";
                            }

                            // Formatting runs after the wrapping above, so for fields that
                            // contained the separator getEspecialData receives the already wrapped
                            // value.
                            tmpFieldData = objFileFormatControl.getEspecialData(tmpFieldData, tmpbitNumberStyle, tmpcFormatStr,mbitFormat);
                            
                            if (speratechar.Equals('F'))
                            {
                                if (i > 1 && tmpSpecChar.Length > 0)
                                {
                                    //固定长度,根据STKFileFormat来判断是否有间隔符号,比如导出时，间隔符号为0，每个字段有2个空格
                                    mstrData += tmpSperatechar.ToString();
                                }
                                // int.Parse on nexportLen throws for a non-numeric width. The
                                // error is logged and the call returns false, while the lines
                                // written before it stay in the file.
                                mstrData += ClsBitDataControl.FillString(tmpFieldData, int.Parse(drf["nexportLen"].ToString()));
                            }
                            else
                            {
                                // General quoting happens only when QUOTE is configured. With
                                // NUMBEREXCEPT "Y", only fields whose bisNumber is "N" are
                                // wrapped: with QUOTE set to ' and values 12 (bisNumber not "N")
                                // and abc (bisNumber "N"), the line is 12,'abc'. Without
                                // NUMBEREXCEPT, every field is wrapped.
                                if (!bFlag && tmpQuote.Length > 0)
                                {
                                    if (!mbitBackFormat || tmpbitNumberStyle.Equals("N"))
                                    {
                                        tmpFieldData = chQuote + tmpFieldData + chQuote;
                                    }
                                }

                                if (i == 1)
                                {
                                    mstrData = tmpFieldData;
                                }
                                else
                                {
                                    
                                    if (speratechar.Equals('\r'))
                                    {
                                        // With '\r' as the separator, the fields of one record go
                                        // on separate lines and WriteLine then ends the record, so
                                        // a three-field record takes three lines.
                                        mstrData = mstrData + "\r\n" + tmpFieldData;
                                    }
                                    else
                                    {
                                        mstrData = mstrData + speratechar.ToString() + tmpFieldData;
                                    }
                                }
                            }
                        }
                        // One WriteLine runs per data row. An empty dtData therefore yields only
                        // the title line, or an empty file when hastitle is false.
                        sw.WriteLine(mstrData);
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                finally
                {
                    // Flush and Close run even after a caught exception, so a failed export leaves
                    // a file holding the lines written so far.
                    sw.Flush();
                    sw.Close();
                }
                return true;
            }

            /// <summary>
            /// 导出Cursor,只支持文本
            /// </summary>
            /// <param name="speratechar"></param>
            /// <param name="dtData"></param>
            /// <param name="filetype"></param>
            /// <returns></returns>
            public bool ExportCursor(char speratechar, DataTable dtData, string filetype)
            {
                // Builds each record with the same wrapping and quoting rules as ExportText and
                // passes the pieces to clsKeyBoard.SetCharTokeyboard, ending each record with
                // "\r\n". No file or title is produced, and getChangeBarcode is not applied here.
                try
                {
                    DataRow[] drs = objFileFormatControl.getFileFormat(filetype).Select("bexportFlag='Y'", "nexportIndex,nseqno");
                    string mstrData = string.Empty;
                    string mstrData2 = string.Empty;
                    int i = 0;
                    
                    string tmpSectName = filetype + "OUT";
                    
                    string tmpSpecChar = objFileFormatControl.getFileFormatValue(tmpSectName, "FIXEDSEPARATER");
                    char tmpSperatechar = objFileFormatControl.getSeparator(tmpSpecChar);
                    int mbitFormat = int.Parse(objFileFormatControl.getFileFormatValue(tmpSectName, "NUMBERDIGIT"));
                    string tmpQuote = objFileFormatControl.getFileFormatValue(tmpSectName, "QUOTE");
                    bool mbitBackFormat = objFileFormatControl.getFileFormatValue(tmpSectName, "NUMBEREXCEPT").Equals("Y");
                    string chQuote = tmpQuote;
                    if (chQuote.Length == 0)
                    {
                        chQuote = "\"";
                    }
                    string tmpFieldData = string.Empty;
                    string wholeData = string.Empty;
                    bool bFlag = false;
                    // wholeData holds just the separator as a string. It is sent before every
                    // field except the first of a record, so the record a,b,c is sent as a, ",",
                    // b, ",", c and then "\r\n".
                    wholeData += speratechar.ToString();

                    mstrData2 = string.Empty;
                    foreach (DataRow dr in dtData.Rows)
                    {
                        mstrData = string.Empty;
                        i = 0;
                        
                        foreach (DataRow drf in drs)
                        {
                            i++;
                            bFlag = false;
                            string tmpbitNumberStyle = drf["bisNumber"].ToString();
                            if (drf["bDataFlag"].ToString().Equals("Y"))
                            {
                                tmpFieldData = dr[drf["cfieldName"].ToString()].ToString();
                                if (!speratechar.Equals('F'))
                                {
                                    if (tmpFieldData.IndexOf(speratechar) >= 0)
                                    {
                                        if (tmpFieldData.IndexOf('"') >= 0)
                                        {
                                            //替换在双引号
                                            tmpFieldData = tmpFieldData.Replace("\"", "\"\"");
                                        }
                                        tmpFieldData = chQuote + tmpFieldData + chQuote;
                                        bFlag = true;
                                    }
                                }
                            }
                            else
                            {
                                tmpFieldData = "";
                            }
                            
                            string tmpcFormatStr = drf["cFormatStr"].ToString();

                            tmpFieldData = objFileFormatControl.getEspecialData(tmpFieldData, tmpbitNumberStyle, tmpcFormatStr,mbitFormat);
                            if (speratechar.Equals('F'))
                            {
                                if (i > 1 && tmpSpecChar.Length > 0)
                                {
                                    //固定长度,根据STKFileFormat来判断是否有间隔符号,比如导出时，间隔符号为0，每个字段有2个空格
                                    mstrData += tmpSperatechar.ToString();
                                }
                                mstrData += ClsBitDataControl.FillString(tmpFieldData, int.Parse(drf["nexportLen"].ToString()));
                            }
                            else
                            {
                                if (!bFlag && tmpQuote.Length > 0)
                                {
                                    if (!mbitBackFormat || tmpbitNumberStyle.Equals("N"))
                                    {
                                        tmpFieldData = chQuote + tmpFieldData + chQuote;
                                    }
                                }

                                if (i == 1)
                                {
                                    // The first field of a record is sent without a leading
                                    // separator.
                                    clsKeyBoard.SetCharTokeyboard(tmpFieldData);
                                    mstrData = tmpFieldData;
                                }
                                else
                                {
                                    clsKeyBoard.SetCharTokeyboard(wholeData);
                                    clsKeyBoard.SetCharTokeyboard(tmpFieldData);
                                    mstrData = mstrData + speratechar.ToString() + tmpFieldData;
                                }
                            }
                        }
                        clsKeyBoard.SetCharTokeyboard("\r\n");
                        // The thread sleeps 50 ms after each record's line break. Sending N
                        // records therefore takes at least N × 50 ms and blocks the calling thread
                        // for that time.
                        System.Threading.Thread.Sleep(50);
                        if (mstrData2.Length > 0)
                        {
                            clsKeyBoard.SetCharTokeyboard(mstrData);
                            mstrData = string.Empty;
                        }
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
                return true;
            }
            /// <summary>
            /// Builds the same record text as the data lines of ExportText, without a title, and
            /// replaces the clipboard text with it in one call at the end.
            /// </summary>
            public bool ExportClipBoard(char speratechar, DataTable dtData, string filetype)
            {
                try
                {
                    DataRow[] drs = objFileFormatControl.getFileFormat(filetype).Select("bexportFlag='Y'", "nexportIndex,nseqno");
                    string mstrData = string.Empty;
                    string mstrOneData = string.Empty;
                    string mstrAllData = string.Empty;
                    int i = 0;

                    string tmpSectName = filetype + "OUT";
                    string tmpSpecChar = objFileFormatControl.getFileFormatValue(tmpSectName, "FIXEDSEPARATER");
                    char tmpSperatechar = objFileFormatControl.getSeparator(tmpSpecChar);
                    int mbitFormat = int.Parse(objFileFormatControl.getFileFormatValue(tmpSectName, "NUMBERDIGIT"));
                    string tmpQuote = objFileFormatControl.getFileFormatValue(tmpSectName, "QUOTE");
                    bool mbitBackFormat = objFileFormatControl.getFileFormatValue(tmpSectName, "NUMBEREXCEPT").Equals("Y");
                    string chQuote = tmpQuote;
                    if (chQuote.Length == 0)
                    {
                        chQuote = "\"";
                    }
                    string tmpFieldData = string.Empty;
                    bool bFlag = false;
                    mstrData = string.Empty;
                    foreach (DataRow dr in dtData.Rows)
                    {
                        mstrOneData = string.Empty;
                        i = 0;

                        foreach (DataRow drf in drs)
                        {
                            i++;
                            bFlag = false;
                            string tmpbitNumberStyle = drf["bisNumber"].ToString();
                            if (drf["bDataFlag"].ToString().Equals("Y"))
                            {
                                tmpFieldData = dr[drf["cfieldName"].ToString()].ToString();
                                if (drf["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                                {
                                    tmpFieldData = getChangeBarcode(tmpFieldData);
                                }
                                if (!speratechar.Equals('F'))
                                {
                                    if (tmpFieldData.IndexOf(speratechar) >= 0)
                                    {
                                        if (tmpFieldData.IndexOf('"') >= 0)
                                        {
                                            //替换在双引号
                                            tmpFieldData = tmpFieldData.Replace("\"", "\"\"");
                                        }
                                        tmpFieldData = chQuote + tmpFieldData + chQuote;
                                        bFlag = true;
                                    }
                                }
                            }
                            else
                            {
                                tmpFieldData = "";
                            }

                            string tmpcFormatStr = drf["cFormatStr"].ToString();
                            tmpFieldData = objFileFormatControl.getEspecialData(tmpFieldData, tmpbitNumberStyle, tmpcFormatStr, mbitFormat);

                            if (speratechar.Equals('F'))
                            {
                                if (i > 1 && tmpSpecChar.Length > 0)
                                {
                                    //固定长度,根据STKFileFormat来判断是否有间隔符号,比如导出时，间隔符号为0，每个字段有2个空格
                                    mstrOneData += tmpSperatechar.ToString();
                                }
                                mstrOneData += ClsBitDataControl.FillString(tmpFieldData, int.Parse(drf["nexportLen"].ToString()));
                            }
                            else
                            {
                                if (!bFlag && tmpQuote.Length > 0)
                                {
                                    if (!mbitBackFormat || tmpbitNumberStyle.Equals("N"))
                                    {
                                        tmpFieldData = chQuote + tmpFieldData + chQuote;
                                    }
                                }

                                if (i == 1)
                                {
                                    mstrOneData = tmpFieldData;
                                }
                                else
                                {
                                    if (speratechar.Equals('\r'))
                                    {
                                        mstrOneData = mstrOneData + "\r\n" + tmpFieldData;
                                    }
                                    else
                                    {
                                        mstrOneData = mstrOneData + speratechar.ToString() + tmpFieldData;
                                    }
                                }
                            }
                        }
                        // Every record, including the last, ends with "\r\n", so three records
                        // give three lines plus a trailing line break.
                        mstrOneData = mstrOneData + "\r\n";
                        mstrData = mstrData + mstrOneData;
                        // Once the text passes 4096 characters it is moved to the accumulated
                        // text and the buffer is reset. The whole text is placed on the clipboard
                        // in one call at the end.
                        if (mstrData.Length > 4096)
                        {
                            mstrAllData = mstrAllData + mstrData;
                            mstrData = string.Empty;
                        }
                    }
                    // For an empty dtData the clipboard is left untouched, and the method still
                    // returns true.
                    if (mstrAllData.Length + mstrData.Length > 0)
                    {
                        // Clipboard.SetText requires the calling thread to be in a single-threaded
                        // apartment. If it throws, the error is logged and false is returned.
                        Clipboard.SetText(mstrAllData + mstrData, TextDataFormat.Text);
                        mstrData = string.Empty;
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
                return true;
            }


            /// <summary>
            /// 输出XML文件
            /// </summary>
            /// <param name="filename"></param>
            /// <param name="dtData"></param>
            /// <returns></returns>
            public bool ExportXML(string filename, DataTable dtData, string filetype)
            {
                // Builds a ROOT element holding one scaninfo element per data row. Inside each
                // scaninfo is one element per exported layout row, named by cfieldName and holding
                // the formatted value. The document is then saved to filename, replacing any
                // existing file.
                XmlDocument xmldoc = new XmlDocument();
                try
                {
                    XmlNode xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    xmldoc.AppendChild(xmlnode);
                    //建立根节点
                    XmlElement rootnode = xmldoc.CreateElement("", "ROOT", "");
                    xmldoc.AppendChild(rootnode);
                    XmlElement mRecord;
                    XmlElement mField;

                    string tmpSectName = filetype + "OUT";
                    // NUMBERDIGIT is the only section option used here; quoting and separators do
                    // not apply to XML output.
                    int mbitFormat = int.Parse(objFileFormatControl.getFileFormatValue(tmpSectName, "NUMBERDIGIT"));
                    DataRow[] drs = objFileFormatControl.getFileFormat(filetype).Select("bexportFlag='Y'", "nexportIndex,nseqno");
                    int i = 0;
                    string tmpbitNumberStyle = "N", tmpcFormatStr = string.Empty;
                    string tmpFieldData = string.Empty;
                    foreach (DataRow dr in dtData.Rows)
                    {
                        mRecord = xmldoc.CreateElement("scaninfo");
                        // ChildNodes.Item(1) is the ROOT element because the declaration was
                        // appended first, at index 0. Adding another top-level node before ROOT
                        // would change which node this finds.
                        xmldoc.ChildNodes.Item(1).AppendChild(mRecord);

                        foreach (DataRow drf in drs)
                        {
                            i++;
                            i++;
                            if (drf["bDataFlag"].ToString().Equals("Y"))
                            {
                                tmpFieldData = dr[drf["cfieldName"].ToString()].ToString();
                                if (drf["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                                {
                                    tmpFieldData = getChangeBarcode(tmpFieldData);
                                }
                            }
                            else
                            {
                                // A layout row whose bDataFlag is not "Y" still produces an
                                // element, whose text is only what getEspecialData makes of an
                                // empty value.
                                tmpFieldData = "";

                            }
                            tmpbitNumberStyle = drf["bisNumber"].ToString();
                            tmpcFormatStr = drf["cFormatStr"].ToString();
                            tmpFieldData = objFileFormatControl.getEspecialData(tmpFieldData, tmpbitNumberStyle, tmpcFormatStr,mbitFormat);
                            // cfieldName must be a valid XML name. A name containing a space or
                            // starting with a digit makes CreateElement throw, and the export
                            // returns false without saving.
                            mField = xmldoc.CreateElement(drf["cfieldName"].ToString());
                            // The text node escapes characters such as < and & when the document
                            // is saved, so values need no manual escaping.
                            XmlText mText = xmldoc.CreateTextNode(tmpFieldData);
                            mField.AppendChild(mText);
                            mRecord.AppendChild(mField);
                        }
                    }
                    xmldoc.Save(filename);
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                finally
                {
                }
                return true;
            }
            /// <summary>
            /// Writes a sheet that splits each barcode into three parts by lengths from ClsGlobal
            /// and adds the Amount value, without using any file layout. The optional title row
            /// lists the comma-separated names in ClsGlobal.defaultFZTitle followed by "数量".
            /// </summary>
            public bool ExportFZExcel(string filename, bool hastitle, DataTable dtData)
            {
                //先删除文件
                try
                {
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                try
                {
                    
                    HSSFWorkbook mWorkBook = new HSSFWorkbook();
                    HSSFSheet mSheet = mWorkBook.CreateSheet() as HSSFSheet;

                    HSSFCellStyle CellStyle = mWorkBook.CreateCellStyle() as HSSFCellStyle;
                    CellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    CellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;


                    int colIndex_i = 0;
                    int rowIndex_j = 0;
                    HSSFRow mRow = null;
                    if (hastitle)
                    {
                        // Data rows always have four cells, so the titles line up with them only
                        // when defaultFZTitle holds exactly three names.
                        string[] mColNameArr = ClsGlobal.defaultFZTitle.Split(',');
                        rowIndex_j = 0;
                        mRow = mSheet.CreateRow(rowIndex_j) as HSSFRow;
                        
                        for (int index = 0; index < mColNameArr.Length; index++)
                        {
                            mRow.CreateCell(colIndex_i).SetCellValue(mColNameArr[index]);
                            mRow.Cells[colIndex_i].CellStyle = CellStyle;
                            colIndex_i++;
                            
                        }
                        mRow.CreateCell(colIndex_i).SetCellValue("数量");
                        mRow.Cells[colIndex_i].CellStyle = CellStyle;
                        colIndex_i++;
                        rowIndex_j++;
                    }
                    else
                    {
                        colIndex_i = 4;
                    }

                    string tmpFieldData = string.Empty;
                    string tmpPartData = string.Empty;

                    int kk = 0;
                    int sumDataLen = 0;
                    // The three part lengths are read once per call. A length of 0 leaves its part
                    // empty.
                    int nFirstLen = ClsGlobal.defaultFZBarcodeFirstLen;
                    int nSecondLen = ClsGlobal.defaultFZBarcodeSecondLen;
                    int nThirdLen = ClsGlobal.defaultFZBarcodeThirdLen;

                    foreach (DataRow dr in dtData.Rows)
                    {
                        // colIndex_i is reused here as a character offset into the barcode, not as
                        // a cell index; the cells are addressed 0 to 3 directly.
                        colIndex_i = 0;
                        mRow = mSheet.CreateRow(rowIndex_j + kk) as HSSFRow;
                        // dtData must have columns named barcode and Amount. Otherwise the indexer
                        // throws and the export returns false.
                        tmpFieldData = dr["barcode"].ToString();
                        sumDataLen = tmpFieldData.Length;
                        if (nFirstLen > 0)
                        {
                            // With lengths 4, 3 and 5 and the barcode ABCDEFGHIJ, part 1 is ABCD
                            // and the offset becomes 4, part 2 is EFG with offset 7, and part 3
                            // takes Min(5, 3) = 3 characters, HIJ. Math.Min keeps each Substring
                            // inside the string, so the short barcode AB gives AB followed by two
                            // empty parts.
                            tmpPartData = tmpFieldData.Substring(colIndex_i, Math.Min(nFirstLen,sumDataLen-colIndex_i));
                            colIndex_i += nFirstLen;
                        }
                        else
                        {
                            tmpPartData = string.Empty;
                        }
                        mRow.CreateCell(0).SetCellValue(tmpPartData);
                        mRow.Cells[0].CellStyle = CellStyle;
                        // The offset test skips a later part once earlier lengths have reached the
                        // end of the barcode. When nFirstLen is 0 the offset stays 0, so part 2
                        // starts at the first character.
                        if (nSecondLen > 0 && colIndex_i < sumDataLen)
                        {
                            tmpPartData = tmpFieldData.Substring(colIndex_i, Math.Min(nSecondLen, sumDataLen - colIndex_i));
                            colIndex_i += nSecondLen;
                        }
                        else
                        {
                            tmpPartData = string.Empty;
                        }
                        mRow.CreateCell(1).SetCellValue(tmpPartData);
                        mRow.Cells[1].CellStyle = CellStyle;

                        if (nThirdLen > 0 && colIndex_i < sumDataLen)
                        {
                            tmpPartData = tmpFieldData.Substring(colIndex_i, Math.Min(nThirdLen, sumDataLen - colIndex_i));
                            colIndex_i += nThirdLen;
                        }
                        else
                        {
                            tmpPartData = string.Empty;
                        }
                        mRow.CreateCell(2).SetCellValue(tmpPartData);
                        mRow.Cells[2].CellStyle = CellStyle;
                        tmpPartData = dr["Amount"].ToString();
                        mRow.CreateCell(3).SetCellValue(tmpPartData);
                        mRow.Cells[3].CellStyle = CellStyle;
                        
                        kk++;
                    }

                    FileStream fs = File.OpenWrite(filename);
                    mWorkBook.Write(fs);
                    fs.Close();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                finally
                {
                }
                return true;
            }
            /// <summary>
            /// 输出DBF文件
            /// </summary>
            /// <param name="filename"></param>
            /// <param name="dtData"></param>
            /// <returns></returns>
            public bool ExportDBF(string filename, DataTable dtData, string filetype)
            {
                // Writes a DBF file through clsDBFParser, with one character column per exported
                // layout row, named by ctitle and sized by nexportLen. It then adds one record per
                // data row, holding the formatted values in layout order. An existing file is
                // removed with del_file before the try block, so an error there is not caught by
                // this method.
                clsDBFParser lbf = new clsDBFParser();
                if (File.Exists(filename))
                {
                    lbf.del_file(filename);
                }

                try
                {
                    DataRow[] drs = objFileFormatControl.getFileFormat(filetype).Select("bexportFlag='Y'", "nexportIndex,nseqno");
                    string mstrData = string.Empty;
                    int i = 0;

                    string tmpSectName = filetype + "OUT";
                    string tmpSpecChar = objFileFormatControl.getFileFormatValue(tmpSectName, "FIXEDSEPARATER");
                    char tmpSperatechar = objFileFormatControl.getSeparator(tmpSpecChar);
                    int mbitFormat = int.Parse(objFileFormatControl.getFileFormatValue(tmpSectName, "NUMBERDIGIT"));
                    string tmpbitNumberStyle = string.Empty, tmpcFormatStr = string.Empty;
                    

                    foreach (DataRow dr in drs)
                    {
                        // lbf.dbf is filled by position, so entry i describes the i-th layout row
                        // in nexportIndex, nseqno order. The record values below are assigned in
                        // that same order.
                        lbf.dbf[i].name = dr["ctitle"].ToString();
                        lbf.dbf[i].type = DBGlobal.DBTable.COLUMN_TYPE.COL_TYPE_CHAR;
                        // The width is cast to byte without a range check. In the default
                        // unchecked context, 300 becomes 44 (300 - 256) and 256 becomes 0.
                        lbf.dbf[i].width = (byte)int.Parse(dr["nexportLen"].ToString());
                        i++;
                    }
                    // creatdbf receives the field count i from the loop above, and opendbf then
                    // opens the new file before records are added.
                    lbf.creatdbf(filename, i, ref lbf.dbf);
                    lbf.opendbf(filename);

                    string tmpQuote = objFileFormatControl.getFileFormatValue(tmpSectName, "QUOTE");
                    bool mbitBackFormat = objFileFormatControl.getFileFormatValue(tmpSectName, "NUMBEREXCEPT").Equals("Y");
                    string chQuote = tmpQuote;
                    if (chQuote.Length == 0)
                    {
                        chQuote = "\"";
                    }
                    string tmpFieldData = string.Empty;

                    foreach (DataRow dr in dtData.Rows)
                    {
                        mstrData = string.Empty;
                        i = 0;
                        // For each data row, clear_dbfvalues runs before the values are assigned
                        // and add_record runs after them, once per row.
                        lbf.clear_dbfvalues(); 
                        foreach (DataRow drf in drs)
                        {
                            tmpbitNumberStyle = drf["bisNumber"].ToString();
                            tmpcFormatStr = drf["cFormatStr"].ToString();
                            if (drf["bDataFlag"].ToString().Equals("Y"))
                            {
                                tmpFieldData = dr[drf["cfieldName"].ToString()].ToString();
                                if (drf["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                                {
                                    tmpFieldData = getChangeBarcode(tmpFieldData);
                                }
                            }
                            else
                            {
                                tmpFieldData = "";
                            }

                            tmpFieldData = objFileFormatControl.getEspecialData(tmpFieldData, tmpbitNumberStyle, tmpcFormatStr,mbitFormat);
                            // Every column is declared as character type, so values are stored as
                            // the strings produced by getEspecialData, including numeric fields.
                            lbf.dbf[i].value = tmpFieldData;
                            i++;
                        }
                        lbf.add_record();
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    return false;
                }
                finally
                {
                    // lbf.close() runs whether or not an exception occurred.
                    lbf.close();
                }
                return true;
            }
        }
    }
}
