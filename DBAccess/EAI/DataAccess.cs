/*
 * Builds database-related objects by reflection from an assembly chosen at runtime, returning null
 * instead of throwing when loading fails.
 */
using System;
using System.Reflection;
using DBInterface.EAI;
using System.Windows.Forms;
using Boundary.BRATANIA;

namespace DBAccess.EAI
{
    /// <summary>
    /// 数据库服务系统数据访问层入口。
    /// </summary>
    public sealed class DataAccess
    {
        private DataAccess() { }

        /// <summary>
        /// The assembly name is this prefix followed by ClsGlobal.defaultUsedSoftware, and the
        /// class is looked up inside that assembly's own namespace.
        /// </summary>
        private static string pathPre = "junction";

        public static Form CreateParameterDB()
        { 
            try
            {
                string strAssemblyName = pathPre + ClsGlobal.defaultUsedSoftware;
                string strClassName = strAssemblyName + ".FrmParameterDB";
                return (Form)Assembly.Load(strAssemblyName).CreateInstance(strClassName);
            }
            catch (Exception Ex)
            {
                // Load failures are logged here and the caller receives null, so callers must
                // check for null.
                ClsFormInfo.LogError(Ex);
                return null;
            } 
        }
        public static ISTKSaveDBInterface CreateSTKSaveDBInterface()
        {
            try
            {
                string strAssemblyName = pathPre + ClsGlobal.defaultUsedSoftware;
                string strClassName = strAssemblyName + ".ClsSTKSaveDBControl";
                // A failed load or a failed cast to the interface is caught below.
                return (ISTKSaveDBInterface)Assembly.Load(strAssemblyName).CreateInstance(strClassName);
            }
            catch
            {
                // Unlike the form factory, this failure is not logged.
                return null;
            }
        }
    }
}
