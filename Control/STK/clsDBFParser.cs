/*
 * Reads and writes dBase III files byte by byte through a single FileStream, with GB2312 text. The
 * public dbf array and dbstr header are shared state. ReadHeader, called by opendbf, replaces
 * both; read_fileds and add_record move values through dbf[k].value; close patches the header on
 * disk. A record always sits at headerLen + index * recordLen, with each field at its offset
 * inside it and byte 0 kept for the record flag. creatdbf writes only the header and leaves no
 * stream open, so opendbf must follow it before records can be added.
 */
using System;
using System.IO;
using System.Text;

namespace Control.STK
{
    /// <summary>
    /// DBF文件读写（dBase III，文本为GB2312）
    /// Reading: opendbf, then read_fileds(i) for i below dbstr.reCord fills dbf[k].value.
    /// Writing: fill dbf[k].name/type/width, creatdbf, opendbf, then for each record
    /// clear_dbfvalues, set dbf[k].value, add_record; close writes the record count into the
    /// header and the 0x1A end mark.
    /// </summary>
    public class clsDBFParser
    {
        /// <summary>
        /// 字段描述及当前记录的值；写文件前由调用者按下标填写字段描述
        /// </summary>
        public DBGlobal.DBColumn[] dbf = new DBGlobal.DBColumn[DBGlobal.MAX_FIELDS];

        /// <summary>
        /// 表头信息（记录数等）
        /// </summary>
        public DBGlobal.DBTable dbstr = new DBGlobal.DBTable();

        /// <summary>
        /// Only one stream exists at a time. Every open and create first closes the previous one,
        /// which writes any pending header update.
        /// </summary>
        private FileStream stream;
        /// <summary>
        /// Whether the stream has write access. When false, add_record refuses and close skips the
        /// header update.
        /// </summary>
        private bool canWrite;
        /// <summary>
        /// Set by add_record and cleared by ReadHeader and close. close rewrites the header only
        /// while it is set.
        /// </summary>
        private bool modified;
        /// <summary>
        /// Sized to recordLen by ReadHeader and reused by every read_fileds call.
        /// </summary>
        private byte[] recordBuffer;
        private readonly Encoding encoding;

