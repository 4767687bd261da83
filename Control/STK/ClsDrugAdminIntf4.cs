/*
 * Writes scanned barcode rows from a DataTable to XML files in several fixed event layouts,
 * putting the device serial possn in the SN attribute of each root element. ConverDataFormat is
 * the only public method: it maps a file type code to one private writer. Each writer builds an
 * XmlDocument, adds one Data element per row with fields read by column name, saves the document
 * to the given path and returns that path. The warehouse-in and warehouse-out writers get their
 * skeleton from a schema helper and can split rows between a main file and an _S file. Any
 * exception in a writer becomes an empty return string.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Boundary.BRATANIA;
using DBAccess.EAI;
using Entity.STK;

namespace Control.STK
{
    public class ClsDrugAdminIntf4
    {
        #region 销毁 2012-9-4
        /// <summary>
        /// Builds a version 2.0.2 document with one CodeDestory event and writes it to
        /// sfilepathnameto, returning the path unchanged. An empty table still produces a file
        /// whose DataField has no Data children.
        /// </summary>
        private string ConverXMLCodeDestory(string possn, DataTable dtData, string sfilepathnameto)
        {
            string spath = sfilepathnameto;
            #region XML段
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            //xml文档声明
            System.Xml.XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建节点
            System.Xml.XmlElement parent = xmldoc.CreateElement("Document");
            // These go on the root as plain attributes named xmlns:xsi and xmlns:xsd, and they
            // serialize as namespace declarations in the saved file.
            parent.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            parent.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            parent.SetAttribute("SN", possn);
            parent.SetAttribute("Version", "2.0.2");
            parent.SetAttribute("License", "1");
            xmldoc.AppendChild(parent);
            //创建节点
            System.Xml.XmlElement RootEvents = null;
            RootEvents = xmldoc.CreateElement("Events");
            parent.AppendChild(RootEvents);
            Encoding encode = Encoding.Default;
            string sData;
            System.Xml.XmlElement Mother;
            System.Xml.XmlElement Father;
            System.Xml.XmlElement Daughter;
            Mother = xmldoc.CreateElement("Event");
            Mother.SetAttribute("Name", "CodeDestory");
            Mother.SetAttribute("MainAction", "CodeDestory");
            RootEvents.AppendChild(Mother);
            //创建节点
            Father = xmldoc.CreateElement("DataField");
            Mother.AppendChild(Father);
            int index = 0;
            foreach (System.Data.DataRow rowtemp in dtData.Rows)
            {
                Daughter = xmldoc.CreateElement("Data");
                // Barcode and Optime are trimmed, while Operator is written as stored. A DBNull
                // value becomes an empty attribute because ToString is used, but a missing column
                // throws and ends the whole conversion.
                sData = rowtemp["Barcode"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("Code", sData);
                sData = rowtemp["Operator"].ToString();
                Daughter.SetAttribute("Actor", sData);
                sData = rowtemp["Optime"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("ActDate", sData);
                Father.AppendChild(Daughter);
                index++;
            }
            // Save replaces any file at the path. If the path cannot be written, the exception
            // reaches ConverDataFormat, which returns an empty string.
            xmldoc.Save(spath);
            return sfilepathnameto;
            #endregion
        }
        #endregion

        #region 替换 2012-9-4
        /// <summary>
        /// Same layout as the destroy file but with a CodeReplace event. Each Data pairs the old
        /// code from Barcode with its replacement, which is read from the batch column.
        /// </summary>
        private string ConverXMLCodeReplace(string possn, DataTable dtData, string sfilepathnameto)
        {
            string spath = sfilepathnameto;
            #region XML段
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            //xml文档声明
            System.Xml.XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建节点
            System.Xml.XmlElement parent = xmldoc.CreateElement("Document");
            parent.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            parent.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            parent.SetAttribute("SN", possn);
            parent.SetAttribute("Version", "2.0.2");
            parent.SetAttribute("License", "1");
            xmldoc.AppendChild(parent);
            //创建节点
            System.Xml.XmlElement RootEvents = null;
            RootEvents = xmldoc.CreateElement("Events");
            parent.AppendChild(RootEvents);
            Encoding encode = Encoding.Default;
            string sData;
            System.Xml.XmlElement Mother;
            System.Xml.XmlElement Father;
            System.Xml.XmlElement Daughter;
            Mother = xmldoc.CreateElement("Event");
            Mother.SetAttribute("Name", "CodeReplace");
            Mother.SetAttribute("MainAction", "CodeReplace");
            RootEvents.AppendChild(Mother);
            //创建节点
            Father = xmldoc.CreateElement("DataField");
            Mother.AppendChild(Father);
            int index = 0;
            foreach (System.Data.DataRow rowtemp in dtData.Rows)
            {
                Daughter = xmldoc.CreateElement("Data");
                sData = rowtemp["Barcode"].ToString();
                sData = sData.Trim();
                // SourceCode and ReplaceCode are both trimmed, so spaces around either column
                // value never reach the file.
                Daughter.SetAttribute("SourceCode", sData);
                sData = rowtemp["batch"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("ReplaceCode", sData);
                sData = rowtemp["Operator"].ToString();
                Daughter.SetAttribute("Actor", sData);
                sData = rowtemp["Optime"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("ActDate", sData);
                Father.AppendChild(Daughter);
                index++;
            }
            xmldoc.Save(spath);
            return sfilepathnameto;
            #endregion
        }
        #endregion

        #region 入库-药监局要求的规范
        //入库-药监局要求的规范
        private System.Xml.XmlElement writeXMLWareHouseInSchema(string possn, System.Xml.XmlDocument xmldoc)
        {
            //创建节点
            //xml文档声明
            System.Xml.XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // Fills an empty XmlDocument with the version 3.0 skeleton (declaration, Document root
            // with schema location, Events, one PurchaseWareHouseIn event) and returns its
            // DataField so the caller can append Data rows. It needs a fresh document, because
            // XmlDocument allows only one root element and a second call on the same document
            // would throw.
            xmldoc.AppendChild(xmldecl);
            System.Xml.XmlElement parent = xmldoc.CreateElement("Document");
            parent.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            parent.SetAttribute("xsi:noNamespaceSchemaLocation", "终端接口XML Schema-3.0.xsd");
            parent.SetAttribute("SN", possn);
            parent.SetAttribute("Version", "3.0");
            parent.SetAttribute("License", "1");
            xmldoc.AppendChild(parent);
            //创建节点
            System.Xml.XmlElement RootEvents = null;
            RootEvents = xmldoc.CreateElement("Events");
            parent.AppendChild(RootEvents);
            System.Xml.XmlElement Mother;
            System.Xml.XmlElement Father;
            //入库条码数据
            Mother = xmldoc.CreateElement("Event");
            Mother.SetAttribute("Name", "PurchaseWareHouseIn");
            Mother.SetAttribute("MainAction", "WareHouseIn");
            RootEvents.AppendChild(Mother);
            //创建节点
            Father = xmldoc.CreateElement("DataField");
            Mother.AppendChild(Father);

            // Returning the DataField rather than the document lets the caller keep two
            // independent documents and fill whichever one a row is routed to.
            return Father;
        }

        /// <summary>
        /// Writes warehouse-in rows into up to two files. Rows routed to format "2" go to a
        /// document saved with an _S suffix, and all others go to the document saved at the given
        /// path. Each file is saved only if it received at least one row, so an empty table writes
        /// nothing yet still returns the path.
        /// </summary>
        private string ConverXMLWareHouseIn(string possn, DataTable dtData, string sfilepathnameto)
        {
            // Replacing .XML with itself leaves spath equal to the input path.
            string spath = sfilepathnameto.Replace(".XML", ".XML");
            // Replace is case-sensitive and changes every occurrence. IN01.XML gives IN01_S.XML,
            // but for a lowercase .xml name nothing changes and spath_S equals spath.
            string spath_S = sfilepathnameto.Replace(".XML", "_S.XML");
            #region XML段
            System.Xml.XmlElement Father1 = null;
            System.Xml.XmlElement Father2 = null;
            System.Xml.XmlElement Daughter = null;

            // Two separate documents are needed because an XmlElement can only be appended within
            // the document that created it. Each Data is therefore created from the same document
            // that owns its target DataField.
            System.Xml.XmlDocument xmldoc1 = new System.Xml.XmlDocument();
            Father1 = writeXMLWareHouseInSchema(possn, xmldoc1);
            System.Xml.XmlDocument xmldoc2 = new System.Xml.XmlDocument();
            Father2 = writeXMLWareHouseInSchema(possn, xmldoc2);

            Encoding encode = Encoding.Default;
            string sData;
            int index = 0;
            int index_B = 0;
            int index_S = 0;
            //判断是否混装抽粒产品
            string tmp_dca_product_format = "1";
            foreach (System.Data.DataRow rowtemp in dtData.Rows)
            {
                if (tmp_dca_product_format.Equals("2"))
                {
                    Daughter = xmldoc2.CreateElement("Data");
                    index_S++;
                }
                else
                {
                    Daughter = xmldoc1.CreateElement("Data");
                    index_B++;
                }
                sData = rowtemp["Barcode"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("Code", sData);
                // CorpOrderID takes Bill as stored, while Barcode, Optime and Comrade are trimmed.
                sData = rowtemp["Bill"].ToString();
                Daughter.SetAttribute("CorpOrderID", sData);
                sData = rowtemp["Operator"].ToString();
                Daughter.SetAttribute("Actor", sData);
                sData = rowtemp["Optime"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("ActDate", sData);
                // sData is set to "0" just before the test, so WrongCode is written as "false" for
                // every row.
                sData = "0";
                if (sData.Equals("1"))
                    Daughter.SetAttribute("WrongCode", "true");
                else
                    Daughter.SetAttribute("WrongCode", "false");
                // FromCorpID comes from the Comrade column; the warehouse-out writer puts the same
                // column into ToCorpID instead.
                sData = rowtemp["Comrade"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("FromCorpID", sData);
                if (tmp_dca_product_format.Equals("2"))
                {
                    Father2.AppendChild(Daughter);
                }
                else
                {
                    Father1.AppendChild(Daughter);
                }
                index++;
            }
            //循环检查完毕保存
            if (index_B > 0)
            {
                xmldoc1.Save(spath);
            }
            if (index_S > 0)
            {
                xmldoc2.Save(spath_S);
            }
            // The input path is returned whether or not any file was saved, and the _S name is
            // never returned. The result alone does not show which files were written.
            return sfilepathnameto;
            #endregion
        }
        #endregion

        #region 出库-药监局要求的规范
        //出库-药监局要求的规范
        private System.Xml.XmlElement writeXMLWareHouseOutSchema(string possn, System.Xml.XmlDocument xmldoc)
        {
            //创建节点
            //xml文档声明
            System.Xml.XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // Same skeleton as the warehouse-in helper but with a SalesWareHouseOut event whose
            // main action is WareHouseOut. It too needs an empty document.
            xmldoc.AppendChild(xmldecl);
            System.Xml.XmlElement parent = xmldoc.CreateElement("Document");
            parent.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            parent.SetAttribute("xsi:noNamespaceSchemaLocation", "终端接口XML Schema-3.0.xsd");
            parent.SetAttribute("SN", possn);
            parent.SetAttribute("Version", "3.0");
            parent.SetAttribute("License", "1");
            xmldoc.AppendChild(parent);
            //创建节点
            System.Xml.XmlElement RootEvents = null;
            RootEvents = xmldoc.CreateElement("Events");
            parent.AppendChild(RootEvents);
            System.Xml.XmlElement Mother;
            System.Xml.XmlElement Father;
            Mother = xmldoc.CreateElement("Event");
            Mother.SetAttribute("Name", "SalesWareHouseOut");
            Mother.SetAttribute("MainAction", "WareHouseOut");
            RootEvents.AppendChild(Mother);
            //创建节点
            Father = xmldoc.CreateElement("DataField");
            Mother.AppendChild(Father);

            return Father;
        }

        /// <summary>
        /// Mirrors ConverXMLWareHouseIn, including the two-document split, the _S path rule and
        /// saving only non-empty documents. Its Data elements carry ToCorpID and have no WrongCode
        /// attribute.
        /// </summary>
        private string ConverXMLWareHouseOut(string possn,DataTable dtData, string sfilepathnameto)
        {
            string spath = sfilepathnameto.Replace(".XML", ".XML");
            string spath_S = sfilepathnameto.Replace(".XML", "_S.XML");
            #region XML段
            System.Xml.XmlElement Father1 = null;
            System.Xml.XmlElement Father2 = null;
            System.Xml.XmlElement Daughter = null;

            System.Xml.XmlDocument xmldoc1 = new System.Xml.XmlDocument();
            Father1 = writeXMLWareHouseOutSchema(possn, xmldoc1);
            System.Xml.XmlDocument xmldoc2 = new System.Xml.XmlDocument();
            Father2 = writeXMLWareHouseOutSchema(possn, xmldoc2);

            Encoding encode = Encoding.Default;
            string sData;
            int index = 0;
            int index_B = 0;
            int index_S = 0;
            // As in the warehouse-in writer, the flag stays "1", so every row goes to xmldoc1 and
            // only spath is written.
            string tmp_dca_product_format = "1";
            foreach (System.Data.DataRow rowtemp in dtData.Rows)
            {
                if (tmp_dca_product_format.Equals("2"))
                {
                    Daughter = xmldoc2.CreateElement("Data");
                    index_S++;
                }
                else
                {
                    Daughter = xmldoc1.CreateElement("Data");
                    index_B++;
                }
                sData = rowtemp["Barcode"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("Code", sData);
                sData = rowtemp["Bill"].ToString();
                Daughter.SetAttribute("CorpOrderID", sData);
                sData = rowtemp["Operator"].ToString();
                Daughter.SetAttribute("Actor", sData);
                sData = rowtemp["Optime"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("ActDate", sData);
                sData = rowtemp["Comrade"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("ToCorpID", sData);
                if (tmp_dca_product_format.Equals("2"))
                {
                    Father2.AppendChild(Daughter);
                }
                else
                {
                    Father1.AppendChild(Daughter);
                }
                index++;
            }
            //循环检查完毕保存
            if (index_B > 0)
            {
                xmldoc1.Save(spath);
            }
            if (index_S > 0)
            {
                xmldoc2.Save(spath_S);
            }
            return sfilepathnameto;
            #endregion
        }
        #endregion

        #region 库存抽点-药监局要求的规范
        /// <summary>
        /// Stock count file in the version 2.0.2 layout with a CodePD event; each row becomes a
        /// Data element with Code, Actor and ActDate. ConverDataFormat also uses it for any
        /// unrecognised file type code.
        /// </summary>
        private string ConverXMLWareHousePD(string possn,DataTable dtData, string sfilepathnameto)
        {
            string spath = sfilepathnameto;
            #region XML段
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            //xml文档声明
            System.Xml.XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建节点
            System.Xml.XmlElement parent = xmldoc.CreateElement("Document");
            parent.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            parent.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            parent.SetAttribute("SN", possn);
            parent.SetAttribute("Version", "2.0.2");
            parent.SetAttribute("License", "1");
            xmldoc.AppendChild(parent);
            //创建节点
            System.Xml.XmlElement RootEvents = null;
            RootEvents = xmldoc.CreateElement("Events");
            parent.AppendChild(RootEvents);
            Encoding encode = Encoding.Default;
            string sData;
            System.Xml.XmlElement Mother;
            System.Xml.XmlElement Father;
            System.Xml.XmlElement Daughter;
            Mother = xmldoc.CreateElement("Event");
            Mother.SetAttribute("Name", "CodePD");
            Mother.SetAttribute("MainAction", "CodePD");
            RootEvents.AppendChild(Mother);
            //创建节点
            Father = xmldoc.CreateElement("DataField");
            Mother.AppendChild(Father);
            int index = 0;
            // Rows are written in table order with no de-duplication, so a barcode scanned twice
            // appears twice.
            foreach (System.Data.DataRow rowtemp in dtData.Rows)
            {
                Daughter = xmldoc.CreateElement("Data");
                sData = rowtemp["Barcode"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("Code", sData);                
                sData = rowtemp["Operator"].ToString();
                Daughter.SetAttribute("Actor", sData);
                sData = rowtemp["Optime"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("ActDate", sData);
                Father.AppendChild(Daughter);
                index++;
            }
            xmldoc.Save(spath);
            return sfilepathnameto;
            #endregion
        }
        #endregion

        #region 老的标准 2012-9-4
        /// <summary>
        /// Writes a single-file stock-in layout. The Event sits directly under Document with no
        /// Events wrapper, a Bill element carries header values taken from the first row only, and
        /// the Data elements are nested inside that Bill.
        /// </summary>
        private string ConverXMLStockIn(string possn, DataTable dtData, string sfilepathnameto)
        {
            string spath = sfilepathnameto;
            #region XML段
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            //xml文档声明
            System.Xml.XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建节点
            System.Xml.XmlElement parent = xmldoc.CreateElement("Document");
            parent.SetAttribute("xmlns:xsi", "http://www1.drugadmin.com");
            parent.SetAttribute("SN", possn);
            parent.SetAttribute("Version", "3.0");
            parent.SetAttribute("License", "00000-000000-000");
            xmldoc.AppendChild(parent);

            Encoding encode = Encoding.Default;
            string sData;
            System.Xml.XmlElement Mother;
            System.Xml.XmlElement Father;
            System.Xml.XmlElement Daughter;
            //入库条码数据
            Mother = xmldoc.CreateElement("Event");
            Mother.SetAttribute("ID", "StockIn");
            parent.AppendChild(Mother);
            //单据信息
            Daughter = xmldoc.CreateElement("Bill");
            Daughter.SetAttribute("Name", "102");
            // The header reads dtData.Rows[0], so an empty table throws IndexOutOfRangeException
            // before anything is saved. The Bill, Remark2, Operator, Optime and Stock values of
            // later rows are not written.
            Daughter.SetAttribute("BillID", dtData.Rows[0]["Bill"].ToString());
            Daughter.SetAttribute("CorpOrderID", dtData.Rows[0]["Remark2"].ToString());
            Daughter.SetAttribute("Actor", dtData.Rows[0]["Operator"].ToString());
            Daughter.SetAttribute("ActDate", dtData.Rows[0]["Optime"].ToString());
            Daughter.SetAttribute("FromCorpID", dtData.Rows[0]["Stock"].ToString());
            Daughter.SetAttribute("Comment", "");
            Mother.AppendChild(Daughter);

            //创建节点
            Father = xmldoc.CreateElement("DataField");
            // DataField hangs under the Bill. Daughter is then reused for each Data row, which
            // does not detach the Bill already appended to the event.
            Daughter.AppendChild(Father);
            int index = 0;
            foreach (System.Data.DataRow rowtemp in dtData.Rows)
            {
                Daughter = xmldoc.CreateElement("Data");
                sData = rowtemp["Barcode"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("Code", sData);
                Daughter.SetAttribute("UpperCorpOrderID", "");
                Father.AppendChild(Daughter);
                index++;
            }
            xmldoc.Save(spath);
            return sfilepathnameto;
            #endregion
        }
        /// <summary>
        /// Stock-out layout built like ConverXMLStockIn, with a StockOut event and a Bill header
        /// from the first row but no FromCorpID. Each Data also carries CustomerID from Comrade and
        /// a fixed CustomerIDType.
        /// </summary>
        private string ConverXMLStockOut(string possn,DataTable dtData, string sfilepathnameto)
        {
            string spath = sfilepathnameto;
            #region XML段
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            //xml文档声明
            System.Xml.XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建节点
            System.Xml.XmlElement parent = xmldoc.CreateElement("Document");
            parent.SetAttribute("xmlns:xsi", "http://www1.drugadmin.com");
            parent.SetAttribute("SN", possn);
            parent.SetAttribute("Version", "3.0");
            parent.SetAttribute("License", "00000-000000-000");
            xmldoc.AppendChild(parent);            

            Encoding encode = Encoding.Default;
            string sData;
            System.Xml.XmlElement Mother;
            System.Xml.XmlElement Father;
            System.Xml.XmlElement Daughter;
            Mother = xmldoc.CreateElement("Event");
            Mother.SetAttribute("ID", "StockOut");
            parent.AppendChild(Mother);
            //单据信息
            Daughter = xmldoc.CreateElement("Bill");
            Daughter.SetAttribute("Name", "323");
            // As in the stock-in writer, an empty table throws here because the header reads row
            // 0.
            Daughter.SetAttribute("BillID", dtData.Rows[0]["Bill"].ToString());
            Daughter.SetAttribute("CorpOrderID", dtData.Rows[0]["Remark2"].ToString());
            Daughter.SetAttribute("Actor", dtData.Rows[0]["Operator"].ToString());
            Daughter.SetAttribute("ActDate", dtData.Rows[0]["Optime"].ToString());
            Daughter.SetAttribute("Comment", "");
            Mother.AppendChild(Daughter);
            //创建节点
            Father = xmldoc.CreateElement("DataField");
            Daughter.AppendChild(Father);
            int index = 0;
            foreach (System.Data.DataRow rowtemp in dtData.Rows)
            {
                Daughter = xmldoc.CreateElement("Data");
                sData = rowtemp["Barcode"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("Code", sData);
                sData = rowtemp["Comrade"].ToString();
                sData = sData.Trim();
                Daughter.SetAttribute("CustomerID", sData);
                Daughter.SetAttribute("CustomerIDType", "9");
                Father.AppendChild(Daughter);
                index++;
            }
            xmldoc.Save(spath);
            return sfilepathnameto;
            #endregion
        }
        #endregion

        /// <summary>
        /// Dispatches on filetype: 1 warehouse-in, 2 warehouse-out, 3 stock count, 4 code destroy,
        /// 5 code replace. Its argument order differs from the writers', which take possn first. On
        /// success it returns filename. On any exception, including a missing column or an
        /// unwritable path, it returns an empty string, so "" marks failure.
        /// </summary>
        public string ConverDataFormat(int filetype, DataTable dtData, string filename, string possn)
        {
            string ret = string.Empty;
            try
            {
                switch (filetype)
                {
                    case 1:
                        ret = ConverXMLWareHouseIn(possn,dtData, filename);
                        break;
                    case 2:
                        ret = ConverXMLWareHouseOut(possn,dtData, filename);
                        break;
                    case 3:
                        ret = ConverXMLWareHousePD(possn,dtData, filename);
                        break;
                    case 4:
                        ret = ConverXMLCodeDestory(possn,dtData, filename);
                        break;
                    case 5:
                        ret = ConverXMLCodeReplace(possn,dtData, filename);
                        break;
                    // Any other code, for example 0 or 6, produces a stock count file without
                    // signalling anything.
                    default:
                        ret = ConverXMLWareHousePD(possn,dtData, filename);
                        break;
                }
                
                return ret;
            }
            catch (Exception)
            {
                // The exception is discarded without logging, so the empty string is the only sign
                // of failure.
                ret = "";
                return ret;
            }
        }
    }
}
