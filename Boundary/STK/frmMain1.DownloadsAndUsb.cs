/*
 * Runs the form's transfers with a handheld device over USB. From menu and toolbar handlers it
 * builds goods and bill files and sends them down, imports customer files into the GOODS or BILLS
 * tables, and pulls scanned records back up. The download paths share one order of steps: build a
 * file or payload locally, call AttemptConnection, send a command code through clsDownLoadIntf,
 * and on a zero reply pass the file path to downloadfile. The receive loops use the form's
 * threadrunflag, receivetype and setStateMode state, poll the device until it has been idle for a
 * fixed number of seconds, and keep the UI alive with Application.DoEvents. Many branches test
 * ClsGlobal.defaultCustomer or defaultSystemNo, so the configured codes choose which importer,
 * exporter or device command runs; ApplyResource localizes the form's visible text.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DBAccess.EAI;
using Boundary.BRATANIA;
using Common.EAI;
using Control.STK;
using BRATENO.Properties;
using System.Threading;
using System.Data;


namespace Boundary.STK
{
    public partial class frmMain1 : Form
    {
        #region 下载商品
        /// <summary>
        /// 下载商品信息
        /// </summary>
        private void DownloadHYGoods(bool isLocal)
        {
            // The same code is sent with DownloadDATA below and checked against byte 2 of the
            // reply frame, so both uses must stay in step.
            byte type = 0x10;
            receivetype = 2;//不启用接收重复数据功能
            //连接设备
            if (!AttemptConnection())
            {
                return;
            }
            
            Application.DoEvents();
            Thread.Sleep(50);


            // threadrunflag is the loop's run condition and is cleared again on each exit path
            // after this point. The same paths pair this setStateMode(true) with a
            // setStateMode(false).
            this.threadrunflag = true;
            setStateMode(true);


            int time = 0;
            Application.DoEvents();
            Thread.Sleep(10);

            int nlen = 0;
            byte[] rbuff = new byte[ReadLength];

            // dt holds the time the last usable frame arrived, and the timeout below is measured
            // from it rather than from the start of the method.
            DateTime dt = DateTime.Now;

            bool isReceiveData = false;
            string s_Result = string.Empty;

         
            // Sends the command code with -1 as the first argument. The loop below then waits for
            // the device's reply frame through ListenerUSBCMD.
            Control.STK.clsDownLoadIntf.DownloadDATA(-1, type);//0X10
            Thread.Sleep(20);

            while (true)
            {
                //每100次只刷新一次界面，防止万一程序有问题界面停止不能操作
                if (time > 100)
                {
                    time = 0;
                    Application.DoEvents();
                }
                if (!threadrunflag)
                {
                    break;
                }
                else
                {
                    DateTime enddt = System.DateTime.Now;
                    // Moving now back five seconds and comparing it with dt ends the loop once
                    // more than five seconds pass without a frame longer than four bytes. For
                    // example, dt at second 0 and now at second 6 gives second 1, which is later
                    // than dt, so the loop breaks.
                    enddt = enddt.AddSeconds(-5);
                    //5秒内如果没有接收到数据,就退出循环
                    if (enddt.CompareTo(dt) > 0)
                    {
                        //如果时间超时,退出 
                        break;
                    }

                    //逐条数据处理

                    try
                    {
                        // A read that throws is logged and ends the loop with isReceiveData still
                        // false, which leads to the message in the final else branch.
                        nlen = Control.STK.clsDownLoadIntf.ListenerUSBCMD(rbuff);
                    }
                    catch (Exception ex)
                    {
                        ClsFormInfo.LogError(ex);
                        break;
                    }

                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("收到数据:" + nlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(rbuff, nlen));
                    }

                    // Frames of four bytes or fewer are ignored and do not refresh dt. A longer
                    // frame is taken as the reply: byte 2 must echo the command code, and byte 4
                    // gives the length of the text payload that starts at offset 5.
                    if (nlen > 4)
                    {
                        dt = System.DateTime.Now;

                        if (rbuff[2] != type)
                        {
                            break;
                        }

                        // For example, nlen 20 and rbuff[4] = 12 give 12 + 5 = 17, which fits
                        // within 20, so bytes 5 to 16 are decoded. With rbuff[4] = 18 the sum is
                        // 23, more than 20, and the loop ends without data. The length is a single
                        // byte, so the payload can be at most 255 bytes.
                        int fileLength = rbuff[4];
                        if (fileLength + 5 > nlen)
                        {
                            break;
                        }
                        s_Result = System.Text.Encoding.UTF8.GetString(rbuff, 5, fileLength);
                        // Strips NUL padding and surrounding white space before the text reaches
                        // get_chkgoodsFile.
                        s_Result = s_Result.Replace("\0", "").Trim();

                        isReceiveData = true;

                        // Only the first valid frame is used; the loop stops as soon as that frame
                        // is parsed.
                        break;

                    }

                    time++;
                    Thread.Sleep(20);
                }


            }

            if (isReceiveData)
            {
                // The goods file is written into ssFileSendDir, and this same path is later sent
                // to the device.
                String ssfilepath = ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
                if (!System.IO.Directory.Exists(ClsGlobal.ssFileSendDir))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                    }
                    catch (Exception ex)
                    {
                        // A failed directory creation logs the exception and the path, then resets
                        // the state mode and run flag before returning, like the other error
                        // exits.
                        ShowInfo("创建目录失败");
                        ClsFormInfo.LogError(ex);
                        ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);

                        setStateMode(false);
                        threadrunflag = false;
                        return;
                    }
                }
                int ntemp = 0;

                // Builds GOODS.DLF from the received text and returns a record count. A positive
                // count continues; zero reports no data and a negative count reports a file error,
                // and both of those reset state and return.
                ntemp = Control.STK.ClsPRIRIZARealTimeControl.get_chkgoodsFile(isLocal,ssfilepath, s_Result);


                // The count is shown before the outcome message, so zero and negative counts are
                // also displayed.
                ShowInfo("文件产生完成,总记录数" + ntemp.ToString());


                if (ntemp > 0)
                {
                    ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
                }
                else
                {
                    if (ntemp == 0)
                    {
                        ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                        setStateMode(false);
                        threadrunflag = false;
                        return;
                    }
                    else
                    {
                        ShowInfo(BRATENO.Properties.Resources.rsCreateFileError);
                        setStateMode(false);
                        threadrunflag = false;
                        return;
                    }
                }

                // The short pauses with DoEvents let the status messages paint before the blocking
                // device command starts.
                Thread.Sleep(500);

                ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);

                Application.DoEvents();
                Thread.Sleep(50);

                // The wait cursor stays until either the response-error return or the final
                // cleanup, and both restore Cursors.Default.
                this.Cursor = Cursors.WaitCursor;


                // The result of DownloadCMD picks the outcome. -2 shows the no-data message but
                // still falls through to the finished message and normal cleanup. Any other
                // non-zero value aborts with a response error, and 0 goes on to downloadfile.
                int retu = Control.STK.clsDownLoadIntf.DownloadCMD(ssfilepath, 0x11);
                if (retu == -2)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                }
                else
                    if (retu != 0)
                    {
                        ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                        this.Cursor = Cursors.Default;
                        setStateMode(false);
                        threadrunflag = false;
                        return;
                    }
                    else
                    {
                        Application.DoEvents();
                        Thread.Sleep(500);

                        // The file transfer starts only after the device accepted the command and
                        // a half-second pause has passed.
                        downloadfile(ssfilepath);

                    }
          

                ShowInfo(BRATENO.Properties.Resources.rsDownloadGoddsFinished);
            }
            else
            {
                // Reached on timeout, on a read exception, on a wrong command byte, on a payload
                // length beyond nlen, or when threadrunflag was cleared.
                ShowInfo("没有收到正确的命令");
            }

            setStateMode(false);
            threadrunflag = false;
            this.Cursor = Cursors.Default;

        }
        #endregion 9800

        #region 下载单据
        /// <summary>
        /// 下载单据信息
        /// </summary>
        private void Download9800Bills(bool isLocal)
        {

            // If the directory cannot be created, the failure is only shown and logged, and
            // execution continues to get_BillFile with the same path.
            if (!System.IO.Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                catch (Exception ex)
                {
                    ShowInfo("创建目录失败");
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);


                }
            }


            string filepath = ClsGlobal.ssFileSendDir + "\\" + "Bill.DLF";
            Control.STK.ClsFZFileOPControl objControl = new Control.STK.ClsFZFileOPControl();
            int iRowNumber = 0;

            // Builds Bill.DLF for command code 0x2A and returns the row count. The same code is
            // passed to DownloadCMD below, so the two must match. Zero or a negative count stops
            // before any connection to the device is tried.
            iRowNumber = objControl.get_BillFile((byte)0x2A, true, filepath);

            if (iRowNumber > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);


            }
            else
            {
                if (iRowNumber == 0)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.Resources.rsCreateFileError);
                }

                return;
            }

            // Unlike DownloadHYGoods, this method builds the file before connecting. It never
            // touches threadrunflag or setStateMode, because nothing is read back in a loop.
            Thread.Sleep(1000);


            ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);
            //连接设备
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();

            Thread.Sleep(2000);

            // A result of 0 sends the file through downloadfile and -2 reports no data. Any other
            // value falls through to the response error at the end.
            int ret = Control.STK.clsDownLoadIntf.DownloadCMD(filepath, (byte)0x2A);
            if (ret == -2)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                return;
            }
            else if (ret == 0)
            {
                Application.DoEvents();
                Thread.Sleep(500);

                downloadfile(filepath);
                return;
            }

            ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);

        }
        #endregion 9800

        /// <summary>
        /// 下载商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Customers with their own goods download return from their branch. The import-only
            // branches and TELDEZO fall through to DownloadGoods below.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ELVANOR001") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVDELIN") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DALDAREL"))
            {
                // Both flags are passed as true. These customer codes build and send their goods
                // through Download9800FZGoods and return before DownloadGoods is reached.
                Download9800FZGoods(true, true);
                return;
            }
            else if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("HYSOFTDB"))
            {
                // This menu passes isLocal as true, while ToolStripMenuItem7 passes false after
                // calling openconnect.
                DownloadHYGoods(true);
                return;
            }
            else if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
            {

                Control.STK.ClsDataControl objControl = new Control.STK.ClsDataControl();


                Control.STK.ClsCYDataControl objControl2 = new Control.STK.ClsCYDataControl();

                // DeleteData("GOODS") runs before the customer's text import. If the import fails,
                // the handler shows an error and returns without downloading.
                objControl.DeleteData("GOODS");
                if (!objControl2.ImportText())
                {
                    ShowInfo("读取goods.txt失败!");
                    return;
                }



            }
            else if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA"))
            {

                Control.STK.ClsDataControl objControl = new Control.STK.ClsDataControl();

     

                Control.STK.ClsEVLETIADataControl objControl2 = new Control.STK.ClsEVLETIADataControl();

                // Follows the same delete-then-import order as the branch above, using this
                // customer's importer.
                objControl.DeleteData("GOODS");
                if (!objControl2.ImportText())
                {
                    ShowInfo("读取goods.txt失败!");
                    return;
                }



            }
            else if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC"))
            {

                Control.STK.ClsDataControl objControl = new Control.STK.ClsDataControl();

           

                Control.STK.ClsDRARATECDataControl objControl2 = new Control.STK.ClsDRARATECDataControl();

                // Follows the same delete-then-import order, using this customer's importer.
                objControl.DeleteData("GOODS");
                if (!objControl2.ImportText())
                {
                    ShowInfo("读取goods.txt失败!");
                    return;
                }



            }
            else if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("TELDEZO"))
            {
                //整理软件库的数据
                if (DBAccess.EAI.ClsGlobal.isInsertSoftwareDB)
                {
                    // openconnect runs before the reconciliation calls. Key type 0 and 1 each
                    // select one update routine; any other value runs neither, but the start and
                    // finish messages still appear.
                    openconnect();
                    ShowInfo("整理数据开始!");
                    switch (DBAccess.EAI.ClsGlobal.defaultOutputCursorKeyType)
                    {
                        case 0: //序列号
                            Control.STK.ClsACTScanDataControl.updategoodsinfobysubno();
                            break;
                        case 1: //货号
                            Control.STK.ClsACTScanDataControl.updategoodsinfo();
                            break;

                        default: break;
                    }
                    ShowInfo("整理数据完成!");

                }

            }

            // Every path that reaches this point calls DownloadGoods with the first two arguments
            // true; only this customer code passes false as the third.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("S7433TOOL"))
            {
                DownloadGoods(true,true,false);
                return;
            }
            DownloadGoods(true, true, true);
        }
        /// <summary>
        /// Lets the user pick a file and sends it to the device: type 0 goes through
        /// FIREDownloadCMD, and any other type goes through DownloadCMD with code 0x92. A cancelled
        /// dialog or a failed connection returns before anything is sent, and any non-zero reply
        /// stops before downloadfile.
        /// </summary>
        private void downloadprogramnadlib(int type)
        {
            String filepath = string.Empty;

            if (DialogResult.OK != ofdProgram.ShowDialog()) return;
            filepath = ofdProgram.FileName;
            //连接设备
            if (!AttemptConnection())
            {
                return;
            }
            // Three-second waits surround the command: one after connecting and one before
            // downloadfile starts the transfer.
            Thread.Sleep(3000);
            int ret = -1;
            if (type == 0)// 固件
            {
                ret = Control.STK.clsDownLoadIntf.FIREDownloadCMD(filepath);
            }
            else
            {
                ret = Control.STK.clsDownLoadIntf.DownloadCMD(filepath, 0x92);
            }

            if (ret != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }


            Thread.Sleep(3000);
            downloadfile(filepath);

        }


        #region 下载商品文件

        /// <summary>
        /// 下载商品文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            String filepath = string.Empty;

            // One customer code uses a fixed file path without a dialog and returns if that file
            // is missing. Every other code asks for a file through ofdCommodity.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("VALRELIA"))
            {
                 filepath = string.Empty;

                 filepath = "c:\\phh\\spzd.txt";
                 if (!System.IO.File.Exists(filepath))
                 {
                     ShowInfo("文件不存在!" + filepath);
                     return;
                 }
            }
            else
            {
                if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("TORDANO"))
                {
                    // FilterIndex is 1-based, so 4 preselects the dialog's fourth filter for this
                    // customer; the stock dialog further down does the same.
                    ofdCommodity.FilterIndex = 4;
                }

                if (DialogResult.OK != ofdCommodity.ShowDialog()) return;
                filepath = ofdCommodity.FileName;
            }
            
            Cursor = Cursors.WaitCursor;
            Control.STK.ClsDataControl objControl = new Control.STK.ClsDataControl();
            // DeleteData runs once for all the import branches below, before the import start
            // message is shown.
            objControl.DeleteData("GOODS");

            ShowInfo(BRATENO.Properties.Resources.rsImportStart);
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("PRITENIA"))
            {
                Control.STK.ClsPRITENIAFileOPControl fileOPControl = new Control.STK.ClsPRITENIAFileOPControl();
                bool b_t = fileOPControl.ImportExcel(filepath,true);

                // This customer's goods quantities are updated after the Excel import whether or
                // not the import succeeded.
                Control.STK.ClsPRITENIAScanDataControl.updateGoodsQty();
                this.Cursor = Cursors.Default;
                if (b_t)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportSuccess);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportFail);
                }
            }
            else if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZENREVIK"))
            {
                Control.STK.ClsZENREVIKFileOPControl fileOPControl = new Control.STK.ClsZENREVIKFileOPControl();
                bool b_t = fileOPControl.ImportExcel(filepath, true);
                

                this.Cursor = Cursors.Default;
                if (b_t)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportSuccess);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportFail);
                }
            }
            else if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("TORDANO"))
            {
                // A second dialog asks for the stock file. Cancelling it restores the cursor and
                // returns before either import runs.
                ofdStock.FilterIndex = 4;
                if (DialogResult.OK != ofdStock.ShowDialog())
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                string filepaht2 = ofdStock.FileName;

                Control.STK.ClsTORDANOFileOPControl fileOPControl2 = new Control.STK.ClsTORDANOFileOPControl();
                bool b_t3 = fileOPControl2.ImportExcel(filepath, true);


                this.Cursor = Cursors.Default;
                if (b_t3)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportSuccess);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportFail);
                }


                // The goods import and the stock import each show their own success or failure
                // message, so the user sees two results.
                bool b_t2 = fileOPControl2.Importstock(filepaht2, true);

                this.Cursor = Cursors.Default;
                if (b_t2)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportSuccess);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportFail);
                }
            }
            else if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ELVANOR001"))
            {
                Control.STK.ClsELVANOR001FileOPControl fileOPControl = new Control.STK.ClsELVANOR001FileOPControl();
                bool b_t = fileOPControl.ImportText(filepath, false);


                this.Cursor = Cursors.Default;
                if (b_t)
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportSuccess);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportFail);
                }
            }
            else
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("S7433TOOL"))
            {
                Control.STK.ClsS7433ToolFileOPControl fileOPControl = new Control.STK.ClsS7433ToolFileOPControl();
                if (fileOPControl.ImportExcel(filepath, true))
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportSuccess);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportFail);
                }
            }
            else if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("BAIDU"))
            {
                Control.STK.ClsBaiDuFileOPControl fileOPControl = new Control.STK.ClsBaiDuFileOPControl();
                if (fileOPControl.ImportExcel(filepath, true))
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportSuccess);
                }
                else
                {
                    ShowInfo(BRATENO.Properties.CommResource.rsImportFail);
                }
            }
            else
            {
                // On the generic path, importdata returns the message shown to the user. One
                // customer code also updates goods IDs after the import.
                string strImportmessage = objControl.importdata("GOODS", filepath);

                if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("VALRANIA"))
                {
                    Control.STK.ClsCYTATROScanDataControl.updategoodsID();
                }

                ShowInfo(strImportmessage);
            }

         

            // Restores the cursor for the branches that did not already do so.
            Cursor = Cursors.Default;

        }
        #endregion
        /// <summary>
        /// 参数文件导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // setType is called before ShowDialog so the form's mode is set by the time it opens.
            FrmParameterFile2 frmTmp = new FrmParameterFile2();
            frmTmp.setType(0);
            frmTmp.ShowDialog();
        }


        /// <summary>
        /// 下载商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            // openconnect runs first, and isLocal false is passed to whichever download path runs.
            // The other goods menu handler passes true.
            openconnect();
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("HYSOFTDB"))
            {
                DownloadHYGoods(false);
            }
            else
            {
                DownloadGoods(false, true, true);
            }
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        #region
      

        private void ApplyResource()
        {
            // ComponentResourceManager reads this form's resources for the current UI culture and
            // applies them by key, so each key used below must match a resource entry.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain1));
            // Only the form's direct child controls are visited here; the loop does not descend
            // into containers, and ckbIsNotQuery is applied separately just below.
            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {

                resources.ApplyResources(ctrl, ctrl.Name);
            }
            resources.ApplyResources(ckbIsNotQuery, ckbIsNotQuery.Name);
            for (int i = 0, rowscount = this.menuStrip1.Items.Count; i < rowscount; i++)
            {
                var c = this.menuStrip1.Items[i];
                // The exact-type test skips separators and any subclass of ToolStripMenuItem, and
                // only two menu levels are localized.
                if (c.GetType() == typeof(ToolStripMenuItem))
                {
                    resources.ApplyResources(c, ((ToolStripMenuItem)c).Name);


                    for (int j = 0, rowscount2 = ((ToolStripMenuItem)c).DropDownItems.Count; j < rowscount2; j++)
                    {
                        var c2 = ((ToolStripMenuItem)c).DropDownItems[j];
                        if (c2.GetType() == typeof(ToolStripMenuItem))
                        {
                            resources.ApplyResources(c2, ((ToolStripMenuItem)c2).Name);
                        }


                    }
                }
            }
            // Toolbar buttons and split buttons are localized by their Name, and for split buttons
            // each drop-down item is localized as well.
            for (int i = 0, rowscount = tsDownload.Items.Count; i < rowscount; i++)
            {
                var c = tsDownload.Items[i];


                if (c.GetType() == typeof(ToolStripButton))
                {
                    resources.ApplyResources(c, ((ToolStripButton)c).Name);
                }

                if (c.GetType() == typeof(ToolStripSplitButton))
                {
                    resources.ApplyResources(c, ((ToolStripSplitButton)c).Name);
                    for (int j = 0; j < ((ToolStripSplitButton)c).DropDownItems.Count; j++)
                    {
                        var c2 = ((ToolStripSplitButton)c).DropDownItems[j];
                        resources.ApplyResources(c2, c2.Name);
                    }
                }
            }

            for (int i = 0; i < listView2.Columns.Count; i++)
            {
                var headerobj = listView2.Columns[i];
                // Columns use their Tag string as the resource key, so every column needs a
                // non-null Tag or ToString throws.
                resources.ApplyResources(headerobj, headerobj.Tag.ToString());
            }
            switch (DBAccess.EAI.ClsGlobal.languagetype)
            {
                case 0:
                    this.Text = AssemblyTitle;
                    break;
                case 1:
                    this.Text = AssemblyTrademark;
                    break;
                case 3:
                default:
                    resources.ApplyResources(this, "$this");
                    this.Text = this.Text + 'V' + AssemblyVersion;
                    break;
            }
        }

      
        public string AssemblyVersion
        {
            get
            {
                // Returns the four-part version of the executing assembly, such as 1.0.0.0.
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
        #endregion

        private void tsmiZHS_Click(object sender, EventArgs e)
        {
            // Both language handlers call changeLanguage with a culture name and true.
            changeLanguage("zh-cn", true);
        }

        private void tsmiEnglish_Click(object sender, EventArgs e)
        {
            changeLanguage("en", true);
        }

        private void tsmiGoodsQuery_Click(object sender, EventArgs e)
        {
            // A connection is opened only when data goes into the software database and the query
            // is not local.
            if (ClsGlobal.isInsertSoftwareDB && !ClsGlobal.isLocalQuery)
            {
                openconnect();
            }

            // Any earlier query form that is still alive is closed and replaced, so only one
            // instance is shown modally at a time.
            if (pfrmGoodsQuery2 != null && !pfrmGoodsQuery2.IsDisposed) { pfrmGoodsQuery2.Close(); pfrmGoodsQuery2 = null; }
            pfrmGoodsQuery2 = new frmGoodsQuery2();
            pfrmGoodsQuery2.ShowDialog();
        }

        private void tsmiDownFile_Click(object sender, EventArgs e)
        {
            String filepath = string.Empty;

            if (DialogResult.OK != ofdCommodity.ShowDialog()) return;
            filepath = ofdCommodity.FileName;

            Control.STK.ClsDataControl objControl = new Control.STK.ClsDataControl();
            objControl.DeleteData("GOODS");

            // The HASTITLE value of the GOODSIN file format tells the importer whether the first
            // line is a header; only an exact Y counts as true.
            bool hasTitle = new ClsFileFormatControl().getFileFormatValue("GOODSIN", "HASTITLE").Equals("Y");

            Control.STK.ClsZMFileOPControl fileOPControl = new Control.STK.ClsZMFileOPControl();
            // This handler always uses the ZM text importer, whatever the customer code. A failure
            // reports a format error and returns before DownloadGoods; success goes straight to
            // the download with the third argument false.
            if (!fileOPControl.ImportText(filepath,hasTitle))
            {
                ShowInfo("文件格式不符,请检查!");
                ShowInfo(BRATENO.Properties.CommResource.rsImportFail);
                return;
            }
            else
            {
                ShowInfo(BRATENO.Properties.CommResource.rsImportSuccess);
            }
            DownloadGoods(true, true, false);

        }

        private void tsmiUpUSBData_Click(object sender, EventArgs e)
        {
            UpUSB();
        }

        /// <summary>
        /// Asks the device to upload its records and passes each received block to receivedata
        /// until the device has been silent for six seconds. errorinsertcount is reset at the start
        /// and shown in the status label before and after, so it counts only this session.
        /// </summary>
        public void UpUSB()
        {
            openconnect();
            errorinsertcount = 0;
            toolStripStatusLabel1.Text = errorinsertcount.ToString();
            receivetype = 2;//不启用接收重复数据功能
            //连接设备
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();
            Thread.Sleep(500);
            int ret = -1;
            // These system numbers use UploadCMD with code 0x93, and every other system uses
            // ItemUploadCMD. A non-zero reply returns before threadrunflag and setStateMode are
            // set, so nothing needs resetting.
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9800") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9900") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9000") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("8000") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9800STOCK"))
            {
                ret = Control.STK.clsDownLoadIntf.UploadCMD(0x93);
            }
            else
            {
                ret = Control.STK.clsDownLoadIntf.ItemUploadCMD();
            }
            if (ret != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }
            this.threadrunflag = true;
            setStateMode(true);

            int ntemp1 = 0;
            Application.DoEvents();
            Thread.Sleep(10);

            int nlen = 0;
            byte[] rbuff = new byte[ReadLength];

            DateTime dt = DateTime.Now;

            while (true)
            {
                //每200次只刷新一次界面，防止万一程序有问题界面停止不能操作
                if (ntemp1 > 200)
                {
                    // The counter rises once per pass and the loop has no sleep, so DoEvents runs
                    // every 201 passes, however long each read takes.
                    ntemp1 = 0;
                    Application.DoEvents();
                }
                if (!threadrunflag)
                {
                    break;
                }
                else
                {
                    DateTime enddt = System.DateTime.Now;
                    // Six seconds without a non-empty read ends the loop; each received block
                    // moves dt forward.
                    enddt = enddt.AddSeconds(-6);
                    //6秒内如果没有接收到数据,就退出循环
                    if (enddt.CompareTo(dt) > 0)
                    {
                        //如果时间超时,退出 
                        break;
                    }

                    //逐条数据处理

                    try
                    {
                        // Clearing the buffer before every read means any bytes past nlen are zero
                        // rather than left over from an earlier, longer block.
                        Array.Clear(rbuff, 0, rbuff.Length);

                        // RENRIRIX on system 767 passes 14 to ListenerPOS; every other setup passes
                        // 11.
                        if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("767") && DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("RENRIRIX"))
                        {
                            nlen = Control.STK.clsDownLoadIntf.ListenerPOS(rbuff, 14);
                        }
                        else
                        {
                            nlen = Control.STK.clsDownLoadIntf.ListenerPOS(rbuff, 11);
                        }
                    }
                    catch (Exception ex)
                    {
                        ClsFormInfo.LogError(ex);
                        break;
                    }

                    // Every non-empty read goes to receivedata with its length; unlike
                    // DownloadHYGoods, no frame check is done here.
                    if (nlen > 0)
                    {
                        dt = System.DateTime.Now;

                        receivedata(rbuff, nlen);
                    }

                    ntemp1++;

                }


            }

            // setStateMode(false) runs on every loop exit, and the final error count is then shown
            // in the status label.
            setStateMode(false);

            toolStripStatusLabel1.Text = errorinsertcount.ToString();

        }

        /// <summary>
        /// Follows the same upload sequence as UpUSB, with these differences: the error count is
        /// reported through Showlable1, the idle timeout is five seconds, ListenerPOS always
        /// receives 11 whatever the customer, and Application.DoEvents is never called.
        /// </summary>
        public void UpUSB2()
        {
            openconnect();
            errorinsertcount = 0;
            Showlable1(errorinsertcount.ToString());
            int ntemp1 = 0;
            receivetype = 2;//不启用接收重复数据功能
            //连接设备
            if (!AttemptConnection())
            {
                return;
            }

            int ret = -1;
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9800") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9900") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9000") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("8000") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("9800STOCK"))
            {
                ret = Control.STK.clsDownLoadIntf.UploadCMD(0x93);
            }
            else
            {
                ret = Control.STK.clsDownLoadIntf.ItemUploadCMD();
            }


            if (ret != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }
            this.threadrunflag = true;
            setStateMode(true);

            int nlen = 0;
            byte[] rbuff = new byte[ReadLength];

            DateTime dt = DateTime.Now;

            while (true)
            {
                if (ntemp1 > 200)
                {
                    ntemp1 = 0;

                }
                if (!threadrunflag)
                {
                    break;
                }
                else
                {
                    DateTime enddt = System.DateTime.Now;
                    // The idle limit here is five seconds, one less than in UpUSB.
                    enddt = enddt.AddSeconds(-5);
                    //5秒内如果没有接收到数据,就退出循环
                    if (enddt.CompareTo(dt) > 0)
                    {
                        //如果时间超时,退出 
                        break;
                    }

                    //逐条数据处理

                    try
                    {
                        Array.Clear(rbuff, 0, rbuff.Length);
                        nlen = Control.STK.clsDownLoadIntf.ListenerPOS(rbuff, 11);
                    }
                    catch (Exception ex)
                    {
                        ClsFormInfo.LogError(ex);
                        break;
                    }

                    if (nlen > 0)
                    {
                        dt = System.DateTime.Now;

                        receivedata(rbuff, nlen);
                    }

                    ntemp1++;

                }


            }


            setStateMode(false);

            Showlable1(errorinsertcount.ToString());



        }
        /// <summary>
        /// Runs the USB upload and then any customer-specific follow-up. The customer checks are
        /// separate if statements, but defaultCustomer holds one string, so at most one follow-up
        /// block matches. Three codes also clear the scan data before the upload starts.
        /// </summary>
        private void tsbtnReceiveUSB_Click(object sender, EventArgs e)
        {
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("WELROREL") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("FENLAREN") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("LYBYGFZ"))
            {
                //删除SCANDATA表的所有数据
                objControl.DeleteAllData();
            }
            // UpUSB runs to completion on this thread before any export below starts.
            tsmiUpUSBData_Click(null, null);
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("TALVALIA"))
            {
                String prompt = string.Empty;
                // FinishFlowid fills prompt by reference, and its text is shown whatever it holds.
                Control.STK.ClsTalvaLiaScanDataControl.FinishFlowid(ref prompt);
                ShowInfo(prompt);
           }

            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO"))
            {
                Control.STK.ClsHXFileOPControl hxf = new Control.STK.ClsHXFileOPControl();
                hxf.ExpoftBBF();
            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2"))
            {
                Control.STK.ClsHXFileOPControl2 hxf = new Control.STK.ClsHXFileOPControl2();
                hxf.ExpoftTXT();
            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO3"))
            {
                Control.STK.ClsHXFileOPControl3 hxf = new Control.STK.ClsHXFileOPControl3();
                hxf.ExpoftTXT();
            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
            {
                Control.STK.ClsCYFileOPControl cyf = new Control.STK.ClsCYFileOPControl();
                cyf.ExportFile(true);

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("TELNERIX"))
            {
                Control.STK.ClsTELNERIXFileOPControl y = new Control.STK.ClsTELNERIXFileOPControl();
                y.ExportFile();

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA"))
            {
                Control.STK.ClsEVLETIAFileOPControl x = new Control.STK.ClsEVLETIAFileOPControl();
                x.ExportFile();

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC"))
            {
                Control.STK.ClsDRARATECFileOPControl x = new Control.STK.ClsDRARATECFileOPControl();
                x.ExportFile();

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("LANDANIX"))
            {
                Control.STK.ClsLANDANIXFileOPControl landanix = new Control.STK.ClsLANDANIXFileOPControl();
                landanix.ExportFile();

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ALLETEC"))
            {
                Control.STK.ClsS7433FileOPControl alletec = new Control.STK.ClsS7433FileOPControl();
                alletec.ExportFile();

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("WELROREL"))
            {
                
                //下载出一个DLF文件(因为KERONG是文本格式)
                String prompt = string.Empty;
                Control.STK.ClsFZFileOPControl objfzfileControl = new Control.STK.ClsFZFileOPControl();
                // The filtered output is built before the directory check and the save dialog.
                objfzfileControl.DownPos_FilterSCANDATA_Data(true, out prompt);
                String ssfilepath = ClsGlobal.ssFileSaveDir + "\\DLF.INI";
                // If the save directory is missing, the handler returns without a message and
                // skips the export dialog.
                if (!System.IO.Directory.Exists(ClsGlobal.ssFileSaveDir))
                {
                    //如果不存在目录就返回
                    return;
                }
                

                // The chosen file name goes to ExportText, and its boolean result picks the
                // success or error box.
                saveFileDialog1.FilterIndex = 0;
                if (DialogResult.OK != saveFileDialog1.ShowDialog()) return;

                if (Control.STK.ClsWELRORELFileOPControl.ExportText(saveFileDialog1.FileName))
                {
                    ClsFormInfo.ShowInformation(this, "导出成功!");
                }
                else
                {
                    ClsFormInfo.ShowError(this, "导出失败!");
                }
            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("QUAROVIO"))
            {
                Control.STK.ClsQUAROVIOFileOPControl quarovio = new Control.STK.ClsQUAROVIOFileOPControl();
                quarovio.ExportFile();

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("FENLAREN"))
            {
                Control.STK.ClsTELMERENFileOPControl telmeren = new Control.STK.ClsTELMERENFileOPControl();
                telmeren.ExportFile();

            }
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("LYBYGFZ"))
            {
                Control.STK.ClsELVANORFileOPControl elvanor = new Control.STK.ClsELVANORFileOPControl();
                elvanor.ExportFile();

            }
        }

        private void tsbtnDownload_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down, so it acts like the
            // arrow.
            tsbtnDownload.ShowDropDown();
        }

        #region 1800-01
        /// <summary>
        /// 下载单号信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiDownloadBill_Click(object sender, EventArgs e)
        {
            //连接设备
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();
            Thread.Sleep(500);

            byte[] data = new byte[ReadLength];
            // getBillNosChar fills data from offset 0 and returns the byte count. DownloadDATABILL
            // announces that count before the bytes themselves are sent, with a half-second pause
            // in between.
            int dataLength = objDataQueryControl.getBillNosChar(data, 0);

            clsDownLoadIntf.DownloadDATABILL(dataLength);

            Application.DoEvents();
            Thread.Sleep(500);

            // dataLength goes with the buffer, so the transmit call receives the count reported by
            // getBillNosChar rather than the full ReadLength.
            clsDownLoadIntf.TransmitToDevice(data, dataLength);
        }
        #endregion
        /// <summary>
        /// 测试导入文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmitestDownload_Click(object sender, EventArgs e)
        {
            // Imports a fixed text file with a comma separator and 0 as the second argument, then
            // shows the returned number.
            int d = Control.STK.clsRealTimeIntf.ImportText2("D:\\Users\\operator\\Desktop\\ysct.txt", 0, ",");

            ShowInfo(d.ToString());
            


        }

        private void tsmiImportFileBills_Click(object sender, EventArgs e)
        {
            string filepath = string.Empty;


            if (DialogResult.OK != ofdCommodity.ShowDialog()) return;
            filepath = ofdCommodity.FileName;

            Control.STK.ClsDataControl objControl = new Control.STK.ClsDataControl();
            // BILLS is cleared before importdata runs, and the message importdata returns is shown
            // as the result.
            objControl.DeleteData("BILLS");

            ShowInfo(BRATENO.Properties.Resources.rsImportStart);
            string strImportmessage = objControl.importdata("BILLS", filepath);
            ShowInfo(strImportmessage);
        }

        private void tsmiDownloadGoods_Click(object sender, EventArgs e)
        {

            Control.STK.ClsHXDataControl hxdata = new Control.STK.ClsHXDataControl();

            // Passes the table name GOODS and the file goods.DBF to ImportDBFGOODS, then starts
            // DownloadGoods with the third argument false, as tsmiDownFile does.
            hxdata.ImportDBFGOODS("GOODS","goods.DBF");

            DownloadGoods(true,true,false);
            

        }





    }
}
