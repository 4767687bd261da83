namespace Entity.STK
{
    /// <summary>
    /// 商品资料（对应本地表 Goods 的一行）
    /// </summary>
    public class ClsGoodsInfo
    {
        /// <summary>编号</summary>
        public string cID = string.Empty;
        /// <summary>商品编码</summary>
        public string cgoodsID = string.Empty;
        /// <summary>条码</summary>
        public string cbarcode = string.Empty;
        /// <summary>批号</summary>
        public string cBatch = string.Empty;
        /// <summary>商品名称</summary>
        public string cgoodsname = string.Empty;
        /// <summary>规格</summary>
        public string cspec = string.Empty;
        /// <summary>单位</summary>
        public string cunits = string.Empty;
        /// <summary>进价</summary>
        public double finprice;
        /// <summary>售价1</summary>
        public double foutprice_1;
        /// <summary>售价2</summary>
        public double foutprice_2;
        /// <summary>库存数量</summary>
        public double famount;
        /// <summary>备注</summary>
        public string cRemark = string.Empty;
    }
}
