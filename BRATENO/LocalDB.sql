-- 本机数据库（SQLite）的表结构与初始数据。
-- Schema and seed rows of the local database (ClsGlobal.objTempDataConnect). ClsOleDataHepler runs
-- this file once, on first start, to make BRATENO.db3 beside the program. It takes the place of the
-- Access .mdb the program used, so the names, columns and saved queries follow the code's own SQL.
--
-- Conventions:
--   * Plain SQLite. Every statement ends with a semicolon at the end of a line, and no semicolon
--     appears anywhere else (not in values, not in comments), so the file may be split on it.
--   * Every text column is COLLATE NOCASE: Access compared text without regard to case, and the
--     code relies on it (cfieldName='barcode' finds 'Barcode', GOODS/Goods/goods, and so on).
--   * Amounts and prices are DOUBLE DEFAULT 0 (Mono.Data.Sqlite reads REAL as Single), codes and
--     counters INTEGER, dates and times TEXT
--     ('yyyy-MM-dd HH:mm:ss', compared as strings by the code).
--   * Flags are one-letter texts 'Y'/'N' (bUseFlag also 'X').

-- ScanInfo: every scan received from a terminal (main STK layout).
-- nOrginType: 0 in, 1 out, 2 stocktake, 3 damage, 4 refill (other values per edition).
-- nType/nSubType: type name and bill type code as text. nPort: port name or pack serial, text.
-- bUpdateFlag stays 'N' until the goods name/spec/unit are filled in from GOODS or the business
-- database. cQbarcode, cgoodsname, cspec, cunits, nSumAmount and the c...Name columns are filled then.
CREATE TABLE ScanInfo (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    nType TEXT COLLATE NOCASE,
    nSubType TEXT COLLATE NOCASE,
    nOrginType INTEGER DEFAULT 0,
    cSelfID TEXT COLLATE NOCASE,
    cBarcode TEXT COLLATE NOCASE,
    cBatch TEXT COLLATE NOCASE,
    cProductDate TEXT COLLATE NOCASE,
    cExpireDate TEXT COLLATE NOCASE,
    nAmount DOUBLE DEFAULT 0,
    nPrice DOUBLE DEFAULT 0,
    dtReceive TEXT COLLATE NOCASE,
    nChannel INTEGER DEFAULT 0,
    nPort TEXT COLLATE NOCASE,
    cBill TEXT COLLATE NOCASE,
    cComrade TEXT COLLATE NOCASE,
    cOperator TEXT COLLATE NOCASE,
    cStock TEXT COLLATE NOCASE,
    cOPTime TEXT COLLATE NOCASE,
    cMachineNo TEXT COLLATE NOCASE,
    cRemark1 TEXT COLLATE NOCASE,
    cRemark2 TEXT COLLATE NOCASE,
    cRemark3 TEXT COLLATE NOCASE,
    bUseFlag TEXT COLLATE NOCASE DEFAULT 'N',
    cScanner TEXT COLLATE NOCASE DEFAULT 'N',
    bUpdateFlag TEXT COLLATE NOCASE DEFAULT 'N',
    cQbarcode TEXT COLLATE NOCASE,
    cgoodsname TEXT COLLATE NOCASE,
    cspec TEXT COLLATE NOCASE,
    cunits TEXT COLLATE NOCASE,
    nSumAmount DOUBLE DEFAULT 0,
    cComradeName TEXT COLLATE NOCASE,
    cOperatorName TEXT COLLATE NOCASE,
    cStockName TEXT COLLATE NOCASE
);
CREATE INDEX ix_ScanInfo_barcode ON ScanInfo (cBarcode);
CREATE INDEX ix_ScanInfo_selfid ON ScanInfo (cSelfID);
CREATE INDEX ix_ScanInfo_type ON ScanInfo (nOrginType);

-- GOODS: goods master, imported from a file (FileFormat GOODSIN/GOODS) or used for look-ups.
-- One goods may have several rows (one per batch). cstock '*' means every warehouse.
CREATE TABLE GOODS (
    cID TEXT COLLATE NOCASE,
    cgoodsID TEXT COLLATE NOCASE,
    cbarcode TEXT COLLATE NOCASE,
    cgoodsname TEXT COLLATE NOCASE,
    cspec TEXT COLLATE NOCASE,
    cunits TEXT COLLATE NOCASE,
    famount DOUBLE DEFAULT 0,
    finprice DOUBLE DEFAULT 0,
    foutprice_1 DOUBLE DEFAULT 0,
    foutprice_2 DOUBLE DEFAULT 0,
    cBatch TEXT COLLATE NOCASE,
    cProductDate TEXT COLLATE NOCASE,
    cExpireDate TEXT COLLATE NOCASE,
    cstock TEXT COLLATE NOCASE,
    cvender TEXT COLLATE NOCASE,
    corigin TEXT COLLATE NOCASE,
    cremark TEXT COLLATE NOCASE
);
CREATE INDEX ix_GOODS_barcode ON GOODS (cbarcode);
CREATE INDEX ix_GOODS_goodsid ON GOODS (cgoodsID);

-- BILLS: bill (order) lines, imported from a file (FileFormat BILLSIN/BILLS).
CREATE TABLE BILLS (
    cBillNo TEXT COLLATE NOCASE,
    cgoodsID TEXT COLLATE NOCASE,
    cbarcode TEXT COLLATE NOCASE,
    cgoodsname TEXT COLLATE NOCASE,
    cspec TEXT COLLATE NOCASE,
    cunits TEXT COLLATE NOCASE,
    famount DOUBLE DEFAULT 0,
    finprice DOUBLE DEFAULT 0,
    foutprice_1 DOUBLE DEFAULT 0,
    foutprice_2 DOUBLE DEFAULT 0,
    cBatch TEXT COLLATE NOCASE,
    cProductDate TEXT COLLATE NOCASE,
    cExpireDate TEXT COLLATE NOCASE,
    cstock TEXT COLLATE NOCASE,
    cremark TEXT COLLATE NOCASE
);
CREATE INDEX ix_BILLS_billno ON BILLS (cBillNo);

-- Bill: bill numbers sent to the terminal (ClsDataQueryControl.getBillNosChar).
CREATE TABLE Bill (
    BillNo TEXT COLLATE NOCASE
);

-- Master data, imported from files (FileFormat <type>IN/<type>) and sent to terminals.
CREATE TABLE USERS (
    cuserID TEXT COLLATE NOCASE,
    cusername TEXT COLLATE NOCASE,
    cuserpassword TEXT COLLATE NOCASE
);
CREATE TABLE STOCK (
    cstorageID TEXT COLLATE NOCASE,
    cstoragename TEXT COLLATE NOCASE,
    czjf TEXT COLLATE NOCASE
);
CREATE TABLE VENDOR (
    cvendorID TEXT COLLATE NOCASE,
    cvendorname TEXT COLLATE NOCASE,
    czjf TEXT COLLATE NOCASE
);
CREATE TABLE CUSTOMER (
    ccustomerID TEXT COLLATE NOCASE,
    ccustomername TEXT COLLATE NOCASE,
    czjf TEXT COLLATE NOCASE
);
-- Colour and size lists: the code only replaces them by import, so they hold code and name.
CREATE TABLE Color (
    ccolorID TEXT COLLATE NOCASE,
    ccolorname TEXT COLLATE NOCASE
);
CREATE TABLE Cize (
    csizeID TEXT COLLATE NOCASE,
    csizename TEXT COLLATE NOCASE
);

-- FileFormat and its language copies (_en English, _zhCHT Traditional Chinese, _es Spanish),
-- all with the same structure and the same rows: only the titles differ.
-- Field rows (ctype GOODS, BILLS, USERS, STOCK, VENDOR, CUSTOMER, Color, Cize, EXPORT, EXPORT_2):
--   cfieldName = local column (or, for EXPORT, the column name of the scan query),
--   cdisplayName/ctitle = title, cCustField = column in the business database,
--   bimportFlag/nimportIndex (1-based source column)/nimportLen (fixed width) for imports,
--   bexportFlag/nexportIndex/nexportLen for exports, bisNumber Y number, D date, N text,
--   cFormatStr = .NET format, or L/R plus a width for text, cOperator/cReducedValue = filter.
-- Setting rows (ctype <type>IN, <type>OUT, <type>DB, <type>SELECT): cfieldName = key,
--   cdisplayName = value.
-- SHOWTITLE rows: cfieldName = data type code, cdisplayName = menu title, ctitle = subtitle,
--   nimportLen = data type, nimportIndex = subtype, cFormatStr = quick-format flags
--   (show stock, partner kind, use prices, first price, second price, check bill, then 00).

CREATE TABLE FileFormat (
    nseqno INTEGER DEFAULT 0,
    ctype TEXT COLLATE NOCASE DEFAULT '',
    cfieldName TEXT COLLATE NOCASE DEFAULT '',
    cdisplayName TEXT COLLATE NOCASE DEFAULT '',
    ctitle TEXT COLLATE NOCASE DEFAULT '',
    cCustField TEXT COLLATE NOCASE DEFAULT '',
    bDataFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bdisplayFlag TEXT COLLATE NOCASE DEFAULT 'Y',
    bimportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bexportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    nimportIndex INTEGER DEFAULT 0,
    nimportLen INTEGER DEFAULT 0,
    nexportIndex INTEGER DEFAULT 0,
    nexportLen INTEGER DEFAULT 0,
    bisNumber TEXT COLLATE NOCASE DEFAULT 'N',
    cFormatStr TEXT COLLATE NOCASE DEFAULT '',
    cOperator TEXT COLLATE NOCASE DEFAULT '',
    cReducedValue TEXT COLLATE NOCASE DEFAULT ''
);
CREATE INDEX ix_FileFormat_type_field ON FileFormat (ctype, cfieldName);
CREATE INDEX ix_FileFormat_type_seq ON FileFormat (ctype, nseqno);

CREATE TABLE FileFormat_en (
    nseqno INTEGER DEFAULT 0,
    ctype TEXT COLLATE NOCASE DEFAULT '',
    cfieldName TEXT COLLATE NOCASE DEFAULT '',
    cdisplayName TEXT COLLATE NOCASE DEFAULT '',
    ctitle TEXT COLLATE NOCASE DEFAULT '',
    cCustField TEXT COLLATE NOCASE DEFAULT '',
    bDataFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bdisplayFlag TEXT COLLATE NOCASE DEFAULT 'Y',
    bimportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bexportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    nimportIndex INTEGER DEFAULT 0,
    nimportLen INTEGER DEFAULT 0,
    nexportIndex INTEGER DEFAULT 0,
    nexportLen INTEGER DEFAULT 0,
    bisNumber TEXT COLLATE NOCASE DEFAULT 'N',
    cFormatStr TEXT COLLATE NOCASE DEFAULT '',
    cOperator TEXT COLLATE NOCASE DEFAULT '',
    cReducedValue TEXT COLLATE NOCASE DEFAULT ''
);
CREATE INDEX ix_FileFormat_en_type_field ON FileFormat_en (ctype, cfieldName);
CREATE INDEX ix_FileFormat_en_type_seq ON FileFormat_en (ctype, nseqno);

CREATE TABLE FileFormat_zhCHT (
    nseqno INTEGER DEFAULT 0,
    ctype TEXT COLLATE NOCASE DEFAULT '',
    cfieldName TEXT COLLATE NOCASE DEFAULT '',
    cdisplayName TEXT COLLATE NOCASE DEFAULT '',
    ctitle TEXT COLLATE NOCASE DEFAULT '',
    cCustField TEXT COLLATE NOCASE DEFAULT '',
    bDataFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bdisplayFlag TEXT COLLATE NOCASE DEFAULT 'Y',
    bimportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bexportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    nimportIndex INTEGER DEFAULT 0,
    nimportLen INTEGER DEFAULT 0,
    nexportIndex INTEGER DEFAULT 0,
    nexportLen INTEGER DEFAULT 0,
    bisNumber TEXT COLLATE NOCASE DEFAULT 'N',
    cFormatStr TEXT COLLATE NOCASE DEFAULT '',
    cOperator TEXT COLLATE NOCASE DEFAULT '',
    cReducedValue TEXT COLLATE NOCASE DEFAULT ''
);
CREATE INDEX ix_FileFormat_zhCHT_type_field ON FileFormat_zhCHT (ctype, cfieldName);
CREATE INDEX ix_FileFormat_zhCHT_type_seq ON FileFormat_zhCHT (ctype, nseqno);

CREATE TABLE FileFormat_es (
    nseqno INTEGER DEFAULT 0,
    ctype TEXT COLLATE NOCASE DEFAULT '',
    cfieldName TEXT COLLATE NOCASE DEFAULT '',
    cdisplayName TEXT COLLATE NOCASE DEFAULT '',
    ctitle TEXT COLLATE NOCASE DEFAULT '',
    cCustField TEXT COLLATE NOCASE DEFAULT '',
    bDataFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bdisplayFlag TEXT COLLATE NOCASE DEFAULT 'Y',
    bimportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    bexportFlag TEXT COLLATE NOCASE DEFAULT 'N',
    nimportIndex INTEGER DEFAULT 0,
    nimportLen INTEGER DEFAULT 0,
    nexportIndex INTEGER DEFAULT 0,
    nexportLen INTEGER DEFAULT 0,
    bisNumber TEXT COLLATE NOCASE DEFAULT 'N',
    cFormatStr TEXT COLLATE NOCASE DEFAULT '',
    cOperator TEXT COLLATE NOCASE DEFAULT '',
    cReducedValue TEXT COLLATE NOCASE DEFAULT ''
);
CREATE INDEX ix_FileFormat_es_type_field ON FileFormat_es (ctype, cfieldName);
CREATE INDEX ix_FileFormat_es_type_seq ON FileFormat_es (ctype, nseqno);

