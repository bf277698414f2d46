using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Engineer.Data;
using Engineer.Forms;
using Engineer.Wizzards;

namespace Engineer.Dock
{
    /// <summary>
    /// The main window's file, project and options commands, and its stored position.
    /// </summary>
    partial class MainForm
    {
        private const string ProjectFilter = "Engineer projects (*.epr)|*.epr|All files (*.*)|*.*";
        private const string PositionsFile = "windows.dat";
        private string _fileName;

        private void InitFiles()
        {
            mi_file.DropDownItems.Insert(0, new ToolStripMenuItem("&Open...", null, (s, e) => OpenProject()));
            mi_file.DropDownItems.Insert(1, new ToolStripMenuItem("&Save", null, (s, e) => SaveProject(_fileName)));
            mi_file.DropDownItems.Insert(2, new ToolStripMenuItem("Save &as...", null, (s, e) => SaveProject(null)));
            mi_file.DropDownItems.Insert(3, new ToolStripSeparator());
            ToolStripMenuItem project = new ToolStripMenuItem("&Project");
            project.DropDownItems.Add(new ToolStripMenuItem("&Links...", null, (s, e) => new FormLink().ShowDialog(this)));
            project.DropDownItems.Add(new ToolStripMenuItem("&Zones...", null, (s, e) => { using (ZonesWiz z = new ZonesWiz()) z.ShowDialog(this); }));
            menu.Items.Insert(1, project);
            menu.Items.Add(new ToolStripMenuItem("&Options", null, new ToolStripMenuItem("&Preferences...", null, (s, e) => PreferencesDialog())));
        }

        private void OpenProject()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = ProjectFilter, DefaultExt = "epr" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                PresetPool pool = PresetPool.FromFile(dialog.FileName);
                if (pool == null)
                {
                    ShowTitle();
                    return;
                }
                Static.PresetPool = pool;
                _fileName = dialog.FileName;
                BindAll();
            }
        }

        /// <summary>
        /// Writes the project with no handler attached, then binds everything again.
        /// </summary>
        private void SaveProject(string name)
        {
            if (name == null)
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = ProjectFilter, DefaultExt = "epr", AddExtension = true, FileName = _fileName })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK) return;
                    name = dialog.FileName;
                }
            }
            Static.PresetPool.UnHook();
            Static.Workspace.BassCreatorData.UnHook();
            Static.Workspace.EngineerSimpleData.UnHook();
            Static.PresetPool.SaveToFile(name);
            BindAll();
            if (File.Exists(name))
            {
                _fileName = name;
                ShowTitle();
            }
        }

        private void ShowTitle()
        {
            Text = Static.VersionString + (_fileName == null ? "" : " - " + Path.GetFileName(_fileName));
        }

        private void PreferencesDialog()
        {
            UserSettings us = Static.UserSettings;
            using (Form f = Dialog("Preferences", 360, 230))
            {
                ComboBox selectivity = Choice(f, "Filter width as:", 10, Enum.GetValues(typeof(UserSettings.FilterSelectivity)), us.filter_selectivity);
                ComboBox smoothing = Choice(f, "Curve smoothing:", 40, new object[] { SmoothingMode.HighSpeed, SmoothingMode.AntiAlias }, us.smoothing_mode);
                CheckBox autoConnect = new CheckBox { Text = "Connect at start on COM", Checked = us.AutoConnect, Location = new Point(12, 72), AutoSize = true };
                NumericUpDown port = new NumericUpDown { Minimum = 1, Maximum = 255, Value = Math.Max(1, us.AutoConnectPort), Location = new Point(200, 70), Width = 60 };
                CheckBox autoSync = new CheckBox { Text = "Then synchronise:", Checked = us.AutoSync, Location = new Point(12, 102), AutoSize = true };
                ComboBox direction = Choice(f, "", 130, new object[] { SyncDirection.FromHardware, SyncDirection.ToHardware }, us.DefaultSyncDirection);
                f.Controls.AddRange(new Control[] { autoConnect, port, autoSync });
                if (f.ShowDialog(this) != DialogResult.OK) return;
                bool rebind = us.filter_selectivity != (UserSettings.FilterSelectivity)selectivity.SelectedItem;
                us.filter_selectivity = (UserSettings.FilterSelectivity)selectivity.SelectedItem;
                us.smoothing_mode = (SmoothingMode)smoothing.SelectedItem;
                us.AutoConnect = autoConnect.Checked;
                us.AutoConnectPort = (int)port.Value;
                us.AutoSync = autoSync.Checked;
                us.DefaultSyncDirection = (SyncDirection)direction.SelectedItem;
                UserSettings.SaveToFile();
                if (rebind) BindAll();
                Refresh();
            }
        }

        private static ComboBox Choice(Form f, string caption, int y, System.Collections.IEnumerable items, object value)
        {
            ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, y), Width = 200 };
            foreach (object item in items)
                box.Items.Add(item);
            box.SelectedItem = value;
            f.Controls.Add(new Label { Text = caption, Location = new Point(12, y + 3), AutoSize = true });
            f.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Puts the window where it was when the program was last closed.
        /// </summary>
        private void RestorePosition()
        {
            try
            {
                FormPoolStorage storage;
                using (Stream s = File.OpenRead(PositionsFile))
                    storage = new BinaryFormatter().Deserialize(s) as FormPoolStorage;
                FormParameterHolder holder = storage.formPositions[Formnames.MainForm];
                StartPosition = FormStartPosition.Manual;
                Location = holder.position;
                Size = holder.size;
            }
            catch (Exception) { }
        }

        private void StorePosition()
        {
            FormPoolStorage storage = new FormPoolStorage();
            Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            storage.formPositions[Formnames.MainForm] = new FormParameterHolder { title = Text, position = bounds.Location, size = bounds.Size };
            try
            {
                using (Stream s = File.Create(PositionsFile))
                    new BinaryFormatter().Serialize(s, storage);
            }
            catch (Exception) { }
        }
    }
}
