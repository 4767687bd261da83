/*
 * Connects managed code to a native device library through P/Invoke declarations for connection
 * codes, packet checks, packet decoding, reply packing and text import, plus managed wrappers.
 * Each decoding wrapper lets the native call fill SendData and a 256-byte output buffer. It then
 * walks that buffer, splitting fields on byte 1 until it reaches byte 0, decoding each field as
 * UTF-8, trimming it and assigning it by position to ref parameters or to a ClsScanInfo. Numeric
 * fields fall back to 0 when parsing fails. The packing wrappers turn numbers into strings before
 * calling native code.
 */
using System;
using System.Runtime.InteropServices;
using Entity.STK;
using System.Windows.Forms;
using System.Data;
using Control.STK;
namespace Control.STK
{
	/// <summary>
	/// Holds only static members: native declarations and the wrappers that call them.
	/// </summary>
	public class clsRealTimeIntf
	{
		
		#region import dll
		/// <summary>
		/// 获取上机连接码
		/// </summary>
		/// <param name="data">对加密机加密之后的数据</param>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "GetOpenCode")]
		public static extern void GetOpenCode(byte[] data);
		/// <summary>
		/// 获取下机的断开码
		/// </summary>
		/// <param name="data">对加密机加密之后的数据</param>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "GetCloseCode")]
		public static extern void GetCloseCode(byte[] data);

		/// <summary>
		/// 对某个字符数组是否是盘点器发过来的数据做检测
		/// </summary>
		/// <param name="data">字符数组</param>
		/// <param name="nBytesCount">该字符数组纯有效数据的长度，也就是可以截取前多少字符做检测，可以不用传入整个字符数组的长度</param>
		/// <returns>1：number, 			2：number</returns>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "CheckData")]
		public static extern int CheckData(byte[] data, int nBytesCount);
		/// <summary>
		///对输入的字符数组进行解密
		/// </summary>
		/// <param name="data">需要解密的数据</param>
		/// <param name="nBytesCount">该字符数组纯有效数据的长度，也就是可以截取前多少字符做检测，可以不用传入整个字符数组的长度</param>
		/// <param name="isUSBUPLoad">是否是用万能上传器传送过来的数据</param>
		/// <param name="sendData">返回的本次通讯的加密后通讯数据，需要考虑字节对齐，一般从当前包的最后一个字符开始截取即可</param>
		/// <param name="outData">解密后的盘点数据</param>
		/// <returns>返回本次解密后通讯的条码数</returns>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "AnalyseData")]
		public static extern int AnalyseData_1(byte[] data, int nBytesCount, int isUSBUPLoad, byte[] sendData, byte[] outData);

