/*
 * Declares P/Invoke bindings to the native OBMSLABHIDDevice.dll for download and upload commands,
 * batch counts and raw byte-buffer transfers. Every method is static extern and returns the DLL's
 * int result unchanged; the class holds no state, so the DLL does all the work.
 */
using System;
using System.Runtime.InteropServices;

namespace Control.DORREVIK
{
    /// <summary>
    /// The DLL is loaded on the first call to any of these methods and must be on the native search
    /// path. A missing DLL or export fails at that call with DllNotFoundException or
    /// EntryPointNotFoundException.
    /// </summary>
    public class clsDownLoadIntf
    {
        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "AttemptConnection")]
        public static extern int AttemptConnection();

        /// <summary>
        /// No CharSet is set, so filename goes to the DLL as a null-terminated ANSI string. Path
        /// characters outside the system code page may not arrive intact.
        /// </summary>
        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "BillDataDownloadCMD")]
        public static extern int BillDataDownloadCMD(string filename);//一键配置  账单、机器、公司信息下载

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "LotDownloadCMD")]
        public static extern int LotDownloadCMD(string filename);

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "IndexDownloadCMD")]
        public static extern int IndexDownloadCMD(string filename);//索引下载

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ItemDownloadCMD")]
        public static extern int ItemDownloadCMD(string filename);//商品下载

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "FIREDownloadCMD")]
        public static extern int FIREDownloadCMD(string filename);

        /// <summary>
        /// CMD_TYPE is marshaled as one unsigned byte.
        /// </summary>
        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "DownloadCMD")]
        public static extern int DownloadCMD(string filename,byte CMD_TYPE);//下载数据

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ItemUploadCMD")]
        public static extern int ItemUploadCMD();//商品上传

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "UploadCMD")]
        public static extern int UploadCMD(byte CMD_TYPE);//上传数据

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "DownloadDATABILL")]
        public static extern int DownloadDATABILL(int length);//传入当前批次账单信息数

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "DownloadDATAMACHINE")]
       public static extern int DownloadDATAMACHINE(int length);//传入当前批次机器数量

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "DownloadDATACOMPANY")]
        public static extern int DownloadDATACOMPANY(int length);//传入当前公司数量

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "DownloadDATA")]
        public static extern int DownloadDATA(int length, byte CMD_TYPE);//传入当前下载批次的数量

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "Transferfile")]
        public static extern int Transferfile(string filename);

        /// <summary>
        /// EntryPoint maps this lower-case C# name to the export Listener. The method may be
        /// renamed freely, but the EntryPoint string must match the export exactly. Only a pointer
        /// to data is passed, with no length, so the array must be large enough for what the DLL
        /// reads or writes.
        /// </summary>
        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "Listener")]
        public static extern int listener(Byte[] data);//  USB专用命令

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "Listener2")]
        public static extern int listener2(Byte[] data);//  USB专用命令

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ListenerPOS")]
        public static extern int ListenerPOS(Byte[] data, int serialpos);

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "ListenerUSBCMD")]
        public static extern int ListenerUSBCMD(Byte[] data);  //  USB

        /// <summary>
        /// nBytesCount travels separately because the DLL gets only a pointer, so it should not
        /// exceed data.Length.
        /// </summary>
        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "TransmitToDevice")]
        public static extern int TransmitToDevice(Byte[] data, int nBytesCount);

        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "Listener747")]
        public static extern int Listener747(Byte[] data);
    }
}
