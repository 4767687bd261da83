-- Stands in for the customer's business ("software") database: an SQLite file reached through Debian's SQLite ODBC driver (libsqliteodbc, driver SQLite3), ODBC connection string keys Driver=SQLite3, Database=<this file>, LoadExt=<path>/libbusinessdb.so (businessdb.c, the LEN function).
--
-- 用户业务数据库的替身：表名取自随程序发布的 FileFormat 设置（ctype='<类型>DB' 的 TABLENAME 行），
-- 列名取自对应字段行的 cCustField（ClsScanDataControl.insertDB/insertDB2 经 getINSERTSQLCommand 写
-- EXPORTDB 表，junctiondefault 插件同样；商品、单据、基础资料的查询经 getDATASSQLCommand 等读
-- <类型>DB 表）。另有三个插件（ZENNEBEX、MIVORIO、STKSERIES）直接写入的表。
-- 文本列 COLLATE NOCASE（业务库按不区分大小写比较）；日期时间按文本保存。
-- 生成：sqlite3 <file> < stubs/businessdb/schema.sql（本文件只在语句末尾出现分号，可按分号拆分执行）

-- EXPORTDB/TABLENAME：扫描数据（EXPORT 字段行的 cCustField）
CREATE TABLE STK_ScanData (
    Type TEXT COLLATE NOCASE,
    SubType TEXT COLLATE NOCASE,
    Bill TEXT COLLATE NOCASE,
    SelfID TEXT COLLATE NOCASE,
    Barcode TEXT COLLATE NOCASE,
    Batch TEXT COLLATE NOCASE,
    ProductDate TEXT COLLATE NOCASE,
    ExpireDate TEXT COLLATE NOCASE,
    Amount REAL DEFAULT 0,
    Price REAL DEFAULT 0,
    Comrade TEXT COLLATE NOCASE,
    Operator TEXT COLLATE NOCASE,
    Stock TEXT COLLATE NOCASE,
    Optime TEXT COLLATE NOCASE,
    Receive TEXT COLLATE NOCASE,
    Channel INTEGER,
    Port TEXT COLLATE NOCASE,
    MachineNo TEXT COLLATE NOCASE,
    Remark1 TEXT COLLATE NOCASE,
    Remark2 TEXT COLLATE NOCASE,
    Remark3 TEXT COLLATE NOCASE
);

-- GOODSDB/TABLENAME：商品（GOODS 字段行的 cCustField）
CREATE TABLE STK_Goods (
    GoodsID TEXT COLLATE NOCASE,
    Barcode TEXT COLLATE NOCASE,
    GoodsName TEXT COLLATE NOCASE,
    Spec TEXT COLLATE NOCASE,
    Unit TEXT COLLATE NOCASE,
    StockQty REAL DEFAULT 0,
    InPrice REAL DEFAULT 0,
    OutPrice REAL DEFAULT 0,
    OutPrice2 REAL DEFAULT 0,
    LotNo TEXT COLLATE NOCASE,
    ProductDate TEXT COLLATE NOCASE,
    ExpireDate TEXT COLLATE NOCASE,
    Remark TEXT COLLATE NOCASE,
    Stock TEXT COLLATE NOCASE,
    Vendor TEXT COLLATE NOCASE,
    Origin TEXT COLLATE NOCASE
);

-- BILLSDB/TABLENAME：单据（BILLS 字段行的 cCustField）
CREATE TABLE STK_Bills (
    BillNo TEXT COLLATE NOCASE,
    GoodsID TEXT COLLATE NOCASE,
    Barcode TEXT COLLATE NOCASE,
    GoodsName TEXT COLLATE NOCASE,
    Spec TEXT COLLATE NOCASE,
    Unit TEXT COLLATE NOCASE,
    Qty REAL DEFAULT 0,
    InPrice REAL DEFAULT 0,
    OutPrice REAL DEFAULT 0,
    OutPrice2 REAL DEFAULT 0,
    LotNo TEXT COLLATE NOCASE,
    ProductDate TEXT COLLATE NOCASE,
    ExpireDate TEXT COLLATE NOCASE,
    Remark TEXT COLLATE NOCASE,
    Stock TEXT COLLATE NOCASE
);

-- USERSDB、STOCKDB、VENDORDB、CUSTOMERDB 的 TABLENAME：基础资料
CREATE TABLE STK_Users (
    UserID TEXT COLLATE NOCASE,
    UserName TEXT COLLATE NOCASE,
    Password TEXT COLLATE NOCASE
);
CREATE TABLE STK_Stock (
    StockID TEXT COLLATE NOCASE,
    StockName TEXT COLLATE NOCASE,
    Zjf TEXT COLLATE NOCASE
);
CREATE TABLE STK_Vendor (
    VendorID TEXT COLLATE NOCASE,
    VendorName TEXT COLLATE NOCASE,
    Zjf TEXT COLLATE NOCASE
);
CREATE TABLE STK_Customer (
    CustomerID TEXT COLLATE NOCASE,
    CustomerName TEXT COLLATE NOCASE,
    Zjf TEXT COLLATE NOCASE
);

-- 插件直接写入的表：junctionZENNEBEX、junctionMIVORIO、junctionSTKSERIES
CREATE TABLE xt_scaninfo (
    trans_no TEXT COLLATE NOCASE,
    barcode TEXT COLLATE NOCASE,
    lotno TEXT COLLATE NOCASE,
    check_qty REAL DEFAULT 0,
    oper_date TEXT COLLATE NOCASE
);
CREATE TABLE ic_t_dataterminal_flow (
    dt_no TEXT COLLATE NOCASE,
    scan_type TEXT COLLATE NOCASE,
    itemsub_no TEXT COLLATE NOCASE,
    item_qty REAL DEFAULT 0,
    scan_date TEXT COLLATE NOCASE
);
CREATE TABLE tblscaninfo (
    trans_no TEXT COLLATE NOCASE,
    barcode TEXT COLLATE NOCASE,
    ComLot TEXT COLLATE NOCASE,
    check_qty REAL DEFAULT 0,
    oper_date TEXT COLLATE NOCASE
);
