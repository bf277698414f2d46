using System.Drawing;
using System.Windows.Forms;

namespace Engineer.Dock
{
    partial class MainForm
    {
        private MenuStrip menu;
        private ToolStripMenuItem mi_file;
        private ToolStripMenuItem mi_exit;
        private TabControl tabs;
        private Engineer.Forms.SidePanelControl sidePanel;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel lbl_status;
        private ToolStripStatusLabel lbl_com;

        private void InitializeComponent()
        {
            menu = new MenuStrip();
            mi_file = new ToolStripMenuItem();
            mi_exit = new ToolStripMenuItem();
            tabs = new TabControl();
            sidePanel = new Engineer.Forms.SidePanelControl();
            statusStrip = new StatusStrip();
            lbl_status = new ToolStripStatusLabel();
            lbl_com = new ToolStripStatusLabel();
            menu.SuspendLayout();
            statusStrip.SuspendLayout();
            SuspendLayout();
            //
            // menu
            //
            menu.Items.AddRange(new ToolStripItem[] { mi_file });
            menu.Name = "menu";
            mi_file.DropDownItems.AddRange(new ToolStripItem[] { mi_exit });
            mi_file.Name = "mi_file";
            mi_file.Text = "&File";
            mi_exit.Name = "mi_exit";
            mi_exit.Text = "E&xit";
            mi_exit.Click += new System.EventHandler(mi_exit_Click);
            //
            // tabs
            //
            tabs.Dock = DockStyle.Fill;
            tabs.Name = "tabs";
            //
            // sidePanel
            //
            sidePanel.Dock = DockStyle.Left;
            sidePanel.Name = "sidePanel";
            sidePanel.Width = 230;
            //
            // statusStrip
            //
            statusStrip.Items.AddRange(new ToolStripItem[] { lbl_status, lbl_com });
            statusStrip.Name = "statusStrip";
            lbl_status.Name = "lbl_status";
            lbl_status.Spring = true;
            lbl_status.TextAlign = ContentAlignment.MiddleLeft;
            lbl_status.Text = "Status: Ready";
            lbl_com.Name = "lbl_com";
            lbl_com.Text = "DISCONNECTED";
            //
            // MainForm
            //
            ClientSize = new Size(1260, 860);
            Controls.Add(tabs);
            Controls.Add(sidePanel);
            Controls.Add(statusStrip);
            Controls.Add(menu);
            MainMenuStrip = menu;
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            menu.ResumeLayout(false);
            menu.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
