using System;
using DBAccess.EAI;
using Entity.STK;

namespace Control.STK
{
    /// <summary>
    /// 工具管理（S7433TOOL）扫描数据处理
    /// The terminal is one of the 9800 family (0 wireless scanner, 1 in, 2 stock count, 3 out).
    /// In this edition a scan records a tool movement: cSelfID carries the storage the tool
    /// belongs to (the list column is titled "仓库"), cBarcode the tool. The operation name goes
    /// into nSubType, which ClsS7433ToolFileOPControl.ExportExcel writes as "操作类型".
    /// </summary>
    public class ClsS7433ToolScanDataControl
    {
        /// <summary>
        /// 操作类型名称
        /// Codes outside 0 to 3 give an empty string.
        /// </summary>
        public static string getToolOperName(int nOrginType)
        {
            string strOper = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    strOper = "扫描";
                    break;
                case 1:
                    strOper = "归还入库";
                    break;
                case 2:
                    strOper = "工具盘点";
                    break;
                case 3:
                    strOper = "领用出库";
                    break;
            }
            return strOper;
        }

        /// <summary>
        /// 修改类型名称和操作类型
        /// nType takes the 9800 type name, nSubType the tool operation. The storage code is
        /// trimmed and upper-cased so that one storage is not counted under two spellings.
        /// </summary>
        public static void update(ClsScanInfo Aobj)
        {
            Aobj.nType = Cls9800ScanDataControl.getJBLLTypeName(Aobj.nOrginType);
            Aobj.nSubType = getToolOperName(Aobj.nOrginType);
            if (Aobj.cSelfID != null)
            {
                Aobj.cSelfID = Aobj.cSelfID.Trim().ToUpperInvariant();
            }
        }
    }
}
