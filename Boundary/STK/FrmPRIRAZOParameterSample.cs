/*
 * Lets the user view and edit the STK parameters held in Control.STK.ClsParameterControl. On load,
 * the available serial ports are listed first, then button1_Click copies the stored values into
 * the controls, and the skin and used-software values are snapshotted. button4_Click reverses that
 * flow: it copies the controls back, saves, and refreshes the globals. Several display combo boxes
 * are paired with parallel item lists read at the same index: skin name with skin file, and used
 * software with both its flag list and its TransFileVer list. The checkbox handlers keep the
 * database-related options consistent with each other.
 */
using System;
using System.Windows.Forms;
using Boundary.BRATANIA;
using System.Data.SqlClient;
using System.Configuration;
using System.IO.Ports;
using StockCount;
using Boundary.FIR;
using BRATENO.Properties;


namespace Boundary.STK
{
    public partial class FrmPRIRAZOParameterSample : Form
    {
        /// <summary>
        /// Created lazily by getFormProcess or by the Load handler, whichever runs first, with the
        /// same arguments in both places.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;
        /// <summary>
        /// AppSettings key whose value is decrypted in btnSetDBString_Click to tell whether a
        /// database connection is already configured.
        /// </summary>
        private string connectionstringname = "connectionstring";
        public string OldSkinName;
        /// <summary>
        /// Captured in Load after the stored values are read. button4_Click compares against it to
        /// decide whether the file directories must be rebuilt.
        /// </summary>
        public string OldUsedSoftware;
        /// <summary>
        /// Supplied from outside through set433SetupForm. While it is null, btnSetup does nothing.
        /// </summary>
        private Form Frm433Setup;

        public FrmPRIRAZOParameterSample()
        {
            this.InitializeComponent();
        }

        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            return this.pClsFormProcess;
        }

        /// <summary>
        /// Order matters here. The ports must be listed before button1_Click, or IndexOf cannot
        /// find the saved port and the selection stays empty.
        /// </summary>
        private void FrmParameter_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            FillComPort();

            // Reuses the reload handler with null arguments to fill every control from the stored
            // parameters.
            button1_Click(null, null);

            OldSkinName = Control.STK.ClsParameterControl.defaultSkinName;
            OldUsedSoftware = Control.STK.ClsParameterControl.defaultUsedSoftware;

