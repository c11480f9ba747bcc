// Drives MainWindow as a user would: finds controls by Name, answers message boxes (keeping
// their texts), waits for the job thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MBOXConverterWizard;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MBOXConverterWizard.Tests
{
    /// <summary>
    /// Owns one MainWindow and a background thread that answers its dialogs, with the test thread
    /// pumping messages between steps.
    /// </summary>
    sealed class Window : IDisposable
    {
        public readonly MainWindow Form;
        /// <summary>
        /// Filled by the answering thread and read by tests, so every access locks the list itself.
        /// </summary>
        public readonly List<string> MessageBoxes = new List<string>();
        /// <summary>
        /// Read by the answering thread for each message box; DialogForm boxes always get OK.
        /// </summary>
        public DialogResult Answer = DialogResult.OK;
        readonly Thread answering;
        /// <summary>
        /// Volatile so the answering thread sees the flag that Dispose sets.
        /// </summary>
        volatile bool disposed;

        public Window()
        {
            // The short pump after Show lets load handlers run before tests query controls.
            Form = new MainWindow();
            Form.Show();
            Pump(300);
            // A background thread, so it does not keep the test process alive.
            answering = new Thread(AnswerMessageBoxes) { IsBackground = true };
            answering.Start();
        }

        /// <summary>
        /// Find searches nested controls too, and Single throws unless exactly one control has the
        /// name.
        /// </summary>
        public T Get<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

        /// <summary>
        /// GetField returns null for an unknown name, so a wrong name throws NullReferenceException
        /// here.
        /// </summary>
        public object Field(string name) => typeof(MainWindow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);

        public void SetField(string name, object value) => typeof(MainWindow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(Form, value);

        /// <summary>
        /// Runs the message loop on the calling thread for the given time, so UI events and
        /// BeginInvoke calls get processed.
        /// </summary>
        public void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Polls every 20 ms with pumping in between, and checks once more after the deadline so a
        /// condition that just turned true still counts.
        /// </summary>
        public bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition())
                    return true;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        // The job thread of the window; null when the window is idle.
        public Thread JobThread => (Thread)Field("jobThread");

        // Puts the tree nodes of a source folder and its files into the source tree, as the
        // scan lists them, and checks the files.
        public void CheckSources(string folder, params string[] files)
        {
            Form.strSourceDirectory = folder;
            // Setting the text starts the folder scan, which the next line waits for: one root
            // node and an idle backgroundWorker2.
            Get<TextBox>("txtSourceDir").Text = folder;
            TreeView tree = Get<TreeView>("treeViewSelectFolderTree");
            WaitFor(() => tree.Nodes.Count == 1 && !((System.ComponentModel.BackgroundWorker)Field("backgroundWorker2")).IsBusy);
            // The files are added as checked child nodes of the single root, keyed and labelled by
            // file name; if the wait timed out with no root node, Nodes[0] throws.
            foreach (string file in files)
                tree.Nodes[0].Nodes.Add(file, file).Checked = true;
        }

        void AnswerMessageBoxes()
        {
            while (!disposed)
            {
                Thread.Sleep(50);
                Form[] forms;
                // OpenForms can change while another thread enumerates it, so a failed snapshot is
                // skipped and retried.
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); } catch { continue; }
                foreach (Form box in forms.Where(f => (f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "DialogForm") && f.Tag == null))
                {
                    // Tagging the box marks it handled, so each box is answered once.
                    box.Tag = this;
                    DialogResult answer = DialogResult.OK;
                    if (box.GetType().Name == "MessageBoxForm")
                    {
                        // The text comes from the box's private msgbox_text field.
                        lock (MessageBoxes) MessageBoxes.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                        answer = Answer;
                    }
                    // Setting DialogResult closes the modal box; BeginInvoke runs that on the
                    // box's own UI thread.
                    box.BeginInvoke((MethodInvoker)(() => box.DialogResult = answer));
                }
            }
        }

        public int MessageBoxCount { get { lock (MessageBoxes) return MessageBoxes.Count; } }

        public void Dispose()
        {
            Thread job = JobThread;
            if (job != null)
            {
                // The start button also stops a running job; waiting up to a minute lets it end
                // before the form closes.
                Get<Button>("btnStart").PerformClick();
                WaitFor(() => !job.IsAlive, 60);
            }
            // With No, the close confirmation keeps the form open, as WindowTests shows;
            // Form.Dispose below then releases it.
            Answer = DialogResult.No;
            Form.Close();
            Pump(100);
            // Stops the answering thread before the form is disposed.
            disposed = true;
            Form.Dispose();
        }
    }
}
