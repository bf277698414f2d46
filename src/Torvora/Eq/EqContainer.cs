using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Engi;
using Engineer.Data.OutputData;
using Engineer.Eq;
using Engineer.Tools;
using Engineer.UIComponents.Base;

namespace Torvora.Eq
{
    /// <summary>
    /// EQ editor of one channel: a GraphicalEq with draggable band handles on top and, below it,
    /// one row of parameter controls per filter. EQ rows hold type, frequency, gain and Q (or S for
    /// shelf types); crossover rows hold type, order and frequency.
    /// </summary>
    public class EqContainer : SecureControl
    {
        /// <summary>
        /// Which filters Bind shows: an input EQ, an output EQ or an output's crossover pair.
        /// </summary>
        public enum InOutPut
        {
            Input,
            Output,
            CrossOver
        }

        #region Fields

        private GraphicalEq graph;
        private TableLayoutPanel paramsTable;

        private bool _eqParamsVisible = true;

        /// <summary>
        /// The filters the rows are bound to, one per row; its entries are null until Bind.
        /// </summary>
        private BaseFilter[] _filters;
        /// <summary>
        /// True when the current rows are crossover rows (order, no gain or Q).
        /// </summary>
        private bool _crossoverRows;
        private Label[] _names;
        private TypeControl[] _types;
        private BindingSpinbox[] _freqs;
        private BindingSpinbox[] _gains;
        private Label[] _widthNames;
        private BindingSpinbox[] _widths;
        /// <summary>
        /// The item (Q or S) each width spin box is bound to at present.
        /// </summary>
        private IRangedIndexItem[] _widthItems;
        private NumericUpDown[] _orders;
        /// <summary>
        /// Set while an order box is written from the data, so its ValueChanged does not write back.
        /// </summary>
        private bool _updatingOrder;

        #endregion

        #region Constructor

        public EqContainer()
            : this(InOutPut.Output)
        {
        }

