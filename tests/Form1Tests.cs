/*
 * Tests drive Form1 through its command-line switches, either in this process by constructing and
 * showing the form (Run) or as a child mono process, then compare the text of its first control
 * and the side effects. Shell scripts written into a per-test temporary directory append their
 * names to a shared order file, so Ran shows which programs started and in what order. The
 * registry is Mono's file-backed one, rooted beside the test binaries. TouchFloKey shapes the key
 * on disk, and Enabled reads it back through the registry API.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

// The forms share one display, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyTaskManagerPPC.Tests
{
    public class Form1Tests : IDisposable
    {
        // Mono's file registry stands in for the device's. It reads MONO_REGISTRY_PATH once, at
        // the process's first registry access, so the whole run (and the child processes) share it.
        static readonly string registry = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");
        /// <summary>
        /// The on-disk directory that TouchFloKey creates or deletes for the key Enabled opens.
        /// </summary>
        static readonly string key = Path.Combine(registry, "LocalMachine", "software", "microsoft", "today", "items", "touchflo 3d");

        static Form1Tests()
        {
            // Set in the static constructor so it is in place before any test touches Registry;
            // the mono child process started later inherits it.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own directory and order
        /// file.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string order;

        public Form1Tests()
        {
            Directory.CreateDirectory(dir);
            order = Path.Combine(dir, "order");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // An executable script that waits, then appends its name to the order file.
        string Script(string name, int sleepSeconds = 0)
        {
            string path = Path.Combine(dir, name);
            // The script appends with >>, so several scripts leave one line each in the order they
            // finished sleeping; Script("a", 1) writes "a" after one second.
            File.WriteAllText(path, "#!/bin/sh\nsleep " + sleepSeconds + "\necho " + name + " >> '" + order + "'\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
            return path;
        }

        string Ran()
        {
            // Empty until the first script has written.
            return File.Exists(order) ? File.ReadAllText(order) : "";
        }

        // Leaves the TouchFLO 3D key absent, or present with no values.
        static void TouchFloKey(bool present)
        {
            if (Directory.Exists(key))
                Directory.Delete(key, true);
            if (present)
                Directory.CreateDirectory(key);
        }

        static object Enabled()
        {
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Today\Items\TouchFLO 3D"))
                return k.GetValue("Enabled");
        }

        // As the program does: the form takes the arguments, and showing it runs its Load.
        static string Run(params string[] args)
        {
            using (Form1 form = new Form1(args))
            {
                form.Show();
                // The first control's text is the log the tests compare against.
                return form.Controls[0].Text;
            }
        }

        [Fact]
        public void RunStartsTheProgramAndGoesOnAfterAFailure()
        {
            string missing = Path.Combine(dir, "missing");
            string a = Script("a");

            string log = Run("-r", missing, "-r", a);

            // The start, the error message, and the next step's start.
            string[] lines = log.Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The three messages plus the empty string after the final "\r\n".
            Assert.Equal(4, lines.Length);
            Assert.Equal("Spouštím: " + missing, lines[0]);
            Assert.NotEqual("", lines[1]);
            Assert.Equal("Spouštím: " + a, lines[2]);
            // Polls for up to 100 × 100 ms, about 10 s, because -r returns without waiting for the
            // script.
            for (int i = 0; i < 100 && Ran() == ""; i++)
                Thread.Sleep(100);
            Assert.Equal("a\n", Ran());
        }

        [Fact]
        public void RunWaitReturnsOnlyAfterTheProgramExits()
        {
            // With -rw the script has exited before Run returns, so no polling is needed.
            string log = Run("-rw", Script("a", 1));

            Assert.Equal("a\n", Ran());
            Assert.Equal("Čekám na ukončení programu\r\nProgram byl ukončen\r\n", log);
        }

        [Fact]
        public void ValuesAreTakenOnlyStraightAfterTheirSwitchAndRunInOrder()
        {
            string stray = Script("stray"), b = Script("b"), a = Script("a");

            // stray comes before any switch and is ignored, b is run by the first -rw, the next a
            // has no switch before it and is ignored, a is run by the second -rw, and the last -rw
            // has no value and logs nothing.
            string log = Run(stray, "-rw", b, a, "-rw", a, "-rw");

            Assert.Equal("b\na\n", Ran());
            Assert.Equal("Čekám na ukončení programu\r\nProgram byl ukončen\r\n"
                + "Čekám na ukončení programu\r\nProgram byl ukončen\r\n", log);
        }

        [Fact]
        public void QuitEndsTheProgramBeforeTheNextStepAndKeepsTheRegistryWrite()
        {
            TouchFloKey(true);
            string exe = typeof(Form1).Assembly.Location;
            // A separate process, since -q ends the program and would otherwise end the test run.
            ProcessStartInfo info = new ProcessStartInfo("mono", "'" + exe + "' -manila 1 -q -r '" + Script("a") + "'");
            info.UseShellExecute = false;

            using (Process p = Process.Start(info))
            {
                Assert.True(p.WaitForExit(30000));
            }
            // Gives a wrongly started script time to write, so an empty order file shows that a
            // never ran.
            Thread.Sleep(1000);
            Assert.Equal("", Ran());
            Assert.Equal(1, Enabled());
        }

        [Fact]
        public void ManilaSwitchesTouchFloAndBroadcastsAlsoWithoutTheKey()
        {
            string off = "Ukončuji TouchFLO 3D (Manila)\r\nTouchFLO 3D (Manila) bylo ukončeno\r\n";

            TouchFloKey(false);
            // Without the key, -manila 0 still logs both messages and does not create the key.
            Assert.Equal(off, Run("-manila", "0"));
            Assert.False(Directory.Exists(key));

            TouchFloKey(true);
            string log = Run("-manila", "0", "-manila", "1");

            Assert.Equal(off + "Spouštím TouchFLO 3D (Manila)\r\nTouchFLO 3D (Manila) bylo spuštěno\r\n", log);
            Assert.Equal(1, Enabled());
        }

        [Fact]
        public void KonecClosesTheWindow()
        {
            Form1 form = new Form1(new string[0]);
            form.Show();

            // The first menu item's click must leave the form disposed.
            form.Menu.MenuItems[0].PerformClick();

            Assert.True(form.IsDisposed);
        }
    }
}
