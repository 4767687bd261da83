/*
 * Sends one base-station setting over a serial port and reports how the station answered. On load
 * the form lists the local ports plus the configured one and preselects a setting. The Set button
 * turns the setting's position into a command byte. SendSetting opens the port and repeats the
 * command until ReadRespond finds a reply frame or the tries run out, and the handler compares the
 * returned byte with the code sent. The port is held only during one click, and a silent station
 * blocks the UI for about SENDCOUNT × RESPONDTIMEOUT, 3 seconds.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Boundary.BRATANIA;
using BRATENO.Properties;
using Control.STK;
using DBAccess.EAI;

namespace Boundary.STK
{
    /// <summary>
    /// 433M 无线基站设置
    /// 经串口向基站发送设置指令 FD FC xx：xx 为 01(55度)、02(40度)、03(80)、04(0度)，
    /// 即 ClsRealTimeControl.MemoryCompare433MRespond 所列的基站状态。基站原样回送该指令表示设置成功，
    /// 回送 FD FC 00 表示不支持。串口参数与接收数据时相同（ClsGlobal.defaultBaudRate，8N1，无握手）。
    /// 参数设置窗体可以反复打开同一个实例。
    /// </summary>
    public partial class Frm433Setup : Form
    {
        /// <summary>
        /// 指令最多发送次数（与打开基站的指令相同，发 3 次）
        /// </summary>
        private const int SENDCOUNT = 3;

        /// <summary>
        /// 每次发送后等待应答的毫秒数
        /// </summary>
        private const int RESPONDTIMEOUT = 1000;

        /// <summary>
        /// 基站回送“不支持”的状态字节
        /// </summary>
        private const byte RESPONDNOTSUPPORT = 0x00;

        private ClsFormProcess2 pClsFormProcess = null;

        public Frm433Setup()
        {
            InitializeComponent();
        }

        private void Frm433Setup_Load(object sender, EventArgs e)
        {
            if (null == pClsFormProcess)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            FillComPort();
            // When the same instance is shown again the earlier choice is kept; only a form with
            // no selection gets the first setting.
            if (cmbSetting.SelectedIndex < 0 && cmbSetting.Items.Count > 0)
            {
                cmbSetting.SelectedIndex = 0;
            }
            lblResult.Text = string.Empty;
        }

        /// <summary>
        /// 加载串口：本机串口，加上参数中设置的串口（它可能不在列表中），并选中参数中设置的串口
        /// </summary>
        private void FillComPort()
        {
            cmbComPort.Items.Clear();
            string[] ports = SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
            {
                cmbComPort.Items.Add(ports[i]);
            }
            // A null configured port counts as empty. Nothing is added, IndexOf returns -1, and
            // the first listed port is chosen if there is one.
            string configured = ClsGlobal.defaultComPort ?? string.Empty;
            if (configured.Length > 0 && !cmbComPort.Items.Contains(configured))
            {
                cmbComPort.Items.Add(configured);
            }
            cmbComPort.SelectedIndex = cmbComPort.Items.IndexOf(configured);
            if (cmbComPort.SelectedIndex < 0 && cmbComPort.Items.Count > 0)
            {
                cmbComPort.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 设置：发送所选设置的指令并按基站的应答提示结果
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            // With no ports at all the port box has no text, so the user sees this warning before
            // any attempt to open the port.
            if (cmbComPort.Text.Trim().Length == 0 || cmbSetting.SelectedIndex < 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                return;
            }
            // 设置项的顺序就是指令码：第 1 项为 0x01，依此类推。
            byte code = (byte)(cmbSetting.SelectedIndex + 1);
            // For example, the third setting (index 2) gives code 0x03 and the command FD FC 03,
            // and the answer is compared with 0x03 below.
            int respond;
            lblResult.Text = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                respond = SendSetting(cmbComPort.Text.Trim(), code);
            }
            catch (Exception ex)
            {
                // 串口不存在或正被占用（例如主窗口正在接收数据）。
                lblResult.Text = Resources.rsOpenComError2;
                ClsFormInfo.ShowError(this, Resources.rsOpenComError2, ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // An echo of the sent code means success, 0x00 means not supported, -1 means no frame
            // arrived in any try, and any other byte is treated as a wrong reply.
            if (respond == code)
            {
                lblResult.Text = Resources.rsSetupSucess;
                ClsFormInfo.ShowInformation(this, Resources.rsSetupSucess);
            }
            else if (respond == RESPONDNOTSUPPORT)
            {
                lblResult.Text = "基站不支持此设置！";
                ClsFormInfo.ShowWarning(this, lblResult.Text);
            }
            else if (respond < 0)
            {
                lblResult.Text = Resources.rsRespond;
                ClsFormInfo.ShowError(this, Resources.rsRespond);
            }
            else
            {
                lblResult.Text = Resources.rsReponseError;
                ClsFormInfo.ShowError(this, Resources.rsReponseError);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 打开串口，发送 FD FC code，最多发 SENDCOUNT 次，直到收到基站应答
        /// </summary>
        /// <returns>应答的状态字节；没有应答时为 -1</returns>
        private static int SendSetting(string portName, byte code)
        {
            byte[] command = new byte[] { 0xfd, 0xfc, code };
            using (SerialPort port = new SerialPort(portName, ClsGlobal.defaultBaudRate, Parity.None, 8, StopBits.One))
            {
                port.Handshake = Handshake.None;
                port.DtrEnable = false;
                port.RtsEnable = false;
                port.Open();
                for (int i = 0; i < SENDCOUNT; i++)
                {
                    // Old bytes are dropped before each try, so a reply left over from an earlier
                    // send is not read as the answer to this one.
                    port.DiscardInBuffer();
                    port.Write(command, 0, command.Length);
                    int respond = ReadRespond(port);
                    // Any matching frame returns 0..255, so even a "not supported" reply stops the
                    // retries; only silence leads to another send.
                    if (respond >= 0)
                    {
                        return respond;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 在 RESPONDTIMEOUT 毫秒内读取应答，找出 MemoryCompare433MRespond 接受的 FD FC xx。
        /// 轮询接收缓冲区（Mono 不触发 DataReceived 事件）。
        /// </summary>
        /// <returns>应答的状态字节 xx；超时为 -1</returns>
        private static int ReadRespond(SerialPort port)
        {
            byte[] buffer = new byte[256];
            byte[] frame = new byte[3];
            int count = 0;
            DateTime endTime = DateTime.Now.AddMilliseconds(RESPONDTIMEOUT);
            while (DateTime.Now < endTime)
            {
                int available = port.BytesToRead;
                if (available <= 0)
                {
                    // Polls about every 20 ms within the time window.
                    Thread.Sleep(20);
                    continue;
                }
                // For example, with count 255 and 10 bytes waiting, 265 exceeds 256, so bytes 253
                // and 254 move to the front and count becomes 2. The read then takes all 10 bytes,
                // and count is 12.
                if (count + available > buffer.Length)
                {
                    // 缓冲区满而没有应答：只保留最后两个字节，应答可能跨两次读取。
                    int keep = Math.Min(count, 2);
                    Array.Copy(buffer, count - keep, buffer, 0, keep);
                    count = keep;
                }
                count += port.Read(buffer, count, Math.Min(available, buffer.Length - count));
                // Every 3-byte window is scanned again from the start after each read, so a frame
                // split across reads is still found; the first match wins.
                for (int i = 0; i + 2 < count; i++)
                {
                    Array.Copy(buffer, i, frame, 0, 3);
                    if (ClsRealTimeControl.MemoryCompare433MRespond(frame, frame.Length))
                    {
                        return frame[2];
                    }
                }
            }
            return -1;
        }
    }
}
