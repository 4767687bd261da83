/*
 * Handles the main form's menu actions that build download files and push them to a connected
 * device, import data files into local tables, pick the file format and the language, and resend
 * an open command on a timer. Each download path imports DBF data, writes a ".DLF" file under
 * ClsGlobal.ssFileSendDir, and stops unless the writer reports a positive count. It then calls
 * AttemptConnection, sends a command through clsDownLoadIntf, and on a zero reply passes the file
 * to downloadfile. These methods share form state (serialPort1, ofdCommodity, the query-form
 * fields) and the global settings in ClsGlobal.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Control.STK;
using System.Resources;
using System.Globalization;
using Control;
using Boundary.BRATANIA;
using DBAccess.EAI;
using BRATENO.Properties;

namespace Boundary.STK
{
    public partial class frmMain1 : Form
    {
        #region 底端菜单栏
        private void tsmiDownloadCollaborator_Click(object sender, EventArgs e)
        {
            // The three imports run before the file is built, so getCollaboratorFile reads vendor,
            // customer and organisation rows loaded from the DBF files.
            ClsHXDataControl controlHX = new ClsHXDataControl();
            controlHX.ImportDBFVender("VENDOR", "Vendor.dbf");
            controlHX.ImportDBFCustomer("CUSTOMER", "PfCustom.dbf");
            controlHX.ImportDBFOrg("STOCK", "SubShop.DBF");
            #region 准备生成文件
            string sfilename = ClsGlobal.ssFileSendDir+"\\COLL.DLF";

            // A failure to create the folder is only shown and logged. File generation is still
            // attempted afterwards.
            if (!System.IO.Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                catch (System.Exception ex)
                {
                    this.ShowInfo("创建目录失败");
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                }
            }
            int retvalue = 0;
            // The return value is read as a count: above zero means the file was written, zero
            // means there were no rows, and a negative value means it could not be created.
            retvalue = controlHX.getCollaboratorFile(true, sfilename);

            if (retvalue > 0)
            {
                ShowInfo(Resources.rsCreateFileSuccess);
            }
            else
            {
                if (retvalue == 0)
                {
                    ShowInfo(CommResource.rsNoData);
                }
                else
                {
                    ShowInfo(Resources.rsCreateFileError);
                }
                return;
            }
            #endregion

            // The pauses and DoEvents calls run on the UI thread. They let status messages paint
            // before the blocking connection and transfer steps.
            Thread.Sleep(1000);
            this.ShowInfo(Resources.rsDownloadStart);
            if (!AttemptConnection())
            {
                return;
            }

            this.ShowInfo("开始下载客户与供应商资料!");
            Application.DoEvents();
            Thread.Sleep(2000);

            // A reply of -2 means there is nothing to send. A reply of 0 starts the file transfer.
            // Any other value falls through to the error-response message.
            int iret = clsDownLoadIntf.LotDownloadCMD(sfilename);
            if (iret != -2)
            {
                if (iret == 0)
                {
                    Application.DoEvents();
                    Thread.Sleep(500);
                    downloadfile(sfilename);
                    return;
                }
            }
            else
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }

            this.ShowInfo(Resources.rsErrorRespond);

        }
        private void tsmiDownloadPDS_Click(object sender, EventArgs e)
        {
            ClsHXDataControl controlHX = new ClsHXDataControl();
            // The number passed to DownloadBillData selects the bill kind for getBillDataFile: 2
            // here, 6 for orders, 3 for prices.
            controlHX.ImportDBFCount("BILLS", "pddata.dbf");
            String sfile = ClsGlobal.ssFileSendDir + "\\pddata.DLF";
            DownloadBillData(sfile, "开始下载盘点单资料!", 2, controlHX);
        }

        private void tsmiDownloadOrders_Click(object sender, EventArgs e)
        {
            ClsHXDataControl controlHX = new ClsHXDataControl();
            controlHX.ImportDBFOrder("BILLS", "orderf.DBF");
            String sfile = ClsGlobal.ssFileSendDir + "\\Orderf.DLF";
            DownloadBillData(sfile, "开始下载采购单资料!", 6, controlHX);
        }
        private void tsmiDownloadPrices_Click(object sender, EventArgs e)
        {
            ClsHXDataControl controlHX = new ClsHXDataControl();
            controlHX.ImportPFPrices("BILLS", "PfCuInfo.dbf");
            String sfile = ClsGlobal.ssFileSendDir + "\\PfCuInfo.DLF";
            DownloadBillData(sfile, "开始下载批发价格表资料!", 3, controlHX);
        }

        /// <summary>
        /// Shared by the stock-count, order and price menus. It follows the same generate, connect,
        /// command and transfer sequence as the collaborator download, but uses getBillDataFile and
        /// BillDataDownloadCMD, and shows the caller's start message.
        /// </summary>
        private void DownloadBillData(string filename, string info, int type, ClsHXDataControl datacontrol)
        {
            #region 准备生成文件

            if (!System.IO.Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                catch (System.Exception ex)
                {
                    this.ShowInfo("创建目录失败");
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                }
            }
            int retvalue = 0;
            // The first argument is passed as true, the same as in the collaborator download.
            retvalue = datacontrol.getBillDataFile(true,type, filename);

            if (retvalue > 0)
            {
                ShowInfo(Resources.rsCreateFileSuccess);
            }
            else
            {
                if (retvalue == 0)
                {
                    ShowInfo(CommResource.rsNoData);
                }
                else
                {
                    ShowInfo(Resources.rsCreateFileError);
                }
                return;
            }
            #endregion

            Thread.Sleep(1000);
            this.ShowInfo(Resources.rsDownloadStart);
            if (!AttemptConnection())
            {
                return;
            }

            this.ShowInfo(info);
            Application.DoEvents();
            Thread.Sleep(2000);

            // The reply codes match LotDownloadCMD: -2 means no data, 0 sends the file, and
            // anything else is reported as an error response.
            int iret = clsDownLoadIntf.BillDataDownloadCMD(filename);
            if (iret != -2)
            {
                if (iret == 0)
                {
                    Application.DoEvents();
                    Thread.Sleep(500);
                    downloadfile(filename);
                    return;
                }
            }
            else
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }

            this.ShowInfo(Resources.rsErrorRespond);
        }

        private void tsmiDownloadOrg_Click(object sender, EventArgs e)
        {
            ClsHXDataControl controlHX = new ClsHXDataControl();
            int itype = 1;
            // SelectOrg takes itype by reference and may change it. Its returned string being
            // empty is treated as no valid selection.
            String retstring = controlHX.SelectOrg("SubShop.DBF",ref itype);

            if (retstring.Length < 1)
            {
                this.ShowInfo("选择组织号有误!");
                return;
            }
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();
            Thread.Sleep(500);

            // The payload is the type digit followed by the organisation string, in the default
            // encoding. For example, itype 1 and "A01" give "1A01", which is 4 bytes.
            byte[] flagord = System.Text.Encoding.Default.GetBytes(itype.ToString()+retstring);
            // The payload length is announced first. The bytes are transmitted only if the device
            // answers 0.
            int ret = clsDownLoadIntf.DownloadDATAMACHINE(flagord.Length);
            if (ret != 0)
            {
                this.ShowInfo(Resources.rsErrorRespond);
                return;
            }
            Application.DoEvents();
            Thread.Sleep(500);
            clsDownLoadIntf.TransmitToDevice(flagord, flagord.Length);
            this.ShowInfo("设置组织成功!");
            // The chosen organisation is stored locally only after the bytes have been sent.
            controlHX.setOrg(retstring);
        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
        }

        #endregion
        #region 文件格式
        private void tsmiImportFileSize_Click(object sender, EventArgs e)
        {
            string filePath = string.Empty;
            if (DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            filePath = ofdCommodity.FileName;
            ClsDataControl dataControl = new ClsDataControl();
            ((ClsDataOPControl)dataControl).DeleteData("Cize");
            this.ShowInfo(Resources.rsImportStart);
            string msg = dataControl.importdata("Cize", filePath);
            this.ShowInfo(msg);
        }

        private void tsmiImportFileColor_Click(object sender, EventArgs e)
        {
            string filePath = string.Empty;
            if (DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            filePath = ofdCommodity.FileName;
            ClsDataControl dataControl = new ClsDataControl();
            ((ClsDataOPControl)dataControl).DeleteData("Color");
            this.ShowInfo(Resources.rsImportStart);
            string msg = dataControl.importdata("Color", filePath);
            this.ShowInfo(msg);
        }

        private void tsmigoods_Click(object sender, EventArgs e)
        {
            // The menu caption mirrors the chosen item, and the two items are kept mutually
            // checked.
            this.tsmichooseview.Text = this.tsmigoods.Text;

            tsmigoods.Checked = true;
            tsmicheck.Checked = false;
            // change the format choose 
            ClsFileFormatControl fileControl = new ClsFileFormatControl();
            // The format switch works by pointing the GOODS format's TABLENAME entry at a
            // different table name. tsmicheck sets the other one.
            fileControl.updateFileFormatNameTitle("GOODS", "TABLENAME", "PDAphpdb");
        }

        private void tsmicheck_Click(object sender, EventArgs e)
        {
            this.tsmichooseview.Text = this.tsmicheck.Text;
            tsmigoods.Checked = false;
            tsmicheck.Checked = true;
            // change the format choose 
            ClsFileFormatControl fileControl = new ClsFileFormatControl();
            fileControl.updateFileFormatNameTitle("GOODS", "TABLENAME", "PDAphpdb2");
        }

        #endregion

        #region 盘点差异查询
        private void tsmiDiffQuery_Click(object sender, EventArgs e)
        {
            // The configured default customer code chooses which difference-query form opens. Any
            // other code falls through to frmXSLDiffQuery.
            if (ClsGlobal.defaultCustomer.Equals("LYPD"))
            {
                frmLYDiffQuery frm = new frmLYDiffQuery();
                frm.ShowDialog();
                return;
            }

            if (ClsGlobal.defaultCustomer.Equals("PELROREX"))
            {
                // A previous instance that still exists is closed and dropped before a new one is
                // shown modally.
                if (pfrmdeDiffQuery != null && !pfrmdeDiffQuery.IsDisposed)
                {
                    pfrmdeDiffQuery.Close();
                    pfrmdeDiffQuery = null;
                }
                pfrmdeDiffQuery = new frmPELROREXDiffQuery();
                pfrmdeDiffQuery.ShowDialog();
                return;
            }
            if (pfrmDiffQuery != null && !pfrmDiffQuery.IsDisposed)
            {
                pfrmDiffQuery.Close();
                pfrmDiffQuery = null;
            }
            pfrmDiffQuery = new frmXSLDiffQuery();
            pfrmDiffQuery.ShowDialog();
        }
        #endregion

        #region 定时重发
        //简单直观，定时重发OPEN命令
        private void timerReset_Tick(object sender, EventArgs e)
        {
            // tsbtnClose being enabled is used as the sign that the serial port is open.
            if (tsbtnClose.Enabled)//串口开启了
            {
                byte[] cmd = new byte[5];
                // GetOpenCode fills a 5-byte buffer, but only its first 3 bytes are written.
                ClsRealTimeControl.GetOpenCode(cmd);
                // Three writes spaced 300 ms apart block the UI thread for about 0.9 s per tick.
                // DoEvents keeps the form responding in between.
                for (int i = 0; i < 3; i++) //重发3次
                {
                    serialPort1.Write(cmd, 0, 3);
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("发送数据:" + ClsBitDataControl.GetAsciiString(cmd, 3));
                    }
                    Thread.Sleep(300);
                    System.Windows.Forms.Application.DoEvents();
                }
                ShowTestInfo("重发命令");
            }

        }
        #endregion
        #region PDALib  PDAPrg  PDAData 档 
        private void tsmiDownloadLocalBill_Click(object sender, EventArgs e)
        {

            Download9800Bills(true);
        }

        private void tsmiUpdateLIB_Click(object sender, EventArgs e)
        {
             // downloadprogramnadlib(1) is used for the library update and 0 for the program
             // download. Here it runs on the UI thread.
             downloadprogramnadlib(1);
        }

        private void tsmiDownloadProgram_Click(object sender, EventArgs e)
        {
            // setStateMode(true) is set before the worker starts. The worker resets it with false
            // once the download finishes.
            setStateMode(true);
            this.Cursor = Cursors.WaitCursor;

            // The download runs on a background thread, so closing the application does not wait
            // for it.
            Thread thread = new Thread(new ThreadStart(() =>
            {
                downloadprogramnadlib(0);//执行代码
                setStateMode(false);

                // The cursor belongs to the form, so it is restored through Invoke on the UI
                // thread. The int argument is not used by the lambda.
                this.Invoke(new Action<int>((i) => { this.Cursor = Cursors.Default; }), 1);
            }))
            {
                IsBackground = true//后台运行
            };
            thread.SetApartmentState(ApartmentState.STA);//若使用了控件，需设置此条
            thread.Start();

        }

        private void tsmiSToolDiffQuery_Click(object sender, EventArgs e)
        {
            frmS7433ToolDiffQuery frmS = new frmS7433ToolDiffQuery();
            frmS.ShowDialog();
        }
        #endregion

        #region 本机管理
        private void tsmiDownloadLocalUsers_Click(object sender, EventArgs e)
        {
            // The users table is replaced from the chosen file and then sent using 0x9A as both
            // the command and the data type. If the file dialog is cancelled, the download still
            // runs from the existing table.
            importFile("USERS");
            DownloadBaseData(0x9A, "USERS", true, 0x9A, "USERS.DLF");
        }

        /// <summary>
        /// Shared import step: pick a file, clear the named table, import, and show the message
        /// returned by importdata.
        /// </summary>
        private void importFile(string filetype)
        {
            string filePath = string.Empty;
            if (DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            filePath = ofdCommodity.FileName;
            ClsDataControl dataControl = new ClsDataControl();
            ((ClsDataOPControl)dataControl).DeleteData(filetype);
            this.ShowInfo(Resources.rsImportStart);
            string msg = dataControl.importdata(filetype, filePath);
            this.ShowInfo(msg);
        }

        /// <summary>
        /// CMD_TYPE is the command sent to the device and DATA_TYPE selects how the file is built.
        /// The rest follows the same result checks and reply handling as DownloadBillData.
        /// </summary>
        private void DownloadBaseData(byte CMD_TYPE, string filetype, bool isLocal, byte DATA_TYPE, string sfilename)
        {
            string filedirectory = ClsGlobal.ssFileSendDir;
            string filename = filedirectory + "\\" + sfilename;
            int ret_value = -1;
            Cls787DataQueryControl dataControl = new Cls787DataQueryControl();
            // Only 0x9E takes the bill-file writer. Every other data type uses get_BaseFile.
            if (DATA_TYPE == 0x9E)//单据数据文件200字节格式
            {
                ret_value = dataControl.get_BillFile(DATA_TYPE, filetype, isLocal, filedirectory, filename);
            }
            else
            {
                ret_value = dataControl.get_BaseFile(DATA_TYPE, filetype, isLocal, filedirectory, filename);
            }
            if (ret_value > 0)
            {
                ShowInfo(Resources.rsCreateFileSuccess);
            }
            else
            {
                if (ret_value == 0)
                {
                    ShowInfo(CommResource.rsNoData);
                }
                else
                {
                    ShowInfo(Resources.rsCreateFileError);
                }
                return;
            }

            Thread.Sleep(1000);
            this.ShowInfo(Resources.rsDownloadStart);
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();
            Thread.Sleep(2000);

            // Reply codes are handled as in the other downloads: -2 means no data, 0 means
            // transfer the file, and anything else is an error response.
            int iret = clsDownLoadIntf.DownloadCMD(filename, CMD_TYPE);
            if (iret != -2)
            {
                if (iret == 0)
                {
                    Application.DoEvents();
                    Thread.Sleep(500);
                    downloadfile(filename);
                    return;
                }
            }
            else
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }

            this.ShowInfo(Resources.rsErrorRespond);

        }

        #endregion
        #region 本机管理 商品档
        private void tsmiImportFileAdd_Click(object sender, EventArgs e)
        {
            string filePath = string.Empty;
            if (DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            filePath = ofdCommodity.FileName;
            // Unlike the other imports, the GOODS table is not cleared first, so imported rows are
            // added to the existing ones.
            Cursor = Cursors.WaitCursor;
            ClsDataControl dataControl = new ClsDataControl();
            this.ShowInfo(Resources.rsImportStart);
            string msg = dataControl.importdata("GOODS", filePath);
            // For one configured customer code, goods IDs are recomputed after the import.
            if (ClsGlobal.defaultCustomer.Equals("VALRANIA"))
            {
                ClsCYTATROScanDataControl.updategoodsID();
            }
            this.ShowInfo(msg);
            Cursor = Cursors.Default;
        }
        #endregion
        #region  多语言切换

        private void tsmiZHT_Click(object sender, EventArgs e)
        {
           
            changeLanguage("zh-CHT",true);
        }
        private void listView2_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// anaLanguage normalises the requested name into ClsGlobal.defaultShowLanguage, and the
        /// normalised value is what gets saved and applied. For example, "es-MX" becomes "es".
        /// </summary>
        private void changeLanguage(string language,bool save)
        {
            
            anaLanguage(language);
            //更换语言
            language = ClsGlobal.defaultShowLanguage;
            if (save)
            {
                ClsParameterControl.savevalue("defaultShowLanguage", language);
            }

            ClsGlobal.defaultShowLanguage = language;
            // The thread UI culture is set before ApplyResource so the resources are looked up in
            // the new language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            ClsGlobal.AppCultureInfo = new CultureInfo(language);

            helpToolStripMenuItem.Visible = false; 

            ApplyResource();
            ClsGlobal.AppCultureInfo = ClsGlobal.AppCultureInfo;
            // The resource class culture is set after ApplyResource, so later lookups through
            // Resources also use the new language.
            BRATENO.Properties.Resources.Culture = ClsGlobal.AppCultureInfo;


            // setShowMenu runs only when the choice is saved, which every call in this file
            // requests.
            if (save)
            {
                setShowMenu();
            }

        }

        /// <summary>
        /// The checks are case-sensitive substring matches and are tried in order. "zh-cn" or
        /// "zh-chs" gives type 0, any other "zh-" gives type 2 ("zh-CHT"), "es" or "es-" gives type
        /// 3, and everything else gives type 1 ("en"). For example, "fr-FR" becomes "en".
        /// </summary>
        private void anaLanguage(string language)
        {
            if (language.IndexOf("zh-cn") >= 0 || language.IndexOf("zh-chs") >= 0)
            {
                ClsGlobal.languagetype = 0;
                ClsGlobal.defaultShowLanguage = "zh-cn";
            }
            else if (language.IndexOf("zh-") >= 0)
            {
                ClsGlobal.languagetype = 2;
                ClsGlobal.defaultShowLanguage = "zh-CHT";
            }
            else if(language=="es" || language.IndexOf("es-")>=0)
            {
                ClsGlobal.languagetype = 3;
                ClsGlobal.defaultShowLanguage = "es";
            }
            else
            {
                ClsGlobal.languagetype = 1;
                ClsGlobal.defaultShowLanguage = "en";
            }

        }


        #endregion

        private void tsmiSpain_Click(object sender, EventArgs e)
        {
            this.changeLanguage("es", true);
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// This is the standard form disposal. Designer components are released only on an explicit
        /// dispose, then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
       
    }
}
