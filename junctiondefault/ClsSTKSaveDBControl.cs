/*
 * Implements ISTKSaveDBInterface by passing scan records to a shared ClsScanDataControl instance
 * and turning its integer result into a bool, where zero means success. Only the DataRow overload
 * and insertData reach that control; the other save and delete entries return false.
 */
using Control.STK;
using System.Data;
using Entity.STK;
using FileFormat;
using DBAccess.EAI;

namespace junctiondefault
{
	public class ClsSTKSaveDBControl:ISTKSaveDBInterface
	{        
        /// <summary>
        /// Created once per object and used by both methods that write data.
        /// </summary>
        Control.STK.ClsScanDataControl objControl = new Control.STK.ClsScanDataControl();

        public bool SaveDB(object[] args)
        {
            // Each index is read only when the array is long enough, so arrays with fewer than ten
            // elements don't throw.
            int nLen = args.Length;
            if (nLen > 0)
            {
                string sSrcId=args[0].ToString();
            }
            if (nLen > 1)
            {
                string sDstId = args[1].ToString();
            }
            if (nLen > 2)
            {
                string sLotId=args[2].ToString();
            }

            if (nLen > 3)
            {
                string sCst = args[3].ToString();
            }

            if (nLen > 4)
            {
                string sSrcSlot=args[4].ToString();
            }
            if (nLen > 5)
            {
                string sDstSlot=args[5].ToString();
            }
            if (nLen > 6)
            {
                string sFlag=args[6].ToString();
            }
            if (nLen > 7)
            {
                string sTime=args[7].ToString();
            }
            if (nLen > 8)
            {
                string sCode = args[8].ToString();
            }
            if (nLen > 9)
            {
                string sDesc = args[9].ToString();
            }

            return false;
        }


        public bool SaveDB(DataRow row)
        {
            // A result of 0 from insertDB2 counts as success; any other code, negative or
            // positive, returns false.
            if (objControl.insertDB2(row) == 0)
            {
                return true;
            }

            return false;
        }

        public bool SaveDB(DataTable dtData)
        {
            return false;
        }
     

        public bool insertData(object objData)
        {
            // An object that isn't a ClsScanInfo makes this cast throw InvalidCastException, while
            // null passes through to insertDB.
            ClsScanInfo scanInfo = (ClsScanInfo)objData;

            // Same zero-means-success rule as the DataRow overload, written as an early failure
            // return.
            if (objControl.insertDB(scanInfo) != 0)
            {
                return false;
            }

            return true;
        }
        

        public bool DeleteDB()
        {
            return false;
        }

      }
}