        public clsDBFParser()
        {
            // Every name and value goes through this one encoding, for reading and writing alike.
            encoding = Encoding.GetEncoding(DBGlobal.CODE_PAGE);
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        public void del_file(string filename)
        {
            if (File.Exists(filename))
            {
                // The attribute is reset first because File.Delete fails on a read-only file.
                File.SetAttributes(filename, FileAttributes.Normal);
                File.Delete(filename);
            }
        }

        /// <summary>
        /// 新建DBF文件（表头和字段描述，没有记录）；已有的同名文件被覆盖
        /// Character fields only. Names are cut to 10 bytes; the adjusted descriptors are written
        /// back into fields.
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <param name="fieldCount">字段数</param>
        /// <param name="fields">字段描述（前 fieldCount 个）</param>
        public void creatdbf(string filename, int fieldCount, ref DBGlobal.DBColumn[] fields)
        {
            // fields may be longer than fieldCount. Only its first fieldCount entries are used,
            // and they are changed in place.
            if (fieldCount < 1 || fieldCount > DBGlobal.MAX_FIELDS || fields == null || fields.Length < fieldCount)
            {
                throw new ArgumentOutOfRangeException("fieldCount", fieldCount, "DBF field count must be 1-" + DBGlobal.MAX_FIELDS);
            }
            // Closing first writes any pending header update of a file still open here, which may
            // be the very file about to be overwritten.
            close();

            // Offsets start at 1 because byte 0 of each record is the flag byte. For example,
            // widths 10 and 20 give offsets 1 and 11 and a recordLen of 31.
            int recordLen = 1;
            for (int i = 0; i < fieldCount; i++)
            {
                NormalizeField(ref fields[i]);
                fields[i].offset = recordLen;
                recordLen += fields[i].width;
            }
            // recordLen is stored in two header bytes, so it must fit in an unsigned 16-bit value.
            if (recordLen > ushort.MaxValue)
            {
                throw new ArgumentException("DBF record longer than 65535 bytes");
            }
            // The extra byte holds HEADER_TERMINATOR after the descriptors. headerLen is also the
            // position where the first record starts.
            int headerLen = DBGlobal.HEADER_SIZE + fieldCount * DBGlobal.FIELD_DESCRIPTOR_SIZE + 1;

            DBGlobal.DBTable table = new DBGlobal.DBTable();
            table.version = DBGlobal.DBASE3_VERSION;
            table.lastUpdate = DateTime.Today;
            table.reCord = 0;
            table.headerLen = headerLen;
            table.recordLen = recordLen;
            table.fieldCount = fieldCount;
            table.languageDriver = DBGlobal.LANGUAGE_DRIVER_936;

            // The buffer is one byte longer than headerLen, so the empty file ends with
            // END_OF_FILE exactly where the first record will go; add_record writes over it.
            byte[] header = new byte[headerLen + 1];
            WriteTableHeader(header, table);
            for (int i = 0; i < fieldCount; i++)
            {
                int pos = DBGlobal.HEADER_SIZE + i * DBGlobal.FIELD_DESCRIPTOR_SIZE;
                // NormalizeField has already cut the name to FIELD_NAME_LEN bytes. The buffer
                // starts zeroed, so a shorter name stays zero-padded.
                byte[] name = encoding.GetBytes(fields[i].name);
                Array.Copy(name, 0, header, pos, name.Length);
                // Bytes 11, 16 and 17 of each descriptor hold type, width and decimals, the same
                // positions ReadHeader reads. The other bytes stay zero.
                header[pos + 11] = (byte)fields[i].type;
                header[pos + 16] = fields[i].width;
                header[pos + 17] = fields[i].decimals;
            }
            header[headerLen - 1] = DBGlobal.HEADER_TERMINATOR;
            header[headerLen] = DBGlobal.END_OF_FILE;

            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                fs.Write(header, 0, header.Length);
            }

            // When the caller passed dbf itself, its entries already hold the normalized
            // descriptors. Otherwise the first fieldCount entries are copied into a new array of
            // MAX_FIELDS slots.
            if (!ReferenceEquals(fields, dbf))
            {
                dbf = new DBGlobal.DBColumn[Math.Max(DBGlobal.MAX_FIELDS, fieldCount)];
                Array.Copy(fields, dbf, fieldCount);
            }
            // dbstr now describes the new empty file, but no stream is open, so opendbf is still
            // needed before add_record.
            dbstr = table;
        }

        /// <summary>
        /// 打开DBF文件，读出表头和字段描述
        /// Opened for update when the file allows it (add_record), otherwise read-only.
        /// </summary>
        public void opendbf(string filename)
        {
            close();
            try
            {
                // FileShare.Read lets other programs read the file while this one may write to it.
                stream = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                canWrite = true;
            }
            catch (UnauthorizedAccessException)
            {
                // The read-only fallback shares ReadWrite, so a file another program holds open
                // for writing can still be opened.
                stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                canWrite = false;
            }
            catch (IOException)
            {
                // Held open by another program (sharing violation): read it as it is.
                stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                canWrite = false;
            }

            // A bad header closes the stream before the exception is rethrown, so no file handle
            // is left open.
            try
            {
                ReadHeader();
            }
            catch
            {
                close();
                throw;
            }
        }

        /// <summary>
        /// 读第 index 条记录（从0开始）到 dbf[k].value
        /// Character values lose their padding spaces, numbers and dates their blanks.
        /// </summary>
        public void read_fileds(int index)
        {
            CheckOpen();
            // ReadHeader may have lowered reCord to the records actually present, so a truncated
            // file throws here instead of reading past its end.
            if (index < 0 || index >= dbstr.reCord)
            {
                throw new ArgumentOutOfRangeException("index", index, "DBF record index out of range");
            }
            // For example, with headerLen 200 and recordLen 31, record 2 starts at 200 + 62 = 262.
            stream.Position = (long)dbstr.headerLen + (long)index * dbstr.recordLen;
            ReadFully(recordBuffer, dbstr.recordLen);

            for (int i = 0; i < dbstr.fieldCount; i++)
            {
                // Each field is decoded separately from its own offset, so a double-byte character
                // never spans two fields.
                string text = encoding.GetString(recordBuffer, dbf[i].offset, dbf[i].width);
                // Trailing spaces and NULs are dropped from every type; non-character fields also
                // lose leading blanks.
                text = text.TrimEnd(' ', '\0');
                if (dbf[i].type != DBGlobal.DBTable.COLUMN_TYPE.COL_TYPE_CHAR)
                {
                    text = text.Trim();
                }
                // The value is overwritten by the next read, so callers must copy it out first.
                dbf[i].value = text;
            }
        }

