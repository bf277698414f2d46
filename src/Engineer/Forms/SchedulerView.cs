using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Engineer.Data;
using Engineer.Data.Scheduler;
using Engineer.Data.Presets.Scheduler;

namespace Engineer.Forms
{
    /// <summary>
    /// The scheduler of one preset: its timed recalls (once, daily, weekly) in a list, with Add
    /// (date and time, recurrence) and Remove. Add and Remove go through the preset and the pool,
    /// which send the event to the unit. Beside the picker, a SchedulerImages icon shows which
    /// kinds of event already fall on the picked day. (No MonthCalendar: Mono draws it without
    /// its days.)
    /// </summary>
    public class SchedulerView : UserControl
    {
        private ListView list;
        private ColumnHeader col_event;
        private ImageList images;
        private Panel panel_add;
        private DateTimePicker dtp_time;
        private PictureBox pb_day;
        private ComboBox cb_recurrence;
        private Button btn_add;
        private Button btn_remove;
        private ToolTip tooltip;

        private PresetData _preset;

        public SchedulerView()
        {
            InitializeComponent();
            cb_recurrence.Items.AddRange(new object[] { Recurrence.Once, Recurrence.Daily, Recurrence.Weekly });
            cb_recurrence.SelectedIndex = 0;
            DateTime now = DateTime.Now;
            dtp_time.Value = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
            Bind(null);
        }

        /// <summary>
        /// Shows the scheduler events of a preset; null (no preset selected) empties the list and
        /// disables the controls.
        /// </summary>
        public void Bind(PresetData preset)
        {
            _preset = preset;
            bool on = preset != null;
            list.Enabled = on;
            dtp_time.Enabled = on;
            cb_recurrence.Enabled = on;
            btn_add.Enabled = on;
            Fill();
        }

        /// <summary>
        /// Rebuilds the list and the day icon from the preset's events.
        /// </summary>
        private void Fill()
        {
            list.BeginUpdate();
            list.Items.Clear();
            if (_preset != null)
            {
                foreach (SchedulerItem item in _preset.SchedulerEvents)
                {
                    if (item.Recurrence == Recurrence.Disabled) continue;
                    ListViewItem lvi = new ListViewItem(Describe(item));
                    lvi.ImageKey = item.Recurrence.ToString();
                    lvi.Tag = item;
                    list.Items.Add(lvi);
                }
            }
            list.EndUpdate();
            btn_remove.Enabled = false;
            ShowDay();
        }

        /// <summary>
        /// "Once 24.12.2026 18:30", "Daily 18:30" or "Weekly Mon 18:30".
        /// </summary>
        private static string Describe(SchedulerItem item)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            switch (item.Recurrence)
            {
                case Recurrence.Once:
                    return "Once " + item.Time.ToString("dd.MM.yyyy HH:mm", ci);
                case Recurrence.Daily:
                    return "Daily " + item.Time.ToString("HH:mm", ci);
                case Recurrence.Weekly:
                    return "Weekly " + item.Time.ToString("ddd HH:mm", ci);
            }
            return item.Recurrence.ToString();
        }

        /// <summary>
        /// Which kinds of the preset's events fall on a day: a once event on that date, any daily
        /// event, a weekly event on that weekday.
        /// </summary>
        private void KindsOn(DateTime day, out bool once, out bool daily, out bool weekly)
        {
            once = daily = weekly = false;
            if (_preset == null) return;
            foreach (SchedulerItem item in _preset.SchedulerEvents)
            {
                switch (item.Recurrence)
                {
                    case Recurrence.Once: once |= item.Time.Date == day.Date; break;
                    case Recurrence.Daily: daily = true; break;
                    case Recurrence.Weekly: weekly |= item.Time.DayOfWeek == day.DayOfWeek; break;
                }
            }
        }

        /// <summary>
        /// Beside the picker: the SchedulerImages icon of the kinds already on the picked day,
        /// named in its tooltip.
        /// </summary>
        private void ShowDay()
        {
            DateTime day = dtp_time.Value.Date;
            bool once, daily, weekly;
            KindsOn(day, out once, out daily, out weekly);
            Bitmap image = null;
            if (once && daily && weekly) image = SchedulerImages.once_weekly_daily;
            else if (once && daily) image = SchedulerImages.once_daily;
            else if (once && weekly) image = SchedulerImages.once_weekly;
            else if (daily && weekly) image = SchedulerImages.weekly_daily;
            else if (once) image = SchedulerImages.once;
            else if (daily) image = SchedulerImages.daily;
            else if (weekly) image = SchedulerImages.weekly;
            pb_day.Image = image;

            List<string> kinds = new List<string>();
            if (once) kinds.Add("once");
            if (daily) kinds.Add("daily");
            if (weekly) kinds.Add("weekly");
            string text = day.ToString("ddd dd.MM.yyyy", CultureInfo.InvariantCulture) + ": "
                + (kinds.Count == 0 ? "no events" : string.Join(", ", kinds.ToArray()));
            tooltip.SetToolTip(pb_day, text);
        }

