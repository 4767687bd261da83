/*
 * Handles scans whose barcode field holds multi-line label text. update splits that text into
 * batch, self ID, price, expiry, amount, production date, barcode and Comrade fields on a
 * ClsScanInfo. getNewRecord drops rows that repeat the same batch, production date and barcode.
 * ExportExcel writes such a table to an .xls file through NPOI with fixed columns. All three
 * methods are static and share no state.
 */
using System;
using DBAccess.EAI;
using Entity.STK;
using System.Data;
using Boundary.BRATANIA;
using System.Data.SqlClient;


using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Formula;
using NPOI.SS.UserModel;
using NPOI.Util;
using NPOI.HPSF;
using NPOI.DDF;
using NPOI.SS.Util;


namespace Control.STK
{
    public class ClsSELVIVIOScanDataControl
    {
        public static DataTable getNewRecord(DataTable dt)
        {
            //对数据进行排序
            System.Data.DataRow[] ASortRow = dt.Select("", "Batch,ProductDate,Barcode ");//排序
            int index = 1;
            string tmpBarcode = "";
            string tmpBatch = "";
            string tmpProductDate = "";
            string lastBarcode = "";
            string lastBatch = "";
            string lastProductDate = "";
            foreach (System.Data.DataRow rowtemp in ASortRow)
            {
                tmpBarcode = rowtemp["Barcode"].ToString();
                tmpBatch = rowtemp["Batch"].ToString();
                tmpProductDate = rowtemp["ProductDate"].ToString();
                // All three values must match the previous row to continue the count, and a change
                // in any one starts a new group at 1. Unlike
                // ClsFENDARAScanDataControl.getNewRecord there is no time order, so the surviving
                // row of a group is simply the first one in the sorted array.
                if (tmpBarcode.Equals(lastBarcode) && tmpBatch.Equals(lastBatch) && tmpProductDate.Equals(lastProductDate))
                {
                    index++;
                }
                else
                {
                    index = 1;
                    lastBarcode = tmpBarcode;
                    lastBatch = tmpBatch;
                    lastProductDate = tmpProductDate;
                }
                // Channel is written back into the caller's table, which must have that column.
                // The new table then copies every column by position.
                rowtemp["Channel"] = index;
            }
            //创建表结构
            DataTable newTable = new DataTable();
            System.Data.DataColumn col = null;
            foreach (System.Data.DataColumn rowOld in dt.Columns)
            {
                col = new System.Data.DataColumn();
                col.ColumnName = rowOld.ColumnName;
                col.DataType = rowOld.DataType;
                col.Caption = rowOld.Caption;
                newTable.Columns.Add(col);
            }
            System.Data.DataRow row = null;
            foreach (System.Data.DataRow rowtemp in ASortRow)
            {
                if (rowtemp["Channel"].ToString().Equals("1"))
                {
                    row = newTable.NewRow();
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        row[i] = rowtemp[i];
                    }
                    newTable.Rows.Add(row);
                }
            }
            return newTable;
        }

