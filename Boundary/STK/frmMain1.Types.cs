/*
 * Declares, inside the partial form class, a private value type that groups a POS ID, serial
 * counters, raw send and query buffers with their lengths, and a DataTable with a record count and
 * a zero-based current row, along with private delegate signatures that take an exception, a
 * message, a scan object, a serial number or submission details.
 */
using System;
using SkinFactory;
using System.Windows.Forms;
using System.Data;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using Entity.STK;
using Entity.Sys;
using Tools;

namespace Boundary.STK
{
    /// <summary>
    /// 摘要:库存清点
    /// </summary>
    public partial class frmMain1 : Form
    {
        #region 值结构
        /// <summary>
        /// 值:POS响应数据
        /// </summary>
        private struct sLastSerial
        {
            public byte cPosID;         //POS ID            
            public int nLaseSerial;     //流水号
            public string sOPTime;      //开机时间
            public int nLaseQuerySerial;//最后查询流水号

            //原始数据
            public byte[] SendData;
            /// <summary>
            /// Because sLastSerial is a struct, copying it copies these array and DataTable
            /// references, so each copy still points to the same buffers and table.
            /// </summary>
            public byte[] QueryDatas;
            public byte packageType;
            public int returnlen;
            public int querylen;

            //数据库
            public DataTable dtData;    //数据
            public int recordcount;     //总记录数
            public int recordno;        //当前记录行,从0开始
        }

        private delegate bool CloseonErrorCallback(Exception ex);
        private delegate bool ShowInfoCallback(string msg);
        private delegate bool ShowTestInfoCallback(string msg);
        private delegate bool ShowCallback(ClsScanInfo Aobj);
        private delegate bool ShowRepeatInfoCallback(Int32 serial);
        private delegate bool ShowSubmitInfoCallback(string type, string barcode, double qty, double price, Int32 nChannel, string billno);
        private delegate bool Showlable1Callback(string msg);
        /// <summary>
        /// ActionCursor is the only delegate here that returns void, and all the others return
        /// bool.
        /// </summary>
        private delegate void ActionCursor();
        #endregion
    }
}
