/*
 * Shows the reader app settings held in the static ClsParameterControl fields, lets the user
 * change them and writes them back. On load, the COM port list is filled first and then the
 * default-button handler copies the current values into the controls. The old used-software value
 * is kept so the OK handler can tell whether the save and send folders must be rebuilt. Several
 * visible combo boxes only supply an index into a parallel list that holds the stored value: skin
 * name into skin file, and used software into software flag and transfer file version.
 */
using System;
using System.Windows.Forms;
using DBAccess.EAI;
using Boundary.BRATANIA;
using Control.STK;

/// <summary>
/// 界面层
/// </summary>  
namespace Boundary.STK
{
    /// <summary>
    /// 程序讀讓器APP設定畫面類別
    /// </summary>
    public partial class FrmParameterSampleZM : Form
    {
        /// <summary>
        /// 表單處理元件
        /// </summary>
        ClsFormProcess2 pClsFormProcess;
        /// <summary>
        /// 皮肤名称
        /// </summary>
        public string OldSkinName;
        /// <summary>
        /// 所屬系統
        /// </summary>
        public string OldUsedSoftware;

        /// <summary>
        /// 建構子
        /// </summary>
        public FrmParameterSampleZM()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 取得表單處理器
        /// </summary>
        public ClsFormProcess2 getFormProcess()
        {
            // Load creates this same instance when it runs first, so there is only ever one
            // processor per form, whichever path creates it.
            if (pClsFormProcess == null)
                pClsFormProcess = new ClsFormProcess2(this, true);
            return pClsFormProcess;
        }

        /// <summary>
        /// 程序讀讓器APP設定畫面載入事件
        /// </summary>
        private void FrmParameter_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
                pClsFormProcess = new ClsFormProcess2(this, true);

            // Ports must be listed before button1_Click runs, or IndexOf there cannot find the
            // saved port and leaves the combo unselected.
            FillComPort();

            button1_Click(null, null);
            // These snapshots are taken after the controls are filled; button4_Click compares
            // OldUsedSoftware with the newly chosen software.
            this.OldSkinName = ClsParameterControl.defaultSkinName;
            this.OldUsedSoftware = ClsParameterControl.defaultUsedSoftware;
            // The comparison is case-sensitive and exact, so any other customer string hides the
            // button.
            btnFileFormatSet.Visible = DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA");

            ckbGoodsHasTitle.Visible = DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("NORBETOR");
        }

