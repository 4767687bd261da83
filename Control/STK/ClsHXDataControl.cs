using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;

namespace Control.STK
{
    /// <summary>
    /// HX 后台资料交换
    /// The HX back office exchanges dBase files in ssFileSendDir (the folder the terminal files
    /// are built in). Imported, each into its local table (emptied first):
    ///   goods.DBF    → GOODS:    PluCode, BarCode, PluName, Spec, Unit, JPrice, SPrice, PfPrice, Counts
    ///   Vendor.dbf   → VENDOR:   VCode, VName
    ///   PfCustom.dbf → CUSTOMER: CCode, CName
    ///   SubShop.DBF  → STOCK:    OrgCode, OrgName (OrgType: kind of organisation, a number)
    ///   pddata.dbf   → BILLS:    PdNo, OrgCode, PluCode, BarCode, Counts          (count sheets)
    ///   orderf.DBF   → BILLS:    OrderNo, OrgCode, VCode, PluCode, BarCode, Counts, JPrice (orders)
    ///   PfCuInfo.dbf → BILLS:    CCode, PluCode, BarCode, PfPrice                 (wholesale prices)
    /// The count-sheet and order layouts are the ones ClsHXFileOPControl writes back (pddata.dbf,
    /// acceptf.DBF). Field names are matched without regard to case; a missing field reads empty.
    /// Scan types (the exports of ClsHXFileOPControl): 1 distribution to a shop (zpf), 2 stock
    /// count (pddata; without a sheet number: pandian), 3 wholesale (pfsalef), 4 wholesale return
    /// (pfreturn), 5 shop request (askf), 6 receiving against an order (acceptf), 7 return to the
    /// vendor (returnf). The terminal sends the partner (shop, customer or vendor) in cBatch and
    /// its organisation as the machine number.
    /// </summary>
    public class ClsHXDataControl : ClsDataQueryControl
    {
        /// <summary>
        /// 当前组织号文件（在 ssFileSendDir 中）
        /// </summary>
        public static string FILEORG = "ORG.TXT";

        #region 扫描数据

        /// <summary>
        /// 类型名称
        /// Codes outside 1 to 7 give an empty string.
        /// </summary>
        public static string getHXTypeName(int nOrginType)
        {
            string strName = string.Empty;
            switch (nOrginType)
            {
                case 1:
                    strName = "配送";
                    break;
                case 2:
                    strName = "盘点";
                    break;
                case 3:
                    strName = "批发销售";
                    break;
                case 4:
                    strName = "批发退货";
                    break;
                case 5:
                    strName = "要货";
                    break;
                case 6:
                    strName = "验收";
                    break;
                case 7:
                    strName = "退货";
                    break;
            }
            return strName;
        }

        /// <summary>
        /// 单据类型：类型对应的后台文件名
        /// </summary>
        public static string getHXBillName(int nOrginType)
        {
            string strName = string.Empty;
            switch (nOrginType)
            {
                case 1:
                    strName = "zpf";
                    break;
                case 2:
                    strName = "pddata";
                    break;
                case 3:
                    strName = "pfsalef";
                    break;
                case 4:
                    strName = "pfreturn";
                    break;
                case 5:
                    strName = "askf";
                    break;
                case 6:
                    strName = "acceptf";
                    break;
                case 7:
                    strName = "returnf";
                    break;
            }
            return strName;
        }

        /// <summary>
        /// 修改类型名称
        /// nType gets the HX name, nSubType the back-office file; the partner code the terminal
        /// sent in cBatch also becomes cComrade (types with a partner: 1, 3, 4, 6, 7). A stock
        /// count without a sheet number gets a bill of one blank, which the export writes to
        /// pandian.txt instead of pddata.
        /// </summary>
        public static void update(ClsScanInfo Aobj)
        {
            Aobj.nType = getHXTypeName(Aobj.nOrginType);
            Aobj.nSubType = getHXBillName(Aobj.nOrginType);
            switch (Aobj.nOrginType)
            {
                case 1:
                case 3:
                case 4:
                case 6:
                case 7:
                    if (Aobj.cBatch != null && Aobj.cBatch.Trim().Length > 0)
                    {
                        Aobj.cComrade = Aobj.cBatch.Trim();
                    }
                    break;
                case 2:
                    if (Aobj.cBill == null || Aobj.cBill.Trim().Length == 0)
                    {
                        Aobj.cBill = " ";
                    }
                    break;
            }
        }

