/*
 * Loads a fixed-width goods file into the Goods table and writes goods details onto scanned rows
 * in ScanInfo. ImportText reads goods.txt from the send directory. For each line,
 * GetDataFormatDatas fills an array by ref using the widths in datalength. That array goes to
 * insertGoodsInfo, which runs one INSERT per line through the shared temp data connection.
 */
using System;
using System.IO;
using System.Text;

using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
	/// <summary>
	/// 长沙盘点数据模块控制类
	/// </summary>
	public class ClsDRARATECDataControl : ClsScanDataControl
	{

		/// <summary>
		/// Public static and not readonly, so its value can be changed before ImportText builds the
		/// path.
		/// </summary>
		public static string FILEGODDS	      = "goods.txt";				  //商品资料


		#region 导入模块

        /// <summary>
        /// 更新无单据盘点数据
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="sefid"></param>
        /// <param name="goodsname"></param>
        /// <param name="stockqty"></param>
        /// <returns></returns>
        public bool UpdateNullScanInfo(string barcode, string sefid,string goodsname,double stockqty)
        {
            // Only 'N' rows for the barcode change, an existing self ID is kept, and the rows
            // become 'Y' so they are not updated twice.
            string sSql = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + " where cBarcode= " + ClsCommon.GetSqlString(barcode) + " and bUpdateFlag='N'";

            ClsGlobal.objTempDataConnect.DataExecute(sSql);

            return true;
        }

		/// <summary>
		/// 导入出错商品信息 处理
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public int insertGoodsInfo( string[] values )
		{
			// 0 导入成功 >0 为错误商品信息
			if ( values.Length == 0)
			{
				// Return codes: 0 means inserted, 1 means an empty array, and 2 means the insert
				// returned below zero or threw.
				return 1;
			}
			string sValues = "" ;
			try
			{
				//解析数据
				double finprice ;
				try{
					// Indexes 3, 4 and 6 feed the three numeric columns, and missing or
					// non-numeric values become 0. Indexes 0, 1, 2 and 5 go in as text; if one is
					// missing, the error lands in the outer catch and the method returns 2.
					finprice = double.Parse( (string) values[3]);   
				}
				catch ( Exception e )
				{
					finprice = 0;
				}
				double foutprice_1;
				try{
					foutprice_1 = double.Parse( (string) values[4]);   
				}
				catch ( Exception e )
				{
					foutprice_1 = 0;
				}
				double famount;
				try{
					famount =  double.Parse( (string) values[6]);   
				}
				catch ( Exception e )
				{
					famount = 0;
				}

				sValues =  "Insert into Goods (cbarcode,cgoodsname,cspec,finprice,foutprice_1,cunits,famount) ";
				sValues = sValues + "values ( " +
					ClsCommon.GetSqlString( (string)values[0]) + "," +
					ClsCommon.GetSqlString( (string)values[1]) + "," +
					ClsCommon.GetSqlString( (string)values[2]) + "," +
					ClsCommon.GetSqlString( finprice) + "," +
					ClsCommon.GetSqlString( foutprice_1) + "," +
					ClsCommon.GetSqlString( (string)values[5]) + "," +
					ClsCommon.GetSqlString( famount) +
					")";
				//执行								
				if (ClsGlobal.objTempDataConnect.DataExecute(sValues) < 0)
				{
					return 2;
				}
			}
			catch ( Exception ex)
			{
				ClsFormInfo.LogError( ex );
				ClsFormInfo.LogInfo( sValues );

				return 2;
			}
			return 0;
		}

		/// <summary>
		/// 导入商品资料文件
		/// </summary>
		/// <returns></returns>
		public bool ImportText()
		{
			//编码
			Encoding encType = System.Text.Encoding.Default; 

			string sFile = ClsGlobal.ssFileSendDir + "\\" + ClsDRARATECDataControl.FILEGODDS ;

			StreamReader sr =  null ;
			try
			{
				sr= new System.IO.StreamReader(sFile , encType);
			}
			catch (Exception ex)
			{
				return false;
			}

			#region --------------------导入测试模块日期-------------------------

			// Seven widths, one for each of indexes 0 to 6 that insertGoodsInfo reads.
			int[] datalength	= {20,20,20,9,9,8,9};			//固定长度
			string sOrg         = string.Empty;
			string[] sValues    = new string[1];
			int fcount =0;
			int scount=0;
			int irow = 0;

			// 进入数据解析的过程
			sOrg = sr.ReadLine();

			try
			{				
				// The loop stops at the first empty line as well as at end of file, so rows after
				// a blank line are not imported.
				while(sOrg!=null && sOrg.Length>0)
				{						
					if(irow%100==0)
					{
						 System.Windows.Forms.Application.DoEvents();
					}

					// A line is inserted only when GetDataFormatDatas returns more than zero.
					// Other lines are skipped and counted in neither counter.
					if( this.GetDataFormatDatas( datalength , sOrg , ref sValues )> 0 )
					{
						if( this.insertGoodsInfo( sValues )> 0 )
						{
							scount++;
						}
						else
						{
							fcount++;
						}
					}
			 	
					irow++;
			 
					sOrg = sr.ReadLine();
				}
 
			}
			catch( Exception ex)
			{
				ClsFormInfo.LogError( ex );
				return false;
			}
			finally
			{
				sr.Close();
			}
			
			#endregion

			// Here scount counts rejected lines and fcount counts inserted ones. Any rejection
			// makes the import return false, while rows already inserted stay.
			if(scount >0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		#endregion
	}
}
