using System;

namespace Entity.STK
{
    /// <summary>
    /// 扫描记录（一条盘点/出入库数据，对应本地表 ScanInfo 的一行）
    /// Public fields, not properties: the device parsers fill them through ref/out arguments.
    /// Strings start empty; the two flags start as 'N' (not used / not saved by the scanner).
    /// </summary>
    public class ClsScanInfo
    {
        /// <summary>类型名称（入库、出库、盘点……）</summary>
        public string nType = string.Empty;
        /// <summary>单据类型代码</summary>
        public string nSubType = string.Empty;
        /// <summary>数据来源类型（终端上的业务类型编号）</summary>
        public int nOrginType;
        /// <summary>条码</summary>
        public string cBarcode = string.Empty;
        /// <summary>自编码</summary>
        public string cSelfID = string.Empty;
        /// <summary>批号</summary>
        public string cBatch = string.Empty;
        /// <summary>生产日期</summary>
        public string cProductDate = string.Empty;
        /// <summary>有效期</summary>
        public string cExpireDate = string.Empty;
        /// <summary>数量</summary>
        public double nAmount;
        /// <summary>价格</summary>
        public double nPrice;
        /// <summary>库存数量</summary>
        public double nSumAmount;
        /// <summary>接收时间</summary>
        public DateTime dtReceive = DateTime.Now;
        /// <summary>操作时间（终端上的时间，文本）</summary>
        public string cOPTime = string.Empty;
        /// <summary>通道（终端号）</summary>
        public int nChannel;
        /// <summary>端口（COM 口、USB 或 POS 包序号）</summary>
        public string nPort = string.Empty;
        /// <summary>包序号</summary>
        public uint nSerial;
        /// <summary>开始标志</summary>
        public int nStartFlag;
        /// <summary>结束标志</summary>
        public int nEndFlag;
        /// <summary>单号</summary>
        public string cBill = string.Empty;
        /// <summary>往来单位</summary>
        public string cComrade = string.Empty;
        /// <summary>操作员</summary>
        public string cOperator = string.Empty;
        /// <summary>仓库</summary>
        public string cStock = string.Empty;
        /// <summary>机器号</summary>
        public string cMachineNo = string.Empty;
        /// <summary>备注1</summary>
        public string cRemark1 = string.Empty;
        /// <summary>备注2</summary>
        public string cRemark2 = string.Empty;
        /// <summary>备注3</summary>
        public string cRemark3 = string.Empty;
        /// <summary>使用标志 Y/N/X</summary>
        public string bUseFlag = "N";
        /// <summary>保存标志 Y/N（查询时按保存类型过滤）</summary>
        public string cScanner = "N";
    }
}
