/*
 * Reduces a scan table to one row per barcode, keeping the row with the highest Optime.
 * getNewRecord sorts rows by Barcode and then by descending Optime, and numbers each barcode's
 * rows 1, 2, 3 in that order in the Channel column. It then copies only the rows numbered 1 into a
 * new table with the same column names, types and captions.
 */
using System;
using DBAccess.EAI;
using Entity.STK;
using System.Data;
using Boundary.BRATANIA;
using System.Data.SqlClient;


using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Formula;
using NPOI.SS.UserModel;
using NPOI.Util;
using NPOI.HPSF;
using NPOI.DDF;
using NPOI.SS.Util;

namespace Control.STK
{
    public class ClsFENDARAScanDataControl
    {
        public static DataTable getNewRecord(DataTable dt)
        {
            //对数据进行排序
            System.Data.DataRow[] ASortRow = dt.Select("", "Barcode,Optime desc ");//排序
            int index = 1;
            string tmpBarcode = "";
            string lastBarcode = "";
            foreach (System.Data.DataRow rowtemp in ASortRow)
            {
                tmpBarcode = rowtemp["Barcode"].ToString();
                if (tmpBarcode.Equals(lastBarcode))
                {
                    index++;
                }
                else
                {
                    index = 1;
                    lastBarcode = tmpBarcode;
                }
                // This writes into the caller's table, so the table must have a Channel column and
                // its rows keep these numbers afterwards. For rows A at 10:00 and A at 09:00, the
                // first gets 1 and is kept, and the second gets 2.
                rowtemp["Channel"] = index;
            }
            //创建表结构
            DataTable newTable = new DataTable();
            System.Data.DataColumn col = null;
            foreach (System.Data.DataColumn rowOld in dt.Columns)
            {
                col = new System.Data.DataColumn();
                col.ColumnName = rowOld.ColumnName;
                col.DataType = rowOld.DataType;
                col.Caption = rowOld.Caption;
                newTable.Columns.Add(col);
            }
            System.Data.DataRow row = null;
            foreach (System.Data.DataRow rowtemp in ASortRow)
            {
                if (rowtemp["Channel"].ToString().Equals("1"))
                {
                    row = newTable.NewRow();
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        row[i] = rowtemp[i];
                    }
                    newTable.Rows.Add(row);
                }
            }
            return newTable;
        }
    }
}
