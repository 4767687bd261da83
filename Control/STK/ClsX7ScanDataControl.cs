namespace Control.STK
{
    using Entity.STK;
    using System;

    /// <summary>
    /// X7（WIFI）终端扫描数据处理
    /// The X7 and WiFi terminals send their own bill, storage, partner, operator and remarks with
    /// every scan (Cls787RealTimeControl.AnalyseData2 fills them). Unlike
    /// ClsScanDataControl.update, which replaces those fields with the user settings, updateX7
    /// keeps what the terminal sent and takes the setting only for a field that arrived empty.
    /// </summary>
    public class ClsX7ScanDataControl
    {
        /// <summary>
        /// 填写类型名称、单据类型，并用设置补全终端未送的单号、往来单位、操作员、仓库和备注
        /// nOrginType uses the generic codes: 0 in, 1 out, 2 stock count, 3 damage, 4 refill.
        /// Any other code leaves the record unchanged.
        /// </summary>
        /// <param name="Aobj">扫描记录</param>
        public static void updateX7(ClsScanInfo Aobj)
        {
            string[] prefixes = { "IN", "OUT", "TS", "BAD", "FILL" };
            string[] names = { BRATENO.Properties.CommResource.rsInputName, BRATENO.Properties.CommResource.rsOutputName,
                BRATENO.Properties.CommResource.rsTakeStockName, BRATENO.Properties.CommResource.rsBadName, BRATENO.Properties.CommResource.rsFillName };
            if (Aobj.nOrginType < 0 || Aobj.nOrginType >= prefixes.Length)
            {
                return;
            }
            // The settings of one bill kind are named ss<kind><item>, e.g. ssINID, ssTSRemark1.
            BRATENO.Properties.Settings settings = BRATENO.Properties.Settings.Default;
            string prefix = "ss" + prefixes[Aobj.nOrginType];
            Aobj.nType = names[Aobj.nOrginType];
            Aobj.nSubType = (string)settings[prefix + "BillType"];
            Aobj.cBill = getValue(Aobj.cBill, (string)settings[prefix + "ID"]);
            Aobj.cComrade = getValue(Aobj.cComrade, (string)settings[prefix + "Coll"]);
            Aobj.cOperator = getValue(Aobj.cOperator, (string)settings[prefix + "OPer"]);
            Aobj.cStock = getValue(Aobj.cStock, (string)settings[prefix + "Stock"]);
            Aobj.cRemark1 = getValue(Aobj.cRemark1, (string)settings[prefix + "Remark1"]);
            Aobj.cRemark2 = getValue(Aobj.cRemark2, (string)settings[prefix + "Remark2"]);
            Aobj.cRemark3 = getValue(Aobj.cRemark3, (string)settings[prefix + "Remark3"]);
        }

        /// <summary>
        /// 终端送来的值优先，为空时取设置值
        /// </summary>
        private static string getValue(string terminalValue, string settingValue)
        {
            if ((terminalValue == null) || (terminalValue.Length == 0))
            {
                return settingValue;
            }
            return terminalValue;
        }
    }
}
