/*
 * Settings dialog that loads parameters from ClsParameterControl into its controls, lets the user
 * edit them, and writes them back on save. Load fills the serial-port list and then calls the
 * reset handler, so the controls always start from freshly initialised values. Several combo boxes
 * are parallel lists: the visible one supplies an index and a hidden one at the same index
 * supplies the stored value, so their item orders must stay aligned. The check-box handlers keep
 * the database options consistent, and the save handler reports success only after Savevalues
 * returns without throwing.
 */
using System;
using System.Windows.Forms;
using System.Configuration;

using DBAccess.EAI;
using BRATENO.Properties;
using Control.DORREVIK;
using Control.STK;
using Boundary.BRATANIA;

namespace Boundary.DORREVIK
{
    public partial class FrmParameterSampleDB : Form
    {
        /// <summary>
        /// Created lazily by getFormProcess or Load, whichever runs first, so both share one
        /// instance.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;

        /// <summary>
        /// Captured at load time; OldUsedSoftware is compared on save to decide whether the file
        /// directories must be reset.
        /// </summary>
        public string OldSkinName;
        public string OldUsedSoftware;

        /// <summary>
        /// Supplied from outside through set433SetupForm; stays null until then, in which case
        /// btnSetup does nothing.
        /// </summary>
        private Form Frm433Setup;

        /// <summary>
        /// Key in the application settings whose value holds the encrypted connection string.
        /// </summary>
        private string connectionstringname = "connectionstring";

        public FrmParameterSampleDB()
        {
            InitializeComponent();
        }
        public ClsFormProcess2 getFormProcess()
        { 
            if (pClsFormProcess == null) pClsFormProcess = new ClsFormProcess2(this, true);
            return pClsFormProcess;
        }
        private void FrmParameter_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null) pClsFormProcess = new ClsFormProcess2(this, true);

            FillComPort();

            // Reuses the reset handler to copy the current parameters into the controls, so it
            // must run after FillComPort or the saved port cannot be found in the list.
            button1_Click(null, null);

            OldSkinName = ClsParameterControl.defaultSkinName;
            OldUsedSoftware = ClsParameterControl.defaultUsedSoftware;

            // The file-format button is shown only for this fixed set of customer codes, the same
            // set that button2_Click routes to FrmParameterFileDir.
            btnFileFormatSet.Visible = (ClsGlobal.defaultCustomer.Equals("ZALTARIA") || ClsGlobal.defaultCustomer.Equals("CALLATO") ||
                                        ClsGlobal.defaultCustomer.Equals("EVLETIA") || ClsGlobal.defaultCustomer.Equals("DRARATEC") ||
                                        ClsGlobal.defaultCustomer.Equals("CALLATO2") || ClsGlobal.defaultCustomer.Equals("CALLATO3") || ClsGlobal.defaultCustomer.Equals("JALRIMEX")); 
                                        

