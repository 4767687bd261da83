namespace Boundary.STK
{
    partial class FrmTiger433Setup
    {
        /// <summary>
        /// 设计器支持所需的方法：控件由 Frm433Setup 建立，这里只设置本窗口的标题和名称
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTiger433Setup));
            this.SuspendLayout();
            // 
            // FrmTiger433Setup
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "FrmTiger433Setup";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
