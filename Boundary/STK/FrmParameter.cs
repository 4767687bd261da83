/*
 * Edits the settings held as static members of ClsParameterControl. On load the form fills the
 * serial port list, then copies the stored values into its controls through button1_Click, which
 * doubles as the reset action. button4_Click writes the controls back, saves, refreshes the
 * globals and returns OK. Several values come from parallel lists: the index chosen in a visible
 * combo box selects the item at the same position in a companion list. The used-software combo,
 * its flag list and the transfer-file list must therefore keep the same order.
 */
using System;
using System.Windows.Forms;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Boundary.STK;
using Control.STK;
using FileFormat.EAI;

using BRATENO.Properties;

namespace Boundary.STK
{
    public partial class FrmParameter : Form
    {
        public string OldSkinName;
        public string OldUsedSoftware;
        /// <summary>
        /// Software flag that locks the used-software choice; empty means the user may pick freely.
        /// </summary>
        private string SetUseSoftwareFlag = string.Empty;
        public FrmParameter()
        {
            InitializeComponent();
        }
        private ClsFormProcess2 pClsFormProcess = null;
        /// <summary>
        /// Creates the form process object on first use and shares it with FrmParameter_Load, so
        /// either caller gets the same instance.
        /// </summary>
        public ClsFormProcess2 getFormProcess()
        {
            if (null == pClsFormProcess)
                pClsFormProcess = new ClsFormProcess2(this, true);
            return pClsFormProcess;
        }
        private void FrmParameter_Load(object sender, EventArgs e)
        {
            if (null == pClsFormProcess)
                pClsFormProcess = new ClsFormProcess2(this, true);
            // The port list must be filled before button1_Click runs, because that method finds
            // the saved port by IndexOf in the list.
            FillComPort();
            button1_Click(null, null);

            // Captured before any edit; the save compares OldUsedSoftware with the new choice to
            // decide whether the file folders are reset.
            OldSkinName = ClsParameterControl.defaultSkinName;
            OldUsedSoftware = ClsParameterControl.defaultUsedSoftware;
            btnFileFormatSet.Visible = false;

            // For these two system numbers the COM port selector and the setup button are hidden.
            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo757)
                || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo737))
            {
                label1.Visible = false;
                cmbdefaultComPort.Visible = false;
                btnSetup.Visible = false;
            }                
        }
        public void SetUseSoftware(string softflag)
        {
            this.SetUseSoftwareFlag = softflag;       
        }
        private Form Frm433Setup;
        public void set433SetupForm(Form frmsetup)
        {
            Frm433Setup = frmsetup;
        }
        private void setcmbUseSoftware()
        {
            if (SetUseSoftwareFlag.Length>0)
            {
                // Looks up the flag in the flag list and applies that index to the visible
                // software list; an unknown flag gives -1, which clears the selection.
                cmbdefaultUsedSoftware.SelectedIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(SetUseSoftwareFlag);
                cmbdefaultUsedSoftware.Enabled = false;
            }
        }
        private void FillComPort()
        {
            cmbdefaultComPort.Items.Clear();
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; ++i)
                cmbdefaultComPort.Items.Add(ports[i]);
            // With exactly one port present it is preselected; with none or several, the choice is
            // left to the saved value or the user.
            if (cmbdefaultComPort.Items.Count == 1) cmbdefaultComPort.SelectedIndex = 0;
        }
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
            
                // initValues runs before the controls are copied in; the folder checks below read
                // ssFileSaveDir and ssFileSendDir as it leaves them.
                ClsParameterControl.initValues();

                ClsParameterControl.isLocalBackup = ckbisLocalBackup.Checked;
                ClsParameterControl.isOutputCursorKey = ckbisOutputCursorKey.Checked;
                ClsParameterControl.isAutoRunOnStart = ckbisAutoRunOnStart.Checked;
                ClsParameterControl.isBarcodeRepeat = ckbisBarcodeRepeat.Checked;

                ClsParameterControl.defaultComPort = cmbdefaultComPort.Text;
                ClsParameterControl.defaultInterfaceType = cmbdefaultInterfaceType.Text;

                if (cmbdefaultSkinName.SelectedIndex == -1) cmbdefaultSkinName.SelectedIndex = 0;
                // The skin value stored is the item at the same index in cmbdefaultSkinFile, not
                // the visible name; with no selection, the first entry is used.
                ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[cmbdefaultSkinName.SelectedIndex].ToString();

                // Bluetooth is stored as 0 and the other radio as 1; for the output type,
                // barcode-with-number is 0 and barcode alone is 1.
                ClsParameterControl.defaultComType = rdbBluetooth.Checked ? 0 : 1;
                ClsParameterControl.defaultOutputCursorKeyType = rdnBarcodeNum.Checked ? 0 : 1;
                if (cmbdefaultUsedSoftware.SelectedIndex == -1) cmbdefaultUsedSoftware.SelectedIndex = 0;
                ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
                ClsParameterControl.isInsertSoftwareDB = ckbisInsertSoftwareDB.Checked;

                ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;
                ClsParameterControl.hasNumberDigit = ckbhasNumberDigit.Checked;
                // The transfer-file row is picked by the used-software index and holds
                // "version;connection", e.g. "A;1" gives defaultTransFileVer "A" and
                // defaultConnection 1. A row without ';' or with a non-numeric second part throws
                // here.
                string tstr = cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
                string[] strs = tstr.Split(';');
                ClsParameterControl.defaultTransFileVer = strs[0];
                ClsParameterControl.defaultConnection = int.Parse(strs[1]);
                
                ClsParameterControl.isLocalQuery = ckbisLocalQuery.Checked;
                ClsParameterControl.isInsertDB = ckbInsertDB.Checked;

                // Each separator is taken from cmbSeparateChar at the index chosen in its own
                // combo. A missing selection (index -1) or non-numeric count text throws, and the
                // catch reports a save failure.
                ClsParameterControl.defaultBarcodeSeparate = cmbSeparateChar.Items[cmbBarcodeSeparate.SelectedIndex].ToString();
                ClsParameterControl.defaultBarcodeBetweenSeparate = cmbSeparateChar.Items[cmbBarcodeBetweenSeparate.SelectedIndex].ToString();
                ClsParameterControl.defaultBarcodeSeparateNum = int.Parse(cmbBarcodeSeparateNum.Text);
                ClsParameterControl.defaultBarcodeBetweenSeparateNum = int.Parse(cmbBarcodeBetweenSeparateNum.Text);

                // The save and send folders are reset to xmlConfigPath plus the software flag when
                // empty or when the software changed, e.g. flag "S" gives xmlConfigPath + "\S".
                if (ClsParameterControl.ssFileSaveDir.Length == 0
                    ||(OldUsedSoftware != ClsParameterControl.defaultUsedSoftware))
                {
                    ClsParameterControl.ssFileSaveDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
                }
                if (ClsParameterControl.ssFileSendDir.Length == 0
                    || (OldUsedSoftware != ClsParameterControl.defaultUsedSoftware))
                {
                    ClsParameterControl.ssFileSendDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
                }
                ClsParameterControl.Savevalues();

                
            }
            catch (Exception ex)
            {
                // On failure the method returns before FreshGlobalValues and before setting
                // DialogResult, so the dialog stays open; the finally block still restores the
                // cursor.
                ClsFormInfo.ShowSaveFail(this, ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            ClsParameterControl.FreshGlobalValues();
            this.DialogResult = DialogResult.OK;
            ClsFormInfo.ShowEditSuccess(this);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Reloads the stored settings and shows them in the controls. The order matters. The
        /// software selection is set, then locked by setcmbUseSoftware, then the connect button
        /// label is refreshed. The separator combos are matched by value through the shared
        /// cmbSeparateChar list. The counts are matched as text.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ClsParameterControl.initValues();

            ckbisOutputCursorKey.Checked = ClsParameterControl.isOutputCursorKey;
            ckbisAutoRunOnStart.Checked = ClsParameterControl.isAutoRunOnStart;
            ckbisBarcodeRepeat.Checked = ClsParameterControl.isBarcodeRepeat;
            cmbdefaultInterfaceType.SelectedIndex = cmbdefaultInterfaceType.Items.IndexOf(ClsParameterControl.defaultInterfaceType);
            cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(ClsParameterControl.defaultComPort);
            cmbdefaultSkinName.SelectedIndex = cmbdefaultSkinFile.Items.IndexOf(ClsParameterControl.defaultSkinName);

            cmbdefaultUsedSoftware.SelectedIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(ClsParameterControl.defaultUsedSoftware);
            setcmbUseSoftware();
            // Called directly because setting SelectedIndex to its current value raises no event,
            // so the button label could otherwise stay stale.
            cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);
            ckbisInsertSoftwareDB.Checked = ClsParameterControl.isInsertSoftwareDB;

            ckbisLocalBackup.Checked = ClsParameterControl.isLocalBackup;
            if (ClsParameterControl.defaultComType == 0) rdbBluetooth.Checked = true;
            else rdb433.Checked = true;
            if (ClsParameterControl.defaultOutputCursorKeyType == 0) rdnBarcodeNum.Checked = true;
            else rdnBarcode.Checked = true;

            cmbdefaultNumber.SelectedIndex = ClsParameterControl.defaultNumber;
            ckbhasNumberDigit.Checked = ClsParameterControl.hasNumberDigit;

            ckbisLocalQuery.Checked = ClsParameterControl.isLocalQuery;
            ckbInsertDB.Checked = ClsParameterControl.isInsertDB;

            cmbBarcodeSeparate.SelectedIndex = cmbSeparateChar.Items.IndexOf(ClsParameterControl.defaultBarcodeSeparate);
            cmbBarcodeBetweenSeparate.SelectedIndex = cmbSeparateChar.Items.IndexOf(ClsParameterControl.defaultBarcodeBetweenSeparate);
            cmbBarcodeSeparateNum.SelectedIndex = cmbBarcodeSeparateNum.Items.IndexOf(ClsParameterControl.defaultBarcodeSeparateNum.ToString());
            cmbBarcodeBetweenSeparateNum.SelectedIndex = cmbBarcodeBetweenSeparateNum.Items.IndexOf(ClsParameterControl.defaultBarcodeBetweenSeparateNum.ToString());
            // Called last so the between-separator combos reflect both the radio state and
            // groupBox2.Enabled, which the cursor-key check box set earlier.
            rdnBarcodeNum_CheckedChanged(null, null);
        }

        private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the group also disables every separator control inside it.
            groupBox2.Enabled = ckbisOutputCursorKey.Checked;
        }

        private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            // Barcode-repeat can only be changed while local backup is on.
            ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
        }

        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex < 0) return;
            string tstr = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
            // A flag starting with "WEB" opens the URL dialog instead of the database connection
            // setup; the flag must be at least three characters long for Substring(0, 3).
            if (tstr.Substring(0,3).Equals("WEB"))
            { 
                FrmParameterURL frmURL=new FrmParameterURL();
                frmURL.ShowDialog();
                return;
            }
            // Replaces the shared connection object in DBAccess.EAI.ClsGlobal with a new one
            // created with true.
            DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect(true);
        }

        /// <summary>
        /// Switches the connect button text between the web and database captions using the same
        /// "WEB" prefix test as btnSetDBString_Click; with no selection the text is left unchanged.
        /// </summary>
        private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex < 0) return;
            string tstr = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
            if (tstr.Substring(0, 3).Equals("WEB"))
            {
                btnSetDBString.Text = Resources.rsWebConnect;
            }
            else
            {
                btnSetDBString.Text = Resources.rsDBConnect;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            FrmParameterFile2 frmFileFormat = new FrmParameterFile2();
            frmFileFormat.ShowDialog();
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {
            Frm433Setup f433 = new Frm433Setup();
            f433.ShowDialog();
        }

        private void label4_Click(object sender, EventArgs e)
        {
            
        }

        private void cmbdefaultNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
            // Turning database insert off forces local query and local backup on; the backup
            // change in turn enables the barcode-repeat box through its handler.
            if (ckbisInsertSoftwareDB.Checked) return;
            ckbisLocalQuery.Checked = true;
            ckbisLocalBackup.Checked = true;
        }

        private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors this box onto ckbisInsertSoftwareDB, which runs that box's handler too.
            // Insert on turns local query off; insert off forces local query and backup on.
            ckbisInsertSoftwareDB.Checked = ckbInsertDB.Checked;
            if (ckbisInsertSoftwareDB.Checked)
            {
                ckbisLocalQuery.Checked = false;
            }
            else
            {
                ckbisLocalQuery.Checked = true;
                ckbisLocalBackup.Checked = true;
                ckbInsertDB.Checked = false;
            }          
        }

        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {
            // Refreshes the port list each time the combo gains focus, so ports added since load
            // appear, and restores the previous choice if that port still exists.
            string currentPort = cmbdefaultComPort.Text;
            FillComPort();
            if (cmbdefaultComPort.Items.IndexOf(currentPort) >= 0)
                cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(currentPort);
        }

        /// <summary>
        /// Shared by both output-type radios. The between-separator combos are enabled only while
        /// the group is enabled and barcode-with-number is chosen.
        /// </summary>
        private void rdnBarcodeNum_CheckedChanged(object sender, EventArgs e)
        {
            cmbBarcodeBetweenSeparate.Enabled = groupBox2.Enabled && rdnBarcodeNum.Checked;
            cmbBarcodeBetweenSeparateNum.Enabled = groupBox2.Enabled && rdnBarcodeNum.Checked;
        }
    }
}
