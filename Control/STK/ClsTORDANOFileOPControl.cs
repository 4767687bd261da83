/*
 * Moves goods data between Excel workbooks and the temporary Goods table. ImportExcel inserts one
 * new goods row for each sheet row. Importstock updates the counted amount of existing goods,
 * matched by goods id and unit. ExportExcel writes name, id, barcode and amount columns to a new
 * .xls workbook. Both imports list the workbook's sheets through ClsNPOIControl, ask the user to
 * pick one in FrmShowSelect when there is more than one, and then read that sheet into a
 * DataTable. Errors are logged through ClsFormInfo.LogError and reported as a false return.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using System.IO;

using DBAccess.EAI;
using Boundary.BRATANIA;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using Boundary.BRATANIA.File;

using NPOI.XSSF.UserModel;

namespace Control.STK
{
    /// <summary>
    /// 操作控制
    /// </summary>
    public class ClsTORDANOFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// 导入品项档
        /// </summary>
        /// <param name="filename">文件</param>
        /// <returns></returns>
        public  bool ImportExcel(string filename,bool hastitle)
        {
            int rowerr = 0;
            // rt follows the sheet row number of the current data row: it starts at 1, or at 2
            // when row 1 is a title. It only decides when DoEvents runs.
            int rt = 1;
            if (hastitle)
            {
                rt = 2;
            }

            try
            {
                DataTable sheetdt;
                sheetdt = ClsNPOIControl.getExcelSheets(filename);
                String strsheetname = "";
                // When the workbook has a single sheet, it is used without asking the user.
                if (sheetdt.Rows.Count == 1)
                {
                    strsheetname = sheetdt.Rows[0][0].ToString().Trim();
                }
                else
                {
                    FrmShowSelect frmselect = new FrmShowSelect();

                    //设系
                    frmselect.setData(sheetdt, 0);

                    frmselect.ShowDialog();
                    // Cancelling the dialog ends the import with false before anything is
                    // inserted.
                    if (frmselect.DialogResult == DialogResult.OK)
                    {
                        strsheetname = frmselect.selectvalue;
                    }
                    else
                    {
                        return false;
                    }
                    //弹出选择

                }
                DataTable  myDataTable = ClsNPOIControl.ExcelToDataTable(filename, strsheetname, hastitle);

                int nColunmAmount = myDataTable.Columns.Count;

                string sqlStr = string.Empty;

                string strgoodsname = string.Empty;
                for (int iRow = 0; iRow < myDataTable.Rows.Count; iRow++)
                {
                    // DoEvents keeps the window responsive during long imports. With a title row,
                    // rt first reaches 100 at iRow 98, the 99th data row; without one, at the
                    // 100th.
                    if (rt % 100 == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    //新增品项
                    //[cID]   [cgoodsID]   [cbarcode]   [cgoodsname]   [cspec]   [cunits]   [cstock]   [cBatch]   [cProductDate]   [cExpireDate]   [finprice]   [foutprice_1]   [foutprice_2]   [famount]   [cremark]   [dtstocktakedate]   [cwarecellcode]     [dtmodify]   

                    sqlStr = "Insert into Goods (cID,cgoodsID, cbarcode,cgoodsname, cspec, cunits, cstock,corigin,cBatch,cProductDate,cExpireDate, finprice, foutprice_1, foutprice_2, famount, cremark) ";
                 
                    sqlStr += "values ('' ";
                    // Sheet columns map to fields as follows: column 0 to cgoodsID, column 4 to
                    // cbarcode, column 1 to cgoodsname (with line breaks removed so the name stays
                    // on one line), column 2 to cspec and column 3 to cunits. cID is given an
                    // empty string.
                    sqlStr += "," + ClsCommon.GetSqlString(myDataTable.Rows[iRow][0].ToString());
                    sqlStr += "," + ClsCommon.GetSqlString(myDataTable.Rows[iRow][4].ToString());
                    strgoodsname = myDataTable.Rows[iRow][1].ToString();
                    strgoodsname = strgoodsname.Replace("\n", "").Trim(); //2011.4.24 垃圾字符
                    strgoodsname = strgoodsname.Replace("\r", "").Trim(); //2011.4.24 垃圾字符
                    sqlStr += "," + ClsCommon.GetSqlString(strgoodsname);
                    sqlStr += "," + ClsCommon.GetSqlString(myDataTable.Rows[iRow][2].ToString());
                    sqlStr += "," + ClsCommon.GetSqlString(myDataTable.Rows[iRow][3].ToString());
                    // The five text fields cstock, corigin, cBatch, cProductDate and cExpireDate
                    // are left empty. The three prices are 0, and the next line sets famount to 0
                    // and cremark to empty.
                    sqlStr += ",'','','','','',0,0,0";
                    sqlStr += ",0,'')";
                    // Each row is executed on its own, so if a later row fails, the rows before it
                    // stay inserted even though the method returns false.
                    ClsGlobal.objTempDataConnect.DataExecute(sqlStr);
                    rt++;
                }
            }
            catch (Exception errmsg)
            {
                ClsFormInfo.LogError(errmsg);
                return false;
            }
            finally { }
            if (rowerr > 0)
            {
                return false;                
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 盘点数据导入，更新品项数量
        /// </summary>
        /// <param name="filename">文件</param>
        /// <returns></returns>
        public bool Importstock(string filename, bool hastitle)
        {
            int rowerr = 0;
            int rt = 1;
            if (hastitle)
            {
                rt = 2;
            }

            try
            {
                DataTable sheetdt;
                sheetdt = ClsNPOIControl.getExcelSheets(filename);
                String strsheetname = "";
                if (sheetdt.Rows.Count == 1)
                {
                    strsheetname = sheetdt.Rows[0][0].ToString().Trim();
                }
                else
                {
                    FrmShowSelect frmselect = new FrmShowSelect();
                    
                    //设系
                    frmselect.setData(sheetdt, 0);

                    frmselect.ShowDialog();
                    if (frmselect.DialogResult == DialogResult.OK)
                    {
                        strsheetname = frmselect.selectvalue;
                    }
                    else
                    {
                        return false;
                    }
                    //弹出选择

                }

                DataTable  myDataTable = ClsNPOIControl.ExcelToDataTable(filename,strsheetname,2, hastitle);

                int nColunmAmount = myDataTable.Columns.Count;

                string sqlStr = string.Empty;
                string strtemp = string.Empty;
                for (int iRow = 0; iRow < myDataTable.Rows.Count; iRow++)
                {
                    // Rows whose first cell is empty are skipped and do not advance rt.
                    if (myDataTable.Rows[iRow][0].ToString().Equals("") == false )
                    {
                        // Reading stops at the totals row, so no row below it is applied.
                        if (myDataTable.Rows[iRow][0].ToString().Equals("总计"))
                        {
                            break; //统计行退出
                        }
                        if (rt % 100 == 0)
                        {
                            System.Windows.Forms.Application.DoEvents();
                        }

                        string strAmount = myDataTable.Rows[iRow][2].ToString();
                        double famount;
                        // Column 2 holds the amount. A value that parses, such as "12.50", is
                        // written unquoted as 12.5. Invariant culture keeps the decimal point
                        // independent of the machine's locale. Text that does not parse goes
                        // through GetSqlString instead.
                        if (double.TryParse(strAmount, out famount))
                        {
                            strAmount = famount.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            strAmount = ClsCommon.GetSqlString(strAmount);
                        }
                        sqlStr = "update Goods set famount= " + strAmount;
                        // Goods are matched on sheet column 1 as cgoodsID and column 3 as cunits.
                        // When no goods row matches, nothing changes and nothing is reported.
                        sqlStr += " where cgoodsID= " + ClsCommon.GetSqlString(myDataTable.Rows[iRow][1].ToString());
                        sqlStr += " and  cunits=" + ClsCommon.GetSqlString(myDataTable.Rows[iRow][3].ToString());
                        ClsGlobal.objTempDataConnect.DataExecute(sqlStr);

                        rt++;
                    }
                    
                }
            }
            catch (Exception errmsg)
            {
                ClsFormInfo.LogError(errmsg);
                return false;
            }
            finally { }
            if (rowerr > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        
        /// <summary>
        /// 导出，品项名称+编号+条码+数量模版
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="hastitle"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public  bool ExportExcel(string filename, bool hastitle, DataTable dtData)
        {
            try
            {
                // HSSFWorkbook produces the legacy .xls format, which matters for the file name
                // the caller passes.
                HSSFWorkbook workbook = new HSSFWorkbook();
                HSSFSheet sheet =(HSSFSheet) workbook.CreateSheet();

                // One thin-border style is created once and shared by every cell, instead of
                // adding a new style per cell.
                HSSFCellStyle borderstyle = (HSSFCellStyle)workbook.CreateCellStyle();
                borderstyle.BorderBottom = BorderStyle.Thin;
                borderstyle.BorderLeft = BorderStyle.Thin;
                borderstyle.BorderRight = BorderStyle.Thin;
                borderstyle.BorderTop = BorderStyle.Thin;

                //设置列名
                int nColumnCount = 0;
                int nRowCount = 0;
                // With a title, the four header cells fill row 0 and data starts at row 1. Without
                // one, data starts at row 0.
                if (hastitle == true)
                {
                    HSSFRow excelrow = (HSSFRow)sheet.CreateRow(nRowCount);
                    excelrow.CreateCell(nColumnCount).SetCellValue("品项名称");
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    excelrow.CreateCell(nColumnCount).SetCellValue("品项编号");
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    excelrow.CreateCell(nColumnCount).SetCellValue("品项单位条码");
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    excelrow.CreateCell(nColumnCount).SetCellValue("盘点数量");
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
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
                    // The sheet row index is the header offset plus the number of data rows
                    // already written.
                    HSSFRow excelrow = (HSSFRow)sheet.CreateRow(nRowCount + nDataRowCount);
                    nColumnCount = 0;
                    // dtData must have goodsname, selfid, Barcode and Amount columns. If one is
                    // missing, the code throws, the error is logged and the method returns false.
                    // Every value, including the amount, is written as text.
                    excelrow.CreateCell(nColumnCount).SetCellValue(myRow["goodsname"].ToString());
                    excelrow.Cells[nColumnCount].CellStyle = borderstyle;
                    nColumnCount++;
                    excelrow.CreateCell(nColumnCount).SetCellValue(myRow["selfid"].ToString());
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

                // Create truncates any existing file, so no trailing bytes from an older, longer
                // file remain after the new workbook.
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
            return true;
        }
    }


}
