/*
 * Exports pending scan records from the ScanInfo table to per-bill text files and tracks export
 * state in the bUseFlag column. ExportFile first deletes rows already flagged 'Y'. Then, for each
 * origin type, it reads the 'N' rows grouped by bill, type and barcode, has ExportTextEX write
 * them, and flags them 'Y' through UpdateQueryData when writing did not fail. GetQueryData wraps a
 * filtered inner select in either a detailed or a grouped query.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using DBAccess.EAI;
using Boundary.BRATANIA;
using Entity.STK;

namespace Control.STK
{
	public class ClsS7433FileOPControl : ClsFileOPControl
	{
		/// <summary>
		/// 对文件输出
		/// </summary>
		public bool ExportFile()
		{
			// Rows exported on an earlier run are removed before anything new is read, so exported
			// rows stay in the table until the next export.
			deleteQueryData();
			// Origin types 0 to 2 are handled, and only 1 and 2 are written. UpdateQueryData runs for
			// any type with rows whose file did not fail, so type 0 rows are flagged and removed on
			// the next run.
			for (int i = 0; i <= 2; i++)
			{
				string filename = string.Empty;
				// statisticType 2 selects the grouped query; GetQueryData does not use the empty
				// filename.
				DataTable _OutData = GetQueryData(2, i, "N", filename);
				if (_OutData != null && _OutData.Rows.Count != 0)
				{
					switch (i)
					{
						case 1:
							if (!ExportTextEX(i, _OutData))
							{
								// A failed write skips UpdateQueryData, so that type's rows stay
								// at 'N' and are exported again next time.
								continue;
							}

							break;
						case 2:
							if (!ExportTextEX(i, _OutData))
							{
								continue;
							}
							break;
						default:
							break;
					}
					UpdateQueryData(i);
				}
			}

			// Returns true even when some types failed to export.
			return true;
		}
		/// <summary>
		/// 更新通道文件输出时被输出的数据为已经输出状态
		/// </summary>
		/// <returns>通道 bool 值</returns>
		public bool UpdateQueryData(int orginType)
		{
			string sqlstr = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
			// A negative orginType marks every pending row whatever its type.
			if (orginType >= 0)
			{
				sqlstr = sqlstr + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
			}
			ClsGlobal.objTempDataConnect.DataExecute(sqlstr);
			return true;

		}
		/// <summary>
		/// 删除曾经导入过的物料数据
		/// </summary>
		public bool deleteQueryData()
		{
			string sqlstr = "delete from  ScanInfo where bUseFlag='Y' ";
			ClsGlobal.objTempDataConnect.DataExecute(sqlstr);
			return true;

		}
		/// <summary>
		/// 获取通道文件输出时需要输出的数据
		/// </summary>
		public DataTable GetQueryData(int statisticType,int orginType, string struseflag,string filename)
		{
			// The select starts with 1=1 so each optional filter can be appended with "and". An
			// orginType below 0 drops the type filter, and "*" drops the flag filter.
			string sqlstr = "select * from ScanInfo  where 1=1 ";
			if (orginType >= 0)
			{
				sqlstr = sqlstr + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
			}
			if (!struseflag.Equals("*"))
			{
				sqlstr = sqlstr + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
			}
			if (statisticType == 1)
			{
				// statisticType 1 returns every matching row, with renamed columns, in ID order.
				sqlstr = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + sqlstr + ") a  ";
				sqlstr = sqlstr + "  order by ID ";
			}
			else
			{
				// Any other statisticType sums nAmount per bill, type, origin type and barcode,
				// keeping the highest ID and nSubType. Ordering by cBill first keeps each bill's
				// rows together, which ExportTextEX needs, because returning to an earlier bill
				// would recreate and overwrite its file.
				sqlstr = " select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + sqlstr + ") a group by nType,nOrginType,cBarcode,cBill ";
				sqlstr = sqlstr + "  order by cBill,nType,nOrginType,cBarcode ";

			}
			return ClsGlobal.objTempDataConnect.DataQuery(sqlstr);
		}
		public bool ExportTextEX(int i, DataTable dtData)
		{
			string filename = string.Empty;
			string cBill = string.Empty;
			// The first row's bill names the first file. An empty table leaves cBill empty, and an
			// empty file ending in "-.txt" is created.
			foreach (DataRow vRow in dtData.Rows)
			{
				cBill = vRow["Bill"].ToString();
				break;
			}
			// Files are named "<yyyyMMdd>-<origin type>-<bill>.txt" in ssFileSaveDir; for example,
			// bill "B7" of type 2 becomes "<yyyyMMdd>-2-B7.txt".
			filename = DateTime.Now.ToString("yyyyMMdd-") + i + "-";

			// This call sits outside the try, so an ArgumentException for an invalid bill reaches
			// the caller instead of returning false.
			string strpathfile = GetBillFilePath(filename, cBill);
			if (File.Exists(strpathfile))
			{
				File.Delete(strpathfile);
			}
			StreamWriter vFWriter = new StreamWriter(strpathfile, false);
			try
			{
				string Barcode = string.Empty;
				string strLine="";
				int num = 0;
				foreach (DataRow vRow in dtData.Rows)
				{
					strLine = string.Empty;
					num = 0;
					// On a change of bill, the current file is closed and a new file is started
					// for that bill, replacing any file of the same name.
					if (cBill != vRow["Bill"].ToString())
					{
						vFWriter.Flush();
						vFWriter.Close();
						cBill = vRow["Bill"].ToString();
						strpathfile = GetBillFilePath(filename, cBill);
						if (File.Exists(strpathfile))
						{
							File.Delete(strpathfile);
						}
						vFWriter = new StreamWriter(strpathfile, false);
					}
					cBill = vRow["Bill"].ToString();
					num++;

					Barcode = vRow["Barcode"].ToString();
					strLine = strLine+ Barcode;
					num++;

					// Each line holds only the barcode of one grouped row; the summed amount is
					// not written.
					vFWriter.WriteLine(strLine);
				}
			}
			catch (Exception Ex)
			{
				ClsFormInfo.LogError(Ex);
				return false;
			}
			finally
			{
				vFWriter.Flush();
				vFWriter.Close();
			}

			return true;
		}
		private static string GetBillFilePath(string filename, string cBill)
		{
			// A bill containing characters not allowed in file names, such as \ or /, throws
			// ArgumentException rather than producing a path.
			if (cBill.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				throw new ArgumentException("Invalid bill number for file name: " + cBill, "cBill");
			}
			return ClsGlobal.ssFileSaveDir + "\\" + filename + cBill + ".txt";
		}
	}
}
