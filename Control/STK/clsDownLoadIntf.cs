/*
 * Declares static entry points into a native device library for connecting over USB HID, sending
 * files or data blocks to the device, uploading, listening for incoming bytes and importing text
 * files. Each call goes directly to the native export with default marshalling; the class holds no
 * state.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Control.STK
{
    public class clsDownLoadIntf
    {
        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern void USB_Close();

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int AttemptConnection();

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int BillDataDownloadCMD(String filename);


        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int LotDownloadCMD(String filename);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int IndexDownloadCMD(String filename);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int ItemDownloadCMD(String filename);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int FIREDownloadCMD(String filename);

        /// <summary>
        /// General form of the download calls, with the command chosen by a byte instead of by a
        /// separate export.
        /// </summary>
        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int DownloadCMD(String filename, byte CMD_TYPE);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int ItemUploadCMD();

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int UploadCMD(byte CMD_TYPE);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int DownloadDATABILL(int length);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int DownloadDATAMACHINE(int length);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int DownloadDATACOMPANY(int length);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int DownloadDATA(int length, byte CMD_TYPE);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int Transferfile(String filename);

        /// <summary>
        /// The managed name differs in case, so EntryPoint maps it to the native export "Listener";
        /// the byte array is passed as a pointer to its elements.
        /// </summary>
        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "Listener")]
        public static extern int listener(byte[] data);


        [DllImport("OBMSLABHIDDevice.dll", EntryPoint = "Listener2")]
        public static extern int listener2(byte[] data);


        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int ListenerPOS(byte[] data, int serialpos);


        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int ListenerUSBCMD(byte[] data);

        /// <summary>
        /// nBytesCount tells the native side how many bytes of data to send.
        /// </summary>
        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int TransmitToDevice(byte[] data, int nBytesCount);

        /// <summary>
        /// The header flag is passed as an int and the separator as a string, unlike the bool and
        /// char used by the managed importer.
        /// </summary>
        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int ImportTextBase(String filename, int hastitle, string strSeparator, byte CMD_TYPE);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int ImportTextBill(String filename, int hastitle, string strSeparator, byte CMD_TYPE, byte BILL_TYPE);

        [DllImport("OBMSLABHIDDevice.dll")]
        public static extern int ImportTextCMDX7(String filename, int hastitle, string strSeparator, byte CMD_ITEM, byte CMD_INDX);

    }
}
