namespace Engineer.Communications
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Torvora.Engineer;
    using global::Communications;
    using Engineer.Data;
    using Engineer.Data.Engineer;
    using Engineer.Data.General;
    using Engineer.Data.OutputData;
    using Engineer.Data.Scheduler;
    using Engineer.Dock;
    using Engineer.Forms;

    #endregion

    /// <summary>
    /// Other code reaches the working instance through Static.Communication.protocolHandler;
    /// several methods below use that global instance instead of this one. Dispose stops the reader
    /// thread and releases the timer, the driver and the receive buffer.
    /// </summary>
    public class ProtocolHandler : IDisposable
    {
        /// <summary>
        /// Period in milliseconds of the keep-alive timer started by Initialize; the timer's due
        /// time is 0, so the first tick fires immediately.
        /// </summary>
        private const int _vis_callback_period = 4900;
        /// <summary>
        /// Static, so shared by every instance. It is signalled by end-of-preset (0x55),
        /// invalid-preset (0x44), the preset-type reply for index 27 and the scheduler reply for
        /// slot 15, and DoSync waits on it between steps.
        /// </summary>
        private static AutoResetEvent syncMileStone = new AutoResetEvent(false);
        /// <summary>
        /// Set by Initialize when no login is required and by PasswordEntered; being static, it is
        /// shared across instances.
        /// </summary>
        private static AutoResetEvent authenticateEvent = new AutoResetEvent(false);

        #region Constructor

        /// <summary>
        /// Only logs. The ComDriver field initializer creates an unconfigured driver; no port,
        /// reader thread or timer exists until Initialize is called.
        /// </summary>
        public ProtocolHandler()
        {
            EngDebug.WriteLine("Protocol handler instanciated");
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Replaced wholesale by Initialize. Readers such as VisualCallback take a local copy
        /// because the field can be null or swapped while they run.
        /// </summary>
        internal Rs232Driver ComDriver = new Rs232Driver();

        /// <summary>
        /// Receive buffer: comDriver_DataReceived writes into it and DataHandleThread drains it,
        /// both while holding a lock on this stream. streamPosition counts the bytes written since
        /// the last drain and is used instead of the stream's own Position or Length.
        /// </summary>
        private volatile MemoryStream memory;
        private volatile int streamPosition;
        /// <summary>
        /// Polled at the top of the reader loop and after each concatenation; Dispose sets it, and
        /// Initialize sets it repeatedly until an old reader thread exits.
        /// </summary>
        private volatile bool stopReader;
        /// <summary>
        /// True while the reader has found the buffer empty and is waiting; the receive handler
        /// only signals DataWasReceived in that state.
        /// </summary>
        private volatile bool _dataThreadStandingBy = true;

        /// <summary>
        /// Set by end-of-preset (0x55) and cleared by class 0x44. DoSync adds a downloaded preset
        /// to the pool only when this is true after the preset's milestone.
        /// </summary>
        private volatile bool presetValid;
        private volatile bool _visualsEnabled;
        private Thread ReaderThread;

        /// <summary>
        /// Set by HandlePassword when the password with index 3 arrives, which is the last of the
        /// four indexes RequestUserAuthentication asks for.
        /// </summary>
        private AutoResetEvent UserAuthenticated = new AutoResetEvent(false);

        /// <summary>
        /// Set by every firmware reply of at least 14 bytes, even one with an unknown model.
        /// Because of that, RequestFirmwareVersion succeeds whenever any device answers.
        /// </summary>
        private AutoResetEvent FirmWareAuthenticated = new AutoResetEvent(false);
        /// <summary>
        /// Created signalled, but DataHandleThread resets it before its first wait.
        /// </summary>
        private AutoResetEvent DataWasReceived = new AutoResetEvent(true);
        /// <summary>
        /// Set when a flash-status packet (0x38) reports 0 in its first payload byte;
        /// BlockWhileEngineerBusy waits on it.
        /// </summary>
        private AutoResetEvent EngineerFlashReady = new AutoResetEvent(false);

        /// <summary>
        /// Periodic keep-alive timer created by Initialize only when the port is connected; it is
        /// disposed before any replacement and in Dispose.
        /// </summary>
        private System.Threading.Timer visualTimer;
        /// <summary>
        /// Progress window for the current download: StartDownSync generates it, DoSync updates it,
        /// and DoSync's finally block closes and disposes it.
        /// </summary>
        private ProgressWindow prog;

        #endregion

        #region Public events

        /// <summary>
        /// Raised once per level byte. Class 0x40 packets report channels from 0 upward; class 0x41
        /// packets report channels from 16 upward.
        /// </summary>
        public event VuDataReceivedHandler VuDataReceived;

        /// <summary>
        /// Raised once per level byte of a class 0x42 packet, with channel indexes counted from 0.
        /// </summary>
        public event VuDataReceivedHandler LimiterDataReceived;

        #endregion

        #region Public and internal properties

        /// <summary>
        /// Whether VU/keep-alive streaming is requested. The value is stored in all cases, so the
        /// timer picks it up even when the setter could not send.
        /// </summary>
        internal bool VisualsEnabled
        {
            get
            {
                return _visualsEnabled;
            }

            set
            {
                _visualsEnabled = value;
                // With flow control on, sending is left to the download sequence. The timer and
                // FinishSync send the stored state once flow control is off.
                if (!this.ComDriver.FlowControlEnabled)
                {
                    this.SendKeepAlive(value);
                }
            }
        }


        #endregion

        #region Public functions
        /// <summary>
        /// Keep-alive packet: class 0x13 followed by 1 to request streaming or 0 to stop it. It is
        /// skipped when there is no driver.
        /// </summary>
        public void SendKeepAlive(bool on)
        {
            byte[] packet = new byte[] { 0x13, on == true ? (byte)0x01 : (byte)0x00 };
            if (this.ComDriver != null)
            {
                this.ComDriver.StartSendingPacket(packet);
            }
        }

        /// <summary>
        /// Guards ProjectData.StoredTypes. HandleWritePresetData fills it on the reader thread,
        /// while DoSync counts and reads it during the preset loop.
        /// </summary>
        private object _sync_lock = new object();
        /// <summary>
        /// Why the last download ended. The cancel and timeout handlers from StartDownSync write
        /// it, DoSync's catch block may write it, and DoSync's finally block reads it to choose the
        /// dialog and decide whether to finish the sync.
        /// </summary>
        private SyncStatus _sync_cancelreason = SyncStatus.Done;
        /// <summary>
        /// Opens the port without the password login.
        /// </summary>
        public void Initialize(int comnr)
        {
            this.Initialize(comnr, false);
        }
        /// <summary>
        /// Order matters: the new driver and buffer must exist before the reader thread starts, and
        /// the reader must be running before the firmware request, because the reply is only seen
        /// through DataHandleThread.
        /// </summary>
        public void Initialize(int comnr, bool secure)
        {
            // A port number of zero or less leaves the existing driver, reader and timer
            // untouched.
            if (comnr <= 0) { return; }

            if (this.ComDriver != null)
            {
                // The previous driver is released before a new one opens the port.
                this.ComDriver.Dispose();
                this.ComDriver = null;
            }

            this.ComDriver = new Rs232Driver(comnr);
            this.ComDriver.InitializeConnection();
            // Flow control stays on after Initialize. Until FinishSync turns it off, the reader
            // ACKs or NACKs every packet and the keep-alive timer sends nothing.
            this.ComDriver.FlowControlEnabled = true;

            // Replaces the receive buffer. Bytes still pending from the previous connection are
            // discarded with the old stream.
            memory = new MemoryStream();

            ThreadStart thread_start = new ThreadStart(this.DataHandleThread);

            // An old reader checks stopReader only at the top of its loop and may sit in a wait of
            // up to 3 s, so the flag is set repeatedly until that thread has exited.
            if (ReaderThread != null && ReaderThread.IsAlive)
            {
                while (ReaderThread.IsAlive) { stopReader = true; }
                // Cleared so that the new reader does not stop immediately; DataHandleThread also
                // clears it on start.
                stopReader = false;
            }

            ReaderThread = new Thread(thread_start);
            ReaderThread.Name = "Data Reader Thread";
            // A background thread, so an open reader does not keep the process alive on exit.
            ReaderThread.IsBackground = true;
            ReaderThread.Start();

            // Removing before adding guarantees exactly one subscription, so each received chunk
            // is buffered once.
            this.ComDriver.DataReceived -= new DataReceivedHandler(comDriver_DataReceived);
            this.ComDriver.DataReceived += new DataReceivedHandler(comDriver_DataReceived);

            // Blocks for up to about 3 s (100 waits of 30 ms). Without a reply the application
            // switches to offline mode.
            if (!this.RequestFirmwareVersion(true))
            {
                // The dialog is marshalled onto the main form's thread with Invoke, which also
                // blocks here until the user closes it.
                Static.FormsPool
                      .GetForm(Formnames.MainForm)
                      .Invoke(new MethodInvoker(delegate
                                                {
                                                    MessageBox
                                                        .Show(Static
                                                                  .FormsPool
                                                                  .GetForm
                                                                  (
                                                                      Formnames
                                                                          .MainForm),
                                                              "A connected Engineer could not be found. Will now continue in offline mode.",
                                                              "Engineer not found",
                                                              MessageBoxButtons
                                                                  .OK,
                                                              MessageBoxIcon
                                                                  .Exclamation);
                                                }));
                // Offline mode: the port is closed and the access level is set to 3, before the
                // timer logic below checks IsConnected.
                this.ComDriver.CloseConnection();
                Engineer.Controller.SecurityControl.AccessLevel.Value = 3;
            }
            // Login only runs when it was requested and the firmware handshake left the port
            // connected; otherwise the authentication event is released at once.
            if (secure && this.ComDriver.IsConnected)
            {
                this.Login();
            }
            else
            {
                ProtocolHandler.authenticateEvent.Set();
            }
            TimerCallback timer_callback = new TimerCallback(this.VisualCallback);
            if (this.visualTimer != null)
            {
                // Disposes the previous timer so that two timers never send keep-alives side by
                // side.
                this.visualTimer.Dispose();
            }
            // With no connection no timer is created, so the offline session sends no keep-alives.
            if (this.ComDriver.IsConnected)
            {
                this.visualTimer = new System.Threading.Timer(timer_callback, null, 0, ProtocolHandler._vis_callback_period);
            }
        }


        /// <summary>
        /// Retries the password download on a background thread until all four passwords have
        /// arrived. Each attempt sends four requests and then waits up to about 5 s for password
        /// index 3.
        /// </summary>
        internal void Login()
        {
            new Thread(delegate()
            {
                // Any number of attempts is made; the loop ends only when
                // RequestUserAuthentication returns true.
                do
                {
                } while (!this.RequestUserAuthentication(true));
            })
                {
                    Name = "Log in thread",
                    IsBackground = true
                }.Start();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Timer tick, run on a thread-pool thread. With flow control off it sends keep-alive 1 or
        /// 0 according to the stored visuals flag; with flow control on it sends nothing.
        /// </summary>
        private void VisualCallback(object state)
        {
            // A thread's Name can be assigned only once, so a pooled thread that already carries a
            // name is left alone.
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = "Visual keepalive thread";
            }
            // Initialize may set the driver to null meanwhile, so one copy serves the whole call.
            Rs232Driver driver = this.ComDriver;
            if (driver == null)
            {
                return;
            }
            // Both branches require flow control to be off. This keeps keep-alives out of the
            // packet stream during the handshake and the download.
            if (this._visualsEnabled && !driver.FlowControlEnabled)
            {
                byte[] packet = new byte[] { 0x13, 0x01 };
                driver.StartSendingPacket(packet);
            }
            else if (!driver.FlowControlEnabled)
            {
                byte[] packet;
                packet = new byte[] { 0x13, 0x00 };
                driver.StartSendingPacket(packet);
            }
        }

        /// <summary>
        /// Runs on the driver's receive path. Appends the chunk to the shared buffer and wakes the
        /// reader if it is waiting for data.
        /// </summary>
        private void comDriver_DataReceived(byte[] newData)
        {
            lock (this.memory)
            {
                if (!this.ComDriver.FlowControlEnabled)
                {
                    // Without flow control, once more than 128 unread bytes have piled up they are
                    // dropped and writing restarts at offset 0. For example, with 130 unread
                    // bytes, a 10-byte chunk lands at 0 and streamPosition becomes 10.
                    if (this.streamPosition > 128)
                    {
                        this.streamPosition = 0;
                        this.memory.Seek(0, SeekOrigin.Begin);
                    }
                }
                this.memory.Write(newData, 0, newData.Length);
                // streamPosition, not the stream's Length, tells the reader how many bytes are
                // valid; old bytes beyond it remain in the stream but are never read.
                this.streamPosition += newData.Length;
            }

            // DataWasReceived is only signalled while the reader waits, so chunks arriving during
            // packet processing do not leave stray signals behind.
            if (this._dataThreadStandingBy)
            {
                this.DataWasReceived.Set();
            }
        }

        /// <summary>
        /// Reader loop. It waits for buffered bytes, drains them, prepends any partial packet left
        /// from the previous pass, and then splits the bytes into packets framed as start byte,
        /// class byte, payload, stop byte and checksum. Each packet is checked and dispatched;
        /// under flow control a valid packet is answered with ACK (except ACK and NACK themselves)
        /// and an invalid one with NACK.
        /// </summary>
        private void DataHandleThread()
        {
            this.stopReader = false;
            // Holds the bytes from the last start byte onward when a packet was cut off at the end
            // of a drain. They are joined with the next chunk.
            byte[] unfinishedPacket = null;
            byte[] newData = null;
            byte[] concatenatedPacket;

            // Clears the initial signalled state so that the first pass really waits for data.
            this.DataWasReceived.Reset();

            EngDebug.WriteLine("Starting data handler");

            while (!this.stopReader)
            {
                // Empty buffer: mark the thread as standing by and wait. A negative count is
                // clamped to 0 first.
                if (this.streamPosition <= 0)
                {
                    this.streamPosition = 0;
                    this._dataThreadStandingBy = true;

                    // Waits up to 3000 ms. On a timeout under flow control the driver resends its
                    // last packet, which retries a request the device did not answer.
                    if (!DataWasReceived.WaitOne(3000, false))
                    {
                        if (this.ComDriver.FlowControlEnabled)
                        {
                            this.ComDriver.RepeatLastPackage();
                        }
                    }
                }

                this._dataThreadStandingBy = false;


                // Copies exactly streamPosition bytes from offset 0, then rewinds and zeroes the
                // count, so the next chunk is written at the start of the stream.
                lock (this.memory)
                {
                    if (this.streamPosition > 0)
                    {
                        newData = new byte[this.streamPosition];
                        this.memory.Seek(0, SeekOrigin.Begin);
                        this.memory.Read(newData, 0, this.streamPosition);
                        this.streamPosition = 0;
                        this.memory.Seek(0, SeekOrigin.Begin);
                        // The data is consumed, so any signal raised for it is cleared.
                        this.DataWasReceived.Reset();
                    }
                    else
                    {
                        newData = null;
                    }
                }

                if (newData != null)
                {
                    // Joins the leftover partial packet and the new bytes. For example, a 3-byte
                    // leftover and 5 new bytes give an 8-byte array with the leftover first.
                    if (unfinishedPacket != null)
                    {
                        concatenatedPacket = new byte[unfinishedPacket.Length + newData.Length];
                        for (int i = 0; i < unfinishedPacket.Length; i++)
                        {
                            concatenatedPacket[i] = unfinishedPacket[i];
                        }
                        for (int i = 0; i < newData.Length; i++)
                        {
                            concatenatedPacket[unfinishedPacket.Length + i] = newData[i];
                        }

                        newData = concatenatedPacket;
                        unfinishedPacket = null;
                    }

                    // Checked after the join so that a stop request does not lead to handling more
                    // packets.
                    if (this.stopReader)
                    {
                        return;
                    }

                    bool tooShort = false;
                    int offset = 0;
                    // Leaves the event signalled, so the next standby wait returns at once and the
                    // buffer is checked again before the thread idles.
                    this.DataWasReceived.Set();
                    while (!tooShort)
                    {
                        // Bytes before the next start byte (0xFC or 0xFB) are skipped. For
                        // example, with 00 FC 40 … the scan begins at index 1.
                        int first = Array.FindIndex(newData, offset, this.IsStartByte);
                        if (first < 0)
                        {
                            // No start byte remains, so the rest of the bytes are dropped and no
                            // partial packet is kept.
                            tooShort = true;
                            unfinishedPacket = null;
                            break;
                        }
                        int last = Array.FindIndex(newData, first, this.IsStopByte);
                        // The packet is incomplete if there is no stop byte yet, or if the stop
                        // byte is the final byte and the checksum that follows it has not arrived.
                        // The bytes from the start byte onward are kept for the next pass.
                        if (last < 0 || last == (newData.Length - 1))
                        {
                            unfinishedPacket = new byte[newData.Length - first];
                            Array.Copy(newData, first, unfinishedPacket, 0, unfinishedPacket.Length);
                            tooShort = true;
                            break;
                        }
                        // The next scan begins right after the stop byte, at the checksum. Because
                        // the checksum is masked to 7 bits, it cannot be taken for a start byte.
                        offset = last + 1;
                        // The packet runs from the start byte through the stop byte plus one
                        // checksum byte. For example, with the start at 4 and the stop at 7 it has
                        // 7 − 4 + 2 = 5 bytes.
                        byte[] rawPacket = new byte[last - first + 2];
                        Array.Copy(newData, first, rawPacket, 0, rawPacket.Length);
                        if (ProtocolHandler.ValidateChecksum(rawPacket))
                        {
                            byte classByte = 0;

                            object semaphore = new object();

                            // Holding the port lock and clearing CanSend keeps the driver from
                            // sending while a handler updates the model. Handlers may trigger
                            // change events that send packets.
                            lock (this.ComDriver.Port)
                            {
                                this.ComDriver.CanSend = false;

                                lock (semaphore)
                                {
                                    classByte = this.HandleIncomingData(rawPacket);
                                }

                                this.ComDriver.CanSend = true;
                            }

                            // ACK (0x3E) and NACK (0x3F) are never acknowledged; every other valid
                            // packet gets an ACK under flow control.
                            if (this.ComDriver.FlowControlEnabled)
                            {
                                lock (semaphore)
                                {
                                    switch (classByte)
                                    {
                                        case 0x3E:
                                            break;
                                        case 0x3F:
                                            break;
                                        default:
                                            while (!this.ComDriver.CanSend)
                                            {
                                                this.ComDriver.CanSend = true;
                                            }
                                            this.SendAck();
                                            break;
                                    }
                                }
                            }
                        }
                        else if (this.ComDriver.FlowControlEnabled)
                        {
                            // A checksum mismatch is answered with NACK only under flow control;
                            // without it the packet is silently dropped.
                            this.SendNack();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the class byte at index 1 and returns it so that DataHandleThread can
        /// decide whether to ACK. Payload bytes start at index 2, one position later than in the
        /// matching outgoing packet, because received packets keep their start byte.
        /// </summary>
        private byte HandleIncomingData(byte[] data)
        {
            byte classByte = GetClassByte(data);
            switch (classByte)
            {
                case 0x3E:
                    this.HandleAck();
                    break;
                case 0x24:
                    this.HandleAutoCatch(data);
                    break;
                case 0x08:
                    HandleBasscreator(data);
                    break;
                case 0x0F:
                    HandleCrossover(data);
                    break;
                case 0x11:
                    HandleDelay(data);
                    break;
                case 0x0A:
                    HandleDynamicEq(DeqType.High, data);
                    break;
                case 0x0B:
                    HandleDynamicEq(DeqType.Low, data);
                    break;
                case 0x55:
                    this.HandleEndOfPreset();
                    break;
                case 0x38:
                    HandleEngineerFlashStatus(data);
                    break;
                case 0x41:
                    HandleEngineerVuData(data);
                    break;
                case 0x03:
                    HandleFilterData(data);
                    break;
                case 0x43:
                    this.HandleEngineerCorrectionMarker(data);
                    break;
                case 0x0C:
                    this.HandleGain(data);
                    break;
                case 0x1F:
                    this.HandleLinkData(data);
                    break;
                case 0x09:
                    HandleLeveller(data);
                    break;
                case 0x07:
                    HandleLimiterDownsync(data);
                    break;
                case 0x17:
                    HandleMute(data);
                    break;
                case 0x3F:
                    this.HandleNack();
                    break;
                case 0x04:
                    this.HandlePassword(data);
                    break;
                case 0x12:
                    HandlePhase(data);
                    break;
                // Class 0x44 marks the requested preset as invalid and releases DoSync's wait;
                // since presetValid is false, DoSync will not add that preset to the pool.
                case 0x44:
                    this.presetValid = false;
                    ProtocolHandler.syncMileStone.Set();
                    break;
                case 0x3B:
                    this.HandleFirmwareVersion(data);
                    break;
                case 0x16:
                    HandleSchedulerEvent(data);
                    break;
                case 0x18:
                    this.HandleSetTime(data);
                    break;
                case 0x1C:
                    HandleZoneSelect(data);
                    break;
                case 0x40:
                    this.HandleVuData(data);
                    break;
                case 0x42:
                    this.HandleLimiterData(data);
                    break;
                case 0x21:
                    HandleWriteString(data);
                    break;
                case 0x22:
                    this.HandleWritePresetData(data);
                    break;
                case 0x29:
                    this.HandleDaylightSavingEnd(data);
                    break;
                case 0x28:
                    this.HandleDaylightSavingStart(data);
                    break;

                // The class bytes from here on are accepted but cause no action; they are still
                // returned and therefore acknowledged under flow control.
                case 0x05:
                    // request password - Not receivable
                    break;
                case 0x06:
                    // save password - Not receivable
                    break;
                case 0x0D:
                    // Store preset - Not receivable
                    break;
                case 0x0E:
                    // Recall preset - Not receivable
                    break;
                case 0x10:
                    // Autocatch - Not receivable
                    break;
                case 0x13:
                    // Keep alive - Not receivable
                    break;
                case 0x14:
                    // pre-sync - Not receivable
                    break;
                case 0x15:
                    // post-sync - Not receivable
                    break;
                case 0x19:
                    // Request time - Not receivable
                    break;
                case 0x1A:
                    // Set DST-parameters - Not receivable
                    break;
                case 0x1B:
                    // Get DST-parameters - Not receivable
                    break;
                case 0x1D:
                    // Erase preset - Not receivable
                    break;
                case 0x1E:
                    // Reset system - Not receivable
                    break;
                case 0x20:
                    // get project name, not receivable
                    break;
                case 0x23:
                    // write workspace - does not occur, as this is implicitly receivable
                    break;
                case 0x25:
                    // wake engineer - Not receivable
                    break;
                case 0x26:
                    // set time - Not receivable
                    break;
                case 0x27:
                    // sleep engineer - Not receivable
                    break;
                case 0x39:
                    // request firmware version - Not receivable
                    break;
                case 0x3A:
                    break;
                case 0x3C:
                    // scroll limiter led - Not receivable
                    break;
                case 0x3D:
                    // ack limiter led - Not receivable
                    break;
            }
            // Returns 0 for packets of two bytes or fewer; 0 matches no handler case but falls to
            // the ACK branch in the caller.
            return classByte;
        }

        /// <summary>
        /// Only a status byte of 0 releases EngineerFlashReady. Any other value leaves
        /// BlockWhileEngineerBusy polling.
        /// </summary>
        private void HandleEngineerFlashStatus(byte[] data)
        {
            if (data.Length > 2)
            {
                if (data[2] == 0)
                {
                    this.EngineerFlashReady.Set();
                }
            }
        }

        /// <summary>
        /// Releases the static authentication event after a password has been entered.
        /// </summary>
        internal void PasswordEntered()
        {
            ProtocolHandler.authenticateEvent.Set();
        }

        /// <summary>
        /// Stores one of the device's passwords. The layout is the index in byte 2 and 12 ASCII
        /// characters from byte 3.
        /// </summary>
        private void HandlePassword(byte[] data)
        {
            int index = (int)data[2];

            try
            {
                // ASCII decoding turns bytes above 0x7F into '?'. Normalizing, removing NULs and
                // '?', and trimming leave only the readable characters; a packet shorter than 15
                // bytes makes GetString throw.
                string pwd = Encoding.ASCII.GetString(data, 3, 12).Normalize(NormalizationForm.FormKD).Replace("\0", "").
                                                                   Replace("?", "").Trim();
                Engineer.Controller.SecurityControl.SetPassword(index, pwd);
            }
            catch
            {
                // A decoding or storing failure is answered with NACK, and index 3 does not
                // release the login wait.
                this.SendNack();
                return;
            }

            // Index 3 is the last password requested by RequestUserAuthentication, so its arrival
            // ends the login wait.
            if (index == 3)
            {
                this.UserAuthenticated.Set();
            }
        }

        /// <summary>
        /// Sends class 0x04 with the password index and exactly 12 bytes of text, padded or cut by
        /// PrepareString.
        /// </summary>
        public void SendNewPassword(int index, string password)
        {
            byte[] passwordBytes = ProtocolHandler.PrepareString(password);
            byte[] sendpacket = new byte[1 + 1 + 12];
            sendpacket[0] = 0x04;
            sendpacket[1] = (byte)index;
            for (int i = 0; i < 12; i++)
            {
                sendpacket[2 + i] = passwordBytes[i];
            }
            this.ComDriver.StartSendingPacket(sendpacket);
        }


        /// <summary>
        /// Parses the 12-character identification string from byte 2. Characters 0–2 hold the
        /// model, 3–5 the version in hundredths, 9 and 10 the two input boards, and 11 the memory
        /// expansion flag.
        /// </summary>
        private void HandleFirmwareVersion(byte[] data)
        {
            // Fewer than 14 bytes cannot hold the 12 characters after the start and class bytes,
            // so such a packet does not count as a reply.
            if (data.Length < 14)
            {
                return;
            }
            string firmWareString = Encoding.ASCII.GetString(data, 2, 12).Normalize(NormalizationForm.FormKD).Replace("\0",
                                                                                                                      "")
                                            .Replace("?", "").Trim();
            // Padding to 12 characters keeps the Substring calls at positions 9–11 from throwing
            // when cleaning removed characters.
            if (firmWareString.Length < 12)
            {
                firmWareString = firmWareString.PadRight(12, ' ');
            }

            float version = -1;
            // For example "818123xxxABS" gives version 123 / 100 = 1.23, model 818, board A Line,
            // board B Mic and memory expansion on.
            bool success = float.TryParse(firmWareString.Substring(3, 3), out version);
            if (success)
            {
                version /= 100f;
            }
            else
            {
                version = -1;
            }
            float model = -1;
            success = float.TryParse(firmWareString.Substring(0, 3), out model);
            if (success)
            {
                // Only models 818 and 418 set the device type. Any other number keeps the previous
                // type and marks the version unknown with −1.
                if (model == 818)
                {
                    Static.DeviceType = DeviceType.Engi818;
                }
                else if (model == 418)
                {
                    Static.DeviceType = DeviceType.Engi418;
                }
                else
                {
                    version = -1;
                }
            }
            else
            {
                version = -1;
            }

            // A version of −1 means unknown; it is stored all the same.
            Static.FirmwareVersion = version;
            if (version > 0)
            {
                EngDebug.WriteLine("Firmware version has been authenticated (version " + version + ")");
            }
            else
            {
                EngDebug.WriteLine("Warning: Firmware version is unknown!");
            }

            // Any character other than B or C, including padding spaces, means a line input board.
            switch (firmWareString.Substring(9, 1).ToUpper())
            {
                case "A":
                default:
                    Static.InputBoardAType = InputBoardType.Line;
                    break;
                case "B":
                    Static.InputBoardAType = InputBoardType.Mic;
                    break;
                case "C":
                    Static.InputBoardAType = InputBoardType.AES;
                    break;
            }

            switch (firmWareString.Substring(10, 1).ToUpper())
            {
                case "A":
                default:
                    Static.InputBoardBType = InputBoardType.Line;
                    break;
                case "B":
                    Static.InputBoardBType = InputBoardType.Mic;
                    break;
                case "C":
                    Static.InputBoardBType = InputBoardType.AES;
                    break;
            }

            Static.HasMemoryExpansion = firmWareString.Substring(11, 1).ToUpper() == "S";

            // Signalled even for an unknown version or model, so the handshake counts as answered.
            this.FirmWareAuthenticated.Set();
        }

        /// <summary>
        /// Returns the class byte at index 1, or 0 for packets of two bytes or fewer.
        /// </summary>
        private static byte GetClassByte(byte[] b)
        {
            if (b.Length > 2)
            {
                return b[1];
            }
            return 0;
        }

        /// <summary>
        /// 0xFC and 0xFB both start a packet.
        /// </summary>
        public bool IsStartByte(byte b)
        {
            if (b == 0xFC || b == 0xFB)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 0xFD ends a packet; exactly one checksum byte follows it.
        /// </summary>
        public bool IsStopByte(byte b)
        {
            if (b == 0xFD)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds every byte before the last, keeps the low 8 bits, masks them to 7 bits and compares
        /// the result with the last byte. For example, FC 3E FD sums to 0x237, giving 0x37, so FC
        /// 3E FD 37 is valid.
        /// </summary>
        private static bool ValidateChecksum(byte[] b)
        {
            int lastIndex = b.Length - 1;
            int sum = 0;
            int i;
            for (i = 0; i < lastIndex; i++)
            {
                sum += b[i];
            }
            byte Checksum = (byte)sum;
            // The mask keeps every checksum between 0 and 0x7F, below the start and stop byte
            // values.
            Checksum &= 0x7F;

            if (b[b.Length - 1].Equals(Checksum))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A single-byte packet of class 0x3E.
        /// </summary>
        public void SendAck()
        {
            byte[] packet = new byte[] { 0x3E };
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// A single-byte packet of class 0x3F.
        /// </summary>
        private void SendNack()
        {
            byte[] packet = new byte[] { 0x3F };
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Sends one EQ band as class 0x03: type, band index, frequency index, S or Q index, and
        /// gain index.
        /// </summary>
        public void SendFilterData(Filter filter, object changer)
        {
            // Changes made by this handler pass itself as the changer, so values just received are
            // not sent back to the device.
            if (changer == this)
            {
                return;
            }


            // Offline, the edit only stays in the local model.
            if (this.ComDriver == null || !this.ComDriver.IsConnected)
            {
                return;
            }

            byte[] packet = new byte[6];

            packet[0] = 0x03;
            // Bypass goes out as type 0x02 with the neutral gain below; other types send their
            // enum value minus 100, which must land in the 0x02–0x07 range that updateFilter reads
            // back.
            packet[1] = (filter.FilterType.Value == FilterType.Bypass) ? (byte)0x02 : (byte)((int)(filter.FilterType.Value) - 100);
            packet[2] = filter.Index;
            packet[3] = (byte)filter.Frequency.Index;
            // Shelving filters carry their S index in this byte and all other types their Q index,
            // matching the choice in updateFilter.
            if (filter.FilterType.Value == FilterType.HighShelf || filter.FilterType.Value == FilterType.LowShelf)
            {
                packet[4] = (byte)filter.S.Index;
            }
            else
            {
                packet[4] = (byte)filter.Q.Index;
            }
            packet[5] = (filter.FilterType.Value == FilterType.Bypass) ? (byte)Constants.nullDbEqGain : (byte)filter.Gain.Index;

            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Sends a crossover as class 0x03-style index data under class 0x0F: a combined
        /// type-and-order code, the filter index and the frequency index.
        /// </summary>
        public void SendCrossOverData(CrossOverFilter filter, object changer)
        {
            if (changer == this)
            {
                return;
            }

            byte[] packet = new byte[4];

            packet[0] = 0x0F;

            // Codes: Bessel orders 1–4 map to 1–4, or 5–8 when low-pass; Butterworth orders 2–4
            // map to 9–11, or 12–14; Linkwitz-Riley orders 2 and 4 map to 15 and 16, or 17 and 18.
            // For example, a low-pass Butterworth of order 3 gives 10 + 3 = 13. _setCrossoverType
            // reverses this mapping.
            int order_and_type_index = 0;
            switch (filter.FilterType.Value)
            {
                case FilterType.Bessel:
                    switch (filter.Order)
                    {
                        case 1: order_and_type_index = 1;
                            break;
                        case 2: order_and_type_index = 2;
                            break;
                        case 3: order_and_type_index = 3;
                            break;
                        case 4: order_and_type_index = 4;
                            break;
                        // An order without a code makes the method return without sending
                        // anything.
                        default:
                            return;
                    }
                    if (filter.IsLowPass)
                    {
                        order_and_type_index += 4;
                    }
                    break;
                case FilterType.Butterworth:
                    switch (filter.Order)
                    {
                        case 2: order_and_type_index = 9;
                            break;
                        case 3: order_and_type_index = 10;
                            break;
                        case 4: order_and_type_index = 11;
                            break;
                        default:
                            return;
                    }
                    if (filter.IsLowPass)
                    {
                        order_and_type_index += 3;
                    }
                    break;
                case FilterType.LinkwitzRiley:
                    switch (filter.Order)
                    {
                        case 2: order_and_type_index = 15;
                            break;
                        case 4: order_and_type_index = 16;
                            break;
                        default:
                            return;
                    }
                    if (filter.IsLowPass)
                    {
                        order_and_type_index += 2;
                    }
                    break;
            }

            // Bypass always sends code 0; other unmatched types also keep the initial 0.
            packet[1] = (filter.FilterType.Value == FilterType.Bypass)
                            ? (byte)0x00
                            : ((byte)order_and_type_index);
            packet[2] = filter.Index;
            packet[3] = (byte)filter.Frequency.Index;

            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Sends two packets for one node: mute (0x17) first, then gain (0x0C), both addressed by
        /// NodeIndex.
        /// </summary>
        public void SendGainNodeData(GainNode sender, object changer)
        {
            if (changer == this)
            {
                return;
            }

            byte[] packet = new byte[3];
            packet[0] = 0x17;
            packet[1] = (byte)sender.NodeIndex;
            // On the wire 0 means routed and 1 means muted; HandleMute reads it the same way.
            packet[2] = (sender.Routed.Value == true) ? (byte)0x00 : (byte)0x01;
            this.ComDriver.StartSendingPacket(packet);

            packet = new byte[3];
            packet[0] = 0x0C;
            packet[1] = (byte)sender.NodeIndex;
            packet[2] = (byte)sender.GainIndex;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x07: limiter index, threshold, attack and release indexes, in the order
        /// HandleLimiterDownsync reads them.
        /// </summary>
        internal void SendLimiterData(Limiter limiter, object changer)
        {
            byte[] packet = new byte[5];
            packet[0] = 0x07;
            packet[1] = (byte)limiter.Index;
            packet[2] = (byte)limiter.Threshold.Index;
            packet[3] = (byte)limiter.AttackRate.Index;
            packet[4] = (byte)limiter.ReleaseRate.Index;

            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Sends the delay index plus one as three 7-bit digits, followed by the channel.
        /// </summary>
        public void SendOutputDelay(PhaseDelay phase_delay, object sender)
        {
            uint delay = (uint)(phase_delay.Delay.Index + 1);
            // For example, index 20000 gives delay 20001, with high digit 20001 / 16384 = 1,
            // middle digit 3617 / 128 = 28 and low digit 33; HandleDelay rebuilds 16384 + 3584 +
            // 33 − 1 = 20000.
            Byte highDigit =
                (Byte)(Math.Floor((double)(delay / ((float)Math.Pow(2, 14)))));
            Byte middleDigit =
                (Byte)(Math.Floor((delay % (Math.Pow(2, 14))) / (Math.Pow(2, 7))));
            Byte lowDigit =
                (Byte)((delay % (Math.Pow(2, 14))) % (Math.Pow(2, 7)));

            byte[] packet = new byte[5];
            packet[0] = 0x11;
            packet[1] = highDigit;
            packet[2] = middleDigit;
            packet[3] = lowDigit;
            packet[4] = (byte)(phase_delay.Channel);
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x12: channel, then 1 for an inverted phase or 0 otherwise.
        /// </summary>
        public void SendOutputPhase(PhaseDelay phase, object sender)
        {
            byte p = (phase.Phase.Value == true) ? (byte)1 : (byte)0;

            byte[] packet = new byte[3];
            packet[0] = 0x12;
            packet[1] = (byte)(phase.Channel);
            packet[2] = p;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Sends the dynamic EQ settings (0x0B for the low band, 0x0A for the high band) and then
        /// its cutoff frequency as a filter packet.
        /// </summary>
        public void SendDynamicEq(DynamicEq eq, object sender)
        {
            if (sender == this)
                {return;}

            byte[] packet = new byte[9];

            packet[0] = (eq is DynamicEqLow) ? (byte)0x0B : (byte)0x0A;
            packet[1] = (byte)eq.CorrectionSpeed.Index;

            // Bytes 2 and 8 are always sent as zero; HandleDynamicEq skips the received
            // counterpart of byte 2.
            packet[2] = 0x00;
            packet[3] = (byte)eq.Tolerance.Index;
            packet[4] = (byte)eq.MaxBoostIndex.Index;
            packet[5] = (byte)eq.MaxCutIndex.Index;
            // The threshold is sent inverted: index 0 goes out as 6 and index 6 as 0.
            // HandleDynamicEq applies the same 6 − x on receipt.
            packet[6] = (byte)(6 - eq.ReactionThreshold.Index);
            packet[7] = (byte)eq.ReactionTime.Index;
            packet[8] = 0x00;

            this.ComDriver.StartSendingPacket(packet);

            packet = new byte[6];

            packet[0] = 0x03;
            packet[1] = 0x00;
            // The cutoff travels in filter slot 0xA2 (162) for the low band and 0xA3 (163) for the
            // high band; HandleFilterData routes these slots back to the DEQ cutoffs.
            packet[2] = (eq is DynamicEqLow) ? (byte)0xA2 : (byte)0xA3;
            packet[3] = (byte)eq.CutoffFrequency.Index;
            packet[4] = 0x1C;
            packet[5] = 0x00;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Sends the leveller settings as class 0x09, followed by its high-pass and low-pass
        /// frequencies as two filter packets.
        /// </summary>
        public void SendLeveller(Engineer.Data.Engineer.Leveller lev, object sender)
        {
            if (sender == this)
                { return; }

            byte[] packet = new byte[7];

            packet[0] = 0x09;
            packet[1] = (byte)lev.CorrectionSpeed.Index;
            // Byte 2 is left at its default of zero, so the layout matches HandleLeveller, which
            // reads bytes 4–7 of the received packet.
            packet[3] = (byte)lev.Tolerance.Index;
            packet[4] = (byte)(lev.MaxBoostIndex.Index);
            // The action threshold is inverted as 6 − index, as for the dynamic EQ.
            packet[5] = (byte)(6 - lev.ActionThreshold.Index);
            packet[6] = (byte)lev.ReactionTime.Index;

            this.ComDriver.StartSendingPacket(packet);

            packet = new byte[6];

            packet[0] = 0x03;
            packet[1] = 0x01;
            // Filter slot 0xA1 (161) carries the high-pass frequency and 0xA0 (160) the low-pass
            // frequency, the same slots HandleFilterData reads.
            packet[2] = 0xA1;
            packet[3] = (byte)lev.HighpassFrequency.Index;
            packet[4] = 0x1C;
            packet[5] = 0x00;
            this.ComDriver.StartSendingPacket(packet);

            packet = new byte[6];

            packet[0] = 0x03;
            packet[1] = 0x00;
            packet[2] = 0xA0;
            packet[3] = (byte)lev.LowpassFrequency.Index;
            packet[4] = 0x1C;
            packet[5] = 0x00;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x01 asks for the workspace; DoSync waits for the milestone that its end-of-preset
        /// reply raises.
        /// </summary>
        public void SendWorkspaceRecall()
        {
            byte[] packet = new byte[] { 0x01 };
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x08 with the base frequency index; values above 255 are cut to their low byte.
        /// </summary>
        public void SendBassBaseFrequency(int value, object sender)
        {
            byte[] packet = new byte[2];
            packet[0] = 0x08;
            packet[1] = (byte)value;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x16 scheduler entry: slot, preset index and recurrence packed into one byte, then
        /// minute, hour, weekday, day, month and year offset.
        /// </summary>
        internal void SendSchedulerItem(Engineer.Data.Scheduler.SchedulerItem data, object sender)
        {
            byte[] b = new byte[9];
            b[0] = 0x16;
            b[1] = data.Index;
            // The preset index is shifted two bits left and the recurrence is XORed into the two
            // cleared low bits. For example, preset 5 with recurrence 2 gives 20 ^ 2 = 22.
            // HandleSchedulerEvent masks five bits for the index, so only presets 0–31 survive the
            // round trip.
            b[2] = (byte)(data.Preset.Index << 2);
            b[2] ^= (byte)data.Recurrence;
            b[3] = (byte)data.Time.Minute;
            b[4] = (byte)data.Time.Hour;
            // DayOfWeek counts Sunday as 0, so the device receives Sunday as 1.
            b[5] = (byte)(data.Time.DayOfWeek + 1);
            b[6] = (byte)data.Time.Day;
            b[7] = (byte)data.Time.Month;
            // The year is sent as an offset from 2000; earlier years become 0.
            if (data.Time.Year > 1999)
            {
                b[8] = (byte)(data.Time.Year - 2000);
            }
            else
            {
                b[8] = 0;
            }
            this.ComDriver.StartSendingPacket(b);
        }

        /// <summary>
        /// Class 0x10; the device answers with class 0x24, which HandleAutoCatch stores.
        /// </summary>
        internal void SendAutoCatch()
        {
            byte[] packet = new byte[1];
            packet[0] = 0x10;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x14, a single-byte packet.
        /// </summary>
        internal void SendPreSync()
        {
            byte[] packet = new byte[1];
            packet[0] = 0x14;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x15, a single-byte packet.
        /// </summary>
        internal void SendPostSync()
        {
            byte[] packet = new byte[1];
            packet[0] = 0x15;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x0E with the preset index and a trailing zero byte.
        /// </summary>
        internal void SendPresetRecall(int index)
        {
            EngDebug.WriteLine("Preset at index " + index + " was recalled");
            byte[] packet = new byte[3];
            packet[0] = 0x0E;
            packet[1] = (byte)index;
            packet[2] = 0x00;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x02. The device answers with the preset's settings and ends with end-of-preset
        /// (0x55) or invalid preset (0x44), both of which release DoSync.
        /// </summary>
        internal void RequestPresetDownsync(int index)
        {
            byte[] packet = new byte[2];
            packet[0] = 0x02;
            packet[1] = (byte)index;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x21 with a string slot and 12 text bytes. Slots above 54 are ignored;
        /// HandleWriteString describes how slots map to project, input, output, preset and zone
        /// names.
        /// </summary>
        internal void SendString(int index, string text)
        {
            if (index > 54) { return; }

            byte[] textBytes = ProtocolHandler.PrepareString(text);

            byte[] packet = new byte[2 + textBytes.Length];

            packet[0] = 0x21;
            packet[1] = (byte)index;

            // The index variable is reused as the read position in textBytes once the slot byte
            // has been written.
            index = 0;

            int off = 2;

            while (index < textBytes.Length)
            {
                packet[off] = textBytes[index++];
                off++;
            }
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Turns null into an empty string, then cuts or pads with spaces to 12 characters before
        /// ASCII encoding, which turns non-ASCII characters into '?'.
        /// </summary>
        private static byte[] PrepareString(string text)
        {
            if (text == null)
            {
                text = "";
            }
            if (text.Length > 12)
            {
                text = text.Remove(12);
            }
            if (text.Length < 12)
            {
                text = text.PadRight(12, ' ');
            }

            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// Class 0x0D: slot (at most 54), preset type and a 12-byte name.
        /// </summary>
        internal void SendPresetStore(int index, PresetType t, string name)
        {
            if (index > 54) { return; }
            byte[] packet = new byte[3 + 12];
            EngDebug.WriteLine("Preset " + name + " was stored\n");

            packet[0] = 0x0D;
            packet[1] = (byte)index;
            packet[2] = (byte)t;


            byte[] nameBytes = ProtocolHandler.PrepareString(name);
            for (int i = 0; i < 12; i++)
            {
                packet[3 + i] = nameBytes[i];
            }
            this.ComDriver.StartSendingPacket(packet);
        }

        internal void SendPresetErase(int index)
        {
            byte[] packet = new byte[2];
            packet[0] = 0x1D;
            packet[1] = (byte)index;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x1F links or unlinks an input or output pair, naming the pair by its even
        /// channel. Inputs 2/4/6/8 map to codes 0–3 and outputs to codes 5–8; any other channel
        /// sends nothing.
        /// </summary>
        internal void SendLinkData(bool output, int slave, bool linked)
        {
            byte[] packet = new byte[3];
            packet[0] = 0x1F;
            packet[2] = (linked == true) ? (byte)1 : (byte)0;

            if (!output)
            {
                switch (slave)
                {
                    case 2:
                        packet[1] = 0;
                        break;
                    case 4:
                        packet[1] = 1;
                        break;
                    case 6:
                        packet[1] = 2;
                        break;
                    case 8:
                        packet[1] = 3;
                        break;
                    default:
                        return;
                }
            }
            else
            {
                switch (slave)
                {
                    case 2:
                        packet[1] = 5;
                        break;
                    case 4:
                        packet[1] = 6;
                        break;
                    case 6:
                        packet[1] = 7;
                        break;
                    case 8:
                        packet[1] = 8;
                        break;
                    default:
                        return;
                }
            }
            this.ComDriver.StartSendingPacket(packet);
            // Waits until the driver has finished sending before returning.
            this.ComDriver.BlockWhileBusy();
        }

        /// <summary>
        /// Class 0x1C: output channel, then zone index, as HandleZoneSelect reads them.
        /// </summary>
        internal void SendChannelZoneSelect(int zone_index, int channel_index)
        {
            byte[] packet = new byte[3];
            packet[0] = 0x1C;
            packet[1] = (byte)channel_index;
            packet[2] = (byte)zone_index;
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x19. The answer arrives as class 0x18 and is handled by HandleSetTime; the 50 ms
        /// pause spaces out requests.
        /// </summary>
        public void RequestTime()
        {
            byte[] packet = new byte[] { 0x19 };
            this.ComDriver.StartSendingPacket(packet);
            Thread.Sleep(50);
        }

        /// <summary>
        /// Class 0x18 with the PC clock: seconds, minutes, hours, weekday (Sunday = 1), day, month
        /// and year offset from 2000.
        /// </summary>
        public void SetTimeFromPc()
        {
            byte[] packet = new byte[8];
            DateTime t = DateTime.Now;

            packet[0] = 0x18;
            packet[1] = ((byte)t.Second);
            packet[2] = ((byte)t.Minute);
            packet[3] = ((byte)t.Hour);
            packet[4] = ((byte)((int)t.DayOfWeek + 1));
            packet[5] = ((byte)t.Day);
            packet[6] = ((byte)t.Month);
            packet[7] = ((byte)(t.Year - 2000));

            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Class 0x2A; the reply comes back as class 0x28 and is parsed by
        /// HandleDaylightSavingStart.
        /// </summary>
        internal void RequestDaylightSavingStart()
        {
            byte[] packet = new byte[] { 0x2A };
            this.ComDriver.StartSendingPacket(packet);
            Thread.Sleep(50);
        }

        /// <summary>
        /// Class 0x2B; the reply comes back as class 0x29 and is parsed by HandleDaylightSavingEnd.
        /// </summary>
        internal void RequestDaylightSavingEnd()
        {
            byte[] packet = new byte[] { 0x2B };
            this.ComDriver.StartSendingPacket(packet);
            Thread.Sleep(50);
        }

        /// <summary>
        /// Sends the daylight-saving start as class 0x28 and the end as class 0x29. Each carries
        /// the enabled flag followed by minute, hour, day and month; no year is sent.
        /// </summary>
        internal void SetDaylightSaving(bool valid, DateTime start, DateTime end)
        {
            byte[] packet = new byte[6];
            packet[0] = 0x28;
            packet[1] = (valid == true) ? (byte)1 : (byte)0;
            packet[2] = (byte)start.Minute;
            packet[3] = (byte)start.Hour;
            packet[4] = (byte)start.Day;
            packet[5] = (byte)start.Month;

            this.ComDriver.StartSendingPacket(packet);

            packet[0] = 0x29;
            packet[1] = (valid == true) ? (byte)1 : (byte)0;
            packet[2] = (byte)end.Minute;
            packet[3] = (byte)end.Hour;
            packet[4] = (byte)end.Day;
            packet[5] = (byte)end.Month;

            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Rebuilds the start moment in the current year from minute (byte 3), hour (4), day (5)
        /// and month (6); byte 2 is the enabled flag.
        /// </summary>
        private void HandleDaylightSavingStart(byte[] data)
        {
            if (data.Length < 7)
            {
                return;
            }
            try
            {
                DateTime t = DateTime.Now;
                Static.ds_start = new DateTime(t.Year, data[6], data[5], data[4], data[3], 0);
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // An impossible date, such as month 0, falls back to the start of daylight saving
                // in the PC's own time zone for the current year.
                Static.ds_start = TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year).Start;
            }
            Static.DayLightSavingEnabled = (data[2] == 1);
        }

        /// <summary>
        /// Same layout as the start handler; invalid dates fall back to the PC time zone's
        /// daylight-saving end.
        /// </summary>
        private void HandleDaylightSavingEnd(byte[] data)
        {
            if (data.Length < 7)
            {
                return;
            }
            try
            {
                DateTime t = DateTime.Now;
                Static.ds_end = new DateTime(t.Year, data[6], data[5], data[4], data[3], 0);
            }
            catch (System.ArgumentOutOfRangeException)
            {
                Static.ds_end = TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year).End;
            }
            Static.DayLightSavingEnabled = (data[2] == 1);
        }

        /// <summary>
        /// Class 0x20. The replies include string packets (0x21) and preset-type packets (0x22);
        /// the type for index 27 raises the milestone that DoSync waits for.
        /// </summary>
        public void RequestProjectData()
        {
            byte[] packet = new byte[] { 0x20 };
            this.ComDriver.StartSendingPacket(packet);
        }

        /// <summary>
        /// Requests passwords 0 to 3 one at a time, waiting for each send to finish and pausing 50
        /// ms in between. When blocking, it then waits up to 100 × 50 ms for password 3; when not
        /// blocking, it returns true right away.
        /// </summary>
        public bool RequestUserAuthentication(bool blocking)
        {
            byte[] packet = new byte[2];

            packet[0] = 0x05;

            byte i = 0;
            for (i = 0; i < 4; i++)
            {
                packet[1] = i;
                this.ComDriver.StartSendingPacket(packet);
                this.ComDriver.BlockWhileBusy();
                this.ComDriver.Flush();
                Thread.Sleep(50);
            }

            if (blocking)
            {
                int maxTry = 0;
                while (maxTry++ < 100)
                {
                    if (this.UserAuthenticated.WaitOne(50, true))
                    {
                        return true;
                    }
                    // Pumps the message loop between waits.
                    Application.DoEvents();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Class 0x3B. When blocking, it waits up to 100 × 30 ms for HandleFirmwareVersion; when
        /// not blocking, it returns true right away.
        /// </summary>
        public bool RequestFirmwareVersion(bool blocking)
        {
            byte[] packet = new byte[] { 0x3B };
            this.ComDriver.StartSendingPacket(packet);
            this.ComDriver.BlockWhileBusy();
            if (blocking)
            {
                for (int maxTry = 0; maxTry < 100; maxTry++)
                {
                    if (this.FirmWareAuthenticated.WaitOne(30, true))
                    {
                        return true;
                    }
                    Application.DoEvents();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Polls flash status (0x38) once per second until the device reports ready. It only runs
        /// when the global instance's port is connected, and without a ready reply it keeps
        /// polling.
        /// </summary>
        public void BlockWhileEngineerBusy()
        {
            if (Static.Communication.protocolHandler.ComDriver.IsConnected)
            {
                while (!this.EngineerFlashReady.WaitOne(1000, false))
                {
                    this.ComDriver.StartSendingPacket(new byte[] {0x38});
                }
            }
        }

        #endregion

        #region Handler functions

        /// <summary>
        /// ACK and NACK only matter to the driver's send queue under flow control; otherwise they
        /// are ignored.
        /// </summary>
        private void HandleAck()
        {
            if (this.ComDriver.FlowControlEnabled)
            {
                this.ComDriver.AckNackReceived(true);
            }
        }

        private void HandleNack()
        {
            if (this.ComDriver.FlowControlEnabled)
            {
                this.ComDriver.AckNackReceived(false);
            }
        }

        /// <summary>
        /// Records the stored preset type for one slot during the project download. Byte 2 is the
        /// slot and the low three bits of byte 3 give the type.
        /// </summary>
        private void HandleWritePresetData(byte[] packet)
        {
            if (packet.Length < 4)
            {
                return;
            }
            lock (this._sync_lock)
            {
                byte flags;
                PresetType type;
                // Shifting left 5 in a byte and back right 5 keeps the low three bits. For
                // example, 0x42 becomes 0x40 and then 2, which is Input.
                flags = (byte)(packet[3]<<5);
                flags = (byte)(flags>>5);
                switch (flags)
                    {
                        case 0:
                            type = PresetType.Complete;
                            break;

                        case 1:
                            type = PresetType.Output;
                            break;

                        case 2:
                            type = PresetType.Input;
                            break;

                        case 3:
                            type = PresetType.Routing;
                            break;

                        case 4:
                            type = PresetType.Engineer;
                            break;

                        default:
                            type = PresetType.Undefined;
                            break;
                    }

                // A raw byte of 0x00 or 0xFF means an empty slot, whatever its low bits say.
                if ((packet[3] == 0xff) || (packet[3] == 0))
                    {
                        type = PresetType.Undefined;
                    }

                int index = packet[2];

                try
                {
                    // Slots outside the StoredTypes collection are ignored.
                    Static.PresetPool.ProjectData.StoredTypes[index] = type;
                }
                catch (IndexOutOfRangeException)
                {
                }
                catch (ArgumentOutOfRangeException)
                {
                }

                // Slot 27 is the last of the 28 slots DoSync reads. After a 30 ms pause the
                // milestone ends DoSync's wait for the project data.
                if (index == 27)
                {
                    Thread.Sleep(30);
                    ProtocolHandler.syncMileStone.Set();
                }
            }
        }

        /// <summary>
        /// Stores one 12-character name from byte 3 in the slot given by byte 2. Packets shorter
        /// than 15 bytes are ignored.
        /// </summary>
        private static void HandleWriteString(byte[] packet)
        {
            if (packet.Length < 15)
            {
                return;
            }
            int index = (int)packet[2];

            string text = Encoding.ASCII.GetString(packet, 3, 12).Normalize(NormalizationForm.FormKD).Replace("\0", "").
                                                                  Replace("?", "").Trim();

            // Slot 0 is the project name, 1–8 input labels 0–7, 9–16 output labels 0–7, 17–46
            // preset labels 0–29 and 47–55 zone names 0–8. For example, slot 20 sets preset label
            // 3; slots above 55 are ignored.
            if (index == 0)
            {
                Static.PresetPool.ProjectData.ProjectName.Value = text;
            }
            else if (index < 9)
            {
                index--;
                Static.PresetPool.ProjectData.GetInputLabel(index).Value = text;
            }
            else if (index < 17)
            {
                index = index - 9;
                Static.PresetPool.ProjectData.GetOutputLabel(index).Value = text;
            }
            else if (index < 47)
            {
                index = index - 17;
                Static.PresetPool.ProjectData.GetPresetLabel(index).Value = text;
            }
            else if (index < 56)
            {
                index = index - 47;
                Static.PresetPool.ProjectData.GetZoneName(index).Value = text;
            }
        }

        /// <summary>
        /// Copies the eight payload bytes (2–9) into the autocatch data, passing itself as the
        /// setter.
        /// </summary>
        private void HandleAutoCatch(byte[] data)
        {
            if (data.Length < 10)
            {
                return;
            }
            byte[] ac = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                ac[i] = data[2 + i];
            }
            Static.Workspace.EngineerAdvancedData.SetAutocatchData(this, ac);
            EngDebug.WriteLine("Autocatch-data was stored.");
        }

        /// <summary>
        /// Reads the limiter index and its threshold, attack and release indexes in the order
        /// SendLimiterData writes them.
        /// </summary>
        private static void HandleLimiterDownsync(byte[] data)
        {
            if (data.Length < 6)
            {
                return;
            }
            Limiter l = Static.Workspace.Output.GetLimiterByIndex(data[2]);
            l.Threshold.Index = data[3];
            l.AttackRate.Index = data[4];
            l.ReleaseRate.Index = data[5];
        }

        /// <summary>
        /// Routes a filter packet by the slot in byte 3: below 80 an input band, 80–143 an output
        /// band, 160/161 the leveller low-pass/high-pass, 162/163 the low/high dynamic EQ cutoff.
        /// Slots 144–159 and above 163 are ignored.
        /// </summary>
        private static void HandleFilterData(byte[] data)
        {
            if (data.Length < 7)
            {
                return;
            }
            int index = (int)data[3];
            // 080 is the decimal number 80; C# has no octal literals.
            if (index < 080)
            {
                Filter filter = Static.Workspace.Input.InputFilters.GetFilterByIndex((byte)index);
                updateFilter(filter, data);
            }
            else if (index < 144)
            {
                Filter filter = Static.Workspace.Output.OutputFilters.GetFilterByIndex((byte)index);
                updateFilter(filter, data);
            }
            else if (index < 162)
            {
                // Only the frequency byte (byte 4) matters for these slots; their type, Q and gain
                // bytes are ignored.
                Engineer.Data.Engineer.Leveller leveller = Static.Workspace.EngineerAdvancedData.Leveller;
                if (index == 160)
                {
                    leveller.LowpassFrequency.Index = data[4];
                }
                if (index == 161)
                {
                    leveller.HighpassFrequency.Index = data[4];
                }
            }
            else if (index < 164)
            {
                DynamicEq eq;
                if (index == 162)
                {
                    eq = Static.Workspace.EngineerAdvancedData.GetDEQ(DeqType.Low);
                }
                else
                {
                    eq = Static.Workspace.EngineerAdvancedData.GetDEQ(DeqType.High);
                }
                eq.CutoffFrequency.Index = data[4];
            }
        }

        /// <summary>
        /// Copies type, frequency, S or Q and gain into a band while the band's CanSend is off, so
        /// the update is not sent back to the device.
        /// </summary>
        private static void updateFilter(Filter f, byte[] data)
        {
            f.CanSend = false;
            // Only type bytes 0x02–0x07 change the type; any other byte keeps the band's current
            // type while the other values are still copied.
            switch (data[2])
            {
                case 0x02:
                    f.FilterType.Value = FilterType.Bell;
                    break;
                case 0x03:
                    f.FilterType.Value = FilterType.BandPass;
                    break;
                case 0x04:
                    f.FilterType.Value = FilterType.BandReject;
                    break;
                case 0x05:
                    f.FilterType.Value = FilterType.HighShelf;
                    break;
                case 0x06:
                    f.FilterType.Value = FilterType.LowShelf;
                    break;
                case 0x07:
                    f.FilterType.Value = FilterType.AllPass;
                    break;
            }

            f.Frequency.Index = data[4];
            // The check comes after the type update, so the newly received type decides whether
            // byte 5 is an S or a Q index.
            if (f.FilterType.Value == FilterType.LowShelf || f.FilterType.Value == FilterType.HighShelf)
            {
                f.S.Index = data[5];
            }
            else
            {
                f.Q.Index = data[5];
            }
            f.Gain.Index = data[6];
            f.CanSend = true;
        }

        /// <summary>
        /// Reads speed (2), tolerance (4), maximum boost (5), maximum cut (6), threshold (7) and
        /// reaction time (8). Byte 3 is the received copy of the zero byte SendDynamicEq writes.
        /// </summary>
        private static void HandleDynamicEq(DeqType deqType, byte[] data)
        {
            if (data.Length < 9)
            {
                return;
            }
            DynamicEq eq = Static.Workspace.EngineerAdvancedData.GetDEQ(deqType);
            eq.CorrectionSpeed.Index = (int)data[2];
            eq.Tolerance.Index = (int)data[4];
            eq.MaxBoostIndex.Index = (int)data[5];
            eq.MaxCutIndex.Index = (int)data[6];
            // Undoes the 6 − index inversion applied when sending.
            eq.ReactionThreshold.Index = 6 - data[7];
            eq.ReactionTime.Index = (int)data[8];
        }

        /// <summary>
        /// Byte 2 is the output channel and byte 3 the zone number assigned to it.
        /// </summary>
        private static void HandleZoneSelect(byte[] data)
        {
            if (data.Length < 4)
            {
                return;
            }
            int ch = (int)data[2];
            int zi = (int)data[3];
            Static.PresetPool.ProjectData.GetOutputChannel(ch).ZoneNr.Value = zi;
        }

        /// <summary>
        /// Adds one scheduler entry to every preset whose Index matches. Byte 2 is the slot, byte 3
        /// holds the preset index and recurrence, and bytes 4–9 hold minute, hour, weekday, day,
        /// month and year offset.
        /// </summary>
        private static void HandleSchedulerEvent(byte[] data)
        {
            if (data.Length < 10)
            {
                return;
            }
            int slot = (int)data[2];
            // Reverses SendSchedulerItem's packing: the upper bits give the preset (five bits) and
            // the lower two bits the recurrence. For example, 22 gives preset 5 and recurrence 2.
            int presetIndex = (data[3] >> 2) & 0x1F;
            Recurrence recurrence = (Recurrence)(data[3] & 0x03);
            try
            {
                // Entries whose recurrence is Once are not added.
                if (recurrence != Recurrence.Once)
                {
                    int year = data[9] + 2000;
                    int month = data[8];
                    int day = data[7];
                    int hour = (int)data[5];
                    int min = (int)data[4];
                    // Rough range checks. Values the DateTime constructor still rejects end up in
                    // the catch block and are written to the console.
                    if (year > 1999 && (month > 0 && month < 13) && (day > 0 && day < 32) && (hour >= 0 && hour <= 24) &&
                        (min >= 0 && min <= 60))
                    {
                        DateTime t = new DateTime(year, month, day, hour, min, 0);
                        foreach (PresetData p in Static.PresetPool)
                        {
                            if (p.Index == presetIndex)
                            {
                                p.AddSchedulerItem(t, recurrence, slot);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            // The reply for slot 15 raises the sync milestone whether or not the entry was added.
            if (slot == 15)
            {
                ProtocolHandler.syncMileStone.Set();
            }
        }

        /// <summary>
        /// Byte 2 is the output channel and byte 3 the phase: exactly 1 means inverted.
        /// </summary>
        private static void HandlePhase(byte[] data)
        {
            if (data.Length < 4)
            {
                return;
            }
            int index = (int)data[2];
            Static.Workspace.Output.GetPhaseDelay(index).Phase.Value = (data[3] == 1);
        }

        /// <summary>
        /// Byte 2 is the pair code used by SendLinkData and byte 3 the link state. The link data's
        /// CanSend is off during the update, so no link packet is sent back.
        /// </summary>
        internal void HandleLinkData(byte[] b)
        {
            if (b.Length < 4)
            {
                return;
            }
            // Linking enslaves the even channel to the odd one of the pair, e.g. code 1 links
            // inputs 3 and 4.
            if (b[3] == 1)
            {
                Static.Workspace.LinkData.CanSend = false;
                switch (b[2])
                {
                    case 0:
                        Static.Workspace.LinkData.EnslaveInput(1, 2);
                        break;
                    case 1:
                        Static.Workspace.LinkData.EnslaveInput(3, 4);
                        break;
                    case 2:
                        Static.Workspace.LinkData.EnslaveInput(5, 6);
                        break;
                    case 3:
                        Static.Workspace.LinkData.EnslaveInput(7, 8);
                        break;
                    case 5:
                        Static.Workspace.LinkData.EnslaveOutput(1, 2);
                        break;
                    case 6:
                        Static.Workspace.LinkData.EnslaveOutput(3, 4);
                        break;
                    case 7:
                        Static.Workspace.LinkData.EnslaveOutput(5, 6);
                        break;
                    case 8:
                        Static.Workspace.LinkData.EnslaveOutput(7, 8);
                        break;
                    default:
                        break;
                }
                Static.Workspace.LinkData.CanSend = true;
            }
            else
            {
                // Unlinking enslaves each channel of the pair to itself.
                Static.Workspace.LinkData.CanSend = false;
                switch (b[2])
                {
                    case 0:
                        Static.Workspace.LinkData.EnslaveInput(1, 1);
                        Static.Workspace.LinkData.EnslaveInput(2, 2);
                        break;
                    case 1:
                        Static.Workspace.LinkData.EnslaveInput(3, 3);
                        Static.Workspace.LinkData.EnslaveInput(4, 4);
                        break;
                    case 2:
                        Static.Workspace.LinkData.EnslaveInput(5, 5);
                        Static.Workspace.LinkData.EnslaveInput(6, 6);
                        break;
                    case 3:
                        Static.Workspace.LinkData.EnslaveInput(7, 7);
                        Static.Workspace.LinkData.EnslaveInput(8, 8);
                        break;
                    case 5:
                        Static.Workspace.LinkData.EnslaveOutput(1, 1);
                        Static.Workspace.LinkData.EnslaveOutput(2, 2);
                        break;
                    case 6:
                        Static.Workspace.LinkData.EnslaveOutput(3, 3);
                        Static.Workspace.LinkData.EnslaveOutput(4, 4);
                        break;
                    case 7:
                        Static.Workspace.LinkData.EnslaveOutput(5, 5);
                        Static.Workspace.LinkData.EnslaveOutput(6, 6);
                        break;
                    case 8:
                        Static.Workspace.LinkData.EnslaveOutput(7, 7);
                        Static.Workspace.LinkData.EnslaveOutput(8, 8);
                        break;
                    default:
                        break;
                }
                Static.Workspace.LinkData.CanSend = true;
            }
        }

        /// <summary>
        /// Reads speed (2), tolerance (4), maximum boost (5), threshold (6, inverted as 6 − x) and
        /// reaction time (7). Byte 3 is the received copy of the unset byte 2 in SendLeveller.
        /// </summary>
        private static void HandleLeveller(byte[] data)
        {
            if (data.Length < 8)
            {
                return;
            }
            int speed = (int)data[2];
            int tolerance = (int)data[4];
            int maxBoost = (int)data[5];
            int actionThresh = 6 - (int)data[6];
            int reactTime = (int)data[7];
            Engineer.Data.Engineer.Leveller l = Static.Workspace.EngineerAdvancedData.Leveller;
            l.CorrectionSpeed.Index = speed;

            l.Tolerance.Index = tolerance;

            l.MaxBoostIndex.Index = maxBoost;
            l.ActionThreshold.Index = actionThresh;
            l.ReactionTime.Index = reactTime;
        }

         /// <summary>
         /// Sets one gain, addressed by the node index in byte 2, to the gain index in byte 3.
         /// Passing this as the changer stops SendGainNodeData from echoing the value back.
         /// </summary>
         private void HandleGain(byte[] data)
        {
            if (data.Length < 4)
            {
                return;
            }
            int index = (int)data[2];
            int gainIndex = (int)data[3];
            // Indexes 0–95 are matrix nodes, 96–103 output nodes and 104–129 input nodes; the
            // output and input lookups receive the raw index. Indexes 130–135 are single gains,
            // and 136–143 are zone gains 0–7. Anything above 143 is ignored.
            if (index < 96)
            {
                Static.Workspace.RoutingData.MatrixNode(index).SetGainIndex(gainIndex, this);
            }
            else if (index < 104)
            {
                Static.Workspace.Output.GetOutputNodeByIndex(index).SetGainIndex(gainIndex, this);
            }
            else if (index < 130)
            {
                Static.Workspace.Input.GetInputNodeByIndex(index).SetGainIndex(gainIndex, this);
            }
            else if (index == 130)
            {
                Static.Workspace.BassCreatorData.InputVolume.SetGainIndex(gainIndex, this);
            }
            else if (index == 131)
            {
                Static.Workspace.BassCreatorData.OutputVolume.SetGainIndex(gainIndex, this);
            }
            else if (index == 132)
            {
                Static.Workspace.EngineerSimpleData.BassGain.SetGainIndex(gainIndex, this);
            }
            else if (index == 133)
            {
                Static.Workspace.EngineerSimpleData.TrebleGain.SetGainIndex(gainIndex, this);
            }
            else if (index == 134)
            {
                Static.Workspace.EngineerSimpleData.OverallGain.SetGainIndex(gainIndex, this);
            }
            else if (index == 135)
            {
                Static.PresetPool.Workspace.Output.MasterGain.SetGainIndex(gainIndex, this);
            }
            else if (index < 144 && index > 135)
            {
                // Zone gains are set directly on their Gain index rather than through SetGainIndex
                // with a changer.
                Static.Workspace.Output.GetZoneGain(index - 136).Gain.Index = gainIndex;
            }
        }

        /// <summary>
        /// Uses the same node index map as HandleGain; byte 3 equal to 1 means muted and any other
        /// value means routed.
        /// </summary>
        private static void HandleMute(byte[] data)
        {
            if (data.Length < 4)
            {
                return;
            }
            int index = (int)data[2];
            bool routed = (data[3] == 0x01) ? false : true;

            if (index < 96)
            {
                Static.Workspace.RoutingData.MatrixNode(index).Routed.Value = routed;
            }
            else if (index < 104)
            {
                Static.Workspace.Output.GetOutputNodeByIndex(index).Routed.Value = routed;
            }
            else if (index < 130)
            {
                Static.Workspace.Input.GetInputNodeByIndex(index).Routed.Value = routed;
            }
            else if (index == 130)
            {
                Static.Workspace.BassCreatorData.InputVolume.Routed.Value = routed;
            }
            else if (index == 131)
            {
                Static.Workspace.BassCreatorData.OutputVolume.Routed.Value = routed;
            }
            else if (index == 132)
            {
                Static.Workspace.EngineerSimpleData.BassGain.Routed.Value = routed;
            }
            else if (index == 133)
            {
                Static.Workspace.EngineerSimpleData.TrebleGain.Routed.Value = routed;
            }
            else if (index == 134)
            {
                Static.Workspace.EngineerSimpleData.OverallGain.Routed.Value = routed;
            }
            else if (index == 135)
            {
                Static.PresetPool.Workspace.Output.MasterGain.Routed.Value = routed;
            }
            else if (index < 144 && index > 135)
            {
                Static.Workspace.Output.GetZoneGain(index - 136).Routed.Value = routed;
            }
        }

        /// <summary>
        /// End of a preset or workspace transfer: it confirms the pending packet to the driver,
        /// wakes the reader, marks the preset valid and releases DoSync's wait.
        /// </summary>
        private void HandleEndOfPreset()
        {
            this.ComDriver.AckNackReceived(true);
            this.DataWasReceived.Set();
            this.DataWasReceived.Set();
            EngDebug.WriteLine("Preset receive complete");
            this.presetValid = true;
            ProtocolHandler.syncMileStone.Set();
        }

        /// <summary>
        /// Rebuilds the delay index from three 7-bit digits (bytes 2–4) minus one, the inverse of
        /// SendOutputDelay; byte 5 is the channel.
        /// </summary>
        private static void HandleDelay(byte[] data)
        {
            if (data.Length < 6)
            {
                return;
            }
            // For example, digits 1, 28 and 33 give 16384 + 3584 + 33 − 1 = 20000.
            Int32 delay = (128 * 128 * data[2] + 128 * data[3] + data[4]) - 1;
            int channel = (int)data[5];
            Static.Workspace.Output.GetPhaseDelay(channel).Delay.Index = delay;
        }

        /// <summary>
        /// Sets the crossover's type and order from the code in byte 2 and its frequency from byte
        /// 4. Byte 3 selects the crossover.
        /// </summary>
        private void HandleCrossover(byte[] data)
        {
            if (data.Length < 5)
            {
                return;
            }
            int index = (int)data[3];
            CrossOverFilter crossover = Static.Workspace.Output.CrossOverFilters.GetFilterByIndex(index);

            this._setCrossoverType(data[2], ref crossover);

            crossover.Frequency.Index = data[4];
            // A received crossover always gets the neutral gain, the same value SendFilterData
            // sends for a bypassed band.
            crossover.Gain.Index = Constants.nullDbEqGain;
        }

        /// <summary>
        /// Inverse of the code mapping in SendCrossOverData. Whether the filter is low-pass comes
        /// from the local filter, not from the code, and is used to remove the low-pass offset.
        /// </summary>
        private void _setCrossoverType(byte type_byte, ref CrossOverFilter co)
        {
            if (type_byte == 0)
            {
                co.FilterType.Value = FilterType.Bypass;
                return;
            }

            if (type_byte < 9)
            {
                co.FilterType.Value = FilterType.Bessel;
                // Bessel codes 1–8: for example code 6 on a low-pass filter gives order 6 − 4 = 2,
                // and code 3 on a high-pass filter gives order 3.
                int order =  type_byte;
                if (co.IsLowPass)
                    { order -= 4; }
                co.SetOrder(this, order);
                return;
            }

            if (type_byte < 15)
            {
                co.FilterType.Value = FilterType.Butterworth;
                // Butterworth codes 9–14: for example code 13 on a low-pass filter gives 13 − 7 −
                // 3 = 3, and code 9 on a high-pass filter gives 2.
                int order = type_byte - 7;
                if (co.IsLowPass)
                    { order -= 3; }
                co.SetOrder(this, order);
                return;
            }

            // Any code from 15 up is Linkwitz-Riley: 15 and 17 give order 2, 16 and 18 give order
            // 4, and other codes keep the current order.
            co.FilterType.Value = FilterType.LinkwitzRiley;

            if (type_byte == 15)
            {
                co.SetOrder(this, 2);
            }

            if (type_byte == 16)
            {
                co.SetOrder(this, 4);
            }

            if (type_byte == 17)
            {
                co.SetOrder(this, 2);
            }

            if (type_byte == 18)
            {
                co.SetOrder(this, 4);
            }            
        }

        /// <summary>
        /// Byte 2 is the bass creator's base frequency index, as sent by SendBassBaseFrequency.
        /// </summary>
        private static void HandleBasscreator(byte[] data)
        {
            Static.Workspace.BassCreatorData.BaseFrequency.Index = data[2];
        }

        /// <summary>
        /// Raises VuDataReceived for each byte between the class byte and the stop byte. For
        /// example, a 20-byte packet reports 16 levels on channels 0–15.
        /// </summary>
        private void HandleVuData(byte[] packet)
        {
            byte i;
            for (i = 2; i < packet.Length - 2; i++)
            {
                if (this.VuDataReceived != null)
                {
                    this.VuDataReceived(this, i - 2, (int)packet[i]);
                }
            }
        }

        private void HandleLimiterData(byte[] packet)
        {
            byte i;
            for (i = 2; i < packet.Length - 2; i++)
            {
                if (this.LimiterDataReceived != null)
                {
                    this.LimiterDataReceived(this, i - 2, (int)packet[i]);
                }
            }
        }

        /// <summary>
        /// Like HandleVuData, but the channel indexes start at 16, so these levels follow the ones
        /// from class 0x40.
        /// </summary>
        private void HandleEngineerVuData(byte[] packet)
        {
            byte i;

            for (i = 2; i < packet.Length - 2; i++)
            {
                if (this.VuDataReceived != null)
                {
                    this.VuDataReceived(this, 16 + i - 2, (int)packet[i]);
                }
            }
        }

        /// <summary>
        /// Byte 2 is the leveller's level and bytes 4 and 5 are the low and high dynamic EQ levels;
        /// byte 3 is not used.
        /// </summary>
        private void HandleEngineerCorrectionMarker(byte[] data)
        {
            if (data.Length < 6)
            {
                return;
            }
            Static.Workspace.EngineerAdvancedData.Leveller.SetLevel(this, data[2]);
            Static.Workspace.EngineerAdvancedData.GetDEQ(DeqType.Low).SetLevel(this, data[4]);
            Static.Workspace.EngineerAdvancedData.GetDEQ(DeqType.High).SetLevel(this, data[5]);
        }

        /// <summary>
        /// Raised by HandleSetTime with the device's clock.
        /// </summary>
        public event _NewTimeReceivedHandle DateTimeReceived;

        /// <summary>
        /// Builds the device time from seconds (2), minutes (3), hours (4), day (6), month (7) and
        /// year offset (8); byte 5 is the weekday and is skipped. Out-of-range values or a short
        /// packet make the reply drop silently.
        /// </summary>
        private void HandleSetTime(byte[] data)
        {
            try
            {
                int year = data[8] + 2000;
                int month = data[7];
                int day = data[6];
                int hour = data[4];
                int minute = data[3];
                int second = data[2];
                DateTime t = new DateTime(year, month, day, hour, minute, second);
                if (this.DateTimeReceived != null)
                {
                    this.DateTimeReceived(this, t);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Static methods
        /// <summary>
        /// Compares a device time with the PC clock. If they differ by more than a minute it asks
        /// on the main form whether to set the device clock, and returns the PC time when the user
        /// agreed or the given time otherwise.
        /// </summary>
        public static DateTime CheckTime(DateTime t)
        {
            MethodInvoker stDelegate = null;
            Form mainform = Static.FormsPool.GetForm(Formnames.MainForm);
            // 600,000,000 ticks of 100 ns make 60 seconds.
            if (Math.Abs(t.Ticks - DateTime.Now.Ticks) > 600000000)
            {
                if (stDelegate == null)
                {
                    stDelegate = new MethodInvoker(delegate
                                                                              {
                                                                                  DialogResult dr = MessageBox.Show("The clock on the Engineer differs more than one minute from the time on your computer:" + "\n" + "\n" + "Date and time on the Engineer: " + t.ToShortDateString() + " " + t.ToShortTimeString() + "\n" + "Date and time on the computer: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n" + "\n" + "Do you want to update the time on the Engineer?", "Update time", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                                                                  if (dr == DialogResult.Yes)
                                                                                  {
                                                                                      // CanSend is forced back on so that the time packet
                                                                                      // can be sent even while the reader is handling a
                                                                                      // packet.
                                                                                      while (!Static.Communication.protocolHandler.ComDriver.CanSend)
                                                                                      {
                                                                                          Static.Communication.protocolHandler.ComDriver.CanSend = true;
                                                                                      }

                                                                                      Static.Communication.protocolHandler.SetTimeFromPc();
                                                                                      // The delegate updates the captured t; because
                                                                                      // Invoke waits for the delegate to finish, the
                                                                                      // returned value reflects the user's choice.
                                                                                      t = DateTime.Now;
                                                                                  }
                                                                              });
                }

                mainform.Invoke(stDelegate);
            }
            return t;
        }
        #endregion


        /// <summary>
        /// Starts a full download on a new background thread. Any callbacks are passed to DoSync,
        /// which invokes them only after a sync that finished or was given up without retry.
        /// </summary>
        public void StartDownSync(params Delegate[] callbacks)
        {
            EngDebug.WriteLine("Starting downsync");

            // If flow control is already off, this sends keep-alive 0 at once, which stops
            // streaming before the download.
            this.VisualsEnabled = false;
            this.prog = ProgressWindow.Generate();
            ParameterizedThreadStart pts = new ParameterizedThreadStart(this.DoSync);
            Thread SyncThread = new Thread(pts);
            SyncThread.IsBackground = true;

            // A driver timeout or the Cancel button records the reason and aborts the sync thread;
            // DoSync's catch and finally blocks then report it.
            this.ComDriver.CommunicationTimeOut += (object sender, EventArgs e) =>
                {
                    this._sync_cancelreason = SyncStatus.ComTimeOutCancel;
                    SyncThread.Abort();
                };
            this.prog.CancelClicked += (object sender, EventArgs e) =>
                {
                    this._sync_cancelreason = SyncStatus.UserCancel;
                    SyncThread.Abort();
                };

            SyncThread.Start(callbacks);
            
        }

        /// <summary>
        /// Downloads the whole project under flow control. First it requests the project data and
        /// waits for the milestone, then it reads 28 preset slots one by one, each preset landing
        /// in the live workspace through the handlers and then being cloned into the pool. Finally
        /// it recalls the workspace, sends 0x3D and acknowledges, and turns flow control off.
        /// </summary>
        private void DoSync(object cb)
        {
            // Starts as Done; the cancel and timeout handlers overwrite it before aborting the
            // thread.
            this._sync_cancelreason = SyncStatus.Done;
            Delegate[] callbacks = (Delegate[])cb;
            MainForm mf = (Static.FormsPool.GetForm(Formnames.MainForm) as MainForm);

            try
            {
                // Disables the main form's controls for the duration of the download; the catch
                // block re-enables them as well.
                mf.Invoke(mf.enabler, new object[] {false});
                this.prog.Show();
                
                // Links are freed and the model is unhooked before clearing, so the incoming
                // values are not sent back or re-linked while the pool is rebuilt.
                Static.Workspace.LinkData.FreeAllSlaves();
                PwStatusUpdate u = new PwStatusUpdate();

                u.MainText = "Getting data...";
                u.NewMaximum = 30;
                u.CurrentValue = 1;
                u.SubText = "Retrieving table of content...";

                this.prog.SetStatus(u);

                Static.Workspace.UnHook();
                Static.PresetPool.ProjectData.UnHook();
                Static.PresetPool.UnHook();
                Static.PresetPool.Clear();

                // With flow control on, every received packet is acknowledged and the reader
                // resends the last request after 3 s of silence.
                this.ComDriver.FlowControlEnabled = true;
                EngDebug.WriteLine("Retrieving project data");
                // Waits until the reader has drained the buffer, so that older bytes are not mixed
                // into the project reply.
                do
                {
                    Thread.Sleep(100);
                } while (this.streamPosition > 0);
                this.RequestProjectData();
                // Waits in 5 s slices without a limit; only the milestone (the preset type for
                // slot 27) or an abort ends it.
                do
                {
                } while (!ProtocolHandler.syncMileStone.WaitOne(5000, false));
                this.ComDriver.BlockWhileBusy();
                u.CurrentValue = 3;
                u.NewMaximum = 5;
                lock (this._sync_lock)
                {
                    // Progress maximum: 5 plus one for each slot holding a stored preset that is
                    // neither undefined nor a workspace.
                    foreach (PresetType t in Static.PresetPool.ProjectData.StoredTypes)
                    {
                        if (t != PresetType.Undefined && t != PresetType.Workspace)
                        {
                            u.NewMaximum = u.NewMaximum + 1;
                        }
                    }

                    int i;
                    // 28 slots, 0–27, the same count HandleWritePresetData ends on at slot 27.
                    for (i = 0; i < 28; i++)
                    {
                        EngDebug.WriteLine("Receiving preset at index " + i);
                        while (!this.ComDriver.CanSend)
                        {
                            this.ComDriver.CanSend = true;
                        }

                        u.SubText = "Retrieving preset " + i;

                        this.prog.SetStatus(u);
                        Application.DoEvents();
                        this.ComDriver.BlockWhileBusy();
                        // Resetting before the request makes the wait below respond only to this
                        // preset's end-of-preset (0x55) or invalid (0x44) reply.
                        ProtocolHandler.syncMileStone.Reset();

                        Thread.Sleep(400);

                        while (!this.ComDriver.CanSend)
                        {
                            this.ComDriver.CanSend = true;
                        }


                        // The preset's settings now flow through the handlers into
                        // Static.Workspace until the end-of-preset packet arrives.
                        this.RequestPresetDownsync(i);

                        do
                        {
                        } while (!ProtocolHandler.syncMileStone.WaitOne(500, false));

                        this.ComDriver.CanSend = false;

                        // Clones the workspace, which now holds the received preset, and adds it
                        // only if the device reported it valid (0x55 rather than 0x44); only
                        // stored types with a numeric value below 99 are considered.
                        if ((int)Static.PresetPool.ProjectData.StoredTypes[i] < 99)
                        {
                            PresetData theData = Static.Workspace.Clone() as PresetData;
                            theData.PresetType = Static.PresetPool.ProjectData.StoredTypes[i];
                            theData.Name = Static.PresetPool.ProjectData.GetPresetLabel(i).Value;
                            if (theData != null && this.presetValid)
                            {
                                Static.PresetPool.BaseAdd(theData);
                                theData.Index = i;
                            }
                        }

                        u.CurrentValue++;
                        this.prog.SetStatus(u);
                    }
                }


                // After the presets, the workspace itself is fetched, so the live workspace ends
                // up with the device's current values.
                u.SubText = "Getting workspace...";
                u.CurrentValue++;
                this.prog.SetStatus(u);

                EngDebug.WriteLine("Receiving workspace...");
                while (!this.ComDriver.CanSend)
                {
                    this.ComDriver.CanSend = true;
                }
                ProtocolHandler.syncMileStone.Reset();
                this.ComDriver.BlockWhileBusy();

                Thread.Sleep(100);
                this.SendWorkspaceRecall();
                do
                {
                } while (!ProtocolHandler.syncMileStone.WaitOne(500, false));
                while (!this.ComDriver.CanSend)
                {
                    this.ComDriver.CanSend = true;
                }
                ProtocolHandler.syncMileStone.Reset();

                Thread.Sleep(100);
                // Class 0x3D is sent and its milestone awaited before the closing
                // acknowledgements.
                this.ComDriver.StartSendingPacket(new byte[] {0x3D});
                do
                {
                } while (!ProtocolHandler.syncMileStone.WaitOne(500, false));

                this.SendAck();
                this.SendAck();
                this.SendAck();
                // Blocks until the device reports ready through the flash-status poll.
                this.BlockWhileEngineerBusy();

                // From here on no ACKs are exchanged, and the keep-alive timer may send again.
                this.ComDriver.FlowControlEnabled = false;

                u.CurrentValue++;
                u.SubText = "Updating user interface";
                this.prog.SetStatus(u);
                this._sync_cancelreason = SyncStatus.Done;
                mf.Invoke(mf.enabler, new object[] {true});
            }
            catch
            {
                // A failure that no cancel or timeout recorded is no finished sync.
                if (this._sync_cancelreason == SyncStatus.Done)
                {
                    this._sync_cancelreason = SyncStatus.Busy;
                }
                mf.Invoke(mf.enabler, new object[] {true});
            }
            finally
            {
                // Closes the progress window, shows the message for the recorded reason and,
                // unless a retry was started, calls FinishSync and the callbacks.
                MethodInvoker mi = null;
                bool done;
                // Only a communication timeout starts with done false; the user's answer to its
                // dialog decides it.
                done = this._sync_cancelreason != SyncStatus.ComTimeOutCancel;
                this.prog.Close();
                this.prog.Dispose();
                switch (this._sync_cancelreason)
                {
                    case SyncStatus.UserCancel:
                        Static.FormsPool.GetForm(Formnames.MainForm)
                              .Invoke(new MethodInvoker(delegate
                                                            {
                                                                MessageBox.Show(Static.FormsPool.GetForm(Formnames.MainForm), "You cancelled the synchronization operation: The project on your computer is probably (partly) out of sync with the project Engineer, which may lead to problems." + "\n" + "You should synchronize again to prevent this.", "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                            }));
                        break;
                    case SyncStatus.ComTimeOutCancel:
                        Form mainform = Static.FormsPool.GetForm(Formnames.MainForm);
                        if (mi == null)
                        {
                            mi = new MethodInvoker(delegate
                                                      {
                                                          DialogResult comTimeDialogresult =
                                                              MessageBox.Show(
                                                                  Static.FormsPool.GetForm(Formnames.MainForm),
                                                                  "A timeout occured while trying to download the project from your device, please make sure you're properly connected." +
                                                                  "\n" + "Do you want to try again?",
                                                                  "Communication time-out", MessageBoxButtons.YesNo,
                                                                  MessageBoxIcon.Question);
                                                          // Retrying turns flow control off, flushes and waits
                                                          // for the driver, wakes the reader and starts a
                                                          // fresh download on a new thread, so this pass skips
                                                          // FinishSync.
                                                          if (comTimeDialogresult == DialogResult.Yes)
                                                          {
                                                              this.ComDriver.FlowControlEnabled = false;
                                                              this.ComDriver.Flush();
                                                              this.ComDriver.BlockWhileBusy();
                                                              this.DataWasReceived.Set();
                                                              done = false;
                                                              Static.Communication.protocolHandler.StartDownSync(
                                                                  callbacks);
                                                              return;
                                                          }
                                                          MessageBox.Show(
                                                              Static.FormsPool.GetForm(Formnames.MainForm),
                                                              "The synchronization procedure didn't finnish correctly. As a result, what you see on your screen, might not actually represent what's stored on the device. You should synchronize to fix this.",
                                                              "Warning", MessageBoxButtons.OK,
                                                              MessageBoxIcon.Warning);
                                                          done = true;
                                                      });
                        }
                        mainform.Invoke(mi);
                        break;
                    case SyncStatus.Busy:
                        Static.FormsPool.GetForm(Formnames.MainForm)
                              .Invoke(new MethodInvoker(delegate
                                                            {
                                                                MessageBox.Show(Static.FormsPool.GetForm(Formnames.MainForm), "The synchronization procedure didn't finnish correctly. As a result, what you see on your screen, might not actually represent what's stored on the device. You should synchronize to fix this.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                            }));
                        break;
                    case SyncStatus.Done:
                        break;
                }

                // Runs after every outcome except a retried timeout, including user cancels and
                // failures, so the UI is rebound even to partial data.
                if (done)
                {
                    this.FinishSync();
                    if (callbacks != null)
                    {
                        foreach (Delegate d in callbacks)
                        {
                            d.DynamicInvoke();
                        }
                    }
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// Returns to normal operation after a download. It clears the driver's queue, rebinds the
        /// UI on the main thread, disposes any forms passed in and rebuilds audio paths 1–8. Then
        /// it turns flow control off and, if connected, turns visuals back on.
        /// </summary>
        public void FinishSync(params Form[] controls)
        {
            this.ComDriver.ClearMessageQueue();
            Static.FormsPool.GetForm<MainForm>(Formnames.MainForm)
                  .Invoke(new MethodInvoker(delegate
                                                {
                                                    Static.PresetPool.ResetBindings();
                                                    Static.FormsPool.GetForm<MainForm>(Formnames.MainForm).BindAll();

                                                    if (controls != null)
                                                    {
                                                        // Each form is disposed on its own thread; any
                                                        // exception, including one from an already disposed
                                                        // form, is ignored.
                                                        foreach (Form f in controls)
                                                        {
                                                            try
                                                            {
                                                                if (f.InvokeRequired)
                                                                {
                                                                    f.Invoke(new MethodInvoker(f.Dispose));
                                                                }
                                                                else
                                                                {
                                                                    f.Dispose();
                                                                }
                                                            }
                                                                catch (ObjectDisposedException)
                                                            {
                                                                    
                                                            }
                                                                catch (Exception)
                                                            {
                                                                
                                                            }
                                                        }
                                                    }
                                                }));
            for (int i = 1; i <= 8; i++)
            {
                Static.AudioPaths[i].Reconstruct();
            }
            this.ComDriver.UnhookTimeout();

            // Flow control goes off before VisualsEnabled is set, so the setter sends keep-alive 1
            // at once instead of leaving it to the timer.
            this.ComDriver.FlowControlEnabled = false;
            Static.Communication.protocolHandler.ComDriver.StartLogger();
            if (this.ComDriver.IsConnected)
            {
                this.VisualsEnabled = true;
            }
            EngDebug.WriteLine("Synchronization complete.");
        }

        /// <summary>
        /// Outcome of a download. DoSync uses Busy for a failure that no cancel or timeout explains
        /// and Done for success; Idle is not set in this class.
        /// </summary>
        public enum SyncStatus : int
        {
            Busy = 0,
            UserCancel,
            ComTimeOutCancel,
            Done,
            Idle,
        }

        #region Delegates

        /// <summary>
        /// Stopping the reader only sets the flag; a thread inside its 3 s wait ends after that
        /// wait. The timer, the driver and the receive buffer are then released.
        /// </summary>
        public void Dispose()
        {
            this.stopReader = true;
            if (this.visualTimer != null)
            {
                this.visualTimer.Dispose();
            }
            if (this.ComDriver != null)
            {
                this.ComDriver.Dispose();
            }
            if (this.memory != null)
            {
                this.memory.Close();
                this.memory.Dispose();
            }
        }

        #region Nested type: VuDataReceivedHandler

        /// <summary>
        /// Level report for one VU or limiter channel; channelIndex is already offset by 16 for
        /// class 0x41 packets.
        /// </summary>
        public delegate void VuDataReceivedHandler(object source, int channelIndex, int level);

        #endregion

        #region Nested type: _NewTimeReceivedHandle

        /// <summary>
        /// Carries the time parsed from the device's clock reply.
        /// </summary>
        public delegate void _NewTimeReceivedHandle(object sender, DateTime time);

        #endregion

        #endregion
    }
}
