using System.Data;

namespace DBAccess.EAI
{
    /// <summary>
    /// 把扫描数据保存到用户业务数据库的接口，由各 junction&lt;软件名&gt; 插件的 ClsSTKSaveDBControl 实现
    /// （DataAccess.CreateSTKSaveDBInterface 按 ClsGlobal.defaultUsedSoftware 加载）。
    /// </summary>
    public interface ISTKSaveDBInterface
    {
        /// <summary>
        /// 保存一组参数描述的数据。
        /// </summary>
        /// <param name="args">需要保存的数据</param>
        /// <returns>True:保存成功，False:保存失败</returns>
        bool SaveDB(object[] args);

        /// <summary>
        /// 保存一行扫描数据（查询结果的一行）。
        /// </summary>
        /// <param name="row">需要保存的单条数据</param>
        /// <returns>True:保存成功，False:保存失败</returns>
        bool SaveDB(DataRow row);

        /// <summary>
        /// 保存一个数据集（在一个事务内全部保存或全部不保存）。
        /// </summary>
        /// <param name="dtData">需要保存的数据集</param>
        /// <returns>True:保存成功，False:保存失败</returns>
        bool SaveDB(DataTable dtData);

        /// <summary>
        /// 保存一条扫描记录（Entity.STK.ClsScanInfo）。
        /// </summary>
        /// <param name="objData">扫描记录</param>
        /// <returns>True:保存成功，False:保存失败</returns>
        bool insertData(object objData);
    }
}
