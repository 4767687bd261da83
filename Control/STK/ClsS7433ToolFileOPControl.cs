/*
 * Moves data between Excel workbooks and the temporary database using NPOI. ImportExcel picks a
 * sheet, reads it into a DataTable, and inserts one Goods row per sheet row; it takes five columns
 * by position and leaves the rest empty or zero. ExportExcel builds an .xls workbook from per-scan
 * rows and writes it to the given path. The workbook has an optional heading row and an optional
 * leading column for the operation subtype.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using DBAccess.EAI;
using Boundary.BRATANIA;
using Entity.STK;



namespace Control.STK
{
    /// <summary>
    /// Excel操作类，实现Excel文件的导入和导出功能。
    /// </summary>
    public class ClsS7433ToolFileOPControl:ClsFileOPControl
    {
        #region 导入 ExportExcel  导出EXCELImportExcel
        public bool ImportExcel(string filename, bool hastitle)
        {
            int Iretcode = 0;
            // lineno only throttles the UI message pump below. hastitle starts it at 2 instead of
            // 1, so DoEvents first runs at row index 98 instead of 99, and then every 100 rows.
            int lineno = 1;
            if (hastitle)
            {
                lineno = 2;
            }
            try
            {
                DataTable Dt = ClsNPOIControl.getExcelSheets(filename);
                string sheetname = "";
                // A workbook with one sheet is used directly. With several sheets the user chooses
                // one, and cancelling the dialog returns false before anything is inserted.
                if (Dt.Rows.Count == 1)
                {
                    sheetname = Dt.Rows[0][0].ToString().Trim();
                }
                else
                {
                    Boundary.BRATANIA.FrmShowSelect frmg35 = new Boundary.BRATANIA.FrmShowSelect();
                    frmg35.setData(Dt, 0);
                    frmg35.ShowDialog();
                    if (DialogResult.OK == frmg35.DialogResult)
                        sheetname = frmg35.selectvalue;
                    else
                        return false;

                }

                DataTable dtData = ClsNPOIControl.ExcelToDataTable(filename, sheetname, true);
                int count = dtData.Columns.Count;

                string sqlstr = string.Empty;

                string strValue = string.Empty;
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (lineno % 100 == 0)
                    {
                        Application.DoEvents();
                    }

                    // Sheet columns map by position: 0 to cgoodsID, 6 to cbarcode, 4 to
                    // cgoodsname, 1 to cspec and 7 to cunits. cID is left empty, and the remaining
                    // text and numeric columns get empty strings and 0. A sheet with fewer than
                    // eight columns throws here; the error is logged, false is returned, and rows
                    // already inserted stay.
                    sqlstr = @"Insert into Goods (cID,cgoodsID, cbarcode,cgoodsname, cspec, cunits, cstock,corigin,cBatch,cExpireDate,cProductDate, finprice, foutprice_1, foutprice_2, famount, cremark) ";
                    sqlstr += @"values ('' ";
                    sqlstr = sqlstr + "," + ClsCommon.GetSqlString(dtData.Rows[i][0].ToString());
                    sqlstr = sqlstr + "," + ClsCommon.GetSqlString(dtData.Rows[i][6].ToString());
                    sqlstr = sqlstr + "," + ClsCommon.GetSqlString(dtData.Rows[i][4].ToString());
                    sqlstr = sqlstr + "," + ClsCommon.GetSqlString(dtData.Rows[i][1].ToString());
                    sqlstr = sqlstr + "," + ClsCommon.GetSqlString(dtData.Rows[i][7].ToString());
                    sqlstr += @",'','','','','',0,0,0,0,'')";

                    // The result of each insert is not checked, so a rejected row neither stops
                    // the import nor changes the result.
                    ClsGlobal.objTempDataConnect.DataExecute(sqlstr);
                    lineno++;
                }

            }
            catch (Exception objError)
            {
                ClsFormInfo.LogError(objError);
                return false;
            }
            finally
            {
            }

            if (Iretcode > 0)
                return false;
            else
                return true;
        }

        public bool ExportExcel(string filename, bool hastitle, DataTable dtData, bool exportType)
        {
            try
            {
                // HSSF writes the binary .xls format.
                NPOI.HSSF.UserModel.HSSFWorkbook hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
                NPOI.HSSF.UserModel.HSSFSheet hssfsheet = (NPOI.HSSF.UserModel.HSSFSheet)hssfworkbook.CreateSheet();
                NPOI.HSSF.UserModel.HSSFCellStyle titlecellstyle = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfworkbook.CreateCellStyle();
                titlecellstyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                titlecellstyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                titlecellstyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                titlecellstyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                NPOI.HSSF.UserModel.HSSFRow hssfrow = null;

                int index = 0;
                int line = 0;
                // The heading row has seven titles, or eight with exportType, and moves the data
                // to start at row 1; without it, data starts at row 0.
                if (hastitle)
                {
                    hssfrow = (NPOI.HSSF.UserModel.HSSFRow)hssfsheet.CreateRow(line);
                    if (exportType)
                    {
                        hssfrow.CreateCell(index).SetCellValue("操作类型");
                        hssfrow.Cells[index].CellStyle = titlecellstyle;
                        index++;
                    }
                    hssfrow.CreateCell(index).SetCellValue("仓库编号");
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;
                    hssfrow.CreateCell(index).SetCellValue("仓库名称");
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;

                    hssfrow.CreateCell(index).SetCellValue("条码");
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;
                    hssfrow.CreateCell(index).SetCellValue("名称");
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;

                    hssfrow.CreateCell(index).SetCellValue("使用人");
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;

                    hssfrow.CreateCell(index).SetCellValue("操作时间");
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;

                    hssfrow.CreateCell(index).SetCellValue("接收时间");
                    hssfrow.Cells[index].CellStyle = titlecellstyle;

                    line++;
                }
                else
                {
                    index = dtData.Columns.Count;
                }

                string filedValue = string.Empty;
                int n = 0;
                // Columns are read by name from per-scan rows, as returned by the statisticType 1
                // query with its aliases SubType, SelfID, spec, Barcode, goodsname, units, OPTime
                // and Receive. DataRow name lookup ignores case, so "OPtime" finds OPTime. Every
                // cell, not only the headings, gets the thin border style.
                foreach (DataRow dr in dtData.Rows)
                {
                    hssfrow = (NPOI.HSSF.UserModel.HSSFRow)hssfsheet.CreateRow(line + n);
                    index = 0;
                    if (exportType)
                    {
                        hssfrow.CreateCell(index).SetCellValue(dr["SubType"].ToString());
                        hssfrow.Cells[index].CellStyle = titlecellstyle;
                        index++;
                    }
                    hssfrow.CreateCell(index).SetCellValue(dr["SelfID"].ToString());
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;
                    hssfrow.CreateCell(index).SetCellValue(dr["spec"].ToString());
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;

                    hssfrow.CreateCell(index).SetCellValue(dr["Barcode"].ToString());
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;
                    hssfrow.CreateCell(index).SetCellValue(dr["goodsname"].ToString());
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;

                    hssfrow.CreateCell(index).SetCellValue(dr["units"].ToString());
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;

                    hssfrow.CreateCell(index).SetCellValue(dr["OPtime"].ToString());
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;

                    hssfrow.CreateCell(index).SetCellValue(dr["Receive"].ToString());
                    hssfrow.Cells[index].CellStyle = titlecellstyle;
                    index++;
                    n++;
                }



                // File.Create overwrites any existing file at filename.
                using (FileStream stream = File.Create(filename))
                {
                    hssfworkbook.Write(stream);
                    stream.Close();
                }
            }
            catch (Exception objError)
            {
                // Any failure, including a missing column or an unwritable path, is logged and
                // returns false. No file is created when the failure happens before File.Create.
                ClsFormInfo.LogError(objError);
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