		/// <summary>
		///对输入的字符数组进行解密
		/// </summary>
		/// <param name="data">需要解密的数据</param>
		/// <param name="nBytesCount">该字符数组纯有效数据的长度，也就是可以截取前多少字符做检测，可以不用传入整个字符数组的长度</param>
		/// <param name="isUSBUPLoad">是否是用万能上传器传送过来的数据</param>
		/// <param name="sendData">返回的本次通讯的加密后通讯数据，需要考虑字节对齐，一般从当前包的最后一个字符开始截取即可</param>
		/// <param name="outData">解密后的盘点数据</param>
		/// <returns>返回本次解密后通讯的条码数</returns>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "AnalyseData2")]
		public static extern int AnalyseData_2(byte[] data, int nBytesCount, int isUSBUPLoad, byte[] sendData, byte[] outData);
		/// <summary>
		///对输入的字符数组进行解密
		/// </summary>
		/// <param name="data">需要解密的数据</param>
		/// <param name="nBytesCount">该字符数组纯有效数据的长度，也就是可以截取前多少字符做检测，可以不用传入整个字符数组的长度</param>
		/// <param name="sendData">返回的本次通讯的加密后通讯数据，需要考虑字节对齐，一般从当前包的最后一个字符开始截取即可</param>
		/// <param name="outData">解密后的盘点数据</param>
		/// <returns>返回本次解密后通讯的条码数</returns>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "AnalyseQueryData")]
		public static extern int AnalyseQueryData_2(byte[] data, int nBytesCount, byte[] sendData, byte[] outData);
		/// <summary>
		/// 对输入的字符数组进行解密
		/// </summary>
		/// <param name="data">需要封装的数据</param>
		/// <param name="start">需要封装的数据</param>
		/// <param name="strgoodname">需要封装的数据</param>
		/// <param name="strspec">需要封装的数据</param>
		/// <param name="strunit">需要封装的数据</param>
		/// <param name="strstockqty">需要封装的数据</param>
		/// <param name="strinprice">需要封装的数据</param>
		/// <param name="stroutprice">需要封装的数据</param>
		/// <returns>返回本次封装的数据长度</returns>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ReturnGoodsInfo")]
		public static extern int ReturnGoodsInfo_2(byte[] data, int start, string strGoodname, string strSpec, string strUnit, string strStockQty, string strInPrice, string strOutPrice);
		/// <summary>
		/// Native ReturnGoodsInfo3 packs the fields of ReturnGoodsInfo_2 plus a code, a barcode, a
		/// second out price and a lot count. Numbers arrive as strings, prepared by
		/// ReturnGoodsInfo3 below.
		/// </summary>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ReturnGoodsInfo3")]
		public static extern int ReturnGoodsInfo_3(byte[] data, int start, string strbm, string strBarcode, string strGoodname, string strSpec, string strUnit, string strStockQty, string strInPrice, string strOutPrice, string strOutPrice2, int lotcount);
		/// <summary>
		/// 对输入的字符数组进行解密
		/// </summary>
		/// <param name="data">需要封装的数据</param>
		/// <param name="start">需要封装的数据</param>
		/// <param name="strLot">需要封装的数据</param>
		/// <param name="strProductDate">需要封装的数据</param>
		/// <param name="strExpireDate">需要封装的数据</param>
		/// <param name="strStockQty">需要封装的数据</param>
		/// <returns>返回本次封装的数据长度</returns>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ReturnLotInfo2")]
		public static extern int ReturnLotInfo_2(byte[] data, int start, string strLot, string strProductDate, string strExpireDate, string strStockQty);
		/// <summary>
		/// 将文本文件里面的数据导入到BarcodeData全局内存对象里面
		/// </summary>
		/// <param name="filename">文本完整路径</param>
		/// <param name="hastitle">是否带表头，1：带表头  0：不带表头</param>
		/// <param name="strSeparator">分隔符号</param>
		/// <returns>成功导入的条数</returns>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ImportText")]
		public static extern int ImportText(string filename, int hastitle, string strSeparator);
		/// <summary>
		/// Takes the same parameters as ImportText but uses a separate entry point, with strings
		/// marshalled as ANSI.
		/// </summary>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ImportText2", CharSet = CharSet.Ansi)]
		public static extern int ImportText2(string filename, int hastitle, string strSeparator);
		/// <summary>
		/// Import variant that also passes three command bytes to the native routine.
		/// </summary>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ImportTextCMD", CharSet = CharSet.Ansi)]
		public static extern int ImportTextCMD(string filename, int hastitle, string strSeparator, byte CMD_ITEM, byte CMD_INDX, byte CMD_LOT);
		/// <summary>
		/// Import variant that passes one type byte.
		/// </summary>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ImportTextBase", CharSet = CharSet.Ansi)]
		public static extern int ImportTextBase(string filename, int hastitle, string strSeparator, byte CMD_TYPE);
		/// <summary>
		/// Native decoder whose output AnalyseDataX7 parses into a ClsScanInfo; it has the same
		/// parameters as AnalyseData_1.
		/// </summary>
		[DllImport("OBMSLABHIDDevice.dll", EntryPoint = "AnalyseDataX7", CharSet = CharSet.Ansi)]
		public static extern int AnalyseData_X7(byte[] data, int nBytesCount, int isUSBUPLoad, byte[] sendData, byte[] outData);
		//主要添加加密后的包和解密后的数据返回客户端使用
		public static bool AnalyseDataX7(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData, ClsScanInfo Aobj)
		{

			// The native call writes decoded fields into output, which is 256 bytes here. hu
			// collects one field at a time and holds at most 128 bytes, so a longer field throws
			// IndexOutOfRangeException, which is not caught in this method.
			byte[] output = new byte[256];
			byte[] hu = new byte[128];
			// The native side takes the upload flag as an int: 1 for true, 0 for false.
			int Is_usb = 0;
			if (isUSBUPLoad)
			{
				Is_usb = 1;
			}
			// A negative native result returns false before Aobj is touched. SendData goes to the
			// native call unchanged, and whatever it writes there is left for the caller.
			if (AnalyseData_X7(data, nBytesCount, Is_usb, SendData, output) < 0)
			{
				return false;
			}
			// IdInd counts the separators seen so far and selects the target member; ivalue is the
			// length of the field being collected.
			int IdInd = 0;
			int ivalue = 0;
			System.Text.Encoding vE = System.Text.Encoding.UTF8;

			// Fields are separated by byte 1 and the list ends at byte 0. For bytes
			// 'A','B',1,'X',1,0, cBarcode becomes "AB", cSelfID becomes "X", and the loop stops.
			// Bytes after the last separator are discarded, and a buffer with no 0 byte is scanned
			// to its end.
			for (int i = 0; i < output.Length; i++)
			{
				if (output[i] == 0) break;
				if (output[i] == 1)
				{
					// Position picks the member: 0 to 9 are text from barcode to operator, 10 and
					// 11 are amount and price, 12 origin type, 13 channel, 14 serial, 15 operation
					// time, and 16 the third remark. Later positions are ignored, and members with
					// no field keep their earlier values.
					switch (IdInd)
					{
						case 0:
							Aobj.cBarcode = vE.GetString(hu, 0, ivalue);
							Aobj.cBarcode = Aobj.cBarcode.Trim();
							break;
						case 1:
							Aobj.cSelfID = vE.GetString(hu, 0, ivalue);
							Aobj.cSelfID = Aobj.cSelfID.Trim();
							break;
						case 2:
							Aobj.cBatch = vE.GetString(hu, 0, ivalue);
							Aobj.cBatch = Aobj.cBatch.Trim();
							break;
						case 3:
							Aobj.cProductDate = vE.GetString(hu, 0, ivalue);
							Aobj.cProductDate = Aobj.cProductDate.Trim();
							break;
						case 4:
							Aobj.cExpireDate = vE.GetString(hu, 0, ivalue);
							Aobj.cExpireDate = Aobj.cExpireDate.Trim();
							break;
						case 5:
							Aobj.cBill = vE.GetString(hu, 0, ivalue);
							Aobj.cBill = Aobj.cBill.Trim();
							break;
						case 6:
							Aobj.cStock = vE.GetString(hu, 0, ivalue);
							Aobj.cStock = Aobj.cStock.Trim();
							break;
						case 7:
							Aobj.cComrade = vE.GetString(hu, 0, ivalue);
							Aobj.cComrade = Aobj.cComrade.Trim();
							break;
						case 8:
							Aobj.cMachineNo = vE.GetString(hu, 0, ivalue);
							Aobj.cMachineNo = Aobj.cMachineNo.Trim();
							break;
						case 9:
							Aobj.cOperator = vE.GetString(hu, 0, ivalue);
							Aobj.cOperator = Aobj.cOperator.Trim();
							break;
						case 10:
							// An unparsable number, including an empty field, becomes 0 instead of
							// failing the packet; double.Parse follows the current culture.
							try
							{ Aobj.nAmount = double.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ Aobj.nAmount = 0.0; }
							break;
						case 11:
							try
							{ Aobj.nPrice = double.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ Aobj.nPrice = 0.0; }
							break;
						case 12:
							try
							{ Aobj.nOrginType = Int32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ Aobj.nOrginType = 0; }
							break;
						case 13:
							try
							{ Aobj.nChannel = Int32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ Aobj.nChannel = 0; }
							break;
						case 14:
							try
							{ Aobj.nSerial = UInt32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ Aobj.nSerial = 0; }
							break;
						case 15:
							Aobj.cOPTime = vE.GetString(hu, 0, ivalue);
							Aobj.cOPTime = Aobj.cOPTime.Trim();
							break;
						case 16:
							Aobj.cRemark3 = vE.GetString(hu, 0, ivalue);
							Aobj.cRemark3 = Aobj.cRemark3.Trim();
							break;
						default:
							break;
					}
					// Resetting the length starts the next field at the front of hu; bytes left
					// from a longer earlier field lie beyond that length and are never read.
					ivalue = 0;
					IdInd++;
					
				}
				else
				{
					hu[ivalue] = output[i];
					ivalue++;
				}
			}
			return true;
		
		
		}
		/// <summary>
		/// Runs the same decoding loop as AnalyseDataX7 but writes into ref parameters. Field order
		/// is barcode, self ID, lot, quantity, price, type, channel, serial and operation time,
		/// which differs from the parameter order. Ref values with no matching field keep what the
		/// caller passed.
		/// </summary>
		public static bool AnalyseData(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref double qty, ref double price, ref int nType, ref int nChannel, ref uint nSerial, ref string cOPTime)
		{

			byte[] output = new byte[256];
			byte[] hu = new byte[128];
			int Is_usb = 0;
			if (isUSBUPLoad)
			{
				Is_usb = 1;
			}
			// Returns false on a negative native result, before any ref parameter is assigned.
			if (AnalyseData_1(data, nBytesCount, Is_usb, SendData, output) < 0)
			{
				return false;
			}
			int IdInd = 0;
			int ivalue = 0;
			System.Text.Encoding vE = System.Text.Encoding.UTF8;

			for (int i = 0; i < output.Length; i++)
			{
				if (output[i] == 0) break;
				if (output[i] == 1)
				{
					switch (IdInd)
					{
						case 0:
							barcode = vE.GetString(hu, 0, ivalue);
							barcode = barcode.Trim();
							break;
						case 1:
							selfID = vE.GetString(hu, 0, ivalue);
							selfID = selfID.Trim();
							break;
						case 2:
							lotno = vE.GetString(hu, 0, ivalue);
							lotno = lotno.Trim();
							break;
						case 3:
							try
							{ qty = double.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ qty = 0.0; }
							break;
						case 4:
							try
							{ price = double.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ price = 0.0; }
							break;
						case 5:
							try
							{ nType = Int32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nType = 0; }
							break;
						case 6:
							try
							{ nChannel = Int32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nChannel = 0; }
							break;
						case 7:
							try
							{ nSerial = UInt32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nSerial = 0; }
							break;
						case 8:
							cOPTime = vE.GetString(hu, 0, ivalue);
							cOPTime = cOPTime.Trim();
							break;

						default:
							break;
					}
					ivalue = 0;
					IdInd++;
				}
				else
				{
					// A field longer than 128 bytes overflows hu here and throws.
					hu[ivalue] = output[i];

					ivalue++;
				}
			}
			return true;
		}
		/// <summary>
		/// 根据外部通讯加密后的数据包，进行包解密，并返回解密后的数据包和解密后的盘点数据
		/// </summary>
		/// <param name="data">需要解密的数据包</param>
		/// <param name="nBytesCount">需要解密的数据包长度</param>
		/// <param name="isUSBUPLoad">是否万能上传器</param>
		/// <param name="SendData">解密后的数据包</param>
		/// <param name="barcode">解密后的条码</param>
		/// <param name="lotno">解密后的批次</param>
		/// <param name="selfID">解密后的自编号</param>
		/// <param name="qty">解密后的数量</param>
		/// <param name="price">解密后的单价</param>
		/// <param name="nType">解密后的数据类型</param>
		/// <param name="nChannel">解密后的通道</param>
		/// <param name="nSerial">解密后的序号</param>
		/// <param name="cOPTime">解密后的时间</param>
		/// <returns>true：examnine ok     false:examnine failue</returns>
		public static bool AnalyseData2(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData, ref string barcode, ref string lotno, ref string productDate, ref string expireDate, ref string selfID, ref string cBill, ref double qty, ref double price, ref int nType, ref int nChannel, ref uint nSerial, ref string cOPTime, ref string cmachine)
		{

			// Decodes through AnalyseData_2 with the same separators and the same 128-byte field
			// limit.
			byte[] output = new byte[256];
			byte[] hu = new byte[128];
			int Is_usb = 0;
			if (isUSBUPLoad)
			{
				Is_usb = 1;
			}
			if (AnalyseData_2(data, nBytesCount, Is_usb, SendData, output) < 0)
			{
				return false;
			}
			// Thirteen positions map in order to barcode, self ID, lot, production date, expiry
			// date, bill, machine, quantity, price, type, channel, serial and time.
			int IdInd = 0;
			int ivalue = 0;

			System.Text.Encoding vE = System.Text.Encoding.UTF8;
			for (int i = 0; i < output.Length; i++)
			{
				if (output[i] == 0) break;
				if (output[i] == 1)
				{
					switch (IdInd)
					{
						case 0:
							barcode = vE.GetString(hu, 0, ivalue);
							barcode = barcode.Trim();
							break;
						case 1:
							selfID = vE.GetString(hu, 0, ivalue);
							selfID = selfID.Trim();
							break;
						case 2:
							lotno = vE.GetString(hu, 0, ivalue);
							lotno = lotno.Trim();
							break;
						case 3:
							productDate = vE.GetString(hu, 0, ivalue);
							productDate = productDate.Trim();
							break;
						case 4:
							expireDate = vE.GetString(hu, 0, ivalue);
							expireDate = expireDate.Trim();
							break;
						case 5:
							cBill = vE.GetString(hu, 0, ivalue);
							cBill = cBill.Trim();
							break;
						case 6:
							cmachine = vE.GetString(hu, 0, ivalue);
							cmachine = cmachine.Trim();
							break;
						case 7:
							// A non-numeric quantity, price, type, channel or serial becomes 0
							// rather than rejecting the packet.
							try
							{ qty = double.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ qty = 0.0; }
							break;
						case 8:
							try
							{ price = double.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ price = 0.0; }
							break;
						case 9:
							try
							{ nType = Int32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nType = 0; }
							break;
						case 10:
							try
							{ nChannel = Int32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nChannel = 0; }
							break;
						case 11:
							try
							{ nSerial = UInt32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nSerial = 0; }
							break;
						case 12:
							cOPTime = vE.GetString(hu, 0, ivalue);
							cOPTime = cOPTime.Trim();
							break;

						default:
							break;
					}
					ivalue = 0;
					IdInd++;
				}
				else
				{
					hu[ivalue] = output[i];

					ivalue++;
				}
			}
			return true;
		}
		/// <summary>
		/// Returns the native result rather than a bool. A negative value comes back unchanged with
		/// every ref parameter untouched; otherwise the same non-negative value is returned after
		/// parsing.
		/// </summary>
		public static int AnalyseQueryData3(byte[] data, int nBytesCount, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref int nType, ref int nDataType, ref int nChannel, ref uint nSerial, ref string starttime, ref string endtime, ref string cBill)
		{
			int retv = 0;
			byte[] output2 = new byte[256];
			byte[] hu = new byte[128];
			// The query decoder takes no upload flag, only the packet, its length, the reply
			// buffer and output2.
			retv = AnalyseQueryData_2(data, nBytesCount, SendData, output2);
			if (retv < 0)
			{
				return retv;
			}
			int IdInd = 0;
			int ivalue = 0;
			System.Text.Encoding vE = System.Text.Encoding.UTF8;

			for (int i = 0; i < output2.Length; i++)
			{
				if (output2[i] == 0) break;
				if (output2[i] == 1)
				{
					// Positions 0 to 9 are barcode, self ID, lot, type, data type, channel,
					// serial, start time, end time and bill; later fields are ignored.
					switch (IdInd)
					{
						case 0:
							barcode = vE.GetString(hu, 0, ivalue);
							barcode = barcode.Trim();
							break;
						case 1:
							selfID = vE.GetString(hu, 0, ivalue);
							selfID = selfID.Trim();
							break;
						case 2:
							lotno = vE.GetString(hu, 0, ivalue);
							lotno = lotno.Trim();
							break;
						case 3:
							try
							{ nType = Int32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nType = 0; }
							break;
						case 4:
							try
							{ nDataType = Int32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nDataType = 0; }
							break;
						case 5:
							try
							{ nChannel = Int32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nChannel = 0; }
							break;
						case 6:
							try
							{ nSerial = UInt32.Parse(vE.GetString(hu, 0, ivalue)); }
							catch
							{ nSerial = 0; }
							break;
						case 7:
							starttime = vE.GetString(hu, 0, ivalue);
							starttime = starttime.Trim();
							break;
						case 8:
							endtime = vE.GetString(hu, 0, ivalue);
							endtime = endtime.Trim();
							break;
						case 9:
							cBill = vE.GetString(hu, 0, ivalue);
							cBill = cBill.Trim();
							break;
						default:
							break;
					}
					ivalue = 0;
					IdInd++;

				}
				else
				{
					hu[ivalue] = output2[i];

					ivalue++;
				}
			}
			return retv;
		}

