/*
 * Exports ScanInfo rows not yet exported to one text file per document type, then marks them as
 * exported. ExportFile first calls deleteQueryData to drop the rows marked by the previous run.
 * For each nOrginType from 0 to 4 it asks GetQueryData for rows still flagged 'N' and writes them
 * with one of three writers, chosen by the two ClsParameterControl flags. It calls UpdateQueryData
 * to flag that type 'Y' only when the write returns true. The three writers differ only in which
 * columns come before the rounded amount.
 */
using System;
using System.Data;
using System.IO;


using Boundary.BRATANIA;
using DBAccess.EAI;


namespace Control.STK
{
	/// <summary>
	/// 长沙 导出模块
	/// </summary>
	public class ClsCYFileOPControl : ClsFileOPControl
	{
		#region 数据导出模块
		/// <summary>
		/// 按照导出类型分类导出
		/// </summary>
		/// <param name="isBill"></param>
		/// <returns></returns>
		public bool ExportFile( bool isBill )
		{	

			//查询 导出数据
            deleteQueryData();  //先删除已导出过的数据
 
			// Branch choice: with neither flag set, ExportText writes self IDs. With only
			// isBarcodenum, ExportText2 writes barcodes. With only isSelfIDBarnum, ExportText3
			// writes bill, self ID and barcode. When both flags are set, no branch runs and
			// nothing is exported, yet true is returned.
			if(!ClsParameterControl.isBarcodenum  && !ClsParameterControl.isSelfIDBarnum  )
			{
				//查询相关的内容
				for(int i=0; i<5 ;i++)
				{
					// If defaultStatisticalType+1 equals 1, the detail query is used; any other
					// value gives one summed row per bill, type and code.
					System.Data.DataTable dt= this.GetQueryData( DBAccess.EAI.ClsGlobal.defaultStatisticalType+1 , i ,"N"); //daochu 基本格式
 

					//添加统计后的数据并清空原数据
					if(dt!=null && dt.Rows.Count!=0)	
					{
          
						bool ok = true;
						// nOrginType 3 has no case, so ok stays true and its 'N' rows are flagged
						// by UpdateQueryData without being written to any file.
						switch(i)
						{
							case  0:
								//入货
								ok = this.ExportText("in.txt",dt,isBill); //进货
								break;
							case 1:
								//出货
								ok = this.ExportText("out.txt",dt,isBill); //出货
								break;
							case 2:
								//盘点
								ok = this.ExportText("check.txt"  ,dt,isBill); //盘点
								break;
							case 4:
								//退库
								ok = this.ExportText("supply.txt"  ,dt,isBill); //退库
								break;
						}
						// A failed write leaves the type at 'N', so the next run picks it up
						// again.
						if(ok)
						{
							this.UpdateQueryData(i);
						}
					}
 				}


 				return true;
			}
			if(ClsParameterControl.isBarcodenum && !ClsParameterControl.isSelfIDBarnum )
			{

				//查询相关的内容
				for(int i=0; i<5 ;i++)
				{
					System.Data.DataTable dt= this.GetQueryData(  DBAccess.EAI.ClsGlobal.defaultStatisticalType+1, i ,"N"); //daochu 基本格式


					//添加统计后的数据并清空原数据
					if(dt!=null && dt.Rows.Count!=0)	
					{
          
						bool ok = true;
						switch(i)
						{
							case  0:
								//入货
								ok = this.ExportText2("in.txt",dt,isBill); //进货
								break;
							case 1:
								//出货
								ok = this.ExportText2("out.txt",dt,isBill); //出货
								break;
							case 2:
								//盘点
								ok = this.ExportText2("check.txt"  ,dt,isBill); //盘点
								break;
							case 4:
								//退库
								ok = this.ExportText2("supply.txt"  ,dt,isBill); //退库
								break;
						} 
						if(ok)
						{
							this.UpdateQueryData(i);
						}
					}
 
				}

				return true;
			}

			if(!ClsParameterControl.isBarcodenum  && ClsParameterControl.isSelfIDBarnum )
			{
				for(int i=0; i<5 ;i++)
				{
					// The statistic type is fixed at 2 here, so this format always uses the
					// grouped query.
					System.Data.DataTable dt= this.GetQueryData(2, i ,"N"); //daochu 基本格式
					//添加统计后的数据并清空原数据
					if(dt!=null && dt.Rows.Count!=0)	
					{
          
						bool ok = true;
						switch(i)
						{
							case  0:
								//入货
								ok = this.ExportText3("in.txt",dt); //进货
								break;
							case 1:
								//出货
								ok = this.ExportText3("out.txt",dt); //出货
								break;
							case 2:
								//盘点
								ok = this.ExportText3("check.txt"  ,dt); //盘点
								break;
							case 4:
								//退库
								ok = this.ExportText3("supply.txt"  ,dt); //退库
								break;
						} 
						if(ok)
						{
							this.UpdateQueryData(i);
						}
					}
 				}


 				return true;
			}
			return true;
		}

		
        /// <summary>
		/// 更新 单据数据
		/// </summary>

