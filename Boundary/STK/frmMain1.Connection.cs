/*
 * Sets up and tears down the main form's link to the collection terminals, either through a WiFi
 * TCP listener or through a serial port. Loading fills globals from resources, resets the 100
 * per-position serial records, picks the UI language, and rewrites file-format titles and display
 * flags for the configured customer and system number. Opening must come after loading, because
 * the WiFi path begins a transaction on ClsGlobal.objTempDataConnect, which is created during
 * load. The serial path sends an open code and treats the port as live only if m_nStartFlag
 * becomes nonzero. Closing commits or sends a close code, clears threadrunflag, and runs any
 * customer export; serialPort_DataReceived waits for the input buffer to settle, discards
 * oversized bursts, and hands the rest to receivedata.
 */
using System;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;//为使用线程(实现循环扫描)
using System.Net;


using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using DBAccess.EAI;
using Boundary.BRATANIA;

using Control;
using Control.STK;
using BRATENO.Properties;

namespace Boundary.STK
{
    public partial class frmMain1 : Form
    {
        private void frmMain_Load(object sender, EventArgs e)
        {
            #region init
            // These globals are read again later: defaultCustomer drives the customer blocks
            // below, setStateMode and tsbtnClose_Click, so it must be set before any of them runs.
            ClsGlobal.defaultSystemNo = ImgResources.rsSystemNo;
            ClsGlobal.defaultCustomer = ImgResources.rsSystemCustomer;
            ClsGlobal.appicon = ImgResources.form_Icon;
            this.notifyIcon1.Icon = ClsGlobal.appicon;

            // The helper is created only once; if Load runs again, the existing instance and its
            // form binding are kept.
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            // The skin file is assigned only after both parameter refreshes, so it reads
            // ClsGlobal.defaultSkinName as it stands after them.
            ClsParameterControl.Freshvalues();
            ClsParameterControl.FreshGlobalValues();
            skinEngine1.SkinFile = ClsGlobal.defaultSkinName;

            // Entry n gets cPosID n, so position 37 sits at index 37; the (byte) cast is safe
            // because n stays below 100. Serial and record numbers start at -1, lengths and counts
            // at 0, and packageType at 0xff.
            for (int nLoop = 0; nLoop < 100; nLoop++)
            {
                psLastSerial[nLoop].cPosID = (byte)nLoop;
                psLastSerial[nLoop].nLaseSerial = -1;
                psLastSerial[nLoop].nLaseQuerySerial = -1;
                psLastSerial[nLoop].returnlen = 0;
                psLastSerial[nLoop].querylen = 0;
                psLastSerial[nLoop].packageType = (byte)0xff;
                psLastSerial[nLoop].recordcount = 0;
                psLastSerial[nLoop].recordno = -1;
            }
            listView2.Items.Clear();
            string UILanguage = "";
            // When the configured language equals the default marker, the thread culture name is
            // used instead. For example, a culture of "zh-CN" gives "zh-cn"; otherwise the
            // configured value is lowercased the same way.
            if (ClsGlobal.defaultShowLanguage.Equals(ClsGlobal.defaultShowLanguageDefault))
            {
                UILanguage = System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower();
            }
            else
            {
                UILanguage = ClsGlobal.defaultShowLanguage.ToLower();
            }

            changeLanguage(UILanguage, false);

            // The reset timer stays off until a serial open succeeds, which then arms it for
            // hourly ticks.
            this.timerReset.Enabled = false;

            setShowMenu();
            // Starting in the closed state leaves only Open and the other idle actions enabled,
            // with Close disabled.
            setStateMode(false);

           
            // Must exist before the TALVALIA SQL below and before tsbtnOpen starts its WiFi
            // transaction on this connection.
            ClsGlobal.objTempDataConnect = new ClsOleDataHepler();

            // These three display-flag calls per layout run for every customer, so the name
            // columns stay hidden in both EXPORT and EXPORT_2 unless a later block turns them back
            // on.
            ClsFileFormatControl pdbControl2 = new ClsFileFormatControl();
            pdbControl2.updateFileFormatdisplayFlag("EXPORT", "ComradeName", "N");
            pdbControl2.updateFileFormatdisplayFlag("EXPORT", "OperatorName", "N");
            pdbControl2.updateFileFormatdisplayFlag("EXPORT", "StockName", "N");

            pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "ComradeName", "N");
            pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "OperatorName", "N");
            pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "StockName", "N");

            // The customer and system-number blocks are separate ifs, not else-ifs, so several can
            // apply. When they touch the same field the later one wins. For example, EXPORT Batch
            // is set by SELVIVIO and then replaced by 9800STOCK.
            if (ClsGlobal.defaultCustomer.Equals("FENDARA"))
            {
                pdbControl2.updateFileFormatTitle("GOODS", "cspec", "厂地");
                pdbControl2.updateFileFormatTitle("GOODS", "cunits", "库位");
                pdbControl2.updateFileFormatTitle("EXPORT", "spec", "厂地");
                pdbControl2.updateFileFormatTitle("EXPORT", "units", "库位");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "spec", "库位");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "units", "库位");
            }
            if (ClsGlobal.defaultCustomer.Equals("SELVIVIO"))
            {
                pdbControl2.updateFileFormatTitle("EXPORT", "Batch", "秤名");
                pdbControl2.updateFileFormatTitle("EXPORT", "SelfID", "品名");
                pdbControl2.updateFileFormatTitle("EXPORT", "Barcode", "时间");
                pdbControl2.updateFileFormatTitle("EXPORT", "Price", "单重");
                pdbControl2.updateFileFormatTitle("EXPORT", "ProductDate", "日期");
                pdbControl2.updateFileFormatTitle("EXPORT", "ExpireDate", "总重");
                pdbControl2.updateFileFormatTitle("EXPORT", "Amount", "个数");
                pdbControl2.updateFileFormatTitle("EXPORT", "Comrade", "公司名");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "QBarcode", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "stock", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "goodsname", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "spec", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "units", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "stockAmount", "N");
            }
            if (ClsGlobal.defaultSystemNo.Equals("9800STOCK"))
            {
                pdbControl2.updateFileFormatTitle("EXPORT", "Remark2", "最新库存");
                pdbControl2.updateFileFormatTitle("EXPORT", "Batch", "品名");
                pdbControl2.updateFileFormatTitle("EXPORT", "ProductDate", "规格");
                pdbControl2.updateFileFormatTitle("EXPORT", "ExpireDate", "单位");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "goodsname", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "spec", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "units", "N");

                pdbControl2.updateFileFormatTitle("EXPORT_2", "Remark2", "最新库存");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "Batch", "品名");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "ProductDate", "规格");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "ExpireDate", "单位");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "goodsname", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "spec", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "units", "N");
            }
            if (ClsGlobal.defaultCustomer.Equals("TALVALIA"))
            {
                // BILLS and GOODS are reset to their default settings first, so the SQL below
                // starts from the defaults for those layouts.
                pdbControl2.useFileFormatDefaultSetting("BILLS");
                pdbControl2.useFileFormatDefaultSetting("GOODS");

                // In this Access-style SQL, SWITCH returns the value paired with the first true
                // condition, and the trailing True pair is the fallback. In this first statement
                // the cCustField fallback is the empty string, so every unmatched row is blanked.
                // For example, a 'barcode' row gets 'Stk_BarCode', while a 'Stock' row gets ''.
                string SQL = "UPDATE FileFormat SET cDisplayName = switch(cfieldName='TABLENAME','dm_PDJExportData',cfieldname='CONDITION','1=1',True,cDisplayName), cCustField = SWITCH(cfieldName='SubType','FListType',cfieldName='barcode','Stk_BarCode',cfieldName='SelfID','Stk_NoEx',cfieldName='goodsname','Stk_Name',cfieldName='Amount','QTY',cfieldName='Price','Price',cfieldName='Receive','ReceiveTime',cfieldName='Optime','ScanTime',True,'')\r\nWHERE ctype='EXPORT' or ctype='EXPORTDB';";
                ClsGlobal.objTempDataConnect.DataExecute(SQL);
                // Each Replace works on the previous result, so the table name has to go through
                // FileFormat, then _en, then _zhCHT, then _es in that order. Replacing
                // "FileFormat" a second time would turn "FileFormat_en" into "FileFormat_en_en".
                SQL = SQL.Replace("FileFormat", "FileFormat_en");
                ClsGlobal.objTempDataConnect.DataExecute(SQL);
                SQL = SQL.Replace("FileFormat_en", "FileFormat_zhCHT");
                ClsGlobal.objTempDataConnect.DataExecute(SQL);
                SQL = SQL.Replace("FileFormat_zhCHT", "FileFormat_es");
                ClsGlobal.objTempDataConnect.DataExecute(SQL);

                // This second statement must run after the first. Its fallback keeps cCustField,
                // so the 'barcode' row keeps 'Stk_BarCode', while the 'Stock' row blanked above
                // now gets 'SH_No'.
                SQL = "UPDATE FileFormat SET cDisplayName = switch(cfieldName='TABLENAME','dm_PDJExportData',cfieldname='CONDITION','1=1',True,cDisplayName), cCustField = SWITCH(cfieldName='Operator','FUser',cfieldName='Comrade','SC_No',cfieldName='ComradeName','SC_Name',cfieldName='Stock','SH_No',cfieldName='StockName','FName',cfieldName='Bill','FDefno',True,cCustField )\r\nWHERE ctype='EXPORT' or ctype='EXPORTDB';";
                ClsGlobal.objTempDataConnect.DataExecute(SQL);
                SQL = SQL.Replace("FileFormat", "FileFormat_en");
                ClsGlobal.objTempDataConnect.DataExecute(SQL);
                SQL = SQL.Replace("FileFormat_en", "FileFormat_zhCHT");
                ClsGlobal.objTempDataConnect.DataExecute(SQL);
                SQL = SQL.Replace("FileFormat_zhCHT", "FileFormat_es");
                ClsGlobal.objTempDataConnect.DataExecute(SQL);
            }

            // One block serves two customer codes, and it sets the same titles in GOODS, BILLS and
            // both export layouts.
            if (ClsGlobal.defaultCustomer.Equals("QUADALOR") || ClsGlobal.defaultCustomer.Equals("CYVONIX"))
            {
                pdbControl2.updateFileFormatTitle("GOODS", "cgoodsID", "药品编号");
                pdbControl2.updateFileFormatTitle("GOODS", "cspec", "生产厂家");
                pdbControl2.updateFileFormatTitle("BILLS", "cgoodsID", "药品编号");
                pdbControl2.updateFileFormatTitle("BILLS", "cspec", "生产厂家");
                pdbControl2.updateFileFormatTitle("EXPORT", "SelfID", "药品编号");
                pdbControl2.updateFileFormatTitle("EXPORT", "spec", "生产厂家");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "SelfID", "药品编号");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "spec", "生产厂家");
            }

            // Two customer codes share this block; it retitles the same seven columns in GOODS,
            // BILLS, EXPORT and EXPORT_2, and also retitles famount in BILLS only.
            if (ClsGlobal.defaultCustomer.Equals("EVDELIN") || ClsGlobal.defaultCustomer.Equals("DALDAREL"))
            {
                pdbControl2.updateFileFormatTitle("GOODS", "cgoodsID", "组合条码");
                pdbControl2.updateFileFormatTitle("GOODS", "cbarcode", "商品条码");
                pdbControl2.updateFileFormatTitle("GOODS", "cspec", "款号");
                pdbControl2.updateFileFormatTitle("GOODS", "cBatch", "颜色");
                pdbControl2.updateFileFormatTitle("GOODS", "cunits", "尺码");
                pdbControl2.updateFileFormatTitle("GOODS", "cProductDate", "系列");
                pdbControl2.updateFileFormatTitle("GOODS", "cExpireDate", "成分");

                pdbControl2.updateFileFormatTitle("BILLS", "cgoodsID", "组合条码");
                pdbControl2.updateFileFormatTitle("BILLS", "cbarcode", "商品条码");
                pdbControl2.updateFileFormatTitle("BILLS", "cspec", "款号");
                pdbControl2.updateFileFormatTitle("BILLS", "cBatch", "颜色");
                pdbControl2.updateFileFormatTitle("BILLS", "cunits", "尺码");
                pdbControl2.updateFileFormatTitle("BILLS", "cProductDate", "系列");
                pdbControl2.updateFileFormatTitle("BILLS", "cExpireDate", "成分");
                pdbControl2.updateFileFormatTitle("BILLS", "famount", "订量");

                pdbControl2.updateFileFormatTitle("EXPORT", "SelfID", "组合条码");
                pdbControl2.updateFileFormatTitle("EXPORT", "Qbarcode", "商品条码");
                pdbControl2.updateFileFormatTitle("EXPORT", "spec", "款号");
                pdbControl2.updateFileFormatTitle("EXPORT", "Batch", "颜色");
                pdbControl2.updateFileFormatTitle("EXPORT", "units", "尺码");
                pdbControl2.updateFileFormatTitle("EXPORT", "ProductDate", "系列");
                pdbControl2.updateFileFormatTitle("EXPORT", "ExpireDate", "成分");

                pdbControl2.updateFileFormatTitle("EXPORT_2", "SelfID", "组合条码");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "Qbarcode", "商品条码");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "spec", "款号");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "Batch", "颜色");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "units", "尺码");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "ProductDate", "系列");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "ExpireDate", "成分");
            }

            if (ClsGlobal.defaultCustomer.Equals("BAIDU"))
            {
                pdbControl2.updateFileFormatTitle("GOODS", "cgoodsID", "资产编号");
                pdbControl2.updateFileFormatTitle("GOODS", "cbarcode", "SN");
                pdbControl2.updateFileFormatTitle("GOODS", "cgoodsname", "资产类型");
                pdbControl2.updateFileFormatTitle("GOODS", "cspec", "使用部门");
                pdbControl2.updateFileFormatTitle("GOODS", "cunits", "使用人");
                pdbControl2.updateFileFormatTitle("GOODS", "cBatch", "资产部门");
                pdbControl2.updateFileFormatTitle("GOODS", "cProductDate", "资产归属");

                pdbControl2.updateFileFormatTitle("EXPORT", "SelfID", "资产编号");
                pdbControl2.updateFileFormatTitle("EXPORT", "barcode", "SN");
                pdbControl2.updateFileFormatTitle("EXPORT", "goodsname", "资产类型");
                pdbControl2.updateFileFormatTitle("EXPORT", "spec", "使用部门");
                pdbControl2.updateFileFormatTitle("EXPORT", "units", "使用人");
                pdbControl2.updateFileFormatTitle("EXPORT", "Batch", "资产部门");
                pdbControl2.updateFileFormatTitle("EXPORT", "ProductDate", "资产归属");

                pdbControl2.updateFileFormatTitle("EXPORT_2", "SelfID", "资产编号");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "barcode", "SN");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "goodsname", "资产类型");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "spec", "使用部门");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "units", "使用人");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "Batch", "资产部门");
                pdbControl2.updateFileFormatTitle("EXPORT_2", "ProductDate", "资产归属");
            }

            // This block only touches GOODS: two columns are retitled and the other six
            // descriptive columns are hidden.
            if (ClsGlobal.defaultCustomer.Equals("AB8800EX"))
            {
                pdbControl2.updateFileFormatTitle("GOODS", "cgoodsID", "会员名称");
                pdbControl2.updateFileFormatTitle("GOODS", "cbarcode", "会员编号");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "cgoodsname", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "cspec", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "cunits", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "cBatch", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "cProductDate", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "cExpireDate", "N");
            }

            if (ClsGlobal.defaultCustomer.Equals("GARRAVEL"))
            {
                // This block uses updateFileFormatNameTitle rather than updateFileFormatTitle for
                // its titles, while hiding columns with the same display-flag call as the other
                // blocks.
                pdbControl2.updateFileFormatNameTitle("GOODS", "cgoodsID", "学号/工号");
                pdbControl2.updateFileFormatNameTitle("GOODS", "cbarcode", "条码");
                pdbControl2.updateFileFormatNameTitle("GOODS", "cgoodsname", "姓名");
                pdbControl2.updateFileFormatNameTitle("GOODS", "cspec", "班级/部门");
                pdbControl2.updateFileFormatNameTitle("GOODS", "cProductDate", "入学/入职日期");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "cunits", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "famount", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "finprice", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "foutprice_1", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "foutprice_2", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "cBatch", "N");
                pdbControl2.updateFileFormatdisplayFlag("GOODS", "cExpireDate", "N");

                pdbControl2.updateFileFormatNameTitle("EXPORT", "SelfID", "学号/工号");
                pdbControl2.updateFileFormatNameTitle("EXPORT", "barcode", "条码");
                pdbControl2.updateFileFormatNameTitle("EXPORT", "Bill", "姓名");
                pdbControl2.updateFileFormatNameTitle("EXPORT", "Batch", "班级/部门");
                pdbControl2.updateFileFormatNameTitle("EXPORT", "Remark1", "备注");

                // The same fourteen columns are hidden in EXPORT here and in EXPORT_2 below, so
                // both export layouts keep only the retitled fields plus whatever stays visible by
                // default.
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "goodsname", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "spec", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "Qbarcode", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "units", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "Amount", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "Price", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "Comrade", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "Stock", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "ProductDate", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "ExpireDate", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "MachineNo", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "Remark2", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "Remark3", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT", "SumAmount", "N");

                pdbControl2.updateFileFormatNameTitle("EXPORT_2", "SelfID", "学号/工号");
                pdbControl2.updateFileFormatNameTitle("EXPORT_2", "barcode", "条码");
                pdbControl2.updateFileFormatNameTitle("EXPORT_2", "Bill", "姓名");
                pdbControl2.updateFileFormatNameTitle("EXPORT_2", "Batch", "班级/部门");
                pdbControl2.updateFileFormatNameTitle("EXPORT_2", "Remark1", "备注");

                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "goodsname", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "spec", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "Qbarcode", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "units", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "Amount", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "Price", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "Comrade", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "Stock", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "ProductDate", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "ExpireDate", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "MachineNo", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "Remark2", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "Remark3", "N");
                pdbControl2.updateFileFormatdisplayFlag("EXPORT_2", "SumAmount", "N");
            }
            #endregion
        }

        private void MinimizeForm()
        {
            // The window is hidden rather than closed, and the tray icon is made visible so the
            // user can bring it back; the balloon argument is its timeout in milliseconds.
            this.Hide();
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.ShowBalloonTip(30);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray Exit item reuses the toolbar handler, so both paths end in this.Close().
            this.tsbtnExit_Click(sender, e);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any About window that is still open is closed and dropped before a new one is shown.
            // ShowDialog then blocks this handler until the user closes it.
            if (pAboutWMS != null && !pAboutWMS.IsDisposed)
            {
                pAboutWMS.Close();
                pAboutWMS = null;
            }
            pAboutWMS = new AboutUS();
            pAboutWMS.ShowDialog();
        }

        private void openconnect()
        {
            // The software database is only opened when inserting into it is enabled and the
            // used-software setting does not start with "WEB".
            if (ClsGlobal.isInsertSoftwareDB && !ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB"))
            {
                // The connection object is created once and then reused; "ODBC" selects the ODBC
                // class and any other DBType selects the other class. OpenConnection runs on every
                // open, whether the object is new or not.
                if (ClsGlobal.objDataConnect == null)
                {
                    this.toolStripStatusLabel3.Text = Resources.rsConnectDB;
                    if (ClsGlobal.DBType.Equals("ODBC"))
                    {
                        ClsGlobal.objDataConnect = new ClsODBCDataConnect();
                    }
                    else
                    {
                        ClsGlobal.objDataConnect = new ClsDataConnect();
                    }
                    if (ClsGlobal.objDataConnect == null)
                    {
                        this.toolStripStatusLabel3.Text = "";
                        this.ShowInfo(Resources.rsConnectDBFail);
                        return;
                    }
                    else
                    {
                        this.toolStripStatusLabel3.Text = Resources.rsConnectDBSuccess;
                    }
                }
                ClsGlobal.objDataConnect.OpenConnection();
            }
        }

        private void tsbtnOpen_Click(object sender, EventArgs e)
        {

            openconnect();

            // receivetype is 1 while the form is collecting and goes back to 0 in
            // tsbtnClose_Click.
            this.receivetype = 1;

            #region wifi mode
            // The WiFi branch returns early, so it never touches the serial port, the reset timer
            // or the error counter reset at the end of this method.
            if (ClsGlobal.COMMUType.Equals(ClsGlobal.COMMUTypeWIFI))
            {
                System.Net.IPAddress localAddr;
                // An IP that does not parse stops the open before any listener or transaction
                // exists.
                if (!System.Net.IPAddress.TryParse(ClsGlobal.defaultSocketIP, out localAddr))
                {
                    this.ShowInfo("设置的IP:" + ClsGlobal.defaultSocketIP + "不对,请检查设置.");
                    return;
                }

                try
                {
                    // If starting the listener throws, the method returns before BeginTrans, so no
                    // transaction is left open for tsbtnClose_Click to commit.
                    iocp = new ClsWIFITCPControl(10, 4096);
                    iocp.setData("");
                    iocp.setMessagebox(listView2);
                    iocp.Start(localAddr, ClsGlobal.defaultSocketPort);
                }
                catch (Exception error)
                {
                    this.ShowInfo("打开端口出错:" + error.Message);
                    return;
                }

                this.ShowInfo("WIFI打开:" + ClsGlobal.defaultSocketIP);
                this.ShowInfo("监听Port:" + ClsGlobal.defaultSocketPort);

                // This transaction stays open for the whole WiFi session; tsbtnClose_Click commits
                // it. The static run flag on ClsWIFIParent is raised only after the listener has
                // started.
                ClsGlobal.objTempDataConnect.BeginTrans();
                Control.STK.ClsWIFIParent.threadrunflag = true;
                setStateMode(true);
                this.toolStripStatusLabel5.Text = ClsGlobal.defaultSocketIP + ":" + ClsGlobal.defaultSocketPort;
                return;
            }
            #endregion

            #region com mode
            try
            {
                // The port settings are applied before Open, because InitializeSerialPort only
                // changes PortName when it differs from the configured one.
                InitializeSerialPort();
                this.serialPort1.RtsEnable = false;

                if (!this.serialPort1.IsOpen)
                {
                    this.serialPort1.Open();
                }
                // The handler is added on every open, and tsbtnClose_Click removes one
                // subscription when it closes the port.
                this.serialPort1.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                // Mono adaptation: Mono never raises DataReceived, so while the port is open a
                // background thread calls the handler whenever bytes are waiting.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    // The polling thread ends on its own once the port closes. It passes null
                    // event args, which is fine because serialPort_DataReceived never reads its e
                    // argument. Any exception goes to CloseonError.
                    new Thread(() =>
                    {
                        try
                        {
                            while (serialPort1.IsOpen)
                            {
                                if (serialPort1.BytesToRead > 0) serialPort_DataReceived(serialPort1, null); else Thread.Sleep(10);
                            }
                        }
                        catch (Exception error) { CloseonError(error); }
                    }) { IsBackground = true }.Start();
                }

                // The flag is cleared before sending, so only a value that becomes nonzero during
                // the three sends below counts as an answer.
                m_nStartFlag = 0;
                serialPort1.RtsEnable = false;
                byte[] TxData = new byte[5];

                // Only the first three bytes of the five-byte buffer are sent. They go out three
                // times, 300 ms apart, with DoEvents in between so the form keeps processing
                // messages; that gives about 900 ms for a reply.
                ClsRealTimeControl.GetOpenCode(TxData);
                for (int sendloop = 0; sendloop < 3; sendloop++)
                {
                    serialPort1.Write(TxData, 0, 3);
                    if (ClsGlobal.isDevelop)
                    {
                        this.ShowTestInfo("发送数据:" + ClsBitDataControl.GetAsciiString(TxData, 3));
                    }
                    Thread.Sleep(300);
                    System.Windows.Forms.Application.DoEvents();
                }
                // With no reply, tsbtnClose_Click undoes the open: it sends the close code,
                // detaches the handler, closes the port and resets the state.
                if (m_nStartFlag == 0)
                {
                    this.toolStripStatusLabel3.Text = Resources.rsOpenPortNoRespond;

                    ClsFormInfo.ShowError(this, Resources.rsRespond);
                    tsbtnClose_Click(null, null);
                    return;
                }
                else
                {
                    this.toolStripStatusLabel3.Text = Resources.rsOpenPortSuccess;
                }
                setStateMode(true);
                // 3600000 ms is one hour between reset ticks.
                this.timerReset.Interval = 3600000;
                this.timerReset.Enabled = true;

                // threadrunflag is raised only after the terminal has answered. Until then,
                // serialPort_DataReceived passes on only frames of five bytes or fewer.
                this.threadrunflag = true;
            }
            catch (Exception error)
            {
                // Any failure while configuring, opening or writing lands here. The toolbar goes
                // back to the closed state, and the error counter below is still reset.
                setStateMode(false);
                ClsFormInfo.ShowError(this, Resources.rsOpenComError, error);
            }
            #endregion region
            this.errorinsertcount = 0;
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();
        }

        private void setStateMode(Boolean isOn)
        {
            // When called off the UI thread, the method re-runs itself there through the
            // synchronous Invoke; the int argument 1 exists only to fit Action<int> and is
            // ignored.
            if (this.tsDownload.InvokeRequired)
            {
                Action<int> actionDelegate = delegate(int i)
                {
                    setStateMode(isOn);
                }; this.Invoke(actionDelegate, 1);
                return;
            }
            // While on, Close is the only enabled toolbar action, and setup, query, export,
            // download, USB receive and exit all wait until the link is closed.
            this.tsbtnOpen.Enabled = !isOn;
            this.tsbtnDownload.Enabled = !isOn;
            this.tsbtnOpen.Enabled = !isOn;
            this.tsbtnClose.Enabled = isOn;
            this.tsbtnSystemSetup.Enabled = !isOn;
            this.tsBtnQuery.Enabled = !isOn;
            this.tsbtnExport.Enabled = !isOn;
            this.tsbtnExit.Enabled = !isOn;
            this.tsbtnReceiveUSB.Enabled = !isOn;
            this.tsmichooseview.Enabled = !isOn;
            if (ClsGlobal.defaultCustomer.Equals("RAIN"))
            {
                this.tsmichooseview.Enabled = !isOn;
            }

            this.tsmiShow.Visible = true;
            // The tray items mirror the toolbar just set. For example, with isOn true, Open is
            // disabled, so Run is hidden and Pause shows if the Close button is visible.
            tsmiRun.Visible = tsbtnOpen.Enabled && tsbtnOpen.Visible;
            tsmiPause.Visible = tsbtnClose.Enabled && tsbtnClose.Visible;
            tsmiAccept.Visible = tsbtnReceiveUSB.Enabled;
            tsmiExit.Visible = !isOn;

            // The progress bar and splitContainer2 are hidden on every state change, whether
            // opening or closing.
            this.toolStripProgressBar1.Visible = false;
            this.splitContainer2.Visible = false;

            if (!isOn)
            {
                this.toolStripStatusLabel3.Text = "ready";
            }
            else
            {
                this.toolStripStatusLabel3.Text = "start...";
            }
        }

        private void tsbtnClose_Click(object sender, EventArgs e)
        {
            #region wifi mode
            // The WiFi branch commits the transaction begun in tsbtnOpen_Click, lowers the run
            // flag before stopping the listener, and returns early. As a result, DeleteFlaseData
            // and the customer exports below run only in serial mode.
            if (ClsGlobal.COMMUType.Equals(ClsGlobal.COMMUTypeWIFI))
            {
                ClsGlobal.objTempDataConnect.CommitTrans();
                this.ShowInfo("正在关闭WIFI...");

                ClsWIFIParent.threadrunflag = false;
                if (iocp != null)
                {
                    iocp.Stop();
                }
                setStateMode(false);
                Thread.Sleep(300);
                this.ShowInfo("WIFI已关闭");
                this.toolStripStatusLabel5.Text = "";
                return;
            }
            #endregion

            #region comm mode
            try
            {
                // The close code uses three bytes of a seven-byte buffer and is sent up to three
                // times, 100 ms apart. Sending stops early once m_nEndFlag turns nonzero.
                if (serialPort1 != null && serialPort1.IsOpen)
                {
                    byte[] TxData = new byte[7];
                    ClsRealTimeControl.GetCloseCode(TxData);
                    m_nEndFlag = 0;
                    for (int sendloop = 0; sendloop < 3; sendloop++)
                    {
                        serialPort1.Write(TxData, 0, 3);
                        if (ClsGlobal.isDevelop)
                        {
                            this.ShowTestInfo("发送数据:" + ClsBitDataControl.GetAsciiString(TxData, 3));
                        }
                        Thread.Sleep(100);
                        System.Windows.Forms.Application.DoEvents();

                        if (m_nEndFlag > 0)
                        {
                            break;
                        }
                    }
                    // Removing a new delegate instance works because delegates compare equal by
                    // target and method. Detaching before Close means no further events reach the
                    // handler, and the Mono polling thread ends once IsOpen turns false.
                    this.serialPort1.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                    if (m_nEndFlag == 0)
                    {
                        this.toolStripStatusLabel3.Text = Resources.rsOpenPortNoRespond;
                    }
                    this.timerReset.Enabled = false;
                    serialPort1.Close();
                }
            }
            catch (Exception error)
            {
                ClsFormInfo.LogError(error);
            }
            #endregion

            // Lowering the flag also makes serialPort_DataReceived drop frames longer than five
            // bytes; the 300 ms pause happens only when the flag was set.
            if (threadrunflag)
            {
                threadrunflag = false;
                Thread.Sleep(300);
            }

            try
            {
                // A failure here is logged and does not stop the state reset or the exports.
                objControl.DeleteFlaseData();
            }
            catch (Exception error)
            {
                ClsFormInfo.LogError(error);
            }

            this.receivetype = 0;
            setStateMode(false);
            // The counter is shown but not reset here; tsbtnOpen_Click resets it on the next
            // serial open.
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();

            // The customer exports are separate ifs that run after the state reset. Only the first
            // one passes true to ExportFile.
            if (ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
            {
                Control.STK.ClsCYFileOPControl pClsCYFileOPControl = new ClsCYFileOPControl();
                pClsCYFileOPControl.ExportFile(true);
            }
            if (ClsGlobal.defaultCustomer.Equals("EVLETIA"))
            {
                Control.STK.ClsEVLETIAFileOPControl pClsCYFileOPControl = new ClsEVLETIAFileOPControl();
                pClsCYFileOPControl.ExportFile();
            }
            if (ClsGlobal.defaultCustomer.Equals("DRARATEC"))
            {
                Control.STK.ClsDRARATECFileOPControl pClsCYFileOPControl = new ClsDRARATECFileOPControl();
                pClsCYFileOPControl.ExportFile();
            }
            if (ClsGlobal.defaultCustomer.Equals("TELNERIX"))
            {
                Control.STK.ClsTELNERIXFileOPControl pClsCYFileOPControl = new ClsTELNERIXFileOPControl();
                pClsCYFileOPControl.ExportFile();
            }
            if (ClsGlobal.defaultCustomer.Equals("TALVALIA"))
            {
               
                string info = string.Empty;
                // FinishFlowid returns its message through the ref argument, which is then shown
                // to the user whether or not it is empty.
                ClsTalvaLiaScanDataControl.FinishFlowid(ref info);
                this.ShowInfo(info);
            }
        }

        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tsbtnClear_Click(object sender, EventArgs e)
        {
            this.listView2.Items.Clear();
        }

        /// <summary>
        /// Replacing the port through this setter changes the object that InitializeSerialPort, the
        /// open and close handlers and the receive handler all use.
        /// </summary>
        public SerialPort SerialPort
        {
            get { return serialPort1; }
            set { serialPort1 = value; }
        }

        private void InitializeSerialPort()
        {
            // The port is fixed at 8 data bits, no parity, one stop bit and no handshake, with DTR
            // and RTS off. Only the port name and baud rate come from settings.
            serialPort1.DataBits = 8;
            // Mono adaptation: Mono leaves the DiscardNull and ParityReplace setters unimplemented.
            if (Type.GetType("Mono.Runtime") == null) serialPort1.DiscardNull = false;
            serialPort1.DtrEnable = false;
            serialPort1.Handshake = Handshake.None;
            serialPort1.Parity = Parity.None;
            // Convert.ToByte("63") parses the decimal text to byte 63, the '?' character, as the
            // replacement for bytes with parity errors.
            if (Type.GetType("Mono.Runtime") == null) serialPort1.ParityReplace = System.Convert.ToByte("63");
            serialPort1.RtsEnable = false;
            serialPort1.StopBits = StopBits.One;
            // SerialPort throws if PortName is set while the port is open, so the name is only
            // assigned when it actually changes.
            if (serialPort1.PortName != ClsGlobal.defaultComPort)
            {
                serialPort1.PortName = ClsGlobal.defaultComPort;
            }
            serialPort1.BaudRate = ClsGlobal.defaultBaudRate;
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.listView2.Items.Clear();
        }

        /// <summary>
        /// Each of the three Clear All menu entries forwards to tsbtnClear_Click, so all of them
        /// empty the same message list.
        /// </summary>
        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tsbtnClear_Click(sender, e);
        }

        private void clearAllToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.tsbtnClear_Click(sender, e);
        }

        private void clearAllToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.tsbtnClear_Click(sender, e);
        }

        /// <summary>
        /// 资料接收
        /// </summary>
        public void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            #region 串口打开
            try
            {
                // The handler can still run after close, from a queued event or the polling
                // thread, so it returns as soon as the port is found closed.
                if (!serialPort1.IsOpen)
                {
                    return;
                }
            }
            catch (Exception error)
            {
                CloseonError(error);
            }
            #endregion

            //串行口有数据被接收
            //缓冲区中的字符数
            byte[] ReceivedData = new byte[ReadLength];
            //len长度是可以变化的
            int nLen = ReadLength;

            #region 读出串口缓存区数据
            // This loop waits until the byte count holds steady across a 10 ms pause, so a frame
            // that arrives in pieces is read as a whole. For example, counts of 4 then 9 loop once
            // more, and 9 then 9 break with nLen 9.
            while (true)
            {
                try
                {
                    nLen = serialPort1.BytesToRead;
                    Thread.Sleep(10);
                    if (nLen == serialPort1.BytesToRead)
                    {
                        break;
                    }
                }
                catch (Exception error)
                {
                    CloseonError(error);
                    return;
                }
            }
            #endregion

            #region 获取数据
            try
            {
                // A settled count of ReadLength or more is treated as bad data. The first
                // ReadLength bytes are read and the remaining bytes are drained in chunks of up to
                // ReadLength. In develop mode they are logged, and nothing reaches receivedata.
                if (nLen >= ReadLength)//有问题数据
                {
                    int recordlen = nLen;
                    nLen = serialPort1.Read(ReceivedData, 0, ReadLength);
                    recordlen -= nLen;

                    byte[] svr = new byte[ReadLength];
                    #region 异常清理
                    while (recordlen > 0)
                    {
                        if (recordlen > ReadLength)
                        {
                            serialPort1.Read(svr, 0, ReadLength);
                            recordlen -= ReadLength;
                        }
                        else
                        {
                            serialPort1.Read(svr, 0, recordlen);
                            recordlen = 0;
                        }
                    }
                    #endregion

                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("丢弃:" + nLen.ToString() + ";" + ClsBitDataControl.GetAsciiString(ReceivedData, nLen));
                    }

                    return;
                }
                else
                {
                    // Read returns how many bytes it actually copied, and that count replaces nLen
                    // for everything below.
                    nLen = serialPort1.Read(ReceivedData, 0, nLen);   //接收缓存的字节数
                }
            }
            catch (Exception error)
            {
                CloseonError(error);
                return;
            }
            #endregion

            #region ACK反馈
            // While threadrunflag is false, during the open handshake or after close, only frames
            // of five bytes or fewer are passed on.
            if (!threadrunflag)
            {
                if (nLen > 5)
                {
                    return;
                }
            }
            #endregion

            // The buffer is ReadLength bytes long, so receivedata must rely on nLen rather than
            // the array length.
            receivedata(ReceivedData, nLen);
        }
    }
}
