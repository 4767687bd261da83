/*
 * Fills ScanInfo rows and Goods records in the temporary database reached through
 * ClsGlobal.objTempDataConnect, and labels scan records by origin type. ImportText reads the goods
 * file from ClsGlobal.ssFileSendDir one line at a time. It has GetDataFormatDatas cut each line
 * into fields using a width table, then passes the fields to insertGoodsInfo, which writes one
 * Goods row. UpdateNullScanInfo copies goods details onto the pending scans of a barcode, and
 * update sets a scan's type name and numeric subtype from its origin code.
 */
using System;
using System.Text;
using Entity.STK;
using System.IO;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    public class ClsEVLETIADataControl : Control.STK.ClsScanDataControl
    {
        /// <summary>
        /// Touches only rows for this barcode that are still flagged bUpdateFlag 'N', and flips
        /// them to 'Y', so each scan is filled once. IIf keeps any non-empty cSelfID and fills only
        /// a null or empty one. The update's result is not checked, so the method returns true
        /// either way.
        /// </summary>
        public bool UpdateNullScanInfo(string barcode, string sefid, string goodsname, double stockqty)
        {
            string sqlCommand = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + " where cBarcode= " + ClsCommon.GetSqlString(barcode) + " and bUpdateFlag='N'";
            ClsGlobal.objTempDataConnect.DataExecute(sqlCommand);

            return true;

        }
        /// <summary>
        /// File name, relative to ClsGlobal.ssFileSendDir, that ImportText reads.
        /// </summary>
        public static string FILEGODDS = "goods.txt";
        /// <summary>
        /// Returns 0 when the row is inserted, 1 for an empty array, and 2 when the insert fails or
        /// throws. ImportText counts any non-zero result as a failure.
        /// </summary>
        public int insertGoodsInfo(string[] values)
        {
            if (values.Length == 0)
            {
                return 1;
            }

            string strSql = string.Empty;

            try
            {
                // A price or quantity field that cannot be parsed, or is missing, falls back to 0
                // instead of failing the row. A missing values[3], [4] or [6] is caught here too,
                // but a missing values[5] or lower throws into the outer catch and gives 2.
                double newprice;
                try
                {
                    newprice = double.Parse(values[3]);
                }
                catch
                {
                    newprice = 0;
                }

                double outprice;
                try
                {
                    outprice = double.Parse(values[4]);
                }
                catch
                {
                    outprice = 0;
                }

                double stockqty;
                try
                {
                    stockqty = double.Parse(values[6]);
                }
                catch
                {
                    stockqty = 0;
                }


                strSql = "Insert into Goods (cbarcode,cgoodsname,cunits,finprice,foutprice_1,cspec,famount) ";
                strSql += "values ( " + ClsCommon.GetSqlString(values[0]) + "," + ClsCommon.GetSqlString(values[1])
                    +"," + ClsCommon.GetSqlString(values[2]) + "," + ClsCommon.GetSqlString(newprice) + ","
                    + ClsCommon.GetSqlString(outprice) + "," + ClsCommon.GetSqlString(values[5]) + "," + ClsCommon.GetSqlString(stockqty) + ")";
                // A negative count from DataExecute is taken as failure.
                if (ClsGlobal.objTempDataConnect.DataExecute(strSql) < 0)
                {
                    return 2;
                }
            }
            catch (Exception objError)
            {
                ClsFormInfo.LogError(objError);
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }
            return 0;
        }

        public bool ImportText()
        {
            System.Text.Encoding coding = System.Text.Encoding.Default;
            string filename = ClsGlobal.ssFileSendDir + "\\" + FILEGODDS;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(filename, coding);
            }
            catch (System.Exception)
            {
                return false;
            }


            
            // Field widths in characters for barcode, name, units, in price, out price, spec and
            // amount, in the order insertGoodsInfo reads them. One full line spans 107 characters.
            int[] datalength = new int[] { 20, 20, 20, 9, 9, 20, 9 };



            string line = string.Empty;
            string[] str = new string[1];
            int errorcout = 0;
            int totalcout = 0;
            int readline = 0;
            line = sr.ReadLine();

            try
            {
                // Reading stops at end of file or at the first empty line, so lines after a blank
                // one are not imported.
                while (line != null && line.Length > 0   )
                {
                    if ((readline % 100) == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }


                    // Lines for which GetDataFormatDatas returns 0 or less are skipped and counted
                    // in neither total.
                    if (GetDataFormatDatas(datalength, line, ref str) > 0)
                    {
                        // insertGoodsInfo returns 0 on success, so totalcout counts failed inserts
                        // and errorcout counts successful ones.
                        if (insertGoodsInfo(str) > 0)
                        {
                            totalcout++;
                        }
                        else
                        {
                            errorcout++;
                        }


                    }
                    readline++;
                    line = sr.ReadLine();
                }
            }
            catch (Exception objError)
            {
                ClsFormInfo.LogError(objError);
                return false;
            }
            finally
            {
                sr.Close();
            }

            // Returns true only when no insert failed. A file whose lines were all skipped also
            // gives true.
            if (totalcout > 0)
                return false;
            else
                return true;
        }




        /// <summary>
        /// 客户端需要使用的数据格式。
        /// </summary>
        public static string getEVLETIATypeName(int nOrginType)
        {


            string typename = string.Empty;
            // The same codes 0 to 4 select the file prefixes in ClsEVLETIAFileOPControl.ExportTextEX.
            // Other codes give an empty string.
            switch (nOrginType)
            {
                case 0:
                    typename = "收货";
                    break;
                case 1:
                    typename = "退货";
                    break; 
                case 2:
                    typename = "配送";
                    break;
                case 3:
                    typename = "盘点";
                    break;
                case 4:
                    typename = "批发";
                    break;



            }
            return typename;
        }



        public static void update(ClsScanInfo Aobj)
        {
            Aobj.nType = getEVLETIATypeName(Aobj.nOrginType);
            // The numeric origin code is stored as text; for example, origin 3 gives nSubType "3".
            Aobj.nSubType = Aobj.nOrginType.ToString();

        }

    }
}
