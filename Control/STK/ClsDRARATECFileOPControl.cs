/*
 * Exports unexported ScanInfo rows as one text file per bill and marks them as exported.
 * ExportFile deletes the rows flagged by the previous run. For each nOrginType from 0 to 4 it gets
 * the rows still 'N', grouped by bill, type and barcode, and hands them to ExportTextEX. It flags
 * the type only when that write succeeds. ExportTextEX relies on GetQueryData ordering rows by
 * bill so each bill's rows arrive together.
 */
using System;
using System.Data;
using System.IO;


using Boundary.BRATANIA;
using DBAccess.EAI;


namespace Control.STK
{
	/// <summary>
	/// 导出模块
	/// </summary>
	public class ClsDRARATECFileOPControl : ClsFileOPControl
	{
		#region 数据导出模块
		/// <summary>
		/// 按照导出类型分类导出
		/// </summary>
		/// <returns></returns>
		public bool ExportFile()
		{	

			//查询 导出数据
            deleteQueryData();  //先删除已导出过的数据

			// Rows flagged 'Y' by the previous run were deleted just above. Each type is flagged
			// right after its file is written, only when ExportTextEX succeeds, and stays in
			// ScanInfo until the next run.
			for(int i=0; i<5 ;i++)
			{
				// Statistic type 2 selects the grouped query.
				string filename =string.Empty;

				//查询相关的内容
				System.Data.DataTable dt= this.GetQueryData(2,i,"N",filename); //daochu 基本格式

				//添加统计后的数据并清空原数据
				if(dt!=null && dt.Rows.Count!=0)	
				{
          
					bool bExported = false;
					switch(i)
					{
						case  0:
							//入货
							bExported = this.ExportTextEX(i,dt); //进货
							break;
						case 1:
							//出货
							bExported = this.ExportTextEX(i,dt); //出货
							break;
						case 2:
							//盘点
							bExported = this.ExportTextEX(i,dt); //盘点
							break;
						case 3:
							//调拨
							bExported = this.ExportTextEX(i,dt); //调拨
							break;
						case 4:
							//退库
							bExported = this.ExportTextEX(i,dt); //退库
							break;
					}
	                //最后更新相关的内容
					if(bExported)
						this.UpdateQueryData(i);
				}
 
			}
			return true;
		}

		
         /// <summary>
		/// 更新 单据数据
		/// </summary>

		/// <returns></returns>
		public bool UpdateQueryData(int orginType)
		{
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
			// Only deletes; empty self IDs are not filled here, and this export writes barcodes
			// rather than self IDs.
			string strSql =  "delete from  ScanInfo where bUseFlag='Y' " ;
			ClsGlobal.objTempDataConnect.DataExecute(strSql );
			return true;
		}
		
		
		/// <summary>
		/// 获得分类统计数据 
		/// </summary>
		/// <returns></returns>
		public DataTable GetQueryData( int statisticType , int orginType , string struseflag , string filename)
		{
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
				strSql2 = strSql2 + "  order by ID " ;
			}
			else
			{
				// Rows are summed per bill, type, origin type and barcode, so amounts 2 and 3 for
				// one barcode on one bill give 5. Ordering by cBill first keeps each bill
				// contiguous, which ExportTextEX needs to write one file per bill.
				strSql2 =" select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + strSql + ") a group by nType,nOrginType,cBarcode,cBill ";
				strSql2 = strSql2 + "  order by cBill,nType,nOrginType,cBarcode " ;
			}
 
			return ClsGlobal.objTempDataConnect.DataQuery(strSql2 );
		}

		/// <summary>
		/// 导出数据到按单据号命名的文件中
		/// </summary>
		/// <returns></returns>
		public bool ExportTextEX(int i,DataTable dtData )
		{
			string sfilename = string.Empty;			
			// Types 0 to 2 get the prefixes SH, FH and PD. Types 3 and 4 keep an empty prefix, so
			// their files are named by the bill number alone.
			string sPrefix = "             ";
			switch(i)
			{ 
				case  0:
					//入货
					sfilename = "SH" ;
					break;
				case 1:
					//出货
					sfilename = "FH" ;
					break;
				case 2:
					//盘点
					sfilename = "PD" ;
					break;
			}

            //所有单据均以单据号作为文件名依据
			string strTemp = string.Empty;
            // The first row's bill names the first file; for example, type 0 with bill 1001 gives
            // SH1001.txt in the save directory.
            foreach (DataRow dr in dtData.Rows)
            {
                //取得单据号
                strTemp = dr["Bill"].ToString();
 
                break;
            } 

			// 执行文件写入工作				
			StreamWriter sw = new StreamWriter( ClsGlobal.ssFileSaveDir + "\\" + sfilename + strTemp + ".txt" , false ) ;

			try
			{
                string strbuff = string.Empty;

				string zGoodFile = string.Empty;
				double famount;

				foreach(DataRow dr in dtData.Rows)
				{
					// When a row's bill differs from the open file's bill, that file is closed and
					// a new one is opened, overwriting any file of that name. A bill that
					// reappeared after another bill would overwrite its own earlier file, so the
					// cBill ordering matters.
					zGoodFile = string.Empty;

					//检测单据号
					if(strTemp!=dr["Bill"].ToString())
					{
						//写资料
						sw.Flush();
						sw.Close();
						//产生一个新文件
						strTemp = dr["Bill"].ToString();

						sw = new StreamWriter( ClsGlobal.ssFileSaveDir + "\\" + sfilename + strTemp + ".txt" , false ) ;
					}

					//条码
					strbuff = dr["Barcode"].ToString();
					// Each line is the barcode, the spaces of sPrefix, a comma and the amount
					// rounded to a whole number. Amounts that do not parse are written as 0.
					zGoodFile = zGoodFile + strbuff + sPrefix + ",";

					//数量
					strbuff = dr["Amount"].ToString();
					try
					{
						famount = double.Parse(strbuff);
					}
					catch
					{
						famount = 0;
					}
					strbuff = famount.ToString("f0");
					zGoodFile = zGoodFile + strbuff;

					sw.WriteLine(zGoodFile);
				} 
 

			}
			catch( Exception ex)
			{
				ClsFormInfo.LogError( ex );

				// Files finished before the error stay on disk and the type is not flagged, so the
				// next run writes them again.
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
