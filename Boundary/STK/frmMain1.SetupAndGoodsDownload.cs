/*
 * Handles the main window's toolbar and window events, and sends goods data files to a connected
 * device. The setup and query buttons pick a customer-specific modal dialog from the string in
 * ClsGlobal.defaultCustomer; setup also checks ClsGlobal.defaultSystemNo. A confirmed setup
 * reapplies the skin, refreshes the menus and makes sure ClsGlobal.ssFileSendDir exists.
 * DownloadGoods and Download9800FZGoods follow one sequence: build GOODS.DLF and GOODS.IDX in that
 * directory (plus GOODS.LOT for DownloadGoods), open the link through AttemptConnection, then send
 * a DownloadCMD with a type byte for each file and, on a zero reply, transfer it with
 * downloadfile. Between steps the code sleeps for fixed or size-based intervals and calls
 * Application.DoEvents, so ShowInfo messages can repaint while the UI thread is blocked.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Data.OleDb;
using Sunisoft.IrisSkin;

using Boundary.BRATANIA;
using DBAccess.EAI;
using Control.STK;

namespace Boundary.STK
{
    /// <summary>
    /// 主窗体类
    /// </summary>
    public partial class frmMain1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// 系统初始化设定功能方法
        /// </summary>
        /// <param name="sender">对象本身</param>
        /// <param name="e">事件参数</param>
        private void tsbtnSystemSetup_Click(object sender, EventArgs e)
        {
            // Becomes true only when the chosen dialog closes with OK; it gates the menu refresh
            // and the directory check after the branch chain.
            bool blPara = false;

            // The branches are checked in order, and the first match wins. For example, HAOSHUNC
            // or AK9800 gets FrmParameterCYTATRO even when the system number is 9800. ZMSOFT, EVLETIA,
            // CYSOFT and KMSOFT reach their own branches only when the system number is not 9800,
            // 9800STOCK, 9900, 9000 or 8000.
            if (ClsGlobal.defaultCustomer.Equals("HAOSHUNC")
                || ClsGlobal.defaultCustomer.Equals("AK9800"))
            {
                // Every branch follows the same pattern: show a modal dialog and, on OK, reload
                // the skin when ClsGlobal.defaultSkinName no longer equals the dialog's
                // OldSkinName. The HAOSHUNC, LANGGUO, ACTSISS, PRIRAZO, ZMSOFT and EVLETIA dialogs
                // get no Frm433Setup; the shared, CYSOFT, KMSOFT and default branches do.
                FrmParameterCYTATRO objFrmCYTATRO = new FrmParameterCYTATRO();
                objFrmCYTATRO.ShowDialog();
                if (objFrmCYTATRO.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != objFrmCYTATRO.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = objFrmCYTATRO.DialogResult == DialogResult.OK;
            }
            else if (ClsGlobal.defaultCustomer.Equals("LANGGUO"))
            {
                FrmParameterSampleLG pFrmParameterLG = new FrmParameterSampleLG();
                pFrmParameterLG.ShowDialog();
                if (pFrmParameterLG.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != pFrmParameterLG.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = pFrmParameterLG.DialogResult == DialogResult.OK;
            }
            else if (ClsGlobal.defaultCustomer.Equals("ACTSISS"))
            {
                FrmACTParameterSample pFrmParameterACT = new FrmACTParameterSample();
                pFrmParameterACT.ShowDialog();
                if (pFrmParameterACT.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != pFrmParameterACT.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = pFrmParameterACT.DialogResult == DialogResult.OK;
            }
            else if (ClsGlobal.defaultCustomer.Equals("PRIRAZO"))
            {
                FrmPRIRAZOParameterSample pFrmPRIRAZOParameterS = new FrmPRIRAZOParameterSample();
                pFrmPRIRAZOParameterS.ShowDialog();
                if (pFrmPRIRAZOParameterS.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != pFrmPRIRAZOParameterS.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = pFrmPRIRAZOParameterS.DialogResult == DialogResult.OK;
            }
            else if (ClsGlobal.defaultCustomer.Equals("BJHY")
                || ClsGlobal.defaultCustomer.Equals("XLSOFT")
                || ClsGlobal.defaultCustomer.Equals("HXSOFT")
                || ClsGlobal.defaultCustomer.Equals("HXSOFT2")
                || ClsGlobal.defaultCustomer.Equals("HXSOFT3")
                || ClsGlobal.defaultCustomer.Equals("DRARATEC")
                || ((ClsGlobal.defaultSystemNo.Equals("9800") && !ClsGlobal.defaultCustomer.Equals("LYB005")) || ClsGlobal.defaultSystemNo.Equals("9800STOCK") || ClsGlobal.defaultSystemNo.Equals("9900") || ClsGlobal.defaultSystemNo.Equals("9000") || ClsGlobal.defaultSystemNo.Equals("8000"))
                || (ClsGlobal.defaultCustomer.Equals("LANDANIX"))
                || (ClsGlobal.defaultCustomer.Equals("EVMETOR"))
                || (ClsGlobal.defaultCustomer.Equals("QUAROVIO"))
                )
            {
                // The dialog lives in the pFrmParameterS field, so an earlier instance that is not
                // yet disposed is closed and dropped before a new one replaces it. LYB005 on
                // system 9800 is excluded from this branch's system-number test, so it falls
                // through to the default FrmParameter branch.
                if (this.pFrmParameterS != null && !this.pFrmParameterS.IsDisposed)
                {
                    this.pFrmParameterS.Close();
                    this.pFrmParameterS = null;
                }

                // A fresh Frm433Setup is created on each click and handed to the parameter dialog
                // before it is shown.
                Frm433Setup frmSetup433 = new Frm433Setup();

                this.pFrmParameterS = new FrmParameterSample();
                this.pFrmParameterS.set433SetupForm(frmSetup433);

                this.pFrmParameterS.ShowDialog();
                if (this.pFrmParameterS.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != this.pFrmParameterS.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = this.pFrmParameterS.DialogResult == DialogResult.OK;
            }
            else if (ClsGlobal.defaultCustomer.Equals("ZMSOFT"))
            {
                FrmParameterSampleZM pFrmParameterSZM = new FrmParameterSampleZM();
                pFrmParameterSZM.ShowDialog();
                if (pFrmParameterSZM.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != pFrmParameterSZM.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = pFrmParameterSZM.DialogResult == DialogResult.OK;
            }
            else if (ClsGlobal.defaultCustomer.Equals("EVLETIA"))
            {
                FrmParameterSampleEVLETIA pFrmParameterSXSJ = new FrmParameterSampleEVLETIA();
                pFrmParameterSXSJ.ShowDialog();
                if (pFrmParameterSXSJ.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != pFrmParameterSXSJ.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = pFrmParameterSXSJ.DialogResult == DialogResult.OK;
            }
            else if (ClsGlobal.defaultCustomer.Equals("CYSOFT"))
            {
                // CYSOFT closes any leftover pFrmParameterS, but its own FrmFZParameterSample from
                // the BRATANIA namespace is held only in a local, so the field stays null
                // afterwards.
                if (this.pFrmParameterS != null && !this.pFrmParameterS.IsDisposed)
                {
                    this.pFrmParameterS.Close();
                    this.pFrmParameterS = null;
                }

                Frm433Setup frmSetup433 = new Frm433Setup();
                Boundary.BRATANIA.FrmFZParameterSample pFrmFZParameterS = new Boundary.BRATANIA.FrmFZParameterSample();

                pFrmFZParameterS.set433SetupForm(frmSetup433);
                pFrmFZParameterS.ShowDialog();
                if (pFrmFZParameterS.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != pFrmFZParameterS.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = pFrmFZParameterS.DialogResult == DialogResult.OK;
            }
            else if (ClsGlobal.defaultCustomer.Equals("KMSOFT"))
            {
                // KMSOFT keeps its FrmParameterVer only in a local, so there is no earlier
                // instance to close first.
                Frm433Setup frmSetup433 = new Frm433Setup();

                FrmParameterVer pFrmParameterKM = new FrmParameterVer();
                pFrmParameterKM.set433SetupForm(frmSetup433);
                pFrmParameterKM.ShowDialog();
                if (pFrmParameterKM.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != pFrmParameterKM.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = pFrmParameterKM.DialogResult == DialogResult.OK;
            }
            else
            {
                // Any customer not matched above uses the general FrmParameter, which is kept in
                // the pFrmParameter field and recreated on each click after any undisposed earlier
                // instance is closed.
                if (this.pFrmParameter != null && !this.pFrmParameter.IsDisposed)
                {
                    this.pFrmParameter.Close();
                    this.pFrmParameter = null;
                }

                this.pFrmParameter = new FrmParameter();

                Frm433Setup frmSetup433 = new Frm433Setup();
                this.pFrmParameter.set433SetupForm(frmSetup433);
                this.pFrmParameter.ShowDialog();
                if (this.pFrmParameter.DialogResult == DialogResult.OK)
                {
                    if (ClsGlobal.defaultSkinName != this.pFrmParameter.OldSkinName)
                    {
                        this.skinEngine1.SkinFile = ClsGlobal.defaultSkinName;
                    }
                }
                blPara = this.pFrmParameter.DialogResult == DialogResult.OK;
            }

            // After a confirmed dialog the menus are rebuilt and ClsGlobal.ssFileSendDir is
            // created if missing, because the download methods write their files there.
            if (blPara)
            {
                this.setShowMenu();

                try
                {
                    // A failed create shows a message and logs the exception and path, but it does
                    // not stop the handler. The outer catch reports anything else thrown during
                    // the check, including errors from the inner catch's own calls.
                    if (!Directory.Exists(ClsGlobal.ssFileSendDir))
                    {
                        try
                        {
                            Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                        }
                        catch (Exception ex)
                        {
                            this.ShowInfo("创建目录失败");
                            ClsFormInfo.LogError(ex);
                            ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                        }

                    }
                }
                catch (Exception ex)
                {
                    this.ShowInfo("判断目录失败");
                    this.ShowInfo(ClsGlobal.ssFileSendDir);
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                }
            }
        }

        /// <summary>
        /// 数据查询功能方法
        /// </summary>
        /// <param name="sender">对象本身</param>
        /// <param name="e">事件参数</param>
        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            // Customer names are matched exactly and case-sensitively with String.Equals, and the
            // first equal name picks the query dialog.
            if (ClsGlobal.defaultCustomer.Equals("XFGN"))
            {
                frmXFGNQuery pfrmQuery = new frmXFGNQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("TYLJ"))
            {
                frmTYLJlQuery pfrmQuery = new frmTYLJlQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("QUASAREN"))
            {
                frmQUASARENQuery pfrmQuery = new frmQUASARENQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("AB8800EX"))
            {
                frmABEXQuery pfrmQuery = new frmABEXQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("BAIDU"))
            {
                frmBaiduQuery pfrmQuery = new frmBaiduQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("XLSOFT"))
            {
                frmXLQuery pfrmQuery = new frmXLQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("BJHY"))
            {
                frmHYQuery pfrmQuery = new frmHYQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("CCDTHY"))
            {
                frmCCDTHYQuery pfrmQuery = new frmCCDTHYQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("ZMSOFT"))
            {
                frmZMQuery pfrmQuery = new frmZMQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("HAOSHUNC"))
            {
                frmCYTATROQuery pfrmQuery = new frmCYTATROQuery();
                pfrmQuery.ShowDialog();
            }
            else if (ClsGlobal.defaultCustomer.Equals("S7433TOOL"))
            {
                frmS7433ToolQuery pfrmQuery = new frmS7433ToolQuery();
                pfrmQuery.ShowDialog();
            }
            else
            {
                // The general frmQuery lives in the pfrmQuery field, so an earlier undisposed
                // instance is closed before a new one is created.
                if (this.pfrmQuery != null && !this.pfrmQuery.IsDisposed)
                {
                    this.pfrmQuery.Close();
                    this.pfrmQuery = null;
                }

                this.pfrmQuery = new frmQuery();

                // Only for HDSOFT is a ClsHDFileOPControl attached to the query form before it is
                // shown.
                if (ClsGlobal.defaultCustomer.Equals("HDSOFT"))
                {
                    ClsHDFileOPControl fileOPCtrl = new ClsHDFileOPControl();
                    this.pfrmQuery.setFileOPControl(fileOPCtrl);
                }
                this.pfrmQuery.ShowDialog();
            }
        }

        /// <summary>
        /// A minimized window goes to MinimizeForm only in auto-run mode; otherwise it stays
        /// minimized in the usual way.
        /// </summary>
        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            //判断是否选择的是最小化按钮 
            if (this.WindowState == FormWindowState.Minimized && ClsGlobal.isAutoRunOnStart)
            {
                MinimizeForm();
            }
        }

        /// <summary>
        /// Restores the window from the notify icon: the form is made visible, set back to normal
        /// size, and the icon is hidden again.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            {
                this.Visible = true;
                this.WindowState = FormWindowState.Normal;
                this.notifyIcon1.Visible = false;
            }
        }

        /// <summary>
        /// On first display the menus are set up. In auto-run mode the open button's handler runs
        /// and then the window is minimized, so opening happens without user action.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            this.setShowMenu();

            if (ClsGlobal.isAutoRunOnStart)
            {
                this.tsbtnOpen_Click(sender, e);
                MinimizeForm();
            }

        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// When ClsGlobal.defaultUsedSoftware is anything other than "default", openconnect runs
        /// before the dialog; both branches then show the same FrmParameterDB.
        /// </summary>
        private void tsBtnSetup_Click(object sender, EventArgs e)
        {
            if (ClsGlobal.defaultUsedSoftware != "default")
            {
                this.openconnect();
                Form frm = new FrmParameterDB();
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                { }
            }
            else
            {
                Form frm = new FrmParameterDB();
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                { }
            }
        }

        /// <summary>
        /// Closing needs OK in the confirm dialog; any other answer cancels the close and returns
        /// at once.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult dlgRes = ClsFormInfo.ShowConfirm(this, BRATENO.Properties.CommResource.rsCloseSystem);
            e.Cancel = !(dlgRes == DialogResult.OK);
            if (e.Cancel)
            {
                return;
            }

            // If the close button is still enabled, its handler runs as part of shutdown, so
            // closing the window does the same work as that button.
            if (this.tsbtnClose.Enabled)
            {
                tsbtnClose_Click(sender, e);
            }
        }

        /// <summary>
        /// Exports listView2 to a semicolon-separated text file: a header line of column titles,
        /// then one line per item with its subitem texts.
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            // A save directory that is empty or only whitespace falls back to
            // ClsGlobal.xmlConfigPath.
            string strLocalSaveDir = ClsGlobal.ssFileSaveDir;
            if (strLocalSaveDir.Trim().Length == 0)
            {
                strLocalSaveDir = ClsGlobal.xmlConfigPath;
            }

            // The file name is a 14-digit local timestamp in yyyyMMddHHmmss format followed by
            // listview.txt. The false argument makes the writer overwrite any existing file rather
            // than append.
            StreamWriter w = new StreamWriter(strLocalSaveDir + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "listview" + ".txt", false);
            try
            {
                string strSubItemText = String.Empty;
                string strLineText = String.Empty;
                for (int iCol = 0; iCol < this.listView2.Columns.Count; iCol++)
                {
                    strSubItemText = this.listView2.Columns[iCol].Text;
                    // The first non-empty text starts the line and later texts are joined with
                    // ';'. Because the test is on the line's length, empty leading texts add no
                    // separator, so cells "", "A", "B" are written as A;B.
                    if (strLineText.Length == 0)
                    {
                        strLineText = strSubItemText;
                    }
                    else
                    {
                        strLineText = strLineText + ";" + strSubItemText;
                    }
                }
                w.WriteLine(strLineText);

                foreach (ListViewItem item in this.listView2.Items)
                {
                    strLineText = String.Empty;
                    for (int iItem = 0; iItem < item.SubItems.Count; iItem++)
                    {
                        strSubItemText = item.SubItems[iItem].Text;
                        if (strLineText.Length == 0)
                        {
                            strLineText = strSubItemText;
                        }
                        else
                        {
                            strLineText = strLineText + ";" + strSubItemText;
                        }
                    }
                    w.WriteLine(strLineText);
                }
            }
            catch (Exception ex)
            {
                // A write error shows the export-failure message. The finally block still flushes
                // and closes the writer, so lines written before the error stay in the file.
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail, ex);
            }
            finally
            {
                w.Flush();
                w.Close();
            }
        }

        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Opens the device link only while hasConnected is false, and a nonzero code from
        /// clsDownLoadIntf.AttemptConnection reports failure and returns false. This method never
        /// sets hasConnected itself, and it returns true at once when the flag is already set.
        /// </summary>
        private bool AttemptConnection()
        {
            if (hasConnected == false)
            {
                int conRes = clsDownLoadIntf.AttemptConnection();
                if (conRes != 0)
                {
                    ShowInfo(BRATENO.Properties.Resources.rsOpenUSBFail);
                    return false;
                }
                else
                {
                    ShowInfo(BRATENO.Properties.Resources.rsOpenUSBSuccess);
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the transfer as a success only when clsDownLoadIntf.Transferfile returns 0. The
        /// outcome is only shown, not returned, so callers go on to the next step either way.
        /// </summary>
        private void downloadfile(object filename)
        {
            if (clsDownLoadIntf.Transferfile(filename.ToString()) == 0)
                ShowInfo(BRATENO.Properties.Resources.rsDownloadSuccess);
            else
                ShowInfo(BRATENO.Properties.Resources.rsDownloadFail);
        }


        /// <summary>
        /// isLocal is passed through to the file builders. GOODS.DLF is always sent once the files
        /// are built; isIndex adds the GOODS.IDX step and isLot the GOODS.LOT step.
        /// </summary>
        private void DownloadGoods(bool isLocal, bool isIndex, bool isLot)
        {
            string dlffile = ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
            string idxfile = ClsGlobal.ssFileSendDir + "\\GOODS.IDX";
            string lotfile = ClsGlobal.ssFileSendDir + "\\GOODS.LOT";
            // If the send directory cannot be created, the download stops before any file is
            // built.
            if (!Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try
                {
                    Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                catch (Exception ex)
                {
                    this.ShowInfo("创建目录失败");
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                    return;
                }
            }
            int rowcount = 0;

            // HXSOFT, HXSOFT2 and HXSOFT3 each build the three files with their own control class;
            // every other customer uses objDataQueryControl.
            if (ClsGlobal.defaultCustomer.Equals("HXSOFT"))
            {
                ClsHXDataControl pObjDataQueryCtrl = new ClsHXDataControl();
                rowcount = pObjDataQueryCtrl.getGoodsFileIndexHX(isLocal, dlffile, idxfile, lotfile);
            }
            else if (ClsGlobal.defaultCustomer.Equals("HXSOFT2"))
            {
                ClsHXDataControl2 pObjDataQueryCtrl = new ClsHXDataControl2();
                rowcount = pObjDataQueryCtrl.getGoodsFileIndexHX(isLocal, dlffile, idxfile, lotfile);
            }
            else if (ClsGlobal.defaultCustomer.Equals("HXSOFT3"))
            {
                ClsHXDataControl3 pObjDataQueryCtrl = new ClsHXDataControl3();
                rowcount = pObjDataQueryCtrl.getGoodsFileIndexHX(isLocal, dlffile, idxfile, lotfile);
            }
            else
            {
                // The connection-select dialog appears only when
                // ClsGlobal.defaultSelectDataSetting is set and languagetype is at most 2 but not
                // 1, for example 0 or 2; a languagetype of 1 or 3 skips it.
                if (ClsGlobal.defaultSelectDataSetting && (ClsGlobal.languagetype <= 2 && ClsGlobal.languagetype != 1))
                {
                    FrmConSelect _FrmConSelect = new FrmConSelect();
                    _FrmConSelect.ShowDialog();
                }

                rowcount = objDataQueryControl.getGoodsFileIndex3(isLocal, dlffile, idxfile, lotfile);
            }
            
            // The builder's return value is read as a row count. A value above zero continues,
            // zero shows no data and stops, and a negative value reports a build error and stops.
            if (rowcount > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else if (rowcount == 0)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileError);
                return;
            }

            // A one-second pause separates building the files from measuring and sending them.
            Thread.Sleep(1000);

            ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);
            // FileInfo.Length throws FileNotFoundException for an absent file, so all three files
            // must exist here even when isIndex or isLot is false.
            FileInfo fileinfodlf = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.DLF");
            FileInfo fileinfoidx = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.IDX");
            FileInfo fileinfolot = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.LOT");

            long dlflen = fileinfodlf.Length;
            long idxlen = fileinfoidx.Length;
            long lotlen = fileinfolot.Length;

            // These type bytes go to DownloadCMD with the DLF, IDX and LOT files in that order.
            // Systems 9800, 9900, 8000, 9000 and 9800STOCK use 0x91, 0x94 and 0x95 instead.
            byte type1 = 0x01;
            byte type2 = 0x04;
            byte type3 = 0x05;

            if (ClsGlobal.defaultSystemNo.Equals("9800") || ClsGlobal.defaultSystemNo.Equals("9900") || ClsGlobal.defaultSystemNo.Equals("8000") || ClsGlobal.defaultSystemNo.Equals("9000") || ClsGlobal.defaultSystemNo.Equals("9800STOCK"))
            {
                type1 = 0x91;
                type2 = 0x94;
                type3 = 0x95;
            }

            // A connection failure returns before the wait cursor is set, so this path needs no
            // cursor reset.
            if (AttemptConnection() == false)
            {
                return;
            }

            ShowInfo(BRATENO.Properties.Resources.rsDownloadStartItem);
            Application.DoEvents();
            Thread.Sleep(500);
            // When the method runs off the UI thread, the cursor change goes through Invoke;
            // otherwise the cursor is set directly.
            ActionCursor DoCursorWaitDelegate = () => this.Cursor = Cursors.WaitCursor;
            if (this.InvokeRequired)
            {
                this.Invoke(DoCursorWaitDelegate);
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
            }

            ActionCursor DoCursorDefaultDelegate;
            // A DownloadCMD result of -2 shows no data and the sequence moves on to the next file.
            // Any other nonzero result resets the cursor and ends the download, and zero leads to
            // the transfer after a 500 ms pause.
            int cmdResult = clsDownLoadIntf.DownloadCMD(dlffile, type1);
            if (cmdResult == -2)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
            }
            else if (cmdResult != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                this.Cursor = Cursors.Default;
                return;
            }
            else
            {
                // DoEvents lets pending status text paint before the thread sleeps and then
                // transfers GOODS.DLF.
                Application.DoEvents();
                Thread.Sleep(500);
                downloadfile(dlffile);
            }

            // HFSSS gets an extra 2000 ms pause before the index step, on top of the size-based
            // wait below.
            if (isIndex && ClsGlobal.defaultCustomer.Equals("HFSSS"))
            {
                Thread.Sleep(2000);
            }

            if (isIndex)
            {
                // The wait before the index command grows with the size of GOODS.IDX: above 3 MiB
                // it is 50 s, above 2 MiB 30 s, above 1 MiB 25 s, above 512 KiB 15 s, any other
                // non-empty file 5 s, and an empty file 2 s. The bounds are strict, so a file of
                // exactly 2097152 bytes fails both the 2 MiB and 1 MiB tests and gets 5000 ms,
                // while 1,500,000 bytes gets 25000 ms.
                int lvalue;
                if (idxlen > 3145728)
                {
                    lvalue = 1;
                }
                else if (idxlen > 2097152 && idxlen < 3145728)
                {
                    lvalue = 2;
                }
                else if (idxlen > 1048576 && idxlen < 2097152)
                {
                    lvalue = 3;
                }
                else if (idxlen > 524288 && idxlen < 1048576)
                {
                    lvalue = 4;
                }
                else if (idxlen > 0)
                {
                    lvalue = 5;
                }
                else
                {
                    lvalue = 6;
                }

                int interval = 5000;

                switch (lvalue)
                {
                    case 1:
                        interval = 50000; break;
                    case 2:
                        interval = 30000; break;
                    case 3:
                        interval = 25000; break;
                    case 4:
                        interval = 15000; break;
                    case 5:
                        interval = 5000; break;
                    case 6:
                        interval = 2000; break;
                }

                ShowInfo(BRATENO.Properties.Resources.rsDownloadStartIndex);
                Application.DoEvents();
                Thread.Sleep(interval);

                cmdResult = clsDownLoadIntf.DownloadCMD(idxfile, type2);
                if (cmdResult == -2)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                }
                else if (cmdResult != 0)
                {
                    ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                    this.Cursor = Cursors.Default;
                    return;
                }
                else
                {
                    Application.DoEvents();
                    Thread.Sleep(500);

                    downloadfile(idxfile);
                }
            }

            // The lot step is skipped for ZMSOFT and for system 9800STOCK, even when isLot is
            // true.
            if (isLot && !ClsGlobal.defaultCustomer.Equals("ZMSOFT") && !ClsGlobal.defaultSystemNo.Equals("9800STOCK"))
            {
                // Whichever band is picked here, every case of the switch below sets 2000, so the
                // wait before the lot command is always 2000 ms.
                int lvalue;
                if (lotlen > 3145728)
                {
                    lvalue = 1;
                }
                else if (lotlen > 2097152 && idxlen < 3145728)
                {
                    lvalue = 2;
                }
                else if (lotlen > 1048576 && idxlen < 2097152)
                {
                    lvalue = 3;
                }
                else if (lotlen > 524288 && idxlen < 1048576)
                {
                    lvalue = 4;
                }
                else if (lotlen > 0)
                {
                    lvalue = 5;
                }
                else
                {
                    lvalue = 6;
                }

                int interval = 2000;

                switch (lvalue)
                {
                    case 1:
                        interval = 2000; break;
                    case 2:
                        interval = 2000; break;
                    case 3:
                        interval = 2000; break;
                    case 4:
                        interval = 2000; break;
                    case 5:
                        interval = 2000; break;
                    case 6:
                        interval = 2000; break;
                }

                ShowInfo(BRATENO.Properties.Resources.rsDownloadStartLot);
                Application.DoEvents();
                Thread.Sleep(interval);

                // Lot results follow the same rule as the other files: -2 is shown as no data, any
                // other nonzero value ends the download, and zero transfers GOODS.LOT.
                cmdResult = clsDownLoadIntf.DownloadCMD(lotfile, type3);
                if (cmdResult == -2)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                }
                else if (cmdResult != 0)
                {
                    ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                    this.Cursor = Cursors.Default;
                    return;
                }
                else
                {
                    Application.DoEvents();
                    Thread.Sleep(500);
                    downloadfile(lotfile);
                }
            }

            // Reaching this point means every command sent returned 0 or -2; the cursor is
            // restored the same way it was set.
            ShowInfo(BRATENO.Properties.Resources.rsDownloadGoddsFinished);
            DoCursorDefaultDelegate = () => this.Cursor = Cursors.Default;
            if (this.InvokeRequired)
            {
                this.Invoke(DoCursorDefaultDelegate);
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A two-file form of DownloadGoods: ClsFZFileOPControl builds GOODS.DLF and GOODS.IDX,
        /// which are always sent with type bytes 0x91 and 0x94, with no lot step and no
        /// customer-specific pauses.
        /// </summary>
        private void Download9800FZGoods(bool isLocal,bool isIndex)
        {
            string dlffile = ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
            string idxfile = ClsGlobal.ssFileSendDir + "\\GOODS.IDX";
            if (!Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try
                {
                    Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                catch (Exception ex)
                {
                    this.ShowInfo("创建目录失败");
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                    return;
                }
            }
            int rowcount = 0;
            // The same row-count rule applies: only a positive count goes on to measuring and
            // sending the files.
            ClsFZFileOPControl pObjDataQueryCtrl = new ClsFZFileOPControl();
            rowcount = pObjDataQueryCtrl.getGoodsFileIndex(isLocal, dlffile, idxfile);
            
            if (rowcount > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else if (rowcount == 0)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileError);
                return;
            }

            Thread.Sleep(1000);

            ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);
            FileInfo fileinfodlf = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.DLF");
            FileInfo fileinfoidx = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.IDX");

            long dlflen = fileinfodlf.Length;
            long idxlen = fileinfoidx.Length;

            byte type1 = 0x91;
            byte type2 = 0x94;

            if (AttemptConnection() == false)
            {
                return;
            }

            ShowInfo(BRATENO.Properties.Resources.rsDownloadStartItem);
            Application.DoEvents();
            Thread.Sleep(500);
            // Unlike DownloadGoods, this method sets the cursor directly, with no InvokeRequired
            // check.
            this.Cursor = Cursors.WaitCursor;

            int cmdResult = clsDownLoadIntf.DownloadCMD(dlffile, type1);
            if (cmdResult == -2)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
            }
            else if (cmdResult != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                this.Cursor = Cursors.Default;
                return;
            }
            else
            {
                Application.DoEvents();
                Thread.Sleep(500);
                downloadfile(dlffile);
            }

            // The index wait uses the same size bands as DownloadGoods, from 50000 ms above 3 MiB
            // down to 2000 ms for an empty file.
            if (isIndex)
            {
                int lvalue;
                if (idxlen > 3145728)
                {
                    lvalue = 1;
                }
                else if (idxlen > 2097152 && idxlen < 3145728)
                {
                    lvalue = 2;
                }
                else if (idxlen > 1048576 && idxlen < 2097152)
                {
                    lvalue = 3;
                }
                else if (idxlen > 524288 && idxlen < 1048576)
                {
                    lvalue = 4;
                }
                else if (idxlen > 0)
                {
                    lvalue = 5;
                }
                else
                {
                    lvalue = 6;
                }

                int interval = 5000;

                switch (lvalue)
                {
                    case 1:
                        interval = 50000; break;
                    case 2:
                        interval = 30000; break;
                    case 3:
                        interval = 25000; break;
                    case 4:
                        interval = 15000; break;
                    case 5:
                        interval = 5000; break;
                    case 6:
                        interval = 2000; break;
                }

                ShowInfo(BRATENO.Properties.Resources.rsDownloadStartIndex);
                Application.DoEvents();
                Thread.Sleep(interval);

                cmdResult = clsDownLoadIntf.DownloadCMD(idxfile, type2);
                if (cmdResult == -2)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                }
                else if (cmdResult != 0)
                {
                    ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                    this.Cursor = Cursors.Default;
                    return;
                }
                else
                {
                    Application.DoEvents();
                    Thread.Sleep(500);

                    downloadfile(idxfile);
                }
            }

            // The finish message and the default cursor are reached only when neither command
            // returned a value other than 0 or -2.
            ShowInfo(BRATENO.Properties.Resources.rsDownloadGoddsFinished);
            this.Cursor = Cursors.Default;
        }
    }
}