        /// <summary>
        /// 清空 dbf[k].value
        /// </summary>
        public void clear_dbfvalues()
        {
            // Every slot is cleared, including those beyond fieldCount.
            for (int i = 0; i < dbf.Length; i++)
            {
                dbf[i].value = string.Empty;
            }
        }

        /// <summary>
        /// 把 dbf[k].value 作为一条新记录加到文件末尾
        /// Text is GB2312, cut to the field width without splitting a character and padded on the
        /// right (only character fields are written).
        /// </summary>
        public void add_record()
        {
            CheckOpen();
            if (!canWrite)
            {
                throw new IOException("DBF file is open read-only");
            }

            byte[] record = new byte[dbstr.recordLen];
            // Spaces fill the record, so shorter values are padded on the right and unset fields
            // come out blank.
            for (int i = 0; i < record.Length; i++)
            {
                record[i] = 0x20;
            }
            record[0] = DBGlobal.RECORD_VALID;
            for (int i = 0; i < dbstr.fieldCount; i++)
            {
                byte[] text = FieldBytes(dbf[i]);
                // FieldBytes never returns more than the field width, so a value cannot run into
                // the next field.
                Array.Copy(text, 0, record, dbf[i].offset, text.Length);
            }

            // A new record goes where the old END_OF_FILE byte was, and writing past the end grows
            // the file. close writes a fresh end mark afterwards.
            stream.Position = (long)dbstr.headerLen + (long)dbstr.reCord * dbstr.recordLen;
            stream.Write(record, 0, record.Length);
            // Only the in-memory count changes here; the count on disk stays old until close.
            dbstr.reCord++;
            modified = true;
        }

        /// <summary>
        /// 关闭文件；写过记录时更新表头的日期和记录数，并在末尾写0x1A
        /// </summary>
        public void close()
        {
            if (stream == null)
            {
                return;
            }
            try
            {
                // A read-only or unchanged file is only disposed.
                if (modified && canWrite)
                {
                    dbstr.lastUpdate = DateTime.Today;
                    long end = (long)dbstr.headerLen + (long)dbstr.reCord * dbstr.recordLen;
                    stream.Position = end;
                    stream.WriteByte(DBGlobal.END_OF_FILE);
                    // SetLength cuts off anything after the new end mark, such as bytes left over
                    // from a longer earlier file.
                    stream.SetLength(end + 1);

                    // Only the first 8 header bytes are read back and changed: the date in bytes 1
                    // to 3 and the record count in bytes 4 to 7. Version and lengths stay as they
                    // were.
                    byte[] header = new byte[8];
                    stream.Position = 0;
                    ReadFully(header, 8);
                    // The year is stored in one byte as its offset from 1900.
                    header[1] = (byte)(dbstr.lastUpdate.Year - 1900);
                    header[2] = (byte)dbstr.lastUpdate.Month;
                    header[3] = (byte)dbstr.lastUpdate.Day;
                    WriteInt32(header, 4, dbstr.reCord);
                    stream.Position = 0;
                    stream.Write(header, 0, 8);
                    stream.Flush();
                }
            }
            finally
            {
                // The finally block disposes and resets state even if the header update throws, so
                // the parser can be opened again.
                stream.Dispose();
                stream = null;
                modified = false;
                canWrite = false;
            }
        }

        #region 内部

        private void CheckOpen()
        {
            if (stream == null)
            {
                throw new InvalidOperationException("DBF file is not open");
            }
        }