		/// <returns></returns>
		public bool UpdateQueryData(int orginType)
		{
			// A negative orginType flags every type at once.
			string strSql =  "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' " ;
			if(orginType >=0)
			{
				strSql = strSql + " and nOrginType = " + ClsCommon.GetSqlString( orginType ) ;
			}
			ClsGlobal.objTempDataConnect.DataExecute(strSql );
			return true;
		}

		/// <summary>
		/// 删除相关条件的数据
		/// </summary>
		/// <returns></returns>
		public bool deleteQueryData()
		{
			// Deletes the rows flagged 'Y' by an earlier UpdateQueryData, so each run starts from
			// unexported rows plus anything left over from failed writes.
			string strSql =  "delete from  ScanInfo where bUseFlag='Y' " ;
			ClsGlobal.objTempDataConnect.DataExecute(strSql );

            //如果cSelfID 字符为空 更改为cBarcode字符
            strSql = "update ScanInfo set cSelfID =cBarcode  where cSelfID='' ";
            // An empty cSelfID is replaced with the barcode so the self-ID formats do not write an
            // empty code. A null cSelfID does not match ='' and stays null.
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
			return true;
		}
		
		
		/// <summary>
		/// 获得分类统计数据 
		/// </summary>
		/// <returns></returns>
		public DataTable GetQueryData( int statisticType , int orginType , string struseflag )
		{
			// "1=1" lets each optional filter be appended with " and ...". An orginType below zero
			// drops the type filter, and a struseflag of "*" drops the flag filter.
			string strSql = "select * from ScanInfo  where 1=1 ";
			string strSql2 ="";
		
			//加入查询条件
			if(orginType>=0)
			{
				strSql = strSql + " and nOrginType = " + ClsCommon.GetSqlString( orginType ) ;
			}

			
			if(!struseflag.Equals("*"))
			{
				strSql = strSql + " and bUseFlag = " + ClsCommon.GetSqlString( struseflag.Trim() ) ;
			}

			//根据不同的条件加入分组条件

			if(statisticType==1)
			{
				strSql2 =" select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + strSql + ") a  ";
                strSql2 = strSql2 + "  order by ID ";
			}
			else
			{
				// The grouped query sums nAmount per bill, type, origin type, self ID and barcode.
				// For example, two scans of one barcode on one bill with amounts 2 and 3 give one
				// row with Amount 5. Ordering by cBill keeps each bill's rows together in the
				// file.
				strSql2 =" select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cSelfID as SelfID,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + strSql + ") a group by nType,nOrginType,cSelfID,cBarcode,cBill ";
				strSql2 = strSql2 + "  order by cBill,nType,nOrginType,cSelfID,cBarcode " ;
			}
 
