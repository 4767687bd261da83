/*
 * Pulls non-blank barcodes from the ScanInfo and goods tables through the shared temporary
 * connection, each sorted by upper-cased barcode. It then merge-walks two such sorted tables into
 * an .xls sheet, so that equal barcodes share a row and a barcode found in only one table sits
 * alone in its column. Both tables must be sorted the same way for the single forward pass to pair
 * matches.
 */
using System;
using DBAccess.EAI;
using Boundary.BRATANIA;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;

namespace Control.DORREVIK
{
    public class ClsCompareFileOPControl
    {
        /// <summary>
        /// Returns a Barcode column plus a constant flag of 0, with empty and null barcodes
        /// filtered out.
        /// </summary>
        public static DataTable GetScaninfo()
        {
            string query = " select cBarcode as Barcode,0 as flag from ScanInfo where cBarcode<>'' and cBarcode is not null  order by UCase(cBarcode) ";
            return ClsGlobal.objTempDataConnect.DataQuery(query);
        }
        /// <summary>
        /// Same shape and ordering as GetScaninfo, so either result can feed ExportExcel.
        /// </summary>
        public static DataTable GetGoodsinfo()
        {
            string query = " select cBarcode as Barcode,0 as flag from goods where cBarcode<>'' and cBarcode is not null  order by UCase(cBarcode) ";
            return ClsGlobal.objTempDataConnect.DataQuery(query);
        }

        
    /// <summary>
		/// 导出EXCEL文件
		/// </summary>
		public static bool ExportExcel(string filename, bool hastitle, DataTable dtData,DataTable dtData2)
        {
            // Returns false, after logging, on any exception, including a bad path or a missing
            // Barcode column.
            try
            {
 
                HSSFWorkbook book = new HSSFWorkbook();
                HSSFSheet sheet = (HSSFSheet)book.CreateSheet();
                // One thin-bordered style, shared by every cell written.
                HSSFCellStyle cellstyle = (HSSFCellStyle)book.CreateCellStyle();
                cellstyle.BorderBottom = BorderStyle.Thin;
                cellstyle.BorderLeft = BorderStyle.Thin;
                cellstyle.BorderRight = BorderStyle.Thin;
                cellstyle.BorderTop = BorderStyle.Thin;
                HSSFRow row = null;


                int index = 0;
                int rowstart = 0;
                //写表头
                if (hastitle)
                {
                    // Writes the optional two-column header on row 0, so data starts at row 1;
                    // without a header, data starts at row 0.
                    row = (HSSFRow)sheet.CreateRow(rowstart);
                    row.CreateCell(index).SetCellValue("档案条码");
                    row.Cells[index].CellStyle = cellstyle;
                    index++;
                    row.CreateCell(index).SetCellValue("扫描条码");
                    row.Cells[index].CellStyle = cellstyle;
                    index++;
                    rowstart++;
                }
                else
                {
                    index = dtData.Columns.Count;
                }
                string strGoods;
                string strScanInfo;


                int iGoods = 0;
                int iScanInfo = 0;
                // iGoods and iScanInfo are independent cursors into dtData and dtData2; each loop
                // pass writes one row and advances at least one of them.
                int iCount = dtData.Rows.Count;
                int iCount2 = dtData2.Rows.Count;
                int just = 0;
                while (true)
                {
                    // A cursor past the end of its table yields an empty string, which makes the
                    // other table win every remaining comparison.
                    if (iCount > iGoods)
                    {
                        strGoods = dtData.Rows[iGoods]["Barcode"].ToString().ToLower();
                    }
                    else
                    {
                        strGoods = string.Empty;
                    }
                    if (iCount2 > iScanInfo)
                    {
                        strScanInfo = dtData2.Rows[iScanInfo]["Barcode"].ToString().ToLower();
                    }
                    else
                    {
                        strScanInfo = string.Empty;
                    }
                    // just > 0 takes the dtData2 barcode alone, just < 0 takes the dtData barcode
                    // alone, and 0 pairs them.
                    if (strGoods.Length == 0)
                    {
                        just = 1;
                    }
                    else
                    {
                        if (strScanInfo.Length == 0)
                        {
                            just = -1;
                        }
                        else
                        {
                            // Example: dtData [a, c] and dtData2 [b, c] give a vs b negative (row
                            // a | blank), c vs b positive (row blank | b), then c vs c equal (row
                            // c | c).
                            just = String.Compare(strGoods.ToLower(), strScanInfo.ToLower());
                        }   
                    }

                    row = (HSSFRow)sheet.CreateRow(rowstart);

                    // A match consumes one row from each table. Every written barcode is
                    // lower-cased and stored with a leading apostrophe.
                    if (just == 0)
                    {
                        index = 0;
                        row.CreateCell(index).SetCellValue("'"+strGoods);
                        row.Cells[index].CellStyle = cellstyle;
                        index++;

                        row.CreateCell(index).SetCellValue("'"+strScanInfo);
                        row.Cells[index].CellStyle = cellstyle;
                        index++;
                   
                        iGoods++;
                        iScanInfo++;
                        rowstart++;
                    }

                    else if (just > 0)
                    {

                        // The dtData2 barcode sorts first, so it is written alone in the second
                        // column, and only its cursor moves.
                        index = 0;
                        row.CreateCell(index).SetCellValue("");
                        row.Cells[index].CellStyle = cellstyle;
                        index++;

                        row.CreateCell(index).SetCellValue("'"+strScanInfo);
                        row.Cells[index].CellStyle = cellstyle;
                        index++;

                        iScanInfo++;
                        rowstart++;
                    }
                    else
                    {
                        // The dtData barcode sorts first, so it is written alone in the first
                        // column.
                        index = 0;
                        row.CreateCell(index).SetCellValue("'"+strGoods);
                        row.Cells[index].CellStyle = cellstyle;
                        index++;

                        row.CreateCell(index).SetCellValue("");
                        row.Cells[index].CellStyle = cellstyle;
                        index++;
                        iGoods++;
                        rowstart++;
                    }


                    // The test runs after the row is written, so the loop always writes at least
                    // one row, even when both tables are empty.
                    if (iCount <= iGoods && iCount2 <= iScanInfo)
                    {
                        break;
                    }
                }

                 
           
                // File.Create overwrites any existing file at this path.
                FileStream file = File.Create(filename);
                book.Write(file);
                file.Close();
                return true;
            }
            catch (Exception ex)
            {
                 ClsFormInfo.LogError(ex);
                 return false;
            }
            finally
            {
            }
             
        }
    }
}
