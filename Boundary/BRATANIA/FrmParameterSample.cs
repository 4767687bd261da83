/*
 * A settings dialog that shows the stored program parameters held as static fields of
 * ClsParameterControl, lets the user edit them, and writes them back. On load it lists the serial
 * ports and then runs the reload handler, which calls initValues and copies each stored value into
 * a control. The save handler does the reverse: it copies the controls into the static fields,
 * derives the two file directories, calls Savevalues, and refreshes the globals only if saving
 * succeeded. Several stored values are read through parallel combo boxes, where a visible list and
 * a value list share one index. Checkbox handlers keep the DB-related options consistent with one
 * another.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using Control.STK;
using DBAccess.EAI;
using BRATENO.Properties;


namespace Boundary.BRATANIA
{
	public class FrmParameterSample : Form
	{
		/// <summary>
		/// Created once, either by getFormProcess or at load, whichever runs first, and reused
		/// after that.
		/// </summary>
		private ClsFormProcess2 pClsFormProcess;

		/// <summary>
		/// The skin value as stored at load time. It is set here but not compared anywhere in this
		/// form.
		/// </summary>
		public string OldSkinName;

		/// <summary>
		/// The software flag as stored at load time. On save it is compared with the new value to
		/// decide whether the save and send directories are rebuilt.
		/// </summary>
		public string OldUsedSoftware;

		/// <summary>
		/// This stays null until set433SetupForm is called. This form only shows it and never
		/// creates or disposes it.
		/// </summary>
		private Form Frm433Setup;

		private IContainer components = null;

		private Panel panel1;

		private Button button1;

		private Button button4;

		private Button button3;

		private TabControl tabControl1;

		private TabPage tabPage1;

		private CheckBox ckbisLocalBackup;

		private CheckBox ckbisOutputCursorKey;

		private CheckBox ckbisAutoRunOnStart;

		private ComboBox cmbdefaultInterfaceType;

		private Label lblInterfaceType;

		private ComboBox cmbdefaultComPort;

		private Label label1;

		private GroupBox groupBox1;

		private RadioButton rdb433;

		private RadioButton rdbBluetooth;

		private Label label2;

		private ComboBox cmbdefaultSkinName;

		private GroupBox groupBox2;

		private RadioButton rdnBarcodeNum;

		private RadioButton rdnBarcode;

		private ComboBox cmbdefaultSkinFile;

		private CheckBox ckbisBarcodeRepeat;

		private ComboBox cmbdefaultUsedSoftwareFlag;

		private Label label3;

		private ComboBox cmbdefaultUsedSoftware;

		private Button btnSetDBString;

		private CheckBox ckbisInsertSoftwareDB;

		private Button btnSetup;

		private ComboBox cmbdefaultNumber;

		private Label label4;

		private CheckBox ckbhasNumberDigit;

		private ComboBox cmbdefaultTransFileVer;

		private CheckBox ckbisLocalQuery;

		private CheckBox ckbInsertDB;

		private Button btnFileFormatSet;

		/// <summary>
		/// Only the controls are built here. Stored values are filled in by the Load handler.
		/// </summary>
		public FrmParameterSample()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Load creates the same instance when none exists, so callers before and after load share
		/// one.
		/// </summary>
		public ClsFormProcess2 getFormProcess()
		{
			if (pClsFormProcess == null)
			{
				pClsFormProcess = new ClsFormProcess2(this, true);
			}

			return pClsFormProcess;
		}

		private void FrmParameter_Load(object sender, EventArgs e)
		{
			if (pClsFormProcess == null)
			{
				pClsFormProcess = new ClsFormProcess2(this, true);
			}

			FillComPort();
			// This must run after FillComPort, so that IndexOf can find the stored port among the
			// listed ones.
			button1_Click(null, null);
			// These are captured after initValues, so they hold the stored values before any edit.
			OldSkinName = Control.STK.ClsParameterControl.defaultSkinName;
			OldUsedSoftware = Control.STK.ClsParameterControl.defaultUsedSoftware;

			// This customer list must match the one in button2_Click, which picks the file-format
			// dialog.
			btnFileFormatSet.Visible = DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA") ||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO") ||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2") ||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO3") ||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA") ||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC") ||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX");

			// These two system numbers hide the port selection and radio setup.
			if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("757") ||
				DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals("737"))
			{
				label1.Visible = false;
				cmbdefaultComPort.Visible = false;
				btnSetup.Visible = false;
			}

		}

		/// <summary>
		/// The form passed in is opened modally by btnSetup each time that button is clicked, so
		/// the same instance is reused.
		/// </summary>
		public void set433SetupForm(Form frmsetup)
		{
			Frm433Setup = frmsetup;
		}

		private void FillComPort()
		{
			// Clearing the items also clears the selection, so a previous choice survives only
			// when exactly one port is found.
			cmbdefaultComPort.Items.Clear();
			// GetPortNames can return an empty array. The list is then empty and the port is saved
			// as an empty string.
			string[] portnames = System.IO.Ports.SerialPort.GetPortNames();

			for (int index = 0; index < portnames.Length; index++)
			{
				cmbdefaultComPort.Items.Add(portnames[index]);
			}

			if (cmbdefaultComPort.Items.Count == 1)
			{
				cmbdefaultComPort.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Save handler. Freshvalues runs before any field is overwritten. The steps that follow
		/// read controls, write static fields, save, and only then refresh the globals.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			Control.STK.ClsParameterControl.Freshvalues();

			Control.STK.ClsParameterControl.isLocalBackup = (ckbisLocalBackup.Checked);
			Control.STK.ClsParameterControl.isOutputCursorKey = (ckbisOutputCursorKey.Checked);
			Control.STK.ClsParameterControl.isAutoRunOnStart = (ckbisAutoRunOnStart.Checked);
			Control.STK.ClsParameterControl.isBarcodeRepeat = (ckbisBarcodeRepeat.Checked);

			// The box is a drop-down list, so Text is either the selected port or empty.
			Control.STK.ClsParameterControl.defaultComPort = cmbdefaultComPort.Text;
			Control.STK.ClsParameterControl.defaultInterfaceType = cmbdefaultInterfaceType.Text;
			// With no selection the index is -1 and would throw when indexing the value list, so
			// the first entry is selected and saved.
			if (cmbdefaultSkinName.SelectedIndex == -1)
			{
				cmbdefaultSkinName.SelectedIndex = 0;
			}

			// cmbdefaultSkinName shows the names and cmbdefaultSkinFile holds the stored values at
			// the same index, so both lists must keep the same order and length.
			Control.STK.ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[cmbdefaultSkinName.SelectedIndex].ToString();
			// Bluetooth is stored as 0 and 433 as 1. Barcode-with-number is stored as 0 and plain
			// barcode as 1.
			Control.STK.ClsParameterControl.defaultComType = (rdbBluetooth.Checked ? 0 : 1);
			Control.STK.ClsParameterControl.defaultOutputCursorKeyType = (rdnBarcodeNum.Checked ? 0 : 1);
			if (cmbdefaultUsedSoftware.SelectedIndex == -1)
			{
				cmbdefaultUsedSoftware.SelectedIndex = 0;
			}

			// Like the skin lists, cmbdefaultUsedSoftwareFlag and cmbdefaultTransFileVer are read
			// by the cmbdefaultUsedSoftware index and must line up with it.
			Control.STK.ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();

			Control.STK.ClsParameterControl.isInsertSoftwareDB = (ckbisInsertSoftwareDB.Checked);

			// The index is stored directly, so -1 is saved when nothing is selected. The reload
			// handler sets it back as an index.
			Control.STK.ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;
			Control.STK.ClsParameterControl.hasNumberDigit = ckbhasNumberDigit.Checked;
			// Each entry of cmbdefaultTransFileVer must read "version;integer", and the entry is
			// picked by the software index, not by its own selection. For example, "A;2" gives
			// defaultTransFileVer "A" and defaultConnection 2. An entry without ';' or with a
			// non-integer after it throws here, outside the try below.
			String[] tmpValues = cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Split(';');
			Control.STK.ClsParameterControl.defaultTransFileVer = tmpValues[0];
			Control.STK.ClsParameterControl.defaultConnection = int.Parse(tmpValues[1]);

			Control.STK.ClsParameterControl.isLocalQuery = ckbisLocalQuery.Checked;
			Control.STK.ClsParameterControl.isInsertDB = ckbInsertDB.Checked;

			// A changed target software, compared with the value captured at load, moves both
			// directories. For example, xmlConfigPath "C:\cfg" and software "ABC" give
			// "C:\cfg\ABC".
			if (Control.STK.ClsParameterControl.ssFileSaveDir.Length == 0 || OldUsedSoftware != Control.STK.ClsParameterControl.defaultUsedSoftware)
			{
				Control.STK.ClsParameterControl.ssFileSaveDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + Control.STK.ClsParameterControl.defaultUsedSoftware;
			}

			if (Control.STK.ClsParameterControl.ssFileSendDir.Length == 0 || OldUsedSoftware != Control.STK.ClsParameterControl.defaultUsedSoftware)
			{
				Control.STK.ClsParameterControl.ssFileSendDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + Control.STK.ClsParameterControl.defaultUsedSoftware;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Savevalues is the only call inside the try, so only its exceptions are caught
				// and reported.
				Control.STK.ClsParameterControl.Savevalues();
			}
			catch (Exception ex)
			{
				// On a failed save the dialog stays open and the global values are not refreshed.
				ClsFormInfo.ShowSaveFail(this, ex);
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			// This is reached only after a successful save.
			Control.STK.ClsParameterControl.FreshGlobalValues();


			// Setting DialogResult closes the form when it was opened with ShowDialog.
			this.DialogResult = DialogResult.OK;
			ClsFormInfo.ShowEditSuccess(this);
		}

		/// <summary>
		/// The designer gives this button DialogResult Cancel, so a modal caller sees Cancel and
		/// nothing is written.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Reload handler. It discards unsaved edits and shows the stored values again. Load also
		/// calls it, with null arguments.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			Control.STK.ClsParameterControl.initValues();

			ckbisOutputCursorKey.Checked = Control.STK.ClsParameterControl.isOutputCursorKey;
			ckbisAutoRunOnStart.Checked = Control.STK.ClsParameterControl.isAutoRunOnStart;
			ckbisBarcodeRepeat.Checked = Control.STK.ClsParameterControl.isBarcodeRepeat;

			// IndexOf returns -1 for a stored value that is not in the list, which leaves the box
			// empty.
			cmbdefaultInterfaceType.SelectedIndex = cmbdefaultInterfaceType.Items.IndexOf(Control.STK.ClsParameterControl.defaultInterfaceType);
			cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(Control.STK.ClsParameterControl.defaultComPort);
			cmbdefaultSkinName.SelectedIndex = cmbdefaultSkinFile.Items.IndexOf(Control.STK.ClsParameterControl.defaultSkinName);
			int usedSoftwareIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(Control.STK.ClsParameterControl.defaultUsedSoftware);
			// The flag list can hold more entries than the software list. With 4 flags and 1
			// software entry, a stored flag at index 2 gives 2, which is not less than 1, so the
			// selection becomes -1 instead of throwing.
			cmbdefaultUsedSoftware.SelectedIndex = usedSoftwareIndex < cmbdefaultUsedSoftware.Items.Count ? usedSoftwareIndex : -1;

			// This is called directly so the button caption is set even when the index did not
			// change and the event did not fire.
			cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);

			ckbisInsertSoftwareDB.Checked = Control.STK.ClsParameterControl.isInsertSoftwareDB;
			ckbisLocalBackup.Checked = Control.STK.ClsParameterControl.isLocalBackup;

			// Type 0 is Bluetooth, and any other value selects 433, the reverse of the save
			// mapping.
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
			// The stored number must be -1 or a valid index of the six entries, or this throws.
			cmbdefaultNumber.SelectedIndex = Control.STK.ClsParameterControl.defaultNumber;
			ckbhasNumberDigit.Checked = Control.STK.ClsParameterControl.hasNumberDigit;

			// These two boxes always start as local query on and insert off, whatever is stored.
			ckbisLocalQuery.Checked = true;
			ckbInsertDB.Checked = false;
		}

		/// <summary>
		/// This runs on every change to the checkbox, including changes made by the reload handler.
		/// </summary>
		private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
		{
			groupBox2.Enabled = ckbisOutputCursorKey.Checked;
		}

		/// <summary>
		/// Barcode repeat can be changed only while local backup is on.
		/// </summary>
		private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
		{
			ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
		}

		private void btnSetDBString_Click(object sender, EventArgs e)
		{
			if (cmbdefaultUsedSoftware.SelectedIndex < 0)
			{
				return;
			}

			// Substring throws on a flag shorter than three characters. Only non-WEB entries
			// replace the global connection object.
			if (!cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0, 3).Equals("WEB"))
			{
				DBAccess.EAI.ClsGlobal.objDataConnect = new DBAccess.EAI.ClsDataConnect(true);
			}
		}

		/// <summary>
		/// The caption follows the flag at the selected software index. A flag that begins with
		/// "WEB" gets the web-connect text, and any other flag gets the DB-connect text. Flags
		/// shorter than three characters throw in Substring.
		/// </summary>
		private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbdefaultUsedSoftware.SelectedIndex < 0)
			{
				return;
			}

			if (cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0, 3).Equals("WEB"))
			{
				btnSetDBString.Text = Resources.rsWebConnect; 
			}
			else
			{
				btnSetDBString.Text = Resources.rsDBConnect; 
			}
		}

		/// <summary>
		/// A new dialog is created on each click and shown modally. Its result is not read here,
		/// and it is not disposed after closing.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			if (DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("ZALTARIA") ||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO") ||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("EVLETIA")||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("DRARATEC") ||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2")||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO3")||
				DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
			{
				FrmParameterFileDir frm = new FrmParameterFileDir();
				frm.ShowDialog();
			}
			else
			{
				FrmParameterFile2 frm = new FrmParameterFile2();
				frm.ShowDialog();
			}
		}

		private void btnSetup_Click(object sender, EventArgs e)
		{
			// Nothing opens unless set433SetupForm was called first.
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
		/// Checking local backup here also raises its handler, which enables barcode repeat.
		/// Unchecking DB insert raises that box's handler as well.
		/// </summary>
		private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
		{
			// Without software DB writes, local query and local backup are forced on and DB insert
			// is forced off.
			if (ckbisInsertSoftwareDB.Checked == false)
			{
				ckbisLocalQuery.Checked = true;
				ckbisLocalBackup.Checked = true;
				ckbInsertDB.Checked = false;
			}
		}

		private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
		{
			// This keeps DB insert unchecked while software DB writes are off. The reset raises
			// this event once more, which then changes nothing.
			if (ckbisInsertSoftwareDB.Checked == false)
			{
				ckbInsertDB.Checked = false;
			}

		}

		/// <summary>
		/// Ports are listed again on each entry, so ones attached after load appear.
		/// </summary>
		private void cmbdefaultComPort_Enter(object sender, EventArgs e)
		{
			// FillComPort clears the selection, so the typed or selected port is kept here first.
			// It is restored only if that port is still listed.
			string currentPort = cmbdefaultComPort.Text;
			FillComPort();
			// If the port is gone, the box is left empty unless exactly one port exists, in which
			// case FillComPort selects it.
			if (cmbdefaultComPort.Items.IndexOf(currentPort) >= 0)
				cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(currentPort);
		}

		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit dispose, not from a
			// finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Texts, layout and list items come from the form's resources. The lists start with six
		/// skin names and six skin files, one software entry, four software flags, five
		/// transfer-file versions, six numbers and three port entries. FillComPort replaces the
		/// port entries at load. button1 reloads, button4 saves, button3 cancels, and
		/// btnFileFormatSet runs button2_Click.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmParameterSample));
			this.panel1 = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.ckbInsertDB = new System.Windows.Forms.CheckBox();
			this.ckbisLocalQuery = new System.Windows.Forms.CheckBox();
			this.cmbdefaultTransFileVer = new System.Windows.Forms.ComboBox();
			this.ckbhasNumberDigit = new System.Windows.Forms.CheckBox();
			this.cmbdefaultNumber = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.btnSetup = new System.Windows.Forms.Button();
			this.ckbisInsertSoftwareDB = new System.Windows.Forms.CheckBox();
			this.btnSetDBString = new System.Windows.Forms.Button();
			this.cmbdefaultUsedSoftwareFlag = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbdefaultUsedSoftware = new System.Windows.Forms.ComboBox();
			this.ckbisBarcodeRepeat = new System.Windows.Forms.CheckBox();
			this.cmbdefaultSkinFile = new System.Windows.Forms.ComboBox();
			this.btnFileFormatSet = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbdefaultSkinName = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdnBarcode = new System.Windows.Forms.RadioButton();
			this.rdnBarcodeNum = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdb433 = new System.Windows.Forms.RadioButton();
			this.rdbBluetooth = new System.Windows.Forms.RadioButton();
			this.cmbdefaultComPort = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ckbisLocalBackup = new System.Windows.Forms.CheckBox();
			this.ckbisOutputCursorKey = new System.Windows.Forms.CheckBox();
			this.ckbisAutoRunOnStart = new System.Windows.Forms.CheckBox();
			this.cmbdefaultInterfaceType = new System.Windows.Forms.ComboBox();
			this.lblInterfaceType = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.button4);
			this.panel1.Controls.Add(this.button3);
			this.panel1.Name = "panel1";
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button4
			// 
			resources.ApplyResources(this.button4, "button4");
			this.button4.Name = "button4";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button3
			// 
			resources.ApplyResources(this.button3, "button3");
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Name = "button3";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Controls.Add(this.ckbInsertDB);
			this.tabPage1.Controls.Add(this.ckbisLocalQuery);
			this.tabPage1.Controls.Add(this.cmbdefaultTransFileVer);
			this.tabPage1.Controls.Add(this.ckbhasNumberDigit);
			this.tabPage1.Controls.Add(this.cmbdefaultNumber);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.btnSetup);
			this.tabPage1.Controls.Add(this.ckbisInsertSoftwareDB);
			this.tabPage1.Controls.Add(this.btnSetDBString);
			this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftwareFlag);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftware);
			this.tabPage1.Controls.Add(this.ckbisBarcodeRepeat);
			this.tabPage1.Controls.Add(this.cmbdefaultSkinFile);
			this.tabPage1.Controls.Add(this.btnFileFormatSet);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.cmbdefaultSkinName);
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Controls.Add(this.cmbdefaultComPort);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.ckbisLocalBackup);
			this.tabPage1.Controls.Add(this.ckbisOutputCursorKey);
			this.tabPage1.Controls.Add(this.ckbisAutoRunOnStart);
			this.tabPage1.Controls.Add(this.cmbdefaultInterfaceType);
			this.tabPage1.Controls.Add(this.lblInterfaceType);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// ckbInsertDB
			// 
			resources.ApplyResources(this.ckbInsertDB, "ckbInsertDB");
			this.ckbInsertDB.Name = "ckbInsertDB";
			this.ckbInsertDB.UseVisualStyleBackColor = true;
			this.ckbInsertDB.CheckedChanged += new System.EventHandler(this.ckbInsertDB_CheckedChanged);
			// 
			// ckbisLocalQuery
			// 
			resources.ApplyResources(this.ckbisLocalQuery, "ckbisLocalQuery");
			this.ckbisLocalQuery.Name = "ckbisLocalQuery";
			this.ckbisLocalQuery.UseVisualStyleBackColor = true;
			// 
			// cmbdefaultTransFileVer
			// 
			resources.ApplyResources(this.cmbdefaultTransFileVer, "cmbdefaultTransFileVer");
			this.cmbdefaultTransFileVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbdefaultTransFileVer.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultTransFileVer.Items"),
            resources.GetString("cmbdefaultTransFileVer.Items1"),
            resources.GetString("cmbdefaultTransFileVer.Items2"),
            resources.GetString("cmbdefaultTransFileVer.Items3"),
            resources.GetString("cmbdefaultTransFileVer.Items4")});
			this.cmbdefaultTransFileVer.Name = "cmbdefaultTransFileVer";
			// 
			// ckbhasNumberDigit
			// 
			resources.ApplyResources(this.ckbhasNumberDigit, "ckbhasNumberDigit");
			this.ckbhasNumberDigit.Name = "ckbhasNumberDigit";
			this.ckbhasNumberDigit.UseVisualStyleBackColor = true;
			// 
			// cmbdefaultNumber
			// 
			resources.ApplyResources(this.cmbdefaultNumber, "cmbdefaultNumber");
			this.cmbdefaultNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbdefaultNumber.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultNumber.Items"),
            resources.GetString("cmbdefaultNumber.Items1"),
            resources.GetString("cmbdefaultNumber.Items2"),
            resources.GetString("cmbdefaultNumber.Items3"),
            resources.GetString("cmbdefaultNumber.Items4"),
            resources.GetString("cmbdefaultNumber.Items5")});
			this.cmbdefaultNumber.Name = "cmbdefaultNumber";
			this.cmbdefaultNumber.SelectedIndexChanged += new System.EventHandler(this.cmbdefaultNumber_SelectedIndexChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.label4.Click += new System.EventHandler(this.label4_Click);
			// 
			// btnSetup
			// 
			resources.ApplyResources(this.btnSetup, "btnSetup");
			this.btnSetup.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.btnSetup.Name = "btnSetup";
			this.btnSetup.UseVisualStyleBackColor = true;
			this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
			// 
			// ckbisInsertSoftwareDB
			// 
			resources.ApplyResources(this.ckbisInsertSoftwareDB, "ckbisInsertSoftwareDB");
			this.ckbisInsertSoftwareDB.Name = "ckbisInsertSoftwareDB";
			this.ckbisInsertSoftwareDB.UseVisualStyleBackColor = true;
			this.ckbisInsertSoftwareDB.CheckedChanged += new System.EventHandler(this.ckbisInsertSoftwareDB_CheckedChanged);
			// 
			// btnSetDBString
			// 
			resources.ApplyResources(this.btnSetDBString, "btnSetDBString");
			this.btnSetDBString.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.btnSetDBString.Name = "btnSetDBString";
			this.btnSetDBString.UseVisualStyleBackColor = true;
			this.btnSetDBString.Click += new System.EventHandler(this.btnSetDBString_Click);
			// 
			// cmbdefaultUsedSoftwareFlag
			// 
			resources.ApplyResources(this.cmbdefaultUsedSoftwareFlag, "cmbdefaultUsedSoftwareFlag");
			this.cmbdefaultUsedSoftwareFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbdefaultUsedSoftwareFlag.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items"),
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items1"),
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items2"),
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items3")});
			this.cmbdefaultUsedSoftwareFlag.Name = "cmbdefaultUsedSoftwareFlag";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// cmbdefaultUsedSoftware
			// 
			resources.ApplyResources(this.cmbdefaultUsedSoftware, "cmbdefaultUsedSoftware");
			this.cmbdefaultUsedSoftware.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbdefaultUsedSoftware.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultUsedSoftware.Items")});
			this.cmbdefaultUsedSoftware.Name = "cmbdefaultUsedSoftware";
			this.cmbdefaultUsedSoftware.SelectedIndexChanged += new System.EventHandler(this.cmbdefaultUsedSoftware_SelectedIndexChanged);
			// 
			// ckbisBarcodeRepeat
			// 
			resources.ApplyResources(this.ckbisBarcodeRepeat, "ckbisBarcodeRepeat");
			this.ckbisBarcodeRepeat.Name = "ckbisBarcodeRepeat";
			this.ckbisBarcodeRepeat.UseVisualStyleBackColor = true;
			// 
			// cmbdefaultSkinFile
			// 
			resources.ApplyResources(this.cmbdefaultSkinFile, "cmbdefaultSkinFile");
			this.cmbdefaultSkinFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbdefaultSkinFile.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultSkinFile.Items"),
            resources.GetString("cmbdefaultSkinFile.Items1"),
            resources.GetString("cmbdefaultSkinFile.Items2"),
            resources.GetString("cmbdefaultSkinFile.Items3"),
            resources.GetString("cmbdefaultSkinFile.Items4"),
            resources.GetString("cmbdefaultSkinFile.Items5")});
			this.cmbdefaultSkinFile.Name = "cmbdefaultSkinFile";
			// 
			// btnFileFormatSet
			// 
			resources.ApplyResources(this.btnFileFormatSet, "btnFileFormatSet");
			this.btnFileFormatSet.Name = "btnFileFormatSet";
			this.btnFileFormatSet.UseVisualStyleBackColor = true;
			this.btnFileFormatSet.Click += new System.EventHandler(this.button2_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// cmbdefaultSkinName
			// 
			resources.ApplyResources(this.cmbdefaultSkinName, "cmbdefaultSkinName");
			this.cmbdefaultSkinName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbdefaultSkinName.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultSkinName.Items"),
            resources.GetString("cmbdefaultSkinName.Items1"),
            resources.GetString("cmbdefaultSkinName.Items2"),
            resources.GetString("cmbdefaultSkinName.Items3"),
            resources.GetString("cmbdefaultSkinName.Items4"),
            resources.GetString("cmbdefaultSkinName.Items5")});
			this.cmbdefaultSkinName.Name = "cmbdefaultSkinName";
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.rdnBarcode);
			this.groupBox2.Controls.Add(this.rdnBarcodeNum);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// rdnBarcode
			// 
			resources.ApplyResources(this.rdnBarcode, "rdnBarcode");
			this.rdnBarcode.Checked = true;
			this.rdnBarcode.Name = "rdnBarcode";
			this.rdnBarcode.TabStop = true;
			this.rdnBarcode.UseVisualStyleBackColor = true;
			// 
			// rdnBarcodeNum
			// 
			resources.ApplyResources(this.rdnBarcodeNum, "rdnBarcodeNum");
			this.rdnBarcodeNum.Name = "rdnBarcodeNum";
			this.rdnBarcodeNum.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.rdb433);
			this.groupBox1.Controls.Add(this.rdbBluetooth);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// rdb433
			// 
			resources.ApplyResources(this.rdb433, "rdb433");
			this.rdb433.Checked = true;
			this.rdb433.Name = "rdb433";
			this.rdb433.TabStop = true;
			this.rdb433.UseVisualStyleBackColor = true;
			// 
			// rdbBluetooth
			// 
			resources.ApplyResources(this.rdbBluetooth, "rdbBluetooth");
			this.rdbBluetooth.Name = "rdbBluetooth";
			this.rdbBluetooth.UseVisualStyleBackColor = true;
			// 
			// cmbdefaultComPort
			// 
			resources.ApplyResources(this.cmbdefaultComPort, "cmbdefaultComPort");
			this.cmbdefaultComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbdefaultComPort.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultComPort.Items"),
            resources.GetString("cmbdefaultComPort.Items1"),
            resources.GetString("cmbdefaultComPort.Items2")});
			this.cmbdefaultComPort.Name = "cmbdefaultComPort";
			this.cmbdefaultComPort.Enter += new System.EventHandler(this.cmbdefaultComPort_Enter);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ckbisLocalBackup
			// 
			resources.ApplyResources(this.ckbisLocalBackup, "ckbisLocalBackup");
			this.ckbisLocalBackup.Name = "ckbisLocalBackup";
			this.ckbisLocalBackup.UseVisualStyleBackColor = true;
			this.ckbisLocalBackup.CheckedChanged += new System.EventHandler(this.ckbisLocalBackup_CheckedChanged);
			// 
			// ckbisOutputCursorKey
			// 
			resources.ApplyResources(this.ckbisOutputCursorKey, "ckbisOutputCursorKey");
			this.ckbisOutputCursorKey.Name = "ckbisOutputCursorKey";
			this.ckbisOutputCursorKey.UseVisualStyleBackColor = true;
			this.ckbisOutputCursorKey.CheckedChanged += new System.EventHandler(this.ckbisOutputCursorKey_CheckedChanged);
			// 
			// ckbisAutoRunOnStart
			// 
			resources.ApplyResources(this.ckbisAutoRunOnStart, "ckbisAutoRunOnStart");
			this.ckbisAutoRunOnStart.Name = "ckbisAutoRunOnStart";
			this.ckbisAutoRunOnStart.UseVisualStyleBackColor = true;
			// 
			// cmbdefaultInterfaceType
			// 
			resources.ApplyResources(this.cmbdefaultInterfaceType, "cmbdefaultInterfaceType");
			this.cmbdefaultInterfaceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbdefaultInterfaceType.Name = "cmbdefaultInterfaceType";
			// 
			// lblInterfaceType
			// 
			resources.ApplyResources(this.lblInterfaceType, "lblInterfaceType");
			this.lblInterfaceType.Name = "lblInterfaceType";
			// 
			// FrmParameterSample
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FrmParameterSample";
			this.Load += new System.EventHandler(this.FrmParameter_Load);
			this.panel1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
