using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Boundary.BRATANIA;
using NPOI.SS.UserModel;

namespace Control.STK
{
    /// <summary>
    /// Excel文件读取（NPOI）
    /// Reads .xls (HSSF) and .xlsx (XSSF) workbooks; WorkbookFactory picks the format from the
    /// file's content, not its extension. Every cell comes back as text in a string column, the
    /// way the import code reads it (Rows[i][j].ToString()).
    /// </summary>
    public static class ClsNPOIControl
    {
        /// <summary>
        /// Name of the single column of the table returned by getExcelSheets.
        /// </summary>
        public const string SheetNameColumn = "SheetName";

        /// <summary>
        /// 取得工作表列表
        /// One row per sheet, in workbook order; column 0 holds the sheet name. Returns null when
        /// the file cannot be opened as a workbook (the error is logged).
        /// </summary>
        /// <param name="filename">Excel文件</param>
        public static DataTable getExcelSheets(string filename)
        {
            try
            {
                IWorkbook workbook = OpenWorkbook(filename);
                DataTable sheets = new DataTable("Sheets");
                sheets.Columns.Add(SheetNameColumn, typeof(string));
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    sheets.Rows.Add(workbook.GetSheetName(i));
                }
                return sheets;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// 读取工作表到DataTable（从第一行开始）
        /// </summary>
        /// <param name="filename">Excel文件</param>
        /// <param name="sheetName">工作表名；空或不存在时取第一个工作表</param>
        /// <param name="isFirstRowColumn">第一行是否为标题行（标题行作列名，不作数据）</param>
        public static DataTable ExcelToDataTable(string filename, string sheetName, bool isFirstRowColumn)
        {
            return ExcelToDataTable(filename, sheetName, 0, isFirstRowColumn);
        }

        /// <summary>
        /// 读取工作表到DataTable
        /// Rows above startRow (0-based) are skipped, e.g. a report's caption lines. With
        /// isFirstRowColumn the row at startRow gives the column names and the data starts on the
        /// next row; otherwise the data starts at startRow and the columns are named Column1, Column2, ...
        /// Rows with no non-blank cell are left out. Throws when the file cannot be read.
        /// </summary>
        /// <param name="filename">Excel文件</param>
        /// <param name="sheetName">工作表名；空或不存在时取第一个工作表</param>
        /// <param name="startRow">起始行（从0开始）</param>
        /// <param name="isFirstRowColumn">起始行是否为标题行</param>
        public static DataTable ExcelToDataTable(string filename, string sheetName, int startRow, bool isFirstRowColumn)
        {
            IWorkbook workbook = OpenWorkbook(filename);
            ISheet sheet = null;
            if (!string.IsNullOrEmpty(sheetName))
            {
                sheet = workbook.GetSheet(sheetName);
                if (sheet == null)
                {
                    sheet = workbook.GetSheet(sheetName.Trim());
                }
            }
            if (sheet == null)
            {
                if (workbook.NumberOfSheets == 0)
                {
                    throw new InvalidDataException("No sheet in " + filename);
                }
                sheet = workbook.GetSheetAt(0);
            }

            IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
            if (startRow < 0)
            {
                startRow = 0;
            }

            // The widest row decides the column count, so a short title row loses no data.
            int columnCount = 0;
            for (int r = startRow; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null && row.LastCellNum > columnCount)
                {
                    columnCount = row.LastCellNum;
                }
            }

            DataTable table = new DataTable(sheet.SheetName);
            int firstDataRow = startRow;
            IRow titleRow = null;
            if (isFirstRowColumn)
            {
                titleRow = sheet.GetRow(startRow);
                firstDataRow = startRow + 1;
            }
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int c = 0; c < columnCount; c++)
            {
                string name = string.Empty;
                if (titleRow != null)
                {
                    name = GetCellText(titleRow.GetCell(c), evaluator).Trim();
                }
                if (name.Length == 0 || names.Contains(name))
                {
                    name = "Column" + (c + 1).ToString(CultureInfo.InvariantCulture);
                    while (names.Contains(name))
                    {
                        name = name + "_";
                    }
                }
                names.Add(name);
                table.Columns.Add(name, typeof(string));
            }

            for (int r = firstDataRow; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                object[] values = new object[columnCount];
                bool hasValue = false;
                for (int c = 0; c < columnCount; c++)
                {
                    string text = GetCellText(row.GetCell(c), evaluator);
                    if (text.Trim().Length > 0)
                    {
                        hasValue = true;
                    }
                    values[c] = text;
                }
                if (hasValue)
                {
                    table.Rows.Add(values);
                }
            }
            return table;
        }