        #endregion

        #region 商品文件

        /// <summary>
        /// 生成商品文件、索引文件和批次文件
        /// The goods come from goods.DBF (ImportDBFGOODS) and are written in the terminal's goods
        /// layout (ClsDataQueryControl.getGoodsFileIndex): barcode, PluCode, name, spec and unit,
        /// cost price, sale price and stock. Returns the number of goods rows, -1 when there is no
        /// table and -2 on a write error.
        /// </summary>
        public int getGoodsFileIndexHX(bool isLocal, string filepathname, string filePathNameIndex, string filepathnameLot)
        {
            return getGoodsFileIndex(isLocal, filepathname, filePathNameIndex, filepathnameLot);
        }

        #endregion

        #region DBF 导入

        /// <summary>
        /// 导入商品资料 goods.DBF
        /// </summary>
        public void ImportDBFGOODS(string filetype, string filename)
        {
            DataTable dt = readDBF(filename);
            if (dt == null)
            {
                return;
            }
            DeleteData(filetype);
            string strSql = string.Empty;
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    DataRow dr = dt.Rows[i];
                    string strCode = getField(dr, "PluCode");
                    string strBarcode = getField(dr, "BarCode");
                    if (strCode.Length == 0 && strBarcode.Length == 0)
                    {
                        continue;
                    }
                    strSql = "Insert into " + filetype + " (cID,cgoodsID,cbarcode,cgoodsname,cspec,cunits,finprice,foutprice_1,foutprice_2,famount,cremark) values ('',?,?,?,?,?,?,?,?,?,'')";
                    ClsGlobal.objTempDataConnect.DataExecute(strSql, strCode, strBarcode, getField(dr, "PluName"), getField(dr, "Spec"), getField(dr, "Unit"),
                        getNumber(dr, "JPrice"), getNumber(dr, "SPrice"), getNumber(dr, "PfPrice"), getNumber(dr, "Counts"));
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
            }
        }

        /// <summary>
        /// 导入供应商 Vendor.dbf
        /// </summary>
        public void ImportDBFVender(string filetype, string filename)
        {
            importBase(filetype, filename, "VCode", "VName");
        }

        /// <summary>
        /// 导入批发客户 PfCustom.dbf
        /// </summary>
        public void ImportDBFCustomer(string filetype, string filename)
        {
            importBase(filetype, filename, "CCode", "CName");
        }

        /// <summary>
        /// 导入组织（门店） SubShop.DBF
        /// </summary>
        public void ImportDBFOrg(string filetype, string filename)
        {
            importBase(filetype, filename, "OrgCode", "OrgName");
        }

