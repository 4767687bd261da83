/*
 * Passes received scan records through customer-specific update and save routines and reports each
 * step as a row in the listView2 grid. Every method that touches a control first checks
 * InvokeRequired. When it is called from another thread, it re-runs itself on the UI thread
 * through base.Invoke with a matching callback delegate. insertdata is the main path: it rejects
 * incomplete records, splits embedded quantities and strips NUL characters. It then runs update
 * controls chosen from ClsGlobal settings, calls the database and local-backup inserts, optionally
 * sends text to clsKeyBoard, and adds a result row. The small Show helpers add informational rows
 * in the same column layout, CloseonError resets the run flags, and a timer keeps the status-bar
 * clock current.
 */
namespace Boundary.STK
{
    using System;
    using System.Data;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using Boundary.BRATANIA;
    using Control.STK;
    using DBAccess.EAI;
    using Entity.STK;
    using BRATENO.Properties;
    using System.Threading;

    public partial class frmMain1 : Form
    {
        /// <summary>
        /// 异常退出程序
        /// </summary>
        /// <param name="ex">异常信息</param>
        /// <returns></returns>
        private Boolean CloseonError(Exception ex)
        {           
            // A start flag of 0 and an end flag of 1 together mark the run as stopped; the
            // exception argument is not read.
            this.m_nStartFlag = 0;
            this.m_nEndFlag = 1;

            // threadrunflag is cleared last, after both flags are set, and the method returns true
            // in every case.
            this.threadrunflag = false;
            return true;
        }

        /// <summary>
        /// 添加盘点单各送笔条码
        /// </summary>
        /// <param name="type">业务类型</param>
        /// <param name="barcode">条码</param>
        /// <param name="qty">数量</param>
        /// <param name="price">返回价</param>
        /// <param name="nChannel">通道类型</param>
        /// <param name="billno">单据号</param>
        /// <returns></returns>
        private bool ShowSubmitInfo(string type, string barcode, double qty, double price, int nChannel,string billno)
        {
            try
            {
                #region
                // Controls may only be changed on the thread that created them, so a call from
                // another thread is re-run on the UI thread with the same six arguments. Invoke
                // waits for that call, but its bool result is dropped and this call returns true.
                if (this.listView2.InvokeRequired)
                {
                    ShowSubmitInfoCallback d = new ShowSubmitInfoCallback(this.ShowSubmitInfo);
                    base.Invoke(d, new object[] { type, barcode, qty, price, nChannel, billno });
                }
                else
                {
                    // The row number is the item count before adding, so rows are numbered from 0:
                    // an empty grid gives "0" and the next row "1".
                    int nItemsCount = this.listView2.Items.Count;
                    // The ten values follow the grid's column order; the business-type column
                    // holds fixed text, and the read time is the local time now rather than a time
                    // taken from the scan.
                    ListViewItem li = new ListViewItem(new string[] { nItemsCount.ToString(),       //序号
                        "订单收货",//业务类型
                        string.Empty,//自编号
                        barcode,//条码
                        string.Empty,//批号
                        qty.ToString(),//数量
                        price.ToString(),//返回价
                        nChannel.ToString(),//通道号
                        System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"),//读取时间
                        billno });//单据号
                    this.listView2.Items.Add(li);
                }
                #endregion
            }
            catch (Exception exception)
            {
                // Any failure while adding the row shows the shared operation-failed message and
                // returns false instead of throwing.
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, exception);
                return false;
            }
            return true;
        }

