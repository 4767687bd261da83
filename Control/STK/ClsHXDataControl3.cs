using System;

namespace Control.STK
{
    /// <summary>
    /// HX 后台资料交换（第3版）
    /// The terminal side of this version is that of ClsHXDataControl: the same scan types, the
    /// same goods file and the same DBF imports; only the upload export differs
    /// (ClsHXFileOPControl3). The main window calls update and getGoodsFileIndexHX through this
    /// class for the HXSOFT3 edition.
    /// </summary>
    public class ClsHXDataControl3 : ClsHXDataControl
    {
    }
}
