/*
 * Saves collected data through the save interface. A single data row or a scan-info object is
 * passed to one shared ClsScanDataControl instance, and a return code of 0 from that call is
 * reported as true.
 */
using System.Data;
using System.Windows.Forms;

using Entity.STK;
using Entity.Common;
using DBAccess.EAI;

using Control.STK;
using FileFormat;

namespace junctiondefault
{
    /// <summary>
    /// 移动侧桩数据采集保存
    /// </summary>
    public class ClsSTKSaveDBControl:ISTKSaveDBInterface
    {
        /// <summary>
        /// Created once per instance and shared by the row and scan-info save paths.
        /// </summary>
        ClsScanDataControl objControl = new ClsScanDataControl();

        public ClsSTKSaveDBControl()
        {
        }

        public bool SaveDB(object[] args)
        {
            int intArgsCount = args.Length;
            if (intArgsCount > 0)
                args[0].ToString();
            if (intArgsCount > 1)
                args[1].ToString();
            if (intArgsCount > 2)
                args[2].ToString();
            if (intArgsCount > 3)
                args[3].ToString();
            if (intArgsCount > 4)
                args[4].ToString();
            if (intArgsCount > 5)
                args[5].ToString();
            if (intArgsCount > 6)
                args[6].ToString();
            if (intArgsCount > 7)
                args[7].ToString();
            if (intArgsCount > 8)
                args[8].ToString();
            if (intArgsCount > 9)
                args[9].ToString();

            return false;
        }

        public bool SaveDB(DataRow row)
        {
            // Success means insertDB2 returned exactly 0, and any other return code gives false.
            return 0 == objControl.insertDB2(row);
        }

        public bool SaveDB(DataTable dtData)
        {
            return false;
        }

        public bool insertData(object objData)
        {
            // This direct cast throws InvalidCastException for any type other than ClsScanInfo
            // instead of returning false, and a null argument is passed on to insertDB as null.
            ClsScanInfo objScanData = (ClsScanInfo)objData;

            int intResult = objControl.insertDB(objScanData);

            // Same convention as the row overload: only a return code of 0 counts as saved.
            return intResult == 0;
        }
    }
}
