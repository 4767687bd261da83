/*
 * Moves goods and asset data between files and the database. ImportExcel reads one sheet of an
 * Excel workbook and inserts each row into the Goods table. ExportText writes a DataTable out as a
 * plain list of barcodes, and ExportExcel writes it as a bordered .xls sheet. All three methods
 * catch exceptions, log them through ClsFormInfo.LogError and return false instead of throwing.
 * Inserts go through the shared ClsGlobal.objTempDataConnect one statement per row, so rows
 * inserted before a failure are not undone here.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using NPOI.HSSF.UserModel;

using DBAccess.EAI;
using Utilities.EAI;
using Boundary.BRATANIA;

namespace Control.STK
{
    public class ClsASSETFileOPControl : ClsDataControl
    {
        /// <summary>
        /// These are public static, non-readonly fields, so any code can reassign them; they hold
        /// bare file names with no directory part.
        /// </summary>
        public static string FILEDATA = "data.txt";
        public static string FILEDATAXLS = "data.xls";
        public ClsASSETFileOPControl()
        { 
        }





        #region 数据交互   
        public bool ImportExcel(string filetype, string filename, bool hastitle)
        {
            #region 初始执行
            int icout = 0;
            // iloop is used only to pace Application.DoEvents, and its start depends on hastitle.
            // With a title row it starts at 2 and first reaches 100 after 98 inserted rows;
            // without one it starts at 1 and reaches 100 after 99 rows.
            int iloop = 1; 
            if (hastitle)
            {
                iloop = 2;
            }
            #endregion

            try
            {
                DataTable dtsheets = ClsNPOIControl.getExcelSheets(filename);
                string strSheet ="";
                // A workbook with exactly one sheet is read directly. Any other count, including
                // zero, opens the selection dialog with the sheet list.
                if (dtsheets.Rows.Count == 1)
                {
                    strSheet = dtsheets.Rows[0][0].ToString().Trim();
                }
                else
                {
                    Boundary.BRATANIA.FrmShowSelect selectfrm = new Boundary.BRATANIA.FrmShowSelect();
                    selectfrm.setData(dtsheets, 0);
                    selectfrm.ShowDialog();
                    // Cancelling the dialog returns false before any row is inserted.
                    if (selectfrm.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        strSheet = selectfrm.selectvalue;
                    }
                    else
                    {
                        return false;
                    }
                }
              

            
                DataTable dtData = ClsNPOIControl.ExcelToDataTable(filename, strSheet, hastitle);
                int icloumns = dtData.Columns.Count;
                string strSql = string.Empty;
                string strvalue = string.Empty;
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    // Yields to the UI message loop every 100 rows so the form stays responsive
                    // during long imports.
                    if (iloop % 100 == 0)
                        Application.DoEvents();
                    // Values are matched to this field list purely by position: cID gets an empty
                    // string, then spreadsheet columns 0 to 3 fill the next four fields in order.
                    strSql = "Insert into Goods (cID,cgoodsID, cbarcode,cgoodsname, cspec, cunits, cstock,corigin,cBatch,cExpireDate,cProductDate, finprice, foutprice_1, foutprice_2, famount, cremark) ";
                    strSql += "values ('' ";
                    strSql += ","+ClsCommon.GetSqlString(dtData.Rows[i][0].ToString());
                    strSql += "," + ClsCommon.GetSqlString(dtData.Rows[i][1].ToString());
                    strSql += "," + ClsCommon.GetSqlString(dtData.Rows[i][2].ToString());
                    strSql += "," + ClsCommon.GetSqlString(dtData.Rows[i][3].ToString());
                    // Spreadsheet column 7 is parsed as a date and rewritten as yyyy-MM-dd. If
                    // parsing fails, only the text before the first space is kept.
                    strvalue = dtData.Rows[i][7].ToString();
                    try
                    {
                        DateTime temDate = DateTime.Parse(strvalue);
                        strvalue = temDate.ToString("yyyy-MM-dd");
                    }
                    catch
                    {
                        strvalue = dtData.Rows[i][7].ToString();
                        // If the text has no space, IndexOf returns -1 and Substring throws. The
                        // outer catch then logs the error and the whole import returns false,
                        // leaving earlier rows inserted. For example, "x y" yields "x".
                        strvalue = strvalue.Substring(0,strvalue.IndexOf(' '));
                    }
                    strSql += "," + ClsCommon.GetSqlString(strvalue);
                    strSql += "," + ClsCommon.GetSqlString(dtData.Rows[i][5].ToString());
                    strSql += "," + ClsCommon.GetSqlString(dtData.Rows[i][6].ToString());
                    strSql += "," + ClsCommon.GetSqlString(dtData.Rows[i][9].ToString());
                    // The same normalized column 7 value is used a second time here, for the
                    // cExpireDate position.
                    strSql += "," + ClsCommon.GetSqlString(strvalue);
                    // Spreadsheet column 8 goes through the same date normalization, with the same
                    // no-space failure, and fills cProductDate.
                    strvalue = dtData.Rows[i][8].ToString();
                    try
                    {
                        DateTime temDate = DateTime.Parse(strvalue);
                        strvalue = temDate.ToString("yyyy-MM-dd");
                    }
                    catch
                    {
                        strvalue = dtData.Rows[i][8].ToString();
                        strvalue = strvalue.Substring(0, strvalue.IndexOf(' '));
                    }
                    strSql += "," + ClsCommon.GetSqlString(strvalue);
                    // The three price fields are fixed at 0. Column 4 must parse as a double for
                    // famount; a blank or non-numeric cell throws and ends the import.
                    strSql += ",0,0,0," + ClsCommon.GetSqlString(double.Parse(dtData.Rows[i][4].ToString())); 
                    strSql += ",'')";
                    ClsGlobal.objTempDataConnect.DataExecute(strSql);
                    iloop ++;
                }
               
            }
            catch (Exception ex_1)
            {
                // Any failure while reading the sheet or executing an insert is logged and
                // reported as false. Rows executed before the failure stay in the table.
                ClsFormInfo.LogError(ex_1);
                return false;
            }
            finally
            {
            }

            if (icout > 0)
            {
                return false;
            }
            return true;
        }




        /// <summary>
        /// Writes the "barcode" column of each row as one line, overwriting the file in the system
        /// default ANSI encoding.
        /// </summary>
        public bool ExportText(string filename, System.Data.DataTable dtData)
        {
            Encoding encoding = Encoding.Default;
            // The writer is opened before the try, so a bad path or locked file throws to the
            // caller instead of returning false.
            StreamWriter sw = new StreamWriter(filename, false,encoding);
            try
            {
                string strvalue = string.Empty;                
                foreach (DataRow row in dtData.Rows)
                {
                    strvalue = row["barcode"].ToString();
                    sw.WriteLine(strvalue);
                }
            }
            catch (Exception ex_2)
            {
                ClsFormInfo.LogError(ex_2);
                return false;
            }
            finally
            {
                // Flushing and closing in finally keeps any lines written before an exception,
                // such as a missing "barcode" column.
                sw.Flush();
                sw.Close(); 
            }
            return true;
        }




        /// <summary>
        /// Builds an .xls workbook in memory with one sheet and ten string columns per row, and
        /// only creates the file after every row is built.
        /// </summary>
        public bool ExportExcel(string filename, bool hastitle, System.Data.DataTable dtData)
        {
            try
            {
                //创建工作簿
                HSSFWorkbook book = new HSSFWorkbook();

                //创建表格
                HSSFSheet sheet = (HSSFSheet)book.CreateSheet();

                // One cell style with thin borders on all four sides is shared by every header and
                // data cell.
                HSSFCellStyle style = (HSSFCellStyle)book.CreateCellStyle();
                style.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                style.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                style.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                style.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;

                string strsheetname = "TS";
                // The sheet created above is at index 0, so this renames it.
                book.SetSheetName(0, strsheetname);
                int cellindex = 0;
                int rowindex = 0;
                // When hastitle is set, ten caption cells fill row 0 and rowindex moves to 1, so
                // data starts on the second row.
                if (hastitle)
                {
                    HSSFRow row = (HSSFRow)sheet.CreateRow(rowindex);
                    row.CreateCell(cellindex).SetCellValue("设备编号SN");
                    row.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    row.CreateCell(cellindex).SetCellValue("资产代码");
                    row.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    row.CreateCell(cellindex).SetCellValue("资产名称");
                    row.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    row.CreateCell(cellindex).SetCellValue("资产型号");
                    row.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    row.CreateCell(cellindex).SetCellValue("资产数量");
                    row.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    row.CreateCell(cellindex).SetCellValue("使用部门");
                    row.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    row.CreateCell(cellindex).SetCellValue("使用者");
                    row.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    row.CreateCell(cellindex).SetCellValue("购置日期");
                    row.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    row.CreateCell(cellindex).SetCellValue("领用日期");
                    row.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    row.CreateCell(cellindex).SetCellValue("状态");
                    row.Cells[cellindex].CellStyle = style;
                    rowindex++;
                }
                else
                {
                    cellindex = dtData.Columns.Count;
                }

                String pathname = string.Empty;
                int iloop = 0;
                foreach (DataRow row in dtData.Rows)
                {

                    // The sheet row is rowindex + iloop. With a title row, the first DataRow lands
                    // on sheet row 1; without one, it lands on row 0.
                    HSSFRow hrow = (HSSFRow)sheet.CreateRow(rowindex + iloop);
                    cellindex = 0;
                    // Source columns are read by name, and every value is written as text,
                    // including Amount and ProductDate. A missing column throws and the method
                    // returns false.
                    hrow.CreateCell(cellindex).SetCellValue(row["SelfID"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    hrow.CreateCell(cellindex).SetCellValue(row["Barcode"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    hrow.CreateCell(cellindex).SetCellValue(row["goodsname"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    hrow.CreateCell(cellindex).SetCellValue(row["spec"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    hrow.CreateCell(cellindex).SetCellValue(row["Amount"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    hrow.CreateCell(cellindex).SetCellValue(row["stock"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    hrow.CreateCell(cellindex).SetCellValue(row["batch"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    hrow.CreateCell(cellindex).SetCellValue(row["units"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    hrow.CreateCell(cellindex).SetCellValue(row["ProductDate"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    cellindex++;
                    hrow.CreateCell(cellindex).SetCellValue(row["flagname"].ToString());
                    hrow.Cells[cellindex].CellStyle = style;
                    iloop ++;
                }
                
                // File.Create replaces any existing file at this path, and it is called only after
                // all rows were built, so a failure while building rows leaves an existing file
                // untouched.
                FileStream file = System.IO.File.Create(filename);
                book.Write(file);
                file.Close();
            }
            catch (Exception ex_2)
            {
                ClsFormInfo.LogError(ex_2);
                return false;
            }
            finally
            {
            }
            return true;
        }


        #endregion
    }
}
