/*
 * Loads goods master data from fixed-width text files into the Goods table and updates pending
 * scan records, all through the shared temporary connection in ClsGlobal. ImportTextpdstyle sends
 * each parsed line to insertGoodsInfo, which adds a new goods row. ImportTextpdupc sends each line
 * to updateGoodsInfo, which copies name, stock and price from the row found for the line's
 * material number into a new row keyed by that number and the line's barcode. Every SQL statement
 * is built by concatenation, with each value passed through ClsCommon.GetSqlString.
 */
using System;
using DBAccess.EAI;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Boundary.BRATANIA;
using Control.STK;
using System.IO;
using System.Text;

namespace Control.STK
{
	public class ClsHYDataControl : ClsScanDataControl
	{
		/// <summary>
		/// File names for the imports; FILEDATA holds the same name as FILEPDSTYLE. They are public
		/// and static, so a change by any caller applies everywhere.
		/// </summary>
		public static string FILEPDSTYLE = "pdstyle.txt";
		public static string FILEPDUPC = "pdupc.txt";
		public static string FILEPDPOSIN = "pdposin.txt";
		public static string FILEDATA = "pdstyle.txt";
		/// <summary>
		/// UpdateNullScanInfo 更新未定义类型的扫描信息
		/// </summary>
		/// <param name="barcode">条码</param>
		/// <param name="sefid">自编码</param>
		/// <param name="goodsname">商品名称</param>
		/// <param name="stockqty">库存数量</param>
		public bool UpdateNullScanInfo(String barcode,string sefid,string goodsname,double stockqty) 
		{
			// Touches only rows for this barcode still flagged 'N' and sets them to 'Y', so a
			// repeated call for the same barcode changes nothing. IIf keeps an existing cSelfID
			// and fills it from sefid only when null or empty, while the name and nSumAmount are
			// always overwritten.
			string sqlstr = " update  ScanInfo set bUpdateFlag='Y', " +
				   "cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) ," +
				   "cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty)+
				   " where cBarcode= " + ClsCommon.GetSqlString(barcode) + " and bUpdateFlag='N'";
			ClsGlobal.objTempDataConnect.DataExecute(sqlstr);
			// The result is true whatever DataExecute reports.
			return true;
		}
		//添加商品信息
		public int insertGoodsInfo(string[] values)
		{

			// Return codes are 1 for an empty array, 2 when the insert reports a negative result
			// or throws, and 0 on success. Entries are read as goods ID, barcode, name, stock
			// quantity and out price.
			if (values.Length == 0)
				return 1;
			string sqlstr = string.Empty;
			try
			{
				double stockqty;
				// The inner catch also absorbs an index past the end of the array, so a
				// three-entry array inserts with famount and foutprice_2 both 0. A one-entry array
				// fails at values[1] and returns 2.
				try { stockqty = double.Parse(values[3]); }
				catch { stockqty = 0.0; }
				double outprice;
				try { outprice = double.Parse(values[4]); }
				catch { outprice = 0; }
				sqlstr = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,famount,foutprice_2) ";
				sqlstr = sqlstr + "values ( " + ClsCommon.GetSqlString(values[0])
								+ "," + ClsCommon.GetSqlString(values[1])
								+ "," + ClsCommon.GetSqlString(values[2])
								+ "," + ClsCommon.GetSqlString(stockqty)
								+ "," + ClsCommon.GetSqlString(outprice) + ")";
				if (ClsGlobal.objTempDataConnect.DataExecute(sqlstr) < 0)
				{
					return 2;
				}
			}
			catch (Exception e)
			{
				// Logs the exception and then the SQL text built so far, which may be empty or
				// only partly assembled.
				ClsFormInfo.LogError(e);
				ClsFormInfo.LogInfo(sqlstr);
				return 2;
			}
			return 0;
		}
		//更新商品信息
		public int updateGoodsInfo(string[] values)
		{

			if (values.Length == 0)
				return 1;
			string sqlstr = string.Empty;

			// These reads sit outside the try, so a one-entry array throws
			// IndexOutOfRangeException to the caller instead of returning 2.
			string barcode = values[0];
			string matnr = values[1];
			try
			{
				//先查表中是否已存在该条数据

				double stockqty;
				double outprice;
				// getGoodsinfoData comes from the base class; only the first returned row is read.
				DataTable dtTemp = getGoodsinfoData(matnr);
				string z;
				if (dtTemp.Rows.Count > 0)
				{
					// When the material number already equals the barcode, nothing is inserted and
					// 0 is returned.
					if (matnr.Equals(barcode))
					{
						//相等就是一样的值，不需要理会了
						return 0;
					}
					//不相等就是，说明从svr端要更新的物料号并不是 条码对应的物料号，
					//就要保留 库存和out1的值，去更新条码之间得记录
					z = dtTemp.Rows[0]["cgoodsname"].ToString();
					string v = dtTemp.Rows[0]["famount"].ToString();
					try { stockqty = double.Parse(v); }
					catch { stockqty = 0.0; }
					v = dtTemp.Rows[0]["foutprice_2"].ToString();
					try { outprice = double.Parse(v); }
					catch { outprice = 0; }
					// An empty material number falls back to the barcode; for barcode "123" and an
					// empty matnr, the new row gets cgoodsID "123".
					if (matnr.Length == 0)
						matnr = barcode;
				}
				else
				{
					//如果表中查不到指定的 物料信息就更新成条码，同时放入到条码信息
					if (matnr.Length == 0)
						matnr = barcode;
					z = string.Empty;
					stockqty = 0;
					outprice = 0;
				}

				// A new row is always inserted rather than an existing one updated; with barcode
				// "B1" and material "M1" found with famount 5, the row (M1, B1, name, 5, price) is
				// added. The DataExecute result is ignored, so only an exception yields 2.
				sqlstr = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,famount,foutprice_2) ";
				sqlstr = sqlstr + "values ( " + ClsCommon.GetSqlString(matnr)
								+ "," + ClsCommon.GetSqlString(barcode)
								+ "," + ClsCommon.GetSqlString(z)
								+ "," + ClsCommon.GetSqlString(stockqty)
								+ "," + ClsCommon.GetSqlString(outprice) + ")";
				ClsGlobal.objTempDataConnect.DataExecute(sqlstr);
			}
			catch (Exception e)
			{
				ClsFormInfo.LogError(e);
				ClsFormInfo.LogInfo(sqlstr);
				return 2;
			}
			return 0;
		}
		/// <summary>
		/// ImportTextpdstyle
		/// </summary>
		public bool ImportTextpdstyle(string filename)
		{
			Encoding vEncoding = Encoding.Default;
			System.IO.StreamReader strread = null;
			try
			{

				// Reads with the system default code page; a file that cannot be opened returns
				// false without logging.
				strread = new System.IO.StreamReader(filename, vEncoding);

			}
			catch (Exception)
			{
				return false;
			}
			// Column widths that GetDataFormatDatas uses to split each fixed-width line into five
			// values, in the order insertGoodsInfo reads them.
			int[] icol = new int[5] { 13, 32, 14, 8, 1 };
			string strline = string.Empty;
			string[] retdata=new string[1];
			int recfail = 0;
			int recok = 0;
			int icount = 0;
			strline = strread.ReadLine();
			try
			{
				// Reading stops at end of file or at the first empty line, so lines after a blank
				// one are never imported.
				while (strline != null && strline.Length > 0)
				{
					if (icount % 100 == 0)
					{
						// Every 100 lines the Windows message queue is pumped, so the UI keeps
						// responding during a long import.
						Application.DoEvents();
					}
					if (GetDataFormatDatas(icol, strline, ref retdata) > 0)
					{

						// recok counts lines whose insert returned a nonzero code (1 or 2), and
						// recfail counts those that returned 0.
						if (insertGoodsInfo(retdata) > 0)
							++recok;
						else
							recfail++;

					}
					icount++;
					strline = strread.ReadLine();
				}
			}
			catch (Exception e)
			{
				ClsFormInfo.LogError(e);
				return false;
			}
			finally
			{
				strread.Close();
			}
			// Returns true only when no line produced a nonzero code, which includes a file where
			// nothing was imported.
			if (recok > 0)
				return false;
			else
				return true;
		}
		/// <summary>
		/// ImportTextpdupc
		/// </summary>
		public bool ImportTextpdupc(string filename)
		{
			Encoding vEncoding = Encoding.Default;
			System.IO.StreamReader strread = null;
			try
			{

				strread = new System.IO.StreamReader(filename, vEncoding);

			}
			catch (Exception)
			{
				return false;
			}
			// Two 13-character fields, barcode then material number, plus one 1-character field,
			// matching what updateGoodsInfo reads.
			int[] icol = new int[3] { 13, 13, 1 };
			string strline = string.Empty;
			string[] retdata=new string[1];
			int recfail = 0;
			int recok = 0;
			int icount = 0;
			strline = strread.ReadLine();
			try
			{
				while (strline != null && strline.Length > 0)
				{
					if (icount % 100 == 0)
					{
						Application.DoEvents();
					}
					if (GetDataFormatDatas(icol, strline, ref retdata) > 0)
					{

						// The counting matches ImportTextpdstyle. An exception thrown out of
						// updateGoodsInfo is caught below and makes the method return false.
						if (updateGoodsInfo(retdata) > 0)
							++recok;
						else
							recfail++;

					}
					icount++;
					strline = strread.ReadLine();
				}
			}
			catch (Exception e)
			{
				ClsFormInfo.LogError(e);
				return false;
			}
			finally
			{
				strread.Close();
			}
			if (recok > 0)
				return false;
			else
				return true;
		}
	}

}
