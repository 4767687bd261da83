/*
 * Loads, edits and saves parameters held in the static ClsParameterControl, and sends connection
 * settings to a device over USB. On load the form fills the serial-port and local-IP lists first,
 * then button1_Click copies the in-memory values into the controls; the lookups by IndexOf only
 * match once those lists are filled. button4_Click does the reverse: it validates the IP, copies
 * every control back into ClsParameterControl, saves to file and refreshes globals.
 * OldUsedSoftware is captured at load so the save can tell whether the used software changed.
 * btnUSB_Click and btnUSBwifi_Click each build a semicolon-separated string and pass it to
 * DownloadsetupData, which talks to clsDownLoadIntf.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using DBAccess.EAI;
using Control.STK;

using System.Text;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;

using BRATENO.Properties;

namespace Boundary.BRATANIA
{
	public partial class FrmParameterSampleWIFI : System.Windows.Forms.Form
	{
		 /// <summary>
		 /// Created lazily by whichever runs first, getFormProcess or the Load handler, so both
		 /// share one instance.
		 /// </summary>
		 private Boundary.BRATANIA.ClsFormProcess2 pClsFormProcess ;
		/// <summary>
		/// 外部调用获取FormProcess对象
		/// </summary>
		public ClsFormProcess2 getFormProcess()
		{
			if (pClsFormProcess == null)
				pClsFormProcess = new ClsFormProcess2(this, true);

			return pClsFormProcess;
		}

		/// <summary>
		/// Captured in the Load handler after the values are reloaded, so they hold the settings as
		/// they were when the form opened.
		/// </summary>
		public string OldSkinName = "";
		public string OldUsedSoftware = "";

		/// <summary>
		/// Supplied from outside through set433SetupForm; btnSetup_Click shows it only when it has
		/// been set.
		/// </summary>
		Form Frm433Setup;
		public FrmParameterSampleWIFI()
		{
			InitializeComponent();
		}
		void FrmParameter_Load(object sender, EventArgs e)
		{
			if (pClsFormProcess == null)
				pClsFormProcess = new ClsFormProcess2(this, true);

			// The port and IP lists must exist before button1_Click, which selects the saved port
			// by its index in the list.
			FillComPort();

			setIPs(cmbIP);

			button1_Click(null, null);

			OldSkinName = ClsParameterControl.defaultSkinName;
			OldUsedSoftware = ClsParameterControl.defaultUsedSoftware;

			// The same customer codes make button2_Click open FrmParameterFileDir instead of
			// FrmParameterFile2.
			btnFileFormatSet.Visible = ClsGlobal.defaultCustomer.Equals("ZALTARIA") || ClsGlobal.defaultCustomer.Equals("CALLATO")
				|| ClsGlobal.defaultCustomer.Equals("CALLATO2") || ClsGlobal.defaultCustomer.Equals("CALLATO3") || ClsGlobal.defaultCustomer.Equals("EVLETIA") || ClsGlobal.defaultCustomer.Equals("DRARATEC") || ClsGlobal.defaultCustomer.Equals("JALRIMEX");

			// For these system numbers the serial-port label, the port list and the setup button
			// are hidden.
			if (ClsGlobal.defaultSystemNo.Equals("757") || ClsGlobal.defaultSystemNo.Equals("737") )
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
		/// 填充com
		/// </summary>
		void FillComPort()
		{
			cmbdefaultComPort.Items.Clear();
			string[] strPortNames = System.IO.Ports.SerialPort.GetPortNames();
			foreach (string name in strPortNames)
			{
				cmbdefaultComPort.Items.Add(name);
			}

			// With exactly one port it is preselected; with none or several nothing is selected.
			if (cmbdefaultComPort.Items.Count == 1)
			{
				cmbdefaultComPort.SelectedIndex = 0;
			}
		}


		public static void setIPs(ComboBox cmbIPs)
        {
			NetworkInterface[] fNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
			int fnCntNetworkInterfaces = fNetworkInterfaces.Length;
			cmbIPs.Items.Clear();

			for (int i = 0; i < fnCntNetworkInterfaces; i++)
			{
				NetworkInterface fNetworkInterface = fNetworkInterfaces[i];
				IPInterfaceProperties properties = fNetworkInterface.GetIPProperties();
				foreach (UnicastIPAddressInformation IPInfo in properties.UnicastAddresses)
				{
					if (IPInfo.Address.AddressFamily == AddressFamily.InterNetwork &&
						properties.DnsAddresses.Count > 0 && IsIPAddress(properties.DnsAddresses[0].ToString()))
					{
						String IpAddress = IPInfo.Address.ToString();
						cmbIPs.Items.Add(IPInfo.Address.ToString() + "(" + fNetworkInterface.Name + ")");
						break;
					}
				}
			}
        }

		public static bool IsIPAddress(string ip)
		{
			//判断是否为IP地址
			if (string.IsNullOrEmpty(ip) || ip.Length < 7 || ip.Length > 15)
			{
				return false;
			}
			else
			{
				string regformat = @"^(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])$";

				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(regformat, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

				return regex.IsMatch(ip);
			}
		}

		void button4_Click(object sender, EventArgs e)
		{
			cmbIP.Text = cmbIP.Text.Trim();
			if (cmbIP.Text.IndexOf("(") > 0)
				cmbIP.Text = cmbIP.Text.Substring(0, cmbIP.Text.IndexOf("("));

			// The IP is checked only while the WIFI group is shown.
			if (gpbWIFI.Visible && !IsIPAddress(cmbIP.Text))
			{
				ClsFormInfo2.ShowWarning(this, "IP input error!");
				return;
			}


			//先更新界面的值到内存
			ClsParameterControl.Freshvalues();

			ClsParameterControl.isLocalBackup = ckbisLocalBackup.Checked;
			ClsParameterControl.isOutputCursorKey = ckbisOutputCursorKey.Checked;
			ClsParameterControl.isAutoRunOnStart = ckbisAutoRunOnStart.Checked;
			ClsParameterControl.isBarcodeRepeat = ckbisBarcodeRepeat.Checked;
			ClsParameterControl.defaultComPort = cmbdefaultComPort.Text;
			ClsParameterControl.defaultInterfaceType = cmbdefaultInterfaceType.Text;

			if (cmbdefaultSkinName.SelectedIndex == -1)
				cmbdefaultSkinName.SelectedIndex = 0;

			// The name list and the skin-file list are parallel by index, so the stored value is
			// the file entry at the chosen name's position.
			ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[cmbdefaultSkinName.SelectedIndex].ToString();
			ClsParameterControl.defaultComType = rdbBluetooth.Checked ? 0 : 1;
			ClsParameterControl.defaultOutputCursorKeyType = rdnBarcodeNum.Checked ? 0 : 1;

			if (cmbdefaultUsedSoftware.SelectedIndex == -1)
				cmbdefaultUsedSoftware.SelectedIndex = 0;

			// Likewise the used-software display list indexes into the flag list.
			ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString();
			ClsParameterControl.isInsertSoftwareDB = ckbisInsertSoftwareDB.Checked;
			ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;
			ClsParameterControl.hasNumberDigit = ckbhasNumberDigit.Checked;

			// The trans-file list is also indexed by the used-software position; each item must
			// hold at least two parts split by ';', and the second must parse as an integer, e.g.
			// "A;2" gives version "A" and connection 2.
			String[] transFileVerList = cmbdefaultTransFileVer.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Split(';');
			ClsParameterControl.defaultTransFileVer = transFileVerList[0];
			ClsParameterControl.defaultConnection = int.Parse(transFileVerList[1]);
			ClsParameterControl.isLocalQuery = ckbisLocalQuery.Checked;
			ClsParameterControl.isInsertDB = ckbInsertDB.Checked;
			// The save and send directories are reset to the config path plus the software flag
			// when empty or when the software differs from the one loaded, e.g.
			// "<xmlConfigPath>\<flag>".
			if (ClsParameterControl.ssFileSaveDir.Length == 0 || OldUsedSoftware !=
			    ClsParameterControl.defaultUsedSoftware)
			{
				ClsParameterControl.ssFileSaveDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
			}

			if (ClsParameterControl.ssFileSendDir.Length == 0 || OldUsedSoftware !=
			    ClsParameterControl.defaultUsedSoftware)
			{
				ClsParameterControl.ssFileSendDir = ClsGlobal.xmlConfigPath + "\\" + ClsParameterControl.defaultUsedSoftware;
			}

			// If the port text does not parse, 2137 is used and written back into the box.
			int port = 2137;

			txtbPort.Text=txtbPort.Text.Trim();
			try
			{
				port = int.Parse(txtbPort.Text.Trim());
			}
			catch
			{
				port = 2137;
				txtbPort.Text = port.ToString();
			}

			ClsParameterControl.defaultSocketIP = cmbIP.Text.Trim();

			ClsParameterControl.defaultSocketPort = port;

			//再把内存的值保存到文件
			try
			{
				// On a failed save the error is shown and the method returns before the globals
				// are refreshed.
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
			ClsFormInfo.ShowEditSuccess(this);
		}

		void button3_Click(object sender, EventArgs e)
		{
			Close();
		}

		void button1_Click(object sender, EventArgs e)
		{
			//先初始化内存的值
			ClsParameterControl.initValues();

			ckbisOutputCursorKey.Checked = ClsParameterControl.isOutputCursorKey;
			ckbisAutoRunOnStart.Checked = ClsParameterControl.isAutoRunOnStart;
			ckbisBarcodeRepeat.Checked = ClsParameterControl.isBarcodeRepeat;
			cmbdefaultInterfaceType.SelectedIndex = cmbdefaultInterfaceType.Items.IndexOf(ClsParameterControl.defaultInterfaceType);
			cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(ClsParameterControl.defaultComPort);
			cmbdefaultSkinName.SelectedIndex = cmbdefaultSkinFile.Items.IndexOf(ClsParameterControl.defaultSkinName);

			int usedSoftwareIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(ClsParameterControl.defaultUsedSoftware);
			// The flag list can be longer than the display list, so an index beyond the display
			// list becomes -1 instead of failing; a missing value already gives -1.
			cmbdefaultUsedSoftware.SelectedIndex = usedSoftwareIndex < cmbdefaultUsedSoftware.Items.Count ? usedSoftwareIndex : -1;

			// Called directly so the connect button text is updated even when the selected index
			// did not change and the event did not fire.
			cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);
			// If this unchecks the box, its handler forces local backup on, but the next line then
			// sets the stored value again.
			ckbisInsertSoftwareDB.Checked = ClsParameterControl.isInsertSoftwareDB;

			ckbisLocalBackup.Checked = ClsParameterControl.isLocalBackup;
			if (ClsParameterControl.defaultComType == 0)
			{
				rdbBluetooth.Checked = true;
			}
			else
			{
				rdb433.Checked = true;
			}

			if (ClsParameterControl.defaultOutputCursorKeyType == 0)
			{
				rdnBarcodeNum.Checked = true;
			}
			else
			{
				rdnBarcode.Checked = true;

			}

			cmbdefaultNumber.SelectedIndex = ClsParameterControl.defaultNumber;
			ckbhasNumberDigit.Checked = ClsParameterControl.hasNumberDigit;
			// These two are set to fixed values rather than stored ones.
			ckbisLocalQuery.Checked = true;
			ckbInsertDB.Checked = false;

			cmbIP.Text = ClsParameterControl.defaultSocketIP;
			txtbPort.Text = ClsParameterControl.defaultSocketPort.ToString();
		}

		void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
		{
			groupBox2.Enabled = ckbisOutputCursorKey.Checked;
		}

		void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
		{
			ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
		}

		/// <summary>
		/// Uses the first three characters of the selected flag, so the flag needs at least three;
		/// for a non-"WEB" flag a new ClsDataConnect replaces the global one.
		/// </summary>
		void btnSetDBString_Click(object sender, EventArgs e)
		{
			if (cmbdefaultUsedSoftware.SelectedIndex < 0)
				return;
			if (!cmbdefaultUsedSoftwareFlag.Items[cmbdefaultUsedSoftware.SelectedIndex].ToString().Substring(0, 3).Equals("WEB"))
			{
				ClsGlobal.objDataConnect = new ClsDataConnect(true);
			}
		}

		void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbdefaultUsedSoftware.SelectedIndex < 0)
				return;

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
		/// Wired to btnFileFormatSet; the customer list matches the one that shows that button.
		/// </summary>
		void button2_Click(object sender, EventArgs e)
		{
			if (ClsGlobal.defaultCustomer.Equals("ZALTARIA") || ClsGlobal.defaultCustomer.Equals("CALLATO") || ClsGlobal.defaultCustomer.Equals("EVLETIA") || ClsGlobal.defaultCustomer.Equals("DRARATEC") || DBAccess.EAI.ClsGlobal.defaultCustomer.Equals("CALLATO2")
				|| ClsGlobal.defaultCustomer.Equals("CALLATO3") ||  ClsGlobal.defaultCustomer.Equals("JALRIMEX"))
			{
				FrmParameterFileDir frmFiledir = new FrmParameterFileDir();
				frmFiledir.ShowDialog();
			}
			else
			{
				FrmParameterFile2 frmFile = new FrmParameterFile2();
				frmFile.ShowDialog();
			}
			
		}

		void btnSetup_Click(object sender, EventArgs e)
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
		/// Unchecking forces local query and local backup on and the database insert off.
		/// </summary>
		private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
		{
			if (!ckbisInsertSoftwareDB.Checked)
			{
				ckbisLocalQuery.Checked = true;
				ckbisLocalBackup.Checked = true;
				ckbInsertDB.Checked = false;
			}
		}

		/// <summary>
		/// The database insert cannot stay checked while the software-DB box is unchecked.
		/// </summary>
		private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
		{
			if (!ckbisInsertSoftwareDB.Checked)
			{
				ckbInsertDB.Checked = false;
			}
		}
		 
		/// <summary>
		/// Rescans ports each time the list gets focus, then restores the earlier choice if that
		/// port still exists.
		/// </summary>
		void cmbdefaultComPort_Enter(object sender, EventArgs e)
		{
			string currentPort = cmbdefaultComPort.Text;
			FillComPort();
			if (cmbdefaultComPort.Items.IndexOf(currentPort) >= 0)
				cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(currentPort);
		}

		/// <summary>
		/// 连结设备
		/// </summary>
		/// <returns></returns>
		private bool AttemptConnection()
		{
			// Any nonzero status counts as failure and shows the open-USB warning.
			int iStatus = clsDownLoadIntf.AttemptConnection();
			if (iStatus != 0)	// Cradle is not detected or communication not established
			{
				ClsFormInfo.ShowWarning(this, Resources.rsOpenUSBFail);
				return false;
			}
			return true;

		}
		/// <summary>
		/// USB下载
		/// </summary>
		/// <param name="data">下载内容</param>
		private void DownloadsetupData(string data)
		{
			// The UTF-8 byte count, not the character count, is what is announced to the device.
			byte[] temp = Encoding.UTF8.GetBytes(data);

			if (!AttemptConnection())
				return; 
			Application.DoEvents();
			System.Threading.Thread.Sleep(2000);
			// Only a zero response leads to sending the bytes; otherwise a warning is shown and
			// the success message is skipped.
			int nResp = clsDownLoadIntf.DownloadDATA(temp.Length, 21);

			if (nResp == 0)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(500);
				clsDownLoadIntf.TransmitToDevice(temp, temp.Length);
			}
			else
			{
				ClsFormInfo.ShowWarning(this, Resources.rsErrorRespond);
				return;
			}
			ClsFormInfo.ShowOPSuccess(this);
		}

		/// <summary>
		/// USB下载有线IP模式
		/// </summary>
		private void btnUSB_Click(object sender, EventArgs e)
		{

			cmbIP.Text = cmbIP.Text.Trim();
			if (cmbIP.Text.IndexOf("(") > 0)
				cmbIP.Text = cmbIP.Text.Substring(0, cmbIP.Text.IndexOf("("));

			string data = "1;" + cmbIP.Text + ";" + txtbPort.Text.Trim();
			DownloadsetupData(data);
		}


		/// <summary>
		/// USB下载WIFI模式
		/// </summary>
		private void btnUSBwifi_Click(object sender, EventArgs e)
		{
			cmbWIFIWlan.Text = cmbWIFIWlan.Text.Trim();

			// Sends "2;" followed by the wlan text and the password text, joined by ';'.
			string data = "2;" + cmbWIFIWlan.Text + ";" + txtbwifipass.Text.Trim();
			DownloadsetupData(data);
		}
	}
}