        /// <summary>
        /// Parses cBarcode as newline-separated label lines into the scan object in a fixed order:
        /// 0 batch, 1 self ID, 2 price, 3 expiry, 4 amount, 5 production date, 6 barcode, 7
        /// Comrade. Text with five lines or fewer leaves the object unchanged.
        /// </summary>
        public static void update(ClsScanInfo Aobj)
        {
            int nOrginType = Aobj.nOrginType;
            // Splitting on '\n' alone also works for CRLF text, because each line is trimmed and
            // the trailing '\r' goes with the whitespace.
            string[] array = Aobj.cBarcode.Split('\n');
            string strTemp = string.Empty; Double dData = 0;
            if (array.Length > 5)
            {
                int index = 0; string[] parts;
                Aobj.cRemark3 = Aobj.cBarcode;
                // Each line is read as label:value. With a colon, only the text between the first
                // and second colon is kept, so "Time: 10:30" gives "10". With no colon, the whole
                // trimmed line is used.
                if (array.Length > index)
                {
                    strTemp = array[index];
                    strTemp = strTemp.Trim();
                    parts = strTemp.Split(':');
                    if (parts.Length > 1)
                    {
                        strTemp = parts[1];
                        strTemp = strTemp.Trim();
                    }
                    Aobj.cBatch = strTemp;
                }
                else
                    Aobj.cBatch = "";
                index++;
                if (array.Length > index)
                {
                    strTemp = array[index];
                    strTemp = strTemp.Trim();
                    parts = strTemp.Split(':');
                    if (parts.Length > 1)
                    {
                        strTemp = parts[1];
                        strTemp = strTemp.Trim();
                    }
                    Aobj.cSelfID = strTemp;
                }
                else
                    Aobj.cSelfID = "";
                index++;
                dData = 0;
                if (array.Length > index)
                {
                    strTemp = array[index];
                    strTemp = strTemp.Trim();
                    parts = strTemp.Split(':');
                    if (parts.Length > 1)
                    {
                        strTemp = parts[1];
                        strTemp = strTemp.Trim();
                        try
                        {
                            // Numeric lines fall back to 0 when the value does not parse under the
                            // current culture, or when the line has no colon, since parsing
                            // happens only inside the colon branch. "Price: 12.5" gives 12.5.
                            dData = double.Parse(strTemp);
                        }
                        catch (Exception)
                        {
                        }
                    }

                }
                Aobj.nPrice = dData;
                index++;
                dData = 0;
                if (array.Length > index)
                {
                    strTemp = array[index];
                    strTemp = strTemp.Trim();
                    parts = strTemp.Split(':');
                    if (parts.Length > 1)
                    {
                        strTemp = parts[1];
                        strTemp = strTemp.Trim();
                        try
                        {
                            dData = double.Parse(strTemp);
                        }
                        catch (Exception)
                        {
                        }
                    }

                }
                // The expiry line is parsed as a number and stored back as text. "Exp: 0123"
                // becomes "123", and any value that does not parse, such as one containing dashes,
                // becomes "0".
                Aobj.cExpireDate = dData.ToString();
                index++;
                dData = 0;
                if (array.Length > index)
                {
                    strTemp = array[index];
                    strTemp = strTemp.Trim();
                    parts = strTemp.Split(':');
                    if (parts.Length > 1)
                    {
                        strTemp = parts[1];
                        strTemp = strTemp.Trim();
                        try
                        {
                            dData = double.Parse(strTemp);
                        }
                        catch (Exception)
                        {
                        }
                    }

                }
                Aobj.nAmount = dData;
                index++;
                if (array.Length > index)
                {
                    strTemp = array[index];
                    strTemp = strTemp.Trim();
                    parts = strTemp.Split(':');
                    if (parts.Length > 1)
                    {
                        strTemp = parts[1];
                        strTemp = strTemp.Trim();
                    }
                    Aobj.cProductDate = strTemp;
                }
                else
                    Aobj.cProductDate = "";
                index++;
                if (array.Length > index)
                {
                    strTemp = array[index];
                    strTemp = strTemp.Trim();
                    parts = strTemp.Split(':');
                    if (parts.Length > 1)
                    {
                        strTemp = parts[1];
                        strTemp = strTemp.Trim();
                    }
                    // cBarcode is replaced by the label's barcode line, or emptied if the text has
                    // exactly six lines.
                    Aobj.cBarcode = strTemp;
                }
                else
                    Aobj.cBarcode = "";
                index++;
                if (array.Length > index)
                {
                    strTemp = array[index];
                    strTemp = strTemp.Trim();
                    parts = strTemp.Split(':');
                    if (parts.Length > 1)
                    {
                        strTemp = parts[1];
                        strTemp = strTemp.Trim();
                    }
                    Aobj.cComrade = strTemp;
                }
                else
                    Aobj.cComrade = "";
                index++;
            }
        }

