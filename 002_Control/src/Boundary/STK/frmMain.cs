/*
 * Handles bytes arriving on serialPort1. It waits until the count of pending bytes stops changing,
 * then either reads and drops an oversized burst or reads the bytes and passes them to
 * receivedata. Serial-port exceptions are handed to CloseonError.
 */
using System;
using Control.STK;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using DBAccess;
using DefineCentre;
using DBAccess.EAI;

namespace Boundary.STK
{
    public partial class frmMain : Form
    {
		public void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int length0;

            try
            {
                if (!serialPort1.IsOpen)
                {
                    return;
                }
            }
            catch (Exception er)
            {
                CloseonError(er);
            }
            
            byte[] readbuffer = new byte[ReadLength];

            // The loop ends only when BytesToRead is the same before and after a 10 ms sleep, so a
            // message that arrives in pieces is read as one block.
            while (true)
            {
                try
                {
                    length0 = serialPort1.BytesToRead;

                    Thread.Sleep(10);
                    if (length0 == serialPort1.BytesToRead)
                    {
                        break;
                    }
                }
                catch (Exception er1)
                {
                    CloseonError(er1);
                    return;
                }

            }
			
			try
            {
                // A burst of ReadLength bytes or more is drained and dropped. For example, with
                // ReadLength 64 and 150 bytes pending, it reads 64 into readbuffer, then 64 and 22
                // into readbuffer1, and passes nothing on.
                if (length0 >= ReadLength)
                {
                    int n = length0;
                    length0 = serialPort1.Read(readbuffer, 0, ReadLength);

                    n -= length0;
                    byte[] readbuffer1 = new byte[ReadLength];
                    while (n > 0)
                    {
                        if (n > ReadLength)
                        {
                            serialPort1.Read(readbuffer1, 0, ReadLength);
                            n -= ReadLength;
                        }
                        else
                        {
                            serialPort1.Read(readbuffer1, 0, n);
                            n = 0;
                        }
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo(@"丢弃:" + length0.ToString() + ";" + ClsBitDataControl.GetAsciiString(readbuffer, length0));
                    }
                    return;
                }

                length0 = serialPort1.Read(readbuffer, 0, length0);
            }
            catch (Exception er2)
            {
                CloseonError(er2);
                return;
            }            

            // While threadrunflag is false, only reads of five bytes or fewer reach receivedata.
            if (!threadrunflag && (length0>5)) {
                return;
            }
			
            receivedata(readbuffer, length0);
        }        
    }
}