        private bool ShowInfo(string msg)
        {
            try
            {
                // This uses the same UI-thread marshalling as the other Show helpers, and the
                // result of the marshalled call is discarded.
                if (this.listView2.InvokeRequired)
                {
                    ShowInfoCallback d = new ShowInfoCallback(this.ShowInfo);
                    base.Invoke(d, new object[] { msg });
                }
                else
                {
                    int nItemsCount = this.listView2.Items.Count;
                    // The message goes into the barcode column and the timestamp into the ninth
                    // column; the row has only nine values, so the bill column stays empty.
                    ListViewItem li = new ListViewItem(new string[] { nItemsCount.ToString(), 
                        string.Empty, 
                        string.Empty, 
                        msg, 
                        string.Empty, 
                        string.Empty, 
                        string.Empty, 
                        string.Empty,
                        System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff") });
                    this.listView2.Items.Add(li);
                }
            }
            catch (Exception exception)
            {
                // A failure is reported through the shared error dialog and returns false.
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, exception);
                return false;
            }
            return true;
        }

        private bool ShowTestInfo(string msg)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    ShowTestInfoCallback d = new ShowTestInfoCallback(this.ShowTestInfo);
                    base.Invoke(d, new object[] { msg });
                }
                else
                {
                    int nItemsCount = this.listView2.Items.Count;
                    // The fixed received-info text fills the barcode column, and the message is
                    // joined to the timestamp with a comma in the ninth column; for example, msg
                    // "3:1" shows as "3:1," followed by the time.
                    ListViewItem li = new ListViewItem(new string[] { nItemsCount.ToString(), 
                        string.Empty, 
                        string.Empty, 
                        "收到信息", 
                        string.Empty, 
                        string.Empty, 
                        string.Empty, 
                        string.Empty,
                        msg + "," + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff") });
                    this.listView2.Items.Add(li);
                }
            }
            catch (Exception exception)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, exception);
                return false;
            }
            return true;
        }

        private bool ShowRepeatInfo(int serial)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    ShowRepeatInfoCallback d = new ShowRepeatInfoCallback(this.ShowRepeatInfo);
                    base.Invoke(d, new object[] { serial });
                }
                else
                {
                    int nItemsCount = this.listView2.Items.Count;
                    // The repeat-transfer resource text marks the row, and the serial number comes
                    // before the timestamp, so serial 17 shows as "17," followed by the time.
                    ListViewItem li = new ListViewItem(new string[] { nItemsCount.ToString(), 
                        string.Empty, 
                        string.Empty, 
                        Resources.rsTransRepeat, 
                        string.Empty, 
                        string.Empty, 
                        string.Empty, 
                        string.Empty,
                        serial.ToString() + "," + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff") });
                    this.listView2.Items.Add(li);
                }
            }
            catch (Exception exception)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, exception);
                return false;
            }
            return true;
        }

        //插入数据
        private bool insertdata(ClsScanInfo Aobj)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    // The record is passed as a single object so that it fits the Invoke argument
                    // array. Everything below then runs on the UI thread, including the update and
                    // insert calls and any keyboard delays.
                    object objParam = Aobj;
                    ShowCallback d = new ShowCallback(this.insertdata);
                    base.Invoke(d, new object[] { objParam });
                }
                else
                {
                    string s;
                    // Origin types outside 0 to 10 are dropped in normal mode with no row and no
                    // save. In develop mode a test row is shown and processing goes on with the
                    // same record.
                    if ((Aobj.nOrginType < 0) || (Aobj.nOrginType > 10))
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo(Resources.rsIncompleteInfo + Aobj.cBarcode);
                        }
                        else
                        {
                            return false;
                        }
                    }   
                    // A quantity suffix is split off only when the amount is exactly 1 and
                    // defaultNumber is positive, measured on the barcode with CR and NUL removed.
                    // Example: with defaultNumber 3, "6901234567890005\r" gives barcode
                    // "6901234567890" and amount 5.
                    if ((Aobj.nAmount == 1.0) && ((ClsGlobal.defaultNumber > 0) && (Aobj.cBarcode.Replace("\r", "").Replace("\0", "").Length > ClsGlobal.defaultNumber)))
                    {
                        string str = Aobj.cBarcode.Replace("\r", "").Replace("\0", "");
                        string barcodeWithoutQuantity = str.Substring(0, str.Length - ClsGlobal.defaultNumber);
                        string quantityText = str.Substring(str.Length - ClsGlobal.defaultNumber, ClsGlobal.defaultNumber);
                        try
                        {
                            // short.Parse throws on non-digit text or on values outside the short
                            // range. The barcode is replaced only after a successful parse, so on
                            // failure it keeps its suffix and any CR or NUL, and the amount stays
                            // 1.
                            Aobj.nAmount = short.Parse(quantityText);
                            Aobj.cBarcode = barcodeWithoutQuantity;
                        }
                        catch
                        {
                            Aobj.nAmount = 1.0;
                        }
                    }
                    // A record with neither a barcode nor a self ID is dropped in normal mode and
                    // only reported in develop mode. Both fields must be non-null here because
                    // their Length is read directly.
                    if ((Aobj.cBarcode.Length < 1) && (Aobj.cSelfID.Length < 1))
                    {

                        if (ClsGlobal.isDevelop)
                        {

                            ShowTestInfo("empty barcode and selfid");
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // For YXQP, a barcode containing '$' is split: the full original text goes to
                    // cBatch, the part before the first '$' becomes the barcode and the second
                    // part becomes the amount. Example: "A100$12" gives barcode "A100", amount 12
                    // and batch "A100$12". Text after a second '$' is ignored, and a non-numeric
                    // amount throws into the save-failure handler below.
                    if (ClsGlobal.defaultCustomer.Equals("YXQP"))
                    {
                        string barcode = Aobj.cBarcode;
                        string sToken = "$";
                        if (barcode.IndexOf(sToken) > -1)
                        {
                            Aobj.cBatch = Aobj.cBarcode;
                            string[] strArray = barcode.Split(new char[] { '$' });
                            barcode = strArray[0];
                            string amountText = strArray[1];
                            Aobj.cBarcode = barcode;
                            Aobj.nAmount = Convert.ToDouble(amountText);
                        }
                    }
                    // cRemark1 is read before any update control runs, so the develop-mode status
                    // shows the value it has at this point.
                    s = Aobj.cRemark1;                   
                    // The general update goes through the stock control for system 9800STOCK and
                    // through objControl otherwise. It runs before NUL stripping, the length limit
                    // and the machine check, so it sees the fields as received.
                    if (ClsGlobal.defaultSystemNo.Equals("9800STOCK"))
                    {
                        Cls9800StockScanDataControl.update(Aobj);
                    }
                    else
                    {
                        this.objControl.update(Aobj);
                    }
                    // Each string field is cleared of NUL characters, with null fields skipped,
                    // before the length limit, the machine check and all customer-specific
                    // updates.
                    if (Aobj.cBarcode != null)
                    {
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\0", "");
                    }
                    if (Aobj.cBatch != null)
                    {
                        Aobj.cBatch = Aobj.cBatch.Replace("\0", "");
                    }
                    if (Aobj.cSelfID != null)
                    {
                        Aobj.cSelfID = Aobj.cSelfID.Replace("\0", "");
                    }
                    if (Aobj.cProductDate != null)
                    {
                        Aobj.cProductDate = Aobj.cProductDate.Replace("\0", "");
                    }
                    if (Aobj.cExpireDate != null)
                    {
                        Aobj.cExpireDate = Aobj.cExpireDate.Replace("\0", "");
                    }
                    if (Aobj.cMachineNo != null)
                    {
                        Aobj.cMachineNo = Aobj.cMachineNo.Replace("\0", "");
                    }
                    if (Aobj.cBill != null)
                    {
                        Aobj.cBill = Aobj.cBill.Replace("\0", "");
                    }
                    if (Aobj.cOperator != null)
                    {
                        Aobj.cOperator = Aobj.cOperator.Replace("\0", "");
                    }
                    if (Aobj.cStock != null)
                    {
                        Aobj.cStock = Aobj.cStock.Replace("\0", "");
                    }
                    if (Aobj.cComrade != null)
                    {
                        Aobj.cComrade = Aobj.cComrade.Replace("\0", "");
                    }
                    // A barcode longer than 255 characters keeps its full text in cRemark3 and is
                    // cut to its first 255 characters; a 300-character barcode, for example, loses
                    // its last 45.
                    if (Aobj.cBarcode.Length > 0xff)
                    {
                        Aobj.cRemark3 = Aobj.cBarcode;
                        Aobj.cBarcode = Aobj.cBarcode.Substring(0, 0xff);
                    }
                    // cMachineNo must be non-null here. A non-empty value is encoded with
                    // Encoding.Default and decoded back from at most its first 40 bytes.
                    if (Aobj.cMachineNo.Length > 0)
                    {
                        byte[] bytes = Encoding.Default.GetBytes(Aobj.cMachineNo);
                        if ((bytes[0] >= 0x20) || (bytes[0] <= 0x7f))
                        {
                            Aobj.cMachineNo = Encoding.Default.GetString(bytes, 0, Math.Min(40, bytes.Length));
                        }
                        else
                        {
                            Aobj.cMachineNo = string.Empty;
                        }
                    }
                    // For LYB001 the machine number must start with the ten characters
                    // "CSBG980015". Otherwise a row with the failure text in the status column is
                    // shown, selected and scrolled into view, and the method returns false before
                    // the customer updates and any save. The general update above has already run
                    // for that record.
                    if (ClsGlobal.defaultCustomer.Equals("LYB001")&&( Aobj.cMachineNo ==null|| Aobj.cMachineNo.Length<10||(!Aobj.cMachineNo.Substring(0,10).Equals("CSBG980015"))))
                    {
                        ListViewItem rejectedItem = null;
                        rejectedItem = new ListViewItem(new string[] {(this.listView2.Items.Count).ToString(),
                    Aobj.nType, 
                    Aobj.cSelfID, 
                   
                    Aobj.cBarcode, 
                    Aobj.cBatch, 
                    Aobj.nAmount.ToString(),                   
                    Aobj.nPrice.ToString(), 
                    Aobj.nChannel.ToString(), 
                    "机器码验证失败,不能保存!",
                    Aobj.cBill});
                        this.listView2.Items.Add(rejectedItem);
                        this.listView2.Items[this.listView2.Items.Count - 1].EnsureVisible();
                        this.listView2.Items[this.listView2.Items.Count - 1].Selected = true;
                        return false;

                    }
                    // The customer checks below are independent, exact and case-sensitive. Because
                    // the names differ, at most one of them runs for a given customer, and the
                    // system-number branch can still add its own update afterwards.
                    if (ClsGlobal.defaultCustomer.Equals("EVMETOR")|| ClsGlobal.defaultCustomer.Equals("ACTSISS"))
                    {
                        ClsEVMETORScanDataControl.update(Aobj);
                    }
                    if (ClsGlobal.defaultCustomer.Equals("KMSOFT"))
                    {
                        ClsKMScanDataControl.update(Aobj);
                    }
                    if (ClsGlobal.defaultCustomer.Equals("HXSOFT"))
                    {
                        ClsHXDataControl.update(Aobj);
                    }

                    if (ClsGlobal.defaultCustomer.Equals("HXSOFT2"))
                    {
                        ClsHXDataControl2.update(Aobj);
                    }

                    if (ClsGlobal.defaultCustomer.Equals("HXSOFT3"))
                    {
                        ClsHXDataControl3.update(Aobj);
                    }
                    if (ClsGlobal.defaultCustomer.Equals("LANDANIX"))
                    {
                        ClsLANDANIXDataControl.update(Aobj);
                    }
                    if (ClsGlobal.defaultCustomer.Equals("XLSOFT2"))
                    {
                        ClsXLSoftScanDataControl.update(Aobj);
                    }
                    if (ClsGlobal.defaultCustomer.Equals("EVLETIA"))
                    {
                        ClsEVLETIADataControl.update(Aobj);
                    }
                    if (ClsGlobal.defaultCustomer.Equals("HYSOFTDB"))
                    {
                        // HYSOFTDB uses the PRIRIZA control here, the same control that handles
                        // its database insert below.
                        ClsPRIRIZAScanDataControl.update(Aobj);
                    }
                    if (ClsGlobal.defaultCustomer.Equals("QUASAREN"))
                    {
                        ClsQUASARENScanDataControl.update(Aobj);
                    }
                    if (ClsGlobal.defaultCustomer.Equals("PRIRAZO"))
                    {
                        ClsPRIRAZOScanDataControl.update(Aobj);
                    }
                    // Only these system numbers reach the branch, and exactly one control runs in
                    // it. Customers without their own control get the generic 9800 update, and
                    // AK9800 and SELVIVIO then also get their own update on top of it.
                    if ((((ClsGlobal.defaultSystemNo.Equals("9800") || ClsGlobal.defaultSystemNo.Equals("9900")) || 
                        ClsGlobal.defaultSystemNo.Equals("9000")) || ClsGlobal.defaultSystemNo.Equals("8000")))
                    {
                        if (ClsGlobal.defaultCustomer.Equals("HAOSHUNC"))
                        {
                            ClsCYTATROScanDataControl.update(Aobj);
                        }
                        else if (((ClsGlobal.defaultCustomer.Equals("GZAB") || ClsGlobal.defaultCustomer.Equals("GZABQTY4")) || ClsGlobal.defaultCustomer.Equals("GZABFZ")) || ClsGlobal.defaultCustomer.Equals("GZABYY"))
                        {
                            ClsABScanDataControl.update(Aobj);
                        }
                        else if (ClsGlobal.defaultCustomer.Equals("S7433TOOL"))
                        {
                            ClsS7433ToolScanDataControl.update(Aobj);
                        }
                        else if (ClsGlobal.defaultCustomer.Equals("LANGGUO"))
                        {
                            ClsLANGGUOScanDataControl.update(Aobj);
                        }
                        else if (ClsGlobal.defaultCustomer.Equals("XFGN"))
                        {
                            ClsXFGNScanDataControl.update(Aobj);
                        }
                        else
                        {
                            Cls9800ScanDataControl.update(Aobj);

                            if (ClsGlobal.defaultCustomer.Equals("AK9800"))
                            {
                                ClsAK9800ScanDataControl.update(Aobj);
                            }
                            if (ClsGlobal.defaultCustomer.Equals("SELVIVIO"))
                            {
                                ClsSELVIVIOScanDataControl.update(Aobj);
                            }
                        }
                    }
                    // Scaling happens after every update control and before the inserts and the
                    // display. The controls see the raw amount, and the saved and shown rows see
                    // the scaled one: 250 becomes 2.5 for the QTY4 customers and 25 for JINGXING.
                    if (ClsGlobal.defaultCustomer.Equals("GZSYQTY4") || ClsGlobal.defaultCustomer.Equals("GZABQTY4"))
                    {
                            Aobj.nAmount /= 100;
                    }
                        if (ClsGlobal.defaultCustomer.Equals("JINGXING"))//数量/10
                    {
                        Aobj.nAmount /= 10;
                    }
                    // statusText collects the message of each save step in order, and f records
                    // whether the database step succeeded.
                    string statusText = string.Empty;
                    bool f = false;
                    if (DBAccess.EAI.ClsGlobal.isInsertDB)//保存数据库
                    {
                        int insertResult = -1;
                        // HYSOFTDB inserts only origin type 4. Any other type gets result 3, which
                        // matches no case below, so no text is added and f stays false.
                        if (ClsGlobal.defaultCustomer.Equals("HYSOFTDB"))
                        {
                            if (Aobj.nOrginType == 4)
                            {
                                insertResult = ClsPRIRIZAScanDataControl.insertDB(Aobj);
                            }
                            else
                            {
                            insertResult = 3;
                            }
                        }
                        else if (ClsGlobal.defaultCustomer.Equals("HAOSHUNC"))
                        {
                            insertResult = ClsCYTATROScanDataControl.insertDB(Aobj);
                        }
                        else if (ClsGlobal.defaultCustomer.Equals("AK9800"))
                        {
                            insertResult = ClsAK9800ScanDataControl.insertDB(Aobj);
                        }
                        else//通用单点入库
                        {
                            insertResult = this.objControl.insertDB(Aobj);
                        }
                        // Only 0 and 2 are handled; any other result, such as the initial -1 or
                        // the 3 above, adds no text and leaves f false.
                        switch (insertResult)
                        {
                            case 0:
                                statusText = statusText+CommResource.rsSaveDBSuccess;
                                f = true;
                                break;

                            case 2:
                                statusText = statusText+CommResource.rsSaveDBFail;
                                f = false;
                                break;
                        }
                    }
                    // bUseFlag reflects only the database result and is set before the local
                    // backup call. If database saving is off, f is still false, so the record is
                    // flagged "N" and counted in errorinsertcount. EVMETOR and ACTSISS records are
                    // never flagged or counted here.
                    if (!ClsGlobal.defaultCustomer.Equals("EVMETOR") && !ClsGlobal.defaultCustomer.Equals("ACTSISS"))
                    {
                        if (f)//入库成功
                        {
                            Aobj.bUseFlag = "Y";
                        }
                        else//入库失败
                        {
                            Aobj.bUseFlag = "N";
                            this.errorinsertcount++;
                        }
                    }
                    // LANGGUO saves through its own control, which adds its status to statusText. The
                    // local backup below is skipped for LANGGUO even when isLocalBackup is set.
                    if (ClsGlobal.defaultCustomer.Equals("LANGGUO"))
                    {
                        ClsLANGGUOScanDataControl.insertDB(Aobj, ref statusText);
                    }
                   else 
                   if (ClsGlobal.isLocalBackup)      //保存本地数据文件
                        {
                            // For EVMETOR and ACTSISS, a record with no barcode, no self ID and zero
                            // amount is not written to the local backup. For every other customer
                            // the record is always written.
                            if (((!ClsGlobal.defaultCustomer.Equals("EVMETOR") && !ClsGlobal.defaultCustomer.Equals("ACTSISS")) || (((Aobj.cBarcode.Length != 0) || (Aobj.cSelfID.Length != 0)) || (Aobj.nAmount != 0.0))))
                            {
                                // Result 0 means saved locally, 1 a repeat and 2 a failed save.
                                // Each appends its resource text and sets f to match.
                                switch (this.objControl.insertScanInfo(Aobj))
                                {
                                    case 0:
                                        statusText = statusText+ Resources.rsSaveLocal;
                                        f = true;
                                        break;

                                    case 1:
                                        statusText = statusText + Resources.rsSaveRepeat;
                                        f = false;
                                        break;

                                    case 2:
                                        statusText = statusText + Resources.rsSaveLocalFail;
                                        f = false;
                                        break;
                                }
                            }
                        }
                
                    if (ClsGlobal.defaultCustomer.Equals("EVMETOR")|| ClsGlobal.defaultCustomer.Equals("ACTSISS"))
                    {
                        // nEndFlag 0 marks the end of a bill for EVMETOR and ACTSISS, and the note is
                        // added to the status text.
                        if (Aobj.nEndFlag == 0)
                        {
                            ClsEVMETORScanDataControl.updateScanInfoEnd(Aobj);
                            statusText = statusText+"单据结束 ";
                        }
                    }
                    //输出光标按键
                    if (ClsGlobal.isOutputCursorKey)
                    {
                        string keyboardText = string.Empty;
                        int repeatCount = 1;
                        string trailingSeparator = string.Empty;
                        string betweenSeparator = string.Empty;
                        // CR is removed from the barcode so that only the configured separators
                        // end each entry.
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\r", "");
                        betweenSeparator = string.Empty;
                        // The separator settings "CR", ",", ";" and "Tab" map to their characters.
                        // Any other setting gives an empty separator, so its repeat count adds
                        // nothing.
                        if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals("CR"))
                        {
                            betweenSeparator = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(","))
                        {
                            betweenSeparator = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(";"))
                        {
                            betweenSeparator = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals("Tab"))
                        {
                            betweenSeparator = '\t'.ToString();
                        }
                        trailingSeparator = string.Empty;
                        if (ClsGlobal.defaultBarcodeSeparate.Equals("CR"))
                        {
                            trailingSeparator = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(","))
                        {
                            trailingSeparator = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(";"))
                        {
                            trailingSeparator = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals("Tab"))
                        {
                            trailingSeparator = '\t'.ToString();
                        }
                        // The two separator counts are shown as a test row, for example "1:1", in
                        // normal mode as well. The call runs directly because this code is already
                        // on the UI thread.
                        this.ShowTestInfo(ClsGlobal.defaultBarcodeBetweenSeparateNum.ToString() + ":" + ClsGlobal.defaultBarcodeSeparateNum.ToString());
                        // Type 0 types the text once: the barcode, the between-separator repeated,
                        // the amount, then the trailing separator repeated. Example: barcode
                        // "123", one Tab, amount 2 and one CR give "123\t2\r".
                        if (ClsGlobal.defaultOutputCursorKeyType == 0)
                        {
                            keyboardText = Aobj.cBarcode;
                            for (int k = 0; k < ClsGlobal.defaultBarcodeBetweenSeparateNum; k++)
                            {
                                keyboardText = keyboardText + betweenSeparator;
                            }
                            keyboardText = keyboardText + Aobj.nAmount.ToString();
                            for (int k = 0; k < ClsGlobal.defaultBarcodeSeparateNum; k++)
                            {
                                keyboardText = keyboardText + trailingSeparator;
                            }
                            // The optional delay uses Thread.Sleep on the UI thread, so the window
                            // does not respond while it waits.
                            if (ClsGlobal.defaultCursorBlankTime > 0)
                            {
                                Thread.Sleep(ClsGlobal.defaultCursorBlankTime);
                            }
                            clsKeyBoard.SetCharTokeyboard(keyboardText);
                        }
                        else
                        {
                            // Other types send the barcode plus trailing separators once per unit,
                            // with the amount rounded up. An amount of 2.5 gives three entries and
                            // an amount of 0 or less gives none, and the delay is repeated before
                            // each entry.
                            keyboardText = Aobj.cBarcode;
                            for (int k = 0; k < ClsGlobal.defaultBarcodeSeparateNum; k++)
                            {
                                keyboardText = keyboardText + trailingSeparator;
                            }
                            repeatCount = (int)Math.Ceiling(Aobj.nAmount);
                            for (int k = 0; k < repeatCount; k++)
                            {
                                if (ClsGlobal.defaultCursorBlankTime > 0)
                                {
                                    Thread.Sleep(ClsGlobal.defaultCursorBlankTime);
                                }
                                clsKeyBoard.SetCharTokeyboard(keyboardText);
                            }
                        }
                    }
                    // When no step added any text, the no-process resource text is shown instead
                    // of an empty status.
                    if (statusText.Length == 0)
                    {
                        statusText = Resources.rsNoProcess;
                    }
                    // In develop mode the remark read earlier and a comma sit between the status
                    // and the receive time; otherwise the time follows the status text directly.
                    if (ClsGlobal.isDevelop)
                    {
                        statusText = statusText + s + "," + Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff");
                    }
                    else
                    {
                        statusText = statusText + Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff");
                    }
                    // As in the Show helpers, the row number is the count before adding, so
                    // numbering starts at 0.
                    int index = this.listView2.Items.Count;
                    ListViewItem item = null;
                    // XFGN rows use a different layout. The bill and batch go into the batch and
                    // amount columns, the price is blank and the receive time replaces statusText,
                    // so save results are not shown.
                    if (ClsGlobal.defaultCustomer.Equals("XFGN"))
                    {
                        item = new ListViewItem(new string[] {index.ToString(),
                    Aobj.nType, 
                    Aobj.cSelfID, 
                    Aobj.cBarcode, 
                    Aobj.cBill, 
                    Aobj.cBatch,                   
                    string.Empty, 
                    Aobj.nChannel.ToString(), 
                    Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff"),
                    string.Empty});
                    }
                    else
                    if (ClsGlobal.defaultCustomer.Equals("ZMSOFT"))
                    {
                        // For ZMSOFT, origin types 0 and 1 display an amount of 1. This is set
                        // after all updates and saves, so the calls above received the earlier
                        // amount.
                        if(Aobj.nOrginType==0 ||Aobj.nOrginType==1)
                        Aobj.nAmount = 1;
                        item = new ListViewItem(new string[] {index.ToString(),
                    Aobj.nType, 
                    Aobj.cSelfID, 
                    Aobj.cBarcode, 
                    Aobj.cBatch, 
                    Aobj.nAmount.ToString(),                   
                    string.Empty, 
                    Aobj.nChannel.ToString(), 
                    Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff"),
                string.Empty});
                    }
                    else
                    {
                        // All other customers get the full layout with price, statusText and bill.
                        item = new ListViewItem(new string[] {index.ToString(),
                    Aobj.nType, 
                    Aobj.cSelfID, 
                    Aobj.cBarcode, 
                    Aobj.cBatch, 
                    Aobj.nAmount.ToString(),                   
                    Aobj.nPrice.ToString(), 
                    Aobj.nChannel.ToString(), 
                    statusText, 
                    Aobj.cBill});
                        
                    }
                    this.listView2.Items.Add(item);
                    // The new row is scrolled into view and selected, in the same way as the
                    // machine-check rejection row.
                    this.listView2.Items[this.listView2.Items.Count - 1].EnsureVisible();
                    this.listView2.Items[this.listView2.Items.Count - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including parse failures and null fields,
                // shows the save-failure message, runs the close-button handler with null
                // arguments and returns false.
                ClsFormInfo.ShowSaveFail(this, ex);
                this.tsbtnClose_Click(null, null);
                return false;
            }
            return true;
        }

        private bool Showlable1(string msg)
        {
            try
            {
                // The check uses listView2 rather than the label itself; when it is true, the call
                // is re-run on the UI thread with the same message.
                if (this.listView2.InvokeRequired)
                {
                    Showlable1Callback d = new Showlable1Callback(this.Showlable1);
                    base.Invoke(d, new object[] { msg });
                }
                else
                {
                    toolStripStatusLabel1.Text = msg;
                }
            }
            catch (Exception exception)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, exception);
                return false;
            }
            return true;
        }

        //更新当前时间
        private void timer1_Tick(object sender, EventArgs e)
        {
            // DateTime.Now is already local time, so ToLocalTime leaves it unchanged, and the text
            // uses the current culture's default date and time format.
            toolStripStatusLabel4.Text = System.DateTime.Now.ToLocalTime().ToString();
        }       
    }
}