            // The file-format button is shown only for the customers listed here; button2_Click
            // checks the same list.
            btnFileFormatSet.Visible = (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO3") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX"));

            // For these two system numbers, the COM port selector and the setup button are hidden.
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("757") || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("737"))
            {
                this.label1.Visible = false;
                cmbdefaultComPort.Visible = false;
                btnSetup.Visible = false;
            }
        }
        public void set433SetupForm(Form frmsetup)
        {
            Frm433Setup = frmsetup;
        }

        /// <summary>
        /// Rebuilds the list from the ports present right now. Clearing the items also clears the
        /// selection, so a port is chosen automatically only when exactly one exists.
        /// </summary>
        private void FillComPort()
        {
            cmbdefaultComPort.Items.Clear();
            string[] portnames;
            portnames = SerialPort.GetPortNames();
            for (int i = 0; i < portnames.Length; i++)
            {
                cmbdefaultComPort.Items.Add(portnames[i]);
            }
            if (cmbdefaultComPort.Items.Count == 1)
            {
                cmbdefaultComPort.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Freshvalues runs first, then every control is written into ClsParameterControl, saved,
        /// and pushed to the globals.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {

            Control.STK.ClsParameterControl.Freshvalues();
            Control.STK.ClsParameterControl.isLocalBackup = ckbisLocalBackup.Checked;
            Control.STK.ClsParameterControl.isOutputCursorKey = ckbisOutputCursorKey.Checked;
            Control.STK.ClsParameterControl.isAutoRunOnStart = ckbisAutoRunOnStart.Checked;
            Control.STK.ClsParameterControl.isBarcodeRepeat = ckbisBarcodeRepeat.Checked;
            Control.STK.ClsParameterControl.defaultComPort = cmbdefaultComPort.Text;
            Control.STK.ClsParameterControl.defaultInterfaceType = cmbdefaultInterfaceType.Text;
            // With nothing selected, index 0 is forced so the parallel skin-file lookup below has
            // a valid index.
            if (this.cmbdefaultSkinName.SelectedIndex == -1)
            {
                this.cmbdefaultSkinName.SelectedIndex = 0;
            }
            // The stored value comes from the file list, not the display list. For example,
            // display index 2 stores cmbdefaultSkinFile.Items[2].
            Control.STK.ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[this.cmbdefaultSkinName.SelectedIndex].ToString();
            // Bluetooth is stored as 0 and the other radio (433) as 1; button1_Click maps these
            // back the same way.
            if (rdbBluetooth.Checked)
            {
                Control.STK.ClsParameterControl.defaultComType = 0;
            }
            else
            {
                Control.STK.ClsParameterControl.defaultComType = 1;
            }
            if (this.rdnBarcodeNum.Checked)
            {
                Control.STK.ClsParameterControl.defaultOutputCursorKeyType = 0;
            }
            else
            {
                Control.STK.ClsParameterControl.defaultOutputCursorKeyType = 1;
            }
            if (this.cmbdefaultUsedSoftware.SelectedIndex == -1)
            {
                this.cmbdefaultUsedSoftware.SelectedIndex = 0;
            }
            Control.STK.ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString();
            Control.STK.ClsParameterControl.isInsertSoftwareDB = ckbisInsertSoftwareDB.Checked;
            Control.STK.ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;
            Control.STK.ClsParameterControl.hasNumberDigit = ckbhasNumberDigit.Checked;

            // The TransFileVer entry is picked by the used-software index and holds two fields
            // split on ';'. The first becomes defaultTransFileVer and the second is parsed as
            // defaultConnection, so "A;2" gives "A" and 2. This parse runs before the try block,
            // so a non-numeric second field throws out of the handler.
            String[] strTransFileVer = this.cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Split(';');
            Control.STK.ClsParameterControl.defaultTransFileVer = strTransFileVer[0];
            Control.STK.ClsParameterControl.defaultConnection = Int32.Parse(strTransFileVer[1]);
            Control.STK.ClsParameterControl.isLocalQuery = ckbisLocalQuery.Checked;
            Control.STK.ClsParameterControl.isInsertDB = ckbInsertDB.Checked;



            // When a directory is empty or the used software has changed, it is reset to
            // xmlConfigPath plus a backslash plus the software flag. For example, flag X gives
            // path\X.
            if (Control.STK.ClsParameterControl.ssFileSaveDir.Length == 0 || this.OldUsedSoftware != Control.STK.ClsParameterControl.defaultUsedSoftware)
            {
                Control.STK.ClsParameterControl.ssFileSaveDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + Control.STK.ClsParameterControl.defaultUsedSoftware;
            }
            if (Control.STK.ClsParameterControl.ssFileSendDir.Length == 0 || this.OldUsedSoftware != Control.STK.ClsParameterControl.defaultUsedSoftware)
            {
                Control.STK.ClsParameterControl.ssFileSendDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + Control.STK.ClsParameterControl.defaultUsedSoftware;
            }
            // If saving fails, the failure is shown and the method returns early, leaving
            // DialogResult unset and the globals unrefreshed. The finally block restores the
            // cursor in both cases.
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                Control.STK.ClsParameterControl.Savevalues();
            }
            catch (Exception ex)
            {
                Boundary.BRATANIA.ClsFormInfo.ShowSaveFail(this, ex);
                return;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            Control.STK.ClsParameterControl.FreshGlobalValues();
            // Setting DialogResult closes the form when it was opened modally.
            this.DialogResult = DialogResult.OK;
            Boundary.BRATANIA.ClsFormInfo.ShowEditSuccess(this);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// initValues reloads the stored parameters. IndexOf returns -1 for a value not in a list,
        /// which leaves that combo box with no selection.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Control.STK.ClsParameterControl.initValues();

            ckbisOutputCursorKey.Checked = Control.STK.ClsParameterControl.isOutputCursorKey;
            ckbisAutoRunOnStart.Checked = Control.STK.ClsParameterControl.isAutoRunOnStart;
            ckbisBarcodeRepeat.Checked = Control.STK.ClsParameterControl.isBarcodeRepeat;
            cmbdefaultInterfaceType.SelectedIndex = cmbdefaultInterfaceType.Items.IndexOf(Control.STK.ClsParameterControl.defaultInterfaceType);
            cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(Control.STK.ClsParameterControl.defaultComPort);
            this.cmbdefaultSkinName.SelectedIndex = cmbdefaultSkinFile.Items.IndexOf(Control.STK.ClsParameterControl.defaultSkinName);
            int usedSoftwareIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(Control.STK.ClsParameterControl.defaultUsedSoftware);
            // The index comes from the flag list, which can hold more items than the display list.
            // An index past the display list's count becomes -1 instead of throwing.
            this.cmbdefaultUsedSoftware.SelectedIndex = usedSoftwareIndex < cmbdefaultUsedSoftware.Items.Count ? usedSoftwareIndex : -1;

            // Called directly so the connect button caption updates even when setting
            // SelectedIndex raised no change event.
            cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);



            // This assignment fires ckbisInsertSoftwareDB_CheckedChanged, which overwrites the
            // local-query, backup and insert checkboxes. Those are therefore reassigned from the
            // stored values afterwards.
            ckbisInsertSoftwareDB.Checked = Control.STK.ClsParameterControl.isInsertSoftwareDB;
            ckbisLocalBackup.Checked = Control.STK.ClsParameterControl.isLocalBackup;

            if (Control.STK.ClsParameterControl.defaultComType == 0)
            {
                rdbBluetooth.Checked = true;
            }
            else
            {
                rdb433.Checked = true;
            }

            if (Control.STK.ClsParameterControl.defaultOutputCursorKeyType == 0)
            {
                rdnBarcodeNum.Checked = true;
            }
            else
            {
                rdnBarcode.Checked = true;
            }

            // The stored number is used directly as an index, so it must be -1 or a valid position
            // in cmbdefaultNumber.
            cmbdefaultNumber.SelectedIndex = Control.STK.ClsParameterControl.defaultNumber;
            ckbhasNumberDigit.Checked = Control.STK.ClsParameterControl.hasNumberDigit;
            ckbisLocalQuery.Checked = Control.STK.ClsParameterControl.isLocalQuery;
            ckbInsertDB.Checked = Control.STK.ClsParameterControl.isInsertDB;
        }

        private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
        {
            // The output-type radio group is editable only while cursor-key output is enabled.
            this.groupBox2.Enabled = ckbisOutputCursorKey.Checked;
        }

        private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            this.ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
        }

        /// <summary>
        /// A used software is forced if none is selected, and its flag is read from the parallel
        /// list. Flags starting with "WEB" do nothing here, and a flag shorter than three
        /// characters makes Substring throw.
        /// </summary>
        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            if (this.cmbdefaultUsedSoftware.SelectedIndex == -1)
            {
                this.cmbdefaultUsedSoftware.SelectedIndex = 0;
            }
            String strServerFlag = this.cmbdefaultUsedSoftwareFlag.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString();

            String databasestr = string.Empty;
            databasestr = DBAccess.EAI.ClsEncryption.Decrypt(ConfigurationManager.AppSettings[connectionstringname]);
            if (!strServerFlag.Substring(0, 3).Equals("WEB"))
            {
                // When a decrypted connection string already exists, the user must confirm before
                // the connect dialog opens. Either way, after the dialog the global objDataConnect
                // is replaced with a new ClsDataConnect.
                if (databasestr != null && databasestr.Trim().Length > 0)
                {
                    if (Boundary.BRATANIA.ClsFormInfo.ShowConfirm(this, CommResource.rsConnected) == DialogResult.OK)
                    {
                        FrmACTBIZDBConnect frmDBConnect = new FrmACTBIZDBConnect();
                        frmDBConnect.ShowDialog();
                        DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect();
                    }
                }
                else
                {
                    FrmACTBIZDBConnect frmDBConnect = new FrmACTBIZDBConnect();
                    frmDBConnect.ShowDialog();
                    DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect();
                }
            }
        }

        /// <summary>
        /// Sets the button caption to the web or database resource text, depending on the "WEB"
        /// prefix of the matching flag.
        /// </summary>
        private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbdefaultUsedSoftware.SelectedIndex < 0)
            {
                return;
            }
            if (cmbdefaultUsedSoftwareFlag.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0, 3).Equals("WEB"))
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
            // Customers in this list open FrmParameterFileDir and all others open
            // FrmParameterFile2.
            if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2")
                || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO3") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
            {
                (new Boundary.BRATANIA.FrmParameterFileDir()).ShowDialog();
            }
            else
            {
                (new Boundary.BRATANIA.FrmParameterFile2()).ShowDialog();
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
        /// Checking the box turns local query off and insert on. Unchecking turns local query and
        /// local backup on and insert off.
        /// </summary>
        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbisInsertSoftwareDB.Checked)
            {
                this.ckbisLocalQuery.Checked = false;
                this.ckbInsertDB.Checked = true;
            }
            else
            {
                this.ckbisLocalQuery.Checked = true;
                this.ckbisLocalBackup.Checked = true;
                this.ckbInsertDB.Checked = false;
            }
        }

        /// <summary>
        /// Prevents insert from staying checked while ckbisInsertSoftwareDB is unchecked. The reset
        /// re-raises this event, but then nothing changes, so it stops there.
        /// </summary>
        private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.ckbisInsertSoftwareDB.Checked)
            {
                this.ckbInsertDB.Checked = false;
            }
        }

        /// <summary>
        /// Rescans the ports each time the box gets focus and reselects the previous port if it
        /// still exists.
        /// </summary>
        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {
            string strCurrentPort = this.cmbdefaultComPort.Text;
            this.FillComPort();
            int portIndex = this.cmbdefaultComPort.Items.IndexOf(strCurrentPort);
            if (portIndex >= 0)
            {
                this.cmbdefaultComPort.SelectedIndex = portIndex;
            }
        }
    }
}