        /// <summary>
        /// Lays out the rows for the given kind of filters (8 EQ bands, or the low-pass and
        /// high-pass of a crossover); they stay disabled until Bind.
        /// </summary>
        public EqContainer(InOutPut mode)
        {
            InitializeComponent();
            bool crossover = mode == InOutPut.CrossOver;
            BuildRows(crossover ? 2 : 8, crossover);
            paramsTable.Enabled = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Colour of the curve, forwarded to the graph's Drawcolor.
        /// </summary>
        [Description("Colour of the EQ curve")]
        public Color DrawColor
        {
            get { return graph.Drawcolor; }
            set { graph.Drawcolor = value; }
        }

        /// <summary>
        /// Shows or hides the parameter rows below the graph.
        /// </summary>
        [Description("Show the parameter rows below the graph?"), DefaultValue(true)]
        public bool EqParamsVisible
        {
            get { return _eqParamsVisible; }
            set
            {
                _eqParamsVisible = value;
                paramsTable.Visible = value;
            }
        }

        #endregion

        #region Data binding

        /// <summary>
        /// Binds the graph and the rows to the filters of a channel (1-based). Calling it again
        /// rebinds the same rows, so no binding is doubled.
        /// </summary>
        public void Bind(InOutPut mode, int channel)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => Bind(mode, channel)));
                return;
            }

            BaseFilter[] filters;
            switch (mode)
            {
                case InOutPut.Input:
                    filters = global::Engineer.Static.Workspace.Input.InputFilters.InputEq(channel);
                    break;
                case InOutPut.CrossOver:
                    filters = global::Engineer.Static.Workspace.Output.CrossOverFilters.GetCrossOvers(channel);
                    break;
                default:
                    filters = global::Engineer.Static.Workspace.Output.OutputFilters.OutputEq(channel);
                    break;
            }
            graph.Bind(ref filters);

            UnhookFilters();
            bool crossover = mode == InOutPut.CrossOver;
            if (_filters.Length != filters.Length || _crossoverRows != crossover)
                BuildRows(filters.Length, crossover);
            paramsTable.Enabled = true;

            for (int i = 0; i < filters.Length; i++)
            {
                BaseFilter f = filters[i];
                _filters[i] = f;
                _types[i].Bind(ref f);
                _freqs[i].Bind(f.Frequency);
                if (crossover)
                {
                    _names[i].Text = ((CrossOverFilter)f).IsLowPass ? "Low-pass" : "High-pass";
                }
                else
                {
                    _names[i].Text = f.Name;
                    _gains[i].Bind(f.Gain);
                    // Forces UpdateRow to bind Q or S afresh for the new filter.
                    _widthItems[i] = null;
                }
                f.PropertyChanged -= FilterPropertyChanged;
                f.PropertyChanged += FilterPropertyChanged;
                UpdateRow(i);
            }
        }

        /// <summary>
        /// Detaches this control's own listener from the bound filters.
        /// </summary>
        private void UnhookFilters()
        {
            if (_filters == null)
                return;
            foreach (BaseFilter f in _filters)
                if (f != null)
                    f.PropertyChanged -= FilterPropertyChanged;
        }

        #endregion

        #region Rows

        /// <summary>
        /// Replaces the rows by count new ones with a header row. After the constructor, Bind calls
        /// it only when the number or kind of filters differs from the rows present; the spin boxes
        /// and type boxes cannot be unbound, so rows are reused whenever possible.
        /// </summary>
        private void BuildRows(int count, bool crossover)
        {
            paramsTable.SuspendLayout();

            foreach (Control c in paramsTable.Controls.Cast<Control>().ToArray())
            {
                paramsTable.Controls.Remove(c);
                c.Dispose();
            }
            paramsTable.ColumnStyles.Clear();
            paramsTable.RowStyles.Clear();

            _crossoverRows = crossover;
            _filters = new BaseFilter[count];
            _names = new Label[count];
            _types = new TypeControl[count];
            _freqs = new BindingSpinbox[count];
            _gains = crossover ? null : new BindingSpinbox[count];
            _widthNames = crossover ? null : new Label[count];
            _widths = crossover ? null : new BindingSpinbox[count];
            _widthItems = crossover ? null : new IRangedIndexItem[count];
            _orders = crossover ? new NumericUpDown[count] : null;

            paramsTable.ColumnCount = crossover ? 4 : 6;
            for (int c = 0; c < paramsTable.ColumnCount; c++)
                paramsTable.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            paramsTable.RowCount = count + 1;
            for (int r = 0; r < paramsTable.RowCount; r++)
                paramsTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            if (crossover)
            {
                paramsTable.Controls.Add(NewHeader("Filter"), 0, 0);
                paramsTable.Controls.Add(NewHeader("Type"), 1, 0);
                paramsTable.Controls.Add(NewHeader("Order"), 2, 0);
                paramsTable.Controls.Add(NewHeader("Frequency (Hz)"), 3, 0);
            }
            else
            {
                paramsTable.Controls.Add(NewHeader("Band"), 0, 0);
                paramsTable.Controls.Add(NewHeader("Type"), 1, 0);
                paramsTable.Controls.Add(NewHeader("Frequency (Hz)"), 2, 0);
                paramsTable.Controls.Add(NewHeader("Gain (dB)"), 3, 0);
                Label width = NewHeader("Q / S");
                paramsTable.Controls.Add(width, 4, 0);
                paramsTable.SetColumnSpan(width, 2);
            }

            for (int i = 0; i < count; i++)
            {
                int row = i + 1;

                _names[i] = new Label();
                _names[i].AutoSize = true;
                _names[i].Anchor = AnchorStyles.Left;
                _names[i].Margin = new Padding(3, 1, 3, 1);
                _names[i].Name = "l_name" + i;
                paramsTable.Controls.Add(_names[i], 0, row);

                _types[i] = new TypeControl();
                _types[i].DropDownStyle = ComboBoxStyle.DropDownList;
                _types[i].Margin = new Padding(2, 1, 2, 1);
                _types[i].Name = "type" + i;
                _types[i].Size = new Size(100, 21);
                paramsTable.Controls.Add(_types[i], 1, row);

                _freqs[i] = NewSpinbox("freq" + i, 78);

                if (crossover)
                {
                    _orders[i] = new NumericUpDown();
                    _orders[i].Margin = new Padding(2, 1, 2, 1);
                    _orders[i].Minimum = 1;
                    _orders[i].Maximum = 4;
                    _orders[i].Name = "order" + i;
                    _orders[i].Size = new Size(45, 20);
                    _orders[i].ValueChanged += OrderChanged;
                    paramsTable.Controls.Add(_orders[i], 2, row);
                    paramsTable.Controls.Add(_freqs[i], 3, row);
                }
                else
                {
                    paramsTable.Controls.Add(_freqs[i], 2, row);

                    _gains[i] = NewSpinbox("gain" + i, 68);
                    paramsTable.Controls.Add(_gains[i], 3, row);

                    _widthNames[i] = new Label();
                    _widthNames[i].AutoSize = true;
                    _widthNames[i].Anchor = AnchorStyles.Left;
                    _widthNames[i].Margin = new Padding(3, 1, 0, 1);
                    _widthNames[i].Name = "l_width" + i;
                    _widthNames[i].Text = "Q";
                    paramsTable.Controls.Add(_widthNames[i], 4, row);

                    _widths[i] = NewSpinbox("width" + i, 68);
                    paramsTable.Controls.Add(_widths[i], 5, row);
                }
            }

            paramsTable.ResumeLayout(true);
        }

        private static Label NewHeader(string text)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            l.Margin = new Padding(3, 2, 3, 0);
            l.Text = text;
            return l;
        }

        private static BindingSpinbox NewSpinbox(string name, int width)
        {
            BindingSpinbox s = new BindingSpinbox();
            s.Margin = new Padding(2, 1, 2, 1);
            s.Name = name;
            s.Size = new Size(width, 20);
            return s;
        }

        /// <summary>
        /// Brings row i in line with its filter: on EQ rows the width box edits S for shelf types
        /// and Q for all others; on crossover rows the order box shows the filter's order.
        /// </summary>
        private void UpdateRow(int i)
        {
            if (_filters == null || i < 0 || i >= _filters.Length || _filters[i] == null)
                return;

            BaseFilter f = _filters[i];
            if (_crossoverRows)
            {
                decimal order = ((CrossOverFilter)f).Order;
                if (order < _orders[i].Minimum) order = _orders[i].Minimum;
                if (order > _orders[i].Maximum) order = _orders[i].Maximum;
                _updatingOrder = true;
                if (_orders[i].Value != order)
                    _orders[i].Value = order;
                _updatingOrder = false;
            }
            else
            {
                bool shelf = f.FilterType.Value == global::Torvora.Engineer.FilterType.LowShelf ||
                    f.FilterType.Value == global::Torvora.Engineer.FilterType.HighShelf;
                IRangedIndexItem item = shelf ? (IRangedIndexItem)f.S : f.Q;
                if (_widthItems[i] != item)
                {
                    _widthItems[i] = item;
                    _widths[i].Bind(item);
                    _widthNames[i].Text = shelf ? "S" : global::Engineer.Static.UserSettings.filter_selectivity == global::Engineer.Data.UserSettings.FilterSelectivity.Q ? "Q" : "BW";
                }
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// A type change may swap Q and S, and a type or order change may change the order shown.
        /// The event can come from the serial reader thread, so the row is updated on the UI
        /// thread.
        /// </summary>
        private void FilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "FilterType" && e.PropertyName != "Order")
                return;
            if (IsDisposed)
                return;

            BaseFilter f = sender as BaseFilter;
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(new MethodInvoker(() => UpdateRow(Array.IndexOf(_filters, f))));
                }
                catch (InvalidOperationException)
                {
                    // The window handle went away meanwhile; there is nothing left to update.
                }
                return;
            }
            UpdateRow(Array.IndexOf(_filters, f));
        }

        /// <summary>
        /// Writes an order typed or stepped in an order box. The filter snaps an order its family
        /// lacks to a valid one (Linkwitz-Riley has 2 and 4 only), so when the snap would leave the
        /// order as it was, the next orders in the same direction are tried, letting the arrows
        /// step from 2 to 4.
        /// </summary>
        private void OrderChanged(object sender, EventArgs e)
        {
            if (_updatingOrder)
                return;
            int i = Array.IndexOf(_orders, sender);
            if (i < 0 || _filters[i] == null)
                return;

            CrossOverFilter f = (CrossOverFilter)_filters[i];
            NumericUpDown box = _orders[i];
            int old = f.Order;
            int wanted = (int)box.Value;
            f.Order = wanted;
            if (wanted != old)
            {
                int step = wanted > old ? 1 : -1;
                for (int o = wanted + step; f.Order == old && o >= box.Minimum && o <= box.Maximum; o += step)
                    f.Order = o;
            }
            UpdateRow(i);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.graph = new GraphicalEq();
            this.paramsTable = new TableLayoutPanel();
            ((ISupportInitialize)(this.graph)).BeginInit();
            this.SuspendLayout();
            // 
            // graph
            // 
            this.graph.Dock = DockStyle.Fill;
            this.graph.Location = new Point(0, 0);
            this.graph.Margin = new Padding(0);
            this.graph.Name = "graph";
            this.graph.Size = new Size(487, 300);
            this.graph.TabIndex = 0;
            this.graph.TabStop = false;
            // 
            // paramsTable
            // 
            this.paramsTable.AutoSize = true;
            this.paramsTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.paramsTable.BackColor = Color.FromArgb(80, 80, 80);
            this.paramsTable.ColumnCount = 1;
            this.paramsTable.Dock = DockStyle.Bottom;
            this.paramsTable.ForeColor = Color.White;
            this.paramsTable.Location = new Point(0, 300);
            this.paramsTable.Name = "paramsTable";
            this.paramsTable.Padding = new Padding(2);
            this.paramsTable.RowCount = 1;
            this.paramsTable.Size = new Size(487, 124);
            this.paramsTable.TabIndex = 1;
            // 
            // EqContainer
            // 
            // The graph is added first so that it is docked last and fills what the rows leave.
            this.Controls.Add(this.graph);
            this.Controls.Add(this.paramsTable);
            this.MinimumSize = new Size(100, 100);
            this.Name = "EqContainer";
            this.Size = new Size(487, 424);
            ((ISupportInitialize)(this.graph)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                UnhookFilters();
            base.Dispose(disposing);
        }
    }
}
