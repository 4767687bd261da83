/* Stands in for the USB cradle's native library OBMSLABHIDDevice.dll (a terminal in its USB-HID cradle),
 * with every export the program declares in Control.STK.clsDownLoadIntf, Control.DORREVIK.clsDownLoadIntf
 * and Control.STK.clsRealTimeIntf.
 *
 * Build (beside the exe, where Mono finds [DllImport("OBMSLABHIDDevice.dll")] as libOBMSLABHIDDevice.so
 * without any configuration):
 *     gcc -shared -fPIC -O2 -o bin/libOBMSLABHIDDevice.so stubs/usb/libOBMSLABHIDDevice.c
 *
 * A folder plays the terminal's memory: $USB_TERMINAL_DIR, or else the folder "terminal" beside this .so
 * (bin/terminal). The terminal sits in the cradle while that folder exists (AttemptConnection).
 *   records.txt  the scans stored in the terminal, uploaded by UploadCMD/ItemUploadCMD + ListenerPOS:
 *                one USB record per line, in hex (spaces allowed; '#' starts a comment, lines
 *                without bytes are skipped). stubs/terminal/terminal.py usb-records writes this file.
 *   <name>       every file downloaded (DownloadCMD and its kin, then Transferfile) is stored under
 *                its own file name: GOODS.DLF, GOODS.IDX, GOODS.LOT, Bill.DLF, USERS.DLF, update.bin ...
 *   <KIND>.DAT   the bytes sent with TransmitToDevice after DownloadDATABILL (BILLNO.DAT),
 *                DownloadDATAMACHINE (MACHINE.DAT), DownloadDATACOMPANY (COMPANY.DAT) or
 *                DownloadDATA(length, type) (DATA_<type in hex>.DAT).
 *   log.txt      one line per call.
 * Paths from the program keep its backslashes ("...\GOODS.DLF"); they are turned into '/' here.
 * Strings arrive as UTF-8 (Mono's marshalling on Linux). */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <libgen.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define RECORD_MAX 1024   /* the program's receive buffer (ReadLength) */

typedef unsigned char BYTE;

static FILE *upload_fp;          /* records.txt while an upload runs */
static char pending_file[4096];  /* file named by the last download command */
static char pending_data[64];    /* name of what the next TransmitToDevice carries */
static int pending_length;

/* The terminal's memory folder. */
static const char *terminal_dir(void)
{
    static char dir[4096];
    const char *env = getenv("USB_TERMINAL_DIR");
    Dl_info info;
    char self[4096];

    if (env != NULL && env[0] != '\0')
    {
        snprintf(dir, sizeof dir, "%s", env);
        return dir;
    }
    if (dladdr((void *)terminal_dir, &info) != 0 && info.dli_fname != NULL)
    {
        snprintf(self, sizeof self, "%s", info.dli_fname);
        snprintf(dir, sizeof dir, "%s/terminal", dirname(self));
        return dir;
    }
    snprintf(dir, sizeof dir, "terminal");
    return dir;
}

static void member(char *out, size_t size, const char *name)
{
    snprintf(out, size, "%s/%s", terminal_dir(), name);
}

static void logline(const char *format, ...)
{
    char path[4200];
    FILE *fp;
    va_list ap;
    time_t now = time(NULL);
    char stamp[32];

    member(path, sizeof path, "log.txt");
    fp = fopen(path, "a");
    if (fp == NULL)
    {
        return;
    }
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    fprintf(fp, "%s ", stamp);
    va_start(ap, format);
    vfprintf(fp, format, ap);
    va_end(ap);
    fputc('\n', fp);
    fclose(fp);
}

/* The program's path with '\' turned into '/'. */
static void unix_path(char *out, size_t size, const char *path)
{
    size_t i;
    snprintf(out, size, "%s", path == NULL ? "" : path);
    for (i = 0; out[i] != '\0'; i++)
    {
        if (out[i] == '\\')
        {
            out[i] = '/';
        }
    }
}

static const char *base_name(const char *path)
{
    const char *slash = strrchr(path, '/');
    return slash == NULL ? path : slash + 1;
}

