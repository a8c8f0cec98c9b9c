/*
 * Turns command-line switches into an ordered list of actions when the form is built, then carries
 * them out when the form loads, writing progress to the read-only text box. An action can start a
 * program, start one and wait for it to exit, set the TouchFLO 3D Today item's registry "Enabled"
 * value and send a broadcast message, or kill the current process. The list is filled only in the
 * constructor and read only in Form1_Load, so the actions run in argument order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MyTaskManagerPPC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Imported from coredll, the Windows CE system library; Manila uses it to send its
        /// broadcast after changing the registry.
        /// </summary>
        [DllImport("coredll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, Int32 Msg, Int32 wParam, Int32 lParam);
        
        public bool programQuit = false;

        private List<ProcessList> listProcess = new List<ProcessList>();

        /// <summary>
        /// Each switch sets a flag that makes the next argument its value. For example, the
        /// arguments "-r", "a.exe", "-q" queue Run(a.exe) and then Quit, while a trailing "-r" with
        /// nothing after it queues nothing.
        /// </summary>
        public Form1(string[] args)
        {
            // Konstruktor inicializuje hlavní okno programu
            InitializeComponent();
            
            // Předaný paramer, ze kterého budeme provádět další operace
            bool zprac = false;
            bool zpracMan = false;
            bool zpracRunWait = false;

            foreach (string zpracString in args)
            {
                // Jestliže se jedná o zpracování parametru SPOUŠTĚNÍ
                if (zprac) 
                {
                    ProcessList pr = new ProcessList();
                    pr.typ = ProcessList.Typ.Run;
                    pr.runString = zpracString;
                    listProcess.Add(pr);
                }

                // Jestliže se jedná o zpracování parametru Manila
                if (zpracMan)
                {
                    ProcessList pr = new ProcessList();
                    pr.typ = ProcessList.Typ.Manila;
                    // Only the exact string "1" turns TouchFLO 3D on; "0" or any other value turns
                    // it off.
                    pr.manila = zpracString == "1";
                    listProcess.Add(pr);
                }

                // Čekej než proces skončí
                if (zpracRunWait)
                {
                    ProcessList pr = new ProcessList();
                    pr.typ = ProcessList.Typ.RunWait;
                    pr.runString = zpracString;
                    listProcess.Add(pr);
                }

                // The "-q" test runs even when a flag is set, so after "-r" an argument "-q"
                // queues both a Run of "-q" and a Quit.
                if (zpracString == "-q")
                {
                    ProcessList pr = new ProcessList();
                    pr.typ = ProcessList.Typ.Quit;
                    listProcess.Add(pr);
                }

                // All three flags are reassigned on every argument, so each stays true for exactly
                // one following argument.
                zprac = zpracString == "-r";
                zpracMan = zpracString == "-manila";
                zpracRunWait = zpracString == "-rw";
            }
        }

        // Metoda, která zapisuje do okna zprávu o průběhu procesu
        public void ZapsatZpravu(string zprava)
        {
            // Zapsat text
            textBox1.Text += zprava + "\r\n";
            // Posunout na začátek TextBoxu
            textBox1.Select(0, 0);
        }

        // Proveď proces
        public void ProvedProcess(ProcessList process)
        {
            switch (process.typ)
            {
                    // Jestliže se jedná o typ SPOUSTĚNÍ
                case ProcessList.Typ.Run:
                    ZapsatZpravu("Spouštím: " + process.runString);

                    // Start failures are written to the log and not rethrown, so the remaining
                    // queued actions still run.
                    try
                    {
                        // Spuštění programu
                        Process p = Process.Start(process.runString, "");
                        // Aktualizuje všechny vlastnosti procesu
                        p.Refresh();
                    }
                    catch (Exception exc)
                    {
                        // Oznámení aplikace, že proces nemůže být spuštěn
                        ZapsatZpravu(exc.Message);
                    }
                
                    break;

                    // Jestliže se jedná o typ UKONČENÍ PROCESU
                case ProcessList.Typ.Quit:
                    // Ukončí vlastní proces programu
                    Process.GetCurrentProcess().Kill();
                    // Kill ends the process at once, so no action queued after Quit runs.
                    break;

                case ProcessList.Typ.Manila:
                    if (false == process.manila)
                    {
                        // Ukončí Manilu
                        ZapsatZpravu("Ukončuji TouchFLO 3D (Manila)");

                        // Success means the value that Manila returns from SendMessage is exactly
                        // 1; any other value is reported as a failure.
                        if (Manila(false) == 1)
                            ZapsatZpravu("TouchFLO 3D (Manila) bylo ukončeno");
                        else
                            ZapsatZpravu("TouchFLO 3D (Manila) nebylo řádně ukončeno");
                    }
                    else
                    {
                        // Spustí Manilu
                        ZapsatZpravu("Spouštím TouchFLO 3D (Manila)");

                        if (Manila(true) == 1)
                            ZapsatZpravu("TouchFLO 3D (Manila) bylo spuštěno");
                        else
                            ZapsatZpravu("TouchFLO 3D (Manila) nebylo řádně spuštěno");
                    }
                    break;

                case ProcessList.Typ.RunWait:
                    ZapsatZpravu("Čekám na ukončení programu");
                    try
                    {
                        Process p2 = Process.Start(process.runString, "");
                        // WaitForExit blocks the thread running Form1_Load, so the window does not
                        // respond and later actions wait until the started program exits.
                        p2.WaitForExit();
                        p2.Refresh();
                        ZapsatZpravu("Program byl ukončen");
                    }
                    catch (Exception exc)
                    {
                        ZapsatZpravu(exc.Message);
                    }
                    break;

            }
        }

        /// <summary>
        /// One queued action. Run and RunWait read runString, Manila reads manila, and Quit reads
        /// neither field.
        /// </summary>
        public class ProcessList
        {
            public Typ typ;
            public string runString;
            public bool manila;
            public List<ProcessList> listProcess;

            public enum Typ
            {
                Run, Manila, RunWait, Quit
            }
        }

        /// <summary>
        /// Writes 1 or 0 to the "Enabled" DWORD under the TouchFLO 3D Today item key, flushes
        /// HKEY_LOCAL_MACHINE, then broadcasts message 26 with wParam 0xF2 to handle 0xFFFF and
        /// returns the result as an int.
        /// </summary>
        public static int Manila(bool run)
        {
            int msg = 26;
            IntPtr hWnd = new IntPtr(0xFFFF);
            Microsoft.Win32.RegistryKey manilka;

            manilka = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Today\Items\TouchFLO 3D", true);

            // If the key cannot be opened, nothing is written, but the flush and broadcast still
            // happen, so the return value does not show whether the setting changed.
            if (manilka != null)
            {
                // The value is SET
                manilka.SetValue("Enabled", run? 1 : 0, Microsoft.Win32.RegistryValueKind.DWord);
                // Closing the key saves the value before the broadcast, so windows that reread
                // the setting see it; flushing the root alone does not save the subkey.
                manilka.Close();
            }


            Microsoft.Win32.Registry.LocalMachine.Flush();
            Microsoft.Win32.Registry.LocalMachine.Close();

            return SendMessage(hWnd, msg, 0x000000F2, 0).ToInt32();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Closing the main form ends Application.Run in Main, and with it the program.
            this.Close();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Proveď všechny předané příkazy
            foreach (ProcessList pr in listProcess)
            {
                // Actions run one after another in the order given, so a RunWait holds back every
                // action after it.
                ProvedProcess(pr);
            }
        }
    }
}