        /// <summary>
        /// 导入盘点单 pddata.dbf
        /// </summary>
        public void ImportDBFCount(string filetype, string filename)
        {
            importBills(filetype, filename, "PdNo", "OrgCode", string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// 导入采购订单 orderf.DBF（供应商记在备注中）
        /// </summary>
        public void ImportDBFOrder(string filetype, string filename)
        {
            importBills(filetype, filename, "OrderNo", "OrgCode", "VCode", "JPrice", "finprice");
        }

        /// <summary>
        /// 导入批发价格表 PfCuInfo.dbf：单号为客户编码
        /// </summary>
        public void ImportPFPrices(string filetype, string filename)
        {
            importBills(filetype, filename, "CCode", string.Empty, string.Empty, "PfPrice", "foutprice_1");
        }

        /// <summary>
        /// 导入编码、名称两列的基础资料（表的前三列：编码、名称、助记码）
        /// </summary>
        private void importBase(string filetype, string filename, string codeField, string nameField)
        {
            DataTable dt = readDBF(filename);
            if (dt == null)
            {
                return;
            }
            string[] columns = getTableColumns(filetype, 3);
            if (columns == null)
            {
                return;
            }
            DeleteData(filetype);
            string strSql = string.Empty;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string strCode = getField(dr, codeField);
                    if (strCode.Length == 0)
                    {
                        continue;
                    }
                    string strName = getField(dr, nameField);
                    strSql = "Insert into " + filetype + " (" + columns[0] + "," + columns[1] + "," + columns[2] + ") values (?,?,?)";
                    ClsGlobal.objTempDataConnect.DataExecute(strSql, strCode, strName, ClsChSFirstControl.GetChineseSpell(strName));
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
            }
        }

        /// <summary>
        /// 导入单据明细到 BILLS：单号、组织（cstock）、往来单位（cremark）、商品、数量和价格
        /// Goods name, spec and unit are taken from GOODS afterwards.
        /// </summary>
        private void importBills(string filetype, string filename, string billField, string orgField, string partnerField, string priceField, string priceColumn)
        {
            DataTable dt = readDBF(filename);
            if (dt == null)
            {
                return;
            }
            DeleteData(filetype);
            string strSql = string.Empty;
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    DataRow dr = dt.Rows[i];
                    string strBill = getField(dr, billField);
                    if (strBill.Length == 0)
                    {
                        continue;
                    }
                    List<object> values = new List<object> { strBill, orgField.Length > 0 ? getField(dr, orgField) : string.Empty,
                        partnerField.Length > 0 ? getField(dr, partnerField) : string.Empty, getField(dr, "PluCode"), getField(dr, "BarCode"), getNumber(dr, "Counts") };
                    if (priceColumn.Length > 0)
                    {
                        values.Add(getNumber(dr, priceField));
                    }
                    strSql = "Insert into " + filetype + " (cBillNo,cstock,cremark,cgoodsID,cbarcode,famount"
                        + (priceColumn.Length > 0 ? "," + priceColumn + ") values (?,?,?,?,?,?,?)" : ") values (?,?,?,?,?,?)");
                    ClsGlobal.objTempDataConnect.DataExecute(strSql, values.ToArray());
                }

                strSql = "update " + filetype + " set "
                    + "cgoodsname=(select max(g.cgoodsname) from GOODS g where g.cgoodsID=" + filetype + ".cgoodsID), "
                    + "cspec=(select max(g.cspec) from GOODS g where g.cgoodsID=" + filetype + ".cgoodsID), "
                    + "cunits=(select max(g.cunits) from GOODS g where g.cgoodsID=" + filetype + ".cgoodsID) "
                    + "where cgoodsname is null or cgoodsname=''";
                ClsGlobal.objTempDataConnect.DataExecute(strSql);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
            }
        }

        /// <summary>
        /// 读出 ssFileSendDir 中的 DBF 文件；列名为字段名
        /// Returns null (logged) when the file is missing or cannot be read.
        /// </summary>
        protected DataTable readDBF(string filename)
        {
            string strFile = ClsGlobal.ssFileSendDir + "\\" + filename;
            clsDBFParser objDBFParser = new clsDBFParser();
            try
            {
                if (!File.Exists(strFile))
                {
                    ClsFormInfo.LogInfo("文件不存在!" + strFile);
                    return null;
                }
                objDBFParser.opendbf(strFile);
                DataTable dt = new DataTable(Path.GetFileNameWithoutExtension(filename));
                int nFields = objDBFParser.dbstr.fieldCount;
                for (int k = 0; k < nFields; k++)
                {
                    string strName = objDBFParser.dbf[k].name;
                    if (strName == null || strName.Length == 0 || dt.Columns.Contains(strName))
                    {
                        strName = "F" + (k + 1).ToString();
                    }
                    dt.Columns.Add(strName, typeof(string));
                }
                for (int i = 0; i < objDBFParser.dbstr.reCord; i++)
                {
                    objDBFParser.read_fileds(i);
                    DataRow dr = dt.NewRow();
                    for (int k = 0; k < nFields; k++)
                    {
                        dr[k] = objDBFParser.dbf[k].value;
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strFile);
                return null;
            }
            finally
            {
                objDBFParser.close();
            }
        }

        /// <summary>
        /// 取字段值（字段名不区分大小写）；字段不存在时为空
        /// </summary>
        protected static string getField(DataRow dr, string fieldName)
        {
            if (!dr.Table.Columns.Contains(fieldName) || dr[fieldName] == DBNull.Value)
            {
                return string.Empty;
            }
            return dr[fieldName].ToString().Trim();
        }

        /// <summary>
        /// 取数字字段；空或不是数字时为 0
        /// </summary>
        protected static double getNumber(DataRow dr, string fieldName)
        {
            if (!dr.Table.Columns.Contains(fieldName) || dr[fieldName] == DBNull.Value)
            {
                return 0;
            }
            object objValue = dr[fieldName];
            if (!(objValue is string))
            {
                return Convert.ToDouble(objValue, System.Globalization.CultureInfo.InvariantCulture);
            }
            double value;
            if (double.TryParse(((string)objValue).Trim(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return 0;
        }

        /// <summary>
        /// 本机表的前 count 个列名；表不存在时为 null
        /// </summary>
        private static string[] getTableColumns(string filetype, int count)
        {
            DataTable dt = ClsGlobal.objTempDataConnect.DataQuery("select * from " + filetype + " where 1>1");
            if (dt == null || dt.Columns.Count < count)
            {
                return null;
            }
            string[] columns = new string[count];
            for (int i = 0; i < count; i++)
            {
                columns[i] = dt.Columns[i].ColumnName;
            }
            return columns;
        }

        #endregion

        #region 下载文件

        /// <summary>
        /// 生成往来单位文件（供应商、批发客户、组织）
        /// Records are packed into 4096-byte blocks as the other terminal files are (a record
        /// never crosses a block; the rest of the block is zero-filled). Each record: kind byte
        /// (0xC1 vendor, 0xC2 customer, 0xC3 organisation), length byte of the text, then
        /// code TAB name TAB mnemonic NUL in the system code page. Returns the number of
        /// records, -1 when a table cannot be read and -2 on a write error.
        /// </summary>
        public int getCollaboratorFile(bool isLocal, string filepathname)
        {
            string[] filetypes = new string[] { "VENDOR", "CUSTOMER", "STOCK" };
            List<byte[]> records = new List<byte[]>();
            Encoding encode = Encoding.Default;
            for (int t = 0; t < filetypes.Length; t++)
            {
                DataTable dt = getBaseTable(filetypes[t], isLocal);
                if (dt == null)
                {
                    return -1;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    string strCode = dr[0].ToString().Trim();
                    if (strCode.Length == 0)
                    {
                        continue;
                    }
                    string strText = strCode + "\t" + (dt.Columns.Count > 1 ? dr[1].ToString().Trim() : string.Empty)
                        + "\t" + (dt.Columns.Count > 2 ? dr[2].ToString().Trim() : string.Empty);
                    records.Add(makeRecord((byte)(0xC1 + t), null, encode.GetBytes(strText)));
                }
            }
            return writeBlocks(filepathname, records);
        }

        /// <summary>
        /// 生成单据文件（盘点单 2、批发价格 3、采购订单 6）
        /// The lines of BILLS (from ImportDBFCount/ImportPFPrices/ImportDBFOrder). Each record: byte
        /// 0xB0 plus the type, length byte of the text, quantity and price in hundredths as
        /// big-endian int32 (price: cost price for orders, the list price otherwise), then bill
        /// TAB goods ID TAB barcode TAB name NUL, packed into 4096-byte blocks. Returns the number
        /// of lines written, -1 when BILLS cannot be read and -2 on a write error.
        /// </summary>
        public int getBillDataFile(bool isLocal, int type, string filepathname)
        {
            DataTable dt = getBaseTable("BILLS", isLocal);
            if (dt == null)
            {
                return -1;
            }
            string priceColumn = type == 6 ? "finprice" : "foutprice_1";
            Encoding encode = Encoding.Default;
            List<byte[]> records = new List<byte[]>();
            DataRow[] rows = dt.Columns.Contains("cBillNo") ? dt.Select(string.Empty, "cBillNo") : dt.Select();
            foreach (DataRow dr in rows)
            {
                string strText = getField(dr, "cBillNo") + "\t" + getField(dr, "cgoodsID") + "\t"
                    + getField(dr, "cbarcode") + "\t" + getField(dr, "cgoodsname");
                int[] values = new int[] { toHundredths(getNumber(dr, "famount")), toHundredths(getNumber(dr, priceColumn)) };
                records.Add(makeRecord((byte)(0xB0 | (type & 0x0F)), values, encode.GetBytes(strText)));
            }
            return writeBlocks(filepathname, records);
        }

        /// <summary>
        /// 本机表或软件数据库中的资料
        /// </summary>
        private DataTable getBaseTable(string filetype, bool isLocal)
        {
            if (isLocal)
            {
                return ClsGlobal.objTempDataConnect.DataQuery("select * from " + filetype);
            }
            return getDBDatasinfoData(filetype, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        private static int toHundredths(double value)
        {
            return Convert.ToInt32(Math.Round(value * 100));
        }

        /// <summary>
        /// 组成一条记录：类型字节、文本长度字节、大端整数、文本、NUL（文本最长 254 字节）
        /// </summary>
        private static byte[] makeRecord(byte kind, int[] values, byte[] text)
        {
            int textLen = Math.Min(text.Length, 254);
            int nValues = values == null ? 0 : values.Length;
            byte[] record = new byte[2 + nValues * 4 + textLen + 1];
            int pos = 0;
            record[pos++] = kind;
            record[pos++] = (byte)(textLen + 1);
            for (int i = 0; i < nValues; i++)
            {
                byte[] b = BitConverter.GetBytes(values[i]);
                record[pos++] = b[3];
                record[pos++] = b[2];
                record[pos++] = b[1];
                record[pos++] = b[0];
            }
            Array.Copy(text, 0, record, pos, textLen);
            record[pos + textLen] = 0;
            return record;
        }

        /// <summary>
        /// 按 4096 字节块写文件；返回记录数，写文件出错时返回 -2
        /// </summary>
        private static int writeBlocks(string filepathname, List<byte[]> records)
        {
            FileStream fs = null;
            try
            {
                string strDir = Path.GetDirectoryName(filepathname);
                if (strDir != null && strDir.Length > 0 && !Directory.Exists(strDir))
                {
                    Directory.CreateDirectory(strDir);
                }
                fs = new FileStream(filepathname, FileMode.Create);
                int location = 0;
                foreach (byte[] record in records)
                {
                    if (location + record.Length > 4096)
                    {
                        for (int i = location; i < 4096; i++)
                        {
                            fs.WriteByte(0);
                        }
                        location = 0;
                    }
                    fs.Write(record, 0, record.Length);
                    location += record.Length;
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(filepathname);
                return -2;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                }
            }
            return records.Count;
        }

        #endregion

        #region 组织

        /// <summary>
        /// 选择组织
        /// Lists the organisations of the DBF file (or, when it is missing, those already
        /// imported into STOCK) and lets the user pick one. Returns its code, or an empty string
        /// when there is none or the choice is cancelled. itype becomes the organisation kind
        /// (OrgType) when the file gives one as a number.
        /// </summary>
        public string SelectOrg(string filename, ref int itype)
        {
            DataTable dtOrg = new DataTable("ORG");
            dtOrg.Columns.Add("ORG", typeof(string));
            dtOrg.Columns.Add("CODE", typeof(string));
            dtOrg.Columns.Add("TYPE", typeof(string));

            DataTable dt = readDBF(filename);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    addOrg(dtOrg, getField(dr, "OrgCode"), getField(dr, "OrgName"), getField(dr, "OrgType"));
                }
            }
            else
            {
                dt = ClsGlobal.objTempDataConnect.DataQuery("select * from STOCK");
                if (dt != null && dt.Columns.Count > 1)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        addOrg(dtOrg, dr[0].ToString().Trim(), dr[1].ToString().Trim(), string.Empty);
                    }
                }
            }
            if (dtOrg.Rows.Count == 0)
            {
                return string.Empty;
            }

            FrmShowSelect frmSelect = new FrmShowSelect();
            frmSelect.setData(dtOrg, 0);
            frmSelect.ShowDialog();
            if (frmSelect.DialogResult != DialogResult.OK)
            {
                return string.Empty;
            }
            foreach (DataRow dr in dtOrg.Rows)
            {
                if (dr["ORG"].ToString().Equals(frmSelect.selectvalue))
                {
                    int ntype;
                    if (int.TryParse(dr["TYPE"].ToString(), out ntype))
                    {
                        itype = ntype;
                    }
                    return dr["CODE"].ToString();
                }
            }
            return string.Empty;
        }

        private static void addOrg(DataTable dtOrg, string strCode, string strName, string strType)
        {
            if (strCode.Length == 0)
            {
                return;
            }
            dtOrg.Rows.Add(strName.Length > 0 ? strCode + " " + strName : strCode, strCode, strType);
        }

        /// <summary>
        /// 保存当前组织（终端已设为该组织）
        /// Kept in ssFileSendDir\ORG.TXT.
        /// </summary>
        public void setOrg(string org)
        {
            try
            {
                if (!Directory.Exists(ClsGlobal.ssFileSendDir))
                {
                    Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                File.WriteAllText(ClsGlobal.ssFileSendDir + "\\" + FILEORG, org ?? string.Empty, Encoding.Default);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
            }
        }

        #endregion
    }
}