/* Copies src to dst; 0 on success. */
static int copy_file(const char *src, const char *dst)
{
    char buffer[65536];
    size_t n;
    int result = 0;
    FILE *in = fopen(src, "rb");
    FILE *out;

    if (in == NULL)
    {
        return -1;
    }
    out = fopen(dst, "wb");
    if (out == NULL)
    {
        fclose(in);
        return -1;
    }
    while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
    {
        if (fwrite(buffer, 1, n, out) != n)
        {
            result = -1;
            break;
        }
    }
    if (ferror(in))
    {
        result = -1;
    }
    fclose(in);
    if (fclose(out) != 0)
    {
        result = -1;
    }
    return result;
}

/* A download command: 0 when the file can be read (Transferfile then stores it), else -1. */
static int download_command(const char *command, const char *filename, int type)
{
    char path[4096];
    struct stat st;

    unix_path(path, sizeof path, filename);
    pending_file[0] = '\0';
    if (stat(path, &st) != 0 || !S_ISREG(st.st_mode))
    {
        logline("%s %02X %s: cannot read (%s)", command, type, path, strerror(errno));
        return -1;
    }
    snprintf(pending_file, sizeof pending_file, "%s", path);
    logline("%s %02X %s (%ld bytes)", command, type, path, (long)st.st_size);
    return 0;
}

static int data_command(const char *name, int length)
{
    snprintf(pending_data, sizeof pending_data, "%s", name);
    pending_length = length;
    logline("%s length %d", name, length);
    return 0;
}

/* Reads the next stored record into buf; its length, or 0 when the memory holds no more. */
static int next_record(BYTE *buf)
{
    char line[4 * RECORD_MAX];
    int n;
    int high;
    const char *p;

    while (upload_fp != NULL && fgets(line, sizeof line, upload_fp) != NULL)
    {
        n = 0;
        high = -1;
        for (p = line; *p != '\0' && *p != '#' && n < RECORD_MAX; p++)
        {
            if (isxdigit((unsigned char)*p))
            {
                int value = isdigit((unsigned char)*p) ? *p - '0' : (tolower((unsigned char)*p) - 'a' + 10);
                if (high < 0)
                {
                    high = value;
                }
                else
                {
                    buf[n++] = (BYTE)(high * 16 + value);
                    high = -1;
                }
            }
        }
        if (n > 0)
        {
            logline("upload record %d bytes", n);
            return n;
        }
    }
    if (upload_fp != NULL)
    {
        fclose(upload_fp);
        upload_fp = NULL;
        logline("upload finished");
    }
    /* The program polls without pausing; a real cradle blocks a little while waiting. */
    usleep(20000);
    return 0;
}

static int start_upload(const char *command, int type)
{
    char path[4200];

    if (upload_fp != NULL)
    {
        fclose(upload_fp);
    }
    member(path, sizeof path, "records.txt");
    upload_fp = fopen(path, "r");
    logline("%s %02X %s", command, type, upload_fp == NULL ? "(no stored records)" : path);
    return 0;
}

static int count_lines(const char *command, const char *filename, int hastitle)
{
    char path[4096];
    char line[8192];
    int count = 0;
    FILE *fp;

    unix_path(path, sizeof path, filename);
    fp = fopen(path, "r");
    if (fp == NULL)
    {
        logline("%s %s: cannot read", command, path);
        return -1;
    }
    while (fgets(line, sizeof line, fp) != NULL)
    {
        if (line[0] != '\r' && line[0] != '\n')
        {
            count++;
        }
    }
    fclose(fp);
    if (hastitle && count > 0)
    {
        count--;
    }
    logline("%s %s: %d rows", command, path, count);
    return count;
}

/* ---- Control.STK.clsDownLoadIntf / Control.DORREVIK.clsDownLoadIntf ---- */

int AttemptConnection(void)
{
    struct stat st;
    const char *dir = terminal_dir();

    if (stat(dir, &st) == 0 && S_ISDIR(st.st_mode))
    {
        logline("AttemptConnection: terminal in the cradle");
        return 0;
    }
    return -1;
}

void USB_Close(void)
{
    if (upload_fp != NULL)
    {
        fclose(upload_fp);
        upload_fp = NULL;
    }
    logline("USB_Close");
}

