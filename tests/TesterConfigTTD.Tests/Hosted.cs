using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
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
        private string unanswered = "";

        public Hosted()
        {
            Directory.CreateDirectory(Dir);
            QSecurity.UserAccessLevel = AccessLevel.Engineer;
            PlugIn.OnConfigInfo(new WSpaceConfig { ShowToolTips = true });
            PlugIn.Dock = DockStyle.Fill;
            Form.Size = new Size(1000, 700);
            Form.Controls.Add(PlugIn);
            Form.Show();
            Application.DoEvents();
            timer.Interval = 50;
            timer.Tick += AnswerDialog;
            timer.Start();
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
        /// dialog, a string is typed into a file dialog's name box and its button clicked. A
        /// dialog without an answer is cancelled, and fails the test when it ends.
        /// </summary>
        public void Answer(params object[] dialogAnswers)
        {
            foreach (object answer in dialogAnswers)
                answers.Enqueue(answer);
        }

        private void AnswerDialog(object sender, EventArgs e)
        {
            Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
            if (dialog == Form || !dialog.Visible || dialog.Tag == (object)this)
                return;
            dialog.Tag = this;
            FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Shown.Add(text == null ? dialog.Text : (string)text.GetValue(dialog));
            unanswered += answers.Count == 0 ? Shown[Shown.Count - 1] + "; " : "";
            object answer = answers.Count == 0 ? DialogResult.Cancel : answers.Dequeue();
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
        /// Clicks with the mouse the item of that text on the menu bar, in a menu under it, or on
        /// the list's or the grid's context menu, opening the menu first. The item must be enabled.
        /// </summary>
        public void Click(string text)
        {
            ListView list = Get<ListView>("listViewConfigs");
            DataGridView grid = Get<DataGridView>("dataGridView");
            foreach (ToolStrip strip in new ToolStrip[] { Get<MenuStrip>("menuStrip"), list.ContextMenuStrip, grid.ContextMenuStrip })
                foreach (ToolStripMenuItem item in strip.Items)
                    foreach (ToolStripItem clicked in new ArrayList(item.DropDownItems) { item })
                        if (clicked.Text.Trim() == text)
                        {
                            if (strip is ContextMenuStrip)
                                ((ContextMenuStrip)strip).Show(strip == list.ContextMenuStrip ? (Control)list : grid, 5, 5);
                            if (clicked != item)
                                Click(strip, item.Bounds);
                            Assert.True(clicked.Enabled, text);
                            Click(clicked.Owner, clicked.Bounds);
                            return;
                        }
            throw new ArgumentException(text);
        }

        /// <summary>
        /// Moves the mouse to the middle of an area of a control, then presses, releases and
        /// clicks the button there.
        /// </summary>
        public void Click(Control control, Rectangle area, MouseButtons button = MouseButtons.Left)
        {
            Application.DoEvents();
            foreach (string mouseEvent in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                control.GetType().GetMethod(mouseEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(mouseEvent == "OnMouseMove" ? MouseButtons.None : button, 1, area.X + area.Width / 2, area.Y + area.Height / 2, 0) });
        }

        /// <summary>
        /// The grid's rows as "Name=Value", with " (linked)" after a row from the link file.
        /// </summary>
        public string[] Rows()
        {
            List<string> rows = new List<string>();
            foreach (DataGridViewRow row in Get<DataGridView>("dataGridView").Rows)
                if (!row.IsNewRow)
                    rows.Add(row.Cells["Name"].Value + "=" + row.Cells["Value"].Value + (row.Cells["Link File"].Value.ToString() == "" ? "" : " (linked)"));
            return rows.ToArray();
        }

        /// <summary>
        /// The rows handed to the host as "Name=Value".
        /// </summary>
        public static string[] Rows(ArrayList configuration)
        {
            List<string> rows = new List<string>();
            foreach (TesterConfigurationInfo info in configuration)
                rows.Add(info.Name + "=" + info.Value);
            return rows.ToArray();
        }

        /// <summary>
        /// A saved file's rows as "Name=Value", then its link file.
        /// </summary>
        public static string[] Saved(string file)
        {
            List<string> saved = new List<string>();
            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            foreach (XmlNode row in xml.SelectNodes("//Config"))
                saved.Add(row["Name"].InnerText + "=" + row["Value"].InnerText);
            saved.Add(xml.SelectSingleNode("/ArrayOfSerialConfig/LinkFile").InnerText);
            return saved.ToArray();
        }

        /// <summary>
        /// Clicks a grid cell; a text cell is then typed into and the edit committed.
        /// </summary>
        public void Edit(int row, string column, string text = null)
        {
            DataGridView grid = Get<DataGridView>("dataGridView");
            Click(grid, grid.GetCellDisplayRectangle(grid.Columns[column].Index, row, false));
            if (text != null)
            {
                grid.EditingControl.Text = text;
                grid.EndEdit();
            }
        }

        /// <summary>
        /// Clicks a tab of the file list, or its empty space for index -1, with the mouse button on
        /// the list's item control, which takes the clicks under Mono and reads the pointer's place,
        /// and checks that no rename box opened there.
        /// </summary>
        public void ClickTab(int index, MouseButtons button)
        {
            ListView list = Get<ListView>("listViewConfigs");
            Control items = (Control)typeof(ListView).GetField("item_control", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
            Rectangle tab = index < 0 ? new Rectangle(60, 400, 0, 0) : list.Items[index].Bounds;
            Cursor.Position = list.PointToScreen(new Point(tab.X + tab.Width / 2, tab.Y + tab.Height / 2));
            Click(items, tab, button);
            foreach (Control box in items.Controls)
                Assert.False(box.Visible, "rename box");
        }

        public void Dispose()
        {
            timer.Stop();
            Form.Dispose();
            Directory.Delete(Dir, true);
            Assert.Equal("", unanswered);
        }
    }
}