        private void ReadHeader()
        {
            byte[] head = new byte[DBGlobal.HEADER_SIZE];
            ReadFully(head, DBGlobal.HEADER_SIZE);

            DBGlobal.DBTable table = new DBGlobal.DBTable();
            table.version = head[0];
            try
            {
                // Month and day 0 are raised to 1. Any other impossible date becomes
                // DateTime.MinValue instead of failing the open.
                table.lastUpdate = new DateTime(1900 + head[1], Math.Max(1, (int)head[2]), Math.Max(1, (int)head[3]));
            }
            catch (ArgumentOutOfRangeException)
            {
                table.lastUpdate = DateTime.MinValue;
            }
            table.reCord = BitConverter.ToInt32(new byte[] { head[4], head[5], head[6], head[7] }, 0);
            // Header and record lengths are two-byte little-endian values; for example, bytes 0x61
            // 0x00 give 97.
            table.headerLen = head[8] | (head[9] << 8);
            table.recordLen = head[10] | (head[11] << 8);
            table.languageDriver = head[29];
            // These checks reject headers with no room for a descriptor, negative counts and
            // zero-length records. The recordLen check also keeps the division below from dividing
            // by zero.
            if (table.headerLen < DBGlobal.HEADER_SIZE + 1 || table.recordLen < 1 || table.reCord < 0)
            {
                throw new InvalidDataException("Not a DBF file");
            }

            // Descriptors run up to the 0x0D terminator (Visual FoxPro files put 263 more bytes
            // after it, which headerLen already covers).
            int count = 0;
            // The array has at least MAX_FIELDS slots, so callers can index dbf as they do when
            // writing, and more when the header has room for more descriptors.
            DBGlobal.DBColumn[] columns = new DBGlobal.DBColumn[Math.Max(DBGlobal.MAX_FIELDS, (table.headerLen - DBGlobal.HEADER_SIZE) / DBGlobal.FIELD_DESCRIPTOR_SIZE)];
            int offset = 1;
            byte[] desc = new byte[DBGlobal.FIELD_DESCRIPTOR_SIZE];
            // The loop also stops at the header's end, so a missing terminator cannot pull record
            // data in as descriptors.
            while (DBGlobal.HEADER_SIZE + (count + 1) * DBGlobal.FIELD_DESCRIPTOR_SIZE <= table.headerLen)
            {
                // Reading one byte first tells a descriptor from the terminator; the remaining
                // bytes are read only for a descriptor.
                int first = stream.ReadByte();
                if (first < 0 || first == DBGlobal.HEADER_TERMINATOR)
                {
                    break;
                }
                desc[0] = (byte)first;
                ReadFully(desc, 1, DBGlobal.FIELD_DESCRIPTOR_SIZE - 1);

                int nameLen = 0;
                // A name ends at the first NUL within 11 bytes.
                while (nameLen < 11 && desc[nameLen] != 0)
                {
                    nameLen++;
                }
                columns[count].name = encoding.GetString(desc, 0, nameLen).Trim();
                columns[count].type = (DBGlobal.DBTable.COLUMN_TYPE)(char)desc[11];
                columns[count].width = desc[16];
                columns[count].decimals = desc[17];
                columns[count].value = string.Empty;
                // Offsets are summed from the widths in file order, the same layout creatdbf
                // produces.
                columns[count].offset = offset;
                offset += desc[16];
                count++;
            }
            // Fields adding up to more than recordLen would make read_fileds read past the record
            // buffer, so such a file is rejected.
            if (count == 0 || offset > table.recordLen)
            {
                throw new InvalidDataException("Bad DBF field descriptors");
            }
            table.fieldCount = count;
            // Unused slots get empty strings, so code reading past fieldCount sees empty values
            // rather than null.
            for (int i = count; i < columns.Length; i++)
            {
                columns[i].value = string.Empty;
            }

            // A file cut short holds fewer records than its header says.
            long available = (stream.Length - table.headerLen) / table.recordLen;
            // A file shorter than its header gives a negative count, which is read as no records.
            if (available < 0)
            {
                available = 0;
            }
            // For example, with headerLen 200, recordLen 31 and a file length of 300, (300 - 200)
            // / 31 = 3 whole records, even if the header claims 10. A partial last record is not
            // counted.
            if (table.reCord > available)
            {
                table.reCord = (int)available;
            }

            // dbf and dbstr are replaced only after every check has passed, so a failed open
            // leaves the previous layout in place.
            dbf = columns;
            dbstr = table;
            recordBuffer = new byte[table.recordLen];
            modified = false;
        }