        /// <summary>
        /// 序列阜下拉事件
        /// </summary>
        private void FillComPort()
        {
            // With zero or several ports nothing is selected here; the caller picks the entry
            // through IndexOf instead.
            cmbdefaultComPort.Items.Clear();
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
            {
                cmbdefaultComPort.Items.Add(ports[i]);
            }
            if (cmbdefaultComPort.Items.Count == 1)
                cmbdefaultComPort.SelectedIndex = 0;
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            string[] arrayAry;
            ClsParameterControl.Freshvalues();
            ClsParameterControl.isLocalBackup = ckbisLocalBackup.Checked;

            ClsParameterControl.isOutputCursorKey = ckbisOutputCursorKey.Checked;

            ClsParameterControl.isAutoRunOnStart = ckbisAutoRunOnStart.Checked;
            ClsParameterControl.isBarcodeRepeat = ckbisBarcodeRepeat.Checked;

            ClsParameterControl.defaultComPort = cmbdefaultComPort.Text;
            ClsParameterControl.defaultInterfaceType = cmbdefaultInterfaceType.Text;
            // An empty skin selection falls back to the first entry, and the stored value is the
            // item at the same index in cmbdefaultSkinFile. Selecting name index 2, for example,
            // stores skin file item 2, so both lists must keep the same order.
            if (cmbdefaultSkinName.SelectedIndex == -1) cmbdefaultSkinName.SelectedIndex = 0;
            ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[cmbdefaultSkinName.SelectedIndex].ToString();
            // Bluetooth maps to 0 and 433 to 1, matching how button1_Click reads defaultComType
            // back.
            ClsParameterControl.defaultComType = rdbBluetooth.Checked ? 0 : 1;

            ClsParameterControl.defaultOutputCursorKeyType = rdnBarcodeNum.Checked ? 0 : 1;

            if (cmbdefaultUsedSoftware.SelectedIndex == -1) cmbdefaultUsedSoftware.SelectedIndex = 0;
            // The software index also picks from the flag list (four items) and the transfer
            // version list (five items). The software list itself has one item.
            ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
            ClsParameterControl.isInsertSoftwareDB = ckbisInsertSoftwareDB.Checked;

            // The raw index is stored, -1 when nothing is chosen; button1_Click writes it straight
            // back to SelectedIndex.
            ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;
            ClsParameterControl.hasNumberDigit = ckbhasNumberDigit.Checked;

            // The transfer version is chosen by the used-software index, not by its own combo's
            // selection.
            string tmp = cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();

            // Each entry must read "version;number". For example "A;2" stores version "A" and
            // connection 2. Without a ';' or an integer after it, this throws before anything is
            // saved.
            arrayAry = tmp.Split(';');
            ClsParameterControl.defaultTransFileVer = arrayAry[0];
            ClsParameterControl.defaultConnection = int.Parse(arrayAry[1]);

            ClsParameterControl.isLocalQuery = ckbisLocalQuery.Checked;
            ClsParameterControl.isInsertDB = ckbInsertDB.Checked;

            // This file-format value is written at once, before Savevalues, so it is not rolled
            // back if the later save fails.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("NORBETOR"))
            {
                ClsFileFormatControl tmpClsFileFormatControl = new ClsFileFormatControl();
                tmp = ckbGoodsHasTitle.Checked ? "Y" : "N";
                tmpClsFileFormatControl.updateFileFormatValue("GOODSIN", "HASTITLE", tmp);
            }

            // Each folder is rebuilt when it is empty or the software changed. Switching from A to
            // B sets it to xmlConfigPath\B.
            if (ClsParameterControl.ssFileSaveDir.Length == 0 || this.OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
                ClsParameterControl.ssFileSaveDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;

            if (ClsParameterControl.ssFileSendDir.Length == 0 || OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
                ClsParameterControl.ssFileSendDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
            // On failure the error is shown and the dialog stays open with no OK result; finally
            // restores the cursor in both cases.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ClsParameterControl.Savevalues();
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowSaveFail(this, ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            ClsParameterControl.FreshGlobalValues();
            // Setting DialogResult closes a modal dialog and reports OK to the caller.
            this.DialogResult = DialogResult.OK;
            ClsFormInfo.ShowEditSuccess(this);
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 默认按钮
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // initValues runs first; every control below is then set from the resulting fields.
            ClsParameterControl.initValues();

            ckbisOutputCursorKey.Checked = ClsParameterControl.isOutputCursorKey;

            ckbisAutoRunOnStart.Checked = ClsParameterControl.isAutoRunOnStart;

            ckbisBarcodeRepeat.Checked = ClsParameterControl.isBarcodeRepeat;

            // IndexOf returns -1 when the stored text is not in the list, which clears the
            // selection.
            cmbdefaultInterfaceType.SelectedIndex = cmbdefaultInterfaceType.Items.IndexOf(ClsParameterControl.defaultInterfaceType);

            cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(ClsParameterControl.defaultComPort);

            cmbdefaultSkinName.SelectedIndex = cmbdefaultSkinFile.Items.IndexOf(ClsParameterControl.defaultSkinName);

            int usedSoftwareIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(ClsParameterControl.defaultUsedSoftware);
            // The flag list can be longer than the software list. A flag found at index 3, for
            // example, with only one software item gives -1 instead of an out-of-range index.
            cmbdefaultUsedSoftware.SelectedIndex = usedSoftwareIndex < cmbdefaultUsedSoftware.Items.Count ? usedSoftwareIndex : -1;
            // Called directly so the connect button text is refreshed even when the index did not
            // change and no event fired.
            cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);
            // Unchecking this runs its handler, which forces local backup on; the next line then
            // restores the stored backup value, so this order matters.
            ckbisInsertSoftwareDB.Checked = ClsParameterControl.isInsertSoftwareDB;
            ckbisLocalBackup.Checked = ClsParameterControl.isLocalBackup;

            if (ClsParameterControl.defaultComType == 0)
                rdbBluetooth.Checked = true;
            else
                rdb433.Checked = true;

            if (ClsParameterControl.defaultOutputCursorKeyType == 0)
                rdnBarcodeNum.Checked = true;
            else
                rdnBarcode.Checked = true;

            // Values outside -1 to 5 make the combo throw, because it has six items.
            cmbdefaultNumber.SelectedIndex = ClsParameterControl.defaultNumber;
            ckbhasNumberDigit.Checked = ClsParameterControl.hasNumberDigit;

            // These two start fixed, whatever the stored isLocalQuery and isInsertDB are.
            ckbisLocalQuery.Checked = true;
            ckbInsertDB.Checked = false;

            // For this customer, the cursor-key output and barcode choice are forced, and the
            // title flag is read from the file format settings.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("NORBETOR"))
            {
                ckbisOutputCursorKey.Checked = true;
                rdnBarcode.Checked = true;

                ClsFileFormatControl tmpClsFileFormatControl = new ClsFileFormatControl();
                ckbGoodsHasTitle.Checked = tmpClsFileFormatControl.getFileFormatValue("GOODSIN", "HASTITLE").Equals("Y");
            }
        }

        /// <summary>
        /// check按鈕勾選
        /// </summary>
        private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
        {
            groupBox2.Enabled = ckbisOutputCursorKey.Checked;
        }

        /// <summary>
        /// 自動備份事件
        /// </summary>
        private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
        }

        /// <summary>
        /// 建置資料庫或web伺服器連線
        /// </summary>
        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex < 0)
                return;
            // Only flags not starting with "WEB" rebuild the global data connection. A flag
            // shorter than three characters makes Substring throw.
            if (!cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0, 3).Equals("WEB"))
                DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect(true);
        }

        /// <summary>
        /// 傳輸程式選擇事件
        /// </summary>
        private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex < 0)
                return;

            // The same three-character prefix test as in btnSetDBString_Click picks the label of
            // that button.
            if (cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0, 3).Equals("WEB"))
                btnSetDBString.Text = BRATENO.Properties.Resources.rsWebConnect;
            else
                btnSetDBString.Text = BRATENO.Properties.Resources.rsDBConnect;
        }

        /// <summary>
        /// 檔案格式設定事件
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Load shows this button only for ZALTARIA, so the else branch runs only if the button
            // is made visible some other way.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA"))
            {
                FrmParameterFileDir tmpFrmParameterFileDir = new FrmParameterFileDir();
                tmpFrmParameterFileDir.ShowDialog();
            }
            else
            {
                FrmParameterFile2 tmpFrmParameterFile1 = new FrmParameterFile2();
                tmpFrmParameterFile1.ShowDialog();
            }

        }

        /// <summary>
        /// 無線設定事件
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            Frm433Setup tmp = new Frm433Setup();
            tmp.ShowDialog();
        }

        /// <summary>
        /// 產品辨識碼ui
        /// </summary>
        private void label4_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 產品是辨識碼自動新增ui
        /// </summary>
        private void cmbdefaultNumber_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 上傳至資料庫勾選取消
        /// </summary>
        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
            // Turning off software DB upload turns local query and backup on and turns auto insert
            // off.
            if (!ckbisInsertSoftwareDB.Checked)
            {
                ckbisLocalQuery.Checked = true;
                ckbisLocalBackup.Checked = true;
                ckbInsertDB.Checked = false;
            }
        }

        /// <summary>
        /// 自動上傳資料庫取消事件
        /// </summary>
        private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps auto insert unchecked while software upload is off. Re-setting false raises
            // the event once more, but no further change follows.
            if (!ckbisInsertSoftwareDB.Checked)
                ckbInsertDB.Checked = false;
        }

        /// <summary>
        /// 滑鼠或控制項游標進入事件
        /// </summary>
        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {
            // The text is saved first because FillComPort clears the items. If the port is gone,
            // the selection FillComPort made is kept.
            string currentPort = cmbdefaultComPort.Text;
            FillComPort();
            int portIndex = cmbdefaultComPort.Items.IndexOf(currentPort);
            if (portIndex >= 0)
                cmbdefaultComPort.SelectedIndex = portIndex;
        }
    }
}
