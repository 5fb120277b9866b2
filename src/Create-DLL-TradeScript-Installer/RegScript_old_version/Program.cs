/*
 * Finds TradeScript.dll anywhere under the user's roaming SmartX™ plugins folder and registers the
 * first match silently through regsvr32. Success ends the program at once; otherwise it prints a
 * message and waits for a key.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace RegTradeScript
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            { 
                string rootFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ITInvest\SmartX™\plugins";
                // A missing plugins folder throws here, and the catch below prints that
                // exception's message.
                string[] files = Directory.GetFiles(rootFolder, "TradeScript.dll", SearchOption.AllDirectories);
                // A failed registration also falls through to the not-found message.
                if (files != null && files.Length > 0 && RegisterDll(files[0]))
                    return;
                Console.WriteLine("File 'TradeScript.dll' was not found");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            Console.WriteLine("Press any key to continue...");
            Console.ReadKey();
        }


        public static bool RegisterDll(string filePath)
        {
            try
            {
                // /s suppresses regsvr32's dialogs; the quotes keep a path with spaces as one
                // argument.
                string cmd = "/s \"" + filePath + "\"";
                Process proc = new Process();
                proc.StartInfo.FileName = "regsvr32.exe";
                proc.StartInfo.Arguments = cmd;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.Start();
                proc.WaitForExit();
                int pResultCode = proc.ExitCode;
                proc.Close();
                // Only exit code 0 counts as success.
                return (pResultCode == 0);
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return false;
        }

    }
}