        private void NormalizeField(ref DBGlobal.DBColumn field)
        {
            if (field.name == null)
            {
                field.name = string.Empty;
            }
            // Names are trimmed and cut by bytes, so a Chinese name keeps only as many whole
            // characters as fit.
            field.name = CutToBytes(field.name.Trim(), DBGlobal.FIELD_NAME_LEN);

            // Any type other than character throws, and creatdbf calls this before the file is
            // created.
            if (field.type != DBGlobal.DBTable.COLUMN_TYPE.COL_TYPE_CHAR)
            {
                throw new ArgumentException("DBF field type not supported for writing: " + field.type);
            }
            if (field.width < 1 || field.width > DBGlobal.MAX_CHAR_WIDTH)
            {
                throw new ArgumentException("DBF character field " + field.name + " needs a width of 1-" + DBGlobal.MAX_CHAR_WIDTH);
            }
            // Decimals are forced to 0.
            field.decimals = 0;
        }

        /// <summary>
        /// The field's value as bytes no longer than its width.
        /// </summary>
        private byte[] FieldBytes(DBGlobal.DBColumn field)
        {
            // A null value is written as blank.
            string value = field.value ?? string.Empty;
            byte[] bytes = encoding.GetBytes(value);
            // A value that already fits is used as encoded; only overlong ones are cut.
            if (bytes.Length <= field.width)
            {
                return bytes;
            }
            return encoding.GetBytes(CutToBytes(value, field.width));
        }

        /// <summary>
        /// The longest start of text whose encoding fits in maxBytes (a double-byte character is
        /// never split).
        /// </summary>
        private string CutToBytes(string text, int maxBytes)
        {
            if (encoding.GetByteCount(text) <= maxBytes)
            {
                return text;
            }
            int length = text.Length;
            // Characters are dropped from the end until the prefix fits. For example, a width of 5
            // and three two-byte characters keeps two (4 bytes) rather than splitting the third.
            while (length > 0 && encoding.GetByteCount(text.Substring(0, length)) > maxBytes)
            {
                length--;
            }
            // A high surrogate left at the end is dropped too, so a surrogate pair is never
            // halved.
            if (length > 0 && char.IsHighSurrogate(text[length - 1]))
            {
                length--;
            }
            return text.Substring(0, length);
        }

        private static void WriteTableHeader(byte[] header, DBGlobal.DBTable table)
        {
            // The layout matches what ReadHeader reads: version at 0, date at 1 to 3, count at 4
            // to 7, headerLen at 8 and 9, recordLen at 10 and 11, language driver at 29. All other
            // bytes stay zero.
            header[0] = table.version;
            header[1] = (byte)(table.lastUpdate.Year - 1900);
            header[2] = (byte)table.lastUpdate.Month;
            header[3] = (byte)table.lastUpdate.Day;
            WriteInt32(header, 4, table.reCord);
            header[8] = (byte)(table.headerLen & 0xFF);
            header[9] = (byte)((table.headerLen >> 8) & 0xFF);
            header[10] = (byte)(table.recordLen & 0xFF);
            header[11] = (byte)((table.recordLen >> 8) & 0xFF);
            header[29] = table.languageDriver;
        }

        private static void WriteInt32(byte[] buffer, int pos, int value)
        {
            // Lowest byte first; for example, 300 becomes 2C 01 00 00.
            buffer[pos] = (byte)(value & 0xFF);
            buffer[pos + 1] = (byte)((value >> 8) & 0xFF);
            buffer[pos + 2] = (byte)((value >> 16) & 0xFF);
            buffer[pos + 3] = (byte)((value >> 24) & 0xFF);
        }

        private void ReadFully(byte[] buffer, int count)
        {
            ReadFully(buffer, 0, count);
        }

        private void ReadFully(byte[] buffer, int offset, int count)
        {
            // FileStream.Read may return fewer bytes than asked, so it is called in a loop. A zero
            // read means the file ended early, and that throws.
            while (count > 0)
            {
                int n = stream.Read(buffer, offset, count);
                if (n <= 0)
                {
                    throw new EndOfStreamException("DBF file ends too early");
                }
                offset += n;
                count -= n;
            }
        }

        #endregion
    }
}
