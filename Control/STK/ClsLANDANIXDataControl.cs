/*
 * Gives origin types 0 to 2 a display name in Chinese or English, chosen by the application
 * culture, and stores that name together with the numeric code on a scan record.
 */
using System;
using Entity.STK;
using DBAccess.EAI;

namespace Control.STK
{
    public class ClsLANDANIXDataControl : ClsDataOPControl
    {
        /// <summary>
        /// 客户端需要使用的数据格式。如果是中文。
        /// </summary>
        public static string getLANDANIXTypeName(int nOrginType)
        {


            string typename = string.Empty;
            // Any culture name containing "en" anywhere, such as "en-US", selects English; others,
            // such as "zh-CN", give Chinese. In both languages, codes outside 0 to 2 give an empty
            // string.
            if (ClsGlobal.AppCultureInfo.Name.ToLower().IndexOf("en") < 0)
            {
                switch (nOrginType)
                {
                    case 0:
                        typename = "无线枪";
                        break;
                    case 1:
                        typename = "收货";
                        break;
                    case 2:
                        typename = "发货";
                        break;

                }
            }
            else
            {
                switch (nOrginType)
                {
                    case 0:
                        typename = "wireless scanner";
                        break;
                    case 1:
                        typename = "Receiving";
                        break;
                    case 2:
                        typename = "Shipping";
                        break;

                }                
            }

            return typename;
        }

        public static void update(ClsScanInfo Aobj)
        {
            Aobj.nType = getLANDANIXTypeName(Aobj.nOrginType);
            // For example, origin 1 gives nSubType "1".
            Aobj.nSubType = Aobj.nOrginType.ToString();
        }
    }
}
