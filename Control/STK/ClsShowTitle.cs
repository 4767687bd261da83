/*
 * Keeps a menu-title table that is loaded from ClsFileFormatControl on first access. Callers look
 * up rows or titles in it by datatype, and optionally subtype, using DataTable.Select filter
 * strings.
 */
using System.Data;

namespace Control.STK
{
    public class clsShowTitle
    {
       


        #region 菜单标题管理

        /// <summary>
        /// This static table is shared by every caller and stays null until MenuTitles is first
        /// read.
        /// </summary>
        private  static DataTable dtmenuTitles;

        public clsShowTitle()
        {

        }

        public static DataTable MenuTitles
        {
            // The table is loaded on first read and kept after that. If the loader returns null,
            // the next read tries to load it again.
            get
            {

                //数据表
                if (dtmenuTitles == null)
                {
                    ClsFileFormatControl clsControl = new ClsFileFormatControl();
                    dtmenuTitles = clsControl.getFileFormatShowTitle();
                }


                return dtmenuTitles;

            }
        }

        


        public static DataRow[] getTypes(int type)
        {

            // The filter is built as text, so type 3 gives "datatype =3".
            return MenuTitles.Select("datatype =" + type.ToString());

        }
        public static string getTypeName(int type)
        {
            DataRow[] rows = null;
            rows = MenuTitles.Select("datatype =" + type.ToString());
            string strn = string.Empty;
            // With no match the result is an empty string. With several matches, only the
            // menutitle of the first row is used.
            if (rows != null && rows.Length > 0)
            {
                strn = rows[0]["menutitle"].ToString();
            }
            return strn;

        }
        public static DataRow[] getSubType (int type,int subtype )
        {

            // Type 3 with subtype 1 gives the filter "datatype =3 and subtype=1".
            return MenuTitles.Select("datatype =" + type.ToString()+ " and subtype=" +subtype.ToString());

        }

        public static string getSubTypeName(int type,int subtype)
        {
            DataRow[] rows = null;
            rows = MenuTitles.Select("datatype =" + type.ToString() + " and subtype=" + subtype.ToString());
            string strn = string.Empty;
            if (rows != null && rows.Length > 0)
            {
                // As in getTypeName, only the first matching row counts, and a miss returns an
                // empty string.
                strn = rows[0]["subtitle"].ToString();
            }
            return strn;
        }
       
        #endregion

    }
}
