/*
 * The main window of a data-collection tool, as far as this code shows it. Its fields hold child
 * forms, a scan-data and a query control object, a WIFI TCP control, a serial port, and the
 * designer-built menus, toolbar and list view. The constructor builds the controls through
 * InitializeComponent. Two properties read the running assembly's trademark and title attributes.
 * setShowMenu then shapes the UI from global settings in ClsGlobal: customer code, system number,
 * database and local-query flags, communication type and language type. It toggles menu and
 * toolbar visibility and relabels or hides list view columns. Its blocks run in sequence, so a
 * later block overrides an earlier one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Control.STK;
using System.Data.OleDb;
using System.Threading;
using Boundary.BRATANIA;
using DBAccess.EAI;
using System.Net.Sockets;
using System.IO;
using System.Resources;
using Boundary.Other;
namespace Boundary.STK
{
    public partial class frmMain1 : System.Windows.Forms.Form
    {
        private const int ReadLength = 1024;
        private int m_nStartFlag;
        private int m_nEndFlag;
        private bool threadrunflag;
        private AboutUS pAboutWMS;
        private ClsFormProcess2 pClsFormProcess;
        private FrmParameter pFrmParameter;
        private FrmParameterSample pFrmParameterS;
        private frmQuery pfrmQuery;
        private frmGoodsQuery2 pfrmGoodsQuery2;
        private frmXSLDiffQuery pfrmDiffQuery;
        /// <summary>
        /// Created by a field initializer, so it exists before the constructor body and
        /// InitializeComponent run.
        /// </summary>
        ClsScanDataControl objControl = new ClsScanDataControl();
        private int receivetype;
        private const int USBDATALength = 52;
        /// <summary>
        /// Fixed capacity of 100 entries, allocated together with the form. Nothing here grows the
        /// array, so any index of 100 or more would be out of range.
        /// </summary>
        sLastSerial[] psLastSerial = new sLastSerial[100];
        ClsDataQueryControl objDataQueryControl = new ClsDataQueryControl();
        
        /// <summary>
        /// Starts at zero for every new form instance.
        /// </summary>
        private int errorinsertcount = 0;
        private ClsWIFITCPControl iocp;
        private bool hasConnected;
        private System.Threading.Thread ThreadDownload;
        private frmPELROREXDiffQuery pfrmdeDiffQuery;

        /// <summary>
        /// The designer fields below are assigned by InitializeComponent and are null until it has
        /// run; setShowMenu reads and writes many of them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip tsDownload;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem tsmiShow;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiRun;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripButton tsbtnClose;
        private System.Windows.Forms.ToolStripButton tsbtnExit;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbtnClear;
        private System.Windows.Forms.ToolStripMenuItem disableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiPause;
        private System.Windows.Forms.ToolStripMenuItem enableToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripButton tsbtnExport;
        private System.Windows.Forms.ToolStripButton tsbtnSystemSetup;
        private System.Windows.Forms.ToolStripButton tsBtnQuery;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private Sunisoft.IrisSkin.SkinEngine skinEngine1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ToolStripButton tsBtnSetup;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocal;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadProgram;
        public System.Windows.Forms.ToolStripSplitButton tsbtnDownload;
        private System.Windows.Forms.OpenFileDialog ofdCommodity;
        private System.Windows.Forms.OpenFileDialog ofdProgram;
        private System.Windows.Forms.SaveFileDialog sfdGoods;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.CheckBox ckbIsNotQuery;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// setShowMenu addresses this list's columns by position up to index 9, so the list needs
        /// at least ten columns; ten ColumnHeader fields are declared for it, and fewer columns
        /// would make those index lookups throw.
        /// </summary>
        private DoubleBufferListView listView2;
        private System.Windows.Forms.ColumnHeader chSeqno;
        private System.Windows.Forms.ColumnHeader chDataType;
        private System.Windows.Forms.ColumnHeader chBarcode;
        private System.Windows.Forms.ColumnHeader cSLot;
        private System.Windows.Forms.ColumnHeader chQty;
        private System.Windows.Forms.ColumnHeader chPrice;
        private System.Windows.Forms.ColumnHeader chPosId;
        private System.Windows.Forms.ColumnHeader Flag;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileFormat;
        private System.Windows.Forms.ToolStripMenuItem tsmiLanguage;
        private System.Windows.Forms.ToolStripMenuItem tsmiZHS;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnglish;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpUSBData;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadDB;
        private System.Windows.Forms.ToolStripMenuItem tsmiGoodsQuery;
        private System.Windows.Forms.ColumnHeader cBill;
        private System.Windows.Forms.ToolStripButton tsbtnReceiveUSB;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadBill;
        private System.Windows.Forms.ColumnHeader chbm;
        private System.Windows.Forms.ToolStripMenuItem tsmitestDownload;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileBills;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadGoods;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadCollaborator;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadPDS;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadOrders;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadPrices;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadOrg;
        private System.Windows.Forms.ToolStripMenuItem tsmiAccept;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileSize;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileColor;
        private System.Windows.Forms.ToolStripMenuItem tsmichooseview;
        private System.Windows.Forms.ToolStripMenuItem tsmigoods;
        private System.Windows.Forms.ToolStripMenuItem tsmicheck;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpdateLIB;
        private System.Windows.Forms.ToolStripMenuItem tsmiDiffQuery;
        private System.Windows.Forms.Timer timerReset;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocalBill;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSToolDiffQuery;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocalUsers;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiZHT;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripButton tsbtnOpen;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripMenuItem tsmiSpain;
        private System.Windows.Forms.OpenFileDialog ofdStock;

        #region ---构造函数---

        /// <summary>
        /// setShowMenu uses tsBtnSetup, listView2 and the other controls, so it can only run after
        /// this constructor has finished InitializeComponent.
        /// </summary>
        public frmMain1()
        {
            //

            // Windows Form Designer 支持所必需的

            //

            InitializeComponent();
        }
        #endregion


        /// <summary>
        /// Looks up AssemblyTrademarkAttribute on the executing assembly without searching
        /// inherited attributes, and returns the trademark of the first match.
        /// </summary>
        public string AssemblyTrademark
        {

            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTrademarkAttribute), false);

                // An assembly with no trademark attribute yields an empty string rather than null.
                if (attributes.Length == 0) { return ""; }

                else { return ((System.Reflection.AssemblyTrademarkAttribute)attributes[0]).Trademark; }
            }
        }
        /// <summary>
        /// Prefers the AssemblyTitleAttribute text, and falls back to the assembly file name when
        /// the attribute is absent or its title is empty.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {

                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);

                if (attributes.Length > 0)
                {

                    System.Reflection.AssemblyTitleAttribute titleAttribute = (System.Reflection.AssemblyTitleAttribute)attributes[0];

                    // An empty title is skipped so that the name shown is never blank; execution
                    // then falls through to the file-name fallback.
                    if (titleAttribute.Title != "")
                    {

                        return titleAttribute.Title;

                    }

                }

                // Uses the CodeBase path without folder or extension, so a code base ending in
                // Tool.exe returns Tool.
                return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);

            }
        }


        /// <summary>
        /// Starts from a baseline: common buttons shown, optional menus hidden, database menus set
        /// by two flags. It then applies customer and system-number blocks in sequence, so the last
        /// assignment to a control wins. The blocks are independent ifs, not else-ifs; matching
        /// customer checks and the system-number checks can all apply in turn. Column changes alter
        /// only header text and width, never the number of columns.
        /// </summary>
        private void setShowMenu()
        {
            this.tsBtnSetup.Visible = true;
            this.tsmiFileFormat.Visible = true;
            this.tsmiLanguage.Visible = true;
            this.tsbtnDownload.Visible = true;
            this.tsBtnSetup.Visible = true;
            this.tsBtnQuery.Visible = true;
            tsbtnReceiveUSB.Visible = true;
            this.tsmiGoodsQuery.Visible = true;
            // These items start hidden. Only ZMSOFT turns tsmiDownFile back on, and only EVMETOR
            // or ACTSISS turn tsmiDownloadBill on. No later line turns tsmiUpUSBData or
            // tsmitestDownload on, so both stay hidden.
            this.tsmiDownFile.Visible = false;
            this.tsmiUpUSBData.Visible = false;
            this.tsmiDownloadBill.Visible = false;

            this.tsmitestDownload.Visible = false;
            //默认系统配置
            this.tsmiDownloadDB.Visible = DBAccess.EAI.ClsGlobal.isInsertSoftwareDB && !DBAccess.EAI.ClsGlobal.isLocalQuery;
            this.tsmiImportFile.Visible = !DBAccess.EAI.ClsGlobal.isInsertSoftwareDB || DBAccess.EAI.ClsGlobal.isLocalQuery;
            this.tsmiDownloadLocal.Visible = !DBAccess.EAI.ClsGlobal.isInsertSoftwareDB || DBAccess.EAI.ClsGlobal.isLocalQuery;

            // Off by default. The HXSOFT blocks show the six download items, and system numbers
            // 9800, 9900, 9000, 8000 and 9800STOCK show tsmiUpdateLIB.
            this.tsmiDownloadGoods.Visible = false;
            this.tsmiDownloadPrices.Visible = false;
            this.tsmiDownloadCollaborator.Visible = false;
            this.tsmiDownloadPDS.Visible = false;
            this.tsmiDownloadOrders.Visible = false;
            this.tsmiDownloadOrg.Visible = false;
            this.tsmiUpdateLIB.Visible = false;

            // Off by default. FZBL and GZABFZ turn both on, and system number 767 later recomputes
            // tsmiImportFileBills from its own flags.
            this.tsmiDownloadLocalBill.Visible = false;
            this.tsmiImportFileBills.Visible = false;

            // The additive import and difference query start hidden; the customer blocks that
            // follow are what reveal them.
            tsmiImportFileAdd.Visible = false;
            tsmiDiffQuery.Visible = false;


            // GZAB and GZABQTY4 always get the additive import, whatever the database flags say.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("GZAB") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("GZABQTY4"))
            {
                tsmiImportFileAdd.Visible = true;
            }
            // For the default customer, the additive import follows the same flag rule as
            // tsmiImportFile above, and the difference query is shown.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals(DBAccess.EAI.ClsGlobal.defaultCustomerDefault))
            {
				tsmiImportFileAdd.Visible =!DBAccess.EAI.ClsGlobal.isInsertSoftwareDB|| DBAccess.EAI.ClsGlobal.isLocalQuery;
                tsmiDiffQuery.Visible = true;
            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("X7LOT"))
            {
                tsmiImportFileAdd.Visible = true;
                tsmiDiffQuery.Visible = true;
            }
            // HXSOFT, HXSOFT2 and HXSOFT3 apply identical settings. They show the six per-entity
            // download items and hide local download, file format, import, database download,
            // language, setup, query and goods query. The column 4 heading is replaced with a
            // fixed label.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("HXSOFT"))
            {


                this.tsmiDownloadGoods.Visible = true;
                this.tsmiDownloadPrices.Visible = true;
                this.tsmiDownloadCollaborator.Visible = true;
                this.tsmiDownloadPDS.Visible = true;
                this.tsmiDownloadOrders.Visible = true;
                this.tsmiDownloadOrg.Visible = true;

                // This overrides the flag-based value set near the top, so local download is
                // hidden for this edition even when local query is on.
                this.tsmiDownloadLocal.Visible = false;

                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiLanguage.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsBtnSetup.Visible = false;
                this.tsBtnQuery.Visible = false;
                this.tsmiGoodsQuery.Visible = false;
                listView2.Columns[4].Text = "往来单位";

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("HXSOFT2")
                )
            {


                this.tsmiDownloadGoods.Visible = true;
                this.tsmiDownloadPrices.Visible = true;
                this.tsmiDownloadCollaborator.Visible = true;
                this.tsmiDownloadPDS.Visible = true;
                this.tsmiDownloadOrders.Visible = true;
                this.tsmiDownloadOrg.Visible = true;

                this.tsmiDownloadLocal.Visible = false;

                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiLanguage.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsBtnSetup.Visible = false;
                this.tsBtnQuery.Visible = false;
                this.tsmiGoodsQuery.Visible = false;
                listView2.Columns[4].Text = "往来单位";

            }

            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("HXSOFT3"))
            {


                this.tsmiDownloadGoods.Visible = true;
                this.tsmiDownloadPrices.Visible = true;
                this.tsmiDownloadCollaborator.Visible = true;
                this.tsmiDownloadPDS.Visible = true;
                this.tsmiDownloadOrders.Visible = true;
                this.tsmiDownloadOrg.Visible = true;

                this.tsmiDownloadLocal.Visible = false;

                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiLanguage.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsBtnSetup.Visible = false;
                this.tsBtnQuery.Visible = false;
                this.tsmiGoodsQuery.Visible = false;
                listView2.Columns[4].Text = "往来单位";

            }
            // XTDDT only hides setup, database download and language. Import and local download
            // keep the values set from the flags near the top.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("XTDDT"))
            {


                this.tsBtnSetup.Visible = false;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiLanguage.Visible = false;

            }
            // XLSOFT and BJHY (next block) get the same reduced menu: no setup, file format,
            // import, database download or language.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("XLSOFT"))
            {
                this.tsBtnSetup.Visible = false;
                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiLanguage.Visible = false;

            }

            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("BJHY"))
            {
                this.tsBtnSetup.Visible = false;
                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiLanguage.Visible = false;

            }

            // ZMSOFT replaces local import and download with tsmiDownFile, the only place that
            // item becomes visible.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZMSOFT"))
            {
                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiLanguage.Visible = false;
                this.tsBtnSetup.Visible = false;
                this.tsmiDownFile.Visible = true;
                this.tsmiImportFile.Visible = false;
                this.tsmiDownloadLocal.Visible = false;

            }

            // EVMETOR and ACTSISS (next block) set the same items: they swap the import and query
            // tools for tsmiDownloadBill.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVMETOR"))
            {
                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiLanguage.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsBtnSetup.Visible = false;
                this.tsmiDownloadBill.Visible = true;
                this.tsBtnQuery.Visible = false;
                this.tsmiGoodsQuery.Visible = false;
            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ACTSISS"))
            {
                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiLanguage.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsBtnSetup.Visible = false;
                this.tsmiDownloadBill.Visible = true;
                this.tsBtnQuery.Visible = false;
                this.tsmiGoodsQuery.Visible = false;

            }
            // KMSOFT keeps the flag-driven import and download items and hides only language and
            // setup; HFSSS below hides only language.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("KMSOFT"))
            {

                this.tsmiLanguage.Visible = false;
                this.tsBtnSetup.Visible = false;

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("HFSSS"))
            {

                this.tsmiLanguage.Visible = false;
            }
            // Besides hiding items, this block removes tsmiDownloadProgram and adds it again,
            // which moves it to the last position of the download drop-down.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CYSOFT"))
            {

                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsBtnQuery.Visible = false;
                this.tsmiLanguage.Visible = false;
                this.tsBtnSetup.Visible = false;
                this.tsbtnDownload.DropDownItems.Remove(this.tsmiDownloadProgram);
                this.tsbtnDownload.DropDownItems.Add(this.tsmiDownloadProgram);
            }
            // EVLETIA and DRARATEC get the same settings as CYSOFT, including moving the program
            // download to the end of the list.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC"))
            {
                this.tsmiFileFormat.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsBtnQuery.Visible = false;
                this.tsmiLanguage.Visible = false;
                this.tsBtnSetup.Visible = false;
                this.tsbtnDownload.DropDownItems.Remove(this.tsmiDownloadProgram);
                this.tsbtnDownload.DropDownItems.Add(this.tsmiDownloadProgram);
            }

            // LANDANIX hides both setup buttons, but the WIFI check near the end can show
            // tsbtnSystemSetup again.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("LANDANIX"))
            {
                tsbtnSystemSetup.Visible = false;
                this.tsBtnSetup.Visible = false;
            }

           

            // Import is hidden and then shown again in the same block. The net result is that
            // import and local download are always visible for HYSOFTDB and database download is
            // hidden, whatever the flags set near the top.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("HYSOFTDB"))
            {

                this.tsmiImportFile.Visible = false;
                this.tsmiLanguage.Visible = false;
                this.tsBtnSetup.Visible = false;

                listView2.Columns[2].Text = "(部门)编码";
                listView2.Columns[4].Text = "配送金额/部门";
                listView2.Columns[4].Width = 100;
                this.tsmiDownloadDB.Visible = false;

                this.tsmiImportFile.Visible = true;
                this.tsmiDownloadLocal.Visible = true;
            }
            // Runs after the earlier customer blocks. For these system numbers, language is shown
            // again even if one of those blocks hid it. Customer blocks further down, such as
            // XLTOY, HAOSHUNC, FZBL or AK9800, can hide it once more.
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9800") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9900")
                 || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9000") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("8000"))
            {
                this.tsmiLanguage.Visible = true;
                this.tsBtnSetup.Visible = false;
                tsmiUpdateLIB.Visible = true;
            }
            // 9800STOCK hides language and both setup buttons but gets the library update item.
            // Its system setup button returns under the WIFI check below.
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9800STOCK"))
            {
                this.tsmiLanguage.Visible = false;
                this.tsBtnSetup.Visible = false;
                this.tsbtnSystemSetup.Visible = false;
                tsmiUpdateLIB.Visible = true;
            }
            // For these system numbers the open and close buttons appear only when the
            // communication type equals the WIFI constant. For other system numbers this method
            // leaves them untouched, except for FZBL and GZABFZ, which hide both.
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("757")
                || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9800")
                || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9900")
                || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9000")
                || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("8000")
                || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9800STOCK"))
            {
                this.tsbtnOpen.Visible = DBAccess.EAI.ClsGlobal.COMMUType.Equals(DBAccess.EAI.ClsGlobal.COMMUTypeWIFI);
                this.tsbtnClose.Visible = DBAccess.EAI.ClsGlobal.COMMUType.Equals(DBAccess.EAI.ClsGlobal.COMMUTypeWIFI);
            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("XLTOY"))
            {
                this.tsBtnSetup.Visible = false;
                this.tsmiFileFormat.Visible = false;
                this.tsmiLanguage.Visible = false;
            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CCDTHY"))
            {
                this.tsBtnSetup.Visible = false;
                this.tsmiImportFile.Visible = false;
                this.tsmiLanguage.Visible = false;
            }
            // This is an if/else, so every customer other than RAIN gets the view-choice menu
            // hidden. RAIN shows it and calls the goods view click handler directly, passing null
            // for both sender and event arguments.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("RAIN"))
            {
                tsmichooseview.Visible = true;
                tsmigoods_Click(null, null);
            }
            else
            {
                tsmichooseview.Visible = false;
            }
            // HAOSHUNC forces import and local download on and database download off, whatever the
            // flags set near the top.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("HAOSHUNC"))
            {
                this.tsBtnSetup.Visible = false;
                this.tsbtnSystemSetup.Visible = true;
                this.tsmiDownloadDB.Visible = false;
                this.tsmiImportFile.Visible = true;
                tsmiDownloadLocal.Visible = true;
                tsmiLanguage.Visible = false;
            }
            // FZBL and GZABFZ hide the open and close buttons even when the WIFI rule above showed
            // them, and turn on the bill-based local download and import.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("FZBL") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("GZABFZ"))
            {
                tsbtnOpen.Visible=false;
                tsbtnClose.Visible = false;
                tsmiDownloadLocalBill.Visible = true;
                tsmiImportFileBills.Visible = true;
                tsmiLanguage.Visible = false;
            }

            // AK9800 forces both setup buttons on. The languagetype check at the end can still
            // hide tsBtnSetup.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("AK9800"))
            {
                this.tsbtnSystemSetup.Visible = true;
                 tsmiLanguage.Visible = false;
                 tsBtnSetup.Visible = true;
            }

            // Hidden for everyone at this point; only the LANGGUO block below shows it.
            this.tsmiDownloadLocalUsers.Visible = false;
            // System number 767 recomputes two items and overrides any customer block above. Bill
            // import needs isInsertSoftwareDB false and isAccordingtoBills true. Additive import
            // needs isInsertSoftwareDB false and isLocalQuery true. With false, true, false the
            // bill import shows and the additive import is hidden.
            if(DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("767"))
            {
            this.tsmiImportFileBills.Visible = !DBAccess.EAI.ClsGlobal.isInsertSoftwareDB  &&  DBAccess.EAI.ClsGlobal.isAccordingtoBills;
            // Uses AND, unlike the default-customer rule earlier that uses OR. With
            // isInsertSoftwareDB true and isLocalQuery true, that rule showed the item, but this
            // one hides it.
            this.tsmiImportFileAdd.Visible =!DBAccess.EAI.ClsGlobal.isInsertSoftwareDB  && DBAccess.EAI.ClsGlobal.isLocalQuery;
            }
            // YYHY and GZABYY relabel column 2 and widen it to 100 pixels; the other columns keep
            // their current settings.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("YYHY") ||
                DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("GZABYY"))
            {
                listView2.Columns[2].Text = "药品编号";
                listView2.Columns[2].Width = 100;
            }
            // A width of zero hides a column while keeping it in the collection, so the
            // index-based lookups in later blocks still point at the same columns.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("S7433"))
            {
                listView2.Columns[1].Width = 0;
                listView2.Columns[2].Width = 0;
                listView2.Columns[4].Width = 0;
            }
            // Reset before the S7433TOOL check, so only that customer ever sees this item.
            tsmiSToolDiffQuery.Visible = false;
            // S7433TOOL relabels column 2, hides columns 4 to 6 by width and shows its own
            // difference query.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("S7433TOOL"))
            {
                listView2.Columns[2].Text = "仓库";
                listView2.Columns[4].Width = 0;
                listView2.Columns[5].Width = 0;
                listView2.Columns[6].Width = 0;
                this.tsmiSToolDiffQuery.Visible = true;
                tsmiFileFormat.Visible = false;
                tsmiLanguage.Visible = false;
            }

            // LANGGUO relabels columns 2 to 5 for its own data and hides columns 6 and 7. It is
            // the only customer that shows the local users download, and it shows
            // tsbtnSystemSetup.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("LANGGUO"))
            {
                listView2.Columns[2].Text = "箱编号";
                listView2.Columns[3].Text = "料号";
                listView2.Columns[4].Text = "源单单号";
                listView2.Columns[5].Text = "装箱数量";
                listView2.Columns[5].Width = 60;
                listView2.Columns[6].Width = 0;
                listView2.Columns[7].Width =0;
                tsmiLanguage.Visible = false;
                tsBtnQuery.Visible = false;
                tsmiGoodsQuery.Visible = false;
                tsmiDownloadLocal.Visible = false;
                tsmiImportFile.Visible = false;
                tsmiDownloadLocalUsers.Visible = true;
                tsbtnSystemSetup.Visible = true;
            }
            // BAIDU relabels column 4 and hides file format, setup and language. Import and local
            // download keep their flag-driven values.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("BAIDU"))
            {
                listView2.Columns[4].Text = "资产部门";
                tsmiFileFormat.Visible = false;
                tsBtnSetup.Visible =false;
                tsmiLanguage.Visible = false;
            }
            // AB8800EX also renames the import and local download menu items, not only the
            // columns. Their visibility still comes from the flags set near the top.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("AB8800EX"))
            {
                listView2.Columns[2].Text = "会员名称";
                listView2.Columns[2].Width = 130;
                listView2.Columns[3].Text = "会员编号";
                listView2.Columns[4].Width = 0;
                listView2.Columns[6].Width = 0;
                listView2.Columns[5].Width = 70;
                listView2.Columns[5].Text = "包裹重量";
                tsmiImportFile.Text = "导入会员资料";
                tsmiDownloadLocal.Text = "下载会员资料";
                tsmiLanguage.Visible = false;
            }
            // PELROREX and LYPD below show the difference query; the languagetype check at the end
            // can hide it again.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("PELROREX"))
            {
                tsmiDiffQuery.Visible = true;
                tsmiLanguage.Visible = false;
            }
            // PRIRAZO hides column 4 by width, along with language and setup.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("PRIRAZO"))
            {
                listView2.Columns[4].Width = 0;
                tsmiLanguage.Visible = false;
                tsBtnSetup.Visible = false;
            }
             if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("LYPD"))
            {
                tsmiDiffQuery.Visible =true;
                tsmiLanguage.Visible = false;
            }
             if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("TYLJ"))
             {
                 tsmiFileFormat.Visible = false;
                 tsmiLanguage.Visible = false;
                 tsBtnSetup.Visible = false;
             }
               // KERONG hides every column except 0, 3 and 8, widening column 3 to 200 pixels and
               // column 8 to 400. Its index 9 is one of the highest positions used, which is why
               // listView2 needs at least ten columns. Almost every menu and setup item is hidden
               // too, and the WIFI check below can still restore system setup.
               if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("KERONG"))
            {
                
                listView2.Columns[1 ].Width =0;
                listView2.Columns[2].Width =0;
                listView2.Columns[3].Text ="开锁条码" ;
                 listView2.Columns[4].Width =0;
                listView2.Columns[5].Width =0 ;
                listView2.Columns[6].Width =0;
                listView2.Columns[7].Width =0;
                listView2.Columns[9].Width = 0;
                listView2.Columns[3].Width = 200;
                listView2.Columns[8].Width = 400;
                tsmiFileFormat.Visible = false;
                tsmiLanguage.Visible = false;
                tsBtnQuery.Visible = false;
                tsmiGoodsQuery.Visible = false;
                tsBtnSetup.Visible = false;
                tsmiDownloadLocal.Visible = false;
                tsmiImportFile.Visible = false;
                tsmiDownloadLocalUsers.Visible = false;
                tsmiImportFile.Visible = false;
                tsbtnSystemSetup.Visible = false;

            }
                // LIANYI hides only the language menu.
                if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("LIANYI"))
                {   
                    tsmiLanguage.Visible = false;
                }
                  // XFGN hides columns 1, 6, 7 and 9, and relabels and widens columns 2, 4 and 5
                  // to 150 pixels each.
                  if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("XFGN"))
                {
                    tsmiLanguage.Visible = false;
                    listView2.Columns[1].Width = 0;
                    listView2.Columns[2].Text = "学号/工号";
                    listView2.Columns[2].Width = 150;
                    listView2.Columns[4].Text = "姓名";
                    listView2.Columns[4].Width = 150;
                    listView2.Columns[5].Text = "班级/部门";
                    listView2.Columns[5].Width = 150;
                    listView2.Columns[6].Width = 0;
                    listView2.Columns[7].Width = 0;
                    listView2.Columns[9].Width = 0;
                }
                  // LYB005 only forces the system setup button on.
                  if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("LYB005"))
                {
                   this.tsbtnSystemSetup.Visible = true;
                }
                  // SELVIVIO hides file format, import, local download and goods query, leaving
                  // the query button and setup as set above.
                  if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("SELVIVIO"))
                  {
                      this.tsmiFileFormat.Visible = false;
                      this.tsmiImportFile.Visible = false;
                      this.tsmiDownloadLocal.Visible = false;
                      this.tsmiGoodsQuery.Visible = false;
                  }
                  // Comes after LANDANIX, 9800STOCK and KERONG hid the system setup button, so with a
                  // WIFI connection that button is shown again for those editions too.
                  if (DBAccess.EAI.ClsGlobal.COMMUType.Equals(DBAccess.EAI.ClsGlobal.COMMUTypeWIFI))
                  {
                      this.tsbtnSystemSetup.Visible = true;
                  }
                  // Runs last, so it wins over every customer block. For languagetype 1 or 3 and
                  // above, setup, view choice and difference query stay hidden even for editions
                  // that turned them on above (X7LOT, PELROREX, LYPD, RAIN, AK9800). Only 0, 2 and
                  // negative values leave them as the blocks above set them.
                  if (DBAccess.EAI.ClsGlobal.languagetype > 2 || DBAccess.EAI.ClsGlobal.languagetype == 1)
                  {
                      this.tsBtnSetup.Visible = false;
                      this.tsmichooseview.Visible = false;
                      this.tsmiDiffQuery.Visible = false;
                  }
        }

    }
}
