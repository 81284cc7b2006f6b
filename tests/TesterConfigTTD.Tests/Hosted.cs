using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RALNOZA.QTMInterface;
using RALNOZA.QTMSecurity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALNOZA.TesterConfigTTD.Tests
{
    /// <summary>
    /// The plug-in as the host shows it: docked in a shown Form, with tool tips on, an Engineer
    /// logged in and a folder of its own for the files a test writes.
    /// </summary>
    public class Hosted : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly Form Form = new Form();
        public readonly TesterConfigTTD PlugIn = new TesterConfigTTD();
        /// <summary>Texts of the dialogs answered so far.</summary>
        public readonly List<string> Shown = new List<string>();
        private readonly Queue<object> answers = new Queue<object>();
        private readonly Timer timer = new Timer();

        public Hosted()
        {
            Directory.CreateDirectory(Dir);
            QSecurity.UserAccessLevel = AccessLevel.Engineer;
            PlugIn.OnConfigInfo(new WSpaceConfig { ShowToolTips = true });
            PlugIn.Dock = DockStyle.Fill;
            Form.Controls.Add(PlugIn);
            Form.Show();
            Application.DoEvents();
            timer.Interval = 50;
            timer.Tick += AnswerDialog;
        }

        /// <summary>
        /// Writes a configuration file of rows "Name=Value", or "Name=Value=" for a row with
        /// Remember Last Value set, linked to linkFile unless it is null.
        /// </summary>
        public string Config(string name, string linkFile, params string[] rows)
        {
            string file = Path.Combine(Dir, name);
            string xml = "<ArrayOfSerialConfig><SerialConfig><Configuration>";
            foreach (string row in rows)
            {
                string[] part = row.Split('=');
                xml += "<Config><Name>" + part[0] + "</Name><Value>" + part[1] + "</Value><RememberLastValue>" + (part.Length > 2).ToString().ToLower() + "</RememberLastValue></Config>";
            }
            xml += "</Configuration></SerialConfig>" + (linkFile == null ? "" : "<LinkFile>" + linkFile + "</LinkFile>") + "</ArrayOfSerialConfig>";
            File.WriteAllText(file, xml);
            return file;
        }

        /// <summary>
        /// Writes a test tree file naming configFileName and makes it the plug-in's tree.
        /// </summary>
        public string Tree(string configFileName)
        {
            string tree = Path.Combine(Dir, "tree.xml");
            File.WriteAllText(tree, "<Tree><ConfigFileName>" + configFileName + "</ConfigFileName></Tree>");
            PlugIn.XmlTreeName = tree;
            return tree;
        }

        /// <summary>
        /// Answers the dialogs that come next, in turn: a DialogResult closes a message box or
        /// dialog, a string is typed into a file dialog's name box and its button clicked.
        /// </summary>
        public void Answer(params object[] dialogAnswers)
        {
            foreach (object answer in dialogAnswers)
                answers.Enqueue(answer);
            timer.Start();
        }

        /// <summary>
        /// The answers not used yet, which a test expects to be none.
        /// </summary>
        public int Unanswered
        {
            get { return answers.Count; }
        }

        private void AnswerDialog(object sender, EventArgs e)
        {
            Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
            if (dialog == Form || !dialog.Visible || answers.Count == 0 || dialog.Tag == (object)this)
                return;
            dialog.Tag = this;
            FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Shown.Add(text == null ? dialog.Text : (string)text.GetValue(dialog));
            object answer = answers.Dequeue();
            if (answer is DialogResult)
            {
                dialog.DialogResult = (DialogResult)answer;
                return;
            }
            foreach (Control c in dialog.Controls)
            {
                ComboBox box = c as ComboBox;
                if (box != null && box.DropDownStyle != ComboBoxStyle.DropDownList)
                    box.Text = (string)answer;
            }
            ((IButtonControl)dialog.AcceptButton).PerformClick();
        }

        /// <summary>
        /// A control of the plug-in by its name.
        /// </summary>
        public T Get<T>(string name) where T : Control
        {
            return (T)PlugIn.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Clicks the item of that text on the menu bar, in a menu under it, or on the list's or
        /// the grid's context menu.
        /// </summary>
        public void Click(string text)
        {
            foreach (ToolStrip strip in new ToolStrip[] { Get<MenuStrip>("menuStrip"), Get<ListView>("listViewConfigs").ContextMenuStrip, Get<DataGridView>("dataGridView").ContextMenuStrip })
                foreach (ToolStripItem item in strip.Items)
                {
                    ToolStripMenuItem menu = item as ToolStripMenuItem;
                    foreach (ToolStripItem sub in menu.DropDownItems)
                        if (sub.Text == text)
                        {
                            sub.PerformClick();
                            return;
                        }
                    if (item.Text.Trim() == text)
                    {
                        item.PerformClick();
                        return;
                    }
                }
            throw new ArgumentException(text);
        }

        public void Dispose()
        {
            timer.Stop();
            Form.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}