        /// <summary>
        /// 读取要导入的工作表：只有一个工作表时直接读取，有多个时让用户选择（FrmShowSelect）。
        /// 取消选择、文件读不出来时返回 null（错误记入日志）。
        /// </summary>
        /// <param name="filename">Excel文件</param>
        /// <param name="isFirstRowColumn">第一行是否为标题行</param>
        public static DataTable ReadSelectedSheet(string filename, bool isFirstRowColumn)
        {
            try
            {
                DataTable dtSheets = getExcelSheets(filename);
                if (dtSheets == null || dtSheets.Rows.Count == 0)
                {
                    return null;
                }
                string strSheet;
                if (dtSheets.Rows.Count == 1)
                {
                    strSheet = dtSheets.Rows[0][0].ToString().Trim();
                }
                else
                {
                    FrmShowSelect frmSelect = new FrmShowSelect();
                    frmSelect.setData(dtSheets, 0);
                    frmSelect.ShowDialog();
                    if (frmSelect.DialogResult != DialogResult.OK)
                    {
                        return null;
                    }
                    strSheet = frmSelect.selectvalue;
                }
                return ExcelToDataTable(filename, strSheet, isFirstRowColumn);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(filename);
                return null;
            }
        }

        /// <summary>
        /// 取单元格文本（去掉首尾空格）；列不存在时为空
        /// </summary>
        public static string GetCell(DataRow dr, int index)
        {
            if (index >= dr.Table.Columns.Count || dr[index] == DBNull.Value)
            {
                return string.Empty;
            }
            return dr[index].ToString().Trim();
        }

        /// <summary>
        /// 单元格（或文本文件字段）中的数字：先按当前区域、再按固定区域解析；空或不是数字时为 0
        /// </summary>
        public static double GetNumber(string value)
        {
            double result;
            if (double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result)
                || double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0;
        }

        private static IWorkbook OpenWorkbook(string filename)
        {
            using (FileStream fs = File.OpenRead(filename))
            {
                return WorkbookFactory.Create(fs);
            }
        }

        /// <summary>
        /// Text of one cell: strings as stored; numbers in invariant form without exponent or
        /// display formatting (a barcode typed as a number keeps all its digits); date cells as
        /// yyyy-MM-dd, with the time when it is not midnight; formulas by their evaluated (else
        /// cached) result; blanks and errors as an empty string.
        /// </summary>
        private static string GetCellText(ICell cell, IFormulaEvaluator evaluator)
        {
            if (cell == null)
            {
                return string.Empty;
            }
            CellType type = cell.CellType;
            if (type == CellType.Formula)
            {
                // Evaluated here, since a file written by a program may hold no cached result;
                // the cached result is the fallback when the formula cannot be evaluated
                // (external links, unsupported functions).
                try
                {
                    CellValue value = evaluator.Evaluate(cell);
                    if (value != null)
                    {
                        switch (value.CellType)
                        {
                            case CellType.Numeric:
                                if (DateUtil.IsCellDateFormatted(cell))
                                {
                                    return DateText(DateUtil.GetJavaDate(value.NumberValue));
                                }
                                return NumberText(value.NumberValue);
                            case CellType.String:
                                return value.StringValue ?? string.Empty;
                            case CellType.Boolean:
                                return value.BooleanValue ? "TRUE" : "FALSE";
                            default:
                                return string.Empty;
                        }
                    }
                }
                catch (Exception)
                {
                }
                type = cell.CachedFormulaResultType;
            }

            switch (type)
            {
                case CellType.String:
                    return cell.StringCellValue ?? string.Empty;
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        return DateText(cell.DateCellValue);
                    }
                    return NumberText(cell.NumericCellValue);
                case CellType.Boolean:
                    return cell.BooleanCellValue ? "TRUE" : "FALSE";
                default:
                    return string.Empty;
            }
        }

        private static string DateText(DateTime date)
        {
            if (date.TimeOfDay == TimeSpan.Zero)
            {
                return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string NumberText(double number)
        {
            if (double.IsNaN(number) || double.IsInfinity(number))
            {
                return string.Empty;
            }
            if (Math.Abs(number) < 7.9e27)
            {
                // decimal keeps 15 significant digits: 0.1+0.2 stays 0.3 and 6901234567890 shows
                // no exponent.
                return ((decimal)number).ToString(CultureInfo.InvariantCulture);
            }
            return number.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
