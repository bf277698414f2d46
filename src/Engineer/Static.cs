/*
 * Holds application-wide state: the forms and communications pools, device and input board types,
 * the preset pool with its change event, the workspace and the firmware version. Synchronize sends
 * the whole preset pool to the connected device on a background thread. It shows progress in a
 * window, sets a shared reason when the user cancels or the connection times out, and then prompts
 * on the main form according to that reason. Setting FirmwareVersion to a value that differs from
 * the program's expected version closes the connection and exits the process.
 */
using System;
using System.Windows.Forms;
using Engineer.Data;
using Engineer.Dock;
using Engineer.Forms;
using System.Diagnostics;
using Engineer.Communications;
using Engineer.Data.General;
using Engineer.Data.Presets.Scheduler;
using Engineer.Tools;
using Tools;
using gma.System.Windows;
using System.Threading;
using System.IO.Ports;
using System.Linq;
using Engineer.Data.BasscreatorData;

namespace Engineer
{
  public static class Static
  {
    /// <summary>
    /// Compared exactly against Program.firmware_version whenever the setter runs.
    /// </summary>
    static float _firmware_version = 0.01f;
    static CommunicationsPool _commsPool = null;
    static global::Tools.FormsPool _formsPool = null;
    static DeviceType _deviceType = DeviceType.Engi818;
    static InputBoardType _inputBoardAType = InputBoardType.Line;
    static InputBoardType _inputBoardBType = InputBoardType.Line;

