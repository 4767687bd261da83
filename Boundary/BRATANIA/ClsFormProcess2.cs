using System.Windows.Forms;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 窗体处理类：每个窗体加载时创建一个
    /// The main windows put the edition's icon into ClsGlobal.appicon before they create it;
    /// the form it is made for then shows that icon.
    /// </summary>
    public class ClsFormProcess2
    {
        /// <summary>
        /// 创建窗体处理类
        /// </summary>
        /// <param name="frm">所属窗体</param>
        /// <param name="isSetIcon">是否使用程序图标</param>
        public ClsFormProcess2(Form frm, bool isSetIcon)
        {
            if (isSetIcon && frm != null && DBAccess.EAI.ClsGlobal.appicon != null)
            {
                frm.Icon = DBAccess.EAI.ClsGlobal.appicon;
            }
        }
    }
}