            if (ClsGlobal.defaultSystemNo.Equals("757") || ClsGlobal.defaultSystemNo.Equals("737"))
            {
                label1.Visible = false;
                cmbdefaultComPort.Visible = false;
                btnSetup.Visible = false;
            }
        }

        public void set433SetupForm(Form frmsetup)
        {
            Frm433Setup = frmsetup;
        }

        /// <summary>
        /// Rebuilds the port list from the ports present right now; an earlier selection is lost
        /// because Items is cleared, and a single available port is selected automatically.
        /// </summary>
        private void FillComPort()
        {
            this.cmbdefaultComPort.Items.Clear();
            String[] portNames = System.IO.Ports.SerialPort.GetPortNames();
            foreach (string item in portNames)
                this.cmbdefaultComPort.Items.Add(item);

            if (this.cmbdefaultComPort.Items.Count == 1)
                this.cmbdefaultComPort.SelectedIndex = 0;
        }

        /// <summary>
        /// Save handler: copies every control into ClsParameterControl, persists it, and then
        /// refreshes the global values.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            ClsParameterControl.Freshvalues();
            ClsParameterControl.isLocalBackup = ckbisLocalBackup.Checked;
            ClsParameterControl.isOutputCursorKey = ckbisOutputCursorKey.Checked;
            ClsParameterControl.isAutoRunOnStart = ckbisAutoRunOnStart.Checked;
            ClsParameterControl.isBarcodeRepeat = ckbisBarcodeRepeat.Checked;
            ClsParameterControl.defaultComPort = cmbdefaultComPort.Text;
            ClsParameterControl.defaultInterfaceType = cmbdefaultInterfaceType.Text;

            // With no skin chosen, the first one is forced so the parallel lookup below has a
            // valid index.
            if (cmbdefaultSkinName.SelectedIndex == -1) cmbdefaultSkinName.SelectedIndex = 0;
            
            // The visible skin list only supplies the index; the stored name comes from the hidden
            // cmbdefaultSkinFile at that same index.
            ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[cmbdefaultSkinName.SelectedIndex].ToString();

            // Bluetooth is stored as 0 and the other radio button as 1; button1_Click reads it
            // back the same way.
            ClsParameterControl.defaultComType = rdbBluetooth.Checked ? 0 : 1;

            if (rdnBarcodeNum.Checked) ClsParameterControl.defaultOutputCursorKeyType = 0;            
            else ClsParameterControl.defaultOutputCursorKeyType = 1;            

            if (cmbdefaultUsedSoftware.SelectedIndex == -1) cmbdefaultUsedSoftware.SelectedIndex = 0;

            // Same parallel lookup as the skin: the software combo's index picks the stored flag
            // from cmbdefaultUsedSoftwareFlag.
            ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
            ClsParameterControl.isInsertSoftwareDB = ckbisInsertSoftwareDB.Checked;
            ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;
            ClsParameterControl.hasNumberDigit = ckbhasNumberDigit.Checked;
            // The transfer-file entry is also chosen by the used-software index and must have the
            // form "version;number", e.g. "A;2" gives version "A" and connection 2; without a ';'
            // or with a non-numeric second part this line or int.Parse throws before anything is
            // saved.
            string[] sVer = cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Split(';');
            ClsParameterControl.defaultTransFileVer = sVer[0];
            ClsParameterControl.defaultConnection = int.Parse(sVer[1]);
            ClsParameterControl.isLocalQuery = ckbisLocalQuery.Checked;
            ClsParameterControl.isInsertDB = ckbInsertDB.Checked;

            // Both directories are reset to the config path plus the software flag when they are
            // empty or when the software has changed since the form loaded.
            if (ClsParameterControl.ssFileSaveDir.Length == 0 || OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
                ClsParameterControl.ssFileSaveDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;

            if (ClsParameterControl.ssFileSendDir.Length == 0 || OldUsedSoftware != ClsParameterControl.defaultUsedSoftware)
                ClsParameterControl.ssFileSendDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;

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

            this.DialogResult = DialogResult.OK;

            ClsFormInfo.ShowEditSuccess(this);            
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reset handler: reloads the parameters and pushes them into the controls; values not
        /// found in a list give IndexOf -1, which clears the selection.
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
            int usedSoftwareIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(ClsParameterControl.defaultUsedSoftware);
            // The flag list can hold more entries than the visible software list, so an index
            // beyond the visible items is turned into -1 instead of being assigned.
            cmbdefaultUsedSoftware.SelectedIndex = usedSoftwareIndex < cmbdefaultUsedSoftware.Items.Count ? usedSoftwareIndex : -1;

            // Called directly so the connect button's caption follows the loaded software even if
            // setting SelectedIndex raised no change event.
            cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);

            ckbisInsertSoftwareDB.Checked = ClsParameterControl.isInsertSoftwareDB;
            ckbisLocalBackup.Checked = ClsParameterControl.isLocalBackup;

            if (ClsParameterControl.defaultComType == 0) rdbBluetooth.Checked = true;
            else rdb433.Checked = true;

            if (ClsParameterControl.defaultOutputCursorKeyType == 0) rdnBarcodeNum.Checked = true;
            else rdnBarcode.Checked = true;

            // The stored number is used as a raw index, so it must be -1 or within the items of
            // cmbdefaultNumber.
            cmbdefaultNumber.SelectedIndex = ClsParameterControl.defaultNumber;
            ckbhasNumberDigit.Checked = ClsParameterControl.hasNumberDigit;
            ckbisLocalQuery.Checked = ClsParameterControl.isLocalQuery;
            ckbInsertDB.Checked = ClsParameterControl.isInsertDB;
        }

        private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
        {
            groupBox2.Enabled = ckbisOutputCursorKey.Checked;
        }

        private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;            
        }

        /// <summary>
        /// For non-web software, opens the database connection dialog and then replaces the global
        /// data connection; web software does nothing here.
        /// </summary>
        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex == -1) cmbdefaultUsedSoftware.SelectedIndex = 0;
            string usedSoftware = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();

            String connectionstring = String.Empty;
            connectionstring = ClsEncryption.Decrypt(ConfigurationManager.AppSettings[connectionstringname]);

            // Only the first three characters of the flag are checked, so every flag must be at
            // least three characters long.
            if (!usedSoftware.Substring(0, 3).Equals("WEB"))
            {
                // When a connection string already exists, the user must confirm before it is
                // reconfigured; otherwise the dialog opens immediately.
                if (connectionstring != null && connectionstring.Trim().Length > 0)
                {
                    if (ClsFormInfo.ShowConfirm(this, CommResource.rsConnected) == DialogResult.OK)
                    {
                        FrmDBConnect frmdb = new FrmDBConnect();
                        frmdb.ShowDialog();
                        ClsGlobal.objDataConnect = new ClsDataConnect();
                    }
                }
                else
                {
                    FrmDBConnect frmdb = new FrmDBConnect();
                    frmdb.ShowDialog();
                    ClsGlobal.objDataConnect = new ClsDataConnect();
                }
            }
        }

        private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbdefaultUsedSoftware.SelectedIndex < 0) return;

            // Uses the same three-character prefix test as btnSetDBString_Click to choose the
            // button caption.
            if (cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0,3).Equals("WEB"))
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
            if (ClsGlobal.defaultCustomer.Equals("ZALTARIA")|| ClsGlobal.defaultCustomer.Equals("CALLATO") ||
                ClsGlobal.defaultCustomer.Equals("EVLETIA") || ClsGlobal.defaultCustomer.Equals("DRARATEC") ||
                ClsGlobal.defaultCustomer.Equals("CALLATO2") || ClsGlobal.defaultCustomer.Equals("CALLATO3") || ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
            {
                FrmParameterFileDir thisform = new FrmParameterFileDir();
                thisform.ShowDialog();
            }
            else
            {
                FrmParameterFile2 thisform = new FrmParameterFile2();
                thisform.ShowDialog();
            }
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {

            if (Frm433Setup != null)
            {
                Frm433Setup.ShowDialog();
            }
        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void cmbdefaultNumber_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Turning off the software database forces local query and local backup on and database
        /// insertion off; checking local backup also re-enables ckbisBarcodeRepeat through its own
        /// handler.
        /// </summary>
        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbisInsertSoftwareDB.Checked == false)
            {
                ckbisLocalQuery.Checked = true;
                ckbisLocalBackup.Checked = true;
                ckbInsertDB.Checked = false;
            }
        }


        /// <summary>
        /// Database insertion cannot stay checked while the software database is off; resetting it
        /// raises this handler once more, which then finds it already cleared.
        /// </summary>
        private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbisInsertSoftwareDB.Checked == false)
            {   
                ckbInsertDB.Checked = false;
            }
        }

        /// <summary>
        /// Refreshes the port list each time the box gains focus and restores the previous choice
        /// if that port still exists.
        /// </summary>
        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {
            string currentPort = cmbdefaultComPort.Text;
            FillComPort();
            int portIndex = cmbdefaultComPort.Items.IndexOf(currentPort);
            if (portIndex >= 0) cmbdefaultComPort.SelectedIndex = portIndex;
        }
    }
}