-- FileFormat seed rows
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODS', 'cgoodsID', '商品编码', '商品编码', 'GoodsID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'GOODS', 'cbarcode', '条码', '条码', 'Barcode', 'Y', 'Y', 'Y', 'N', 2, 20, 0, 20, 'N', ''),
(3, 'GOODS', 'cgoodsname', '品名', '品名', 'GoodsName', 'Y', 'Y', 'Y', 'N', 3, 40, 0, 40, 'N', ''),
(4, 'GOODS', 'cspec', '规格', '规格', 'Spec', 'Y', 'Y', 'Y', 'N', 4, 20, 0, 20, 'N', ''),
(5, 'GOODS', 'cunits', '单位', '单位', 'Unit', 'Y', 'Y', 'Y', 'N', 5, 10, 0, 10, 'N', ''),
(6, 'GOODS', 'famount', '数量', '数量', 'StockQty', 'Y', 'Y', 'Y', 'N', 6, 12, 0, 12, 'Y', ''),
(7, 'GOODS', 'finprice', '进价', '进价', 'InPrice', 'Y', 'Y', 'Y', 'N', 7, 12, 0, 12, 'Y', ''),
(8, 'GOODS', 'foutprice_1', '售价', '售价', 'OutPrice', 'Y', 'Y', 'Y', 'N', 8, 12, 0, 12, 'Y', ''),
(9, 'GOODS', 'foutprice_2', '售价2', '售价2', 'OutPrice2', 'Y', 'Y', 'Y', 'N', 9, 12, 0, 12, 'Y', ''),
(10, 'GOODS', 'cBatch', '批号', '批号', 'LotNo', 'Y', 'Y', 'Y', 'N', 10, 20, 0, 20, 'N', ''),
(11, 'GOODS', 'cProductDate', '生产日期', '生产日期', 'ProductDate', 'Y', 'Y', 'Y', 'N', 11, 10, 0, 10, 'N', ''),
(12, 'GOODS', 'cExpireDate', '有效期', '有效期', 'ExpireDate', 'Y', 'Y', 'Y', 'N', 12, 10, 0, 10, 'N', ''),
(13, 'GOODS', 'cremark', '备注', '备注', 'Remark', 'Y', 'Y', 'Y', 'N', 13, 40, 0, 40, 'N', ''),
(14, 'GOODS', 'cstock', '仓库', '仓库', 'Stock', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', ''),
(15, 'GOODS', 'cvender', '供应商', '供应商', 'Vendor', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', ''),
(16, 'GOODS', 'corigin', '产地', '产地', 'Origin', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLS', 'cBillNo', '单号', '单号', 'BillNo', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'BILLS', 'cgoodsID', '商品编码', '商品编码', 'GoodsID', 'Y', 'Y', 'Y', 'N', 2, 20, 0, 20, 'N', ''),
(3, 'BILLS', 'cbarcode', '条码', '条码', 'Barcode', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', ''),
(4, 'BILLS', 'cgoodsname', '品名', '品名', 'GoodsName', 'Y', 'Y', 'Y', 'N', 4, 40, 0, 40, 'N', ''),
(5, 'BILLS', 'cspec', '规格', '规格', 'Spec', 'Y', 'Y', 'Y', 'N', 5, 20, 0, 20, 'N', ''),
(6, 'BILLS', 'cunits', '单位', '单位', 'Unit', 'Y', 'Y', 'Y', 'N', 6, 10, 0, 10, 'N', ''),
(7, 'BILLS', 'famount', '数量', '数量', 'Qty', 'Y', 'Y', 'Y', 'N', 7, 12, 0, 12, 'Y', ''),
(8, 'BILLS', 'finprice', '进价', '进价', 'InPrice', 'Y', 'Y', 'Y', 'N', 8, 12, 0, 12, 'Y', ''),
(9, 'BILLS', 'foutprice_1', '售价', '售价', 'OutPrice', 'Y', 'Y', 'Y', 'N', 9, 12, 0, 12, 'Y', ''),
(10, 'BILLS', 'foutprice_2', '售价2', '售价2', 'OutPrice2', 'Y', 'Y', 'Y', 'N', 10, 12, 0, 12, 'Y', ''),
(11, 'BILLS', 'cBatch', '批号', '批号', 'LotNo', 'Y', 'Y', 'Y', 'N', 11, 20, 0, 20, 'N', ''),
(12, 'BILLS', 'cProductDate', '生产日期', '生产日期', 'ProductDate', 'Y', 'Y', 'Y', 'N', 12, 10, 0, 10, 'N', ''),
(13, 'BILLS', 'cExpireDate', '有效期', '有效期', 'ExpireDate', 'Y', 'Y', 'Y', 'N', 13, 10, 0, 10, 'N', ''),
(14, 'BILLS', 'cremark', '备注', '备注', 'Remark', 'Y', 'Y', 'Y', 'N', 14, 40, 0, 40, 'N', ''),
(15, 'BILLS', 'cstock', '仓库', '仓库', 'Stock', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERS', 'cuserID', '用户编码', '用户编码', 'UserID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'USERS', 'cusername', '用户名称', '用户名称', 'UserName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'USERS', 'cuserpassword', '密码', '密码', 'Password', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCK', 'cstorageID', '仓库编码', '仓库编码', 'StockID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'STOCK', 'cstoragename', '仓库名称', '仓库名称', 'StockName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'STOCK', 'czjf', '助记码', '助记码', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDOR', 'cvendorID', '供应商编码', '供应商编码', 'VendorID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'VENDOR', 'cvendorname', '供应商名称', '供应商名称', 'VendorName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'VENDOR', 'czjf', '助记码', '助记码', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMER', 'ccustomerID', '客户编码', '客户编码', 'CustomerID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'CUSTOMER', 'ccustomername', '客户名称', '客户名称', 'CustomerName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'CUSTOMER', 'czjf', '助记码', '助记码', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'Color', 'ccolorID', '颜色编码', '颜色编码', '', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'Color', 'ccolorname', '颜色名称', '颜色名称', '', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'Cize', 'csizeID', '尺码编码', '尺码编码', '', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'Cize', 'csizename', '尺码名称', '尺码名称', '', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSIN', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'GOODSIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'GOODSIN', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSIN', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'BILLSIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'BILLSIN', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSIN', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'USERSIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'USERSIN', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKIN', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'STOCKIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'STOCKIN', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORIN', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'VENDORIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'VENDORIN', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERIN', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CUSTOMERIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'CUSTOMERIN', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'ColorIN', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'ColorIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'ColorIN', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CizeIN', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CizeIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'CizeIN', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSDB', 'TABLENAME', 'STK_Goods', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'GOODSDB', 'CONDITION', '1=1', '条件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSSELECT', 'CONSEPARATE', 'and', '条件连接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSDB', 'TABLENAME', 'STK_Bills', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'BILLSDB', 'CONDITION', '1=1', '条件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSSELECT', 'CONSEPARATE', 'and', '条件连接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSDB', 'TABLENAME', 'STK_Users', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'USERSDB', 'CONDITION', '1=1', '条件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSSELECT', 'CONSEPARATE', 'and', '条件连接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKDB', 'TABLENAME', 'STK_Stock', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'STOCKDB', 'CONDITION', '1=1', '条件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKSELECT', 'CONSEPARATE', 'and', '条件连接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORDB', 'TABLENAME', 'STK_Vendor', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'VENDORDB', 'CONDITION', '1=1', '条件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORSELECT', 'CONSEPARATE', 'and', '条件连接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERDB', 'TABLENAME', 'STK_Customer', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CUSTOMERDB', 'CONDITION', '1=1', '条件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERSELECT', 'CONSEPARATE', 'and', '条件连接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT', 'Type', '类型', '类型', 'Type', 'Y', 'Y', 'N', 'Y', 0, 0, 1, 10, 'N', ''),
(2, 'EXPORT', 'SubType', '单据类型', '单据类型', 'SubType', 'Y', 'Y', 'N', 'N', 0, 0, 2, 10, 'N', ''),
(3, 'EXPORT', 'Bill', '单号', '单号', 'Bill', 'Y', 'Y', 'N', 'Y', 0, 0, 3, 20, 'N', ''),
(4, 'EXPORT', 'SelfID', '商品编码', '商品编码', 'SelfID', 'Y', 'Y', 'N', 'Y', 0, 0, 4, 20, 'N', ''),
(5, 'EXPORT', 'Barcode', '条码', '条码', 'Barcode', 'Y', 'Y', 'N', 'Y', 0, 0, 5, 30, 'N', ''),
(6, 'EXPORT', 'goodsname', '品名', '品名', '', 'Y', 'Y', 'N', 'Y', 0, 0, 6, 40, 'N', ''),
(7, 'EXPORT', 'spec', '规格', '规格', '', 'Y', 'Y', 'N', 'Y', 0, 0, 7, 20, 'N', ''),
(8, 'EXPORT', 'units', '单位', '单位', '', 'Y', 'Y', 'N', 'Y', 0, 0, 8, 10, 'N', ''),
(9, 'EXPORT', 'Batch', '批号', '批号', 'Batch', 'Y', 'Y', 'N', 'Y', 0, 0, 9, 20, 'N', ''),
(10, 'EXPORT', 'ProductDate', '生产日期', '生产日期', 'ProductDate', 'Y', 'Y', 'N', 'Y', 0, 0, 10, 10, 'N', ''),
(11, 'EXPORT', 'ExpireDate', '有效期', '有效期', 'ExpireDate', 'Y', 'Y', 'N', 'Y', 0, 0, 11, 10, 'N', ''),
(12, 'EXPORT', 'Amount', '数量', '数量', 'Amount', 'Y', 'Y', 'N', 'Y', 0, 0, 12, 12, 'Y', ''),
(13, 'EXPORT', 'Price', '单价', '单价', 'Price', 'Y', 'Y', 'N', 'Y', 0, 0, 13, 12, 'Y', ''),
(14, 'EXPORT', 'SumAmount', '库存数量', '库存数量', '', 'Y', 'Y', 'N', 'N', 0, 0, 14, 12, 'Y', ''),
(15, 'EXPORT', 'Comrade', '往来单位', '往来单位', 'Comrade', 'Y', 'Y', 'N', 'Y', 0, 0, 15, 20, 'N', ''),
(16, 'EXPORT', 'ComradeName', '往来单位名称', '往来单位名称', '', 'Y', 'Y', 'N', 'N', 0, 0, 16, 40, 'N', ''),
(17, 'EXPORT', 'Operator', '操作员', '操作员', 'Operator', 'Y', 'Y', 'N', 'Y', 0, 0, 17, 20, 'N', ''),
(18, 'EXPORT', 'OperatorName', '操作员姓名', '操作员姓名', '', 'Y', 'Y', 'N', 'N', 0, 0, 18, 40, 'N', ''),
(19, 'EXPORT', 'Stock', '仓库', '仓库', 'Stock', 'Y', 'Y', 'N', 'Y', 0, 0, 19, 20, 'N', ''),
(20, 'EXPORT', 'StockName', '仓库名称', '仓库名称', '', 'Y', 'Y', 'N', 'N', 0, 0, 20, 40, 'N', ''),
(21, 'EXPORT', 'Optime', '扫描时间', '扫描时间', 'Optime', 'Y', 'Y', 'N', 'Y', 0, 0, 21, 19, 'N', ''),
(22, 'EXPORT', 'Receive', '接收时间', '接收时间', 'Receive', 'Y', 'Y', 'N', 'N', 0, 0, 22, 19, 'N', ''),
(23, 'EXPORT', 'Channel', '通道', '通道', 'Channel', 'Y', 'Y', 'N', 'N', 0, 0, 23, 4, 'N', ''),
(24, 'EXPORT', 'Port', '端口', '端口', 'Port', 'Y', 'Y', 'N', 'N', 0, 0, 24, 10, 'N', ''),
(25, 'EXPORT', 'MachineNo', '机器号', '机器号', 'MachineNo', 'Y', 'Y', 'N', 'Y', 0, 0, 25, 20, 'N', ''),
(26, 'EXPORT', 'Qbarcode', '商品条码', '商品条码', '', 'Y', 'Y', 'N', 'N', 0, 0, 26, 30, 'N', ''),
(27, 'EXPORT', 'Remark1', '备注1', '备注1', 'Remark1', 'Y', 'Y', 'N', 'Y', 0, 0, 27, 40, 'N', ''),
(28, 'EXPORT', 'Remark2', '备注2', '备注2', 'Remark2', 'Y', 'Y', 'N', 'N', 0, 0, 28, 40, 'N', ''),
(29, 'EXPORT', 'Remark3', '备注3', '备注3', 'Remark3', 'Y', 'Y', 'N', 'N', 0, 0, 29, 40, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORTOUT', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORTOUT', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'EXPORTOUT', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(4, 'EXPORTOUT', 'FIXEDSEPARATER', '', '定长字段间隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(5, 'EXPORTOUT', 'QUOTE', '', '引号', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(6, 'EXPORTOUT', 'NUMBEREXCEPT', 'N', '数字不加引号', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(7, 'EXPORTOUT', 'NUMBERDIGIT', '2', '小数位数', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT_2', 'Type', '类型', '类型', '', 'Y', 'Y', 'N', 'Y', 0, 0, 1, 10, 'N', ''),
(2, 'EXPORT_2', 'SubType', '单据类型', '单据类型', '', 'Y', 'Y', 'N', 'N', 0, 0, 2, 10, 'N', ''),
(3, 'EXPORT_2', 'Bill', '单号', '单号', '', 'Y', 'Y', 'N', 'Y', 0, 0, 3, 20, 'N', ''),
(4, 'EXPORT_2', 'SelfID', '商品编码', '商品编码', '', 'Y', 'Y', 'N', 'Y', 0, 0, 4, 20, 'N', ''),
(5, 'EXPORT_2', 'Barcode', '条码', '条码', '', 'Y', 'Y', 'N', 'Y', 0, 0, 5, 30, 'N', ''),
(6, 'EXPORT_2', 'goodsname', '品名', '品名', '', 'Y', 'Y', 'N', 'Y', 0, 0, 6, 40, 'N', ''),
(7, 'EXPORT_2', 'spec', '规格', '规格', '', 'Y', 'Y', 'N', 'Y', 0, 0, 7, 20, 'N', ''),
(8, 'EXPORT_2', 'units', '单位', '单位', '', 'Y', 'Y', 'N', 'Y', 0, 0, 8, 10, 'N', ''),
(9, 'EXPORT_2', 'Batch', '批号', '批号', '', 'Y', 'Y', 'N', 'Y', 0, 0, 9, 20, 'N', ''),
(10, 'EXPORT_2', 'ProductDate', '生产日期', '生产日期', '', 'Y', 'Y', 'N', 'Y', 0, 0, 10, 10, 'N', ''),
(11, 'EXPORT_2', 'ExpireDate', '有效期', '有效期', '', 'Y', 'Y', 'N', 'Y', 0, 0, 11, 10, 'N', ''),
(12, 'EXPORT_2', 'Amount', '数量', '数量', '', 'Y', 'Y', 'N', 'Y', 0, 0, 12, 12, 'Y', ''),
(13, 'EXPORT_2', 'Price', '单价', '单价', '', 'Y', 'Y', 'N', 'Y', 0, 0, 13, 12, 'Y', ''),
(14, 'EXPORT_2', 'SumAmount', '库存数量', '库存数量', '', 'Y', 'Y', 'N', 'N', 0, 0, 14, 12, 'Y', ''),
(15, 'EXPORT_2', 'Comrade', '往来单位', '往来单位', '', 'Y', 'Y', 'N', 'Y', 0, 0, 15, 20, 'N', ''),
(16, 'EXPORT_2', 'ComradeName', '往来单位名称', '往来单位名称', '', 'Y', 'Y', 'N', 'N', 0, 0, 16, 40, 'N', ''),
(17, 'EXPORT_2', 'Operator', '操作员', '操作员', '', 'Y', 'Y', 'N', 'Y', 0, 0, 17, 20, 'N', ''),
(18, 'EXPORT_2', 'OperatorName', '操作员姓名', '操作员姓名', '', 'Y', 'Y', 'N', 'N', 0, 0, 18, 40, 'N', ''),
(19, 'EXPORT_2', 'Stock', '仓库', '仓库', '', 'Y', 'Y', 'N', 'Y', 0, 0, 19, 20, 'N', ''),
(20, 'EXPORT_2', 'StockName', '仓库名称', '仓库名称', '', 'Y', 'Y', 'N', 'N', 0, 0, 20, 40, 'N', ''),
(21, 'EXPORT_2', 'Optime', '扫描时间', '扫描时间', '', 'Y', 'Y', 'N', 'Y', 0, 0, 21, 19, 'N', ''),
(22, 'EXPORT_2', 'Receive', '接收时间', '接收时间', '', 'Y', 'Y', 'N', 'N', 0, 0, 22, 19, 'N', ''),
(23, 'EXPORT_2', 'Channel', '通道', '通道', '', 'Y', 'Y', 'N', 'N', 0, 0, 23, 4, 'N', ''),
(24, 'EXPORT_2', 'Port', '端口', '端口', '', 'Y', 'Y', 'N', 'N', 0, 0, 24, 10, 'N', ''),
(25, 'EXPORT_2', 'MachineNo', '机器号', '机器号', '', 'Y', 'Y', 'N', 'Y', 0, 0, 25, 20, 'N', ''),
(26, 'EXPORT_2', 'Qbarcode', '商品条码', '商品条码', '', 'Y', 'Y', 'N', 'N', 0, 0, 26, 30, 'N', ''),
(27, 'EXPORT_2', 'Remark1', '备注1', '备注1', '', 'Y', 'Y', 'N', 'Y', 0, 0, 27, 40, 'N', ''),
(28, 'EXPORT_2', 'Remark2', '备注2', '备注2', '', 'Y', 'Y', 'N', 'N', 0, 0, 28, 40, 'N', ''),
(29, 'EXPORT_2', 'Remark3', '备注3', '备注3', '', 'Y', 'Y', 'N', 'N', 0, 0, 29, 40, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT_2OUT', 'FILETYPE', 'MS Excel', '文件类型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORT_2OUT', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'EXPORT_2OUT', 'HASTITLE', 'Y', '带标题行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(4, 'EXPORT_2OUT', 'FIXEDSEPARATER', '', '定长字段间隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(5, 'EXPORT_2OUT', 'QUOTE', '', '引号', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(6, 'EXPORT_2OUT', 'NUMBEREXCEPT', 'N', '数字不加引号', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(7, 'EXPORT_2OUT', 'NUMBERDIGIT', '2', '小数位数', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORTDB', 'TABLENAME', 'STK_ScanData', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORTDB', 'CONDITION', '1=1', '条件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'SHOWTITLE', 'IN', '入库', '入库单', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', 'Y1N00N00'),
(2, 'SHOWTITLE', 'OUT', '出库', '出库单', '', 'N', 'Y', 'N', 'N', 0, 1, 0, 0, 'N', 'Y2N00N00'),
(3, 'SHOWTITLE', 'TS', '盘点', '盘点单', '', 'N', 'Y', 'N', 'N', 0, 2, 0, 0, 'N', 'Y0N00N00'),
(4, 'SHOWTITLE', 'BAD', '报损', '报损单', '', 'N', 'Y', 'N', 'N', 0, 3, 0, 0, 'N', 'Y0N00N00'),
(5, 'SHOWTITLE', 'FILL', '补货', '补货单', '', 'N', 'Y', 'N', 'N', 0, 4, 0, 0, 'N', 'Y0N00N00');

-- FileFormat_en seed rows
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODS', 'cgoodsID', 'Item Code', 'Item Code', 'GoodsID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'GOODS', 'cbarcode', 'Barcode', 'Barcode', 'Barcode', 'Y', 'Y', 'Y', 'N', 2, 20, 0, 20, 'N', ''),
(3, 'GOODS', 'cgoodsname', 'Name', 'Name', 'GoodsName', 'Y', 'Y', 'Y', 'N', 3, 40, 0, 40, 'N', ''),
(4, 'GOODS', 'cspec', 'Spec', 'Spec', 'Spec', 'Y', 'Y', 'Y', 'N', 4, 20, 0, 20, 'N', ''),
(5, 'GOODS', 'cunits', 'Unit', 'Unit', 'Unit', 'Y', 'Y', 'Y', 'N', 5, 10, 0, 10, 'N', ''),
(6, 'GOODS', 'famount', 'Qty', 'Qty', 'StockQty', 'Y', 'Y', 'Y', 'N', 6, 12, 0, 12, 'Y', ''),
(7, 'GOODS', 'finprice', 'Cost Price', 'Cost Price', 'InPrice', 'Y', 'Y', 'Y', 'N', 7, 12, 0, 12, 'Y', ''),
(8, 'GOODS', 'foutprice_1', 'Sale Price', 'Sale Price', 'OutPrice', 'Y', 'Y', 'Y', 'N', 8, 12, 0, 12, 'Y', ''),
(9, 'GOODS', 'foutprice_2', 'Sale Price 2', 'Sale Price 2', 'OutPrice2', 'Y', 'Y', 'Y', 'N', 9, 12, 0, 12, 'Y', ''),
(10, 'GOODS', 'cBatch', 'Lot No', 'Lot No', 'LotNo', 'Y', 'Y', 'Y', 'N', 10, 20, 0, 20, 'N', ''),
(11, 'GOODS', 'cProductDate', 'Production Date', 'Production Date', 'ProductDate', 'Y', 'Y', 'Y', 'N', 11, 10, 0, 10, 'N', ''),
(12, 'GOODS', 'cExpireDate', 'Expiry Date', 'Expiry Date', 'ExpireDate', 'Y', 'Y', 'Y', 'N', 12, 10, 0, 10, 'N', ''),
(13, 'GOODS', 'cremark', 'Remark', 'Remark', 'Remark', 'Y', 'Y', 'Y', 'N', 13, 40, 0, 40, 'N', ''),
(14, 'GOODS', 'cstock', 'Warehouse', 'Warehouse', 'Stock', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', ''),
(15, 'GOODS', 'cvender', 'Vendor', 'Vendor', 'Vendor', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', ''),
(16, 'GOODS', 'corigin', 'Origin', 'Origin', 'Origin', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLS', 'cBillNo', 'Bill No', 'Bill No', 'BillNo', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'BILLS', 'cgoodsID', 'Item Code', 'Item Code', 'GoodsID', 'Y', 'Y', 'Y', 'N', 2, 20, 0, 20, 'N', ''),
(3, 'BILLS', 'cbarcode', 'Barcode', 'Barcode', 'Barcode', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', ''),
(4, 'BILLS', 'cgoodsname', 'Name', 'Name', 'GoodsName', 'Y', 'Y', 'Y', 'N', 4, 40, 0, 40, 'N', ''),
(5, 'BILLS', 'cspec', 'Spec', 'Spec', 'Spec', 'Y', 'Y', 'Y', 'N', 5, 20, 0, 20, 'N', ''),
(6, 'BILLS', 'cunits', 'Unit', 'Unit', 'Unit', 'Y', 'Y', 'Y', 'N', 6, 10, 0, 10, 'N', ''),
(7, 'BILLS', 'famount', 'Qty', 'Qty', 'Qty', 'Y', 'Y', 'Y', 'N', 7, 12, 0, 12, 'Y', ''),
(8, 'BILLS', 'finprice', 'Cost Price', 'Cost Price', 'InPrice', 'Y', 'Y', 'Y', 'N', 8, 12, 0, 12, 'Y', ''),
(9, 'BILLS', 'foutprice_1', 'Sale Price', 'Sale Price', 'OutPrice', 'Y', 'Y', 'Y', 'N', 9, 12, 0, 12, 'Y', ''),
(10, 'BILLS', 'foutprice_2', 'Sale Price 2', 'Sale Price 2', 'OutPrice2', 'Y', 'Y', 'Y', 'N', 10, 12, 0, 12, 'Y', ''),
(11, 'BILLS', 'cBatch', 'Lot No', 'Lot No', 'LotNo', 'Y', 'Y', 'Y', 'N', 11, 20, 0, 20, 'N', ''),
(12, 'BILLS', 'cProductDate', 'Production Date', 'Production Date', 'ProductDate', 'Y', 'Y', 'Y', 'N', 12, 10, 0, 10, 'N', ''),
(13, 'BILLS', 'cExpireDate', 'Expiry Date', 'Expiry Date', 'ExpireDate', 'Y', 'Y', 'Y', 'N', 13, 10, 0, 10, 'N', ''),
(14, 'BILLS', 'cremark', 'Remark', 'Remark', 'Remark', 'Y', 'Y', 'Y', 'N', 14, 40, 0, 40, 'N', ''),
(15, 'BILLS', 'cstock', 'Warehouse', 'Warehouse', 'Stock', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERS', 'cuserID', 'User Code', 'User Code', 'UserID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'USERS', 'cusername', 'User Name', 'User Name', 'UserName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'USERS', 'cuserpassword', 'Password', 'Password', 'Password', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCK', 'cstorageID', 'Warehouse Code', 'Warehouse Code', 'StockID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'STOCK', 'cstoragename', 'Warehouse Name', 'Warehouse Name', 'StockName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'STOCK', 'czjf', 'Short Code', 'Short Code', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDOR', 'cvendorID', 'Vendor Code', 'Vendor Code', 'VendorID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'VENDOR', 'cvendorname', 'Vendor Name', 'Vendor Name', 'VendorName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'VENDOR', 'czjf', 'Short Code', 'Short Code', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMER', 'ccustomerID', 'Customer Code', 'Customer Code', 'CustomerID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'CUSTOMER', 'ccustomername', 'Customer Name', 'Customer Name', 'CustomerName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'CUSTOMER', 'czjf', 'Short Code', 'Short Code', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'Color', 'ccolorID', 'Color Code', 'Color Code', '', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'Color', 'ccolorname', 'Color Name', 'Color Name', '', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'Cize', 'csizeID', 'Size Code', 'Size Code', '', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'Cize', 'csizename', 'Size Name', 'Size Name', '', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSIN', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'GOODSIN', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'GOODSIN', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSIN', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'BILLSIN', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'BILLSIN', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSIN', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'USERSIN', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'USERSIN', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKIN', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'STOCKIN', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'STOCKIN', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORIN', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'VENDORIN', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'VENDORIN', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERIN', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CUSTOMERIN', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'CUSTOMERIN', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'ColorIN', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'ColorIN', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'ColorIN', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CizeIN', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CizeIN', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'CizeIN', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSDB', 'TABLENAME', 'STK_Goods', 'Table Name', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'GOODSDB', 'CONDITION', '1=1', 'Condition', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSSELECT', 'CONSEPARATE', 'and', 'Condition Joiner', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSDB', 'TABLENAME', 'STK_Bills', 'Table Name', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'BILLSDB', 'CONDITION', '1=1', 'Condition', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSSELECT', 'CONSEPARATE', 'and', 'Condition Joiner', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSDB', 'TABLENAME', 'STK_Users', 'Table Name', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'USERSDB', 'CONDITION', '1=1', 'Condition', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSSELECT', 'CONSEPARATE', 'and', 'Condition Joiner', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKDB', 'TABLENAME', 'STK_Stock', 'Table Name', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'STOCKDB', 'CONDITION', '1=1', 'Condition', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKSELECT', 'CONSEPARATE', 'and', 'Condition Joiner', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORDB', 'TABLENAME', 'STK_Vendor', 'Table Name', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'VENDORDB', 'CONDITION', '1=1', 'Condition', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORSELECT', 'CONSEPARATE', 'and', 'Condition Joiner', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERDB', 'TABLENAME', 'STK_Customer', 'Table Name', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CUSTOMERDB', 'CONDITION', '1=1', 'Condition', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERSELECT', 'CONSEPARATE', 'and', 'Condition Joiner', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT', 'Type', 'Type', 'Type', 'Type', 'Y', 'Y', 'N', 'Y', 0, 0, 1, 10, 'N', ''),
(2, 'EXPORT', 'SubType', 'Bill Type', 'Bill Type', 'SubType', 'Y', 'Y', 'N', 'N', 0, 0, 2, 10, 'N', ''),
(3, 'EXPORT', 'Bill', 'Bill No', 'Bill No', 'Bill', 'Y', 'Y', 'N', 'Y', 0, 0, 3, 20, 'N', ''),
(4, 'EXPORT', 'SelfID', 'Item Code', 'Item Code', 'SelfID', 'Y', 'Y', 'N', 'Y', 0, 0, 4, 20, 'N', ''),
(5, 'EXPORT', 'Barcode', 'Barcode', 'Barcode', 'Barcode', 'Y', 'Y', 'N', 'Y', 0, 0, 5, 30, 'N', ''),
(6, 'EXPORT', 'goodsname', 'Name', 'Name', '', 'Y', 'Y', 'N', 'Y', 0, 0, 6, 40, 'N', ''),
(7, 'EXPORT', 'spec', 'Spec', 'Spec', '', 'Y', 'Y', 'N', 'Y', 0, 0, 7, 20, 'N', ''),
(8, 'EXPORT', 'units', 'Unit', 'Unit', '', 'Y', 'Y', 'N', 'Y', 0, 0, 8, 10, 'N', ''),
(9, 'EXPORT', 'Batch', 'Lot No', 'Lot No', 'Batch', 'Y', 'Y', 'N', 'Y', 0, 0, 9, 20, 'N', ''),
(10, 'EXPORT', 'ProductDate', 'Production Date', 'Production Date', 'ProductDate', 'Y', 'Y', 'N', 'Y', 0, 0, 10, 10, 'N', ''),
(11, 'EXPORT', 'ExpireDate', 'Expiry Date', 'Expiry Date', 'ExpireDate', 'Y', 'Y', 'N', 'Y', 0, 0, 11, 10, 'N', ''),
(12, 'EXPORT', 'Amount', 'Qty', 'Qty', 'Amount', 'Y', 'Y', 'N', 'Y', 0, 0, 12, 12, 'Y', ''),
(13, 'EXPORT', 'Price', 'Price', 'Price', 'Price', 'Y', 'Y', 'N', 'Y', 0, 0, 13, 12, 'Y', ''),
(14, 'EXPORT', 'SumAmount', 'Stock Qty', 'Stock Qty', '', 'Y', 'Y', 'N', 'N', 0, 0, 14, 12, 'Y', ''),
(15, 'EXPORT', 'Comrade', 'Partner', 'Partner', 'Comrade', 'Y', 'Y', 'N', 'Y', 0, 0, 15, 20, 'N', ''),
(16, 'EXPORT', 'ComradeName', 'Partner Name', 'Partner Name', '', 'Y', 'Y', 'N', 'N', 0, 0, 16, 40, 'N', ''),
(17, 'EXPORT', 'Operator', 'Operator', 'Operator', 'Operator', 'Y', 'Y', 'N', 'Y', 0, 0, 17, 20, 'N', ''),
(18, 'EXPORT', 'OperatorName', 'Operator Name', 'Operator Name', '', 'Y', 'Y', 'N', 'N', 0, 0, 18, 40, 'N', ''),
(19, 'EXPORT', 'Stock', 'Warehouse', 'Warehouse', 'Stock', 'Y', 'Y', 'N', 'Y', 0, 0, 19, 20, 'N', ''),
(20, 'EXPORT', 'StockName', 'Warehouse Name', 'Warehouse Name', '', 'Y', 'Y', 'N', 'N', 0, 0, 20, 40, 'N', ''),
(21, 'EXPORT', 'Optime', 'Scan Time', 'Scan Time', 'Optime', 'Y', 'Y', 'N', 'Y', 0, 0, 21, 19, 'N', ''),
(22, 'EXPORT', 'Receive', 'Receive Time', 'Receive Time', 'Receive', 'Y', 'Y', 'N', 'N', 0, 0, 22, 19, 'N', ''),
(23, 'EXPORT', 'Channel', 'Channel', 'Channel', 'Channel', 'Y', 'Y', 'N', 'N', 0, 0, 23, 4, 'N', ''),
(24, 'EXPORT', 'Port', 'Port', 'Port', 'Port', 'Y', 'Y', 'N', 'N', 0, 0, 24, 10, 'N', ''),
(25, 'EXPORT', 'MachineNo', 'Terminal No', 'Terminal No', 'MachineNo', 'Y', 'Y', 'N', 'Y', 0, 0, 25, 20, 'N', ''),
(26, 'EXPORT', 'Qbarcode', 'Item Barcode', 'Item Barcode', '', 'Y', 'Y', 'N', 'N', 0, 0, 26, 30, 'N', ''),
(27, 'EXPORT', 'Remark1', 'Remark 1', 'Remark 1', 'Remark1', 'Y', 'Y', 'N', 'Y', 0, 0, 27, 40, 'N', ''),
(28, 'EXPORT', 'Remark2', 'Remark 2', 'Remark 2', 'Remark2', 'Y', 'Y', 'N', 'N', 0, 0, 28, 40, 'N', ''),
(29, 'EXPORT', 'Remark3', 'Remark 3', 'Remark 3', 'Remark3', 'Y', 'Y', 'N', 'N', 0, 0, 29, 40, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORTOUT', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORTOUT', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'EXPORTOUT', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(4, 'EXPORTOUT', 'FIXEDSEPARATER', '', 'Fixed-Width Gap', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(5, 'EXPORTOUT', 'QUOTE', '', 'Quote', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(6, 'EXPORTOUT', 'NUMBEREXCEPT', 'N', 'Numbers Unquoted', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(7, 'EXPORTOUT', 'NUMBERDIGIT', '2', 'Decimal Places', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT_2', 'Type', 'Type', 'Type', '', 'Y', 'Y', 'N', 'Y', 0, 0, 1, 10, 'N', ''),
(2, 'EXPORT_2', 'SubType', 'Bill Type', 'Bill Type', '', 'Y', 'Y', 'N', 'N', 0, 0, 2, 10, 'N', ''),
(3, 'EXPORT_2', 'Bill', 'Bill No', 'Bill No', '', 'Y', 'Y', 'N', 'Y', 0, 0, 3, 20, 'N', ''),
(4, 'EXPORT_2', 'SelfID', 'Item Code', 'Item Code', '', 'Y', 'Y', 'N', 'Y', 0, 0, 4, 20, 'N', ''),
(5, 'EXPORT_2', 'Barcode', 'Barcode', 'Barcode', '', 'Y', 'Y', 'N', 'Y', 0, 0, 5, 30, 'N', ''),
(6, 'EXPORT_2', 'goodsname', 'Name', 'Name', '', 'Y', 'Y', 'N', 'Y', 0, 0, 6, 40, 'N', ''),
(7, 'EXPORT_2', 'spec', 'Spec', 'Spec', '', 'Y', 'Y', 'N', 'Y', 0, 0, 7, 20, 'N', ''),
(8, 'EXPORT_2', 'units', 'Unit', 'Unit', '', 'Y', 'Y', 'N', 'Y', 0, 0, 8, 10, 'N', ''),
(9, 'EXPORT_2', 'Batch', 'Lot No', 'Lot No', '', 'Y', 'Y', 'N', 'Y', 0, 0, 9, 20, 'N', ''),
(10, 'EXPORT_2', 'ProductDate', 'Production Date', 'Production Date', '', 'Y', 'Y', 'N', 'Y', 0, 0, 10, 10, 'N', ''),
(11, 'EXPORT_2', 'ExpireDate', 'Expiry Date', 'Expiry Date', '', 'Y', 'Y', 'N', 'Y', 0, 0, 11, 10, 'N', ''),
(12, 'EXPORT_2', 'Amount', 'Qty', 'Qty', '', 'Y', 'Y', 'N', 'Y', 0, 0, 12, 12, 'Y', ''),
(13, 'EXPORT_2', 'Price', 'Price', 'Price', '', 'Y', 'Y', 'N', 'Y', 0, 0, 13, 12, 'Y', ''),
(14, 'EXPORT_2', 'SumAmount', 'Stock Qty', 'Stock Qty', '', 'Y', 'Y', 'N', 'N', 0, 0, 14, 12, 'Y', ''),
(15, 'EXPORT_2', 'Comrade', 'Partner', 'Partner', '', 'Y', 'Y', 'N', 'Y', 0, 0, 15, 20, 'N', ''),
(16, 'EXPORT_2', 'ComradeName', 'Partner Name', 'Partner Name', '', 'Y', 'Y', 'N', 'N', 0, 0, 16, 40, 'N', ''),
(17, 'EXPORT_2', 'Operator', 'Operator', 'Operator', '', 'Y', 'Y', 'N', 'Y', 0, 0, 17, 20, 'N', ''),
(18, 'EXPORT_2', 'OperatorName', 'Operator Name', 'Operator Name', '', 'Y', 'Y', 'N', 'N', 0, 0, 18, 40, 'N', ''),
(19, 'EXPORT_2', 'Stock', 'Warehouse', 'Warehouse', '', 'Y', 'Y', 'N', 'Y', 0, 0, 19, 20, 'N', ''),
(20, 'EXPORT_2', 'StockName', 'Warehouse Name', 'Warehouse Name', '', 'Y', 'Y', 'N', 'N', 0, 0, 20, 40, 'N', ''),
(21, 'EXPORT_2', 'Optime', 'Scan Time', 'Scan Time', '', 'Y', 'Y', 'N', 'Y', 0, 0, 21, 19, 'N', ''),
(22, 'EXPORT_2', 'Receive', 'Receive Time', 'Receive Time', '', 'Y', 'Y', 'N', 'N', 0, 0, 22, 19, 'N', ''),
(23, 'EXPORT_2', 'Channel', 'Channel', 'Channel', '', 'Y', 'Y', 'N', 'N', 0, 0, 23, 4, 'N', ''),
(24, 'EXPORT_2', 'Port', 'Port', 'Port', '', 'Y', 'Y', 'N', 'N', 0, 0, 24, 10, 'N', ''),
(25, 'EXPORT_2', 'MachineNo', 'Terminal No', 'Terminal No', '', 'Y', 'Y', 'N', 'Y', 0, 0, 25, 20, 'N', ''),
(26, 'EXPORT_2', 'Qbarcode', 'Item Barcode', 'Item Barcode', '', 'Y', 'Y', 'N', 'N', 0, 0, 26, 30, 'N', ''),
(27, 'EXPORT_2', 'Remark1', 'Remark 1', 'Remark 1', '', 'Y', 'Y', 'N', 'Y', 0, 0, 27, 40, 'N', ''),
(28, 'EXPORT_2', 'Remark2', 'Remark 2', 'Remark 2', '', 'Y', 'Y', 'N', 'N', 0, 0, 28, 40, 'N', ''),
(29, 'EXPORT_2', 'Remark3', 'Remark 3', 'Remark 3', '', 'Y', 'Y', 'N', 'N', 0, 0, 29, 40, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT_2OUT', 'FILETYPE', 'MS Excel', 'File Type', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORT_2OUT', 'SEPARATER', ',', 'Separator', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'EXPORT_2OUT', 'HASTITLE', 'Y', 'Title Row', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(4, 'EXPORT_2OUT', 'FIXEDSEPARATER', '', 'Fixed-Width Gap', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(5, 'EXPORT_2OUT', 'QUOTE', '', 'Quote', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(6, 'EXPORT_2OUT', 'NUMBEREXCEPT', 'N', 'Numbers Unquoted', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(7, 'EXPORT_2OUT', 'NUMBERDIGIT', '2', 'Decimal Places', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORTDB', 'TABLENAME', 'STK_ScanData', 'Table Name', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORTDB', 'CONDITION', '1=1', 'Condition', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_en (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'SHOWTITLE', 'IN', 'Stock In', 'Stock In Bill', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', 'Y1N00N00'),
(2, 'SHOWTITLE', 'OUT', 'Stock Out', 'Stock Out Bill', '', 'N', 'Y', 'N', 'N', 0, 1, 0, 0, 'N', 'Y2N00N00'),
(3, 'SHOWTITLE', 'TS', 'Stocktake', 'Stocktake Bill', '', 'N', 'Y', 'N', 'N', 0, 2, 0, 0, 'N', 'Y0N00N00'),
(4, 'SHOWTITLE', 'BAD', 'Damage', 'Damage Bill', '', 'N', 'Y', 'N', 'N', 0, 3, 0, 0, 'N', 'Y0N00N00'),
(5, 'SHOWTITLE', 'FILL', 'Refill', 'Refill Bill', '', 'N', 'Y', 'N', 'N', 0, 4, 0, 0, 'N', 'Y0N00N00');

-- FileFormat_zhCHT seed rows
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODS', 'cgoodsID', '商品編碼', '商品編碼', 'GoodsID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'GOODS', 'cbarcode', '條碼', '條碼', 'Barcode', 'Y', 'Y', 'Y', 'N', 2, 20, 0, 20, 'N', ''),
(3, 'GOODS', 'cgoodsname', '品名', '品名', 'GoodsName', 'Y', 'Y', 'Y', 'N', 3, 40, 0, 40, 'N', ''),
(4, 'GOODS', 'cspec', '規格', '規格', 'Spec', 'Y', 'Y', 'Y', 'N', 4, 20, 0, 20, 'N', ''),
(5, 'GOODS', 'cunits', '單位', '單位', 'Unit', 'Y', 'Y', 'Y', 'N', 5, 10, 0, 10, 'N', ''),
(6, 'GOODS', 'famount', '數量', '數量', 'StockQty', 'Y', 'Y', 'Y', 'N', 6, 12, 0, 12, 'Y', ''),
(7, 'GOODS', 'finprice', '進價', '進價', 'InPrice', 'Y', 'Y', 'Y', 'N', 7, 12, 0, 12, 'Y', ''),
(8, 'GOODS', 'foutprice_1', '售價', '售價', 'OutPrice', 'Y', 'Y', 'Y', 'N', 8, 12, 0, 12, 'Y', ''),
(9, 'GOODS', 'foutprice_2', '售價2', '售價2', 'OutPrice2', 'Y', 'Y', 'Y', 'N', 9, 12, 0, 12, 'Y', ''),
(10, 'GOODS', 'cBatch', '批號', '批號', 'LotNo', 'Y', 'Y', 'Y', 'N', 10, 20, 0, 20, 'N', ''),
(11, 'GOODS', 'cProductDate', '生產日期', '生產日期', 'ProductDate', 'Y', 'Y', 'Y', 'N', 11, 10, 0, 10, 'N', ''),
(12, 'GOODS', 'cExpireDate', '有效期', '有效期', 'ExpireDate', 'Y', 'Y', 'Y', 'N', 12, 10, 0, 10, 'N', ''),
(13, 'GOODS', 'cremark', '備註', '備註', 'Remark', 'Y', 'Y', 'Y', 'N', 13, 40, 0, 40, 'N', ''),
(14, 'GOODS', 'cstock', '倉庫', '倉庫', 'Stock', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', ''),
(15, 'GOODS', 'cvender', '供應商', '供應商', 'Vendor', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', ''),
(16, 'GOODS', 'corigin', '產地', '產地', 'Origin', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLS', 'cBillNo', '單號', '單號', 'BillNo', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'BILLS', 'cgoodsID', '商品編碼', '商品編碼', 'GoodsID', 'Y', 'Y', 'Y', 'N', 2, 20, 0, 20, 'N', ''),
(3, 'BILLS', 'cbarcode', '條碼', '條碼', 'Barcode', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', ''),
(4, 'BILLS', 'cgoodsname', '品名', '品名', 'GoodsName', 'Y', 'Y', 'Y', 'N', 4, 40, 0, 40, 'N', ''),
(5, 'BILLS', 'cspec', '規格', '規格', 'Spec', 'Y', 'Y', 'Y', 'N', 5, 20, 0, 20, 'N', ''),
(6, 'BILLS', 'cunits', '單位', '單位', 'Unit', 'Y', 'Y', 'Y', 'N', 6, 10, 0, 10, 'N', ''),
(7, 'BILLS', 'famount', '數量', '數量', 'Qty', 'Y', 'Y', 'Y', 'N', 7, 12, 0, 12, 'Y', ''),
(8, 'BILLS', 'finprice', '進價', '進價', 'InPrice', 'Y', 'Y', 'Y', 'N', 8, 12, 0, 12, 'Y', ''),
(9, 'BILLS', 'foutprice_1', '售價', '售價', 'OutPrice', 'Y', 'Y', 'Y', 'N', 9, 12, 0, 12, 'Y', ''),
(10, 'BILLS', 'foutprice_2', '售價2', '售價2', 'OutPrice2', 'Y', 'Y', 'Y', 'N', 10, 12, 0, 12, 'Y', ''),
(11, 'BILLS', 'cBatch', '批號', '批號', 'LotNo', 'Y', 'Y', 'Y', 'N', 11, 20, 0, 20, 'N', ''),
(12, 'BILLS', 'cProductDate', '生產日期', '生產日期', 'ProductDate', 'Y', 'Y', 'Y', 'N', 12, 10, 0, 10, 'N', ''),
(13, 'BILLS', 'cExpireDate', '有效期', '有效期', 'ExpireDate', 'Y', 'Y', 'Y', 'N', 13, 10, 0, 10, 'N', ''),
(14, 'BILLS', 'cremark', '備註', '備註', 'Remark', 'Y', 'Y', 'Y', 'N', 14, 40, 0, 40, 'N', ''),
(15, 'BILLS', 'cstock', '倉庫', '倉庫', 'Stock', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERS', 'cuserID', '用戶編碼', '用戶編碼', 'UserID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'USERS', 'cusername', '用戶名稱', '用戶名稱', 'UserName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'USERS', 'cuserpassword', '密碼', '密碼', 'Password', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCK', 'cstorageID', '倉庫編碼', '倉庫編碼', 'StockID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'STOCK', 'cstoragename', '倉庫名稱', '倉庫名稱', 'StockName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'STOCK', 'czjf', '助記碼', '助記碼', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDOR', 'cvendorID', '供應商編碼', '供應商編碼', 'VendorID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'VENDOR', 'cvendorname', '供應商名稱', '供應商名稱', 'VendorName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'VENDOR', 'czjf', '助記碼', '助記碼', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMER', 'ccustomerID', '客戶編碼', '客戶編碼', 'CustomerID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'CUSTOMER', 'ccustomername', '客戶名稱', '客戶名稱', 'CustomerName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'CUSTOMER', 'czjf', '助記碼', '助記碼', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'Color', 'ccolorID', '顏色編碼', '顏色編碼', '', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'Color', 'ccolorname', '顏色名稱', '顏色名稱', '', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'Cize', 'csizeID', '尺碼編碼', '尺碼編碼', '', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'Cize', 'csizename', '尺碼名稱', '尺碼名稱', '', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSIN', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'GOODSIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'GOODSIN', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSIN', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'BILLSIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'BILLSIN', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSIN', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'USERSIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'USERSIN', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKIN', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'STOCKIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'STOCKIN', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORIN', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'VENDORIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'VENDORIN', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERIN', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CUSTOMERIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'CUSTOMERIN', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'ColorIN', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'ColorIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'ColorIN', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CizeIN', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CizeIN', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'CizeIN', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSDB', 'TABLENAME', 'STK_Goods', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'GOODSDB', 'CONDITION', '1=1', '條件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSSELECT', 'CONSEPARATE', 'and', '條件連接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSDB', 'TABLENAME', 'STK_Bills', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'BILLSDB', 'CONDITION', '1=1', '條件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSSELECT', 'CONSEPARATE', 'and', '條件連接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSDB', 'TABLENAME', 'STK_Users', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'USERSDB', 'CONDITION', '1=1', '條件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSSELECT', 'CONSEPARATE', 'and', '條件連接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKDB', 'TABLENAME', 'STK_Stock', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'STOCKDB', 'CONDITION', '1=1', '條件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKSELECT', 'CONSEPARATE', 'and', '條件連接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORDB', 'TABLENAME', 'STK_Vendor', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'VENDORDB', 'CONDITION', '1=1', '條件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORSELECT', 'CONSEPARATE', 'and', '條件連接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERDB', 'TABLENAME', 'STK_Customer', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CUSTOMERDB', 'CONDITION', '1=1', '條件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERSELECT', 'CONSEPARATE', 'and', '條件連接符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT', 'Type', '類型', '類型', 'Type', 'Y', 'Y', 'N', 'Y', 0, 0, 1, 10, 'N', ''),
(2, 'EXPORT', 'SubType', '單據類型', '單據類型', 'SubType', 'Y', 'Y', 'N', 'N', 0, 0, 2, 10, 'N', ''),
(3, 'EXPORT', 'Bill', '單號', '單號', 'Bill', 'Y', 'Y', 'N', 'Y', 0, 0, 3, 20, 'N', ''),
(4, 'EXPORT', 'SelfID', '商品編碼', '商品編碼', 'SelfID', 'Y', 'Y', 'N', 'Y', 0, 0, 4, 20, 'N', ''),
(5, 'EXPORT', 'Barcode', '條碼', '條碼', 'Barcode', 'Y', 'Y', 'N', 'Y', 0, 0, 5, 30, 'N', ''),
(6, 'EXPORT', 'goodsname', '品名', '品名', '', 'Y', 'Y', 'N', 'Y', 0, 0, 6, 40, 'N', ''),
(7, 'EXPORT', 'spec', '規格', '規格', '', 'Y', 'Y', 'N', 'Y', 0, 0, 7, 20, 'N', ''),
(8, 'EXPORT', 'units', '單位', '單位', '', 'Y', 'Y', 'N', 'Y', 0, 0, 8, 10, 'N', ''),
(9, 'EXPORT', 'Batch', '批號', '批號', 'Batch', 'Y', 'Y', 'N', 'Y', 0, 0, 9, 20, 'N', ''),
(10, 'EXPORT', 'ProductDate', '生產日期', '生產日期', 'ProductDate', 'Y', 'Y', 'N', 'Y', 0, 0, 10, 10, 'N', ''),
(11, 'EXPORT', 'ExpireDate', '有效期', '有效期', 'ExpireDate', 'Y', 'Y', 'N', 'Y', 0, 0, 11, 10, 'N', ''),
(12, 'EXPORT', 'Amount', '數量', '數量', 'Amount', 'Y', 'Y', 'N', 'Y', 0, 0, 12, 12, 'Y', ''),
(13, 'EXPORT', 'Price', '單價', '單價', 'Price', 'Y', 'Y', 'N', 'Y', 0, 0, 13, 12, 'Y', ''),
(14, 'EXPORT', 'SumAmount', '庫存數量', '庫存數量', '', 'Y', 'Y', 'N', 'N', 0, 0, 14, 12, 'Y', ''),
(15, 'EXPORT', 'Comrade', '往來單位', '往來單位', 'Comrade', 'Y', 'Y', 'N', 'Y', 0, 0, 15, 20, 'N', ''),
(16, 'EXPORT', 'ComradeName', '往來單位名稱', '往來單位名稱', '', 'Y', 'Y', 'N', 'N', 0, 0, 16, 40, 'N', ''),
(17, 'EXPORT', 'Operator', '操作員', '操作員', 'Operator', 'Y', 'Y', 'N', 'Y', 0, 0, 17, 20, 'N', ''),
(18, 'EXPORT', 'OperatorName', '操作員姓名', '操作員姓名', '', 'Y', 'Y', 'N', 'N', 0, 0, 18, 40, 'N', ''),
(19, 'EXPORT', 'Stock', '倉庫', '倉庫', 'Stock', 'Y', 'Y', 'N', 'Y', 0, 0, 19, 20, 'N', ''),
(20, 'EXPORT', 'StockName', '倉庫名稱', '倉庫名稱', '', 'Y', 'Y', 'N', 'N', 0, 0, 20, 40, 'N', ''),
(21, 'EXPORT', 'Optime', '掃描時間', '掃描時間', 'Optime', 'Y', 'Y', 'N', 'Y', 0, 0, 21, 19, 'N', ''),
(22, 'EXPORT', 'Receive', '接收時間', '接收時間', 'Receive', 'Y', 'Y', 'N', 'N', 0, 0, 22, 19, 'N', ''),
(23, 'EXPORT', 'Channel', '通道', '通道', 'Channel', 'Y', 'Y', 'N', 'N', 0, 0, 23, 4, 'N', ''),
(24, 'EXPORT', 'Port', '端口', '端口', 'Port', 'Y', 'Y', 'N', 'N', 0, 0, 24, 10, 'N', ''),
(25, 'EXPORT', 'MachineNo', '機器號', '機器號', 'MachineNo', 'Y', 'Y', 'N', 'Y', 0, 0, 25, 20, 'N', ''),
(26, 'EXPORT', 'Qbarcode', '商品條碼', '商品條碼', '', 'Y', 'Y', 'N', 'N', 0, 0, 26, 30, 'N', ''),
(27, 'EXPORT', 'Remark1', '備註1', '備註1', 'Remark1', 'Y', 'Y', 'N', 'Y', 0, 0, 27, 40, 'N', ''),
(28, 'EXPORT', 'Remark2', '備註2', '備註2', 'Remark2', 'Y', 'Y', 'N', 'N', 0, 0, 28, 40, 'N', ''),
(29, 'EXPORT', 'Remark3', '備註3', '備註3', 'Remark3', 'Y', 'Y', 'N', 'N', 0, 0, 29, 40, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORTOUT', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORTOUT', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'EXPORTOUT', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(4, 'EXPORTOUT', 'FIXEDSEPARATER', '', '定長欄位間隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(5, 'EXPORTOUT', 'QUOTE', '', '引號', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(6, 'EXPORTOUT', 'NUMBEREXCEPT', 'N', '數字不加引號', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(7, 'EXPORTOUT', 'NUMBERDIGIT', '2', '小數位數', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT_2', 'Type', '類型', '類型', '', 'Y', 'Y', 'N', 'Y', 0, 0, 1, 10, 'N', ''),
(2, 'EXPORT_2', 'SubType', '單據類型', '單據類型', '', 'Y', 'Y', 'N', 'N', 0, 0, 2, 10, 'N', ''),
(3, 'EXPORT_2', 'Bill', '單號', '單號', '', 'Y', 'Y', 'N', 'Y', 0, 0, 3, 20, 'N', ''),
(4, 'EXPORT_2', 'SelfID', '商品編碼', '商品編碼', '', 'Y', 'Y', 'N', 'Y', 0, 0, 4, 20, 'N', ''),
(5, 'EXPORT_2', 'Barcode', '條碼', '條碼', '', 'Y', 'Y', 'N', 'Y', 0, 0, 5, 30, 'N', ''),
(6, 'EXPORT_2', 'goodsname', '品名', '品名', '', 'Y', 'Y', 'N', 'Y', 0, 0, 6, 40, 'N', ''),
(7, 'EXPORT_2', 'spec', '規格', '規格', '', 'Y', 'Y', 'N', 'Y', 0, 0, 7, 20, 'N', ''),
(8, 'EXPORT_2', 'units', '單位', '單位', '', 'Y', 'Y', 'N', 'Y', 0, 0, 8, 10, 'N', ''),
(9, 'EXPORT_2', 'Batch', '批號', '批號', '', 'Y', 'Y', 'N', 'Y', 0, 0, 9, 20, 'N', ''),
(10, 'EXPORT_2', 'ProductDate', '生產日期', '生產日期', '', 'Y', 'Y', 'N', 'Y', 0, 0, 10, 10, 'N', ''),
(11, 'EXPORT_2', 'ExpireDate', '有效期', '有效期', '', 'Y', 'Y', 'N', 'Y', 0, 0, 11, 10, 'N', ''),
(12, 'EXPORT_2', 'Amount', '數量', '數量', '', 'Y', 'Y', 'N', 'Y', 0, 0, 12, 12, 'Y', ''),
(13, 'EXPORT_2', 'Price', '單價', '單價', '', 'Y', 'Y', 'N', 'Y', 0, 0, 13, 12, 'Y', ''),
(14, 'EXPORT_2', 'SumAmount', '庫存數量', '庫存數量', '', 'Y', 'Y', 'N', 'N', 0, 0, 14, 12, 'Y', ''),
(15, 'EXPORT_2', 'Comrade', '往來單位', '往來單位', '', 'Y', 'Y', 'N', 'Y', 0, 0, 15, 20, 'N', ''),
(16, 'EXPORT_2', 'ComradeName', '往來單位名稱', '往來單位名稱', '', 'Y', 'Y', 'N', 'N', 0, 0, 16, 40, 'N', ''),
(17, 'EXPORT_2', 'Operator', '操作員', '操作員', '', 'Y', 'Y', 'N', 'Y', 0, 0, 17, 20, 'N', ''),
(18, 'EXPORT_2', 'OperatorName', '操作員姓名', '操作員姓名', '', 'Y', 'Y', 'N', 'N', 0, 0, 18, 40, 'N', ''),
(19, 'EXPORT_2', 'Stock', '倉庫', '倉庫', '', 'Y', 'Y', 'N', 'Y', 0, 0, 19, 20, 'N', ''),
(20, 'EXPORT_2', 'StockName', '倉庫名稱', '倉庫名稱', '', 'Y', 'Y', 'N', 'N', 0, 0, 20, 40, 'N', ''),
(21, 'EXPORT_2', 'Optime', '掃描時間', '掃描時間', '', 'Y', 'Y', 'N', 'Y', 0, 0, 21, 19, 'N', ''),
(22, 'EXPORT_2', 'Receive', '接收時間', '接收時間', '', 'Y', 'Y', 'N', 'N', 0, 0, 22, 19, 'N', ''),
(23, 'EXPORT_2', 'Channel', '通道', '通道', '', 'Y', 'Y', 'N', 'N', 0, 0, 23, 4, 'N', ''),
(24, 'EXPORT_2', 'Port', '端口', '端口', '', 'Y', 'Y', 'N', 'N', 0, 0, 24, 10, 'N', ''),
(25, 'EXPORT_2', 'MachineNo', '機器號', '機器號', '', 'Y', 'Y', 'N', 'Y', 0, 0, 25, 20, 'N', ''),
(26, 'EXPORT_2', 'Qbarcode', '商品條碼', '商品條碼', '', 'Y', 'Y', 'N', 'N', 0, 0, 26, 30, 'N', ''),
(27, 'EXPORT_2', 'Remark1', '備註1', '備註1', '', 'Y', 'Y', 'N', 'Y', 0, 0, 27, 40, 'N', ''),
(28, 'EXPORT_2', 'Remark2', '備註2', '備註2', '', 'Y', 'Y', 'N', 'N', 0, 0, 28, 40, 'N', ''),
(29, 'EXPORT_2', 'Remark3', '備註3', '備註3', '', 'Y', 'Y', 'N', 'N', 0, 0, 29, 40, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT_2OUT', 'FILETYPE', 'MS Excel', '檔案類型', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORT_2OUT', 'SEPARATER', ',', '分隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'EXPORT_2OUT', 'HASTITLE', 'Y', '帶標題行', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(4, 'EXPORT_2OUT', 'FIXEDSEPARATER', '', '定長欄位間隔符', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(5, 'EXPORT_2OUT', 'QUOTE', '', '引號', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(6, 'EXPORT_2OUT', 'NUMBEREXCEPT', 'N', '數字不加引號', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(7, 'EXPORT_2OUT', 'NUMBERDIGIT', '2', '小數位數', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORTDB', 'TABLENAME', 'STK_ScanData', '表名', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORTDB', 'CONDITION', '1=1', '條件', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_zhCHT (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'SHOWTITLE', 'IN', '入庫', '入庫單', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', 'Y1N00N00'),
(2, 'SHOWTITLE', 'OUT', '出庫', '出庫單', '', 'N', 'Y', 'N', 'N', 0, 1, 0, 0, 'N', 'Y2N00N00'),
(3, 'SHOWTITLE', 'TS', '盤點', '盤點單', '', 'N', 'Y', 'N', 'N', 0, 2, 0, 0, 'N', 'Y0N00N00'),
(4, 'SHOWTITLE', 'BAD', '報損', '報損單', '', 'N', 'Y', 'N', 'N', 0, 3, 0, 0, 'N', 'Y0N00N00'),
(5, 'SHOWTITLE', 'FILL', '補貨', '補貨單', '', 'N', 'Y', 'N', 'N', 0, 4, 0, 0, 'N', 'Y0N00N00');

-- FileFormat_es seed rows
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODS', 'cgoodsID', 'Código de artículo', 'Código de artículo', 'GoodsID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'GOODS', 'cbarcode', 'Código de barras', 'Código de barras', 'Barcode', 'Y', 'Y', 'Y', 'N', 2, 20, 0, 20, 'N', ''),
(3, 'GOODS', 'cgoodsname', 'Nombre', 'Nombre', 'GoodsName', 'Y', 'Y', 'Y', 'N', 3, 40, 0, 40, 'N', ''),
(4, 'GOODS', 'cspec', 'Especificación', 'Especificación', 'Spec', 'Y', 'Y', 'Y', 'N', 4, 20, 0, 20, 'N', ''),
(5, 'GOODS', 'cunits', 'Unidad', 'Unidad', 'Unit', 'Y', 'Y', 'Y', 'N', 5, 10, 0, 10, 'N', ''),
(6, 'GOODS', 'famount', 'Cantidad', 'Cantidad', 'StockQty', 'Y', 'Y', 'Y', 'N', 6, 12, 0, 12, 'Y', ''),
(7, 'GOODS', 'finprice', 'Precio de compra', 'Precio de compra', 'InPrice', 'Y', 'Y', 'Y', 'N', 7, 12, 0, 12, 'Y', ''),
(8, 'GOODS', 'foutprice_1', 'Precio de venta', 'Precio de venta', 'OutPrice', 'Y', 'Y', 'Y', 'N', 8, 12, 0, 12, 'Y', ''),
(9, 'GOODS', 'foutprice_2', 'Precio de venta 2', 'Precio de venta 2', 'OutPrice2', 'Y', 'Y', 'Y', 'N', 9, 12, 0, 12, 'Y', ''),
(10, 'GOODS', 'cBatch', 'Lote', 'Lote', 'LotNo', 'Y', 'Y', 'Y', 'N', 10, 20, 0, 20, 'N', ''),
(11, 'GOODS', 'cProductDate', 'Fecha de fabricación', 'Fecha de fabricación', 'ProductDate', 'Y', 'Y', 'Y', 'N', 11, 10, 0, 10, 'N', ''),
(12, 'GOODS', 'cExpireDate', 'Fecha de caducidad', 'Fecha de caducidad', 'ExpireDate', 'Y', 'Y', 'Y', 'N', 12, 10, 0, 10, 'N', ''),
(13, 'GOODS', 'cremark', 'Observación', 'Observación', 'Remark', 'Y', 'Y', 'Y', 'N', 13, 40, 0, 40, 'N', ''),
(14, 'GOODS', 'cstock', 'Almacén', 'Almacén', 'Stock', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', ''),
(15, 'GOODS', 'cvender', 'Proveedor', 'Proveedor', 'Vendor', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', ''),
(16, 'GOODS', 'corigin', 'Origen', 'Origen', 'Origin', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLS', 'cBillNo', 'N.º de documento', 'N.º de documento', 'BillNo', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'BILLS', 'cgoodsID', 'Código de artículo', 'Código de artículo', 'GoodsID', 'Y', 'Y', 'Y', 'N', 2, 20, 0, 20, 'N', ''),
(3, 'BILLS', 'cbarcode', 'Código de barras', 'Código de barras', 'Barcode', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', ''),
(4, 'BILLS', 'cgoodsname', 'Nombre', 'Nombre', 'GoodsName', 'Y', 'Y', 'Y', 'N', 4, 40, 0, 40, 'N', ''),
(5, 'BILLS', 'cspec', 'Especificación', 'Especificación', 'Spec', 'Y', 'Y', 'Y', 'N', 5, 20, 0, 20, 'N', ''),
(6, 'BILLS', 'cunits', 'Unidad', 'Unidad', 'Unit', 'Y', 'Y', 'Y', 'N', 6, 10, 0, 10, 'N', ''),
(7, 'BILLS', 'famount', 'Cantidad', 'Cantidad', 'Qty', 'Y', 'Y', 'Y', 'N', 7, 12, 0, 12, 'Y', ''),
(8, 'BILLS', 'finprice', 'Precio de compra', 'Precio de compra', 'InPrice', 'Y', 'Y', 'Y', 'N', 8, 12, 0, 12, 'Y', ''),
(9, 'BILLS', 'foutprice_1', 'Precio de venta', 'Precio de venta', 'OutPrice', 'Y', 'Y', 'Y', 'N', 9, 12, 0, 12, 'Y', ''),
(10, 'BILLS', 'foutprice_2', 'Precio de venta 2', 'Precio de venta 2', 'OutPrice2', 'Y', 'Y', 'Y', 'N', 10, 12, 0, 12, 'Y', ''),
(11, 'BILLS', 'cBatch', 'Lote', 'Lote', 'LotNo', 'Y', 'Y', 'Y', 'N', 11, 20, 0, 20, 'N', ''),
(12, 'BILLS', 'cProductDate', 'Fecha de fabricación', 'Fecha de fabricación', 'ProductDate', 'Y', 'Y', 'Y', 'N', 12, 10, 0, 10, 'N', ''),
(13, 'BILLS', 'cExpireDate', 'Fecha de caducidad', 'Fecha de caducidad', 'ExpireDate', 'Y', 'Y', 'Y', 'N', 13, 10, 0, 10, 'N', ''),
(14, 'BILLS', 'cremark', 'Observación', 'Observación', 'Remark', 'Y', 'Y', 'Y', 'N', 14, 40, 0, 40, 'N', ''),
(15, 'BILLS', 'cstock', 'Almacén', 'Almacén', 'Stock', 'Y', 'Y', 'N', 'N', 0, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERS', 'cuserID', 'Código de usuario', 'Código de usuario', 'UserID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'USERS', 'cusername', 'Nombre de usuario', 'Nombre de usuario', 'UserName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'USERS', 'cuserpassword', 'Contraseña', 'Contraseña', 'Password', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCK', 'cstorageID', 'Código de almacén', 'Código de almacén', 'StockID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'STOCK', 'cstoragename', 'Nombre de almacén', 'Nombre de almacén', 'StockName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'STOCK', 'czjf', 'Código abreviado', 'Código abreviado', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDOR', 'cvendorID', 'Código de proveedor', 'Código de proveedor', 'VendorID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'VENDOR', 'cvendorname', 'Nombre de proveedor', 'Nombre de proveedor', 'VendorName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'VENDOR', 'czjf', 'Código abreviado', 'Código abreviado', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMER', 'ccustomerID', 'Código de cliente', 'Código de cliente', 'CustomerID', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'CUSTOMER', 'ccustomername', 'Nombre de cliente', 'Nombre de cliente', 'CustomerName', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', ''),
(3, 'CUSTOMER', 'czjf', 'Código abreviado', 'Código abreviado', 'Zjf', 'Y', 'Y', 'Y', 'N', 3, 20, 0, 20, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'Color', 'ccolorID', 'Código de color', 'Código de color', '', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'Color', 'ccolorname', 'Nombre de color', 'Nombre de color', '', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'Cize', 'csizeID', 'Código de talla', 'Código de talla', '', 'Y', 'Y', 'Y', 'N', 1, 20, 0, 20, 'N', ''),
(2, 'Cize', 'csizename', 'Nombre de talla', 'Nombre de talla', '', 'Y', 'Y', 'Y', 'N', 2, 40, 0, 40, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSIN', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'GOODSIN', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'GOODSIN', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSIN', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'BILLSIN', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'BILLSIN', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSIN', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'USERSIN', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'USERSIN', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKIN', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'STOCKIN', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'STOCKIN', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORIN', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'VENDORIN', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'VENDORIN', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERIN', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CUSTOMERIN', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'CUSTOMERIN', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'ColorIN', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'ColorIN', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'ColorIN', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CizeIN', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CizeIN', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'CizeIN', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSDB', 'TABLENAME', 'STK_Goods', 'Nombre de tabla', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'GOODSDB', 'CONDITION', '1=1', 'Condición', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'GOODSSELECT', 'CONSEPARATE', 'and', 'Unión de condiciones', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSDB', 'TABLENAME', 'STK_Bills', 'Nombre de tabla', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'BILLSDB', 'CONDITION', '1=1', 'Condición', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'BILLSSELECT', 'CONSEPARATE', 'and', 'Unión de condiciones', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSDB', 'TABLENAME', 'STK_Users', 'Nombre de tabla', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'USERSDB', 'CONDITION', '1=1', 'Condición', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'USERSSELECT', 'CONSEPARATE', 'and', 'Unión de condiciones', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKDB', 'TABLENAME', 'STK_Stock', 'Nombre de tabla', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'STOCKDB', 'CONDITION', '1=1', 'Condición', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'STOCKSELECT', 'CONSEPARATE', 'and', 'Unión de condiciones', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORDB', 'TABLENAME', 'STK_Vendor', 'Nombre de tabla', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'VENDORDB', 'CONDITION', '1=1', 'Condición', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'VENDORSELECT', 'CONSEPARATE', 'and', 'Unión de condiciones', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERDB', 'TABLENAME', 'STK_Customer', 'Nombre de tabla', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'CUSTOMERDB', 'CONDITION', '1=1', 'Condición', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'CUSTOMERSELECT', 'CONSEPARATE', 'and', 'Unión de condiciones', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT', 'Type', 'Tipo', 'Tipo', 'Type', 'Y', 'Y', 'N', 'Y', 0, 0, 1, 10, 'N', ''),
(2, 'EXPORT', 'SubType', 'Tipo de documento', 'Tipo de documento', 'SubType', 'Y', 'Y', 'N', 'N', 0, 0, 2, 10, 'N', ''),
(3, 'EXPORT', 'Bill', 'N.º de documento', 'N.º de documento', 'Bill', 'Y', 'Y', 'N', 'Y', 0, 0, 3, 20, 'N', ''),
(4, 'EXPORT', 'SelfID', 'Código de artículo', 'Código de artículo', 'SelfID', 'Y', 'Y', 'N', 'Y', 0, 0, 4, 20, 'N', ''),
(5, 'EXPORT', 'Barcode', 'Código de barras', 'Código de barras', 'Barcode', 'Y', 'Y', 'N', 'Y', 0, 0, 5, 30, 'N', ''),
(6, 'EXPORT', 'goodsname', 'Nombre', 'Nombre', '', 'Y', 'Y', 'N', 'Y', 0, 0, 6, 40, 'N', ''),
(7, 'EXPORT', 'spec', 'Especificación', 'Especificación', '', 'Y', 'Y', 'N', 'Y', 0, 0, 7, 20, 'N', ''),
(8, 'EXPORT', 'units', 'Unidad', 'Unidad', '', 'Y', 'Y', 'N', 'Y', 0, 0, 8, 10, 'N', ''),
(9, 'EXPORT', 'Batch', 'Lote', 'Lote', 'Batch', 'Y', 'Y', 'N', 'Y', 0, 0, 9, 20, 'N', ''),
(10, 'EXPORT', 'ProductDate', 'Fecha de fabricación', 'Fecha de fabricación', 'ProductDate', 'Y', 'Y', 'N', 'Y', 0, 0, 10, 10, 'N', ''),
(11, 'EXPORT', 'ExpireDate', 'Fecha de caducidad', 'Fecha de caducidad', 'ExpireDate', 'Y', 'Y', 'N', 'Y', 0, 0, 11, 10, 'N', ''),
(12, 'EXPORT', 'Amount', 'Cantidad', 'Cantidad', 'Amount', 'Y', 'Y', 'N', 'Y', 0, 0, 12, 12, 'Y', ''),
(13, 'EXPORT', 'Price', 'Precio', 'Precio', 'Price', 'Y', 'Y', 'N', 'Y', 0, 0, 13, 12, 'Y', ''),
(14, 'EXPORT', 'SumAmount', 'Existencias', 'Existencias', '', 'Y', 'Y', 'N', 'N', 0, 0, 14, 12, 'Y', ''),
(15, 'EXPORT', 'Comrade', 'Socio comercial', 'Socio comercial', 'Comrade', 'Y', 'Y', 'N', 'Y', 0, 0, 15, 20, 'N', ''),
(16, 'EXPORT', 'ComradeName', 'Nombre del socio', 'Nombre del socio', '', 'Y', 'Y', 'N', 'N', 0, 0, 16, 40, 'N', ''),
(17, 'EXPORT', 'Operator', 'Operador', 'Operador', 'Operator', 'Y', 'Y', 'N', 'Y', 0, 0, 17, 20, 'N', ''),
(18, 'EXPORT', 'OperatorName', 'Nombre del operador', 'Nombre del operador', '', 'Y', 'Y', 'N', 'N', 0, 0, 18, 40, 'N', ''),
(19, 'EXPORT', 'Stock', 'Almacén', 'Almacén', 'Stock', 'Y', 'Y', 'N', 'Y', 0, 0, 19, 20, 'N', ''),
(20, 'EXPORT', 'StockName', 'Nombre de almacén', 'Nombre de almacén', '', 'Y', 'Y', 'N', 'N', 0, 0, 20, 40, 'N', ''),
(21, 'EXPORT', 'Optime', 'Hora de escaneo', 'Hora de escaneo', 'Optime', 'Y', 'Y', 'N', 'Y', 0, 0, 21, 19, 'N', ''),
(22, 'EXPORT', 'Receive', 'Hora de recepción', 'Hora de recepción', 'Receive', 'Y', 'Y', 'N', 'N', 0, 0, 22, 19, 'N', ''),
(23, 'EXPORT', 'Channel', 'Canal', 'Canal', 'Channel', 'Y', 'Y', 'N', 'N', 0, 0, 23, 4, 'N', ''),
(24, 'EXPORT', 'Port', 'Puerto', 'Puerto', 'Port', 'Y', 'Y', 'N', 'N', 0, 0, 24, 10, 'N', ''),
(25, 'EXPORT', 'MachineNo', 'N.º de terminal', 'N.º de terminal', 'MachineNo', 'Y', 'Y', 'N', 'Y', 0, 0, 25, 20, 'N', ''),
(26, 'EXPORT', 'Qbarcode', 'Código de barras del artículo', 'Código de barras del artículo', '', 'Y', 'Y', 'N', 'N', 0, 0, 26, 30, 'N', ''),
(27, 'EXPORT', 'Remark1', 'Observación 1', 'Observación 1', 'Remark1', 'Y', 'Y', 'N', 'Y', 0, 0, 27, 40, 'N', ''),
(28, 'EXPORT', 'Remark2', 'Observación 2', 'Observación 2', 'Remark2', 'Y', 'Y', 'N', 'N', 0, 0, 28, 40, 'N', ''),
(29, 'EXPORT', 'Remark3', 'Observación 3', 'Observación 3', 'Remark3', 'Y', 'Y', 'N', 'N', 0, 0, 29, 40, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORTOUT', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORTOUT', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'EXPORTOUT', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(4, 'EXPORTOUT', 'FIXEDSEPARATER', '', 'Separador de ancho fijo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(5, 'EXPORTOUT', 'QUOTE', '', 'Comillas', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(6, 'EXPORTOUT', 'NUMBEREXCEPT', 'N', 'Números sin comillas', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(7, 'EXPORTOUT', 'NUMBERDIGIT', '2', 'Decimales', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT_2', 'Type', 'Tipo', 'Tipo', '', 'Y', 'Y', 'N', 'Y', 0, 0, 1, 10, 'N', ''),
(2, 'EXPORT_2', 'SubType', 'Tipo de documento', 'Tipo de documento', '', 'Y', 'Y', 'N', 'N', 0, 0, 2, 10, 'N', ''),
(3, 'EXPORT_2', 'Bill', 'N.º de documento', 'N.º de documento', '', 'Y', 'Y', 'N', 'Y', 0, 0, 3, 20, 'N', ''),
(4, 'EXPORT_2', 'SelfID', 'Código de artículo', 'Código de artículo', '', 'Y', 'Y', 'N', 'Y', 0, 0, 4, 20, 'N', ''),
(5, 'EXPORT_2', 'Barcode', 'Código de barras', 'Código de barras', '', 'Y', 'Y', 'N', 'Y', 0, 0, 5, 30, 'N', ''),
(6, 'EXPORT_2', 'goodsname', 'Nombre', 'Nombre', '', 'Y', 'Y', 'N', 'Y', 0, 0, 6, 40, 'N', ''),
(7, 'EXPORT_2', 'spec', 'Especificación', 'Especificación', '', 'Y', 'Y', 'N', 'Y', 0, 0, 7, 20, 'N', ''),
(8, 'EXPORT_2', 'units', 'Unidad', 'Unidad', '', 'Y', 'Y', 'N', 'Y', 0, 0, 8, 10, 'N', ''),
(9, 'EXPORT_2', 'Batch', 'Lote', 'Lote', '', 'Y', 'Y', 'N', 'Y', 0, 0, 9, 20, 'N', ''),
(10, 'EXPORT_2', 'ProductDate', 'Fecha de fabricación', 'Fecha de fabricación', '', 'Y', 'Y', 'N', 'Y', 0, 0, 10, 10, 'N', ''),
(11, 'EXPORT_2', 'ExpireDate', 'Fecha de caducidad', 'Fecha de caducidad', '', 'Y', 'Y', 'N', 'Y', 0, 0, 11, 10, 'N', ''),
(12, 'EXPORT_2', 'Amount', 'Cantidad', 'Cantidad', '', 'Y', 'Y', 'N', 'Y', 0, 0, 12, 12, 'Y', ''),
(13, 'EXPORT_2', 'Price', 'Precio', 'Precio', '', 'Y', 'Y', 'N', 'Y', 0, 0, 13, 12, 'Y', ''),
(14, 'EXPORT_2', 'SumAmount', 'Existencias', 'Existencias', '', 'Y', 'Y', 'N', 'N', 0, 0, 14, 12, 'Y', ''),
(15, 'EXPORT_2', 'Comrade', 'Socio comercial', 'Socio comercial', '', 'Y', 'Y', 'N', 'Y', 0, 0, 15, 20, 'N', ''),
(16, 'EXPORT_2', 'ComradeName', 'Nombre del socio', 'Nombre del socio', '', 'Y', 'Y', 'N', 'N', 0, 0, 16, 40, 'N', ''),
(17, 'EXPORT_2', 'Operator', 'Operador', 'Operador', '', 'Y', 'Y', 'N', 'Y', 0, 0, 17, 20, 'N', ''),
(18, 'EXPORT_2', 'OperatorName', 'Nombre del operador', 'Nombre del operador', '', 'Y', 'Y', 'N', 'N', 0, 0, 18, 40, 'N', ''),
(19, 'EXPORT_2', 'Stock', 'Almacén', 'Almacén', '', 'Y', 'Y', 'N', 'Y', 0, 0, 19, 20, 'N', ''),
(20, 'EXPORT_2', 'StockName', 'Nombre de almacén', 'Nombre de almacén', '', 'Y', 'Y', 'N', 'N', 0, 0, 20, 40, 'N', ''),
(21, 'EXPORT_2', 'Optime', 'Hora de escaneo', 'Hora de escaneo', '', 'Y', 'Y', 'N', 'Y', 0, 0, 21, 19, 'N', ''),
(22, 'EXPORT_2', 'Receive', 'Hora de recepción', 'Hora de recepción', '', 'Y', 'Y', 'N', 'N', 0, 0, 22, 19, 'N', ''),
(23, 'EXPORT_2', 'Channel', 'Canal', 'Canal', '', 'Y', 'Y', 'N', 'N', 0, 0, 23, 4, 'N', ''),
(24, 'EXPORT_2', 'Port', 'Puerto', 'Puerto', '', 'Y', 'Y', 'N', 'N', 0, 0, 24, 10, 'N', ''),
(25, 'EXPORT_2', 'MachineNo', 'N.º de terminal', 'N.º de terminal', '', 'Y', 'Y', 'N', 'Y', 0, 0, 25, 20, 'N', ''),
(26, 'EXPORT_2', 'Qbarcode', 'Código de barras del artículo', 'Código de barras del artículo', '', 'Y', 'Y', 'N', 'N', 0, 0, 26, 30, 'N', ''),
(27, 'EXPORT_2', 'Remark1', 'Observación 1', 'Observación 1', '', 'Y', 'Y', 'N', 'Y', 0, 0, 27, 40, 'N', ''),
(28, 'EXPORT_2', 'Remark2', 'Observación 2', 'Observación 2', '', 'Y', 'Y', 'N', 'N', 0, 0, 28, 40, 'N', ''),
(29, 'EXPORT_2', 'Remark3', 'Observación 3', 'Observación 3', '', 'Y', 'Y', 'N', 'N', 0, 0, 29, 40, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORT_2OUT', 'FILETYPE', 'MS Excel', 'Tipo de archivo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORT_2OUT', 'SEPARATER', ',', 'Separador', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(3, 'EXPORT_2OUT', 'HASTITLE', 'Y', 'Fila de títulos', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(4, 'EXPORT_2OUT', 'FIXEDSEPARATER', '', 'Separador de ancho fijo', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(5, 'EXPORT_2OUT', 'QUOTE', '', 'Comillas', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(6, 'EXPORT_2OUT', 'NUMBEREXCEPT', 'N', 'Números sin comillas', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(7, 'EXPORT_2OUT', 'NUMBERDIGIT', '2', 'Decimales', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'EXPORTDB', 'TABLENAME', 'STK_ScanData', 'Nombre de tabla', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', ''),
(2, 'EXPORTDB', 'CONDITION', '1=1', 'Condición', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', '');
INSERT INTO FileFormat_es (nseqno, ctype, cfieldName, cdisplayName, ctitle, cCustField, bDataFlag, bdisplayFlag, bimportFlag, bexportFlag, nimportIndex, nimportLen, nexportIndex, nexportLen, bisNumber, cFormatStr) VALUES
(1, 'SHOWTITLE', 'IN', 'Entrada', 'Albarán de entrada', '', 'N', 'Y', 'N', 'N', 0, 0, 0, 0, 'N', 'Y1N00N00'),
(2, 'SHOWTITLE', 'OUT', 'Salida', 'Albarán de salida', '', 'N', 'Y', 'N', 'N', 0, 1, 0, 0, 'N', 'Y2N00N00'),
(3, 'SHOWTITLE', 'TS', 'Inventario', 'Hoja de inventario', '', 'N', 'Y', 'N', 'N', 0, 2, 0, 0, 'N', 'Y0N00N00'),
(4, 'SHOWTITLE', 'BAD', 'Merma', 'Parte de merma', '', 'N', 'Y', 'N', 'N', 0, 3, 0, 0, 'N', 'Y0N00N00'),
(5, 'SHOWTITLE', 'FILL', 'Reposición', 'Pedido de reposición', '', 'N', 'Y', 'N', 'N', 0, 4, 0, 0, 'N', 'Y0N00N00');

-- Saved queries (views) read by name.
-- qryScanInfoDetail: every scan with the column names of the scan query (ClsScanDataControl).
CREATE VIEW qryScanInfoDetail AS
SELECT ID AS FID, nOrginType AS OrginType, nType AS Type, nSubType AS SubType, cSelfID AS SelfID,
    cBarcode AS Barcode, cBatch AS batch, cScanner AS Scanner, nAmount AS Amount, nPrice AS Price,
    dtReceive AS Receive, cOPTime AS OPTime, nChannel AS Channel, nPort AS Port, cBill AS Bill,
    cProductDate AS ProductDate, cExpireDate AS ExpireDate, cMachineNo AS MachineNo,
    cComrade AS Comrade, cOperator AS Operator, cStock AS Stock, cComradeName AS ComradeName,
    cOperatorName AS OperatorName, cStockName AS StockName, cRemark1 AS Remark1,
    cRemark2 AS Remark2, cRemark3 AS Remark3, cQbarcode AS Qbarcode, cgoodsname AS goodsname,
    cspec AS spec, cunits AS units, nSumAmount AS SumAmount, bUseFlag AS UseFlag,
    bUpdateFlag AS UpdateFlag
FROM ScanInfo;

-- qryScanInfoSum: scans summed per type, goods, channel, batch, scanner, terminal, price and bill.
CREATE VIEW qryScanInfoSum AS
SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType,
    cSelfID AS SelfID, cBarcode AS Barcode, cBatch AS batch, cScanner AS Scanner,
    round(sum(nAmount), 2) AS Amount, round(nPrice, 2) AS Price, max(dtReceive) AS Receive,
    max(cOPTime) AS OPTime, nChannel AS Channel, max(nPort) AS Port, cBill AS Bill,
    max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, cMachineNo AS MachineNo,
    max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,
    max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName,
    max(cStockName) AS StockName, max(cRemark1) AS Remark1, max(cRemark2) AS Remark2,
    '' AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec,
    max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag,
    max(bUpdateFlag) AS UpdateFlag
FROM ScanInfo
GROUP BY nType, nOrginType, cSelfID, cBarcode, nChannel, cBatch, cScanner, cMachineNo, nPrice, cBill;

-- qryScanInfoSum2: scans summed per type, goods, batch and bill.
CREATE VIEW qryScanInfoSum2 AS
SELECT max(ID) AS FID, nOrginType AS OrginType, nType AS Type, max(nSubType) AS SubType,
    cSelfID AS SelfID, cBarcode AS Barcode, cBatch AS batch, max(cScanner) AS Scanner,
    round(sum(nAmount), 2) AS Amount, round(avg(nPrice), 2) AS Price, max(dtReceive) AS Receive,
    max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port, cBill AS Bill,
    max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo,
    max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,
    max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName,
    max(cStockName) AS StockName, max(cRemark1) AS Remark1, max(cRemark2) AS Remark2,
    '' AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname, max(cspec) AS spec,
    max(cunits) AS units, max(nSumAmount) AS SumAmount, max(bUseFlag) AS UseFlag,
    max(bUpdateFlag) AS UpdateFlag
FROM ScanInfo
GROUP BY nType, nOrginType, cSelfID, cBarcode, cBatch, cBill;

-- qryTakeStock: the stocktake (nOrginType 2) summed per goods and batch over all bills, with the
-- column names of the scan query, so the scan export layouts (EXPORT) apply to it.
CREATE VIEW qryTakeStock AS
SELECT max(ID) AS FID, nOrginType AS OrginType, max(nType) AS Type, max(nSubType) AS SubType,
    cSelfID AS SelfID, cBarcode AS Barcode, cBatch AS batch, max(cScanner) AS Scanner,
    round(sum(nAmount), 2) AS Amount, round(avg(nPrice), 2) AS Price, max(dtReceive) AS Receive,
    max(cOPTime) AS OPTime, max(nChannel) AS Channel, max(nPort) AS Port, max(cBill) AS Bill,
    max(cProductDate) AS ProductDate, max(cExpireDate) AS ExpireDate, max(cMachineNo) AS MachineNo,
    max(cComrade) AS Comrade, max(cOperator) AS Operator, max(cStock) AS Stock,
    max(cComradeName) AS ComradeName, max(cOperatorName) AS OperatorName,
    max(cStockName) AS StockName, max(cRemark1) AS Remark1, max(cRemark2) AS Remark2,
    max(cRemark3) AS Remark3, max(cQbarcode) AS Qbarcode, max(cgoodsname) AS goodsname,
    max(cspec) AS spec, max(cunits) AS units, max(nSumAmount) AS SumAmount,
    max(bUseFlag) AS UseFlag, max(bUpdateFlag) AS UpdateFlag
FROM ScanInfo
WHERE nOrginType = 2
GROUP BY nOrginType, cSelfID, cBarcode, cBatch;

-- qryScanInfoSumPDDiff: stocktake quantity per goods, joined to GOODS by the difference query
-- (ClsDataOPControl). A missing code or barcode is '' so that the join can match it.
CREATE VIEW qryScanInfoSumPDDiff AS
SELECT ifnull(cSelfID, '') COLLATE NOCASE AS SelfID, ifnull(cBarcode, '') COLLATE NOCASE AS Barcode,
    sum(nAmount) AS Amount
FROM ScanInfo
WHERE nOrginType = 2
GROUP BY ifnull(cSelfID, '') COLLATE NOCASE, ifnull(cBarcode, '') COLLATE NOCASE;

-- Saved action queries, run by name through ClsOleDataHepler.ExecuteSP(name).
-- useOBM_<type>: point the <type> layout at the OBM views of the business database (view
-- v_OBM_PDJ for goods, which ClsDataOPControl turns into v_OBM_PDJ('shop'), and v_OBM_PDJBills
-- for bills), with the column names of that database (the ones the TALVALIA start-up mapping uses:
-- Stk_NoEx, Stk_BarCode, Stk_Name, QTY, Price, FDefno). Fields with no OBM column lose their mapping.
-- clearOBM_<type>: remove the <type> mapping again (no table, no columns).
-- The _en and _zhCHT variants do the same on FileFormat_en and FileFormat_zhCHT.
CREATE TABLE StoredQuery (
    cName TEXT COLLATE NOCASE PRIMARY KEY,
    cSql TEXT
);
INSERT INTO StoredQuery (cName, cSql) VALUES
('useOBM_BILLS', 'UPDATE FileFormat SET cdisplayName = CASE WHEN ctype=''BILLSDB'' AND cfieldName=''TABLENAME'' THEN ''v_OBM_PDJBills'' WHEN ctype=''BILLSDB'' AND cfieldName=''CONDITION'' THEN ''1=1'' ELSE cdisplayName END, cCustField = CASE WHEN ctype<>''BILLS'' THEN cCustField WHEN cfieldName=''cBillNo'' THEN ''FDefno'' WHEN cfieldName=''cgoodsID'' THEN ''Stk_NoEx'' WHEN cfieldName=''cbarcode'' THEN ''Stk_BarCode'' WHEN cfieldName=''cgoodsname'' THEN ''Stk_Name'' WHEN cfieldName=''famount'' THEN ''QTY'' WHEN cfieldName=''foutprice_1'' THEN ''Price'' ELSE '''' END WHERE ctype=''BILLS'' OR ctype=''BILLSDB'''),
('useOBM_BILLS_en', 'UPDATE FileFormat_en SET cdisplayName = CASE WHEN ctype=''BILLSDB'' AND cfieldName=''TABLENAME'' THEN ''v_OBM_PDJBills'' WHEN ctype=''BILLSDB'' AND cfieldName=''CONDITION'' THEN ''1=1'' ELSE cdisplayName END, cCustField = CASE WHEN ctype<>''BILLS'' THEN cCustField WHEN cfieldName=''cBillNo'' THEN ''FDefno'' WHEN cfieldName=''cgoodsID'' THEN ''Stk_NoEx'' WHEN cfieldName=''cbarcode'' THEN ''Stk_BarCode'' WHEN cfieldName=''cgoodsname'' THEN ''Stk_Name'' WHEN cfieldName=''famount'' THEN ''QTY'' WHEN cfieldName=''foutprice_1'' THEN ''Price'' ELSE '''' END WHERE ctype=''BILLS'' OR ctype=''BILLSDB'''),
('useOBM_BILLS_zhCHT', 'UPDATE FileFormat_zhCHT SET cdisplayName = CASE WHEN ctype=''BILLSDB'' AND cfieldName=''TABLENAME'' THEN ''v_OBM_PDJBills'' WHEN ctype=''BILLSDB'' AND cfieldName=''CONDITION'' THEN ''1=1'' ELSE cdisplayName END, cCustField = CASE WHEN ctype<>''BILLS'' THEN cCustField WHEN cfieldName=''cBillNo'' THEN ''FDefno'' WHEN cfieldName=''cgoodsID'' THEN ''Stk_NoEx'' WHEN cfieldName=''cbarcode'' THEN ''Stk_BarCode'' WHEN cfieldName=''cgoodsname'' THEN ''Stk_Name'' WHEN cfieldName=''famount'' THEN ''QTY'' WHEN cfieldName=''foutprice_1'' THEN ''Price'' ELSE '''' END WHERE ctype=''BILLS'' OR ctype=''BILLSDB'''),
('clearOBM_BILLS', 'UPDATE FileFormat SET cdisplayName = CASE WHEN ctype=''BILLSDB'' THEN '''' ELSE cdisplayName END, cCustField = CASE WHEN ctype=''BILLS'' THEN '''' ELSE cCustField END WHERE ctype=''BILLS'' OR (ctype=''BILLSDB'' AND (cfieldName=''TABLENAME'' OR cfieldName=''CONDITION''))'),
('clearOBM_BILLS_en', 'UPDATE FileFormat_en SET cdisplayName = CASE WHEN ctype=''BILLSDB'' THEN '''' ELSE cdisplayName END, cCustField = CASE WHEN ctype=''BILLS'' THEN '''' ELSE cCustField END WHERE ctype=''BILLS'' OR (ctype=''BILLSDB'' AND (cfieldName=''TABLENAME'' OR cfieldName=''CONDITION''))'),
('clearOBM_BILLS_zhCHT', 'UPDATE FileFormat_zhCHT SET cdisplayName = CASE WHEN ctype=''BILLSDB'' THEN '''' ELSE cdisplayName END, cCustField = CASE WHEN ctype=''BILLS'' THEN '''' ELSE cCustField END WHERE ctype=''BILLS'' OR (ctype=''BILLSDB'' AND (cfieldName=''TABLENAME'' OR cfieldName=''CONDITION''))'),
('useOBM_GOODS', 'UPDATE FileFormat SET cdisplayName = CASE WHEN ctype=''GOODSDB'' AND cfieldName=''TABLENAME'' THEN ''v_OBM_PDJ'' WHEN ctype=''GOODSDB'' AND cfieldName=''CONDITION'' THEN ''1=1'' ELSE cdisplayName END, cCustField = CASE WHEN ctype<>''GOODS'' THEN cCustField WHEN cfieldName=''cgoodsID'' THEN ''Stk_NoEx'' WHEN cfieldName=''cbarcode'' THEN ''Stk_BarCode'' WHEN cfieldName=''cgoodsname'' THEN ''Stk_Name'' WHEN cfieldName=''famount'' THEN ''QTY'' WHEN cfieldName=''foutprice_1'' THEN ''Price'' ELSE '''' END WHERE ctype=''GOODS'' OR ctype=''GOODSDB'''),
('useOBM_GOODS_en', 'UPDATE FileFormat_en SET cdisplayName = CASE WHEN ctype=''GOODSDB'' AND cfieldName=''TABLENAME'' THEN ''v_OBM_PDJ'' WHEN ctype=''GOODSDB'' AND cfieldName=''CONDITION'' THEN ''1=1'' ELSE cdisplayName END, cCustField = CASE WHEN ctype<>''GOODS'' THEN cCustField WHEN cfieldName=''cgoodsID'' THEN ''Stk_NoEx'' WHEN cfieldName=''cbarcode'' THEN ''Stk_BarCode'' WHEN cfieldName=''cgoodsname'' THEN ''Stk_Name'' WHEN cfieldName=''famount'' THEN ''QTY'' WHEN cfieldName=''foutprice_1'' THEN ''Price'' ELSE '''' END WHERE ctype=''GOODS'' OR ctype=''GOODSDB'''),
('useOBM_GOODS_zhCHT', 'UPDATE FileFormat_zhCHT SET cdisplayName = CASE WHEN ctype=''GOODSDB'' AND cfieldName=''TABLENAME'' THEN ''v_OBM_PDJ'' WHEN ctype=''GOODSDB'' AND cfieldName=''CONDITION'' THEN ''1=1'' ELSE cdisplayName END, cCustField = CASE WHEN ctype<>''GOODS'' THEN cCustField WHEN cfieldName=''cgoodsID'' THEN ''Stk_NoEx'' WHEN cfieldName=''cbarcode'' THEN ''Stk_BarCode'' WHEN cfieldName=''cgoodsname'' THEN ''Stk_Name'' WHEN cfieldName=''famount'' THEN ''QTY'' WHEN cfieldName=''foutprice_1'' THEN ''Price'' ELSE '''' END WHERE ctype=''GOODS'' OR ctype=''GOODSDB'''),
('clearOBM_GOODS', 'UPDATE FileFormat SET cdisplayName = CASE WHEN ctype=''GOODSDB'' THEN '''' ELSE cdisplayName END, cCustField = CASE WHEN ctype=''GOODS'' THEN '''' ELSE cCustField END WHERE ctype=''GOODS'' OR (ctype=''GOODSDB'' AND (cfieldName=''TABLENAME'' OR cfieldName=''CONDITION''))'),
('clearOBM_GOODS_en', 'UPDATE FileFormat_en SET cdisplayName = CASE WHEN ctype=''GOODSDB'' THEN '''' ELSE cdisplayName END, cCustField = CASE WHEN ctype=''GOODS'' THEN '''' ELSE cCustField END WHERE ctype=''GOODS'' OR (ctype=''GOODSDB'' AND (cfieldName=''TABLENAME'' OR cfieldName=''CONDITION''))'),
('clearOBM_GOODS_zhCHT', 'UPDATE FileFormat_zhCHT SET cdisplayName = CASE WHEN ctype=''GOODSDB'' THEN '''' ELSE cdisplayName END, cCustField = CASE WHEN ctype=''GOODS'' THEN '''' ELSE cCustField END WHERE ctype=''GOODS'' OR (ctype=''GOODSDB'' AND (cfieldName=''TABLENAME'' OR cfieldName=''CONDITION''))');
