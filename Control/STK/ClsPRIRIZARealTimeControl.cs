/*
 * Answers a terminal's online queries against the software database. AnalyseQueryData unpacks a
 * query frame into the barcode and the numbered text, integer and decimal parameters, and writes
 * the 4-byte answer header. Each business method writes its answer into a buffer from a given
 * start and returns the position after it. Most methods go through CallProcedure, which writes
 * [result][length][text]. The discount and goods lists are instead returned once as a DataTable,
 * and the ...Char methods then write one record at a time as [count][length][fields].
 * get_chkgoodsFile writes every goods record to a file instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Text;
using Boundary.BRATANIA;
using DBAccess.EAI;

namespace Control.STK
{
    /// <summary>
    /// 实时接口（软件数据库版本 HYSOFTDB）：终端在扫描过程中的在线业务（登录、要货申请、按单/无单收货、
    /// 商品和折扣查询、下载品名表）。查询帧由 AnalyseQueryData 解析，各业务由同名的方法回答，
    /// 回答写入调用方给出的缓冲区（调用方再按 52 字节分包发给终端）。
    /// 除品名表（本地 GOODS 表，或按文件格式 GOODSDB 设置读软件数据库）外，各业务都是软件数据库中与方法同名的
    /// 存储过程：参数按方法参数的顺序传入，最后两个是输出参数 @ret（整数，0 表示成功）和 @msg（文本，给终端显示的
    /// 结果）；get_discountnos 是返回结果集的同名存储过程。
    /// </summary>
    public class ClsPRIRIZARealTimeControl : ClsCOMMonitorControl
    {
        /// <summary>
        /// 回答中结果文本的最大字节数。
        /// </summary>
        private const int MAXMESSAGELENGTH = 200;

        /// <summary>
        /// 一条记录的最大字节数：调用方最多分 15 包、每包 52 字节发送。
        /// </summary>
        private const int MAXRECORDLENGTH = 15 * 52 - 4;

        /// <summary>
        /// 结果：成功。
        /// </summary>
        public const int RESULTOK = 0;

        /// <summary>
        /// 结果：数据库调用失败（没有连接或存储过程出错）。
        /// </summary>
        public const int RESULTERROR = 2;

        #region 解析查询帧

        /// <summary>
        /// 解析查询帧（包类型 02），并在 SendData 中填好 4 个字节的回答头（FD FA 终端号 02），返回 4；出错返回 -1。
        /// 帧：[2]终端号 [3]校验和高字节的位置 L [4]02 [5]业务类型 [6]查询流水号 [7]包标识 [8-9]记录号（高字节在前），
        /// 从 [10] 起到 L 之前依次是各参数（后面用不到的可以不发）：条码、cPar1、cPar2、cPar3、nPar1、nPar2、nPar3、
        /// cPar4、dPar1、dPar2、cPar5、nPar4、cPar6、cPar7、cPar8、dPar4、dPar3。
        /// 文本参数为 [长度][UTF-8 字节]；整数参数为 4 字节整数，小数参数为 4 字节整数÷100（高字节在前）。
        /// </summary>
        public static int AnalyseQueryData(byte[] data, int nBytesCount, byte[] SendData,
                    ref string barcode, ref int nType, ref int nDataType, ref int recordno, ref int nChannel, ref uint nSerial,
                    ref string cPar1, ref string cPar2, ref string cPar3, ref int nPar1, ref int nPar2, ref int nPar3,
                    ref string cPar4, ref double dPar1, ref double dPar2, ref string cPar5, ref int nPar4,
                    ref string cPar6, ref string cPar7, ref string cPar8, ref double dPar4, ref double dPar3)
        {
            try
            {
                // All outputs are reset first, so any parameter a short frame leaves out comes
                // back as an empty string or 0.
                barcode = string.Empty;
                cPar1 = cPar2 = cPar3 = cPar4 = cPar5 = cPar6 = cPar7 = cPar8 = string.Empty;
                nPar1 = nPar2 = nPar3 = nPar4 = 0;
                dPar1 = dPar2 = dPar3 = dPar4 = 0;

                // A frame shorter than 10 bytes throws an index error here or below; the error is
                // logged and -1 is returned, and ref values read before the throw keep what was
                // read.
                nChannel = data[2];
                // Copies bytes 0–2 and the packet type in byte 4 into the header, so the answer
                // carries the same terminal number as the query.
                for (int i = 0; i < 3; i++)
                {
                    SendData[i] = data[i];
                }
                SendData[3] = data[4];

                nType = data[5];
                // Only one byte carries the serial, so it ranges from 0 to 255.
                nSerial = data[6];
                nDataType = data[7];
                // For example, bytes 01 2C give record number 300.
                recordno = data[8] * 256 + data[9];

                // The parameters run up to the checksum, whose position the frame gives in byte 3.
                int end = Math.Min((int)data[3], nBytesCount);
                int pos = 10;
                Encoding em = Encoding.UTF8;
                // The order is fixed and each read advances pos, so a parameter can only be left
                // out together with all the parameters after it.
                barcode = ReadText(em, data, ref pos, end);
                cPar1 = ReadText(em, data, ref pos, end);
                cPar2 = ReadText(em, data, ref pos, end);
                cPar3 = ReadText(em, data, ref pos, end);
                nPar1 = ReadInt(data, ref pos, end);
                nPar2 = ReadInt(data, ref pos, end);
                nPar3 = ReadInt(data, ref pos, end);
                cPar4 = ReadText(em, data, ref pos, end);
                // Decimals travel multiplied by 100: 00 00 04 D2 is 1234, which is read as 12.34.
                dPar1 = ReadInt(data, ref pos, end) / 100.0;
                dPar2 = ReadInt(data, ref pos, end) / 100.0;
                cPar5 = ReadText(em, data, ref pos, end);
                nPar4 = ReadInt(data, ref pos, end);
                cPar6 = ReadText(em, data, ref pos, end);
                cPar7 = ReadText(em, data, ref pos, end);
                cPar8 = ReadText(em, data, ref pos, end);
                dPar4 = ReadInt(data, ref pos, end) / 100.0;
                dPar3 = ReadInt(data, ref pos, end) / 100.0;
            }
            catch (Exception err)
            {
                ClsFormInfo.LogError(err);
                return -1;
            }
            return 4;
        }

        private static string ReadText(Encoding em, byte[] data, ref int pos, int end)
        {
            if (pos >= end)
            {
                return string.Empty;
            }
            // The length is a single byte count, so one text holds at most 255 bytes.
            int len = data[pos];
            pos++;
            if (len == 0)
            {
                return string.Empty;
            }
            // A length that runs past the end is cut to the bytes available; for example, length
            // 20 with 8 bytes left reads 8.
            if (pos + len > end)
            {
                len = end - pos;
            }
            // NUL padding is removed and spaces are trimmed, so "AB\0\0" gives "AB".
            string text = em.GetString(data, pos, len).Replace("\0", "").Trim();
            pos += len;
            return text;
        }

        private static int ReadInt(byte[] data, ref int pos, int end)
        {
            // When fewer than 4 bytes remain, pos jumps to end, so every later field reads as
            // empty or 0 instead of taking stray bytes.
            if (pos + 4 > end)
            {
                pos = end;
                return 0;
            }
            // High byte first; a set top bit gives a negative value, so FF FF FF 9C is -100.
            int value = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
            pos += 4;
            return value;
        }

        #endregion

        #region 在线业务（存储过程）

        /// <summary>
        /// 全局参数（类型 9）。
        /// </summary>
        public static int get_global_value(byte[] data, int start)
        {
            // Like every method in this region, this passes its arguments in order as the
            // procedure's inputs and returns the position just after the answer.
            return CallProcedure(data, start, "get_global_value");
        }

        /// <summary>
        /// 取要货申请单号（类型 21）。
        /// </summary>
        public static int get_stockapply_serial_number(byte[] data, int start, string par1, string par2)
        {
            return CallProcedure(data, start, "get_stockapply_serial_number", par1, par2);
        }

        /// <summary>
        /// 取折扣单号（类型 22）。
        /// </summary>
        public static int get_discountno(byte[] data, int start, string par1)
        {
            return CallProcedure(data, start, "get_discountno", par1);
        }

        /// <summary>
        /// 要货申请的商品检查（类型 25）。
        /// </summary>
        public static int stockapply_goods_check(byte[] data, int start, string serialNumber, int no, string barcode, string par4,
            int npar2, int npar3, string par3, string par6, string par7)
        {
            return CallProcedure(data, start, "stockapply_goods_check", serialNumber, no, barcode, par4, npar2, npar3, par3, par6, par7);
        }

        /// <summary>
        /// 修改要货数量（类型 26）。
        /// </summary>
        public static int changed_stockamount(byte[] data, int start, string serialNumber, int no, string barcode, double dpar1, double dpar2)
        {
            return CallProcedure(data, start, "changed_stockamount", serialNumber, no, barcode, dpar1, dpar2);
        }

        /// <summary>
        /// 提交要货申请（类型 27）。
        /// </summary>
        public static int insert_stockapply(byte[] data, int start, string serialNumber, int no, string par4, string par5, int npar3,
            string par3, int npar4)
        {
            return CallProcedure(data, start, "insert_stockapply", serialNumber, no, par4, par5, npar3, par3, npar4);
        }

        /// <summary>
        /// 改订单号（类型 37）。
        /// </summary>
        public static int changed_inorderno(byte[] data, int start, string par1, string orderNo)
        {
            return CallProcedure(data, start, "changed_inorderno", par1, orderNo);
        }

        /// <summary>
        /// 按单收货的商品检查（类型 38）。
        /// </summary>
        public static int inorder_check_goods(byte[] data, int start, string orderNo, string barcode)
        {
            return CallProcedure(data, start, "inorder_check_goods", orderNo, barcode);
        }

        /// <summary>
        /// 修改进价（类型 39）。
        /// </summary>
        public static int changed_inprice(byte[] data, int start, string par8, string barcode, double inprice)
        {
            return CallProcedure(data, start, "changed_inprice", par8, barcode, inprice);
        }

        /// <summary>
        /// 按单收货提交（类型 42）。
        /// </summary>
        public static int insert_inorder(byte[] data, int start, string orderNo, string barcode, int npar4, double qty, double dpar1,
            double price, string par6, string par5)
        {
            return CallProcedure(data, start, "insert_inorder", orderNo, barcode, npar4, qty, dpar1, price, par6, par5);
        }

        /// <summary>
        /// 操作员登录（类型 10）。
        /// </summary>
        public static int login(byte[] data, int start, string par8, string par1)
        {
            return CallProcedure(data, start, "login", par8, par1);
        }

        /// <summary>
        /// 订单号检查（类型 34）。
        /// </summary>
        public static int check_inorderno(byte[] data, int start, string par1, string orderNo)
        {
            return CallProcedure(data, start, "check_inorderno", par1, orderNo);
        }

        /// <summary>
        /// 供应商检查（类型 35）。
        /// </summary>
        public static int check_supplier(byte[] data, int start, string par1, string par2, string par8)
        {
            return CallProcedure(data, start, "check_supplier", par1, par2, par8);
        }

        /// <summary>
        /// 取商品名称（类型 36）。
        /// </summary>
        public static int goods_getgdsname(byte[] data, int start, string barcode)
        {
            return CallProcedure(data, start, "goods_getgdsname", barcode);
        }

        /// <summary>
        /// 商品季节周期检查（类型 40）。
        /// </summary>
        public static int goods_check_seasoncircle(byte[] data, int start, string barcode)
        {
            return CallProcedure(data, start, "goods_check_seasoncircle", barcode);
        }

        /// <summary>
        /// 无单收货的商品检查（类型 41）。
        /// </summary>
        public static int no_inorder_check_goods(byte[] data, int start, string par1, string par2, string par8)
        {
            return CallProcedure(data, start, "no_inorder_check_goods", par1, par2, par8);
        }

        /// <summary>
        /// 金额检查（类型 48）。
        /// </summary>
        public static int amount_check(byte[] data, int start, string par8, double amount)
        {
            return CallProcedure(data, start, "amount_check", par8, amount);
        }

        /// <summary>
        /// 无单收货提交（类型 49）。
        /// </summary>
        public static int insert_no_inorder(byte[] data, int start, string orderNo, string par1, string par8, string par5)
        {
            return CallProcedure(data, start, "insert_no_inorder", orderNo, par1, par8, par5);
        }

        /// <summary>
        /// 收货明细提交（类型 50），最后一个参数是终端的查询流水号。
        /// </summary>
        public static int insert_inorderdtl(byte[] data, int start, string orderNo, string barcode, string par1, string par5, string par8,
            double qty, double dpar1, double price, double dpar3, string par6, string par7, string par2, int npar4, int serial)
        {
            return CallProcedure(data, start, "insert_inorderdtl", orderNo, barcode, par1, par5, par8, qty, dpar1, price, dpar3,
                par6, par7, par2, npar4, serial);
        }

        /// <summary>
        /// 按商品内码查销售（类型 64）。
        /// </summary>
        public static int salequery_bygdsincode(byte[] data, int start, string par1, string par2)
        {
            return CallProcedure(data, start, "salequery_bygdsincode", par1, par2);
        }

        /// <summary>
        /// 调用软件数据库中的存储过程，把结果写成回答：[结果][文本字节数][文本]（文本按系统缺省编码），返回回答之后的位置。
        /// 输入参数按顺序传入，最后是输出参数 @ret、@msg。没有数据库连接或调用出错时结果为 RESULTERROR。
        /// </summary>
        private static int CallProcedure(byte[] data, int start, string name, params object[] values)
        {
            // Starts as RESULTERROR, so the no-connection and failure paths only need to set the
            // message.
            int result = RESULTERROR;
            string message;
            if (ClsGlobal.objDataConnect == null)
            {
                message = "没有连接数据库";
                // An answer is still written, so the terminal gets a result and a message even
                // without a database.
                return WriteResult(data, start, result, message);
            }
            try
            {
                // Two extra slots after the inputs hold @ret and @msg.
                DbParameter[] prms = new DbParameter[values.Length + 2];
                for (int i = 0; i < values.Length; i++)
                {
                    OdbcParameter param = new OdbcParameter();
                    // Inputs are named @p1, @p2 and so on in the order given; in login, for
                    // example, par8 becomes @p1 and par1 becomes @p2.
                    param.ParameterName = "@p" + (i + 1).ToString(CultureInfo.InvariantCulture);
                    param.Direction = ParameterDirection.Input;
                    object value = values[i];
                    // Only int and double keep their type. Anything else, including null, is sent
                    // as a string sized to its character length, with a minimum of 1 so that an
                    // empty string still has a valid size.
                    if (value is int)
                    {
                        param.DbType = DbType.Int32;
                    }
                    else if (value is double)
                    {
                        param.DbType = DbType.Double;
                    }
                    else
                    {
                        string text = value == null ? string.Empty : value.ToString();
                        param.DbType = DbType.String;
                        param.Size = Math.Max(1, text.Length);
                        value = text;
                    }
                    param.Value = value;
                    prms[i] = param;
                }
                OdbcParameter ret = new OdbcParameter();
                ret.ParameterName = "@ret";
                ret.DbType = DbType.Int32;
                ret.Direction = ParameterDirection.Output;
                prms[values.Length] = ret;
                OdbcParameter msg = new OdbcParameter();
                msg.ParameterName = "@msg";
                msg.DbType = DbType.String;
                // @msg holds up to 200 characters, the same limit WriteResult later applies in
                // bytes.
                msg.Size = MAXMESSAGELENGTH;
                msg.Direction = ParameterDirection.Output;
                prms[values.Length + 1] = msg;

                string callResult = ClsGlobal.objDataConnect.CallSQLSP(name, CommandType.StoredProcedure, prms);
                // CallSQLSP reports failure by returning SPERROR; in that case the result stays
                // RESULTERROR.
                if (ClsDataConnect.SPERROR.Equals(callResult))
                {
                    message = "数据库调用失败:" + name;
                }
                else
                {
                    // A procedure that leaves @ret unset counts as success, and an unset @msg
                    // becomes empty text.
                    result = (ret.Value == null || ret.Value is DBNull) ? RESULTOK : Convert.ToInt32(ret.Value, CultureInfo.InvariantCulture);
                    message = (msg.Value == null || msg.Value is DBNull) ? string.Empty : msg.Value.ToString();
                }
            }
            catch (Exception ex)
            {
                // Logs the exception and the procedure name, then answers with the same failure
                // text as an SPERROR return.
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(name);
                result = RESULTERROR;
                message = "数据库调用失败:" + name;
            }
            return WriteResult(data, start, result, message);
        }

        private static int WriteResult(byte[] data, int start, int result, string message)
        {
            // The message is capped at 200 bytes so that its length fits the single length byte.
            byte[] bytes = GetLimitedBytes(message, MAXMESSAGELENGTH);
            // The result is written as one byte, its low 8 bits.
            data[start] = (byte)result;
            data[start + 1] = (byte)bytes.Length;
            Array.Copy(bytes, 0, data, start + 2, bytes.Length);
            // For example, start 4 with the message "OK" (2 bytes) writes bytes 4–7 and returns 8.
            return start + 2 + bytes.Length;
        }

        #endregion

        #region 折扣单列表

        /// <summary>
        /// 折扣单列表（类型 23）：软件数据库存储过程 get_discountnos 的结果集；没有连接或出错时返回 null。
        /// </summary>
        public static DataTable get_discountnos(string par1)
        {
            if (ClsGlobal.objDataConnect == null)
            {
                return null;
            }
            // Uses the ODBC call escape with one positional parameter, bound to par1 trimmed; a
            // null par1 is sent as empty text.
            DataSet ds = ClsGlobal.objDataConnect.DataQuery("{call get_discountnos(?)}", (par1 ?? string.Empty).Trim());
            if (ds == null || ds.Tables.Count == 0)
            {
                return null;
            }
            // Only the first result set is used.
            return ds.Tables[0];
        }

        /// <summary>
        /// 第 recordno 条折扣单（从 0 起）：[总记录数高][低][记录字节数高][低]，然后各列的文本各以 0x00 结尾。返回写完后的位置。
        /// </summary>
        public static int get_discountnoChar(byte[] data, int start, DataTable dtData, int recordno, int recordcount)
        {
            // recordno must be below the table's row count; rows are taken in table order, so
            // record numbers follow the procedure's row order.
            DataRow dr = dtData.Rows[recordno];
            List<string> fields = new List<string>();
            foreach (DataColumn column in dtData.Columns)
            {
                // Every column becomes a field in table column order, so the field layout follows
                // the procedure's result columns.
                fields.Add(FormatValue(dr[column]));
            }
            // The total count and the record length each take two bytes, high byte first.
            return WriteRecord(data, start, recordcount, BuildRecord(fields));
        }

        #endregion

        #region 品名表

        /// <summary>
        /// 本地商品表（品名表）：部门（仓库）为空时取全部商品，否则取该部门和通用（cstock 为 '*'）的商品。
        /// </summary>
        public static DataTable get_goods(string dept)
        {
            // "where 1=1" lets the department filter be appended with "and"; ordering by code and
            // then barcode gives the same record numbers on every request.
            string sql = "select cgoodsID,cbarcode,cgoodsname,cspec,cunits,finprice,foutprice_1,famount,cstock from GOODS where 1=1 ";
            // A department that is only spaces counts as empty, so all goods are returned.
            if (!string.IsNullOrEmpty(dept) && dept.Trim().Length > 0)
            {
                return ClsGlobal.objTempDataConnect.DataQuery(sql + " and (cstock='*' or cstock=?) order by cgoodsID,cbarcode", dept.Trim());
            }
            return ClsGlobal.objTempDataConnect.DataQuery(sql + " order by cgoodsID,cbarcode");
        }

        /// <summary>
        /// 软件数据库中的商品（品名表），表和字段按文件格式 GOODSDB/GOODS 的设置；部门（仓库）不为空时按 cstock 字段筛选。
        /// 没有设置、没有连接或出错时返回 null。
        /// </summary>
        public static DataTable get_chkgoods(string dept)
        {
            if (ClsGlobal.objDataConnect == null)
            {
                return null;
            }
            ClsFileFormatControl fileFormat = new ClsFileFormatControl();
            // The department filter goes on the cstock column, with the trimmed department or
            // empty text when none is given.
            string sql = fileFormat.getDATASSQLCommand(ClsFileFormatControl.FILEGOODS, string.Empty, string.Empty, string.Empty, string.Empty,
                "cstock", (dept ?? string.Empty).Trim(), 1);
            // Empty SQL is logged with an error code, and the caller then gets null, which
            // get_chkgoodsFile reports as -1.
            if (sql.Length == 0)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0005001", "get_chkgoods发生错误", "SQL 为空", ClsGlobal.ConfigTypeName);
                return null;
            }
            DataSet ds = ClsGlobal.objDataConnect.DataQuery(sql);
            if (ds == null || ds.Tables.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// 第 recordno 条商品（从 0 起）：[总记录数高][低][记录字节数高][低]，然后是商品记录（见 BuildGoodsRecord）。返回写完后的位置。
        /// </summary>
        public static int get_chkgoodsChar(byte[] data, int start, DataTable dtData, int recordno, int recordcount)
        {
            return WriteRecord(data, start, recordcount, BuildGoodsRecord(dtData.Rows[recordno]));
        }

        /// <summary>
        /// 生成品名表文件（USB 下载）：isLocal 时取本地商品表，否则取软件数据库；dept 为终端回报的部门。
        /// 文件由各商品记录依次组成，每条为 [记录字节数高][低] + 商品记录（见 BuildGoodsRecord）。
        /// </summary>
        /// <returns>记录数；-1 没有取到数据，-2 写文件出错</returns>
        public static int get_chkgoodsFile(bool isLocal, string filepathname, string dept)
        {
            DataTable dt = isLocal ? get_goods(dept) : get_chkgoods(dept);
            if (dt == null)
            {
                return -1;
            }
            try
            {
                // An existing file is removed first, so the file holds only this run's records.
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
                using (FileStream fs = new FileStream(filepathname, FileMode.Create))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        byte[] record = BuildGoodsRecord(dr);
                        // Each record is preceded by a two-byte length, high byte first; a
                        // 300-byte record gets 01 2C. BuildRecord keeps records to at most 776
                        // bytes, so the length always fits.
                        fs.WriteByte((byte)(record.Length >> 8));
                        fs.WriteByte((byte)record.Length);
                        fs.Write(record, 0, record.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(filepathname);
                return -2;
            }
            // An empty table still returns 0 and leaves an empty file; -1 only means no table at
            // all.
            return dt.Rows.Count;
        }

        /// <summary>
        /// 商品记录：编码、条码、品名（截到 defaultGoodsNameLen 字节，未设置时 36）、规格、单位、售价、进价、库存，
        /// 各为文本并以 0x00 结尾（系统缺省编码）；表中没有的列为空。
        /// </summary>
        private static byte[] BuildGoodsRecord(DataRow dr)
        {
            // The name is cut in bytes and then decoded back. Because GetLimitedBytes cuts on a
            // character boundary, BuildRecord re-encodes it to the same bytes without any half
            // characters.
            int nameLen = ClsGlobal.defaultGoodsNameLen > 0 ? ClsGlobal.defaultGoodsNameLen : 36;
            List<string> fields = new List<string>();
            fields.Add(GetField(dr, "cgoodsID"));
            fields.Add(GetField(dr, "cbarcode"));
            fields.Add(Encoding.Default.GetString(GetLimitedBytes(GetField(dr, "cgoodsname"), nameLen)));
            fields.Add(GetField(dr, "cspec"));
            fields.Add(GetField(dr, "cunits"));
            // The sale price comes before the purchase price, the reverse of the order in
            // get_goods' select list.
            fields.Add(GetField(dr, "foutprice_1"));
            fields.Add(GetField(dr, "finprice"));
            fields.Add(GetField(dr, "famount"));
            return BuildRecord(fields);
        }

        #endregion

        #region 记录

        private static string GetField(DataRow dr, string column)
        {
            // A missing column gives an empty field, so the positions of later fields do not
            // shift.
            if (!dr.Table.Columns.Contains(column))
            {
                return string.Empty;
            }
            return FormatValue(dr[column]);
        }

        /// <summary>
        /// 值的文本：数字按固定区域格式（小数点为 "."，去掉多余的 0），日期为 yyyy-MM-dd HH:mm:ss，其余去掉首尾空格。
        /// </summary>
        private static string FormatValue(object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            if (value is double || value is float || value is decimal)
            {
                // With "0.####", 12.50 gives "12.5", 3.00 gives "3" and 1.23456 gives "1.2346";
                // decimal and float values are converted through double first.
                return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("0.####", CultureInfo.InvariantCulture);
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString(ClsCommon.SQLDATETIMEFORMAT, CultureInfo.InvariantCulture);
            }
            IFormattable formattable = value as IFormattable;
            // Other formattable values, such as int or long, use invariant culture, so the text
            // does not depend on the machine locale.
            string text = formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
            return text.Trim();
        }

        /// <summary>
        /// 各字段文本按系统缺省编码、各以 0x00 结尾连起来，总长不超过 MAXRECORDLENGTH（超出的字段不再写入）。
        /// </summary>
        private static byte[] BuildRecord(List<string> fields)
        {
            List<byte> record = new List<byte>();
            foreach (string field in fields)
            {
                // NUL is removed because it ends each field; an embedded NUL would split one field
                // into two.
                byte[] bytes = Encoding.Default.GetBytes(field.Replace("\0", ""));
                // The limit is 15 packets × 52 bytes = 780, less the 4 header bytes, so 776; the
                // +1 counts the terminator. The first field that does not fit ends the record, and
                // later fields are dropped even if they are shorter. For example, fields "A" and
                // "BC" give 41 00 42 43 00.
                if (record.Count + bytes.Length + 1 > MAXRECORDLENGTH)
                {
                    break;
                }
                record.AddRange(bytes);
                record.Add(0);
            }
            return record.ToArray();
        }

        private static int WriteRecord(byte[] data, int start, int recordcount, byte[] record)
        {
            data[start] = (byte)(recordcount >> 8);
            data[start + 1] = (byte)recordcount;
            data[start + 2] = (byte)(record.Length >> 8);
            data[start + 3] = (byte)record.Length;
            // The record starts at start + 4, right after the two two-byte header values.
            Array.Copy(record, 0, data, start + 4, record.Length);
            return start + 4 + record.Length;
        }

        /// <summary>
        /// 文本按系统缺省编码的字节，超过 maxBytes 时在字符边界上截短。
        /// </summary>
        private static byte[] GetLimitedBytes(string text, int maxBytes)
        {
            text = text ?? string.Empty;
            byte[] bytes = Encoding.Default.GetBytes(text);
            int length = text.Length;
            // Drops one character at a time and re-encodes, so the cut never splits a multi-byte
            // character. For example, with a code page using two bytes per Chinese character, 101
            // such characters (202 bytes) lose one to reach 200 bytes.
            while (bytes.Length > maxBytes && length > 0)
            {
                length--;
                bytes = Encoding.Default.GetBytes(text.Substring(0, length));
            }
            return bytes;
        }

        #endregion
    }
}
