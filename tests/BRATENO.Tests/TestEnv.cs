using System;
using System.IO;
using DBAccess.EAI;

namespace BRATENO.Tests
{
    /// <summary>
    /// Points the program's settings and local database at a new folder once per test run.
    /// </summary>
    internal static class TestEnv
    {
        private static readonly object sync = new object();
        private static bool ready;

        public static void Init()
        {
            lock (sync)
            {
                if (ready)
                {
                    return;
                }
                string dir = Path.Combine(Path.GetTempPath(), "brateno-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                ClsGlobal.xmlConfigPath = dir;
                ClsGlobal.objTempDataConnect = new ClsOleDataHepler();
                ready = true;
            }
        }
    }
}
