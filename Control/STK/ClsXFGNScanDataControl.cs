using System;
using System.Data;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;

namespace Control.STK
{
    /// <summary>
    /// 人员点名（XFGN）扫描数据处理
    /// The terminal (9800 family) reads a person's card. The person list is kept as goods:
    /// cgoodsID is the student or staff number, cbarcode the card code, cgoodsname the name and
    /// cspec the class or department. The main list shows cSelfID as "学号/工号", cBill as
    /// "姓名" and cBatch as "班级/部门", so update fills those three from the person list.
    /// </summary>
    public class ClsXFGNScanDataControl
    {
        /// <summary>
        /// 修改类型名称并补全人员信息
        /// The person is looked up by the card code, or by the number when no code was read; the
        /// local list is used when local queries are on or no business database is used, as for
        /// every other terminal look-up. An unknown card keeps what the terminal sent.
        /// </summary>
        public static void update(ClsScanInfo Aobj)
        {
            Aobj.nType = Cls9800ScanDataControl.getJBLLTypeName(Aobj.nOrginType);
            Aobj.nSubType = Aobj.nOrginType.ToString();

            string code = Aobj.cBarcode == null ? string.Empty : Aobj.cBarcode.Trim();
            if (code.Length == 0 && Aobj.cSelfID != null)
            {
                code = Aobj.cSelfID.Trim();
            }
            if (code.Length == 0)
            {
                return;
            }

            try
            {
                bool isLocal = ClsGlobal.isLocalQuery || !ClsGlobal.isInsertSoftwareDB;
                DataTable dt = new ClsDataOPControl().getGoodsData(isLocal, code, string.Empty, string.Empty);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = dt.Rows[0];
                Aobj.cSelfID = getValue(dr, "cgoodsID", Aobj.cSelfID);
                Aobj.cBill = getValue(dr, "cgoodsname", Aobj.cBill);
                Aobj.cBatch = getValue(dr, "cspec", Aobj.cBatch);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
            }
        }

        /// <summary>
        /// 取列值；列不存在或为空时保留原值
        /// </summary>
        private static string getValue(DataRow dr, string column, string oldValue)
        {
            if (!dr.Table.Columns.Contains(column) || dr[column] == DBNull.Value)
            {
                return oldValue;
            }
            string value = dr[column].ToString().Trim();
            return value.Length > 0 ? value : oldValue;
        }
    }
}
