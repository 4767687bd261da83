/*
 * Exports the rows of a DataTable to either a comma-separated text file or an .xls workbook built
 * with NPOI. The rows are expected to carry Barcode and Amount columns, plus Bill or Stock
 * depending on the machine type. The machine type is fixed by the constructor and is read only by
 * ExportTxt2 and ExportExcel2, to pick the warehouse column. Each export writes an optional
 * Chinese header row, then one line or sheet row per DataRow in table order. Any exception inside
 * the try is logged through ClsFormInfo.LogError and the method returns false; otherwise it
 * returns true. No state changes between calls, so the exports can be called in any order on one
 * instance.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Data.OleDb;

using BRATENO.Properties;
using Boundary.BRATANIA;

using Entity.STK;

using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using Boundary.BRATANIA.File;

namespace Control.STK
{
    /// <summary>
    /// 增值文件操作
    /// </summary>
    public class ClsAddFileOPControl
    {
        /// <summary>
        /// Decides which column supplies the warehouse in ExportTxt2 and ExportExcel2.
        /// </summary>
        private int machineType = 0;    //机器类型(0:DM,1:X7)
        /// <summary>
        /// 构造式
        /// </summary>
        /// <param name="imachineType"></param>
        public ClsAddFileOPControl(int imachineType)
        {
            // The value is stored without a range check: 0 selects the Bill column and every other
            // value selects Stock.
            machineType = imachineType;
        }


        /// <summary>
        /// 导出文本文件，条码,数量
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="hastitle"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public  bool ExportTxt1(string filename, bool hastitle, DataTable dtData)
        {
            // Encoding.Default is the system ANSI code page, so the Chinese title and names depend
            // on the machine's locale.
            Encoding encode = Encoding.Default;
            // Opened outside the try, so a bad path throws rather than returning false.
            StreamWriter sw = new StreamWriter(filename, false, encode); // 写文件 ，不追加写入
            // A null table or a missing column throws inside this try and returns false, but by
            // then the file has already been truncated and keeps only the lines written before the
            // failure.
            try
            {
                string sValue = string.Empty; //取条码内容
                string sLine = string.Empty; //每行记录
                if (hastitle)
                {//有标题
                    sLine = "条码,数量";

                    // When hastitle is false no header is written, so the first line of the file
                    // is already data.
                    sw.WriteLine(sLine);
                }
                int nFileColumnCount = 0;
                foreach (DataRow myRow in dtData.Rows)
                {
                    sLine = string.Empty;
                    nFileColumnCount = 0;
                    // A DBNull barcode turns into an empty string, giving a line such as ",5".
                    sValue = myRow["Barcode"].ToString();
                    sLine = sValue;
                    nFileColumnCount++;
                    sValue = myRow["Amount"].ToString(); //数量
                    // The parse result is discarded and failures are swallowed; the amount is
                    // always written exactly as its original text.
                    try
                    {
                        double test = double.Parse(sValue);
                    }
                    catch
                    {
                    }
                    // Values are not quoted, so a barcode or amount containing a comma shifts the
                    // columns for the reader.
                    sLine += "," + sValue;
                    nFileColumnCount++;
                    sw.WriteLine(sLine);
                }
                
            }
            catch (Exception errmsg)
            {
                ClsFormInfo.LogError(errmsg);
                return false;

            }
            finally
            {
                // This runs on every path after the writer was opened, including the return false
                // above, so the file handle is always released.
                sw.Flush();
                sw.Close();
            }

            // An empty table with hastitle false still returns true and leaves an empty file.
            return true;
        }
        /// <summary>
        /// 导出文本文件，仓库号,条码,数量
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="hastitle"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public  bool ExportTxt2(string filename, bool hastitle, DataTable dtData)
        {
            // The encoding and the open-before-try behaviour are the same as in ExportTxt1.
            Encoding encode = Encoding.Default;
            StreamWriter sw = new StreamWriter(filename, false, encode); // 写文件 ，不追加写入
            try
            {
                string sValue = string.Empty; //取条码内容
                string sLine = string.Empty; //每行记录
                if (hastitle)
                {//有标题
                    sLine = "仓库号,条码,数量";

                    sw.WriteLine(sLine);
                }
                int nFileColumnCount = 0;
                foreach (DataRow myRow in dtData.Rows)
                {
                    sLine = string.Empty;
                    nFileColumnCount = 0;

                    //取仓库
                    if (machineType == 0)
                    {//DM取第8列
                        // For example, with machineType 0 a row with Bill "W01", Barcode "690123"
                        // and Amount "3" produces the line "W01,690123,3".
                        sValue = myRow["Bill"].ToString();
                    }
                    else
                    {
                        // Any non-zero machineType lands here, so the table must contain a Stock
                        // column or the row access throws and the export returns false.
                        sValue = myRow["Stock"].ToString();
                    }
                    sLine = sValue;
                    nFileColumnCount++;

                    sValue = myRow["Barcode"].ToString();
                    sLine +="," + sValue;
                    nFileColumnCount++;

                    sValue = myRow["Amount"].ToString(); //数量
                    try
                    {
                        double test = double.Parse(sValue);
                    }
                    catch
                    {
                    }
                    // The amount is written as its original text and is not quoted, as in
                    // ExportTxt1.
                    sLine +="," + sValue;
                    nFileColumnCount++;

                    sw.WriteLine(sLine);
                }
                
            }
            catch (Exception errmsg)
            {
                ClsFormInfo.LogError(errmsg);
                return false;

            }
            finally
            {
                sw.Flush();
                sw.Close();
            }

            return true;
        }
        /// <summary>
        /// 条码+数量模版
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="hastitle"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public  bool ExportExcel1(string filename, bool hastitle, DataTable dtData)
        {
            // The whole workbook is built in memory before the file is created, so a failure while
            // reading rows leaves any existing file at filename untouched.
            try
            {
                HSSFWorkbook workbook = new HSSFWorkbook();
                HSSFSheet sheet = (HSSFSheet)workbook.CreateSheet();
                // A single thin-border style is created once and shared by every header and data
                // cell.
                HSSFCellStyle borderstyle = (HSSFCellStyle)workbook.CreateCellStyle();
                borderstyle.BorderBottom = BorderStyle.Thin;
                borderstyle.BorderLeft = BorderStyle.Thin;
                borderstyle.BorderRight = BorderStyle.Thin;
                borderstyle.BorderTop = BorderStyle.Thin;

                //设置宽度
                sheet.SetColumnWidth(0, 30 * 256);
                // Widths are given in 1/256 of a character, so column 0 (barcode) is 30 characters
                // wide and this column (amount) is 15.
                sheet.SetColumnWidth(1, 15 * 256);

                //设置列名
                int nColumnCount = 0;
                // nRowCount is the header offset, 1 with a title and 0 without, so data starts on
                // sheet row 1 or row 0.
                int nRowCount = 0;
                if (hastitle == true)
                {
                    HSSFRow excelrow = (HSSFRow)sheet.CreateRow(nRowCount);
                    excelrow.CreateCell(nColumnCount).SetCellValue("条码");
                    // Cells[nColumnCount] is a position in the row's cell list; it matches the
                    // column index only because cells are created left to right starting at 0.
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    excelrow.CreateCell(nColumnCount).SetCellValue("数量");
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    nRowCount++;

                }
                else
                {
                    // Without a title this value is overwritten by the row loop before use.
                    nColumnCount = dtData.Columns.Count;
                }
                string sValue = string.Empty;
                int nDataRowCount = 0;
                foreach (DataRow myRow in dtData.Rows)
                {
                    // For example, with a title the third DataRow (nDataRowCount 2) is placed on
                    // sheet row 3.
                    HSSFRow excelrow = (HSSFRow)sheet.CreateRow(nRowCount + nDataRowCount);
                    nColumnCount = 0;
                    excelrow.CreateCell(nColumnCount).SetCellValue(myRow["Barcode"].ToString());
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    // Amount is stored as text, as in the other exports.
                    excelrow.CreateCell(nColumnCount).SetCellValue(myRow["Amount"].ToString());
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    nDataRowCount++;
                }
                // Create truncates any existing file; if Write throws, the stream is left open.
                FileStream file = File.Create(filename);

                workbook.Write(file);

                // The stream is closed only after Write has returned normally.
                file.Close();
            }
            catch (Exception errmsg)
            {
                // Failures from File.Create, such as a locked or invalid path, also end here and
                // return false.
                ClsFormInfo.LogError(errmsg);
                return false;
            }
            finally { }
            return true;
        }
        /// <summary>
        /// DM增值版格式，仓库,条码,数量
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="hastitle"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public  bool ExportExcel2(string filename, bool hastitle, DataTable dtData)
        {
            try
            {
                // The steps match ExportExcel1, with an extra leading warehouse column.
                HSSFWorkbook workbook = new HSSFWorkbook();
                HSSFSheet sheet = (HSSFSheet)workbook.CreateSheet();
                HSSFCellStyle borderstyle = (HSSFCellStyle)workbook.CreateCellStyle();
                borderstyle.BorderBottom = BorderStyle.Thin;
                borderstyle.BorderLeft = BorderStyle.Thin;
                borderstyle.BorderRight = BorderStyle.Thin;
                borderstyle.BorderTop = BorderStyle.Thin;

                //设置宽度
                sheet.SetColumnWidth(0, 30 * 256);
                // The warehouse and barcode columns are both 30 characters wide and the amount
                // column is 15.
                sheet.SetColumnWidth(1, 30 * 256);
                sheet.SetColumnWidth(2, 15 * 256);

                //设置列名
                int nColumnCount = 0;
                int nRowCount = 0;
                if (hastitle == true)
                {
                    HSSFRow excelrow = (HSSFRow)sheet.CreateRow(nRowCount);
                    excelrow.CreateCell(nColumnCount).SetCellValue("仓库号");
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    excelrow.CreateCell(nColumnCount).SetCellValue("条码");
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    excelrow.CreateCell(nColumnCount).SetCellValue("数量");
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    nRowCount++;

                }
                else
                {
                    nColumnCount = dtData.Columns.Count;
                }
                string sValue = string.Empty;
                int nDataRowCount = 0;
                foreach (DataRow myRow in dtData.Rows)
                {
                    // The row index follows the same header offset as in ExportExcel1.
                    HSSFRow excelrow = (HSSFRow)sheet.CreateRow(nRowCount + nDataRowCount);
                    nColumnCount = 0;
                    //取仓库
                    if (machineType == 0)
                    {//DM取第8列
                        // For example, with machineType 1 and a row whose Stock is "A2", the Stock
                        // branch below runs instead and "A2" goes into column 0.
                        sValue = myRow["Bill"].ToString();
                    }
                    else
                    {
                        sValue = myRow["Stock"].ToString();
                    }
                    // The warehouse, barcode and amount are all stored as text cells.
                    excelrow.CreateCell(nColumnCount).SetCellValue(sValue);
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    excelrow.CreateCell(nColumnCount).SetCellValue(myRow["Barcode"].ToString());
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    excelrow.CreateCell(nColumnCount).SetCellValue(myRow["Amount"].ToString());
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    nDataRowCount++;
                }
                // Same rules as ExportExcel1: the file is truncated, and the stream stays open if Write
                // throws.
                FileStream file = File.Create(filename);
                workbook.Write(file);
                file.Close();
            }
            catch (Exception errmsg)
            {
                ClsFormInfo.LogError(errmsg);
                return false;
            }
            finally { }
            // The method returns true even when the table has no rows, producing a sheet that
            // holds only the header, or nothing at all.
            return true;
        }
    }
}
