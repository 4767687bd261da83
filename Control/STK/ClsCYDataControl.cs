/*
 * Loads a comma-separated goods list into the Goods table and writes goods details onto scanned
 * rows in ScanInfo. ImportText opens goods.txt in the send directory and reads it line by line. It
 * splits each line on commas and passes the fields to insertGoodsInfo, which builds and runs one
 * INSERT per line through the shared temp data connection. UpdateNullScanInfo works on its own,
 * filling in details for one barcode.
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
	public class ClsCYDataControl:ClsScanDataControl
	{

		/// <summary>
		/// Public static and not readonly, so other code can change the name before ImportText
		/// builds the path.
		/// </summary>
		public static  string FILEGODDS	      = "goods.txt";				  //商品资料
		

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
            // Only rows for this barcode still flagged 'N' are changed, and they become 'Y', so a
            // second call for the same barcode changes nothing. IIf keeps an existing self ID and
            // fills only a null or empty one.
            string sSql = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cgoodsname=" + ClsCommon.GetSqlString(goodsname) + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty) + " where cBarcode= " + ClsCommon.GetSqlString(barcode) + " and bUpdateFlag='N'";

            ClsGlobal.objTempDataConnect.DataExecute(sSql);

            // Returns true whatever DataExecute reports.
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
				double famount ;
				// Too few fields or non-numeric text falls into the catch and becomes 0, so short
				// lines still insert. For example, "A,B,C,12.5,3" stores 12.5 as foutprice_1 and 3
				// as famount.
				try{
					famount = double.Parse( (string) values[4]);   
				}
				catch ( Exception e )
				{
					famount = 0;
				}
				double finprice;
				try{
					finprice =  double.Parse( (string) values[3]);   
				}
				catch ( Exception e )
				{
					finprice = 0;
				}

				// Fields 0 to 2 are read with no guard, so a line with fewer than three fields
				// throws into the outer catch and returns 2.
				sValues =  "Insert into Goods (cgoodsID,cbarcode,cgoodsname,famount,foutprice_1) ";
				sValues = sValues + "values ( " +
					ClsCommon.GetSqlString( (string)values[0]) + "," +
					ClsCommon.GetSqlString( (string)values[1]) + "," +
					ClsCommon.GetSqlString( (string)values[2]) + "," +
					ClsCommon.GetSqlString( famount) + "," +
					ClsCommon.GetSqlString( finprice) +  
					")";
				//执行								
				if (ClsGlobal.objTempDataConnect.DataExecute(sValues) < 0)
				{
					return 2;
				}
			}
			catch ( Exception ex)
			{
				// The SQL text is logged next to the error so the failing line can be found.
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


			string sFile = ClsGlobal.ssFileSendDir + "\\" + ClsCYDataControl.FILEGODDS ;

			StreamReader sr =  null ;
			try
			{
				// Encoding.Default is the system ANSI code page. If the file cannot be opened, the
				// method returns false without logging.
				sr= new System.IO.StreamReader(sFile , encType);
			}
			catch (Exception ex)
			{
				return false;
			}

			#region --------------------导入测试模块日期-------------------------
 
			string sOrg         = string.Empty;
			string[] sValues    = new string[1];
			int fcount =0;
			int scount=0;
			int irow = 0;

			sOrg = sr.ReadLine();

			//允许一定的空格
			int  kongge = 0;

			try
			{				
				while(true)
				{
					// Calling DoEvents every 100 data rows keeps the window responding during a
					// long import.
					if(irow%100==0)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					
					// A null line (end of file) or an empty line adds to kongge. The loop ends
					// after more than 50 in a row, so end of file costs 51 extra ReadLine calls.
					if(sOrg!=null && sOrg.Length>0)
					{
						kongge = 0;
					}
					else
					{
						kongge++;
						if(kongge>50)
						{
							break;
						}

						sOrg = sr.ReadLine();
						continue;
					}                     

					//内容为:
					//ZG131215-0-0-1,A132238,OMEGA 欧米茄紫色皮带 115630L双飞针X7件X3盒,5800,0,,

                    sValues = sOrg.Split(new char[] { ',' });

					if( sValues.Length > 0 )
					{
						if( this.insertGoodsInfo( sValues )> 0 )
						{
							fcount++;
						}
						else
						{
							scount++;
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

			// fcount counts the lines insertGoodsInfo rejected. Any rejection makes the import
			// return false, but rows that did insert stay in Goods.
			if(fcount >0)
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
