/*
 * Moves scan records keyed by batch between a device byte format and the ScanInfo table.
 * AnalyseData2 unpacks an incoming frame into its type, serial, time, quantity and length-prefixed
 * text fields, and writes a reply header. update derives a record's nType and nSubType text from
 * nOrginType. insertScanInfo then inserts the record, or updates the row with the same cBatch.
 * getScanInfoChar works in the other direction: it reads a batch's row through getScanInfo and
 * packs the fields into an outgoing buffer. All database access goes through
 * ClsGlobal.objTempDataConnect.
 */
using System;
using System.Text;
using System.Data;
using DBAccess.EAI;
using Boundary.BRATANIA;
using Entity.STK;
using Control.ccl;

namespace Control.STK
{
    public class ClsDeliveryRealTimeControl:ClsDataOPControl
    {
        /// <summary>
        /// Maps nOrginType 0 to 3 to four fixed display strings. Any other value, including a
        /// negative one, returns string.Empty.
        /// </summary>
        public static string getDeliveryTypeName(int nOrginType)
        {
            string sRet=string.Empty;
            switch (nOrginType)
            {
                case 0:
                    sRet="¼ð»õ´ò°ü";
                    break;
                case 1:
                    sRet="¿ìµÝ·¢»õ";
                    break;
                case 2:
                    sRet="¿ìµÝÈ¡Ïû";
                    break;
                case 3:
                    sRet="¿ìµÝÐÞ¸Ä";
                    break;
            }
            return sRet;
        }
        /// <summary>
        /// Uses the same keys as getDeliveryTypeName; for example, 3 gives UPDATE and 7 gives
        /// string.Empty.
        /// </summary>
        public static string getDeliveryBillName(int nOrginType)
        {
            string sRet=string.Empty;
            switch (nOrginType)
            {
                case 0:
                    sRet="PACK";
                    break;
                case 1:
                    sRet="SEND";
                    break;
                case 2:
                    sRet="CANCEL";
                    break;
                case 3:
                    sRet="UPDATE";
                    break;
            }
            return sRet;
        }