		#endregion
		/// <summary>
		/// Numbers are turned into text with ToString in the current culture, so a stock of 12.5
		/// reaches the native routine as "12.5" under a culture with a dot separator and as "12,5"
		/// under one with a comma. The native return value is passed through.
		/// </summary>
		public static int ReturnGoodsInfo(byte[] data,int start,string strgoodname,string strspec,string strunit,double stockqty,double inprice,double outprice)
		{
			return ReturnGoodsInfo_2(data,start, strgoodname, strspec, strunit, stockqty.ToString(), inprice.ToString(), outprice.ToString());
		}
		/// <summary>
		/// The native return value is passed through; lotcount goes as an int while the four
		/// numbers become strings.
		/// </summary>
		public static int ReturnGoodsInfo3(byte[] data, int start, string strbm, string strbarcode,string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice,double outprice2,int lotcount)
		{
			return ReturnGoodsInfo_3(data, start,strbm, strbarcode,strgoodname, strspec, strunit, stockqty.ToString(), inprice.ToString(), outprice.ToString(), outprice2.ToString(), lotcount);
		}
		/// <summary>
		/// Lot variant: only the stock quantity needs converting to text.
		/// </summary>
		public static int ReturnLotInfo2(byte[] data, int start, string strLot, string strProductDate, string strExpireDate,double stockqty)
		{
			return ReturnLotInfo_2(data,start,strLot,strProductDate,strExpireDate,stockqty.ToString());
		}
	}
}