    /// <summary>
    /// Created with the class, but the getter also creates a new pool if the field has been set to
    /// null.
    /// </summary>
    static PresetPool _presetPool = new PresetPool();
    internal static bool DayLightSavingEnabled = false;
    /// <summary>
    /// Computed once, when the class is first initialized, for the year current at that moment.
    /// </summary>
    internal static DateTime ds_start = TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year).Start;
    internal static DateTime ds_end = TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year).End;
    [NonSerialized]
    private static EventHandler _poolChanged;
    internal static UserActivityHook MouseHook = null;
    /// <summary>
    /// Used only to build VersionString.
    /// </summary>
    static readonly float SoftwareVersion = 1.42f;
    internal static Clipboard Clipboard = new Clipboard();
    internal static AudioPathPool AudioPaths = new AudioPathPool();
    #region Public Members
    public static UserSettings UserSettings;
    public static bool HasMemoryExpansion = true;
    public static TickingClock TickingClock = new TickingClock();
    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the version string.
    /// </summary>
    /// <value>The version string.</value>
    public static string VersionString
    {
      get
      {
        // With SoftwareVersion 1.42 this yields the resource header, a space and "1.42";
        // float.ToString uses the current culture, so a comma decimal separator gives "1,42".
        return Properties.Resources.VersionHeader + " " + SoftwareVersion.ToString();
      }
    }

    /// <summary>
    /// Gets the forms pool (controls all the forms in the software)
    /// </summary>
    /// <value>The forms pool.</value>
    public static global::Tools.FormsPool FormsPool
    {
      get { return ToolBox.GetOrCreate(ref _formsPool); }
    }

    /// <summary>
    /// Gets the communication mechanisms between the Engineer and the Software.
    /// </summary>
    /// <value>The communication.</value>
    public static CommunicationsPool Communication
    {
      get
      {
        return ToolBox.GetOrCreate(ref _commsPool);
      }
    }

    /// <summary>
    /// Gets or sets the type of the device.
    /// </summary>
    /// <value>The type of the device.</value>
    public static DeviceType DeviceType
    {
      get { return _deviceType; }
      set { _deviceType = value; }
    }

    /// <summary>
    /// Gets or sets the type of the input board a.
    /// </summary>
    /// <value>The type of the input board a.</value>
    public static InputBoardType InputBoardAType
    {
      get { return _inputBoardAType; }
      set { _inputBoardAType = value; }
    }

    /// <summary>
    /// Gets or sets the type of the input board b.
    /// </summary>
    /// <value>The type of the input board b.</value>
    public static InputBoardType InputBoardBType
    {
      get { return _inputBoardBType; }
      set { _inputBoardBType = value; }
    }

    /// <summary>
    /// Occurs when the preset pool is assigned a new value
    /// </summary>
    public static event EventHandler PoolChanged
    {
      add
      {
        // Subscribing and unsubscribing are serialized by locking on the Static type object.
        lock (typeof(Static))
        {
          _poolChanged += value;
        }
      }
      remove
      {
        lock (typeof(Static))
        {
          _poolChanged -= value;
        }
      }
    }

    /// <summary>
    /// Gets or sets the preset pool.
    /// </summary>
    /// <value>The preset pool.</value>
    public static PresetPool PresetPool
    {
      get
      {
        // Reading after a null assignment creates a new pool without raising PoolChanged.
        if (_presetPool == null)
          _presetPool = new PresetPool();
        return _presetPool;
      }
      set
      {
        // The new pool is stored before subscribers are notified, so a handler that reads
        // PresetPool sees the new pool.
        _presetPool = value;
        // Handlers receive null as sender because the class is static. They run on whichever
        // thread assigns the pool.
        if (_poolChanged != null)
          _poolChanged(null, EventArgs.Empty);

      }
    }

    /// <summary>
    /// Gets or sets the current workspace.
    /// </summary>
    /// <value>The workspace</value>
    public static PresetData Workspace
    {
      get
      {
        if (PresetPool == null)
          PresetPool = new PresetPool();
        return PresetPool.Workspace;
      }
      set
      {
        // The value itself must not be null, or reading Name throws; a null name becomes empty so
        // ActivePreset gets a string.
        if (value.Name == null) value.Name = string.Empty;
        PresetPool.Workspace = value;
        if(PresetPool.ActivePreset.Value == null)
            PresetPool.ActivePreset.Value = "No name";
        // ActivePreset ends up holding the workspace name, which is never null at this point.
        PresetPool.ActivePreset.Value = value.Name;
      }
    }

    #endregion

    #region Public methods
    /// <summary>
    /// Synchronizes the project with the device.
    /// </summary>
    public static void Synchronize(params Delegate[] callbacks)
    {

      // Captured on the calling thread; the worker later toggles this form's controls through
      // Invoke with its enabler delegate.
      MainForm f = FormsPool.GetForm<MainForm>(Formnames.MainForm);
      // Raised for the duration of the sync and set back to Normal in the worker's finally block.
      Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.AboveNormal;
      ProgressWindow win = ProgressWindow.Generate();
      
      EngDebug.WriteLine("Starting Synchronization");
      ThreadStart syncWork = () => 
        {
          
            Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;

            // Busy is the reason recorded if an exception occurs and no handler has set another
            // reason. The finally block then shows the generic error and retry prompt.
            _sync_cancel_reason = ProtocolHandler.SyncStatus.Busy;
            try
            {
              // With no connection the reason becomes ComTimeOutCancel and the throw skips
              // straight to cleanup. Post-sync commands are then skipped because the driver is not
              // connected.
              if (!Communication.protocolHandler.ComDriver.IsConnected)
              {
                _sync_cancel_reason = ProtocolHandler.SyncStatus.ComTimeOutCancel;
                throw new Exception("Engineer not connected");
              }
              // Both switches are restored in the finally block, but only if the driver is still
              // connected then.
              Communication.protocolHandler.VisualsEnabled = false;

              Communication.protocolHandler.ComDriver.FlowControlEnabled = true;
              Application.DoEvents();
              Thread.Sleep(50);
              // Disables the main form's controls while syncing; the finally block re-enables them
              // through the same delegate.
              f.Invoke(f.enabler, false);
              win.Show();
              PwStatusUpdate status = new PwStatusUpdate();
              status.MainText = "Saving project to device";
              EngDebug.WriteLine("Saving project to device");
              status.SubText = "Starting synchronization...";
              if (ReferenceEquals(null, PresetPool))
                PresetPool = new PresetPool();
              // The maximum matches the steps counted below: 1 project data, 1 erase header, 28
              // erases, 1 cache, 1 per preset, 1 workspace, 1 cleanup. That is 33 + Count.
              status.NewMaximum = 33 + PresetPool.Count;
              status.CurrentValue = 0;

              win.SetStatus(status);

              // The sync is bracketed by SendPreSync here and SendPostSync in the finally block.
              // Every command in between is followed by BlockWhileBusy before the next one is
              // sent.
              Communication.protocolHandler.SendPreSync();

              Communication.protocolHandler.ComDriver.BlockWhileBusy();

              status.SubText = "Sending project data...";
              status.CurrentValue++;
              win.SetStatus(status);
              PresetPool.ProjectData.SendData();
              Communication.protocolHandler.ComDriver.BlockWhileBusy();
              // A fixed half-second pause after the project data, before any erase command.
              Thread.Sleep(500);

              //Clear all internal presets
              status.SubText = "Erasing existing presets on device...";
              status.CurrentValue++;
              win.SetStatus(status);

              // A byte counter from 0 to 27 sends 28 erase commands, one per slot number, whatever
              // the pool's size. The progress bar advances once per erase.
              for (byte i = 0; i < 28; i++)
              {
                status.CurrentValue++;
                status.SubText = "Erasing preset " + i;
                win.SetStatus(status);
                Communication.protocolHandler.SendPresetErase(i);
                Communication.protocolHandler.ComDriver.BlockWhileBusy();
              }
              Communication.protocolHandler.ComDriver.BlockWhileBusy();
              status.SubText = "Constructing preset cache...";
              status.CurrentValue++;
              win.SetStatus(status);
              Communication.protocolHandler.ComDriver.BlockWhileBusy();

              // Example with 5 presets: the maximum is 38. The counter reaches 1 after project
              // data, 2 at the erase header, 30 after the erases, 31 at the cache, 36 after the
              // presets, 37 at the workspace and 38 at cleanup.
              foreach (PresetData p in PresetPool)
              {
                status.SubText = "Sending preset " + p.Name;
                status.CurrentValue++;
                win.SetStatus(status);
                Communication.protocolHandler.ComDriver.BlockWhileBusy();

                p.SendData();
                Communication.protocolHandler.ComDriver.BlockWhileBusy();
                Communication.protocolHandler.ComDriver.BlockWhileBusy();
                // Each preset is stored under its own Index, type and name, after its data has
                // been sent.
                Communication.protocolHandler.SendPresetStore(p.Index,
                  p.PresetType, p.Name);
                Communication.protocolHandler.ComDriver.BlockWhileBusy();
                Communication.protocolHandler.ComDriver.BlockWhileBusy();

              }
              status.SubText = "Sending workspace...";
              status.CurrentValue++;
              win.SetStatus(status);
              Communication.protocolHandler.ComDriver.BlockWhileBusy();
              // The workspace goes last and is read through the Workspace property, so it is
              // PresetPool.Workspace.
              Workspace.SendData();
              Communication.protocolHandler.ComDriver.BlockWhileBusy();
              status.SubText = "Cleaning up..";
              status.CurrentValue++;
              win.SetStatus(status);
              // Done is recorded only when every step above completed without an exception.
              _sync_cancel_reason = ProtocolHandler.SyncStatus.Done;
            }
            catch (Exception)
            {
              // Any exception lands here, including the abort raised by the cancel or timeout
              // handlers. The reason recorded before the abort decides which prompt the finally
              // block shows.
              EngDebug.WriteLine("Synchronization process was cancelled!"); 
            }
            finally
            {
              // Set inside delegates that run through Invoke, which waits for them to finish. The
              // value is therefore settled before the callbacks are considered.
              bool retried = false;
              // Post-sync only runs on a live connection. FinishSync below runs either way.
              if (Communication.protocolHandler.ComDriver.IsConnected)
              {
                Communication.protocolHandler.SendPostSync();
                Communication.protocolHandler.ComDriver.BlockWhileBusy();

                // Repeats the assignment until the driver reports flow control as off.
                while (Communication.protocolHandler.ComDriver.FlowControlEnabled)
                  Communication.protocolHandler.ComDriver.FlowControlEnabled = false;
                Communication.protocolHandler.VisualsEnabled = true;
              }
                Communication.protocolHandler.FinishSync();
              win.Invoke(new MethodInvoker(win.Dispose));
              win.Dispose();
              f.Invoke(f.enabler, true);
              // The recorded reason picks the outcome. Busy, UserCancel and ComTimeOutCancel each
              // ask whether to retry, Done reports success, and Idle only rebinds the main form.
              switch (_sync_cancel_reason)
              {
                  case ProtocolHandler.SyncStatus.Busy:
                      // Invoke blocks this worker until the dialog is answered, so a retry's
                      // Synchronize call runs on the main form's thread.
                      FormsPool.GetForm(Formnames.MainForm).Invoke(new MethodInvoker(() =>
                    {
                      if (MessageBox.Show(FormsPool.GetForm(Formnames.MainForm),
                                      "The synchronization process couldn't finish due to an error. Do you want to retry? ",
                                      "Synchronization failed", MessageBoxButtons.YesNo,
                                      MessageBoxIcon.Hand) == DialogResult.Yes)
                      {
                          // Retrying starts a new thread and registers new cancel and timeout
                          // handlers. The callbacks are passed on, so they run once the retry
                          // finishes.
                          retried = true;
                          Synchronize(callbacks);
                      }
                      else
                      {
                          ShowSyncNotCompleteWarning();
                          // Queued after the warning is dismissed, so the main form rebinds its
                          // controls once the UI thread is free.
                          FormsPool.GetForm(Formnames.MainForm).BeginInvoke(
                              new MethodInvoker(
                                  FormsPool.GetForm<MainForm>(Formnames.MainForm)
                                      .BindAll));
                      }
                  }));
                  break;
                  case ProtocolHandler.SyncStatus.UserCancel:
                      FormsPool.GetForm(Formnames.MainForm).Invoke(new MethodInvoker(() =>
                      {
                          if (MessageBox.Show(FormsPool.GetForm(Formnames.MainForm),
                                          "You've cancelled the synchronization procedure. Do you want to retry? ",
                                          "Synchronization cancelled", MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Question) == DialogResult.Yes)
                          {
                              retried = true;
                              Synchronize(callbacks);
                          }
                          else
                          {
                              ShowSyncNotCompleteWarning();
                              FormsPool.GetForm(Formnames.MainForm).BeginInvoke(
                                  new MethodInvoker(
                                      FormsPool.GetForm<MainForm>(Formnames.MainForm)
                                          .BindAll));
                          }
                      }));
                      break;
                  case ProtocolHandler.SyncStatus.ComTimeOutCancel:
                      FormsPool.GetForm(Formnames.MainForm).Invoke(new MethodInvoker(() =>
                      {
                          if (MessageBox.Show(FormsPool.GetForm(Formnames.MainForm),
                                          "The synchronization process couldn't finish due to a communication timeout. Please check the connection, make sure the device is turned on and try again. Try again now? ",
                                          "Communication timeout", MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Hand) == DialogResult.Yes)
                          {
                              retried = true;
                              Synchronize(callbacks);
                          }
                          else
                          {
                              ShowSyncNotCompleteWarning();
                              FormsPool.GetForm(Formnames.MainForm).BeginInvoke(
                                  new MethodInvoker(
                                      FormsPool.GetForm<MainForm>(Formnames.MainForm)
                                          .BindAll));
                          }
                      }));
                      break;
                  case ProtocolHandler.SyncStatus.Done:
                      FormsPool.GetForm(Formnames.MainForm).Invoke(new MethodInvoker(() => MessageBox.Show("Synchronization complete!", "Notification", MessageBoxButtons.OK,
                                          MessageBoxIcon.Asterisk)));
                      break;
                  case ProtocolHandler.SyncStatus.Idle:
                      FormsPool.GetForm(Formnames.MainForm).BeginInvoke(new MethodInvoker(FormsPool.GetForm<MainForm>(Formnames.MainForm).BindAll));
                  break;
              }
              // Callbacks run after any result prompt has been answered, whatever the outcome,
              // with no arguments; after a retry, only once that retry has ended.
              if (!retried)
                foreach (Delegate d in callbacks)
                {
                  d.DynamicInvoke();
                }
              // Restored whatever the outcome, including after a retry has been started.
              Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Normal;
            }
            // Reached only when the thread was not aborted. A ThreadAbortException caught above is
            // raised again at the end of the catch block, so after the finally the thread ends
            // without reaching this call.
            Communication.protocolHandler.Login();
          
        };
      // A background thread, so it does not keep the process alive on its own.
      Thread syncThread = new Thread(syncWork);
      
      syncThread.IsBackground = true;
      // Records UserCancel before aborting, so the finally block shows the cancel prompt instead
      // of the generic error.
      win.CancelClicked += (sender, e) =>
        {
          _sync_cancel_reason = ProtocolHandler.SyncStatus.UserCancel;
          syncThread.Abort();
        };
      // Like the cancel handler, this writes the shared reason first and then aborts the worker.
      Communication.protocolHandler.ComDriver.CommunicationTimeOut += (sender, e) =>
        {
          _sync_cancel_reason = ProtocolHandler.SyncStatus.ComTimeOutCancel;
          syncThread.Abort();
        };
      syncThread.Start();
    }

    /// <summary>
    /// Shared by the worker, the cancel handler and the timeout handler. Whichever writes last
    /// before the finally block runs decides the prompt.
    /// </summary>
    static ProtocolHandler.SyncStatus _sync_cancel_reason = ProtocolHandler.SyncStatus.Idle;

    #endregion

    /// <summary>
    /// A modal warning owned by the main form. It is called only from delegates already running on
    /// that form's thread.
    /// </summary>
    static void ShowSyncNotCompleteWarning()
    {
      MessageBox.Show(FormsPool.GetForm(Formnames.MainForm),
                                      "Synchronization didn't finish. This means the settings on your screen might not match the settings in the device. It is recommended to synchronize.",
                                      "Warning", MessageBoxButtons.OK,
                                      MessageBoxIcon.Warning);
    }

    public static float FirmwareVersion
    {
      get { return _firmware_version; }
      set
      {
        _firmware_version = value;
        // Example: if the program expects 1.0 and the device reports 0.9, the value is stored
        // first. The connection then closes, an error is shown and the process exits with code 1.
        // A matching value is only stored.
        if (value != Program.firmware_version)
        {
          Form f = FormsPool.GetForm(Formnames.MainForm);
          // BeginInvoke returns at once, so the setter finishes before the shutdown runs on the
          // main form's thread.
          f.BeginInvoke((MethodInvoker)(() =>{Communication.protocolHandler.ComDriver.CloseConnection();
            MessageBox.Show("The version of the firmware on the Engineer (v. "
            + value +") is incompatible with the version of the software (v. "
            + Program.firmware_version +"). Please update the firmware to the latest version. The software will now exit to prevent damage to your device.",
            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            //close application
            Environment.Exit(1);
            }));
        }
      }
    }
  }
}
