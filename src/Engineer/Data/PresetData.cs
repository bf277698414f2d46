/*
 * Holds one preset: a name, index and type, plus optional input, output, routing (which carries
 * the bass creator data), advanced engineer and link sections, and the preset's own scheduler
 * events. Setting PresetType decides which sections exist, creating the needed ones and nulling
 * the rest, while most section properties pass their field by reference to ToolBox.GetOrCreate.
 * Clone copies each non-null section but starts with no scheduler events. SaveToFile serializes
 * such a clone with BinaryFormatter, and FromFile reads one back through a DataFileBinder.
 * SendData and UnHook fan out to the IBaseDataContainer members that ToolBox.GetBaseDataMembers
 * finds on the preset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.IO;
using Engineer.Data.Scheduler;
using Engineer.Tools;
using Engineer.Data.OutputData;
using Engineer.Data.LinkData;
using Engineer.Data.BasscreatorData;

namespace Engineer.Data {
    [Serializable]
    public class PresetData : IBaseDataContainer, ICloneable {

        /// <summary>
        /// Starts as an empty string, so ToString and Clone's _name.Clone() have a value on a fresh
        /// preset.
        /// </summary>
        private string _name = "";

        private int _index;

        private PresetType _type;
        [NonSerialized]
        static readonly string _File_Extention = "pre";

        private RoutingPreset _routingData;

        private EngineerAdvancedData _engineerAdvancedData;
        
        /// <summary>
        /// Not a field of its own: reads and writes the bass creator data held by RoutingData, so
        /// every access goes through the RoutingData getter and its GetOrCreate call.
        /// </summary>
        private BassCreatorData _basscreatorData {
            get {
                return this.RoutingData._basscreatorData;
            }
            set {
                this.RoutingData._basscreatorData = value;
            }
        }
        
        /// <summary>
        /// Read-only view of the data stored inside Input, reached through the Input getter.
        /// </summary>
        private Data.Engineer.EngineerSimple _engineerSimpleData {
            get {
                return this.Input._engineerSimpleData;
            }
        }

        private LinkData.LinkData _linkData = new LinkData.LinkData();

        /// <summary>
        /// Recreates the link data when the field is null and reassigns Owner to this preset on
        /// every read, so a cloned copy's link data points at the preset it is read from.
        /// </summary>
        public Data.LinkData.LinkData LinkData {
            get {
                if(this._linkData == null) {
                    this._linkData = new LinkData.LinkData();
                }
                this._linkData.Owner = this;
                return this._linkData;
            }
        }

        /// <summary>
        /// Always false; assigning any value throws.
        /// </summary>
        public bool IsSlave {
            get {
                return false;
            }
            set {
                throw new Exception("Datapool cannot be enslaved");
            }
        }

        private OutputParameters _output;

        private InputPreset _inputPreset;

        /// <summary>
        /// Changed in the shown code only by AddSchedulerItem and RemoveSchedulerItem;
        /// SchedulerEvents hands out a copy.
        /// </summary>
        private Collection<SchedulerItem> _scheduler_events = new Collection<SchedulerItem>();

        /// <summary>
        /// Copies each non-null section through its own Clone. The type is written straight into
        /// the field, so the PresetType setter and its section rebuild do not run on the copy.
        /// </summary>
        public object Clone() {
            PresetData new_preset = new PresetData();

            new_preset._name = this._name.Clone() as string;
            new_preset._index = _index;
            new_preset._type = this._type;

            if (_inputPreset != null) {
                new_preset._inputPreset = _inputPreset.Clone() as InputPreset;
            }
            if (_routingData != null) {
                new_preset._routingData = _routingData.Clone() as RoutingPreset;
            }
            // The _routingData check comes first so the _basscreatorData accessor, which goes
            // through RoutingData, is not reached when there is no routing data. The clone is
            // written into new_preset's routing preset cloned just above, replacing the bass
            // creator data that clone carried.
            if (_routingData != null && this._basscreatorData != null) {
                new_preset._basscreatorData = _basscreatorData.Clone() as BassCreatorData;
            }
            if (_engineerAdvancedData != null) {
                new_preset._engineerAdvancedData = _engineerAdvancedData.Clone() as EngineerAdvancedData;
            }
            if (_linkData != null) {
                new_preset._linkData = _linkData.Clone() as LinkData.LinkData;
            }
            if(_output != null) {
                new_preset._output = this._output.Clone() as OutputParameters;
            }

            // The copy starts with an empty scheduler list rather than the original's events.
            new_preset._scheduler_events = new Collection<SchedulerItem>();

            return new_preset;
        }
        #region file load/save

        /// <summary>
        /// Serializes a clone of the given preset, not the preset itself, into a file picked by the
        /// user; the dialog suggests the preset name as the file name and asks before overwriting.
        /// </summary>
        internal static void SaveToFile(PresetData data) {
            PresetData filedata = data.Clone() as PresetData;

            // Create a file dialog
            SaveFileDialog dialog = new SaveFileDialog();

            dialog.AddExtension = true;
            dialog.CheckPathExists = true;
            dialog.OverwritePrompt = true;
            dialog.DefaultExt = _File_Extention;
            dialog.FileName = filedata.Name;
            dialog.Title = "Save preset " + filedata.Name;
            dialog.Filter = "preset files (*.pre)|*.pre|All files (*.*)|*.*";

            DialogResult dialog_result = dialog.ShowDialog();

            // Only Cancel stops here; any other result goes on to open the chosen file.
            if (dialog_result == DialogResult.Cancel) {
                return;
            }

            Stream stream = dialog.OpenFile();

            BinaryFormatter formatter = new BinaryFormatter();

            // A failed serialization is reported in a message box and not rethrown; the stream is
            // closed either way.
            try {
                formatter.Serialize(stream, filedata);
            }
            catch (Exception) {
                MessageBox.Show("Failed to save the preset to file. Please make sure you have write permissions to the selected file.");
            }
            finally {
                stream.Close();
                stream.Dispose();
            }
        }

        /// <summary>
        /// Lets the user pick a preset file and deserializes it; returns null when the dialog is
        /// cancelled or the file can't be read as a PresetData.
        /// </summary>
        internal static PresetData FromFile() {
            // Create file dialog
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = _File_Extention;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.Filter = "preset files (*.pre)|*.pre|All files (*.*)|*.*";

            DialogResult dialog_result = dialog.ShowDialog();

            if (dialog_result == DialogResult.Cancel) {
                return null;
            }

            Stream stream = null;
            PresetData data = null;
            try {
                stream = dialog.OpenFile();

                BinaryFormatter formatter = new BinaryFormatter();
                // The binder takes part in resolving the serialized type names while the file is
                // read.
                formatter.Binder = new DataFileBinder();

                data = formatter.Deserialize(stream) as PresetData;

                // A file that deserializes to some other type gives null from the as cast;
                // throwing here sends it through the same error message as a corrupt file, and
                // data stays null.
                if (data == null) {
                    throw new ArgumentNullException();
                }
            }
            catch (Exception) {
                MessageBox.Show("It seems " + dialog.FileName + " is an invalid or corrupted preset file. It could not be loaded, sorry.", "Error loading preset", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                if (stream != null) {
                    stream.Close();
                    stream.Dispose();
                }
            }
            return data;
        }
        #endregion file load/save

        /// <summary>
        /// Builds a new array on each read, so callers can't add to or remove from the preset's own
        /// collection.
        /// </summary>
        internal SchedulerItem[] SchedulerEvents {
            get {
                SchedulerItem[] return_value = new SchedulerItem[_scheduler_events.Count];

                int i = 0;
                foreach (SchedulerItem item in _scheduler_events) {
                    return_value[i++] = item;
                }
                return return_value;
            }
        }

        public RoutingPreset RoutingData {
            get {
                return global::Engineer.Tools.ToolBox.GetOrCreate<RoutingPreset>(ref this._routingData);
            }
            set {
                this._routingData = value;
            }
        }
        internal Data.Engineer.EngineerSimple EngineerSimpleData {
            get {
                return _engineerSimpleData;
            }
        }

        internal BassCreatorData BassCreatorData {
            get {
                return _basscreatorData;
            }
        }

        internal EngineerAdvancedData EngineerAdvancedData {
            get {
                return global::Engineer.Tools.ToolBox.GetOrCreate<EngineerAdvancedData>(ref this._engineerAdvancedData);
            }
            set {
                this._engineerAdvancedData = value;
            }
        }

        internal OutputParameters Output {
            get {
                return global::Engineer.Tools.ToolBox.GetOrCreate<OutputParameters>(ref this._output);
            }
            set {
                _output = value;
            }
        }

        internal InputPreset Input {
            get {
                return global::Engineer.Tools.ToolBox.GetOrCreate<InputPreset>(ref this._inputPreset);
            }
            set {
                _inputPreset = value;
            }
        }

        /// <summary>
        /// Rebuilds the sections to match the type. Complete keeps input, output, routing with bass
        /// creator data, and advanced engineer data; Engineer, Input, Output and Routing keep only
        /// their own. Example: Output creates _output if missing and nulls input, routing and bass
        /// creator data. A value outside these five leaves every flag false and clears input,
        /// output and routing. Advanced engineer data is created when needed but never cleared
        /// here.
        /// </summary>
        public PresetType PresetType {
            get{
                return _type;
            }
            set {
                bool createInput = false;
                bool createOutput = false;
                bool createRouting = false;
                bool createEngineerAdvanced = false;

                switch (value){
                    case Data.PresetType.Complete:
                        createInput = true;
                        createOutput = true;
                        createRouting = true;
                        createEngineerAdvanced = true;
                        break;
                    case Data.PresetType.Engineer:
                        createEngineerAdvanced = true;
                        break;
                    case Data.PresetType.Input:
                        createInput = true;
                        break;
                    case Data.PresetType.Output:
                        createOutput = true;
                        break;
                    case Data.PresetType.Routing:
                        createRouting = true;
                        break;
                }

                // Create necessary Objects

                // Input
                if(createInput) {
                    // The check goes through the Input property rather than the field.
                    if(this.Input == null) {
                        this._inputPreset = new InputPreset();
                    }
                } else {
                    this._inputPreset = null;
                }
                // Output
                if (createOutput) {
                    if (this._output == null) {
                        this._output = new OutputParameters();
                    }
                } else {
                    this._output = null;
                }
                // Routing
                if (createRouting && this._routingData == null) {
                    this._routingData = new RoutingPreset();
                } else if(createRouting == false){
                    this._routingData = null;
                }
                // BassCreatorData
                if (createRouting) {
                    if(this._routingData == null) {
                        this._routingData = new RoutingPreset();
                    }
                    // The routing preset was ensured just above, so this check and assignment act
                    // on the bass creator data inside it.
                    if(this._basscreatorData == null) {
                        this._basscreatorData = new BassCreatorData();
                    }
                } else {
                    // The bass creator data lives in the routing data, whose getter would make
                    // it anew: the routing data goes last.
                    this._basscreatorData = null;
                    this._routingData = null;
                }
                // engineer advanced
                if (createEngineerAdvanced && this._engineerAdvancedData == null) {
                    this._engineerAdvancedData = new EngineerAdvancedData();
                }
                // The type is stored only after the sections are in place.
                this._type = value;
                                
            }
        }

        public string Name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }

        public override string ToString() {
            return this._name;
        }

        public int Index {
            get {
                return _index;
            }
            set {
                _index = value;
            }
        }

        /// <summary>
        /// Only an item held by this preset is touched: its recurrence is set to Disabled and sent,
        /// then it is removed from the list.
        /// </summary>
        internal void RemoveSchedulerItem(SchedulerItem item) {
            if (_scheduler_events.Contains(item)) {
                item.Recurrence = Recurrence.Disabled;
                item.SendData();
                _scheduler_events.Remove(item);
                item = null;
            }
        }

        /// <summary>
        /// Takes the next index from the preset pool. An IndexOutOfRangeException anywhere in this
        /// path is shown as a "Fully booked" message over the main form and is not rethrown.
        /// </summary>
        internal void AddSchedulerItem(DateTime time, Recurrence rec) {
            try {
                AddSchedulerItem(time, rec, Static.PresetPool.GetNextSchedulerItemIndex());
            }
            catch (IndexOutOfRangeException) {
                MessageBox.Show(Static.FormsPool.GetForm(Formnames.MainForm), "The maximum amount of scheduler events has been reached. You'll need to delete some before more can be added. Sorry!", "Fully booked", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Creates the item with this preset as its owner, adds it to the list and sends it at
        /// once.
        /// </summary>
        internal void AddSchedulerItem(DateTime time, Recurrence rec, int item_index) {
            SchedulerItem item = new SchedulerItem(time, rec, item_index, this);
            _scheduler_events.Add(item);

            item.SendData();
        }

        /// <summary>
        /// Sends every IBaseDataContainer member that ToolBox.GetBaseDataMembers returns for this
        /// preset, one after another.
        /// </summary>
        public void SendData() {
            object lock_dummy = new object();
            // all values of presets are being sent, so we might as well lock this!
            Collection<IBaseDataContainer> members = global::Engineer.Tools.ToolBox.GetBaseDataMembers<IBaseDataContainer>(this);

            foreach (IBaseDataContainer member in members) {
                lock (lock_dummy) {
                    member.SendData();
                }
            }
        }

        /// <summary>
        /// Unhooks the same set of members that SendData sends.
        /// </summary>
        public void UnHook() {
            Collection<IBaseDataContainer> members = global::Engineer.Tools.ToolBox.GetBaseDataMembers<IBaseDataContainer>(this);

            foreach (IBaseDataContainer member in members) {
                member.UnHook();
            }
        }

        /// <summary>
        /// Presets can't be pasted into; every call throws.
        /// </summary>
        public void Paste(Data.IBaseDataContainer data) {
            throw new Exception("Preset can't be pasted");
        }

        public void BindToComdriver() {
            ComBinding.BindToComdriver(this);
        }
    }
}
