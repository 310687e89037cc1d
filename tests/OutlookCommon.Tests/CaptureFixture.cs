/*
 * Shares one environment across the "capture" collection: a server process fed a copied data file,
 * a private config folder, and an STA thread running a message loop that owns every form the tests
 * touch. Tests hand work to that thread through Ui or Post, poll with WaitFor, and call Settle to
 * wait until the server's output has gone quiet. Records reads what the server wrote to its state
 * folder, and Dispose stops both the server and the loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookCommon.Tests
{
    /// <summary>
    /// Through this fixture binding, all tests in the "capture" collection share one instance.
    /// </summary>
    [CollectionDefinition("capture")]
    public class CaptureCollection : ICollectionFixture<CaptureFixture> { }

    /// <summary>
    /// Runs the Manage stand-in on port 80 with its own state and data copy, points the settings at
    /// a folder of the run's own, and keeps one UI thread on which the forms live.
    /// </summary>
    public class CaptureFixture : IDisposable
    {
        /// <summary>
        /// The GUID gives each run its own folder, so leftovers from earlier runs are never reused.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "outlookcommon-tests-" + Guid.NewGuid().ToString("N"));
        public string DataFile => Path.Combine(Folder, "data.json");
        public string StateFolder => Path.Combine(Folder, "state");
        private readonly Process server;
        /// <summary>
        /// The output-reading callback sets this on every line the server prints, and Settle
        /// measures quiet time from it.
        /// </summary>
        private DateTime lastServerLine = DateTime.Now;
        private Control marshal;

        public CaptureFixture()
        {
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            File.Copy(Path.Combine(bin, "data.json"), DataFile);
            server = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(bin, "ManageServer.exe")}\" --data \"{DataFile}\" --state \"{StateFolder}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The handler is attached before BeginOutputReadLine so that no early line is missed.
            server.OutputDataReceived += (sender, e) => lastServerLine = DateTime.Now;
            server.BeginOutputReadLine();
            // This runs with onUi false because marshal does not exist yet, so Ui would have no
            // control to invoke on.
            WaitFor(() => { try { new WebClient().DownloadString("http://localhost/login/companyinfo/acme"); return true; } catch (WebException) { return false; } }, false);

            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                marshal = new Control();
                // Creating the handle here binds marshal to this thread, and the constructor waits
                // on ready until that has happened.
                marshal.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
        }

        public T Ui<T>(Func<T> func) => (T)marshal.Invoke(func);

        public void Ui(Action action) => marshal.Invoke(action);

        /// <summary>For a click that may open a modal window: the test goes on at once.</summary>
        public void Post(Action action) => marshal.BeginInvoke(action);

        public void WaitFor(Func<bool> condition, bool onUi = true, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            // By default the condition runs on the UI thread. At 100 ms per pass over 30 seconds,
            // that is about 300 checks before the assertion fails.
            while (!(onUi ? Ui(condition) : condition()))
            {
                Assert.True(DateTime.Now < end, "timed out waiting");
                Thread.Sleep(100);
            }
        }

        /// <summary>Waits until the form has had no answer from the server for a while.</summary>
        public void Settle()
        {
            Thread.Sleep(300);
            // For example, the wait ends once the server has printed nothing for 800 ms after the
            // first 300 ms pause.
            WaitFor(() => DateTime.Now - lastServerLine > TimeSpan.FromMilliseconds(800), false);
            Ui(() => Application.DoEvents());
        }

        public T OpenForm<T>() where T : Form => Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault());

        public Form WaitForForm(string typeName)
        {
            Form form = null;
            // Because the assignment sits inside the condition, form keeps the match from the
            // check that succeeded.
            WaitFor(() => (form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName)) != null);
            return form;
        }

        /// <summary>Waits for a message box, reads its text and closes it.</summary>
        public string TakeMessage()
        {
            var box = WaitForForm("MessageBoxForm");
            return Ui(() =>
            {
                // The text is read through reflection on a non-public field, and this is done
                // before Close.
                var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
                return text;
            });
        }

        public List<JObject> Records()
        {
            var path = Path.Combine(StateFolder, "records.jsonl");
            // The file holds one JSON object per line. While it does not exist yet, the result is
            // an empty list.
            return File.Exists(path) ? File.ReadAllLines(path).Select(JObject.Parse).ToList() : new List<JObject>();
        }

        public void Dispose()
        {
            server.Kill();
            // BeginInvoke keeps Dispose from blocking, and ExitThread ends Application.Run on the
            // UI thread.
            marshal.BeginInvoke(new Action(Application.ExitThread));
        }
    }
}
