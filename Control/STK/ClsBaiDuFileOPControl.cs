/*
 * Loads goods records from an Excel worksheet into the Goods table, and writes stock-count results
 * out as a three-sheet .xls workbook. The import picks a worksheet, either on its own or through a
 * selection dialog. It reads the sheet into a DataTable through ClsNPOIControl, then builds one
 * INSERT statement per row and runs it through ClsGlobal.objTempDataConnect. The export builds the
 * whole workbook in memory with NPOI's HSSF classes, using one shared bordered cell style, and
 * saves it to disk only at the end. Both methods report failure by logging the exception through
 * ClsFormInfo.LogError and returning false rather than throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using System.Web;
using DBAccess.EAI;
using Boundary;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;


namespace Control.STK
{
/// <summary>
/// Holds no fields of its own; the two methods are independent and share state only through the
/// static helpers ClsNPOIControl, ClsCommon and ClsGlobal.
/// </summary>
public class ClsBaiDuFileOPControl : ClsDataControl
{
    /// <summary>
    /// Returns false when the user cancels the sheet choice or when any step throws, and true
    /// otherwise. Each row goes through its own DataExecute call before the next row is built, so a
    /// failure partway through returns false after the earlier calls have already run.
    /// </summary>
    public bool ImportExcel(string filename, bool hastitle)
    {
        //Excel导入操作控制类
        int iImportAmount = 0, iCountRecords = 1;
        // The title row shifts the counter that paces the message pumping below. The first
        // worksheet row is read as column headers only when hastitle is true.
        if (hastitle)
        {
            // The pump check runs before the counter is incremented. Without a title row the
            // counter for row index i is i+1, so DoEvents fires at i = 99, 199 and so on. With a
            // title row it is i+2, so it fires at i = 98, 198 and so on.
            iCountRecords++;
        }
        try
        {
            //获取Excel工作表

            DataTable sheetlist1 = ClsNPOIControl.getExcelSheets(filename);
            // Stays empty unless a sheet is chosen; the cancel path returns before it is used.
            string selectsheet = "";
            // A single sheet is taken without asking. Any other count, including zero, goes to the
            // dialog.
            if (sheetlist1.Rows.Count == 1)
            {
                // The sheet name comes from the first column of the sheet list and is trimmed
                // before use.
                selectsheet = sheetlist1.Rows[0][0].ToString().Trim();
            }
            else
            {
                // The dialog is modal, so the import waits here until the user confirms or
                // cancels.
                Boundary.BRATANIA.FrmShowSelect fselect = new Boundary.BRATANIA.FrmShowSelect();
                fselect.setData(sheetlist1, 0);
                fselect.ShowDialog();
                if (fselect.DialogResult == DialogResult.OK)
                {
                    selectsheet = fselect.selectvalue;
                }
                else
                {
                    // Cancelling the dialog ends the import before the file is read and before
                    // anything is inserted.
                    return false;
                }
            }
            // hastitle is passed through, so whether the first worksheet row becomes headers is
            // decided when the sheet is read. The loop below reads cells by position only, so
            // header names do not matter.
            DataTable dtt = ClsNPOIControl.ExcelToDataTable(filename, selectsheet, hastitle);

            int iTotalColumn = dtt.Columns.Count;
            string strSQL = string.Empty;
            string cunit = string.Empty;
            double dunitb;
            //逐条读取记录写入Goods表
            for (int i = 0; i < dtt.Rows.Count; i++)
            {
                // Lets the UI process pending messages during a long import without paying that
                // cost on every row.
                if (iCountRecords % 100 == 0)
                {
                    Application.DoEvents();
                }
                // Positional mapping: cID gets an empty string. Cells 0 to 4 fill cgoodsID,
                // cbarcode, cgoodsname, cspec and cunits. cstock and corigin get 0. Cells 5 and 6
                // fill cBatch and cProductDate. cExpireDate gets an empty string, the three price
                // columns get 0, cell 7 fills famount and cremark gets an empty string. A sheet
                // with fewer than eight columns throws on the index and ends the import with
                // false.
                strSQL = "Insert into Goods (cID,cgoodsID, cbarcode,cgoodsname, cspec, cunits, cstock,corigin,cBatch,cProductDate,cExpireDate, finprice, foutprice_1, foutprice_2, famount, cremark) ";
                strSQL += "values ('' ";
                // Every cell is turned into text with ToString and passed through
                // ClsCommon.GetSqlString before it is appended, so empty cells arrive as empty
                // text.
                strSQL += "," + ClsCommon.GetSqlString(dtt.Rows[i][0].ToString());
                strSQL += "," + ClsCommon.GetSqlString(dtt.Rows[i][1].ToString());
                strSQL += "," + ClsCommon.GetSqlString(dtt.Rows[i][2].ToString());
                strSQL += "," + ClsCommon.GetSqlString(dtt.Rows[i][3].ToString());
                strSQL += "," + ClsCommon.GetSqlString(dtt.Rows[i][4].ToString());
                strSQL += ",0,0";
                strSQL += "," + ClsCommon.GetSqlString(dtt.Rows[i][5].ToString());
                strSQL += "," + ClsCommon.GetSqlString(dtt.Rows[i][6].ToString());
                // Column 7 is normalised into a number before it goes into famount.
                cunit = dtt.Rows[i][7].ToString();
                try
                {
                    // double.Parse follows the current culture. For example, "12.50" parses to
                    // 12.5 and is written back as "12.5".
                    dunitb = double.Parse(cunit);
                    cunit = dunitb.ToString();
                }
                catch
                {
                    // Blank or non-numeric quantities become "0" instead of failing the whole
                    // import.
                    cunit = "0";
                }
                // Appends, in order, the empty cExpireDate, the three zero prices and the
                // normalised quantity for famount.
                strSQL += ",'',0,0,0," + ClsCommon.GetSqlString(cunit);
                strSQL += ",'')";
                // Runs the insert right away, one row at a time, before the next row's statement
                // is built.
                ClsGlobal.objTempDataConnect.DataExecute(strSQL);

                iCountRecords++;

            }
        }
        catch (Exception ei)
        {
            // Rows inserted before the exception are not undone here; the caller only sees false.
            Boundary.BRATANIA.ClsFormInfo.LogError(ei);
            return false;
        }
        finally
        {

        }
        if (iImportAmount > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// dtData must have the columns SelfID, Barcode, goodsname, spec, units, batch, ProductDate,
    /// Amount and OPTime. dtData2 must have the first seven of these plus Diffqty. A missing column
    /// throws, so the method returns false before any file is created. Every dtData row goes to the
    /// first sheet. dtData2 rows are split by the sign of Diffqty into the second and third sheets,
    /// so rows with Diffqty equal to 0 appear in neither.
    /// </summary>
    public bool ExportExcel(string filename, bool hastitle, DataTable dtData, DataTable dtData2)
    {
        try
        {


            // The workbook stays in memory until every sheet is built. An exception before
            // File.Create therefore leaves the target path untouched.
            HSSFWorkbook book = new HSSFWorkbook();

            HSSFSheet sheet = (HSSFSheet)book.CreateSheet();


            // A single style object is reused for every cell instead of creating one style per
            // cell.
            HSSFCellStyle cellstyle = (HSSFCellStyle)book.CreateCellStyle();

            cellstyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            cellstyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            cellstyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            cellstyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin; //后三种同理

            string sheetname = "实盘表";
            // Sheets are renamed by position. The indexes 0, 1 and 2 only line up because each
            // sheet is created just before it is renamed.
            book.SetSheetName(0, sheetname);

            int iCountColumn = 0;
            int iCountRecords = 0;

            // The title row takes row 0 and pushes the data down by one. Without it, data starts
            // at row 0.
            if (hastitle)
            {
                HSSFRow titlerow = (HSSFRow)sheet.CreateRow(iCountRecords);


                titlerow.CreateCell(iCountColumn).SetCellValue("设备编号");
                // Cells holds the row's cells in the order they were created. Indexing it with the
                // column counter works only because cells are created left to right starting at 0.
                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;

                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("SN");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("资产类型");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("使用部门");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("使用人");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("资产部门");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("资产归属");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("数量");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("扫描时间");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountRecords++;
            }
            else
            {
                iCountColumn = dtData.Columns.Count;
            }
            string cunit = string.Empty;

            int iindex = 0;
            foreach (DataRow drow in dtData.Rows)
            {
                // With a title row, data row k lands on sheet row k+1. Without one, it lands on
                // sheet row k.
                HSSFRow row = (HSSFRow)sheet.CreateRow(iCountRecords + iindex);
                iCountColumn = 0;
                // Every value is written as text through ToString, so numbers and dates are stored
                // as string cells and DBNull values become empty cells.
                row.CreateCell(iCountColumn).SetCellValue(drow["SelfID"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;

                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["Barcode"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["goodsname"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["spec"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["units"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["batch"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["ProductDate"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["Amount"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["OPTime"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;

                iindex++;
            }

            // The second sheet reuses the same style object and title layout as the first. Its
            // header has eight columns, and the last one holds the difference instead of a scan
            // time.
            sheet = (HSSFSheet)book.CreateSheet();

            sheetname = "盘盈表";
            book.SetSheetName(1, sheetname);
            iCountColumn = 0;
            iCountRecords = 0;
            if (hastitle)
            {
                HSSFRow titlerow = (HSSFRow)sheet.CreateRow(iCountRecords);

                titlerow.CreateCell(iCountColumn).SetCellValue("设备编号");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;

                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("SN");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("资产类型");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("使用部门");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("使用人");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("资产部门");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("资产归属");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("数量");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountRecords++;
            }
            else
            {
                iCountColumn = dtData.Columns.Count;
            }

            // DataTable.Select evaluates the filter against Diffqty, keeping only rows with a
            // positive difference, in the table's row order.
            DataRow[] drows = dtData2.Select("Diffqty>0");
            cunit = string.Empty;

            iindex = 0;
            foreach (DataRow drow in drows)
            {
                HSSFRow row = (HSSFRow)sheet.CreateRow(iCountRecords + iindex);
                iCountColumn = 0;
                row.CreateCell(iCountColumn).SetCellValue(drow["SelfID"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["Barcode"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["goodsname"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["spec"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["units"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["batch"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["ProductDate"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                // Positive differences are written exactly as they come from ToString.
                row.CreateCell(iCountColumn).SetCellValue(drow["Diffqty"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iindex++;
            }

            // The third sheet has the same eight-column layout and holds the rows with a negative
            // difference.
            sheet = (HSSFSheet)book.CreateSheet();

            sheetname = "盘亏表";
            book.SetSheetName(2, sheetname);
            iCountColumn = 0;
            iCountRecords = 0;
            if (hastitle)
            {
                HSSFRow titlerow = (HSSFRow)sheet.CreateRow(iCountRecords);
                titlerow.CreateCell(iCountColumn).SetCellValue("设备编号");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;

                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("SN");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("资产类型");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("使用部门");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("使用人");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("资产部门");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("资产归属");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                titlerow.CreateCell(iCountColumn).SetCellValue("数量");

                titlerow.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountRecords++;
            }
            else
            {
                iCountColumn = dtData.Columns.Count;
            }

            // Only strictly negative differences are selected here; zero is excluded on both
            // sides.
            drows = dtData2.Select("Diffqty<0");
            cunit = string.Empty;

            iindex = 0;
            foreach (DataRow drow in drows)
            {
                HSSFRow row = (HSSFRow)sheet.CreateRow(iCountRecords + iindex);
                iCountColumn = 0;
                row.CreateCell(iCountColumn).SetCellValue(drow["SelfID"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["Barcode"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["goodsname"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["spec"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["units"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["batch"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                row.CreateCell(iCountColumn).SetCellValue(drow["ProductDate"].ToString());
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iCountColumn++;
                // Removing the hyphen writes the magnitude of the difference, so "-3" is shown as
                // "3" on this sheet.
                row.CreateCell(iCountColumn).SetCellValue(drow["Diffqty"].ToString().Replace("-", ""));
                row.Cells[iCountColumn].CellStyle = (ICellStyle)cellstyle;
                iindex++;
            }
            // File.Create replaces any existing file at this path. The whole workbook is then
            // serialised in one Write call before the stream is closed.
            FileStream sw = File.Create(filename);
            book.Write(sw);
            sw.Close();
        }
        catch (Exception ei)
        {
            // The workbook is not written when any earlier step throws; the caller only gets
            // false.
            Boundary.BRATANIA.ClsFormInfo.LogError(ei);
            return false;
        }
        finally
        {

        }
        return true;
    }

}
}
