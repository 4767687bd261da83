// Stand-in for Sunisoft.IrisSkin.SkinEngine, a commercial Windows-only skinning engine that
// repaints every form of the program from a .ssk skin file. No build of it exists for Mono/Linux.
// This plain component keeps the two properties the forms set (SkinFile, SerialNumber) and the
// constructors their designers call; it skins nothing, so the forms keep the standard look.
// Compiled into BRATENO.exe.
using System.ComponentModel;

namespace Sunisoft.IrisSkin
{
    /// <summary>
    /// 皮肤引擎的替代组件：只保存窗体设置的属性，不改变任何窗体的外观。
    /// </summary>
    public class SkinEngine : Component
    {
        private string skinFile;
        private string serialNumber = string.Empty;

        public SkinEngine()
        {
        }

        /// <summary>
        /// 设计器以所属窗体（或其他组件）为参数创建；所属组件有容器时加入该容器，随之释放。
        /// </summary>
        public SkinEngine(Component owner)
        {
            if (owner != null && owner.Site != null && owner.Site.Container != null)
            {
                owner.Site.Container.Add(this);
            }
        }

        /// <summary>
        /// 皮肤文件（.ssk）的路径；null 表示不使用皮肤。
        /// </summary>
        public string SkinFile
        {
            get { return this.skinFile; }
            set { this.skinFile = value; }
        }

        /// <summary>
        /// 授权序列号。
        /// </summary>
        public string SerialNumber
        {
            get { return this.serialNumber; }
            set { this.serialNumber = value; }
        }
    }
}