			return ClsGlobal.objTempDataConnect.DataQuery(strSql2 );
		}

		/// <summary>
		/// 导出数据到按规定格式文件中
		/// </summary>
		/// <returns></returns>
		public bool ExportText( string filename , DataTable dtData , bool isBill )
		{
			// 执行文件写入工作				
			StreamWriter sw = new StreamWriter( ClsGlobal.ssFileSaveDir + "\\" + filename , false ) ;

			// The writer is created before the try, so a bad save directory throws to the caller
			// instead of returning false. Passing false for append overwrites any earlier file.
			try
			{
				string strbuff = string.Empty;

                string sTemp = string.Empty;

                //行内容
                string sGoodFile = string.Empty;
                //文件数量
                double fCount;

				
 
				foreach(DataRow dr in dtData.Rows)
				{
                    sGoodFile = string.Empty;
                    // With isBill the line is "Bill,SelfID,Amount", for example "B01,S9,5";
                    // without it the line is "S9,5".
                    if (isBill)
                    {                    
                        sTemp = dr["Bill"].ToString();
                        sGoodFile = sTemp + ",";
                    }
 
					//自编码
					sTemp = dr["SelfID"].ToString();
					sGoodFile = sGoodFile  +
							sTemp +  "," ;

					//数量
					sTemp =  dr["Amount"].ToString();
					try
					{
                        // An amount that does not parse becomes 0. "f0" rounds to a whole number,
                        // so 3.7 is written as "4".
                        fCount = double.Parse(sTemp);
					}
					catch
					{
                        fCount = 0;
					}                     
					sTemp =fCount.ToString("f0");

							 
					sGoodFile = sGoodFile  + 														
					sTemp ;						

                    strbuff = sGoodFile; 
					sw.WriteLine(strbuff);
				} 
 

			}
			catch( Exception ex)
			{
				ClsFormInfo.LogError( ex );

				// Lines already written stay in the file; finally still flushes and closes it.
				return false;
			}
			finally
			{
				sw.Flush();
				sw.Close();
			}
			return true;
		}

		/// <summary>
		/// 导出数据到按规定格式文件中
		/// </summary>
		/// <returns></returns>
		public bool ExportText2( string filename , DataTable dtData ,bool isBill)
		{ 
			// 执行文件写入工作				
			StreamWriter sw = new StreamWriter( ClsGlobal.ssFileSaveDir + "\\" + filename , false ) ;

			try
			{
				string strbuff = string.Empty;

                string sTemp = string.Empty;
                 

                //行内容
                string sGoodFile = string.Empty;
                //文件数量
                double fCount;

				foreach(DataRow dr in dtData.Rows)
				{
					sGoodFile = string.Empty;
                    if (isBill)
                    {
                        sTemp = dr["Bill"].ToString();
                        sGoodFile = sTemp + ",";
                    }
 
					//条码
					sTemp = dr["Barcode"].ToString();
					// Same layout as ExportText, with the barcode in place of the self ID.
					sGoodFile = sGoodFile  +
						sTemp +  "," ;

					//数量
					sTemp =  dr["Amount"].ToString();
					try
					{
                        fCount = double.Parse(sTemp);
					}
					catch
					{
                        fCount = 0;
					}                     
					sTemp =fCount.ToString("f0");

							 
					sGoodFile = sGoodFile  + 														
						sTemp ;						

                    strbuff = sGoodFile; 
					sw.WriteLine(strbuff);
				} 
 

			}
			catch( Exception ex)
			{
				ClsFormInfo.LogError( ex );

				return false;
			}
			finally
			{
				sw.Flush();
				sw.Close();
			}
			return true;
		}

		/// <summary>
		/// 导出数据到按规定格式文件中
		/// </summary>
		/// <returns></returns>
		public bool ExportText3( string filename , DataTable dtData )
		{
			// 执行文件写入工作				
			StreamWriter sw = new StreamWriter( ClsGlobal.ssFileSaveDir + "\\" + filename , false ) ;

			try
			{
				string strbuff = string.Empty;

                string sTemp = string.Empty;

				foreach(DataRow dr in dtData.Rows)
				{
                    //行内容
                    string sGoodFile = string.Empty;
                    //文件数量
                    double fCount;

                    // The bill is always written here, so each line is
                    // "Bill,SelfID,Barcode,Amount".
                    sTemp = dr["Bill"].ToString();
                    sGoodFile = sTemp + ",";
 
					//自编码
					sTemp = dr["SelfID"].ToString();
					sGoodFile = sGoodFile  +
						sTemp +  "," ;

					//条码
					sTemp = dr["Barcode"].ToString();
					sGoodFile = sGoodFile  +
						sTemp +  "," ;

					//数量
					sTemp =  dr["Amount"].ToString();
					try
					{
                        fCount = double.Parse(sTemp);
					}
					catch
					{
                        fCount = 0;
					}                     
					sTemp =fCount.ToString("f0");

							 
					sGoodFile = sGoodFile  + 														
						sTemp ;						

                    strbuff = sGoodFile; 
					sw.WriteLine(strbuff);
				} 
 

			}
			catch( Exception ex)
			{
				ClsFormInfo.LogError( ex );

				return false;
			}
			finally
			{
				sw.Flush();
				sw.Close();
			}
			return true;
		}

		#endregion
	}
}