        /// <summary>
        /// Changes only these two fields and writes nothing to the database. Calling it before
        /// insertScanInfo makes the nType and nSubType columns written there agree with nOrginType.
        /// </summary>
        public static void update(ClsScanInfo Aobj)
        {
            Aobj.nType=getDeliveryTypeName(Aobj.nOrginType);
            Aobj.nSubType=getDeliveryBillName(Aobj.nOrginType);
            
        }
        /// <summary>
        /// The value is quoted through ClsCommon.GetSqlString. getScanInfoChar reads only the first
        /// row when several rows match.
        /// </summary>
        public static DataTable getScanInfo(string dbillno)
        {
            string sql = "select *   from ScanInfo  where cBatch=" + ClsCommon.GetSqlString(dbillno);

            return ClsGlobal.objTempDataConnect.DataQuery(sql);

        }
        /// <summary>
        /// Writes from data[start] and returns the index just past the last byte written.
        /// data[start] is filled last with a length byte. data[start+1] is 1 when a row exists and
        /// 0 when none does, and each field after it is preceded by a zero byte. data must be large
        /// enough for the whole record: writing past its end throws IndexOutOfRangeException, which
        /// is not caught here.
        /// </summary>
        public static  int getScanInfoChar(byte[] data, int start,string dbillno)
        {
            int i = start;

            data[start] = 0;
            i++;

            int count = 0;
            string skubatch = string.Empty;
            byte[] utfData;

            DataTable dt = ClsDeliveryRealTimeControl.getScanInfo(dbillno);

          
            if (dt!= null && dt.Rows.Count > 0)
            {

                // Neither this flag nor the zero that follows it is added to count. In the
                // not-found branch, by contrast, the zero at start+1 is counted.
                data[i] = 1;
                i++;
                
              
                data[i] = 0;
                i++;
                skubatch = dt.Rows[0]["cBill"].ToString();
                // Encoding.Default depends on the platform, so for non-ASCII text the byte length
                // can exceed the character length; count tracks bytes.
                utfData = System.Text.Encoding.Default.GetBytes(skubatch);
                for (int j = 0; j < utfData.Length; j++)
                {
                    data[i + j] = utfData[j];

                }
                i += utfData.Length;
                count += utfData.Length;
                
                // Each remaining text field repeats this pattern, a counted zero and then the
                // field's bytes, in the order cOperator, cOPtime, cComrade, cProductDate, nAmount,
                // cStock.
                data[i] = 0;
                i++;
                count++;
                skubatch = dt.Rows[0]["cOperator"].ToString();
                utfData = System.Text.Encoding.Default.GetBytes(skubatch);
                for (int j = 0; j < utfData.Length; j++)
                {
                    data[i + j] = utfData[j];

                }
                i += utfData.Length;
                count += utfData.Length;
                
                data[i] = 0;
                i++;
                count++;
                skubatch = dt.Rows[0]["cOPtime"].ToString();
                utfData = System.Text.Encoding.Default.GetBytes(skubatch);
                for (int j = 0; j < utfData.Length; j++)
                {
                    data[i + j] = utfData[j];

                }
                i += utfData.Length;
                count += utfData.Length;
                
                data[i] = 0;
                i++;
                count++;
                skubatch = dt.Rows[0]["cComrade"].ToString();
                utfData = System.Text.Encoding.Default.GetBytes(skubatch);
                for (int j = 0; j < utfData.Length; j++)
                {
                    data[i + j] = utfData[j];

                }
                i += utfData.Length;
                count += utfData.Length;
              
                data[i] = 0;
                i++;
                count++;
                skubatch = dt.Rows[0]["cProductDate"].ToString();
                utfData = System.Text.Encoding.Default.GetBytes(skubatch);
                for (int j = 0; j < utfData.Length; j++)
                {
                    data[i + j] = utfData[j];

                }
                i += utfData.Length;
                count += utfData.Length;

                
                data[i] = 0;
                i++;
                count++;
                // nAmount is sent as its ToString text, so its form follows the current culture.
                skubatch = dt.Rows[0]["nAmount"].ToString();
                utfData = System.Text.Encoding.Default.GetBytes(skubatch);
                for (int j = 0; j < utfData.Length; j++)
                {
                    data[i + j] = utfData[j];

                }
                i += utfData.Length;
                count += utfData.Length;
                
                data[i] = 0;
                i++;
                count++;
                skubatch = dt.Rows[0]["cStock"].ToString();
                utfData = System.Text.Encoding.Default.GetBytes(skubatch);
                for (int j = 0; j < utfData.Length; j++)
                {
                    data[i + j] = utfData[j];

                }
                i += utfData.Length;
                count += utfData.Length;
                
                data[i] = 0;
                i++;
                count++;
                skubatch = dt.Rows[0]["nOrginType"].ToString();
                // int.Parse throws on empty or non-numeric text, and the byte cast keeps only the
                // low eight bits, so 258 is sent as 2.
                int scount=int.Parse(skubatch);
                data[i] = (byte)scount;
                i++;
                count++;

               
                // Worked example for the found case: if all seven text fields are two bytes long,
                // count is 14 text bytes plus 9 counted bytes, giving 23, and the returned index
                // is start + 26.
                data[i] =0;
                i++;
                count++;
            }
            else
            {

                // The not-found layout is a counted zero, the fixed message's bytes, a zero, then
                // eight zeros from the loop below. count is therefore the message byte length plus
                // 10.
                data[i] = 0;
                i++;
                count++;
                skubatch = "Ã»ÓÐ¿ìµÝÊý¾Ý";
                utfData = System.Text.Encoding.Default.GetBytes(skubatch);
                for (int j = 0; j < utfData.Length; j++)
                {
                    data[i + j] = utfData[j];

                }
                i += utfData.Length;
                count += utfData.Length;
                data[i] = 0;
                i++;
                count++;
                for (int j = 2; j < 10; j++)
                {
                    data[i] = (byte)(0);
                    i++;
                    count++;
                }
            }
            // The cast keeps count modulo 256, so a count of 300 is written as 44.
            data[start] = (byte)(count);
            return i;

        }
        /// <summary>
        /// Returns true once decoding completes. Any exception, for example a text length that runs
        /// past the end of data, is logged and false is returned. By then some ref outputs and
        /// SendData bytes may already be set.
        /// </summary>
        public static bool AnalyseData2(byte[] data, int nBytesCount, bool isUSBUPLoad,byte[] SendData,ref string dcompany, ref string lotno, ref string packager, ref string sender, ref string BillNo, ref double qty, ref int nType, ref int nChannel,ref uint nSerial,ref string cOPTime, ref string cmachine)
        {
            try
            {

               
                int index = 1;
                if (isUSBUPLoad)
                {
                    index = 1;
                }
                else
                {
                    index = 0;
                }
                // Without USB, nAllLen is data[2], cVersion is data[3] and the fields start at
                // data[5]. With USB, nAllLen is data[3], cVersion is data[1] and the fields start
                // at data[4].
                int nAllLen = data[0 + 2 + index];
                int cVersion;
                if (isUSBUPLoad)
                {
                    index = -2;
                }
                else
                {
                    index = 0;
                }
                cVersion = data[0 + 3 + index];


                int dlen =0;
                int lotlen = 0;
                int billnolen = 0;
                int packLen = 0;
                int sLen = 0;
                int mLen = 0;

                if (isUSBUPLoad)
                {
                    index = -1;
                }
                else
                {
                    index = 0;
                }
                nSerial = 0;

                double nprice;
                byte ntype;
                int start = 5 + index;

                ntype = data[start];
                // The left shift in a byte drops the high nibble, leaving only the low four bits;
                // for example, 0xA3 becomes 0x30 and then 0x03, which is type 3.
                ntype = (byte)((byte)(ntype << 4) >> 4);
                start++;

                // Clears the top two bits, so lengths range from 0 to 63; for example, 0xC5 gives
                // 5. The bill number length is read the same way.
                lotlen = (byte)((byte)(data[start] << 2) >> 2);
                start++;

                billnolen = (byte)((byte)(data[start] << 2) >> 2);
                start++;

                // The company, packager, sender and machine lengths use the full byte, 0 to 255.
                dlen = data[start];
                start++;

                packLen = data[start];
                start++;

                sLen = data[start];
                start++;

   
                mLen = data[start];
                start++;

                ///normal reply

                SendData[0] = ClsCOMMonitorControl.SHTP_STX;
                // Only SendData[0] to SendData[3] are set, and SendData[2] echoes the incoming
                // length byte. The header is written before the later fields are decoded.
                SendData[1] = ClsCOMMonitorControl.SHTP_DATA_FLAG ;
                SendData[2] = (byte)nAllLen ;
                SendData[3] = ClsCOMMonitorControl.IN_DATA;

                //单片机是按大端存储数据的，高位在前
                nSerial =(uint)(data[start] * 256) + data[start+1] ;
                // For example, serial bytes 0x01 then 0x2C give 1 * 256 + 44 = 300.
                start = start + 2;

                // Each byte is printed as two hex digits, so the result reads as a timestamp only
                // for BCD input. For example, 0x59 prints as 59, while 0x3A prints as 3A and
                // passes through unchecked.
                string cScanTime = "20"+data[start].ToString("X2")+"-"+data[start+1].ToString("X2")+"-"+data[start+2].ToString("X2")+" "+data[start+3].ToString("X2")+":"+data[start+4].ToString("X2")+":"+data[start+5].ToString("X2");
                start = start + 6;
                //处理数量
                nprice = (int)(data[start] * 256 * 256 * 256) + (int)(data[start + 1] * 256 * 256) + (int)(data[start + 2] * 256) + data[start + 3];
                // Read big-endian, then divided by 100; for example, 00 00 04 D2 is 1234 and gives
                // 12.34. A first byte of 0x80 or more wraps the int sum negative in the default
                // unchecked context.
                nprice = nprice / 100;
                start = start + 4;
                
                System.Text.Encoding cs = System.Text.Encoding.Default;

                // Text fields follow in the same order as their length bytes. A zero length gives
                // string.Empty; otherwise the bytes are decoded and trimmed.
                if ( lotlen > 0)
                {
                    lotno = cs.GetString(data, start, (int)lotlen);
                    lotno = lotno.Trim();
                    start += lotlen;
                }
                else
                {
                    lotno = string.Empty;
                }
                
                if (billnolen > 0)
                {
                    BillNo = cs.GetString(data, start, (int)billnolen);
                    BillNo = BillNo.Trim();
                    start += billnolen;
                }
                else
                {
                    BillNo = string.Empty;
                }

                if (dlen > 0)
                {
                    dcompany = cs.GetString(data, start, (int)dlen);
                    dcompany = dcompany.Trim();
                    start += dlen;
                }
                else
                {
                    dcompany = string.Empty;
                }

                if (packLen > 0)
                {
                    packager = cs.GetString(data, start, (int)packLen);
                    packager = packager.Trim();
                    start += packLen;
                }
                else
                {
                    packager = string.Empty;
                }

                if (sLen > 0)
                {
                    sender = cs.GetString(data, start, (int)sLen);
                    sender = sender.Trim();
                    start += sLen;
                }
                else
                {
                    sender = string.Empty;
                }

                if (mLen > 0)
                {
                    cmachine = cs.GetString(data, start, (int)mLen);
                    cmachine = cmachine.Trim();
                    start += mLen;
                }
                else
                {
                    cmachine = string.Empty;
                }

                nType = ntype;

                qty = nprice;

                nChannel = nAllLen;


                cOPTime = cScanTime;



                return true;

            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns 0 on success. Returns 1 without writing when the first matching row's nOrginType
        /// is above 1. Returns 2 when anything throws, after logging the error and the SQL built so
        /// far.
        /// </summary>
        public static int insertScanInfo(ClsScanInfo Aobj)
        {
            string strsql = string.Empty;
            try
            {
                strsql = "select * from ScanInfo  where  cBatch=" + ClsCommon.GetSqlString(Aobj.cBatch);
                DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(strsql);
                bool flag = false;
                // Worked sequence: with no row, the record is inserted; a row with nOrginType 0 or
                // 1 is updated; once type 2 or 3 is stored, later calls return 1. A null dt throws
                // and ends in a return of 2.
                if (dt.Rows.Count > 0)
                {
                    if (int.Parse(dt.Rows[0]["nOrginType"].ToString()) > 1)
                    {
                        return 1;
                    }
                    else
                        flag = true;
                }
                // Every SET fragment ends in ", ", and dtReceive closes the list without one. Type
                // 1 writes cProductDate from cOPTime, plus cComrade and nAmount. Type 0 writes
                // cStock, cOperator, cBill and cOPtime.
                if (flag)
                {
                    strsql = "update ScanInfo  set ";

                    if (Aobj.nOrginType == 1)
                    {
                        strsql = strsql + "cProductDate=" + ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                        strsql = strsql + "cComrade=" + ClsCommon.GetSqlString(Aobj.cComrade) + ", ";
                        strsql = strsql + "nAmount=" + ClsCommon.GetSqlString(Aobj.nAmount) + ", ";
                    }
                    else if (Aobj.nOrginType == 0)
                    {
                        strsql = strsql + "cStock=" + ClsCommon.GetSqlString(Aobj.cStock) + ", ";
                        strsql = strsql + "cOperator=" + ClsCommon.GetSqlString(Aobj.cOperator) + ", ";
                        strsql = strsql + "cBill=" + ClsCommon.GetSqlString(Aobj.cBill) + ", ";
                        strsql = strsql + "cOPtime=" + ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                    }
                    // This check is separate from the one above. Type 3 takes the new cBatch from
                    // cBill and keeps the stored nOrginType, nSubType and nType; every other type
                    // writes those three columns.
                    if (Aobj.nOrginType == 3)
                    {
                        strsql = strsql + "cStock=" + ClsCommon.GetSqlString(Aobj.cStock) + ", ";
                        strsql = strsql + "cBatch=" + ClsCommon.GetSqlString(Aobj.cBill) + ", ";
                        strsql = strsql + "cOPtime=" + ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";

                    
                    }
                    else
                    {
                        strsql = strsql + "nOrginType=" + ClsCommon.GetSqlString(Aobj.nOrginType) + ", ";
                        strsql = strsql + "nSubType=" + ClsCommon.GetSqlString(Aobj.nSubType) + ", ";

                        strsql = strsql + "nType=" + ClsCommon.GetSqlString(Aobj.nType) + ", ";
                    }

                    strsql = strsql + "dtReceive=" + ClsCommon.GetSqlString(Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss"));

                    strsql = strsql + "where cBatch=" + ClsCommon.GetSqlString(Aobj.cBatch);

                }
                else
                {
                    // The statement names 24 columns. Each branch below adds exactly four values,
                    // so the values stay aligned with cComrade, cProductDate, cOperator and
                    // cOPtime.
                    strsql = "Insert into ScanInfo (nType,cBarcode,cBatch,cStock,cExpireDate,cSelfID,nAmount,nPrice,dtReceive,nChannel,nPort,nSubType,cBill,cComrade,cProductDate,cOperator,cOPtime,nOrginType,cRemark1,cRemark2,cRemark3,cMachineNo,bUseFlag,cScanner) ";

                    strsql += "values ( ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.nType) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cBarcode) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cBatch) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cStock) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cExpireDate) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cSelfID) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.nAmount) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.nPrice) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss")) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.nChannel) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.nPort) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.nSubType) + ", ";
                
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cBill) + ", ";

