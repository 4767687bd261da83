/*
 * Builds and checks the byte frames exchanged with remote devices over UDP and TCP sockets, and
 * holds the protocol's command codes and table names. There are two outgoing layouts. The Socket
 * senders and the UdpClient-with-endpoint sender write 0xFD 0xFA, a device id, a serial, a
 * two-byte length and the payload, closed by a 16-bit additive checksum. The connected-UdpClient
 * WIFIPutMessage2 writes an SHTP_STX frame with an XOR checksum, which is the layout
 * WIFICheckGetMessage parses. Multi-byte values are split big-endian with SSI_MAX_POSCONUT as the
 * base. Other helpers list local IPv4 addresses, validate dotted addresses, map download codes to
 * names and pad strings to a byte width.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Control.STK
{
    /// <summary>
    /// Every member is static, so callers use the class without an instance; objWIFIParent and the
    /// public static strings are the only values that can change at run time.
    /// </summary>
    public class ClsWIFIDataControl
    {
        /// <summary>
        /// 分包分批发送，每个包数据是2K
        /// </summary>
        public const int DATA_BLOCK_SAVELENGTH = 2048;
        /// <summary>
        /// Payload capacity of the connected-UdpClient WIFIPutMessage2, whose buffer is this plus 2
        /// * nDataPosition bytes.
        /// </summary>
        public const int SSI_WIFI_UNIT_LENGTH = 0x400;   // 1024
        /// <summary>
        /// Base for splitting integers into high and low bytes: value / 256 is the high byte and
        /// value % 256 the low byte, e.g. 300 becomes 0x01, 0x2C.
        /// </summary>
        public const int SSI_MAX_POSCONUT = 0x100;
        /// <summary>
        /// Header size of an SHTP_STX frame: the payload starts at index 8 and its checksum sits at
        /// index length + 8; the Socket senders also add it to the payload length in their length
        /// field.
        /// </summary>
        public const int nDataPosition = 8;
        public const int SSI_UNIT_SEND_LENGTH = 0x3e8;

        /// <summary>
        /// Start byte of SHTP_STX frames; an XOR checksum that comes out equal to this value is
        /// sent as 0xb9 instead, so the checksum byte never repeats the start byte.
        /// </summary>
        public const byte SHTP_STX = 0x9b;
        public const byte SHTP_TIMES = 0x3;
        /// <summary>
        /// Return codes of the frame helpers: SHTP_SUCC on success, SHTP_ERR when a received frame
        /// fails its checks.
        /// </summary>
        public const byte SHTP_SUCC = 0x0;
        public const byte SHTP_START = 0x5;
        public const byte SHTP_END = 0x6;
        public const byte SHTP_ERR = 0xff;
        public const byte SHTP_RETRY = 0x2;
        public const byte MAX_PKT_LENGTH = 0xf0;
        /// <summary>
        /// SHTP_POS_ACK and SSI_ACK share the value 0x7, so a byte alone cannot tell them apart.
        /// </summary>
        public const byte SHTP_POS_ACK = 0x7;
        // 确定帧
        public const byte SSI_ACK = 0x7;
        // 串口通讯协议 否定帧
        public const byte SSI_NAK = 0x15;
        public const int SSI_USER_SECTOR = 0x4;
        public const int SSI_CLIENT_SECTOR = 0xa;
        public const int SSI_RATE_SECTOR = 0x5;
        public const int SSI_READDATA_SECTOR = 0x5;

        /// <summary>
        /// The values 0x1 to 0x4 recur in the download group below, so a code has meaning only
        /// together with its group.
        /// </summary>
        public const byte SHTP_DATAUPLOAD = 0x1;
        public const byte SHTP_DATAQUERY = 0x2;
        public const byte SHTP_DATAFILE = 0x3;
        public const byte SHTP_DATEMODIFY = 0x4;

        /// <summary>
        /// Download type codes accepted by getFiletype and getFiletype2; SHTP_DOWNSTORAGE has the
        /// same value 0x9b as SHTP_STX.
        /// </summary>
        public const byte SHTP_DOWNGOODS = 0x1;
        public const byte SHTP_DOWNIDX = 0x4;
        public const byte SHTP_DOWNLOT = 0x5;
        public const byte SHTP_DOWNUSER = 0x9a;
        public const byte SHTP_DOWNCUSTOMER = 0x9c;
        public const byte SHTP_DOWNVENDER = 0x9d;
        public const byte SHTP_DOWNSTORAGE = 0x9b;
        public const byte SHTP_DOWNBILL = 0x9e;

        public const byte DATA_OK = 0xf7;
        public const byte DATA_NG = 0xf5;
        public const byte DATA_ERRFORMAT = 0xfe;

        public const byte SHTP_DATACOMMQUERY = 0x11;
        public const byte SHTP_DATALOTQUERY = 0x12;
        public const byte SHTP_DATABILLQUERY = 0x13;
        public const byte SHTP_DATABILLLOTQUERY = 0x14;

        /// <summary>
        /// Reuses 0x11 to 0x14 from the query group above, so SHTP_DATADOWNGOODS equals
        /// SHTP_DATACOMMQUERY, and so on value for value.
        /// </summary>
        public const byte SHTP_DATADOWNGOODS = 0x11;
        public const byte SHTP_DATAPROCEDURE = 0x12;
        public const byte SHTP_DATEOPENICON = 0x13;
        public const byte SHTP_DATECOLSEICON = 0x14;

        public const byte SSI_UP_FLAG = 0x50;
        public const byte SSI_UP_MASTER = 0x51;
        public const byte SSI_UP_DETAIL = 0x52;
        public const byte SSI_DOWN_FLAG = 0x53;
        public const byte SSI_DOWN_MASTER = 0x54;
        public const byte SSI_DOWN_DETAIL = 0x55;
        public const byte SSI_ONLINE_QUERY = 0x56;
        public const byte SSI_ONLINE_INFO = 0x57;

        public const byte SSI_ONLINE_GOODS = 0x64;
        public const byte SSI_ONLINE_BILLS = 0x63;
        public const byte SSI_ONLINE_DATA = 0x62;
        public const byte SSI_ONLINE_LOGIN = 0x61;

        public const byte SSI_COMM_TEST = 0x60;
        public const byte SSI_COMM_EXCEPT = 0x69;

        public const byte SSI_UPLOAD_FILE = 0x30;
        public const byte SSI_DOWNLOAD_FILE = 0x31;

        public static char SSI_Separatore = ',';

        /// <summary>
        /// Names returned by getFiletype; FILEINDEX and FILELOTS equal the strings getFiletype2
        /// returns for the same codes.
        /// </summary>
        public static string FILEBILLS = "v_QR_Bills";
        public static string FILEGOODS = "v_QR_GOODS";
        public static string FILEINDEX = "GOODSI";
        public static string FILELOTS = "GOODSL";
        public static string FILEUSERS = "v_QR_User";
        public static string FILESTOCK = "v_QR_Branch";
        public static string FILEVENDOR = "v_QR_Vendor";
        public static string FILECUSTOMER = "v_QR_Customer";
        public static string FILESAVEDATA = "t_QR_ScanInfo";

        /// <summary>
        /// Shared log target for the Socket overloads of WIFIPutMessage and WIFIPutMessage2, set by
        /// setWIFIParent; while it is null, develop-mode frame logging is skipped.
        /// </summary>
        public static ClsWIFIParent objWIFIParent=null;

        /// <summary>
        /// 判断IP地址是否正确
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool IsIPAddress(string ip)
        {
            if (string.IsNullOrEmpty(ip) || ip.Length < 7 || ip.Length > 15)
                return false;
            string pattern = @"^(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])\.(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])$";
            Regex ReObj1 = new Regex(pattern, RegexOptions.IgnoreCase);
            return ReObj1.IsMatch(ip);
        }
        /// <summary>
        /// 读取系统可用的IP地址
        /// </summary>
        /// <param name="cmbIPs"></param>
        public static void setIPs(ComboBox cmbIPs)
        {
            // Rebuilds the list from scratch on each call, with at most one entry per interface:
            // its first IPv4 unicast address, written as address(interface name).
            System.Net.NetworkInformation.NetworkInterface[] adapter = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            int olen = adapter.Length;
            cmbIPs.Items.Clear();
            for (int i = 0; i < olen; i++)
            {
                System.Net.NetworkInformation.NetworkInterface objNetwork = adapter[i];
                System.Net.NetworkInformation.IPInterfaceProperties objProperties = objNetwork.GetIPProperties();
                foreach (System.Net.NetworkInformation.UnicastIPAddressInformation aip in objProperties.UnicastAddresses)
                {
                    if (aip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        // An interface is listed only when its first DNS server address is itself
                        // a dotted IPv4 string; an interface with no DNS servers, or whose first
                        // one is IPv6, adds nothing.
                        if (objProperties.DnsAddresses.Count > 0)
                        {
                            string dns = objProperties.DnsAddresses[0].ToString();
                            if (IsIPAddress(dns))
                            {
                                string ip = aip.Address.ToString();
                                cmbIPs.Items.Add(aip.Address.ToString() + "(" + objNetwork.Name + ")");
                                // Stops after the first qualifying address, so further IPv4
                                // addresses on the same adapter are not listed.
                                break;
                            }
                        }
                    }
                }
            }
        }
        public static void setWIFIParent(ClsWIFIParent wifiParent)
        {
            // Must run before the Socket senders if develop-mode frame logging is wanted; the
            // reference is static, so the last instance passed in is used by every thread.
            objWIFIParent = wifiParent;
        }
        public static string getFiletype(int ctype)
        {
            string filename = String.Empty;
            // Unknown codes fall through every case and return String.Empty; for example, 0x9a
            // gives FILEUSERS.
            switch (ctype)
            {
                case SHTP_DOWNGOODS:
                    filename = FILEGOODS;
                    break;
                case SHTP_DOWNIDX:
                    filename = FILEINDEX;
                    break;
                case SHTP_DOWNLOT:
                    filename = FILELOTS;
                    break;
                case SHTP_DOWNUSER:
                    filename = FILEUSERS;
                    break;
                case SHTP_DOWNCUSTOMER:
                    filename = FILECUSTOMER;
                    break;
                case SHTP_DOWNVENDER:
                    filename = FILEVENDOR;
                    break;
                case SHTP_DOWNSTORAGE:
                    filename = FILESTOCK;
                    break;
                case SHTP_DOWNBILL:
                    filename = FILEBILLS;
                    break;
            }
            return filename;
        }
        public static string getFiletype2(int ctype)
        {
            string filename = String.Empty;
            switch (ctype)
            {
                case SHTP_DOWNGOODS:
                    filename = "GOODS";
                    break;
                case SHTP_DOWNIDX:
                    filename = "GOODSI";
                    break;
                case SHTP_DOWNLOT:
                    filename = "GOODSL";
                    break;
                case SHTP_DOWNUSER:
                    filename = "USERS";
                    break;
                case SHTP_DOWNCUSTOMER:
                    filename = "CUSTOMER";
                    break;
                case SHTP_DOWNVENDER:
                    filename = "VENDOR";
                    break;
                case SHTP_DOWNSTORAGE:
                    filename = "STOCK";
                    break;
                case SHTP_DOWNBILL:
                    filename = "BILLS";
                    break;
            }
            return filename;
        }
        public static string FillString(string inputstr, int len)
        {
            // Cuts four-place decimals to two before measuring, e.g. "12.0000" becomes "12.00";
            // other decimal forms are left as they are.
            inputstr = inputstr.Replace(".0000", ".00");
            System.Text.Encoding outputenc = System.Text.Encoding.Default;

            // Width is measured in bytes of Encoding.Default, not in characters, so a character
            // that encodes to two bytes takes two columns.
            byte[] dd = outputenc.GetBytes(inputstr);
            int dLen = dd.Length;
            // Strings already at or over the width are returned whole, never truncated.
            if (dLen >= len)
            {
                return outputenc.GetString(dd, 0, dLen);
            }
            else
            {
                string sss = outputenc.GetString(dd, 0, dLen);
                string sadd = "                                                    ";
                // Pads with spaces up to len bytes, e.g. "ab" with len 5 gives "ab   "; the pad
                // source is a fixed run of spaces, so the gap must not exceed its length or
                // Substring throws ArgumentOutOfRangeException.
                return sss + sadd.Substring(0, len - dLen);
            }
        }

        private static byte readbyte(System.IO.Ports.SerialPort serialPort1)
        {
            byte[] inData = new byte[1];
            // SerialPort.Read blocks until at least one byte arrives, or throws TimeoutException
            // once ReadTimeout elapses.
            serialPort1.Read(inData, 0, 1);
            return inData[0];
        }
        /// <summary>
        /// Validates an SHTP_STX frame laid out as: [0] STX, [2..3] payload length, [4..5] packet
        /// serial, [6..7] device position, payload from [8], then one XOR checksum byte.
        /// </summary>
        public static byte WIFICheckGetMessage(byte[] data, int nLengt, ref int nLength, ref int nPackSerial, ref int endPosid)
        {
            // A buffer shorter than the 8-byte header, or one not starting with SHTP_STX, is
            // rejected before any index past the header is read.
            if (data.Length < nDataPosition || SHTP_STX != data[0])
                return (byte)SHTP_ERR;
            byte sum;
            int i = 0;
            // The length is big-endian, so data[2] = 0x01 and data[3] = 0x02 give 258 payload
            // bytes; nLength is updated here even if a later check fails.
            nLength = (int)((int)(data[2] * SSI_MAX_POSCONUT + data[3]));
            // The checksum byte sits at nLength + 8, so the buffer must be longer than that; a
            // payload of 3 needs at least 12 bytes.
            if (nLength + nDataPosition >= data.Length)
                return (byte)SHTP_ERR;
            // XOR runs over the whole header and payload, start byte included, mirroring the
            // connected-UdpClient WIFIPutMessage2.
            for (sum = 0, i = 0; i < nLength + nDataPosition; i++)
                sum ^= data[i];
            // Applies the sender's 0xb9 substitution so that a checksum equal to SHTP_STX still
            // compares equal.
            if (SHTP_STX == sum)
                sum = 0xb9;
            if (sum == (byte)data[nLength + nDataPosition])
            {
                // On success the checksum byte is overwritten with 0, leaving the payload
                // zero-terminated in place; nPackSerial and endPosid are set only on success.
                data[nLength + nDataPosition] = 0;
                nPackSerial = data[4] * SSI_MAX_POSCONUT + data[5];
                endPosid = data[6] * SSI_MAX_POSCONUT + data[7];
                return (byte)SHTP_SUCC;
            }
            else
            {
                return (byte)SHTP_ERR;
            }
        }

        internal static string GetAsciiString(byte[] b2, int length)
        {
            string result = string.Empty;
            for (int i = 0; i < length; ++i)
            {
                // Each byte becomes " 0x" plus lowercase hex without zero padding, e.g. {0x9B,
                // 0x05} gives " 0x9b 0x5"; length must not exceed b2.Length.
                result+= " 0x" + Convert.ToString(b2[i], 16);
            }
            return result;
        }
        /// <summary>
        /// Layout is 0xFD 0xFA, posid, serial, 2-byte length, payload, 2-byte sum; posid and
        /// nPackSerial are cut to their low byte.
        /// </summary>
        public static byte WIFIPutMessage(System.Net.Sockets.UdpClient listener, string ip, int port, int posid, byte nMessageFlag, int nPackSerial, ref byte[] pszMessage, int nDataLength)
        {
            int index;
            // The buffer has 16 bytes beyond the payload, but only 8 of them are written;
            // senlength, not data.Length, limits what is sent.
            byte[] data = new byte[nDataLength + nDataPosition * 2];
            Array.Clear(data, 0, data.Length);
            int senlength = 0;
            data[senlength++] = 0xfd;
            data[senlength++] = 0xfa;
            data[senlength++] = (byte)posid;
            data[senlength++] = (byte)nPackSerial;
            // The length field counts the whole frame, sync bytes and checksum included: a payload
            // of n gives n + 8, so a 10-byte payload encodes 0x00, 0x12.
            data[senlength++] = (byte)((nDataLength + nDataPosition) / SSI_MAX_POSCONUT);
            data[senlength++] = (byte)((nDataLength + nDataPosition) % SSI_MAX_POSCONUT);

            for (index = 0; index < nDataLength; ++index)
            {
                data[senlength++] = pszMessage[index];
            }
            // The sum starts after the two sync bytes and covers id, serial, length and payload,
            // reduced to 16 bits and sent high byte first; e.g. posid 1, serial 2, length 0x00
            // 0x09 and payload 0x41 sum to 77, sent as 0x00 0x4D.
            long sum = 0;
            for (int i = 2; i < senlength; i++)
            {
                sum += data[i];
            }
            byte data1 = (byte)((sum % (256 * 256)) / 256);
            byte data2 = (byte)((sum % (256 * 256)) % 256);
            data[senlength++] =data1;
            data[senlength++] = data2; //校检和
            listener.Send(data, senlength, ip, port);
            // The caller's array is replaced by the frame buffer, whose Length is nDataLength + 16
            // rather than the number of bytes sent.
            pszMessage = data;
            return (byte)SHTP_SUCC;
        }

        /// <summary>
        /// Builds the same frame as the UdpClient overload but sends it over a Socket without
        /// waiting for completion.
        /// </summary>
        public static byte WIFIPutMessage(System.Net.Sockets.Socket s, int posid, byte nMessageFlag, int nPackSerial, byte[] data, int nDataLength, ref byte[] pszMessage)
        {
            int index;
            byte[] wifidata = new byte[nDataLength + nDataPosition * 2];
            Array.Clear(wifidata, 0, wifidata.Length);
            int senlength = 0;
            wifidata[senlength++] = 0xfd;
            wifidata[senlength++] = 0xfa;
            wifidata[senlength++] = (byte)posid;
            wifidata[senlength++] = (byte)nPackSerial;
            wifidata[senlength++] = (byte)((nDataLength + nDataPosition) / SSI_MAX_POSCONUT);
            wifidata[senlength++] = (byte)((nDataLength + nDataPosition) % SSI_MAX_POSCONUT);
            for (index = 0; index < nDataLength; ++index)
            {
                wifidata[senlength++] = data[index];
            }
            long sum = 0;
            for(int i=2;i<senlength;i++)
            {
                sum += wifidata[i];
            }
            byte data1 = (byte)((sum % (256 * 256)) / 256);
            byte data2 = (byte)((sum % (256 * 256)) % 256);
            wifidata[senlength++] = data1;
            wifidata[senlength++] = data2; //校检和
            // Logging runs only in develop mode after setWIFIParent; ShowThreadInfo marshals to
            // the UI thread and sleeps there, so each logged send is slowed.
            if (DBAccess.EAI.ClsGlobal.isDevelop && objWIFIParent != null)
            {
                objWIFIParent.ShowThreadInfo("POSID:" + posid.ToString() + " 检验和：" + sum.ToString());
                objWIFIParent.ShowThreadInfo("POSID:" + posid.ToString() + " 完整发送:" + senlength.ToString() +" 内容:"+ClsBitDataControl.GetAsciiString(wifidata,senlength));
            }
            // SendAsync returns at once and no Completed handler is attached, so this method
            // reports SHTP_SUCC regardless of how the send ends.
            System.Net.Sockets.SocketAsyncEventArgs e = new System.Net.Sockets.SocketAsyncEventArgs();
            e.SetBuffer(wifidata, 0, senlength);
            s.SendAsync(e);
            // The caller gets back the frame buffer, not the input data array.
            pszMessage = wifidata;
            return (byte)SHTP_SUCC;
        }
        /// <summary>
        /// Puts command, subcommand and a 2-byte package index ahead of the payload, giving n + 12
        /// bytes on the wire for a payload of n.
        /// </summary>
        public static byte WIFIPutMessage2(System.Net.Sockets.Socket s, int posid, byte nMessageFlag,byte nSubcommand, int nPackSerial,int nPackageIndex, byte[] data, int nDataLength, ref byte[] pszMessage)
        {
            int index;
            byte[] wifidata = new byte[nDataLength + nDataPosition * 2];
            Array.Clear(wifidata, 0, wifidata.Length);
            int senlength = 0;
            wifidata[senlength++] = 0xfd;
            wifidata[senlength++] = 0xfa;
            wifidata[senlength++] = (byte)posid;
            wifidata[senlength++] = (byte)nPackSerial;
            
            //数据长度=命令字节+子命令字节+数据包编号2个字节+数据长度
            wifidata[senlength++] = (byte)((nDataLength + nDataPosition + 4) / SSI_MAX_POSCONUT);
            // With the four extra bytes, the field again equals the full frame length: a 100-byte
            // payload encodes 112, that is 0x00 0x70.
            wifidata[senlength++] = (byte)((nDataLength + nDataPosition + 4) % SSI_MAX_POSCONUT);
            wifidata[senlength++] = nMessageFlag;
            wifidata[senlength++] = nSubcommand;
            // The package index is written big-endian, e.g. 300 becomes 0x01 0x2C.
            wifidata[senlength++] = (byte)(nPackageIndex / SSI_MAX_POSCONUT);
            wifidata[senlength++] = (byte)(nPackageIndex % SSI_MAX_POSCONUT);
            for (index = 0; index < nDataLength; ++index)
            {
                wifidata[senlength++] = data[index];
            }
            long sum = 0;
            // The checksum now also covers the command, subcommand and package index bytes.
            for (int i = 2; i < senlength; i++)
            {
                sum += wifidata[i];
            }
            byte data1 = (byte)((sum % (256 * 256)) / 256);
            byte data2 = (byte)((sum % (256 * 256)) % 256);
            wifidata[senlength++] = data1;
            wifidata[senlength++] = data2; //校检和
            if (DBAccess.EAI.ClsGlobal.isDevelop && objWIFIParent != null)
            {
                objWIFIParent.ShowThreadInfo("POSID:" + posid.ToString() + " 检验和：" + sum.ToString());
                objWIFIParent.ShowThreadInfo("POSID:" + posid.ToString() + " 完整发送:" + senlength.ToString() + " 内容:" + ClsBitDataControl.GetAsciiString(wifidata, senlength));
            }
            System.Net.Sockets.SocketAsyncEventArgs e = new System.Net.Sockets.SocketAsyncEventArgs();
            e.SetBuffer(wifidata, 0, senlength);
            s.SendAsync(e);
            pszMessage = wifidata;
            return (byte)SHTP_SUCC;
        }

        /// <summary>
        /// Builds the SHTP_STX frame that WIFICheckGetMessage parses and sends it to the
        /// UdpClient's default remote host, so the client must already be connected.
        /// </summary>
        public static byte WIFIPutMessage2(System.Net.Sockets.UdpClient listener, int posid, byte nMessageFlag, int nPackSerial, byte[] pszMessage, int nDataLength)
        {
            int index;
            // The fixed 1040-byte buffer holds an 8-byte header, the payload and 1 checksum byte,
            // so nDataLength may be at most 1031.
            byte[] data = new byte[SSI_WIFI_UNIT_LENGTH + nDataPosition * 2];
            int senlength = 0;
            data[senlength++] = (byte)SHTP_STX;
            data[senlength++] = nMessageFlag;
            byte checkSum;
            // The XOR checksum is built up as each byte is written, starting from the start byte.
            checkSum = SHTP_STX;
            checkSum ^= nMessageFlag;
            data[senlength++] = (byte)(nDataLength / SSI_MAX_POSCONUT);
            checkSum ^= (byte)(nDataLength / SSI_MAX_POSCONUT);
            data[senlength++] = (byte)(nDataLength % SSI_MAX_POSCONUT);
            checkSum ^= (byte)(nDataLength % SSI_MAX_POSCONUT);
            data[senlength++] = (byte)(nPackSerial / SSI_MAX_POSCONUT);
            checkSum ^= (byte)(nPackSerial / SSI_MAX_POSCONUT);
            data[senlength++] = (byte)(nPackSerial % SSI_MAX_POSCONUT);
            checkSum ^= (byte)(nPackSerial % SSI_MAX_POSCONUT);
            // The device id goes in the slot that WIFICheckGetMessage returns as endPosid.
            data[senlength++] = (byte)(posid / SSI_MAX_POSCONUT);
            checkSum ^= (byte)(posid / SSI_MAX_POSCONUT);
            data[senlength++] = (byte)(posid % SSI_MAX_POSCONUT);
            checkSum ^= (byte)(posid % SSI_MAX_POSCONUT);

            for (index = 0; index < nDataLength; ++index)
            {
                data[senlength++] = pszMessage[index];
                checkSum ^= pszMessage[index];
            }
            // Applies the same 0xb9 substitution that the receiver expects.
            if (SHTP_STX == checkSum)
                checkSum = 0xb9;
            data[senlength++] = checkSum;
            listener.Send(data, senlength);
            return (byte)SHTP_SUCC;
        }
    }
}
