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
            BRATENO.Properties.Settings settings = BRATENO.Properties.Settings.Default;
            switch (Aobj.nOrginType)
            {
                case 0:
                    Aobj.nType = BRATENO.Properties.CommResource.rsInputName;
                    Aobj.nSubType = settings.ssINBillType;
                    Aobj.cBill = getValue(Aobj.cBill, settings.ssINID);
                    Aobj.cComrade = getValue(Aobj.cComrade, settings.ssINColl);
                    Aobj.cOperator = getValue(Aobj.cOperator, settings.ssINOPer);
                    Aobj.cStock = getValue(Aobj.cStock, settings.ssINStock);
                    Aobj.cRemark1 = getValue(Aobj.cRemark1, settings.ssINRemark1);
                    Aobj.cRemark2 = getValue(Aobj.cRemark2, settings.ssINRemark2);
                    Aobj.cRemark3 = getValue(Aobj.cRemark3, settings.ssINRemark3);
                    break;

                case 1:
                    Aobj.nType = BRATENO.Properties.CommResource.rsOutputName;
                    Aobj.nSubType = settings.ssOUTBillType;
                    Aobj.cBill = getValue(Aobj.cBill, settings.ssOUTID);
                    Aobj.cComrade = getValue(Aobj.cComrade, settings.ssOUTColl);
                    Aobj.cOperator = getValue(Aobj.cOperator, settings.ssOUTOPer);
                    Aobj.cStock = getValue(Aobj.cStock, settings.ssOUTStock);
                    Aobj.cRemark1 = getValue(Aobj.cRemark1, settings.ssOUTRemark1);
                    Aobj.cRemark2 = getValue(Aobj.cRemark2, settings.ssOUTRemark2);
                    Aobj.cRemark3 = getValue(Aobj.cRemark3, settings.ssOUTRemark3);
                    break;

                case 2:
                    Aobj.nType = BRATENO.Properties.CommResource.rsTakeStockName;
                    Aobj.nSubType = settings.ssTSBillType;
                    Aobj.cBill = getValue(Aobj.cBill, settings.ssTSID);
                    Aobj.cComrade = getValue(Aobj.cComrade, settings.ssTSColl);
                    Aobj.cOperator = getValue(Aobj.cOperator, settings.ssTSOPer);
                    Aobj.cStock = getValue(Aobj.cStock, settings.ssTSStock);
                    Aobj.cRemark1 = getValue(Aobj.cRemark1, settings.ssTSRemark1);
                    Aobj.cRemark2 = getValue(Aobj.cRemark2, settings.ssTSRemark2);
                    Aobj.cRemark3 = getValue(Aobj.cRemark3, settings.ssTSRemark3);
                    break;

                case 3:
                    Aobj.nType = BRATENO.Properties.CommResource.rsBadName;
                    Aobj.nSubType = settings.ssBADBillType;
                    Aobj.cBill = getValue(Aobj.cBill, settings.ssBADID);
                    Aobj.cComrade = getValue(Aobj.cComrade, settings.ssBADColl);
                    Aobj.cOperator = getValue(Aobj.cOperator, settings.ssBADOPer);
                    Aobj.cStock = getValue(Aobj.cStock, settings.ssBADStock);
                    Aobj.cRemark1 = getValue(Aobj.cRemark1, settings.ssBADRemark1);
                    Aobj.cRemark2 = getValue(Aobj.cRemark2, settings.ssBADRemark2);
                    Aobj.cRemark3 = getValue(Aobj.cRemark3, settings.ssBADRemark3);
                    break;

                case 4:
                    Aobj.nType = BRATENO.Properties.CommResource.rsFillName;
                    Aobj.nSubType = settings.ssFILLBillType;
                    Aobj.cBill = getValue(Aobj.cBill, settings.ssFILLID);
                    Aobj.cComrade = getValue(Aobj.cComrade, settings.ssFILLColl);
                    Aobj.cOperator = getValue(Aobj.cOperator, settings.ssFILLOPer);
                    Aobj.cStock = getValue(Aobj.cStock, settings.ssFILLStock);
                    Aobj.cRemark1 = getValue(Aobj.cRemark1, settings.ssFILLRemark1);
                    Aobj.cRemark2 = getValue(Aobj.cRemark2, settings.ssFILLRemark2);
                    Aobj.cRemark3 = getValue(Aobj.cRemark3, settings.ssFILLRemark3);
                    break;
            }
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
