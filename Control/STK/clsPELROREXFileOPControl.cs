/*
 * Moves goods data between Excel .xls workbooks and the temporary database through NPOI.
 * ImportExcel picks a sheet and inserts one Goods row per sheet row. When the workbook has more
 * than one sheet, the user chooses it in a selection dialog. ExportExcel writes a DataTable, with
 * the column names that GetDiffQueryData produces, into a new workbook. It can add a header row
 * and a leading counted-quantity column, and every cell gets the same thin-border style.
 */
using System;
using System.IO;
using System.Data;

using DBAccess.EAI;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Boundary.BRATANIA;
using System.Windows.Forms;

namespace Control.STK
{
    /// <summary>
    /// 扫描统计控制程序
    /// </summary>
    public class ClsPELROREXFileOPControl: ClsFileOPControl
    {
        #region  Excel 数据导入导出（NPOI）

        public bool ImportExcel(string filename, bool hastitle)
        {
            int errowcount = 0;
            // rowcount only paces the DoEvents calls; hastitle starts it at 2, so without a title
            // DoEvents first runs on the 100th row and with one on the 99th.
            int rowcount = 1;
            if (hastitle == true)
            {
                rowcount = 2;
            }
            try
            {
                DataTable dt = ClsNPOIControl.getExcelSheets(filename);
                string sheetname = "";
                // A single sheet is used without asking; otherwise a cancelled dialog ends the
                // import with false before anything is inserted.
                if (dt.Rows.Count == 1)
                {
                    sheetname = dt.Rows[0][0].ToString().Trim();
                }
                else
                {
                    FrmShowSelect downfileform = new FrmShowSelect();
                    downfileform.setData(dt,0);
                    downfileform.ShowDialog();
                    if (downfileform.DialogResult == DialogResult.OK)
                    {
                        sheetname = downfileform.selectvalue;
                    }
                    else
                    {
                        return false;
                    }
                }

                DataTable dr = ClsNPOIControl.ExcelToDataTable(filename, sheetname, true);

                string strInsert = string.Empty;
                for (int y = 0; y < dr.Rows.Count; y++)
                {
                    // Lets the UI process pending messages during a long import, once every 100
                    // rows.
                    if ((rowcount % 100) == 0)
                    {
                        Application.DoEvents();
                    }

                    // Sheet columns 0, 6, 4, 1 and 7 go to cgoodsID, cbarcode, cgoodsname, cspec
                    // and cunits. cID and the other text fields get empty strings, and the four
                    // numeric fields get 0.
                    strInsert = "Insert into Goods (cID,cgoodsID, cbarcode,cgoodsname, cspec, cunits, cstock,corigin,cBatch,cExpireDate,cProductDate, finprice, foutprice_1, foutprice_2, famount, cremark) ";
                    strInsert = strInsert + "values ('' ";
                    strInsert = strInsert + "," + ClsCommon.GetSqlString(dr.Rows[y][0].ToString());
                    strInsert = strInsert + "," + ClsCommon.GetSqlString(dr.Rows[y][6].ToString());
                    strInsert = strInsert + "," + ClsCommon.GetSqlString(dr.Rows[y][4].ToString());
                    strInsert = strInsert + "," + ClsCommon.GetSqlString(dr.Rows[y][1].ToString());
                    strInsert = strInsert + "," + ClsCommon.GetSqlString(dr.Rows[y][7].ToString());
                    strInsert = strInsert + ",'','','','','',0,0,0,0,'')";
                   
                    // Each row is executed on its own, so when a later row fails, the rows already
                    // inserted stay in Goods while the method returns false.
                    ClsGlobal.objTempDataConnect.DataExecute(strInsert);
                 
                    rowcount++;
                }
            }
            catch (Exception e)
            {
                // Any failure, including an index past the last column of a narrow sheet, is
                // logged and reported as false.
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
            }

            if (errowcount > 0)
            {
                return false;
            }
            return true;
        }

        public bool ExportExcel(string filename, bool hastitle, DataTable dtData, bool exportType)
        {
            try
            {
                // HSSFWorkbook writes the binary .xls format whatever extension filename carries.
                HSSFWorkbook workbook = new HSSFWorkbook();
                HSSFSheet sheet = (HSSFSheet)workbook.CreateSheet();

                // A single shared style object serves every cell, so the workbook gains only one
                // extra cell style.
                NPOI.HSSF.UserModel.HSSFCellStyle style = (NPOI.HSSF.UserModel.HSSFCellStyle)workbook.CreateCellStyle();
                style.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                style.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                style.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                style.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;

                //写入数据
                HSSFRow row = null;
                int rowindex = 0;
                int colindex = 0;
                if (hastitle == true)
                {
                    row = (HSSFRow)sheet.CreateRow(rowindex);
                    // exportType adds the counted quantity as the first column in both the header
                    // and each data row, which keeps the two aligned.
                    if (exportType == true)
                    {
                        row.CreateCell(colindex).SetCellValue("盘点后的实际数量");
                        row.Cells[colindex].CellStyle = style;
                        colindex++;
                    }
                    row.CreateCell(colindex).SetCellValue("商品编号");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue("单位");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue("成本单价");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue("库存数量");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue("有效期至");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue("批次号");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    // This header sits over the cremark column of the data rows.
                    row.CreateCell(colindex).SetCellValue("生产厂家");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue("条码");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue("规格");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue("名称");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue("零售价");
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    rowindex++;
                }
                else
                {
                    colindex = dtData.Columns.Count;
                }

                // dtData must hold every column named below; a missing one throws, and that is
                // logged and returned as false. With a header, data starts on sheet row 1,
                // otherwise on row 0.
                foreach (System.Data.DataRow dr in dtData.Rows)
                {
                    row = (HSSFRow)sheet.CreateRow(rowindex);
                    colindex = 0;

                    if (exportType == true)
                    {
                        // Every value is written through ToString, so numbers and dates are stored
                        // as text cells.
                        row.CreateCell(colindex).SetCellValue(dr["checkqty"].ToString());
                        row.Cells[colindex].CellStyle = style;
                        colindex++;
                    }

                    row.CreateCell(colindex).SetCellValue(dr["SelfID"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["units"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["inprice"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["stockqty"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["ExpireDate"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["batch"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["cremark"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["Barcode"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["spec"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["goodsname"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    row.CreateCell(colindex).SetCellValue(dr["outprice"].ToString());
                    row.Cells[colindex].CellStyle = style;
                    colindex++;

                    rowindex++;
                }

                // 写入到文件 
                FileStream file = File.Create(filename);
                workbook.Write(file);
                file.Close();
            }
            catch (Exception e)
            {
                // Errors in building or writing the workbook are logged and reported as false.
                ClsFormInfo.LogError(e);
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