        private void dtp_time_ValueChanged(object sender, EventArgs e)
        {
            ShowDay();
        }

        private void list_Resize(object sender, EventArgs e)
        {
            col_event.Width = Math.Max(40, list.ClientSize.Width - 4);
        }

        private void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            btn_remove.Enabled = _preset != null && list.SelectedItems.Count > 0;
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            if (_preset == null || cb_recurrence.SelectedItem == null) return;
            DateTime t = dtp_time.Value;
            _preset.AddSchedulerItem(new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0),
                                     (Recurrence)cb_recurrence.SelectedItem);
            Fill();
        }

        private void btn_remove_Click(object sender, EventArgs e)
        {
            if (_preset == null || list.SelectedItems.Count == 0) return;
            SchedulerItem item = list.SelectedItems[0].Tag as SchedulerItem;
            if (item != null) global::Engineer.Static.PresetPool.RemoveSchedulerItem(item);
            Fill();
        }

        private void InitializeComponent()
        {
            list = new ListView();
            col_event = new ColumnHeader();
            images = new ImageList();
            panel_add = new Panel();
            dtp_time = new DateTimePicker();
            pb_day = new PictureBox();
            cb_recurrence = new ComboBox();
            btn_add = new Button();
            btn_remove = new Button();
            tooltip = new ToolTip();
            panel_add.SuspendLayout();
            SuspendLayout();
            //
            // images
            //
            images.ColorDepth = ColorDepth.Depth32Bit;
            images.ImageSize = new Size(16, 16);
            images.Images.Add(Recurrence.Once.ToString(), SchedulerImages.once);
            images.Images.Add(Recurrence.Daily.ToString(), SchedulerImages.daily);
            images.Images.Add(Recurrence.Weekly.ToString(), SchedulerImages.weekly);
            //
            // list
            //
            col_event.Text = "Event";
            col_event.Width = 190;
            list.Columns.Add(col_event);
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.HeaderStyle = ColumnHeaderStyle.None;
            list.FullRowSelect = true;
            list.MultiSelect = false;
            list.HideSelection = false;
            list.SmallImageList = images;
            list.BackColor = Color.FromArgb(60, 60, 60);
            list.ForeColor = Color.White;
            list.SelectedIndexChanged += new EventHandler(list_SelectedIndexChanged);
            list.Resize += new EventHandler(list_Resize);
            //
            // dtp_time
            //
            dtp_time.Format = DateTimePickerFormat.Custom;
            dtp_time.CustomFormat = "dd.MM.yyyy HH:mm";
            dtp_time.Location = new Point(3, 4);
            dtp_time.Size = new Size(190, 20);
            dtp_time.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dtp_time.ValueChanged += new EventHandler(dtp_time_ValueChanged);
            //
            // pb_day
            //
            pb_day.Location = new Point(199, 6);
            pb_day.Size = new Size(16, 16);
            pb_day.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            //
            // tooltip (Mono shows it only with ShowAlways when no window manager activates the form)
            //
            tooltip.ShowAlways = true;
            //
            // cb_recurrence
            //
            cb_recurrence.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_recurrence.Location = new Point(3, 30);
            cb_recurrence.Size = new Size(78, 21);
            //
            // btn_add
            //
            btn_add.Location = new Point(85, 29);
            btn_add.Size = new Size(60, 23);
            btn_add.Text = "Add";
            btn_add.ForeColor = Color.Black;
            btn_add.BackColor = SystemColors.Control;
            btn_add.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_add.Click += new EventHandler(btn_add_Click);
            //
            // btn_remove
            //
            btn_remove.Location = new Point(149, 29);
            btn_remove.Size = new Size(66, 23);
            btn_remove.Text = "Remove";
            btn_remove.ForeColor = Color.Black;
            btn_remove.BackColor = SystemColors.Control;
            btn_remove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_remove.Click += new EventHandler(btn_remove_Click);
            //
            // panel_add
            //
            panel_add.Dock = DockStyle.Bottom;
            panel_add.Size = new Size(220, 56);
            panel_add.Controls.Add(dtp_time);
            panel_add.Controls.Add(pb_day);
            panel_add.Controls.Add(cb_recurrence);
            panel_add.Controls.Add(btn_add);
            panel_add.Controls.Add(btn_remove);
            //
            // SchedulerView
            //
            BackColor = Color.FromArgb(40, 40, 40);
            ForeColor = Color.White;
            Controls.Add(list);
            Controls.Add(panel_add);
            Name = "SchedulerView";
            Size = new Size(220, 300);
            panel_add.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
