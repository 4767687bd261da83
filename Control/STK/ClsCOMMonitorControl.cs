/*
 * Defines the byte codes and sizes of a framed device protocol as compile-time constants. These
 * are the frame start and flag bytes, open, close and setup commands, data operation codes, reply
 * status bytes and record lengths. Being const, the values are compiled into every caller, so a
 * changed value takes effect only after the callers are rebuilt.
 * ClsDeliveryRealTimeControl.AnalyseData2 builds its reply header from SHTP_STX, SHTP_DATA_FLAG
 * and IN_DATA.
 */
namespace Control.STK
{
    public class ClsCOMMonitorControl
    {
        /// <summary>
        /// AnalyseData2 writes this to SendData[0], then SHTP_DATA_FLAG to SendData[1].
        /// </summary>
        public const byte SHTP_STX = 0xFD;
        public const byte SHTP_CMD_FLAG = 0xFC;     
        public const byte SHTP_DATA_FLAG = 0xFA;    
        //client to server
        public const byte SHTP_CLOSE = 0x00;
        /// <summary>
        /// Shares the value 0xFF with SHTP_ERR below, so the two cannot be told apart by value
        /// alone.
        /// </summary>
        public const byte SHTP_OPEN = 0xFF;

        public const byte SHTP_SETUPSYS = 0x01;        public const byte SHTP_SETUPACTIVE = 0x02;
        public const byte SHTP_REGCHANNEL = 0x03;
        public const byte SHTP_CANCELCHANNEL = 0x04;

        
        public const byte SHTP_ERR = 0xFF;
        public const byte SHTP_RETRY = 0x02;
        /// <summary>
        /// Each of these is a single bit: 0x40 is bit 6 and 0x80 is bit 7. AnalyseData2 clears
        /// these two bits from the lot and bill length bytes, so those lengths range from 0 to 63.
        /// </summary>
        public const byte SHTP_DATACONVERT_FLAG = 0x40;
        public const byte SHTP_UCMDCONVERT_FLAG = 0x80;
        
        public const byte SHTP_DATAUPLOAD = 0x01;
        public const byte SHTP_DATAQUERY = 0x02;
        public const byte SHTP_DATEDELETE = 0x03; 
        public const byte SHTP_DATEMODIFY = 0x04;
        /// <summary>
        /// The download codes form the run 154 to 158: 0x9a is 154, then SHTP_DOWNSTORAGE 155,
        /// SHTP_DOWNCUSTOMER 156, SHTP_DOWNVENDER 157 and SHTP_DOWNBILL 158.
        /// </summary>
        public const byte SHTP_DOWNUSER = 0x9a;
        public const byte SHTP_DOWNCUSTOMER = 156;
        public const byte SHTP_DOWNVENDER = 157;
        public const byte SHTP_DOWNSTORAGE = 155;
        public const byte SHTP_DOWNBILL = 158;
        public const byte UCMD_DOWN_NETWORK = 0x15;

        /// <summary>
        /// 办公室
        /// </summary>
        public const byte SHTP_DATAQUERY_BN = 2;
        public const byte SHTP_DATABARCODEQUERY_BN = 21;
        public const byte SHTP_DATACODEQUERY_BN = 22;
        public const byte SHTP_DATAITEMNOQUERY_BN = 23;
        public const byte SHTP_DATABADQUERY_BN = 32;
        public const byte SHTP_DATADETAILBARCODEQUERY_BN = 37;
        public const byte SHTP_DATADETAILCODEQUERY_BN =38;

        public const byte SHTP_DATAGLOBALQUERY_PRIRIZA = 9;
        public const byte SHTP_DATALOGIN_PRIRIZA = 10;
        /// <summary>
        /// The values 21 to 23 are also used by three _BN codes above, so a value alone does not
        /// show which set it belongs to.
        /// </summary>
        public const byte SHTP_DATAAPPLYNUMBER_PRIRIZA = 21;
        public const byte SHTP_DATADISCOUNTNO_PRIRIZA = 22;
        public const byte SHTP_DATADISCOUNTNOS_PRIRIZA = 23;
        public const byte SHTP_DATADISCOUNTNAME_PRIRIZA = 24;
        public const byte SHTP_DATAGOODSCHECK_PRIRIZA = 25;
        public const byte SHTP_DATASTOCKAMOUNTCHECK_PRIRIZA = 26;
        public const byte SHTP_DATAINSERTAPPLY_PRIRIZA = 27;

        /// <summary>
        /// Declared out of order; sorted, the values in this block run from 34 to 42 without gaps.
        /// </summary>
        public const byte SHTP_DATAINORDERNO_PRIRIZA = 37;
        public const byte SHTP_DATAINORDERGOODSCHECK_PRIRIZA = 38;
        public const byte SHTP_DATACHANGEDINPRICE_PRIRIZA = 39;
        public const byte SHTP_DATAINSERTINORDER_PRIRIZA = 42;
        public const byte SHTP_DATAINORDERNOCHECK_PRIRIZA = 34;
        public const byte SHTP_DATASUPPLIERCHECK_PRIRIZA = 35;
        public const byte SHTP_DATAGOODSNAMECHECK_PRIRIZA = 36;
        public const byte SHTP_DATASEASONCHECK_PRIRIZA = 40;
        public const byte SHTP_DATANOINORDERGOODSCHECK_PRIRIZA = 41;

        public const byte SHTP_DATANAMOUNTCHECK_PRIRIZA = 48;
        public const byte SHTP_DATAINSERTNOINORDER_PRIRIZA = 49;
        public const byte SHTP_DATAINSERTINORDERDTL_PRIRIZA = 50;

        public const byte SHTP_DATABYGDSINCODEQUERY_PRIRIZA = 64;

        public const byte SHTP_DATAGETCHKGOODS_PRIRIZA = 80;


        /// <summary>
        /// 工厂卷筋
        /// </summary>
        public const byte SHTP_DATACOMMQUERY =0x11;
        public const byte SHTP_DATALOTQUERY=0x12;
        public const byte SHTP_DATABILLQUERY = 0x13;
        public const byte SHTP_DATABILLLOTQUERY = 0x14;


        /// <summary>
        /// These reuse 0x11 to 0x14, the same values as the four query codes just above.
        /// </summary>
        public const byte SHTP_DATADOWNGOODS = 0x11;
        public const byte SHTP_DATAPROCEDURE = 0x12;
        public const byte SHTP_DATEOPENICON = 0x13;
        public const byte SHTP_DATECOLSEICON = 0x14;


        public const byte DATA_OK=0xF7;
        public const byte DATA_NG=0xF5;
        public const byte DATA_ERRFORMAT = 0xfe;
        public const byte SHTP_SUCC = 0x1F;

        public const int DATA_BLOCK_SAVELENGTH = 4096;

        public const byte UCMD_SEND = 0x03;
        public const byte UCMD_BILLNO = 0x04;
        //Data---------------
        public const byte IN_DATA = 0x01;
        public const int DATA_INDEXTOTALLEN = 16;
        public const int DATA_INDEXITEMLEN = 14;
        public const int DATA_GOODSNAMESEPERATOR=7;
        public const int DATA_SEPERATOR = 9;
        public const int DATA_USB_LENGTH = 52;
        /// <summary>
        /// 156 is exactly three times DATA_USB_LENGTH (3 x 52).
        /// </summary>
        public const int DATA_RECORD_LENGTH = 156;
    }
}
