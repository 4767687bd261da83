/*
 * Builds .xls spreadsheets from a DataTable with NPOI. Each call starts a fresh workbook with one
 * sheet and one thin-bordered cell style that every cell shares. ExportExcel writes an optional
 * English header, then one nine-cell row per record, then a summation row of the Amount values.
 * ExportEXExcel writes an optional five-cell header and one five-cell row per record, with no
 * total. Both build the whole workbook in memory before creating the file, and both report failure
 * by logging and returning false instead of throwing.
 */
using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using System.Windows.Forms;

namespace Control.STK
{
    /// <summary>
    /// Writes query results to .xls workbooks with NPOI. Both methods read columns by the aliases
    /// that GetQueryData produces.
    /// </summary>
    public class ClsEVRARAFileOPControl:ClsDataControl
    {
        /// <summary>
        /// 导出Excel.
        /// </summary>
        /// <param name="hastitle">导出文件存放名称.</param>
        /// <param name="dtData">数据集合.</param>
        /// <returns>布尔.</returns>
        public bool ExportExcel(string filename, bool hastitle, DataTable dtData)
        {
            // bRet is never changed, so the method returns true once the file is written and false
            // only from the catch.
            bool bRet = true;

            // Any exception, whether from a missing column, a parse failure or file I/O, is logged
            // and turned into a false result, so callers never see it.
            try
            {
                HSSFWorkbook workbook;
                workbook = new HSSFWorkbook();
                HSSFSheet sheet;
                sheet = workbook.CreateSheet() as HSSFSheet;
                HSSFCellStyle cellStyle;
                // Only one style is created and it is assigned to every cell, so the workbook
                // gains a single style however many rows are written.
                cellStyle = workbook.CreateCellStyle() as NPOI.HSSF.UserModel.HSSFCellStyle;
                // 设置边框
                cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;


                // i is the column cursor, reset to 0 for each row. displayrow is the count of rows
                // above the data: 1 with a header, 0 without.
                int i = 0;
                int displayrow = 0;
                int nColCount = 0;

                // Without titles, data starts on the first sheet row.
                if (hastitle)
                {
                    // The header occupies sheet row 0 and has nine cells, which lines up with the
                    // nine cells of each data row.
                    HSSFRow row;
                    row = sheet.CreateRow(displayrow) as HSSFRow;
                    row.CreateCell(i).SetCellValue("Name");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("ID");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("Weight");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("Quality");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("RoomNum");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("ScanTime");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("LoadTime");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("Account");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("User name");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;

                    // Raising displayrow by one pushes every data row and the total row below the
                    // header.
                    displayrow++;
                }
                else
                {
                    nColCount = dtData.Columns.Count;
                }

                Double SumNum = 0.0;
                string rowText = string.Empty;

                int index = 0;
                foreach (DataRow curRow in dtData.Rows)
                {
                    HSSFRow row;
                    // The sheet row is displayrow plus the record's position. For example, the
                    // third record (index 2) lands on sheet row 3 with a header and on row 2
                    // without one.
                    row = sheet.CreateRow(displayrow + index) as HSSFRow;
                    i = 0;
                    // Cells follow a fixed order from SelfID through OperatorName. If dtData lacks
                    // one of these columns, the DataRow indexer throws, and the catch turns that
                    // into false.
                    row.CreateCell(i).SetCellValue(curRow["SelfID"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue(curRow["Barcode"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    // Amounts are stored as text cells, not numbers, and so is the total below.
                    row.CreateCell(i).SetCellValue(curRow["Amount"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    // Double.Parse uses the current culture. An empty or non-numeric amount
                    // throws; the catch logs it and returns false, and no file is written because
                    // the file is created only after all rows.
                    SumNum += Double.Parse(curRow["Amount"].ToString());
                    row.CreateCell(i).SetCellValue(curRow["Price"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue(curRow["stock"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue(curRow["OPtime"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue(curRow["Receive"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue(curRow["Operator"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue(curRow["OperatorName"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;

                    // After the loop, index equals dtData.Rows.Count, so displayrow + index is the
                    // first free row.
                    index++;
                }

                // 增加一行合计
                HSSFRow totalRow;
                // Placed directly below the last data row. The total lands in the third column
                // under the amounts; for example, 1.5 and 2.25 give 3.75. An empty table gives a
                // total of 0.
                totalRow = sheet.CreateRow(displayrow + index) as HSSFRow;
                i = 0;
                // The summation row has three cells: the label, a blank spacer under the second
                // column, and the total under the amounts.
                totalRow.CreateCell(i).SetCellValue("Summation");
                totalRow.Cells[i].CellStyle = cellStyle;
                i++;
                totalRow.CreateCell(i).SetCellValue("");
                totalRow.Cells[i].CellStyle = cellStyle;
                i++;
                // SumNum.ToString formats with the current culture, just as the Double.Parse above
                // reads with it.
                totalRow.CreateCell(i).SetCellValue(SumNum.ToString());
                totalRow.Cells[i].CellStyle = cellStyle;

                FileStream file;
                // File.Create replaces any existing file of that name.
                file = File.Create(filename);
                // Write serializes the in-memory workbook into the stream in the binary .xls
                // format.
                workbook.Write(file);
                file.Close();
            }
            catch (Exception ex)
            {
                // Errors go to the shared form logger rather than to the caller.
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
            }

            return bRet;
        }

        /// <summary>
        /// 导出Excel.
        /// </summary>
        /// <param name="hastitle">导出文件存放名称.</param>
        /// <param name="dtData">数据集合.</param>
        /// <returns>布尔.</returns>
        public bool ExportEXExcel(string filename, bool hastitle, DataTable dtData)
        {
            // Like ExportExcel, bRet stays true, so false comes only from the catch.
            bool bRet = true;

            // This method does no numeric parsing and no total, so an empty or non-numeric Amount
            // is copied as text and does not cause failure.
            try
            {
                HSSFWorkbook workbook;
                workbook = new HSSFWorkbook();
                HSSFSheet sheet;
                sheet = workbook.CreateSheet() as HSSFSheet;
                HSSFCellStyle cellStyle;
                cellStyle = workbook.CreateCellStyle() as NPOI.HSSF.UserModel.HSSFCellStyle;
                // 设置边框
                cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;


                // i, displayrow and the row placement work exactly as in ExportExcel, with data
                // starting on row 1 when a header is written.
                int i = 0;
                int displayrow = 0;
                int nColCount = 0;

                if (hastitle)
                {
                    HSSFRow row;
                    row = sheet.CreateRow(displayrow) as HSSFRow;
                    // The header has five cells, matching the five cells written for each record.
                    row.CreateCell(i).SetCellValue("会员名称");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("会员编码");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("运单编号");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("包裹重量");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue("备注");
                    row.Cells[i].CellStyle = cellStyle;

                    // With a header, records begin on sheet row 1.
                    displayrow++;
                }
                else
                {
                    nColCount = dtData.Columns.Count;
                }

                string rowText = string.Empty;

                int index = 0;
                foreach (DataRow curRow in dtData.Rows)
                {
                    HSSFRow row;
                    // Record n goes to sheet row displayrow + n, so rows stay contiguous with no
                    // gaps.
                    row = sheet.CreateRow(displayrow + index) as HSSFRow;
                    i = 0;
                    row.CreateCell(i).SetCellValue(curRow["SelfID"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue(curRow["Barcode"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    // Unlike ExportExcel, the third column holds Bill here, and Amount moves to
                    // the fourth.
                    row.CreateCell(i).SetCellValue(curRow["Bill"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    row.CreateCell(i).SetCellValue(curRow["Amount"].ToString());
                    row.Cells[i].CellStyle = cellStyle;
                    i++;
                    // The fifth cell is written as an empty bordered string, so the column under
                    // the last header stays boxed even though it holds no data.
                    row.CreateCell(i).SetCellValue("");
                    row.Cells[i].CellStyle = cellStyle;
                    i++;

                    index++;
                }

                FileStream file;
                // File.Create replaces any existing file of the same name, and it runs only after
                // every row has been built.
                file = File.Create(filename);
                workbook.Write(file);
                file.Close();
            }
            catch (Exception ex)
            {
                // The error is logged and false is returned, so callers must check the result to
                // detect a failed export.
                Boundary.BRATANIA.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
            }

            return bRet;
        }
    }
}