int DownloadCMD(const char *filename, BYTE type) { return download_command("DownloadCMD", filename, type); }
int ItemDownloadCMD(const char *filename) { return download_command("ItemDownloadCMD", filename, 0x01); }
int IndexDownloadCMD(const char *filename) { return download_command("IndexDownloadCMD", filename, 0x04); }
int LotDownloadCMD(const char *filename) { return download_command("LotDownloadCMD", filename, 0x05); }
int BillDataDownloadCMD(const char *filename) { return download_command("BillDataDownloadCMD", filename, 0x00); }
int FIREDownloadCMD(const char *filename) { return download_command("FIREDownloadCMD", filename, 0x00); }

/* Stores the file named by the last download command in the terminal's memory. */
int Transferfile(const char *filename)
{
    char path[4096];
    char target[4200];

    unix_path(path, sizeof path, filename);
    if (pending_file[0] == '\0' || strcmp(path, pending_file) != 0)
    {
        logline("Transferfile %s: no download command for this file", path);
        return -1;
    }
    member(target, sizeof target, base_name(path));
    if (copy_file(path, target) != 0)
    {
        logline("Transferfile %s: copy failed", path);
        return -1;
    }
    pending_file[0] = '\0';
    logline("Transferfile %s -> %s", path, target);
    return 0;
}

int UploadCMD(BYTE type) { return start_upload("UploadCMD", type); }
int ItemUploadCMD(void) { return start_upload("ItemUploadCMD", 0x00); }

int ListenerPOS(BYTE *data, int serialpos) { (void)serialpos; return next_record(data); }
int Listener(BYTE *data) { return next_record(data); }
int Listener2(BYTE *data) { return next_record(data); }
int Listener747(BYTE *data) { return next_record(data); }

/* Answers to the HYSOFTDB goods request: the stand-in terminal sends none. */
int ListenerUSBCMD(BYTE *data)
{
    (void)data;
    usleep(20000);
    return 0;
}

int DownloadDATABILL(int length) { return data_command("BILLNO", length); }
int DownloadDATAMACHINE(int length) { return data_command("MACHINE", length); }
int DownloadDATACOMPANY(int length) { return data_command("COMPANY", length); }

int DownloadDATA(int length, BYTE type)
{
    char name[32];
    snprintf(name, sizeof name, "DATA_%02X", type);
    return data_command(name, length);
}

/* Stores the bytes announced by the last DownloadDATA* call as <KIND>.DAT. */
int TransmitToDevice(const BYTE *data, int count)
{
    char name[80];
    char path[4200];
    FILE *fp;

    if (pending_data[0] == '\0' || count < 0)
    {
        logline("TransmitToDevice %d bytes: not announced", count);
        return -1;
    }
    snprintf(name, sizeof name, "%s.DAT", pending_data);
    member(path, sizeof path, name);
    fp = fopen(path, "wb");
    if (fp == NULL || (count > 0 && fwrite(data, 1, (size_t)count, fp) != (size_t)count))
    {
        if (fp != NULL)
        {
            fclose(fp);
        }
        logline("TransmitToDevice %s: write failed", path);
        return -1;
    }
    fclose(fp);
    logline("TransmitToDevice %d bytes (announced %d) -> %s", count, pending_length, path);
    pending_data[0] = '\0';
    return 0;
}

/* The ImportText family loads a text file into the library's memory; the count of data rows. */
int ImportText(const char *filename, int hastitle, const char *separator) { (void)separator; return count_lines("ImportText", filename, hastitle); }
int ImportText2(const char *filename, int hastitle, const char *separator) { (void)separator; return count_lines("ImportText2", filename, hastitle); }
int ImportTextCMD(const char *filename, int hastitle, const char *separator, BYTE item, BYTE index, BYTE lot) { (void)separator; (void)item; (void)index; (void)lot; return count_lines("ImportTextCMD", filename, hastitle); }
int ImportTextBase(const char *filename, int hastitle, const char *separator, BYTE type) { (void)separator; (void)type; return count_lines("ImportTextBase", filename, hastitle); }
int ImportTextBill(const char *filename, int hastitle, const char *separator, BYTE type, BYTE billtype) { (void)separator; (void)type; (void)billtype; return count_lines("ImportTextBill", filename, hastitle); }
int ImportTextCMDX7(const char *filename, int hastitle, const char *separator, BYTE item, BYTE index) { (void)separator; (void)item; (void)index; return count_lines("ImportTextCMDX7", filename, hastitle); }

