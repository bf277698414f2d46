/*
 * Holds a project's presets as a bindable list, together with the project data, the workspace
 * preset and the name of the active preset. The pool is loaded from and saved to a file with
 * BinaryFormatter; a failed load or save shows a message box. Adding or removing a preset updates
 * the list first. Then, when the driver reports a connection, the code waits until the device is
 * not busy and sends a store or erase command, updating a progress window along the way. Preset
 * slots and scheduler slots are both allotted from 0 to 27 by taking the lowest unused number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Engineer.Forms;
using Engineer.Tools;
using Engineer.Data.Presets;
using Engineer.Data.Scheduler;
using Engineer.Data.OutputData;
using System.ComponentModel;

namespace Engineer.Data
{
    /// <summary>
    /// Class which contains all project data
    /// </summary>
    [Serializable]
    public class PresetPool : BindingList<PresetData>
    {
        /// <summary>
        /// Lets bound controls edit, add and remove entries and receive list-change events.
        /// </summary>
        public PresetPool()
        {
            AllowEdit = true;
            AllowNew = true;
            AllowRemove = true;
            RaiseListChangedEvents = true;
        }
        [NonSerialized]
        internal NotifiedValue<String> ActivePreset = new NotifiedValue<string>();
        internal ProjectData ProjectData = new ProjectData();
        internal PresetData Workspace = new PresetData();

        public static PresetPool FromFile(string filename)
        {
            FileStream filebuffer = FileTools.GetFileStream(filename, FileMode.Open);
            PresetPool pp = PoolFromStream(filebuffer);
            if (pp != null)
            {
                // The main form title changes only after a successful load; on failure the
                // previous title stays.
                Static.FormsPool.GetForm(Formnames.MainForm).Text = Static.VersionString + " - " + Path.GetFileName(filename);
            }
            return pp;
        }

        internal static PresetPool PoolFromStream(Stream stream)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // The binder decides which types the stored type names resolve to during
            // deserialization.
            formatter.Binder = new DataFileBinder();
            PresetPool pp = null;
            try
            {
                pp = formatter.Deserialize(stream) as PresetPool;
                stream.Close();
                if (pp != null) pp.ActivePreset = new NotifiedValue<string>();

                //Make the output UI-Data objects aware of the existence of the j-data
                pp.Workspace.LinkData.EngageAll();
                return pp;
            }
            catch (System.Exception) //File is not a valid project file
            {
                // Any exception from reading the stream or linking the workspace ends here: the
                // stream is closed and null is returned.
                pp = null;
                if (stream != null) stream.Close();
                System.Windows.Forms.MessageBox.Show(
                    "Sorry, the file you tried to load is not a valid project data file.",
                    "Error while loading file.",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            return pp;
        }

        internal void SaveToFile(String filename)
        {
            Stream filebuffer = FileTools.GetFileStream(filename, FileMode.Create);
            // When no stream is obtained, nothing is written and no message is shown.
            if (filebuffer == null) return;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            try
            {
                formatter.Serialize(filebuffer, this);
                filebuffer.Close();
            }
            catch (System.Exception)
            {
                // A half-written file is no project: it goes, so that nothing shows it as saved.
                try { filebuffer.Dispose(); }
                catch (IOException) { }
                // Errors from Dispose are ignored so that the delete still runs.
                File.Delete(filename);
                System.Windows.Forms.MessageBox.Show(
                    "Sorry, the project could not be written to " + filename + ".",
                    "Error while saving file.",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Asks every preset to drop the item, whichever preset holds it.
        /// </summary>
        internal void RemoveSchedulerItem(SchedulerItem i)
        {
            foreach (PresetData item in this)
            {
                item.RemoveSchedulerItem(i);
            }
        }
        #region Hookup Methods
        /// <summary>
        /// Insert an item directly to this data collection ( regardless of flash ).
        /// </summary>
        /// <param name="pd"></param>
        public void BaseAdd(PresetData pd)
        {
            // Index here is the list position; AddAndStore afterwards overwrites it with the
            // device slot.
            Add(pd);
            pd.Index = IndexOf(pd);
            ResetBindings();
        }

        /// <summary>
        /// Return the index of the next unused preset
        /// </summary>
        /// <returns></returns>
        public int GetNextFreeIndex()
        {
            // Presets of type Undefined occupy no slot, so their indexes count as free. Example:
            // defined presets at 0, 1 and 3 give 2, and an empty pool gives 0.
            int ret = 0;
            try
            {
                if (this.Count > 0)
                {
                    List<int> bufferlist = new List<int>();
                    foreach (PresetData data in this)
                    {
                        if (data.PresetType != PresetType.Undefined)
                        {
                            bufferlist.Add(data.Index);
                        }
                    }
                    bufferlist.Sort();
                    // Slots run from 0 to 27; when all 28 are taken, the exception below is not
                    // one of the caught types and reaches the caller.
                    for (int i = 0; i < 28; i++)
                    {
                        if (!bufferlist.Contains(i))
                        {
                            return i;
                        }
                    }
                    //If no index is returned here, then more than 28 presets are defined.
                    throw new System.Exception("Preset memory is full!");
                }
                return 0;
            }
            catch (IndexOutOfRangeException)
            {
            }
            catch (ArgumentOutOfRangeException)
            {
                return 0;
            }
            // Reached only after an IndexOutOfRangeException, and gives 0 like the other caught
            // case.
            return ret;
        }

        //Return the first available scheduler item available
        public int GetNextSchedulerItemIndex()
        {
            //First create a list of used indexes
            List<Byte> usedIndexes = new List<byte>();
            // Indexes are gathered across all presets because scheduler slots are shared by the
            // whole project; duplicates do not disturb the Contains test. Example: used indexes
            // {0, 2} give 1.
            foreach (var preset in this)
            {
                foreach (var item in preset.SchedulerEvents)
                {
                    usedIndexes.Add(item.Index);
                }
            }
            //Sort that list (makes next part easier)
            usedIndexes.Sort();

            //Loop through all available scheduler indexes
            for (byte i = 0; i < 28; i++)
            {
                //If one of these is not in the list, then that index is not used, and can be used.
                if (!usedIndexes.Contains(i))
                {
                    return i;
                }
            }
            //If this happens, all items are in use!! This should NEVER happen however
            throw new IndexOutOfRangeException("All scheduler items are in use!");
        }

        /// <summary>
        /// Add something with an automatically generated index
        /// </summary>
        /// <param name="pd"></param>
        public void AddAndStore(PresetData pd)
        {
            // The free index is computed before pd joins the list, so pd's own Index cannot block
            // a slot.
            AddAndStore(pd, GetNextFreeIndex());
        }

        /// <summary>
        /// Add preset and store in DSP
        /// </summary>
        /// <param name="pd"></param>
        /// <param name="index"></param>
        public void AddAndStore(PresetData pd, int index)
        {
            // An empty name gets a default before the preset appears in bound lists.
            if (pd.Name == String.Empty) { pd.Name = "New Preset"; }
            BaseAdd(pd);
            ProgressWindow pw = ProgressWindow.Generate();
            PwStatusUpdate sp = new PwStatusUpdate();
            sp.MainText = "Storing preset";
            sp.SubText = "Updating device flash";
            sp.NewMaximum = 2;
            sp.CurrentValue = 1;
            pw.SetStatus(sp);
            pw.Show();
            // Replaces the list position set by BaseAdd with the device slot index that
            // SendPresetStore uses.
            pd.Index = index;
            // Without a connection, the preset is kept only locally.
            if (Static.Communication.protocolHandler.ComDriver.IsConnected)
            {
                // Forces the driver's send flag on; BlockWhileEngineerBusy then waits for the
                // device, and a short pause comes before the store command.
                while (!Static.Communication.protocolHandler.ComDriver.CanSend)
                {
                    Static.Communication.protocolHandler.ComDriver.CanSend = true;
                }
                Static.Communication.protocolHandler.BlockWhileEngineerBusy();
                System.Threading.Thread.Sleep(20);
                Static.Communication.protocolHandler.SendPresetStore(index, pd.PresetType, pd.Name);
            }
            pw.Close();
            ResetBindings();
        }

        public void RemoveAndStore(PresetData pd)
        {
            ProgressWindow pw = ProgressWindow.Generate();
            PwStatusUpdate sp = new PwStatusUpdate();
            sp.MainText = "Removing preset " + pd.Name;
            sp.NewMaximum = 3;
            sp.CurrentValue = 1;
            pw.SetStatus(sp);

            if (Static.Communication.protocolHandler.ComDriver.IsConnected)
            {
                // The erase is sent with pd.Index before the preset leaves the list; here the
                // busy-wait comes first, then CanSend is forced, then there is a 100 ms pause.
                Static.Communication.protocolHandler.BlockWhileEngineerBusy();
                while (!Static.Communication.protocolHandler.ComDriver.CanSend)
                {
                    Static.Communication.protocolHandler.ComDriver.CanSend = true;
                }
                System.Threading.Thread.Sleep(100);
                Static.Communication.protocolHandler.SendPresetErase(pd.Index);
            }

            // The local entry is removed even when no device is connected.
            this.Remove(pd);
            ResetBindings();

            sp.SubText = "Updating in flash";
            sp.CurrentValue++;
            pw.SetStatus(sp);

            // Invoke runs the refresh on the main form's UI thread and blocks until it finishes,
            // so the bindings update correctly even when this method runs off that thread.
            Static.FormsPool.GetForm(Formnames.MainForm).Invoke((MethodInvoker)(() =>
                {
                    ResetBindings();
                }));

            EngDebug.WriteLine("Preset " + pd.Name + " was removed");
            pw.Close();
        }
        #endregion

        #region IBaseDataContainer implementation
        public void UnHook()
        {
            // Passes UnHook to each preset, then to the project data, then to the workspace.
            foreach (IBaseDataContainer preset in this)
            {
                preset.UnHook();
            }
            this.ProjectData.UnHook();
            this.Workspace.UnHook();
        }

        public void SendData()
        {
            // Sends every preset, then the project data, then the workspace, in that order.
            foreach (IBaseDataContainer preset in this)
            {
                preset.SendData();
            }
            this.ProjectData.SendData();
            this.Workspace.SendData();
        }
        #endregion

        #region Delegates
        private delegate void AddAndStorePresetHandler(PresetData data);
        #endregion
    }
}