                    if (Aobj.nOrginType == 0)
                    {
                        strsql = strsql + ClsCommon.GetSqlString(Aobj.cComrade) + ", ";
                        strsql = strsql + ClsCommon.GetSqlString(Aobj.cProductDate) + ", ";
                        strsql = strsql + ClsCommon.GetSqlString(Aobj.cOperator) + ", ";
                        strsql = strsql + ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                    }
                    else if (Aobj.nOrginType == 1)
                    {
                        // Type 1 stores cOPTime in cProductDate and leaves cOperator and cOPtime
                        // empty. Any type other than 0 or 1 stores four empty strings.
                        strsql = strsql + ClsCommon.GetSqlString(Aobj.cComrade) + ", ";
                        strsql = strsql + ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                        strsql = strsql + "'', ";
                        strsql = strsql + "'', ";
                    }
                    else
                    {
                        strsql = strsql + "'', ";
                        strsql = strsql + "'', ";
                        strsql = strsql + "'', ";
                        strsql = strsql + "'', ";
                    }
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.nOrginType) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cRemark1) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cRemark2) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cRemark3) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cMachineNo) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.bUseFlag) + ", ";
                    strsql = strsql + ClsCommon.GetSqlString(Aobj.cScanner);
                    strsql += ")";

                }

                
                // Runs for both the insert and the update path; a failure here lands in the catch,
                // which returns 2.
                ClsGlobal.objTempDataConnect.DataExecute(strsql);

            
            }
            catch(Exception ex)
            {
                ClsFormInfo.LogError(ex);

                
                ClsFormInfo.LogInfo(strsql);
                return 2;
            }

            return 0;
        }
    }
}
