/*
 * Maps a numeric scan type to a display label and a bill code. It fills a scan record from that
 * type and, for type 4 only, writes one row into pda_stockapplydtl. update sets cRemark3, nType
 * and bUseFlag. insertDB returns 0 on success or when it writes nothing, and 2 on failure.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;
using DBAccess.EAI.SqlServer2005;
using Boundary.STK;

namespace Control.STK
{   
   #region 自定义电子标签控制层
   public class ClsPRIRIZAScanDataControl
   {
      #region 根据类型得到二次标签方式
      /// <summary>
      /// Codes 0 to 5 each have a label; any other code returns an empty string.
      /// </summary>
      public static string getTypeName(int nOrginType)
      {
         string strRet = string.Empty;
         switch (nOrginType)
         {
            case 0:
               strRet = "无单收货"; break;
            case 1:
               strRet = "按单收货"; break;
            case 2:
               strRet = "ÅÌµã"; break;
            case 3:
               strRet = "XX"; break;
            case 4:
               strRet = "要货"; break;
            case 5://价签收集
               strRet = "价签收集"; break;
         }
         return strRet;
      }
      /// <summary>
      /// Uses the same code range as getTypeName, and an unknown code also gives an empty string.
      /// </summary>
      public static string getBillName(int nOrginType)
      {
         string strRet = string.Empty;
         switch (nOrginType)
         {
            case 0:
               strRet = "PI"; break;
            case 1:
               strRet = "SO"; break;
            case 2:
               strRet = "CR"; break;
            case 3:
               strRet = "RO"; break;
            case 4:
               strRet = "MO"; break;
            case 5:
               strRet = "TP"; break;
         }
         return strRet;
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
         Aobj.nType = getTypeName(Aobj.nOrginType);
         // Only type 5 gets flag N; every other type, unknown ones included, gets X.
         if (Aobj.nOrginType == 5)//如果是价签收集，价签正常运作
         {
            Aobj.bUseFlag = "N";
         }
         else//否则，价签不可用
         {
            Aobj.bUseFlag = "X";
         }
      }
      #endregion
      #region 向DB插入通用信息
      /// <summary>
      /// 向DB插入通用信息
      /// </summary>
      /// <param name="Aobj"></param>
      /// <returns></returns>
      public static int insertDB(ClsScanInfo Aobj)
      {
         int ret = 0;
         string query = string.Empty;
         try
         {
            // Only type 4 reaches the database; type 2 and all other types return 0 without
            // writing anything.
            switch (Aobj.nOrginType)
            {
               case 2:
                  ret = 0;
                  break;
               case 4://线下铺货扫描
                  query = "Insert into pda_stockapplydtl (Serial_number,goodsdept,gdsincode,applyamount,no,applysendmoney,applyinmoney) values(";
                  query = query + ClsCommon.GetSqlString(Aobj.cBill) + ",";
                  query = query + ClsCommon.GetSqlString(Aobj.cSelfID) + ",";
                  query = query + ClsCommon.GetSqlString(Aobj.cBarcode) + ",";
                  query = query + ClsCommon.GetSqlString(Aobj.nAmount) + ",";
                  // nSerial is appended as it stands, without the GetSqlString call used on the
                  // fields before it.
                  query = query + Aobj.nSerial + ",";
                  // An empty batch or product date is set to "0" on the record itself, so the
                  // caller sees the change; these two fields fill applysendmoney and applyinmoney.
                  if (Aobj.cBatch.Length == 0) { Aobj.cBatch = "0"; }
                  query = query + ToSqlNumber(Aobj.cBatch) + ",";
                  if (Aobj.cProductDate.Length == 0) { Aobj.cProductDate = "0"; }
                  query = query + ToSqlNumber(Aobj.cProductDate) + ")";
                  // A false result from DataExecute returns 2, the same code a thrown exception
                  // gives.
                  if (ClsGlobal.objDataConnect .DataExecute(query) )
                  {
                     ret = 0;
                  }
                  else
                  {
                     ret = 2;
                  }
                  break;
               default:
                   ret = 0;
                  break;
            }
         }
         catch(Exception e)
         {
             ClsFormInfo.LogError(e);
             // The query is logged only as far as it had been built when the exception was thrown.
             ClsFormInfo.LogInfo(query);
             ret = 2;
         }
         return ret;
      }

      private static string ToSqlNumber(string value)
      {
         decimal number;
         // With the invariant culture, "1,234.50" parses to 1234.50; text that does not parse goes
         // through GetSqlString instead.
         if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
         {
            return number.ToString(CultureInfo.InvariantCulture);
         }
         return ClsCommon.GetSqlString(value);
      }
      #endregion
   }
   #endregion
}
