/*
 * Drives a serial COM port at 19200 baud. Callers frame each packet with PackageData and append it
 * to a shared byte queue, and a background send thread drains that queue onto the port. With flow
 * control on, the sender writes frames one at a time and waits for AckNackReceived between tries,
 * raising CommunicationTimeOut when tries run out; a one-shot timer that incoming data pushes back
 * raises it too. Incoming bytes are read under lock(port) by the port's DataReceived event, by the
 * sender's polling and during acknowledgement waits, then handed to DataReceived subscribers.
 * Nothing is written until InitializeConnection opens the port and starts the sender;
 * CloseConnection or Dispose stop it.
 */
#region

using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Engineer;
using Engineer.Dock;
using static Engineer.Static;
using Timer = System.Threading.Timer;

#endregion

namespace Communications
{
	/// <summary>
	/// This class handles initialization, send and receive operations of rs232 communication
	/// </summary>
	public class Rs232Driver : ICommunicationDriver, IDisposable
	{
		/// <summary>
		/// Values that GetPorts reports for each COM port number.
		/// </summary>
		public enum PortAvailabillity
		{
			Available,
			InUse
		};

		/// <summary>
		/// Milliseconds before the one-shot flow-control timer raises CommunicationTimeOut;
		/// HandleIncomingData and _waitForAck restart it with this value.
		/// </summary>
		private const int FLOWCONTROL_TIMEOUT = 4000;
		/// <summary>
		/// Milliseconds StartSendingPacket sleeps on the caller's thread before queueing, only
		/// while flow control is on; static, so shared by every driver instance.
		/// </summary>
		public static int SEND_DELAY;
		// SerialPort object representing the port that the driver is handle
		private SerialPort port = null;

		// Handler that point to eventuall !subscribers to the event!
		public event DataReceivedHandler DataReceived
		{
			// Synchronized on an instance accessor locks the driver object itself, so adding and
			// removing handlers cannot interleave.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _dataReceived += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _dataReceived -= value; }
		}

