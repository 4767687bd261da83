/*
 * Turns rows of a DataTable into XML event files for a terminal interface and writes them to disk.
 * One of two public dispatchers picks a private builder from an integer file type. Each builder
 * creates an XmlDocument with a Document root carrying SN, Version and License, an Events element,
 * one Event naming the action, and a DataField holding one Data element per table row, then saves
 * it to the given path. The stock-in and stock-out builders get their skeleton from a shared
 * helper and can fill two documents, the second saved under a name ending in _S.XML. No state is
 * kept between calls, and any exception inside a builder reaches the caller only as an empty
 * string from the dispatcher.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Xml;
namespace Control.DORREVIK
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls; each call builds and saves
    /// its own documents.
    /// </summary>
    public class ClsDrugAdminIntf
    {
        public ClsDrugAdminIntf(){}

        //发送XML销毁
        private string ConverXMLCodeDestory(string possn, DataTable dtData, string sfilepathnameto)
        {
            // Writes a CodeDestory event with one Data element per row: trimmed Barcode as Code,
            // Operator as Actor and trimmed Optime as ActDate. The file is saved even when the
            // table has no rows, giving an empty DataField, and the path passed in is returned
            // unchanged. A missing Barcode, Operator or Optime column makes the DataRow indexer
            // throw, which the dispatcher turns into an empty string.
            string sFileName = sfilepathnameto;
            XmlDocument xmldoc = new XmlDocument();
            //创建类型声明节点  
            XmlDeclaration xmldecl;
            // The declaration must be the document's first node, so it is appended before the
            // root; Save also takes its UTF-8 encoding from it.
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建根节点  
            XmlElement root = xmldoc.CreateElement("Document");

            // Set as plain attributes, these become namespace declarations on the root when saved;
            // the 2.0.2 files declare xsi and xsd, unlike the 3.0 skeletons further down.
            root.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            root.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            //采样机ID
            root.SetAttribute("SN", possn);
            //版本
            root.SetAttribute("Version", "2.0.2");
            //授权码
            root.SetAttribute("License", "1");
            xmldoc.AppendChild(root);
            XmlElement xmlelement = null;
            xmlelement = xmldoc.CreateElement("Events");
            root.AppendChild(xmlelement);
            Encoding encrold = Encoding.Default;


            string val;
            XmlElement xmlevent = null;
            XmlElement xmlfield = null;
            XmlElement xmlelementson = null;
            //<!-- 事件节点 -->
            xmlevent = xmldoc.CreateElement("Event");
            xmlevent.SetAttribute("Name", "CodeDestory");
            xmlevent.SetAttribute("MainAction", "CodeDestory");
            xmlelement.AppendChild(xmlevent);
            //<!-- 数据记录套 -->
            xmlfield = xmldoc.CreateElement("DataField");
            xmlevent.AppendChild(xmlfield);

            int rowitem = 0;
            DataRow rw;
            for (int r = 0; r < dtData.Rows.Count; r++)
            {
                rw = dtData.Rows[r];


                xmlelementson = xmldoc.CreateElement("Data");

                #region 设置Data节点的属性值
                //<!-- 原始条码 -->
                val = rw["Barcode"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("Code", val);

                //<!-- 操作人 -->
                val = rw["Operator"].ToString();
                xmlelementson.SetAttribute("Actor", val);

                //<!-- 操作时间 格式：yyyy-MM-dd HH:mm:ss -->
                val = rw["Optime"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("ActDate", val);
                #endregion

                xmlfield.AppendChild(xmlelementson);
                rowitem++;
            }
            // Save overwrites any existing file at that path; a bad path or missing directory
            // throws here and nothing is written.
            xmldoc.Save(sFileName);
            return sfilepathnameto;
        }

        /// <summary>
        /// Same layout as the CodeDestory builder but with a CodeReplace event. Each Data element
        /// carries two codes: SourceCode from the trimmed Barcode column and ReplaceCode from the
        /// trimmed batch column. An empty table still produces a saved file with an empty
        /// DataField.
        /// </summary>
        private string ConverXMLCodeReplace(string possn, DataTable dtData, string sfilepathnameto)
        {
            string sFileName = sfilepathnameto;
            XmlDocument xmldoc = new XmlDocument();
            //创建类型声明节点  
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建根节点  
            XmlElement root = xmldoc.CreateElement("Document");

            root.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            root.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            //采样机ID
            root.SetAttribute("SN", possn);
            //版本
            root.SetAttribute("Version", "2.0.2");
            //授权码
            root.SetAttribute("License", "1");
            xmldoc.AppendChild(root);
            XmlElement xmlelement = null;
            xmlelement = xmldoc.CreateElement("Events");
            root.AppendChild(xmlelement);
            Encoding encrold = Encoding.Default;


            string val;
            XmlElement xmlevent = null;
            XmlElement xmlfield = null;
            XmlElement xmlelementson = null;
            //<!-- 事件节点 -->
            xmlevent = xmldoc.CreateElement("Event");
            xmlevent.SetAttribute("Name", "CodeReplace");
            xmlevent.SetAttribute("MainAction", "CodeReplace");
            xmlelement.AppendChild(xmlevent);
            //<!-- 数据记录套 -->
            xmlfield = xmldoc.CreateElement("DataField");
            xmlevent.AppendChild(xmlfield);

            int rowitem = 0;
            DataRow rw;
            for (int r = 0; r < dtData.Rows.Count; r++)
            {
                rw = dtData.Rows[r];


                xmlelementson = xmldoc.CreateElement("Data");

                #region 设置Data节点的属性值
                //<!-- 原始条码 -->
                val = rw["Barcode"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("SourceCode", val);

                //<!-- 新条码 -->
                val = rw["batch"].ToString();
                val = val.Trim();

                xmlelementson.SetAttribute("ReplaceCode", val);

                //<!-- 操作人 -->
                val = rw["Operator"].ToString();
                xmlelementson.SetAttribute("Actor", val);

                //<!-- 操作时间 格式：yyyy-MM-dd HH:mm:ss -->
                val = rw["Optime"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("ActDate", val);
                #endregion

                xmlfield.AppendChild(xmlelementson);
                rowitem++;
            }
            xmldoc.Save(sFileName);
            return sfilepathnameto;
        }

        /// <summary>
        /// Builds the 3.0 stock-in skeleton inside the given document and returns its empty
        /// DataField for the caller to fill. The skeleton is Document, then Events, then one
        /// PurchaseWareHouseIn event with MainAction WareHouseIn. The document must be new: a
        /// second call on the same XmlDocument appends another declaration and root, which
        /// XmlDocument rejects with an exception.
        /// </summary>
        private XmlElement writeXMLWareHouseInSchema(string possn, XmlDocument xmldoc)
        {
            XmlElement returnvalue;
            //创建类型声明节点  
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建根节点  
            XmlElement root = xmldoc.CreateElement("Document");

            root.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // Version 3.0 files name a schema file through noNamespaceSchemaLocation instead of
            // declaring the xsd namespace as the 2.0.2 files do.
            root.SetAttribute("xsi:noNamespaceSchemaLocation", "终端接口XML Schema-3.0.xsd");
            //采样机ID
            root.SetAttribute("SN", possn);
            //版本
            root.SetAttribute("Version", "3.0");
            //授权码
            root.SetAttribute("License", "1");
            xmldoc.AppendChild(root);
            XmlElement xmlelement = null;
            xmlelement = xmldoc.CreateElement("Events");
            root.AppendChild(xmlelement);
            XmlElement xmlevent = null;
            //<!-- 事件节点 -->
            xmlevent = xmldoc.CreateElement("Event");
            xmlevent.SetAttribute("Name", "PurchaseWareHouseIn");
            xmlevent.SetAttribute("MainAction", "WareHouseIn");
            xmlelement.AppendChild(xmlevent);
            returnvalue = xmldoc.CreateElement("DataField");
            xmlevent.AppendChild(returnvalue);
            return returnvalue;
        }


        /// <summary>
        /// Fills up to two stock-in documents from the table and saves each only if it received
        /// rows. For C:\out\in.XML the files are C:\out\in.XML and C:\out\in_S.XML. Replace is
        /// case-sensitive, so for in.xml both names stay in.xml. With zero rows neither file is
        /// written, yet the path is still returned, so the result alone does not show whether a
        /// file exists.
        /// </summary>
        private string ConverXMLWareHouseIn(string possn, DataTable dtData, string sfilepathnameto)
        {
            // Replacing .XML with itself leaves the name as given.
            string sFileName = sfilepathnameto.Replace(".XML", ".XML");
            string sFileName_S = sfilepathnameto.Replace(".XML", "_S.XML");
            XmlElement xmlfield = null;
            XmlElement xmlfield_S = null;
            XmlElement xmlelementson = null;
            XmlDocument xmldoc = new XmlDocument();
            // Each skeleton lives in its own XmlDocument and the returned DataField belongs to it.
            // Data elements must be created by the same document before they are appended, which
            // is why the loop creates them from xmldoc_s or xmldoc.
            xmlfield = writeXMLWareHouseInSchema(possn, xmldoc);
            XmlDocument xmldoc_s = new XmlDocument();
            xmlfield_S = writeXMLWareHouseInSchema(possn, xmldoc_s);

            Encoding encrold = Encoding.Default;


            string val;
            #region 加数据流
            int rowitem = 0;
            int rowitem_s = 0; int rowitem_n = 0;
            // sfrist chooses the target document per row: "2" sends a row to the _S document, and
            // any other value sends it to the primary one. It is set to "1" and not changed in the
            // loop, so every row lands in the primary document and rowitem_n equals the row count.
            string sfrist = "1";
            DataRow rw;
            for (int r = 0; r < dtData.Rows.Count; r++)
            {
                rw = dtData.Rows[r];
                if (sfrist.Equals("2"))
                {
                    xmlelementson = xmldoc_s.CreateElement("Data");
                    rowitem_s++;
                }
                else
                {
                    xmlelementson = xmldoc.CreateElement("Data");
                    rowitem_n++;
                }
                #region [写入属性]
                //<!-- 原始条码 -->
                val = rw["Barcode"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("Code", val);

                //<!-- 订单号 -->
                val = rw["Bill"].ToString();
                xmlelementson.SetAttribute("CorpOrderID", val);

                //<!-- 操作人 -->
                val = rw["Operator"].ToString();
                xmlelementson.SetAttribute("Actor", val);

                //<!-- 操作时间 格式：yyyy-MM-dd HH:mm:ss -->
                val = rw["Optime"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("ActDate", val);
                //<!-- wrongcode值为true或false ，true时，此码为手工录入。 -->
                val = "0";
                if (val.Equals("1"))
                {
                    xmlelementson.SetAttribute("WrongCode", "true");
                }
                else
                {
                    xmlelementson.SetAttribute("WrongCode", "false");
                }


                //<!-- 供应商企业ID
                val = rw["Comrade"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("FromCorpID", val);
                #endregion

                // This must match the branch that created the element; appending it to the other
                // document's DataField throws because the node belongs to a different XmlDocument.
                if (sfrist.Equals("2"))
                {
                    xmlfield_S.AppendChild(xmlelementson);
                }
                else
                {
                    xmlfield.AppendChild(xmlelementson);
                }
                rowitem++;
            }
            #endregion
            // Only documents that received rows are saved, so no file with an empty DataField is
            // written. The primary file is saved first, so a failure on the _S save leaves the
            // primary file on disk while the dispatcher returns an empty string.
            if (rowitem_n > 0)
            {
                xmldoc.Save(sFileName);
            }
            if (rowitem_s > 0)
            {
                xmldoc_s.Save(sFileName_S);
            }

            return sfilepathnameto;
        }

        /// <summary>
        /// Stock-out counterpart of the stock-in skeleton helper, differing only in the
        /// SalesWareHouseOut event with MainAction WareHouseOut; it also needs a new document on
        /// each call.
        /// </summary>
        private XmlElement writeXMLWareHouseOutSchema(string possn, XmlDocument xmldoc)
        {
            XmlElement returnvalue;
            //创建类型声明节点  
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建根节点  
            XmlElement root = xmldoc.CreateElement("Document");
            root.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            root.SetAttribute("xsi:noNamespaceSchemaLocation", "终端接口XML Schema-3.0.xsd");
            //采样机ID
            root.SetAttribute("SN", possn);
            //版本
            root.SetAttribute("Version", "3.0");
            //授权码
            root.SetAttribute("License", "1");
            xmldoc.AppendChild(root);
            XmlElement xmlelement = null;
            xmlelement = xmldoc.CreateElement("Events");
            root.AppendChild(xmlelement);


            XmlElement xmlevent = null;
            //<!-- 事件节点 -->
            xmlevent = xmldoc.CreateElement("Event");
            xmlevent.SetAttribute("Name", "SalesWareHouseOut");
            xmlevent.SetAttribute("MainAction", "WareHouseOut");
            xmlelement.AppendChild(xmlevent);
            returnvalue = xmldoc.CreateElement("DataField");
            xmlevent.AppendChild(returnvalue);
            return returnvalue;
        }

        /// <summary>
        /// Mirrors the stock-in builder, with the same _S naming, the same routing through sfrist
        /// and the same skip of empty documents. It uses the stock-out skeleton, writes no
        /// WrongCode and records Comrade as ToCorpID.
        /// </summary>
        private string ConverXMLWareHouseOut(string possn, DataTable dtData, string sfilepathnameto)
        {
            string sFileName = sfilepathnameto.Replace(".XML", ".XML");
            string sFileName_S = sfilepathnameto.Replace(".XML", "_S.XML");
            XmlElement xmlfield = null;
            XmlElement xmlfield_S = null;
            XmlElement xmlelementson = null;
            XmlDocument xmldoc = new XmlDocument();
            xmlfield = writeXMLWareHouseOutSchema(possn, xmldoc);
            XmlDocument xmldoc_s = new XmlDocument();
            xmlfield_S = writeXMLWareHouseOutSchema(possn, xmldoc_s);

            Encoding encrold = Encoding.Default;


            string val;
            #region 加数据流
            int rowitem = 0;
            int rowitem_s = 0; int rowitem_n = 0;
            string sfrist = "1";
            DataRow rw;
            for (int r = 0; r < dtData.Rows.Count; r++)
            {
                rw = dtData.Rows[r];
                if (sfrist.Equals("2"))
                {
                    xmlelementson = xmldoc_s.CreateElement("Data");
                    rowitem_s++;
                }
                else
                {
                    xmlelementson = xmldoc.CreateElement("Data");
                    rowitem_n++;
                }
                #region [写入属性]
                //原始条码
                val = rw["Barcode"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("Code", val);

                //订单号
                val = rw["Bill"].ToString();
                xmlelementson.SetAttribute("CorpOrderID", val);

                //操作人
                val = rw["Operator"].ToString();
                xmlelementson.SetAttribute("Actor", val);

                //操作时间
                val = rw["Optime"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("ActDate", val);

                val = rw["Comrade"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("ToCorpID", val);
                #endregion
                if (sfrist.Equals("2"))
                {
                    xmlfield_S.AppendChild(xmlelementson);
                }
                else
                {
                    xmlfield.AppendChild(xmlelementson);
                }
                rowitem++;
            }
            #endregion
            if (rowitem_n > 0)
            {
                xmldoc.Save(sFileName);
            }
            if (rowitem_s > 0)
            {
                xmldoc_s.Save(sFileName_S);
            }

            return sfilepathnameto;
        }

        /// <summary>
        /// Writes a CodePD event in the 2.0.2 layout with Code, Actor and ActDate per row, the same
        /// attributes as the CodeDestory builder. Both dispatchers fall back to it for unrecognised
        /// types, and it saves a file even for an empty table.
        /// </summary>
        private string ConverXMLWareHousePD(string possn, DataTable dtData, string sfilepathnameto)
        {
            string sFileName = sfilepathnameto;
            XmlDocument xmldoc = new XmlDocument();
            //创建类型声明节点  
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            //创建根节点  
            XmlElement root = xmldoc.CreateElement("Document");
            root.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            root.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            //采样机ID
            root.SetAttribute("SN", possn);
            //版本
            root.SetAttribute("Version", "2.0.2");
            //授权码
            root.SetAttribute("License", "1");
            xmldoc.AppendChild(root);
            XmlElement xmlelement = null;
            xmlelement = xmldoc.CreateElement("Events");
            root.AppendChild(xmlelement);
            Encoding encrold = Encoding.Default;


            string val;
            XmlElement xmlevent = null;
            XmlElement xmlfield = null;
            XmlElement xmlelementson = null;
            //<!-- 事件节点 -->
            xmlevent = xmldoc.CreateElement("Event");
            xmlevent.SetAttribute("Name", "CodePD");
            xmlevent.SetAttribute("MainAction", "CodePD");
            xmlelement.AppendChild(xmlevent);
            //<!-- 数据记录套 -->
            xmlfield = xmldoc.CreateElement("DataField");
            xmlevent.AppendChild(xmlfield);

            int rowitem = 0;
            DataRow rw;
            for (int r = 0; r < dtData.Rows.Count; r++)
            {
                rw = dtData.Rows[r];


                xmlelementson = xmldoc.CreateElement("Data");

                #region 设置Data节点的属性值
                //<!-- 原始条码 -->
                val = rw["Barcode"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("Code", val);

                //<!-- 操作人 -->
                val = rw["Operator"].ToString();
                xmlelementson.SetAttribute("Actor", val);

                //<!-- 操作时间 格式：yyyy-MM-dd HH:mm:ss -->
                val = rw["Optime"].ToString();
                val = val.Trim();
                xmlelementson.SetAttribute("ActDate", val);

                #endregion

                xmlfield.AppendChild(xmlelementson);
                rowitem++;
            }
            xmldoc.Save(sFileName);
            return sfilepathnameto;
        }

        /// <summary>
        /// 生成企业标准数据格式
        /// </summary>
        /// <param name="filetype"></param>
        /// <param name="dtData"></param>
        /// <param name="filename"></param>
        /// <param name="possn"></param>
        /// <returns></returns>
        public string ConverDataFormat9800(int filetype, DataTable dtData, string filename, string possn)
        {
            // Uses its own numbering: 2 stock-in, 3 CodePD, 4 stock-out, anything else CodePD, so
            // destroy and replace cannot be reached from here. For example, filetype 1 gives a
            // CodePD file here but a stock-in file through ConverDataFormat.
            string file = string.Empty;
            try
            {
                switch (filetype)
                {
                    case 2: file = ConverXMLWareHouseIn(possn, dtData, filename);//生成XML文件
                        break;
                    case 3: file = ConverXMLWareHousePD(possn, dtData, filename);//盘点生成文件
                        break;
                    case 4: file = ConverXMLWareHouseOut(possn, dtData, filename);//生成XML文件
                        break;
                    default: file = ConverXMLWareHousePD(possn, dtData, filename); break;
                }
                return file;
            }
            catch (Exception)
            {
                // Any exception from a builder, such as a missing column, a null table or a failed
                // save, is swallowed and reported only as an empty string; a file may already be
                // on disk by then.
                return file = "";
            }

        }

        /// <summary>
        /// 生成企业标准数据格式
        /// </summary>
        /// <param name="filetype"></param>
        /// <param name="dtData"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string ConverDataFormat(int filetype, DataTable dtData, string filename, string possn)
        {
            // Main numbering: 1 stock-in, 2 stock-out, 3 CodePD, 4 CodeDestory, 5 CodeReplace,
            // anything else CodePD. Success returns the filename argument and failure returns an
            // empty string. For types 1 and 2 the actual files on disk may be filename, its _S
            // variant, or neither when the table had no rows.
            string file = string.Empty;
            try
            {
                switch (filetype)
                {
                    case 1: file = ConverXMLWareHouseIn(possn, dtData, filename);//生成XML文件
                        break;
                    case 2: file = ConverXMLWareHouseOut(possn, dtData, filename);//生成XML文件
                        break;
                    case 3: file = ConverXMLWareHousePD(possn, dtData, filename);//盘点生成文件
                        break;
                    case 4: file = ConverXMLCodeDestory(possn, dtData, filename);//销毁
                        break;
                    case 5: file = ConverXMLCodeReplace(possn, dtData, filename);//替换
                        break;
                    default: file = ConverXMLWareHousePD(possn, dtData, filename); break;
                }
                return file;
            }
            catch (Exception)
            {
                return file = "";
            }

        }
    }

}