        /// <summary>
        /// Writes dtData to filename as a single-sheet .xls workbook, optionally preceded by a
        /// header row of 11 column titles, and returns true. Any exception is logged through
        /// ClsFormInfo.LogError and returns false. Every cell, header and data alike, shares one
        /// thin-bordered style.
        /// </summary>
        public static bool ExportExcel(string filename, bool hastitle, DataTable dtData)
        {
            try
            {
                HSSFWorkbook wb = new HSSFWorkbook();
                //创建一个Sheet
                ISheet sheet = wb.CreateSheet();
                //创建一个表格样式作为列头

                HSSFCellStyle cellStyles = (HSSFCellStyle)wb.CreateCellStyle();
                cellStyles.BorderBottom = BorderStyle.Thin;
                cellStyles.BorderLeft = BorderStyle.Thin;
                cellStyles.BorderRight = BorderStyle.Thin;
                cellStyles.BorderTop = BorderStyle.Thin;
                ////生成Cell并设置值写入表格
                IRow headRow = null;
                int colS = 0;
                int rowS = 0;
                // With a header, data starts on sheet row 1; without one, it starts on row 0.
                if (hastitle)
                {
                    //列头
                    headRow = sheet.CreateRow(rowS);
                    headRow.CreateCell(colS).SetCellValue("批號");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("自編碼");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("單價");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("有效期");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("數量");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("生產日期");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("產品編碼");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("廠家");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("掃描機號");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("掃描時間");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue("代號");
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    rowS++;
                }
                else
                {
                    colS = dtData.Columns.Count;
                }
                string t = string.Empty;
                Double dVal = 0;
                //行数据
                foreach (System.Data.DataRow dataRow in dtData.Rows)
                {
                    // Each data row has the same 11 columns, in the same order as the header, read
                    // by column name. A missing column throws, and the export returns false.
                    headRow = sheet.CreateRow(rowS);
                    colS = 0;
                    headRow.CreateCell(colS).SetCellValue(dataRow["Batch"].ToString());
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue(dataRow["SelfID"].ToString());
                    headRow.Cells[colS].CellStyle = cellStyles;
                    // Price is normalised to three decimals and stored as text: "12.5" becomes
                    // "12.500", and a value that does not parse becomes "0.000".
                    t = dataRow["price"].ToString();

                    try
                    {
                        dVal = Double.Parse(t);
                    }
                    catch
                    {
                        dVal = 0;
                    }
                    t = dVal.ToString("f3");
                    colS++;
                    headRow.CreateCell(colS).SetCellValue(t);
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue(dataRow["ExpireDate"].ToString());
                    headRow.Cells[colS].CellStyle = cellStyles;
                    // Amount is rounded to a whole number and stored as text, so 3.7 gives "4".
                    // Unlike price, a value that does not parse becomes "1".
                    t = dataRow["amount"].ToString();
                    try
                    {
                        dVal = Double.Parse(t);
                    }
                    catch
                    {
                        dVal = 1;
                    }
                    t = dVal.ToString("f0");
                    colS++;
                    headRow.CreateCell(colS).SetCellValue(t);
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue(dataRow["ProductDate"].ToString());
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;

                    headRow.CreateCell(colS).SetCellValue(dataRow["Barcode"].ToString());
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue(dataRow["Comrade"].ToString());
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue(dataRow["machineno"].ToString());
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue(dataRow["optime"].ToString());
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    headRow.CreateCell(colS).SetCellValue(dataRow["bill"].ToString());
                    headRow.Cells[colS].CellStyle = cellStyles;
                    colS++;
                    rowS++;
                }
                // Create truncates any existing file before writing. The stream is not closed if
                // Write throws.
                FileStream fs = System.IO.File.Create(filename);
                // The file is only touched after all rows are built, so a failure while building
                // rows leaves any existing file unchanged.
                wb.Write(fs);   //向打开的这个xls文件中写入Excel内容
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
    }
}
