namespace Boundary.STK
{
    /// <summary>
    /// 433M 无线基站设置（FrmTigerParameterSample 的[433设置]）：与 Frm433Setup 相同，
    /// 经串口向基站发送设置指令并按基站的应答提示结果。参数设置窗口保存一个实例，每次单击时再次打开它。
    /// </summary>
    public partial class FrmTiger433Setup : Frm433Setup
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public FrmTiger433Setup()
        {
            InitializeComponent();
        }
    }
}
