/*
 * Plugs this edition's data control and file formats into the shared query screen. Each override
 * passes its call straight to one ClsCCDTHYDataControl instance or to a new file control. The
 * three name properties supply this edition's goods, barcode and export file names.
 */
using System;
using System.Data;

using Control.STK;

namespace Boundary.STK
{
    /// <summary>
    /// 数据查询（CCDTHY 版）：与 BJHY 版同一画面，盘点数据按编码汇总
    /// （ClsCCDTHYDataControl.GetQueryDataHY，编码条件对应扫描记录的编码），
    /// 商品文件、条码对照文件和导出文件用本版本的格式。
    /// </summary>
    public class frmCCDTHYQuery : frmHYQuery
    {
        /// <summary>
        /// One instance per form, shared by query, delete and both imports.
        /// </summary>
        private ClsCCDTHYDataControl objCCDTHYControl = new ClsCCDTHYDataControl();

        protected override DataTable QueryData(string strBarcode, string strName, bool isAccurate)
        {
            return objCCDTHYControl.GetQueryDataHY(strBarcode, strName, isAccurate);
        }

        protected override bool DeleteData(string strBarcode, string strName, bool isAccurate)
        {
            // The control's true or false result is returned to the caller unchanged.
            return objCCDTHYControl.DeleteQueryDataHY(strBarcode, strName, isAccurate);
        }

        protected override bool ImportGoods(string filename)
        {
            // The goods file is read by ImportTextpdstyle and the barcode file by ImportTextpdupc;
            // each returns whether the import succeeded.
            return objCCDTHYControl.ImportTextpdstyle(filename);
        }

        protected override bool ImportBarcodes(string filename)
        {
            return objCCDTHYControl.ImportTextpdupc(filename);
        }

        protected override bool ExportText(string filename, DataTable dtExport)
        {
            ClsCCDTHYFileOPControl objFileOPControl = new ClsCCDTHYFileOPControl();
            // A new file control is created for each export.
            return objFileOPControl.ExportText(filename, dtExport);
        }

        protected override string GoodsFileName
        {
            // The file names come from constants on the data control, so the screen and the
            // control use the same names.
            get { return ClsCCDTHYDataControl.FILEPDSTYLE; }
        }

        protected override string BarcodeFileName
        {
            get { return ClsCCDTHYDataControl.FILEPDUPC; }
        }

        protected override string ExportFileName
        {
            get { return ClsCCDTHYDataControl.FILEPDPOSIN; }
        }
    }
}
