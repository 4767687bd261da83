/*
 * Builds a machine label for a scan record by putting one check digit in front of cMachineNo. The
 * digit comes from the trailing digits of the barcode and of the machine number. update copies
 * cBill into cRemark3, then replaces cMachineNo with that label, so running it twice adds a second
 * digit.
 */
using System.Windows.Forms;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;
using DBAccess.EAI.SqlServer2005;
using Boundary.STK;

namespace Control.STK
{   
   #region 自定义电子标签同步控制层
   public class ClsKMScanDataControl
   {
      #region 根据类型得到二次标签方式
      /// <summary>
      /// Returns the type code as plain decimal text, so 3 gives "3".
      /// </summary>
      public static string getEvmetorBillName(int nOrginType)
      {
         string strRet = nOrginType.ToString();
         return strRet;
      }
      #endregion
      #region 根据类型得到机器号
      public static string getMachinNo(ClsScanInfo Aobj)
      {
         int nCount =0;
         int nLength = 0;
         nCount = 0;
         string strTemp = Aobj.cBarcode;
         nLength = strTemp.Length;
         if(nLength>=2)
         {
            // Indexing a string gives a char, so x holds its character code rather than its digit
            // value, and '2' adds 50.
            int x = strTemp[nLength-2];
            if(x>='0' && x<= '9')
            {//为数字才加入
               nCount += x;
            }
            x = strTemp[nLength-1];
            if(x>='0' && x<= '9')
            {//为数字才加入
               nCount += x;
            }
         }
         else if(1==nLength)
         {
            int x = strTemp[nLength - 1];
            if (x >= '0' && x <= '9')
            {//为数字才加入
               nCount += x;
            }
         }
         // Both strings must be non-null; an empty string adds nothing to the sum.
         strTemp = Aobj.cMachineNo;
         nLength = strTemp.Length;
         if (nLength >= 2)
         {
            int x = strTemp[nLength - 2];
            if(x>='0' && x<= '9')
            {//为数字才加入
               nCount += x;
            }
            x = strTemp[nLength - 1];
            if(x>='0' && x<= '9')
            {//为数字才加入
               nCount += x;
            }
         }
         else if (1 == nLength)
         {
             int x = strTemp[nLength - 1];
             if (x >= '0' && x <= '9')
             {//为数字才加入
                 nCount += x;
             }
         }
         // Only the last decimal digit of the code sum is kept: a barcode ending in 12 and machine
         // 07 give 49+50+48+55=202, so the digit is 2 and the result is "207".
         nCount = nCount % 10;
         return nCount.ToString()+Aobj.cMachineNo;
      }
      #endregion
      #region 根据类型加载相应内容
      /// <summary>
      /// 根据类型加载相应内容
      /// </summary>
      /// <param name="Aobj"></param>
      public static void update(ClsScanInfo Aobj)
      {
        //单据一次标签内存单据
         Aobj.cRemark3 = Aobj.cBill;
         //读机台号
         Aobj.cMachineNo = getMachinNo(Aobj);
      }
      #endregion
   }
   #endregion
}
