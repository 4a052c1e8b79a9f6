/*
 * Provides the harness the tests run on: reflection access to private members, an answerer for
 * modal dialogs, a stub update server, path helpers, a wrapper that starts the main window, and a
 * separate application domain for test bodies. A test body goes through ServoDomain.Run and builds
 * a Servo, which writes config.xml and copies the catalogue before showing MainForm. It then calls
 * handlers by name through Priv, while a Dialogs instance answers the boxes they open and records
 * their texts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The programs keep their state in statics and share one display: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServoSelection.Tests
{
    /// <summary>Reaches the programs' private members, as their own event handlers do.</summary>
    static class Priv
    {
        /// <summary>
        /// Both Instance and Static are included, so one lookup finds members of either kind.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Picks the first method with a matching name and parameter count; overloads with the same
        /// count are not told apart. A Type target makes a static call.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            foreach (MethodInfo m in type.GetMethods(All))
            {
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    // The TargetInvocationException wrapper is removed so that tests see the
                    // program's own exception.
                    try { return m.Invoke(target is Type ? null : target, args); }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                }
            }
            throw new MissingMethodException(type.Name, name);
        }

        /// <summary>
        /// Walks up the base types, because GetField does not return private fields declared on a
        /// base class.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            for (Type type = target as Type ?? target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo f = type.GetField(name, All);
                if (f != null) return (T)f.GetValue(target is Type ? null : target);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Unlike Get, this looks only on the target's own type and does not walk up to base types.
        /// </summary>
        public static void Set(object target, string name, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(name, All).SetValue(target is Type ? null : target, value);
        }

        /// <summary>
        /// Calls a handler with the form as sender and empty event arguments.
        /// </summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Answers the modal dialogs a program opens while a step runs: message boxes get the next
    /// answer and their texts are kept; file and folder dialogs get the given path and OK.
    /// </summary>
    class Dialogs
    {
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Answers are given to message boxes in queue order. Once the queue is empty, each box
        /// gets OK.
        /// </summary>
        readonly Queue<DialogResult> answers = new Queue<DialogResult>();
        public string Path;
        /// <summary>Gets every other form that is shown meanwhile, to work it and close it.</summary>
        public Action<Form> Other;
        readonly List<Form> seen = new List<Form>();

        public Dialogs(params DialogResult[] answers)
        {
            foreach (DialogResult a in answers) this.answers.Enqueue(a);
        }

        public static Dialogs Run(Action step, params DialogResult[] answers)
        {
            return new Dialogs(answers).During(step);
        }

        /// <summary>
        /// The WinForms timer ticks on the UI thread. While the step blocks inside a modal dialog,
        /// that dialog's message loop keeps the timer running, so open dialogs are answered every
        /// 100 ms. An error raised by Other is rethrown after the step returns.
        /// </summary>
        public Dialogs During(Action step, params DialogResult[] more)
        {
            foreach (DialogResult a in more) answers.Enqueue(a);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate { AnswerOpenDialogs(); };
            timer.Start();
            try { step(); }
            finally { timer.Stop(); timer.Dispose(); }
            if (error != null) throw new Exception("while a form was open", error);
            return this;
        }

        void AnswerOpenDialogs()
        {
            // The forms are copied to a list first, because answering a dialog closes it and
            // changes Application.OpenForms.
            foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
            {
                if (!form.Visible) continue;
                string type = form.GetType().Name;
                // Forms that are neither message boxes nor owned by a common dialog go to Other,
                // once per form. BeginInvoke defers the work until after this tick has returned.
                if (type != "MessageBoxForm" && FindOwner(form) == null)
                {
                    if (Other != null && !seen.Contains(form)) { seen.Add(form); Form f = form; form.BeginInvoke((MethodInvoker)delegate { Work(f); }); }
                    continue;
                }
                if (type == "MessageBoxForm")
                {
                    // The text comes from the private field when it exists, and from ToString
                    // otherwise.
                    Messages.Add(FindString(form, "msgbox_text"));
                    form.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                }
                else if (FindOwner(form) is CommonDialog dialog)
                {
                    if (dialog is FileDialog && Path != null)
                    {
                        // Mono's file dialog takes a name only through its own box and button.
                        ((ComboBox)Priv.Get<object>(dialog, "fileNameComboBox")).Text = Path;
                        ((Button)Priv.Get<object>(dialog, "openSaveButton")).PerformClick();
                        continue;
                    }
                    if (dialog is FolderBrowserDialog folder) folder.SelectedPath = Path;
                    // A folder dialog gets the path and OK, or Cancel when no path is set.
                    form.DialogResult = Path == null ? DialogResult.Cancel : DialogResult.OK;
                }
            }
        }

        Exception error;

        // A failure while working a form closes it and fails the step, instead of leaving it open.
        void Work(Form form)
        {
            // Only the first error is kept, and the form is closed so the step does not stay
            // blocked on it.
            try { Other(form); }
            catch (Exception e) { error = error ?? e; form.Close(); }
        }

        static string FindString(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            return f == null ? o.ToString() : (string)f.GetValue(o);
        }

        /// <summary>
        /// Walks up the base types for a private owner field and returns it only when it holds a
        /// CommonDialog.
        /// </summary>
        static object FindOwner(Form form)
        {
            for (Type t = form.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null && f.GetValue(form) is CommonDialog) return f.GetValue(form);
            }
            return null;
        }
    }

    static class FormsExtension
    {
        /// <summary>
        /// FormCollection is not generic, so this yields typed forms for the foreach and List
        /// constructor above.
        /// </summary>
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }
    }

    /// <summary>The update server's stand-in (stubs/update_server.py) on a free loopback port.</summary>
    class StubServer : IDisposable
    {
        public readonly string Folder = Temp.Dir("stub");
        public readonly string Url;
        readonly Process process;

        /// <summary>
        /// Binding to port 0 obtains a free port, which is released and then handed to the python3
        /// server serving Folder. The constructor then polls for a connection for up to 10 s (100 ×
        /// 100 ms).
        /// </summary>
        public StubServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Repo.File("stubs/update_server.py") + "\" \"" + Folder + "\" " + port) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("the stub server did not start");
        }

        public void Dispose()
        {
            // Stops the server unless it has already exited.
            if (!process.HasExited) process.Kill();
        }
    }

    static class Repo
    {
        /// <summary>
        /// Searches upwards from the base directory and returns the first ancestor path that exists
        /// as a file or folder.
        /// </summary>
        public static string File(string relative)
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = System.IO.Path.Combine(d.FullName, relative);
                if (System.IO.File.Exists(path) || Directory.Exists(path)) return path;
            }
            throw new FileNotFoundException(relative);
        }
    }

    static class Temp
    {
        public static string Dir(string name)
        {
            // A random suffix of 8 hex characters gives each call its own folder under the temp
            // path.
            string dir = Path.Combine(Path.GetTempPath(), "servo-tests", name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}

namespace ServoSelection.Tests
{
    /// <summary>ServoSelection's main window, started in the test folder as Program.Main starts it.</summary>
    class Servo : IDisposable
    {
        public static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        public static string Config { get { return System.IO.Path.Combine(Base, "config.xml"); } }
        public readonly MainForm Form;

        /// <summary>Codes as config.xml keeps them; a null language starts with no config.xml.</summary>
        public Servo(string language = "0", string currency = "0", string selection = "0", string server = "http://127.0.0.1:1/Upgrade.json")
        {
            File.Delete(Config);
            if (language != null)
            {
                File.WriteAllText(Config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><config><parameter language=\"" + language + "\" currency=\"" + currency +
                    "\" selection=\"" + selection + "\" server=\"" + server + "\" /></config>");
            }
            // The catalogue is copied afresh each time, since one test truncates and deletes it.
            File.Copy(Repo.File("ServoSelection/motorcondition.scfg"), System.IO.Path.Combine(Base, "motorcondition.scfg"), true);
            // The shared statics are reset before the form is built, so the form starts from an
            // empty and unmodified project.
            Global.ResultList.Clear();
            Global.hasModify = false;
            Form = new MainForm();
            // DoEvents lets the show and load work run while Dialogs records any boxes it opens.
            Startup = Dialogs.Run(() => { Form.Show(); Application.DoEvents(); });
        }

        /// <summary>What the start showed in message boxes.</summary>
        public readonly Dialogs Startup;

        public T Get<T>(string name) { return Priv.Get<T>(Form, name); }
        public ComboBox Combo(string name) { return Get<ComboBox>(name); }
        public DataGridView Grid { get { return Get<DataGridView>("MotorResultGrid"); } }
        public string Title { get { return Get<GroupBox>("MotorGroupBox").Text; } }

        public string[] Motors
        {
            get
            {
                List<string> names = new List<string>();
                // Cell 0 of each row holds the motor model.
                foreach (DataGridViewRow row in Grid.Rows) names.Add((string)row.Cells[0].Value);
                return names.ToArray();
            }
        }

        public void Click(string handler) { Priv.Click(Form, handler); }

        public void Choose(string combo, string item)
        {
            ComboBox box = Combo(combo);
            // An item that is not present gives index -1, which clears the selection.
            box.SelectedIndex = box.Items.IndexOf(item);
        }

        /// <summary>Clicks a cell of the motor grid on the row of a motor.</summary>
        public void CellClick(string motor, int column)
        {
            // The row index is the motor's position in the grid, or -1 when the motor is not
            // listed.
            Priv.Call(Form, "MotorResultGrid_CellClick", Grid, new DataGridViewCellEventArgs(column, Array.IndexOf(Motors, motor)));
        }

        public void Dispose()
        {
            Global.hasModify = false;
            Form.Dispose();
        }
    }
}

namespace ServoSelection.Tests
{
    /// <summary>
    /// Runs a test body in an application domain based in the test folder with a trailing '/',
    /// as the program's own domain is (the test host's base lacks it, and the program appends
    /// file names to its base).
    /// </summary>
    static class ServoDomain
    {
        /// <summary>
        /// The domain is created once and reused by every test, so the programs' statics live on
        /// between tests.
        /// </summary>
        static AppDomain domain;

        [Serializable]
        class Body
        {
            /// <summary>
            /// Body is serializable so it can be passed into the other domain together with the
            /// delegate.
            /// </summary>
            public CrossAppDomainDelegate Step;
            public void Run()
            {
                // The failure is passed back as a plain Exception carrying the original type name,
                // message and stack as text, so the calling domain only has to handle
                // System.Exception.
                try { Step(); }
                catch (Exception e) { throw new Exception(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
            }
        }

        public static void Run(CrossAppDomainDelegate step)
        {
            if (domain == null)
            {
                // The base path gets exactly one trailing '/', and the host's configuration file
                // is kept.
                AppDomainSetup setup = new AppDomainSetup { ApplicationBase = Servo.Base.TrimEnd('/') + "/", ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
                domain = AppDomain.CreateDomain("ServoSelection", null, setup);
            }
            domain.DoCallBack(new Body { Step = step }.Run);
        }
    }
}
