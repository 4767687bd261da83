using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BRATENO.Tests
{
    /// <summary>
    /// The terminals' stand-ins (stubs/, README "Stand-ins") as a test starts and stops them: the terminal
    /// script (stubs/terminal/terminal.py, copied beside the tests) on the far end of a socat pty pair or as
    /// a WiFi client, and the folder that plays the memory of a terminal in the USB cradle.
    /// </summary>
    internal abstract class StandIn : IDisposable
    {
        private readonly List<Process> processes = new List<Process>();

        protected StandIn()
        {
            Folder = Path.Combine(Path.GetTempPath(), "brateno-terminal-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            LogFile = Path.Combine(Folder, "terminal.log");
        }

        public string Folder { get; private set; }

        /// <summary>The terminal script's JSON lines.</summary>
        public string LogFile { get; private set; }

        public static string Script
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "terminal.py"); }
        }

        public string[] Log()
        {
            if (!File.Exists(LogFile))
            {
                return new string[0];
            }
            using (FileStream stream = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>The log line of the given step or event, e.g. "\"kind\": \"goods\""; null if none.</summary>
        public string Line(string part)
        {
            return Log().FirstOrDefault(line => line.Contains(part));
        }

        public bool Done
        {
            get { return Line("\"event\": \"done\"") != null; }
        }

        public bool Ended
        {
            get { return processes.Count > 0 && processes[processes.Count - 1].HasExited; }
        }

        protected Process Start(string file, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            // The pty shim is for the program only.
            info.EnvironmentVariables.Remove("LD_PRELOAD");
            Process process = Process.Start(info);
            process.OutputDataReceived += delegate { };
            process.ErrorDataReceived += delegate { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            processes.Add(process);
            return process;
        }

        protected static string Quote(string value)
        {
            return "\"" + value + "\"";
        }

        public void Dispose()
        {
            for (int i = processes.Count - 1; i >= 0; i--)
            {
                try
                {
                    if (!processes[i].HasExited)
                    {
                        processes[i].Kill();
                        processes[i].WaitForExit(5000);
                    }
                }
                catch (InvalidOperationException)
                {
                }
                processes[i].Dispose();
            }
            Cleanup();
        }

        protected virtual void Cleanup()
        {
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }
    }

    /// <summary>Radio base and terminals on a serial line: a socat pty pair, the program's end is Port.</summary>
    internal sealed class SerialStandIn : StandIn
    {
        public SerialStandIn(string steps)
        {
            Port = Path.Combine(Folder, "ttyPC");
            string far = Path.Combine(Folder, "ttyTERM");
            Start("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + far);
            for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(far)); i++)
            {
                Thread.Sleep(50);
            }
            Start("python3", Quote(Script) + " serial " + Quote(far) + " --log " + Quote(LogFile) + " --lifetime 60 " + steps);
        }

        public string Port { get; private set; }
    }

    /// <summary>One WiFi terminal: the script as a TCP client bound to 127.0.0.id.</summary>
    internal sealed class WifiStandIn : StandIn
    {
        public WifiStandIn(int port, int id, string steps)
        {
            Start("python3", Quote(Script) + " wifi 127.0.0.1:" + port + " --id " + id + " --save " + Quote(Folder)
                + " --log " + Quote(LogFile) + " --lifetime 60 " + steps);
        }

        /// <summary>A loopback port nothing listens on.</summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// A terminal in the USB cradle: the folder "terminal" beside libOBMSLABHIDDevice.so (copied beside
    /// the tests) is its memory; the terminal is in the cradle while the folder exists.
    /// </summary>
    internal sealed class UsbTerminal : StandIn
    {
        public UsbTerminal()
        {
            Memory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "terminal");
            if (Directory.Exists(Memory))
            {
                Directory.Delete(Memory, true);
            }
            Directory.CreateDirectory(Memory);
        }

        public string Memory { get; private set; }

        /// <summary>Stores scans in the terminal (the records file), with the script's usb-records.</summary>
        public void StoreScans(string steps)
        {
            Process process = Start("python3", Quote(Script) + " usb-records " + Quote(Path.Combine(Memory, "records.txt")) + " " + steps);
            process.WaitForExit(20000);
        }

        public string CradleLog()
        {
            string path = Path.Combine(Memory, "log.txt");
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        /// <summary>Takes the terminal out of the cradle.</summary>
        public void TakeOut()
        {
            Directory.Delete(Memory, true);
        }

        protected override void Cleanup()
        {
            base.Cleanup();
            if (Directory.Exists(Memory))
            {
                Directory.Delete(Memory, true);
            }
        }
    }
}