/* ---- Control.STK.clsRealTimeIntf ---- */

void GetOpenCode(BYTE *data) { data[0] = 0xFD; data[1] = 0xFC; data[2] = 0xFF; }
void GetCloseCode(BYTE *data) { data[0] = 0xFD; data[1] = 0xFC; data[2] = 0x00; }

/* The frame check of the serial protocol, as ClsRealTimeControl.CheckData does it. */
int CheckData(const BYTE *data, int count)
{
    int last;
    int i;
    unsigned int sum = 0;

    if (count < 3)
    {
        return 0xF5;
    }
    if (data[0] == 0x01 && (data[2] == 0x03 || data[2] == 0x93))
    {
        return 0x80 ^ data[2];
    }
    if (data[0] != 0xFD)
    {
        return 0xF5;
    }
    if (data[1] == 0xFC)
    {
        /* the base station's answers: 00 (close), FF (open) and the 433M status codes 01..04 */
        return (data[2] == 0xFF || data[2] <= 0x04) ? data[2] : 0xF5;
    }
    if (data[1] != 0xFA || count < 8)
    {
        return 0xF5;
    }
    if ((data[4] < 0x01 || data[4] > 0x04) && (data[4] < 0x11 || data[4] > 0x14))
    {
        return 0xF5;
    }
    last = data[3];
    if (last + 1 >= count)
    {
        return 0xF5;
    }
    for (i = 2; i < last; i++)
    {
        sum += data[i];
    }
    if (data[last] != ((sum >> 8) & 0xFF) || data[last + 1] != (sum & 0xFF))
    {
        return 0xFE;
    }
    return 0x40 ^ data[4];
}

/* Frame decoding and reply packing: the program does these in managed code (ClsRealTimeControl,
 * Cls787RealTimeControl) and nothing calls these exports; the stand-in answers "not supported" (-1)
 * and leaves an empty output. */
static int not_supported(const char *name, BYTE *out)
{
    if (out != NULL)
    {
        out[0] = 0;
    }
    logline("%s: not supported by the stand-in", name);
    return -1;
}

int AnalyseData(const BYTE *data, int count, int usb, BYTE *send, BYTE *out) { (void)data; (void)count; (void)usb; (void)send; return not_supported("AnalyseData", out); }
int AnalyseData2(const BYTE *data, int count, int usb, BYTE *send, BYTE *out) { (void)data; (void)count; (void)usb; (void)send; return not_supported("AnalyseData2", out); }
int AnalyseDataX7(const BYTE *data, int count, int usb, BYTE *send, BYTE *out) { (void)data; (void)count; (void)usb; (void)send; return not_supported("AnalyseDataX7", out); }
int AnalyseQueryData(const BYTE *data, int count, BYTE *send, BYTE *out) { (void)data; (void)count; (void)send; return not_supported("AnalyseQueryData", out); }
int ReturnGoodsInfo(BYTE *data, int start, const char *name, const char *spec, const char *unit, const char *stock, const char *inprice, const char *outprice)
{
    (void)data; (void)start; (void)name; (void)spec; (void)unit; (void)stock; (void)inprice; (void)outprice;
    return not_supported("ReturnGoodsInfo", NULL);
}
int ReturnGoodsInfo3(BYTE *data, int start, const char *code, const char *barcode, const char *name, const char *spec, const char *unit, const char *stock, const char *inprice, const char *outprice, const char *outprice2, int lotcount)
{
    (void)data; (void)start; (void)code; (void)barcode; (void)name; (void)spec; (void)unit; (void)stock; (void)inprice; (void)outprice; (void)outprice2; (void)lotcount;
    return not_supported("ReturnGoodsInfo3", NULL);
}
int ReturnLotInfo2(BYTE *data, int start, const char *lot, const char *productdate, const char *expiredate, const char *stock)
{
    (void)data; (void)start; (void)lot; (void)productdate; (void)expiredate; (void)stock;
    return not_supported("ReturnLotInfo2", NULL);
}
