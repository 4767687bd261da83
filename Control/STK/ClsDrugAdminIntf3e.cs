/*
 * Turns the rows of a DataTable into XML files that each describe one barcode event: stock in,
 * stock out, a count, a code destroy or a code replace. The public ConverDataFormat picks a
 * private builder by an integer file type and passes it the table, the target path and an SN
 * value. It returns the path, or an empty string when any step throws. Each builder makes a fresh
 * XmlDocument, writes a Document root carrying SN, Version and License, nests event and DataField
 * elements under it, adds one Data element per row and saves. The warehouse in and out builders
 * fill caller-supplied documents through schema helpers that return the DataField element, and
 * they can split rows over two files.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;

using System.Xml;

namespace Control.STK
{
    /// <summary>
    /// Declares no fields, so one instance can serve any number of conversions, and each method
    /// works only on its arguments and the XmlDocuments it creates.
    /// </summary>
    public class ClsDrugAdminIntf3e
    {
        public ClsDrugAdminIntf3e()
        { }
        /// <summary>
        /// Writes a version 2.0.2 document with a single CodeDestory event. Its DataField holds one
        /// Data element per row in table order, with the trimmed Barcode as Code, Operator as Actor
        /// and the trimmed Optime as ActDate. A table with no rows still produces a saved file with
        /// an empty DataField. A missing column throws ArgumentException, and a null table throws
        /// NullReferenceException; ConverDataFormat turns either into an empty string.
        /// </summary>
        private string ConverXMLCodeDestory(string possn, DataTable dtData, string sfilepathnameto)
        {
            string sfilepathname = sfilepathnameto;


            XmlDocument xmlInput = new XmlDocument();
            // The declaration is appended before the root because XmlDocument requires it to be
            // the first node, and appending it after an element throws.
            XmlDeclaration xmlInputDeclaration = xmlInput.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlInput.AppendChild(xmlInputDeclaration);

            // The root carries the xsi and xsd namespace declarations as ordinary attributes,
            // followed by the caller's SN and the fixed Version and License values.
            XmlElement xmlInputDocument = xmlInput.CreateElement("Document");
            xmlInputDocument.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            xmlInputDocument.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            xmlInputDocument.SetAttribute("SN", possn);
            xmlInputDocument.SetAttribute("Version", "2.0.2");
            xmlInputDocument.SetAttribute("License", "1");
            xmlInput.AppendChild(xmlInputDocument);

            XmlElement xmlInputEvents = null;
            xmlInputEvents = xmlInput.CreateElement("Events");
            xmlInputDocument.AppendChild(xmlInputEvents);
            Encoding code = Encoding.Default;
            string datastring;

            XmlElement xmlInputEvent = null;
            XmlElement xmlInputXMLDataField = null;
            XmlElement xmlInputXMLData = null;

            // Only one Event element is created, so every row of the table lands under the same
            // CodeDestory action.
            xmlInputEvent = xmlInput.CreateElement("Event");
            xmlInputEvent.SetAttribute("Name", "CodeDestory");
            xmlInputEvent.SetAttribute("MainAction", "CodeDestory");
            xmlInputEvents.AppendChild(xmlInputEvent);

            xmlInputXMLDataField = xmlInput.CreateElement("DataField");
            xmlInputEvent.AppendChild(xmlInputXMLDataField);

            int iRecord = 0;
            // Rows are written in the order the DataTable enumerates them; no sorting or duplicate
            // check is done, so a barcode listed twice appears twice in the file.
            foreach (DataRow dr in dtData.Rows)
            {
                xmlInputXMLData = xmlInput.CreateElement("Data");
                // A DBNull cell turns into an empty string through ToString, so null values become
                // empty attributes rather than errors.
                datastring = dr["Barcode"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("Code", datastring);        //条码
                // Operator is written without trimming, unlike Barcode and Optime, so any padding
                // in that column reaches the file unchanged.
                datastring = dr["Operator"].ToString();
                xmlInputXMLData.SetAttribute("Actor", datastring);  //操作员编号
                // If the column holds DateTime values, ToString formats them with the current
                // culture's date and time pattern.
                datastring = dr["Optime"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("ActDate", datastring);  //销毁时间
                xmlInputXMLDataField.AppendChild(xmlInputXMLData);
                iRecord = iRecord + 1;
            }

            // Save overwrites any existing file at the path. Because the declaration names UTF-8,
            // the file is written in UTF-8.
            xmlInput.Save(sfilepathname);
            return sfilepathnameto;
        }
        /// <summary>
        /// Uses the same version 2.0.2 shell as the destroy builder, but with a CodeReplace event.
        /// Each Data element pairs the replaced code with the code replacing it, plus the operator
        /// and the time. The path it was given is returned unchanged after saving.
        /// </summary>
        private string ConverXMLCodeReplace(string possn, DataTable dtData, string sfilepathnameto)
        {
            string sfilepathname = sfilepathnameto;

            XmlDocument xmlInput = new XmlDocument();
            XmlDeclaration xmlInputDeclaration = xmlInput.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlInput.AppendChild(xmlInputDeclaration);

            XmlElement xmlInputDocument = xmlInput.CreateElement("Document");
            xmlInputDocument.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            xmlInputDocument.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            xmlInputDocument.SetAttribute("SN", possn);
            xmlInputDocument.SetAttribute("Version", "2.0.2");
            xmlInputDocument.SetAttribute("License", "1");
            xmlInput.AppendChild(xmlInputDocument);

            XmlElement xmlInputEvents = null;
            xmlInputEvents = xmlInput.CreateElement("Events");
            xmlInputDocument.AppendChild(xmlInputEvents);
            Encoding code = Encoding.Default;
            string datastring;

            XmlElement xmlInputEvent = null;
            XmlElement xmlInputXMLDataField = null;
            XmlElement xmlInputXMLData = null;

            xmlInputEvent = xmlInput.CreateElement("Event");
            xmlInputEvent.SetAttribute("Name", "CodeReplace");
            xmlInputEvent.SetAttribute("MainAction", "CodeReplace");
            xmlInputEvents.AppendChild(xmlInputEvent);

            xmlInputXMLDataField = xmlInput.CreateElement("DataField");
            xmlInputEvent.AppendChild(xmlInputXMLDataField);

            int iRecord = 0;
            foreach (DataRow dr in dtData.Rows)
            {
                xmlInputXMLData = xmlInput.CreateElement("Data");

                // The code being replaced comes from the Barcode column and is written as
                // SourceCode.
                datastring = dr["Barcode"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("SourceCode", datastring);  //被替换码
                // The replacing code is read from the column named batch, trimmed in the same way
                // as the source code.
                datastring = dr["batch"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("ReplaceCode", datastring);  //替换码
                datastring = dr["Operator"].ToString();
                xmlInputXMLData.SetAttribute("Actor", datastring);  //操作员编号
                datastring = dr["Optime"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("ActDate", datastring);  //操作时间
                xmlInputXMLDataField.AppendChild(xmlInputXMLData);

                iRecord = iRecord + 1;
            }

            xmlInput.Save(sfilepathname);
            return sfilepathnameto;


        }
        /// <summary>
        /// Fills the given document with a declaration, a version 3.0 Document root that names a
        /// schema file, and a PurchaseWareHouseIn event whose MainAction is WareHouseIn. It then
        /// returns the still empty DataField so the caller can append Data rows to it. The document
        /// passed in must be empty, because an XmlDocument accepts only one document element and a
        /// second call on the same document throws. Data elements appended to the returned element
        /// must be created by that same document.
        /// </summary>
        private XmlElement writeXMLWareHouseInSchema(string possn, XmlDocument xmldoc)
        {

            XmlDocument xmlInput = xmldoc;
            XmlDeclaration xmlInputDeclaration = xmlInput.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlInput.AppendChild(xmlInputDeclaration);

            XmlElement xmlInputDocument = xmlInput.CreateElement("Document");
            xmlInputDocument.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // Unlike the 2.0.2 builders, no xsd namespace is declared here; the root points to a
            // schema file by name instead.
            xmlInputDocument.SetAttribute("xsi:noNamespaceSchemaLocation", "终端接口XML Schema-3.0.xsd");
            xmlInputDocument.SetAttribute("SN", possn);
            xmlInputDocument.SetAttribute("Version", "3.0");
            xmlInputDocument.SetAttribute("License", "1");
            xmlInput.AppendChild(xmlInputDocument);

            XmlElement xmlInputEvents = null;
            xmlInputEvents = xmlInput.CreateElement("Events");
            xmlInputDocument.AppendChild(xmlInputEvents);

            XmlElement xmlInputEvent = null;
            XmlElement xmlInputXMLDataField = null;

            xmlInputEvent = xmlInput.CreateElement("Event");
            xmlInputEvent.SetAttribute("Name", "PurchaseWareHouseIn");
            xmlInputEvent.SetAttribute("MainAction", "WareHouseIn");
            xmlInputEvents.AppendChild(xmlInputEvent);

            xmlInputXMLDataField = xmlInput.CreateElement("DataField");
            xmlInputEvent.AppendChild(xmlInputXMLDataField);

            return xmlInputXMLDataField;
        }
        /// <summary>
        /// Builds two documents with identical headers and sends each row to one of them according
        /// to sRelevance: the value "2" selects the second document, and any other value selects
        /// the first. Each document is saved only if it received at least one row. An empty table
        /// therefore writes no file, yet the path is still returned. Each row yields Code,
        /// CorpOrderID from Bill, Actor, ActDate, WrongCode and FromCorpID from Comrade.
        /// </summary>
        private string ConverXMLWareHouseIn(string possn, DataTable dtData, string sfilepathnameto)
        {
            string sfilepathname = sfilepathnameto.Replace(".XML", ".XML");
            // For example, IN001.XML becomes IN001_S.XML. Replace is case-sensitive and changes
            // every occurrence. A path ending in lower-case .xml is left as it is, so both
            // documents would then target the same file, and a folder name containing .XML is
            // altered too.
            string sfilepathnameNoRelevance = sfilepathnameto.Replace(".XML", "_S.XML");

            XmlElement xmlInputXMLDataField = null;
            XmlElement xmlInputXMLDataFieldNoRelevance = null;
            XmlElement xmlInputXMLData = null;

            XmlDocument xmlInput = new XmlDocument();
            xmlInputXMLDataField = writeXMLWareHouseInSchema(possn, xmlInput);

            XmlDocument xmlInputNoRelevance = new XmlDocument();
            // The second document goes through the same helper, so both files share the same root
            // and event headers.
            xmlInputXMLDataFieldNoRelevance = writeXMLWareHouseInSchema(possn, xmlInputNoRelevance);

            Encoding code = Encoding.Default;
            string datastring;
            int iRecord = 0;
            int iRecordNo = 0;
            int iRecordyes = 0;
            string sRelevance = "1";
            foreach (DataRow dr in dtData.Rows)
            {
                // The same test is made when the element is created and again when it is appended.
                // Both must agree, because an element created by one XmlDocument cannot be
                // appended into the other without an ArgumentException.
                if (sRelevance.Equals("2"))
                {
                    xmlInputXMLData = xmlInputNoRelevance.CreateElement("Data");
                    iRecordNo = iRecordNo + 1;
                }
                else
                {
                    xmlInputXMLData = xmlInput.CreateElement("Data");
                    iRecordyes = iRecordyes + 1;
                }

                datastring = dr["Barcode"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("Code", datastring);        //条码
                // Bill is written without trimming, unlike Barcode, Optime and Comrade.
                datastring = dr["Bill"].ToString();
                xmlInputXMLData.SetAttribute("CorpOrderID", datastring);  //公司流水号
                datastring = dr["Operator"].ToString();
                xmlInputXMLData.SetAttribute("Actor", datastring);  //操作员编号
                datastring = dr["Optime"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("ActDate", datastring);  //操作时间
                // WrongCode is written as the text "true" only when the value just set equals "1";
                // with "0" it comes out as "false".
                datastring = "0";
                if (datastring.Equals("1"))
                {
                    xmlInputXMLData.SetAttribute("WrongCode", "true");  //是否串货
                }
                else
                {
                    xmlInputXMLData.SetAttribute("WrongCode", "false");  //是否串货
                }


                // Comrade supplies the source party of the stock entry and is trimmed before it is
                // written as FromCorpID.
                datastring = dr["Comrade"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("FromCorpID", datastring);  //入库来源编号

                if (sRelevance.Equals("2"))
                {
                    xmlInputXMLDataFieldNoRelevance.AppendChild(xmlInputXMLData);
                }
                else
                {
                    xmlInputXMLDataField.AppendChild(xmlInputXMLData);
                }

                iRecord = iRecord + 1;
            }

            // The counters record how many Data elements each document received, and they decide
            // which files are written at all.
            if (iRecordyes > 0)
            {
                xmlInput.Save(sfilepathname);
            }

            if (iRecordNo > 0)
            {
                xmlInputNoRelevance.Save(sfilepathnameNoRelevance);
            }


            return sfilepathnameto;
        }
        /// <summary>
        /// Same shape as the warehouse-in helper, but the event is SalesWareHouseOut with
        /// MainAction WareHouseOut. The same empty-document rule applies, and the caller appends
        /// its rows to the returned DataField.
        /// </summary>
        private XmlElement writeXMLWareHouseOutSchema(string possn, XmlDocument xmldoc)
        {



            XmlDocument xmlInput = xmldoc;
            XmlDeclaration xmlInputDeclaration = xmlInput.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlInput.AppendChild(xmlInputDeclaration);

            XmlElement xmlInputDocument = xmlInput.CreateElement("Document");
            xmlInputDocument.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            xmlInputDocument.SetAttribute("xsi:noNamespaceSchemaLocation", "终端接口XML Schema-3.0.xsd");

            xmlInputDocument.SetAttribute("SN", possn);
            xmlInputDocument.SetAttribute("Version", "3.0");
            xmlInputDocument.SetAttribute("License", "1");
            xmlInput.AppendChild(xmlInputDocument);

            XmlElement xmlInputEvents = null;
            xmlInputEvents = xmlInput.CreateElement("Events");
            xmlInputDocument.AppendChild(xmlInputEvents);

            XmlElement xmlInputEvent = null;
            XmlElement xmlInputXMLDataField = null;

            xmlInputEvent = xmlInput.CreateElement("Event");
            xmlInputEvent.SetAttribute("Name", "SalesWareHouseOut");
            xmlInputEvent.SetAttribute("MainAction", "WareHouseOut");
            xmlInputEvents.AppendChild(xmlInputEvent);

            xmlInputXMLDataField = xmlInput.CreateElement("DataField");
            xmlInputEvent.AppendChild(xmlInputXMLDataField);

            return xmlInputXMLDataField;
        }
        /// <summary>
        /// Uses the same two-document routing, _S file naming and save-only-if-filled rule as the
        /// warehouse-in builder. Each row carries Code, CorpOrderID from Bill, Actor, ActDate and,
        /// from Comrade, the destination party as ToCorpID; there is no WrongCode. The path it was
        /// given is returned whether or not any file was written.
        /// </summary>
        private string ConverXMLWareHouseOut(string possn, DataTable dtData, string sfilepathnameto)
        {


            string sfilepathname = sfilepathnameto.Replace(".XML", ".XML");
            string sfilepathnameNoRelevance = sfilepathnameto.Replace(".XML", "_S.XML");

            XmlElement xmlInputXMLDataField = null;
            XmlElement xmlInputXMLDataFieldNoRelevance = null;
            XmlElement xmlInputXMLData = null;

            XmlDocument xmlInput = new XmlDocument();
            xmlInputXMLDataField = writeXMLWareHouseOutSchema(possn, xmlInput);

            XmlDocument xmlInputNoRelevance = new XmlDocument();
            xmlInputXMLDataFieldNoRelevance = writeXMLWareHouseOutSchema(possn, xmlInputNoRelevance);

            Encoding code = Encoding.Default;
            string datastring;
            int iRecord = 0;
            int iRecordNo = 0;
            int iRecordyes = 0;
            string sRelevance = "1";
            foreach (DataRow dr in dtData.Rows)
            {
                if (sRelevance.Equals("2"))
                {
                    xmlInputXMLData = xmlInputNoRelevance.CreateElement("Data");
                    iRecordNo = iRecordNo + 1;
                }
                else
                {
                    xmlInputXMLData = xmlInput.CreateElement("Data");
                    iRecordyes = iRecordyes + 1;
                }

                datastring = dr["Barcode"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("Code", datastring);        //条码
                datastring = dr["Bill"].ToString();
                xmlInputXMLData.SetAttribute("CorpOrderID", datastring);  //公司流水号
                datastring = dr["Operator"].ToString();
                xmlInputXMLData.SetAttribute("Actor", datastring);  //操作员编号
                datastring = dr["Optime"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("ActDate", datastring);  //操作时间
                // The same Comrade column that holds the source on stock entry is written here as
                // the destination.
                datastring = dr["Comrade"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("ToCorpID", datastring);  //出库去向编号

                if (sRelevance.Equals("2"))
                {
                    xmlInputXMLDataFieldNoRelevance.AppendChild(xmlInputXMLData);
                }
                else
                {
                    xmlInputXMLDataField.AppendChild(xmlInputXMLData);
                }

                iRecord = iRecord + 1;
            }

            if (iRecordyes > 0)
            {
                xmlInput.Save(sfilepathname);
            }
            if (iRecordNo > 0)
            {
                xmlInputNoRelevance.Save(sfilepathnameNoRelevance);
            }

            return sfilepathnameto;
        }
        /// <summary>
        /// Has the same structure as the destroy builder but with a CodePD event; Optime is the
        /// count time. It saves even for an empty table and returns the path it was given.
        /// </summary>
        private string ConverXMLWareHousePD(string possn, DataTable dtData, string sfilepathnameto)
        {

            string sfilepathname = sfilepathnameto;

            XmlDocument xmlInput = new XmlDocument();
            XmlDeclaration xmlInputDeclaration = xmlInput.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlInput.AppendChild(xmlInputDeclaration);

            XmlElement xmlInputDocument = xmlInput.CreateElement("Document");
            xmlInputDocument.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            xmlInputDocument.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            xmlInputDocument.SetAttribute("SN", possn);
            xmlInputDocument.SetAttribute("Version", "2.0.2");
            xmlInputDocument.SetAttribute("License", "1");
            xmlInput.AppendChild(xmlInputDocument);

            XmlElement xmlInputEvents = null;
            xmlInputEvents = xmlInput.CreateElement("Events");
            xmlInputDocument.AppendChild(xmlInputEvents);
            Encoding code = Encoding.Default;
            string datastring;

            XmlElement xmlInputEvent = null;
            XmlElement xmlInputXMLDataField = null;
            XmlElement xmlInputXMLData = null;

            xmlInputEvent = xmlInput.CreateElement("Event");
            xmlInputEvent.SetAttribute("Name", "CodePD");
            xmlInputEvent.SetAttribute("MainAction", "CodePD");
            xmlInputEvents.AppendChild(xmlInputEvent);

            xmlInputXMLDataField = xmlInput.CreateElement("DataField");
            xmlInputEvent.AppendChild(xmlInputXMLDataField);

            int iRecord = 0;
            foreach (DataRow dr in dtData.Rows)
            {
                xmlInputXMLData = xmlInput.CreateElement("Data");
                datastring = dr["Barcode"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("Code", datastring);        //条码
                datastring = dr["Operator"].ToString();
                xmlInputXMLData.SetAttribute("Actor", datastring);  //操作员编号
                datastring = dr["Optime"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("ActDate", datastring);  //盘点时间
                xmlInputXMLDataField.AppendChild(xmlInputXMLData);
                iRecord = iRecord + 1;
            }

            xmlInput.Save(sfilepathname);
            return sfilepathnameto;
        }

        /// <summary>
        /// Writes a version 3.0 file with a different layout. The Event sits directly under
        /// Document with no Events wrapper and is identified by an ID attribute, and one Bill
        /// element between Event and DataField holds the header. Header values are read from the
        /// first row only: Bill, Remark2, Operator, Optime and Stock. Later rows contribute just
        /// their trimmed barcode. An empty table throws at Rows[0] before anything is saved, and
        /// ConverDataFormat then returns an empty string.
        /// </summary>
        private string ConverXMLStockIn(string possn, DataTable dtData, string sfilepathnameto)
        {
            string sfilepathname = sfilepathnameto;

            XmlDocument xmlInput = new XmlDocument();
            XmlDeclaration xmlInputDeclaration = xmlInput.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlInput.AppendChild(xmlInputDeclaration);

            XmlElement xmlInputDocument = xmlInput.CreateElement("Document");
            // The root here carries a different xmlns:xsi value from the other builders and
            // declares no xsd namespace.
            xmlInputDocument.SetAttribute("xmlns:xsi", "http://www1.drugadmin.com");

            xmlInputDocument.SetAttribute("SN", possn);
            xmlInputDocument.SetAttribute("Version", "3.0");
            xmlInputDocument.SetAttribute("License", "YOUR-LICENSE-KEY");
            xmlInput.AppendChild(xmlInputDocument);

            Encoding code = Encoding.Default;
            string datastring;

            XmlElement xmlInputEvent = null;
            XmlElement xmlInputBill = null;
            XmlElement xmlInputXMLDataField = null;
            XmlElement xmlInputXMLData = null;

            xmlInputEvent = xmlInput.CreateElement("Event");
            xmlInputEvent.SetAttribute("ID", "StockIn");
            xmlInputDocument.AppendChild(xmlInputEvent);

            xmlInputBill = xmlInput.CreateElement("Bill");
            xmlInputBill.SetAttribute("Name", "102");
            // Header values are written untrimmed, while the per-row Code values below are
            // trimmed.
            xmlInputBill.SetAttribute("BillID", dtData.Rows[0]["Bill"].ToString());
            xmlInputBill.SetAttribute("CorpOrderID", dtData.Rows[0]["Remark2"].ToString());
            xmlInputBill.SetAttribute("Actor", dtData.Rows[0]["Operator"].ToString());
            xmlInputBill.SetAttribute("ActDate", dtData.Rows[0]["Optime"].ToString());
            xmlInputBill.SetAttribute("FromCorpID", dtData.Rows[0]["Stock"].ToString());
            xmlInputBill.SetAttribute("Comment", "");
            xmlInputEvent.AppendChild(xmlInputBill);

            xmlInputXMLDataField = xmlInput.CreateElement("DataField");
            xmlInputBill.AppendChild(xmlInputXMLDataField);

            int iRecord = 0;
            // Every row, including the first, becomes a Data element; the first row's header
            // fields are not repeated per item.
            foreach (DataRow dr in dtData.Rows)
            {
                xmlInputXMLData = xmlInput.CreateElement("Data");
                datastring = dr["Barcode"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("Code", datastring);  //条码
                // UpperCorpOrderID is always written, but as an empty attribute.
                xmlInputXMLData.SetAttribute("UpperCorpOrderID", "");
                xmlInputXMLDataField.AppendChild(xmlInputXMLData);
                iRecord = iRecord + 1;
            }

            xmlInput.Save(sfilepathname);
            return sfilepathnameto;
        }
        /// <summary>
        /// Follows the stock-in layout with its own Bill Name and no FromCorpID in the header,
        /// which again comes only from the first row. Each Data element carries the trimmed
        /// barcode, the trimmed Comrade value as CustomerID and a fixed CustomerIDType. An empty
        /// table throws at Rows[0] before saving.
        /// </summary>
        private string ConverXMLStockOut(string possn, DataTable dtData, string sfilepathnameto)
        {
            string sfilepathname = sfilepathnameto;

            XmlDocument xmlInput = new XmlDocument();
            XmlDeclaration xmlInputDeclaration = xmlInput.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlInput.AppendChild(xmlInputDeclaration);

            XmlElement xmlInputDocument = xmlInput.CreateElement("Document");
            xmlInputDocument.SetAttribute("xmlns:xsi", "http://www1.drugadmin.com");

            xmlInputDocument.SetAttribute("SN", possn);
            xmlInputDocument.SetAttribute("Version", "3.0");
            xmlInputDocument.SetAttribute("License", "YOUR-LICENSE-KEY");
            xmlInput.AppendChild(xmlInputDocument);

            Encoding code = Encoding.Default;
            string datastring;

            XmlElement xmlInputEvent = null;
            XmlElement xmlInputBill = null;
            XmlElement xmlInputXMLDataField = null;
            XmlElement xmlInputXMLData = null;

            xmlInputEvent = xmlInput.CreateElement("Event");
            xmlInputEvent.SetAttribute("ID", "StockOut");
            xmlInputDocument.AppendChild(xmlInputEvent);

            xmlInputBill = xmlInput.CreateElement("Bill");
            xmlInputBill.SetAttribute("Name", "323");
            // As in stock in, an empty table fails here with IndexOutOfRangeException, so no file
            // is created for it.
            xmlInputBill.SetAttribute("BillID", dtData.Rows[0]["Bill"].ToString());
            xmlInputBill.SetAttribute("CorpOrderID", dtData.Rows[0]["Remark2"].ToString());
            xmlInputBill.SetAttribute("Actor", dtData.Rows[0]["Operator"].ToString());
            xmlInputBill.SetAttribute("ActDate", dtData.Rows[0]["Optime"].ToString());
            xmlInputBill.SetAttribute("Comment", "");
            xmlInputEvent.AppendChild(xmlInputBill);

            xmlInputXMLDataField = xmlInput.CreateElement("DataField");
            xmlInputBill.AppendChild(xmlInputXMLDataField);

            int iRecord = 0;
            foreach (DataRow dr in dtData.Rows)
            {
                xmlInputXMLData = xmlInput.CreateElement("Data");

                datastring = dr["Barcode"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("Code", datastring);  //条码
                // Here Comrade is written per item as the customer identifier, not once in the
                // header.
                datastring = dr["Comrade"].ToString();
                datastring = datastring.Trim();
                xmlInputXMLData.SetAttribute("CustomerID", datastring);  //客户标识码
                xmlInputXMLData.SetAttribute("CustomerIDType", "9");
                xmlInputXMLDataField.AppendChild(xmlInputXMLData);

                iRecord = iRecord + 1;
            }

            xmlInput.Save(sfilepathname);
            return sfilepathnameto;
        }
        /// <summary>
        /// Dispatches on filetype: 1 is stock in, 2 stock out, 3 count, 4 destroy and 5 replace.
        /// Any other value, such as 0 or 7, falls through to the count builder. On success it
        /// returns the filename the builder hands back unchanged. On any exception it returns an
        /// empty string and drops the exception details, so callers can detect failure only by
        /// checking for an empty result.
        /// </summary>
        public string ConverDataFormat(int filetype, DataTable dtData, string filename, string possn)
        {
            string sb = string.Empty;
            // The try block also covers Save, so file system errors such as a missing folder or
            // denied access also end in an empty string instead of an exception.
            try
            {
                switch (filetype)
                {
                    case 1:
                        sb = ConverXMLStockIn(possn, dtData, filename);
                        break;
                    case 2:
                        sb = ConverXMLStockOut(possn, dtData, filename);
                        break;
                    case 3:
                        sb = ConverXMLWareHousePD(possn, dtData, filename);
                        break;
                    case 4:
                        sb = ConverXMLCodeDestory(possn, dtData, filename);
                        break;
                    case 5:
                        sb = ConverXMLCodeReplace(possn, dtData, filename);
                        break;
                    // For example, filetype 9 writes a CodePD event file, the same as filetype 3.
                    default:
                        sb = ConverXMLWareHousePD(possn, dtData, filename);
                        break;
                }
                return sb;
            }
            catch (Exception)
            {
                return sb = "";
            }

        }
    }
}
