/*
 * Reuses the asset query screen with the summarising scan control. The constructor relabels the
 * screen from this form's own resources and shows the bill filter only for ASSET5. After that, the
 * bill box's visibility decides whether iniComboxData fills the bill choices and whether QueryData
 * reads by bill or by asset.
 */
using System;
using System.ComponentModel;
using System.Data;

using Control.STK;
using DBAccess.EAI;

namespace Boundary.STK
{
    /// <summary>
    /// 资产查询（ASSETTWO、ASSET3、ASSET4、ASSET5 版）：与资产查询同一画面，数据按资产汇总
    /// （ClsASSETTWOScanDataControl.GetQueryData2；ASSET5 另按单号，GetQueryData5），
    /// 导出为这些版本的Excel格式（ClsASSET3FileOPControl）。
    /// Its captions for the differing filters and columns are in its own resources.
    /// </summary>
    public partial class frmASSETTWOQuery : frmASSETQuery
    {
        public frmASSETTWOQuery()
            : base(new ClsASSETTWOScanDataControl())
        {
            // Runs after the base constructor has built the controls, so these captions overwrite
            // the base ones.
            ApplyCaptions(new ComponentResourceManager(typeof(frmASSETTWOQuery)));
            // ASSET5 keeps the storage location in the bill number and queries by it.
            lblBill.Visible = ClsGlobal.defaultCustomer.Equals("ASSET5");
            cmbBill.Visible = lblBill.Visible;
        }

        protected override void iniComboxData()
        {
            if (cmbBill.Visible)
            {
                // The bill choices come from the control's getAddress list, with "*" first.
                FillComBox(cmbBill, objControl.getAddress());
            }
        }

        protected override DataTable QueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strStock,
            string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo, bool isAccurate)
        {
            // Visibility stands in for the ASSET5 check made once in the constructor.
            if (cmbBill.Visible)
            {
                // An empty bill box passes "*", which leaves bills unfiltered.
                return objControl.GetQueryData5(strFrom, strTo, strBarcode, strbatch, "*", strStock, getComboValue(cmbBill), 0, isAccurate, "*",
                    strBuyFrom, strBuyTo, strUseFrom, strUseTo);
            }
            return objControl.GetQueryData2(strFrom, strTo, strBarcode, strbatch, "*", strStock, 0, isAccurate, "*",
                strBuyFrom, strBuyTo, strUseFrom, strUseTo);
        }

        protected override bool ExportExcel(string filename, DataTable dtExport)
        {
            // These editions export with ClsASSET3FileOPControl instead of the base asset file
            // control.
            ClsASSET3FileOPControl objFileOPControl = new ClsASSET3FileOPControl();
            return objFileOPControl.ExportExcel(filename, true, dtExport);
        }
    }
}
