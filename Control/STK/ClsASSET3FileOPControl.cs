/*
 * Moves asset records between Excel .xls files and the application's data. ImportExcel picks a
 * sheet, asking the user when the workbook has several, and reads it through ClsNPOIControl. It
 * then inserts one Goods row per sheet row over ClsGlobal.objTempDataConnect. ExportExcel builds a
 * new NPOI workbook, optionally writes a caption row, writes one bordered row per DataTable row
 * from named columns and saves the file. Both methods log any exception and return false.
 */
using System;
using DBAccess.EAI;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using NPOI.SS.Util;
using NPOI.HPSF;
using NPOI.POIFS;
using NPOI.Util;
using System.Data;
using System.IO;
using Boundary.BRATANIA;
using System.Windows.Forms;

namespace Control.STK
{
    public class ClsASSET3FileOPControl : ClsDataControl
    {
        public static string FILEDATAXLS = "data.xls";

        /// <summary>
        /// Columns are read by position, so the sheet needs at least 12 columns; a narrower sheet
        /// throws and returns false. Cancelling the sheet dialog also returns false before anything
        /// is inserted. hastitle only changes the starting count used to pace message pumping.
        /// </summary>
        public bool ImportExcel(string filetype, string filename, bool hastitle)
        {
            int nListerr = 0;
            int notecount = 1;
            if (hastitle)
            {
                notecount = 2;
            }
            try
            {
                DataTable sheetsTable = ClsNPOIControl.getExcelSheets(filename);
                string choiceSheet = "";
                if (sheetsTable.Rows.Count == 1)
                {
                    choiceSheet = sheetsTable.Rows[0][0].ToString().Trim();
                }
                else
                {
                    FrmShowSelect frmSelect = new FrmShowSelect();
                    frmSelect.setData(sheetsTable, 0);
                    frmSelect.ShowDialog();
                    if (frmSelect.DialogResult == DialogResult.OK)
                    {
                        choiceSheet = frmSelect.selectvalue;
                    }
                    else
                    {
                        return false;
                    }
                }

                DataTable dtMsg;
                dtMsg = ClsNPOIControl.ExcelToDataTable(filename, choiceSheet, true);

                int cousrFlg;
                cousrFlg = dtMsg.Columns.Count;

                {
                    string strSql = string.Empty;


                    string msg = string.Empty;
                    double dtemp;
                    for (int i = 0; i < dtMsg.Rows.Count; i++)
                    {
                        // Each time the count reaches a multiple of 100, Application.DoEvents lets
                        // the window process messages during a long import.
                        if ((notecount % 100) == 0)
                        {
                            Application.DoEvents();
                        }
                        strSql = "Insert into Goods (cID,cgoodsID, cbarcode,cgoodsname, cspec, cunits,cvender, cstock,corigin,cBatch,cExpireDate,cProductDate, " + "" +
                            "finprice, foutprice_1, foutprice_2, famount, cremark) ";
                        // cID and cgoodsID are inserted as empty strings. The values that follow
                        // come from these sheet column indexes: cbarcode 0, cgoodsname 3, cspec 7,
                        // cunits 8, cvender 5, cstock 1, corigin 4, cBatch 2, cExpireDate 6 and
                        // cProductDate 11.
                        strSql = strSql + "values ('','' ";
                        //资产编码 1
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][0].ToString());
                        //资产名称 2 
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][3].ToString());
                        //规格  3
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][7].ToString());
                        //型号 3  
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][8].ToString());
                        //单位 
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][5].ToString());
                        //库存地点
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][1].ToString());
                        //部门 4 
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][4].ToString());

                        //使用人 5 
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][2].ToString());

                        //供应商
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][6].ToString());

                        //到期日期
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtMsg.Rows[i][11].ToString());

                        //成本单价 14
                        strSql += ",0";
                        // For the numeric columns, finprice is always 0, foutprice_1 comes from
                        // column 10, foutprice_2 is 0 and famount comes from column 9. Any cell
                        // that double.Parse rejects, including an empty one, becomes 0.
                        dtemp = 0;
                        msg = dtMsg.Rows[i][10].ToString();
                        try
                        {
                            dtemp = double.Parse(msg);
                        }
                        catch
                        {
                            dtemp = 0;
                        }
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtemp);

                        //物品零售单价 15
                        strSql += ",0";
                        dtemp = 0;
                        msg = dtMsg.Rows[i][9].ToString();
                        try
                        {
                            dtemp = double.Parse(msg);
                        }
                        catch
                        {
                            dtemp = 0;
                        }
                        strSql = strSql + "," + ClsCommon.GetSqlString(dtemp);

                        //备注
                        strSql += ",'')";
                        // Each row is sent as its own statement. An exception on any row goes to
                        // the outer catch and stops the loop, so later rows are not processed.
                        ClsGlobal.objTempDataConnect.DataExecute(strSql);
                        notecount++;
                    }
                }
            }
            catch (Exception e1)
            {
                ClsFormInfo.LogError(e1);
                nListerr++;
                return false;
            }
            finally
            {
            }
            if (nListerr > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes dtData to a new .xls file at filename, with one sheet named TS and thin borders
        /// on every cell. dtData must contain every column read below by name; a missing column
        /// throws and the method returns false.
        /// </summary>
        public bool ExportExcel(string filename, bool hastitle, DataTable dtData)
        {
            try
            {
                HSSFWorkbook hssfworkbook = new HSSFWorkbook();

                HSSFSheet sheet1 = (HSSFSheet)hssfworkbook.CreateSheet();
                HSSFCellStyle style1 = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                style1.BorderBottom = BorderStyle.Thin;
                style1.BorderLeft = BorderStyle.Thin;
                style1.BorderRight = BorderStyle.Thin;
                style1.BorderTop = BorderStyle.Thin;

                HSSFRow dataRow = null;
                string excelSheetName = "TS";
                hssfworkbook.SetSheetName(0, excelSheetName);

                int i = 0;
                int notecount = 0;
                if (hastitle)
                {
                    dataRow = (HSSFRow)sheet1.CreateRow(notecount);
                    dataRow.CreateCell(i).SetCellValue("资产名称");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    dataRow.CreateCell(i).SetCellValue("部门");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    dataRow.CreateCell(i).SetCellValue("存放地点");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    dataRow.CreateCell(i).SetCellValue("名称");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    dataRow.CreateCell(i).SetCellValue("使用人");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    dataRow.CreateCell(i).SetCellValue("生产厂家");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;


                    // Two captions depend on the configured customer value, but the data written
                    // under them stays the same.
                    if (ClsGlobal.defaultCustomer.Equals("ASSET4"))
                    {
                        dataRow.CreateCell(i).SetCellValue("报废年限");
                    }
                    else
                    {

                        dataRow.CreateCell(i).SetCellValue("颜色");
                    }
                    dataRow.Cells[i].CellStyle = style1;
                    i++;
                    dataRow.CreateCell(i).SetCellValue("规格");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;
                    if (ClsGlobal.defaultCustomer.Equals("ASSET4"))
                    {
                        dataRow.CreateCell(i).SetCellValue("购置日期");
                    }
                    else
                    {
                        dataRow.CreateCell(i).SetCellValue("单位");
                    }
                    dataRow.Cells[i].CellStyle = style1;
                    i++;
                    dataRow.CreateCell(i).SetCellValue("数量");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    dataRow.CreateCell(i).SetCellValue("账面价值");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;


                    dataRow.CreateCell(i).SetCellValue("领用日期");
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    dataRow.CreateCell(i).SetCellValue("备注");
                    dataRow.Cells[i].CellStyle = style1;
                    notecount++;
                }
                else
                {
                    // Without a caption row, data starts at row 0.
                    i = dtData.Columns.Count;
                }
                string lnlpch = string.Empty;
                int k = 0;

                System.IO.FileStream myFile;

                foreach (DataRow mdr in dtData.Rows)
                {


                    // With a caption row, data rows start at row 1.
                    dataRow = (HSSFRow)sheet1.CreateRow(notecount + k);
                    i = 0;

                    //资产编码
                    dataRow.CreateCell(i).SetCellValue(mdr["Barcode"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;
                    //部门
                    dataRow.CreateCell(i).SetCellValue(mdr["stock"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;
                    //存放地点
                    dataRow.CreateCell(i).SetCellValue(mdr["batch"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;
                    //商品名称
                    dataRow.CreateCell(i).SetCellValue(mdr["goodsname"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;
                    //使用人
                    dataRow.CreateCell(i).SetCellValue(mdr["OPer"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;
                    //生产厂家
                    dataRow.CreateCell(i).SetCellValue(mdr["vender"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;
                    //报废年限
                    dataRow.CreateCell(i).SetCellValue(mdr["ExpireDate"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    //规格
                    dataRow.CreateCell(i).SetCellValue(mdr["spec"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    //单位
                    dataRow.CreateCell(i).SetCellValue(mdr["units"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    //数量
                    dataRow.CreateCell(i).SetCellValue(mdr["Amount"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    //零售价格
                    dataRow.CreateCell(i).SetCellValue(mdr["Price"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;


                    //领取 日期
                    dataRow.CreateCell(i).SetCellValue("'" + mdr["ProductDate"].ToString());
                    dataRow.Cells[i].CellStyle = style1;
                    i++;

                    //备注
                    dataRow.CreateCell(i).SetCellValue(mdr["remark"].ToString());
                    dataRow.Cells[i].CellStyle = style1;

                    k++;
                }
                // File.Create truncates any existing file before the workbook is written to it.
                myFile = File.Create(filename);

                hssfworkbook.Write(myFile);
                myFile.Close();
            }
            catch (Exception e1)
            {
                ClsFormInfo.LogError(e1);
                return false;
            }
            finally
            {

            }

            return true;
        }
    }
}
