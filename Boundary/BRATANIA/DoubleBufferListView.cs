/*
 * A ListView drawn through an off-screen buffer, so frequent updates do not flicker.
 */
using System.Windows.Forms;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 双缓冲列表（接收数据时不闪烁）
    /// </summary>
    public class DoubleBufferListView : ListView
    {
        public DoubleBufferListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