		public event EventHandler CommunicationTimeOut
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _communicationTimeOut += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _communicationTimeOut -= value; }
		}

		/// <summary>
		/// Read by the send thread and by HandleIncomingData on other threads, hence volatile.
		/// </summary>
		volatile private bool _flowcontrolenabled = false;

		public SerialPort Port
		{
			get { return port; }
		}

		private int _sendBlocks = 0;

		/// <summary>
		/// Counts blocks rather than holding a flag: each false adds one, each true removes one,
		/// never below zero. Example: false, false, true leaves one block, so StartSendingPacket
		/// still drops packets.
		/// </summary>
		public bool CanSend
		{
			get { return _sendBlocks <= 0; }
			set { if (!value) {
			    _sendBlocks++; } else
			    {
					_sendBlocks--;
					if (_sendBlocks < 0) _sendBlocks = 0;
			    }
			}
		}
		
		/// <summary>
		/// The send thread zeroes outstream_offset when it copies the queue, before writing, so
		/// returning means the bytes reached the sender, not that they left the port.
		/// </summary>
		public void BlockWhileBusy()
		{
			if (port != null && port.IsOpen)
			{
				while (outstream_offset > 0)
				{
					if (_close_sender_thread) { return;  }
					Application.DoEvents();
					Thread.Sleep(100);
				}
			}
		}

		public void ClearMessageQueue()
		{
			// Releases a sender waiting on an acknowledgement, as if acknowledged, so it stops
			// retrying the current frame.
			if (this.FlowControlEnabled)
			{
				this.AckNackReceived(true);
			}
			lock (outbound_lock)
			{
				// Drops only bytes still queued; a batch the send thread already copied out is
				// still written.
				outstream_offset = 0;
			}
		}

		public void UnhookTimeout()
		{
			if (_communicationTimeOut != null)
			{
				foreach (Delegate handler in _communicationTimeOut.GetInvocationList())
				{
					// Removes each subscriber in turn, leaving the event with no handlers.
					_communicationTimeOut -= handler as System.EventHandler;
				}
			}
		}

		public bool FlowControlEnabled
		{
			get { return _flowcontrolenabled; }
			set
			{
				// While the port is closed the setter does nothing and the flag keeps its old
				// value.
				if (port != null && port.IsOpen)
				{
					lock (port)
					{
						_flowcontrolenabled = value;
						if (value && _flowcontrol_timeout_timer == null)
						{
							// Fires once after FLOWCONTROL_TIMEOUT; Change calls elsewhere push it
							// back, so it fires only after that long with no incoming data or
							// acknowledgement.
							_flowcontrol_timeout_timer = new Timer((state) => { if (this._communicationTimeOut != null) { _communicationTimeOut(this, EventArgs.Empty); } }, null, FLOWCONTROL_TIMEOUT, Timeout.Infinite);
						}
						else
						{
							if (!value && _flowcontrol_timeout_timer != null)
							{
								// Releases a sender that may be waiting on an acknowledgement;
								// the flag is off already, so AckNackReceived would ignore it.
								// After this, AckNackReceived ignores calls.
								this.acknack_status = true;
								this.acknack_received.Set();
								_flowcontrol_timeout_timer.Dispose();
								_flowcontrol_timeout_timer = null;
							}
						}
					}
				}
			}
		}

		public static Dictionary<int, PortAvailabillity> GetPorts()
		{
			// Each port is probed by opening and closing it: UnauthorizedAccessException or any
			// other failure there marks it InUse.
			string[] ports = SerialPort.GetPortNames();
			Dictionary<int, PortAvailabillity> ret = new Dictionary<int, PortAvailabillity>();

			foreach (string port in ports)
			{
				// Trims the letters C, O and M from both ends, so "COM3" becomes "3"; a name that
				// leaves no number throws FormatException and is skipped.
				string nr = port.Trim( new char[]{'C','O','M'} );
				try
				{
					int portNumber = int.Parse(nr);
					SerialPort p = new SerialPort(port);
					PortAvailabillity availability = PortAvailabillity.Available;
					try
					{
						if (p.IsOpen) { p.Close(); }
						else
						{
							try
							{
								p.Open();
								p.Close();
							}
							catch (UnauthorizedAccessException)
							{
								availability = PortAvailabillity.InUse;
							}}
					}
					catch (Exception)
					{
						availability = PortAvailabillity.InUse;
					}
					ret.Add(portNumber, availability);
				}
				catch (System.IO.IOException)
				{
				}
				catch (FormatException)
				{
				}
			}
			return ret;

		}

		/// <summary>
		/// Shared send queue filled from index 0 up to outstream_offset, under outbound_lock. It
		/// grows when a packet does not fit, e.g. while a stalled sender lets it fill up.
		/// </summary>
		volatile private byte[] outbound_stream = new byte[400000];
		/// <summary>
		/// Guards outbound_stream and outstream_offset between callers and the send thread.
		/// </summary>
		private readonly object outbound_lock = new object();
		/// <summary>
		/// Set when a packet is queued so an idle send thread wakes before its 150 ms wait ends.
		/// </summary>
		private AutoResetEvent data_offered = new AutoResetEvent(false);
		private AutoResetEvent acknack_received = new AutoResetEvent(false);

		public Rs232Driver() { }

		/// <summary>
		/// Creates a driver for the given COM port number
		/// </summary>
		/// <param name="portnumber"></param>
		public Rs232Driver(int portnumber)
		{
			// Only a positive number names a port and prepares a send thread; otherwise the port
			// has default settings and no thread until InitializeConnection creates one.
			if (portnumber > 0)
			{
				port = new SerialPort("COM" + portnumber, 19200);
				_close_sender_thread = false;
				// Created but not started here; InitializeConnection replaces it and starts the
				// new one.
				worker_sendthread = new Thread(new ThreadStart(SendThread));
				worker_sendthread.IsBackground = true;
			}
			else
			{
				port = new SerialPort();
			}
		}

		long bytes_sent = 0;
		long bytes_read = 0;

		Thread worker_sendthread=null;
		bool _close_sender_thread = false;
		private int outstream_offset = 0;
		public void StartLogger()
		{
			if (port != null)
			{
				if (_timer_status_updater != null)
				{
					_timer_status_updater.Dispose();
				}

				// After 2 s and then every 2 s, writes the port name and byte counters to the main
				// form's label; a later call replaces the earlier timer.
				_timer_status_updater = new Timer(
					(state) =>
					{
						StringBuilder sb = new StringBuilder(string.Empty);
						try
						{
							if (port != null)
							{
								lock (port)
								{
									sb.Append(port.PortName);
									sb.Append(" connected TX: ");
									sb.Append(bytes_sent);
									sb.Append(" RX: ");
									sb.Append(bytes_read);
								}

							}
							else
							{
								sb.Append("DISCONNECTED");
							}
						}
						catch (ArgumentNullException) // indicates port was closed -> stop logging
						{
							// Dispose can null port between the check and the lock, and locking a
							// null reference throws ArgumentNullException, so the timer resets the
							// counters and stops itself.
							bytes_read = 0;
							bytes_sent = 0;
							_timer_status_updater.Dispose();
							return;
						}

						// Failures finding the form or setting its label are ignored; the next
						// tick tries again.
						try
						{
							MainForm f = FormsPool.GetForm<MainForm>(Formnames.MainForm);

							f.SetComLabel(sb.ToString());
						}
						catch (Exception)
						{

						}

					}, null, 2000, 2000);
			}
		}

		private void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			HandleIncomingData();
		}

		private void HandleIncomingData()
		{
			try
			{
				if (port.BytesToRead > 0)
				{
					byte[] data;
					int readCount = 0;

					lock (port)
					{
						// Reads all bytes buffered so far under the port lock, so the three
						// callers never read at once; if Read returns fewer, the array is cut to
						// the count read.
						data = new byte[port.BytesToRead];
						readCount += port.Read(data, 0, data.Length);
						if (readCount != data.Length)
						{
							byte[] shortened_data = new byte[readCount];
							Array.Copy(data, shortened_data, readCount);
							data = shortened_data;
						}
						bytes_read += readCount;
					}
					// Subscribers run on the calling thread: the serial event thread, or the send
					// thread, which in its polling path still holds the port lock.
					if (_dataReceived != null)
					{
						_dataReceived(data);
					}
					// Any received data counts as activity and pushes the timeout back.
					if (this.FlowControlEnabled && _flowcontrol_timeout_timer != null)
					{
						if (_flowcontrol_timeout_timer != null) _flowcontrol_timeout_timer.Change(FLOWCONTROL_TIMEOUT, Timeout.Infinite);
					}
				}
			}
			catch (InvalidOperationException)
			{

			}
		}

		public void Flush()
		{
			if (port != null && port.IsOpen)
			{
				lock (port)
				{
					if (port.IsOpen)
					{
						// Holding the port lock keeps the send thread from writing while the
						// output buffer drains.
						while (port.BytesToWrite > 0)
						{
							port.BaseStream.Flush();
						}
					}
				}
			}
		}

		public void StartSendingPacket(byte[] data)
		{
			// While blocked, packets are dropped without error.
			if (this.CanSend)
			{
				if (this.FlowControlEnabled)
				{
					Thread.Sleep(SEND_DELAY);
				}
				Rs232Driver.PackageData(ref data);
				lock (outbound_lock)
				{
					MakeRoom(data.Length);
					for (int i = 0; i < data.Length; i++)
					{
						outbound_stream[i + outstream_offset] = data[i];
					}
					outstream_offset += data.Length;
				}
				data_offered.Set();
			}
		}

		/// <summary>
		/// Makes room in the send queue for length more bytes; called under outbound_lock.
		/// </summary>
		private void MakeRoom(int length)
		{
			// Grows to twice the needed size, copying only the used part. Example: offset 399990
			// plus length 20 needs 400010 > 400000, so an 800020-byte array replaces it.
			if (outstream_offset + length > outbound_stream.Length)
			{
				byte[] bigger = new byte[2 * (outstream_offset + length)];
				Array.Copy(outbound_stream, bigger, outstream_offset);
				outbound_stream = bigger;
			}
		}

		private byte[] _last_package_sent = null;
		/// <summary>
		/// Requeues the last frame written under flow control, already framed so it is not wrapped
		/// again; before any such frame it only wakes the sender.
		/// </summary>
		public void RepeatLastPackage()
		{
			if (_last_package_sent != null)
			{
				lock (outbound_lock)
				{
					MakeRoom(_last_package_sent.Length);
					for (int i = 0; i < _last_package_sent.Length; i++)
					{
						outbound_stream[i + outstream_offset] = _last_package_sent[i];
					}
					outstream_offset += _last_package_sent.Length;
				}
			}
			data_offered.Set();
		}


		private void SendThread()
		{
			Thread.CurrentThread.Name = "RS232 Send thread";

			while (!_close_sender_thread)
			{
				// Waits at most 150 ms, so input polling and the close flag are checked even with
				// nothing to send.
				if (outstream_offset <= 0)
				{
					data_offered.WaitOne(150, false);
				}

				try
				{
					// Polls for input besides the DataReceived event; HandleIncomingData takes the
					// same lock again, which Monitor allows on one thread.
					lock (port) // poor workaround for problems
					{
						if (port.BytesToRead > 0)
						{
							port_DataReceived(this, null);
						}
					}
				}
				catch (System.InvalidOperationException)
				{
				}
				catch (System.ArgumentNullException)
				{
					// Dispose set port to null, so lock throws and the thread ends.
					break;
				} catch (System.NullReferenceException)
				{
					break;
				}
				catch (System.IO.IOException)
				{
					// The port is gone, e.g. its adapter was unplugged: nothing is sent any more.
					break;
				}


				byte[] data;
				lock (outbound_lock)
				{
					// Copies and empties the queue in one locked step, so callers can queue again
					// while this batch is written.
					data = new byte[outstream_offset];
					for (int i = 0; i < outstream_offset; i++)
					{
						data[i] = outbound_stream[i];
					}
					outstream_offset = 0;
				}
				if (this.FlowControlEnabled)
				{
					int i = 0;
					int start = 0;
					int stop = 0;

					// Scans for frames starting with 0xfe; the checksum is masked to 0..127, so it
					// is never taken for a marker.
					while (i < data.Length)
					{
						if (data[i] == 0xfe)
						{
							start = i;
							// Leaves i on the checksum, one past 0xff. Example: fe 01 02 ff 01 at
							// index 0 gives start 0, i 4, stop 5, a five-byte frame.
							while (data[i++] != 0xff) { }
							stop = i + 1;
							_last_package_sent = new byte[stop - start];
							for (int g = 0; g < (stop - start); g++)
							{
								_last_package_sent[g] = data[start + g];
							}
							// Changed only by AckNackReceived on another thread, or below for
							// frames that need no reply.
							acknack_status = false;
							int try_send_counter = 0;
							// Each frame is written at most 6 times, on counts 0 to 5, until
							// AckNackReceived sets acknack_status. The timeout event fires when
							// the count reaches 5 unacknowledged, before the last try.
							while (!acknack_status && try_send_counter <= 5 && !_close_sender_thread)
							{
								lock (port)
								{


									try
									{
										port.Write(data, start, stop - start);
									}
									catch
									{
										// A failed write ends this frame's tries; if the driver is
										// closing, the thread ends.
										if (_close_sender_thread) { return; }
										break;
									}
									bytes_sent += (stop - start);
								}
								// Frames whose first payload byte is 62, 63, 19 or 61 are not
								// waited on and count as acknowledged, so they are written once.
								if (data[start + 1] != 62 && data[start + 1] != 63 && data[start + 1] != 19 && data[start + 1] != 61)
								{
									// False after about 2 s without a signal; a signal with status
									// false also leaves acknack_status false, so both cases write
									// the frame again.
									if (!_waitForAck())
									{
										if (FlowControlEnabled) Engineer.EngDebug.WriteLine("Receival timed out: retrying...");
									}
								} else
								{
									acknack_status = true;
								}
								// Clears a signal that came after the wait ended, so it cannot
								// satisfy the next try.
								acknack_received.Reset();
								try_send_counter++;
								if (try_send_counter == 5 && !acknack_status) { if(this._communicationTimeOut != null) this._communicationTimeOut(this, EventArgs.Empty); }
							}
						}
						// Past the frame's checksum, or past a byte that starts no frame.
						i++;
					}
				}
				else
				{
					try
					{
						lock (port)
						{
							if(data.Length > 0)
								port.Write(data, 0, data.Length);
						}
						bytes_sent += data.Length;
					}
					catch (ObjectDisposedException)
					{
						// Adds a block so StartSendingPacket drops packets until CanSend is set
						// true again; the loop keeps running.
						this.CanSend = false;
					}
					catch (InvalidOperationException)
					{
						this.CanSend = false;
					}
				}
			}
		}

		private bool _waitForAck()
		{
			// Up to 101 waits of 20 ms, about 2 s, as i runs 0 to 100; between waits, incoming
			// data is read so the reply is handled even if the serial event is late.
			int i = 0;
			bool acknowledged = false;
			do
			{
				if (acknack_received.WaitOne(20, false))
				{
					acknowledged = true;
					break;
				}
				else
				{
					if (port != null && !_close_sender_thread && port.IsOpen && port.BytesToRead > 0)
					{
						HandleIncomingData();
					}
				}
			} while (i++ < 100);

			if (!acknowledged) { return false; }
			else
			{
				// Reset Timeout reset_timer
				try
				{
					// A timer that is already gone throws NullReferenceException, which is
					// ignored.
					_flowcontrol_timeout_timer.Change(FLOWCONTROL_TIMEOUT, Timeout.Infinite);
				}
				catch (System.NullReferenceException)
				{
				}
				return true;
			}
		}

		/////////////// ICommunication members /////////////////////

		public bool IsConnected
		{
			get 
			{
				return port != null && port.IsOpen;
			}
		}

		/// <summary>
		/// Prepare driver to be ready to send and receive messages as soon as SendPacket() is called
		/// </summary>
		public bool InitializeConnection()
		{
			bool success;
			if (port != null)
			{
				// Stops any running send thread and waits for it, since a Thread cannot be started
				// twice.
				_close_sender_thread = true;
				while (worker_sendthread != null && worker_sendthread.IsAlive)
				{
					Thread.Sleep(30);
				}
				_close_sender_thread = false;
				worker_sendthread = new Thread(new ThreadStart(SendThread));
				worker_sendthread.IsBackground = true;
				try
				{
					EngDebug.WriteLine("(Re)Initializing port " + port.PortName);
					// First close port if open
					if (port.IsOpen) { port.Close(); }

					//  Set small buffer to make sure we process data asynchronously
					port.ReadBufferSize = 32;
					// Set Read Timeout to a small number to make sure that DataReceived() is called often
					port.ReadTimeout = 10;
					// Set up interface to slow send speed
					port.WriteBufferSize = 500000;
					// SerialPort refuses buffer size changes while open, hence the close above; a
					// write that cannot finish within 1 s throws TimeoutException.
					port.WriteTimeout = 1000;
					try
					{
						port.ReceivedBytesThreshold = 1;
					}
					catch (NotImplementedException)
					{
						// Mono's SerialPort does not implement the setter; 1 is its default.
					}

					// Try to open port
					port.Open();
					port.RtsEnable = true;
					port.DtrEnable = true;
					// Removing first keeps repeated initialization from subscribing the handler
					// twice.
					port.DataReceived -= port_DataReceived;
					port.DataReceived +=new SerialDataReceivedEventHandler(port_DataReceived);
					if (!worker_sendthread.IsAlive)
					{
						worker_sendthread.Start();
					}
					success = true;

				}
				catch (System.Exception)
				{
					// On any failure, such as the port being in use, the new send thread is left
					// unstarted.
					success = false;
				}
			}
			else
			{
				System.Console.WriteLine("Could not initialize serial port");
				return false;
			}
			return success;
		}


		/// <summary>
		/// Close connection to the port, and do not attempt to reconnect
		/// </summary>
		public bool CloseConnection()
		{
			_close_sender_thread = true;
			try
			{
				if (port != null && port.IsOpen)
				{
					try
					{
						port.Close();
					}
					catch (Exception)
					{ }
				}
				// Pumps UI messages until the sender sees the flag; it may first finish an
				// acknowledgement wait of up to about 2 s.
				while (worker_sendthread.IsAlive)
				{
					Application.DoEvents();
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Ignored unless flow control is on; true ends the tries for the current frame, false
		/// makes the sender write it again.
		/// </summary>
		public void AckNackReceived(bool status)
		{
			if (this.FlowControlEnabled)
			{
				this.acknack_status = status;
				this.acknack_received.Set();
			}
		}

		private Timer _flowcontrol_timeout_timer = null;
		private Timer _timer_status_updater = null;
		volatile private bool acknack_status = false;

		/// <summary>
		/// Frames a payload as 0xfe, payload, 0xff, checksum; the checksum sums the start marker
		/// and payload, not 0xff, masked to 7 bits. Example: payload 01 02 gives 254+1+2=257, 257
		/// &amp; 0x7f = 1, so fe 01 02 ff 01.
		/// </summary>
		public static void PackageData(ref byte[] data)
		{
			// Add PackageInfo
			byte[] payload = data;
			data = new byte[payload.Length + 3];
			data[0] = 0xfe;
			data[data.Length - 2] = 0xff;
			for (int i = 1; i < data.Length - 2; i++)
			{
				data[i] = payload[i - 1];
			}
			// Add Checksum
			int length = data.Length - 2;

			int checksum = 0;

			for (int i = 0; i < length; i++)
			{
				checksum += data[i];
			}
			byte checksum8 = (byte)(checksum & 0x7f);

			data[data.Length - 1] = checksum8;
		}

		private DataReceivedHandler _dataReceived;
		private EventHandler _communicationTimeOut;

		#region IDisposable Members

		public void Dispose()
		{
			// With the flag set and port nulled below, the send thread fails to lock port and
			// exits; Dispose does not wait for it.
			this._close_sender_thread = true;
			this.UnhookTimeout();
			if (_flowcontrol_timeout_timer != null) _flowcontrol_timeout_timer.Dispose();
			if (_timer_status_updater != null)
			{
				// Its last word on the status bar, which another driver may take over.
				_timer_status_updater.Dispose();
				FormsPool.GetForm<MainForm>(Formnames.MainForm).SetComLabel("DISCONNECTED");
			}
			if (port != null)
			{
				lock (port)
				{
					if (port != null && port.IsOpen)
					{
						port.Close();
					} }
				port = null;
			}
		}

		#endregion

		public void SendPacket(byte[] data)
		{
			StartSendingPacket(data);
		}

	}

}
