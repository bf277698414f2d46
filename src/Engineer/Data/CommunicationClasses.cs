using Engineer.Data.ValueTypes;
using Engineer.Data.General;
using Engineer.Data.Presets;
using Engineer.Data.OutputData;

namespace Engineer.Data
{
    /// <summary>
    /// Byte codes sent to and received from the device, plus the packet framing bytes. Every value
    /// here is distinct: codes sent to the device lie below 0x40, and codes it sends back lie from
    /// 0x40 to 0x55.
    /// </summary>
    internal class CommunicationClasses {
            /* Commands 'To Engineer' */
            #region to engineer functions
            public const byte FILTER = 0x03;
            /// <summary>
            /// These codes are not in declaration order. A new code must not reuse any value
            /// already in this class.
            /// </summary>
            public const byte WORKSPACE_DOWNSYNC = 0x01; //write filter params to focus preset
            public const byte PRESET_DOWNSYNC = 0x02; //trigger DSP to send save data

            public const byte STORE_PASSWORD = 0x04;
            public const byte REQUEST_PASSWORD = 0x05;
            public const byte LIMITER = 0x07;
            public const byte BASSCREATOR = 0x08;

            public const byte LEVELER = 0x09;
            public const byte DEQ_HIGH = 0x0A;
            public const byte DEQ_LOW = 0x0B;
            public const byte GAIN = 0x0C;
            public const byte STORE = 0x0D; //store active preset in flash
            public const byte REQUEST_PRESET = 0x0E;
            public const byte CROSSOVER = 0x0F;
            public const byte AUTOCATCH = 0x10; //only for desync use
            public const byte DELAY = 0x11;
            public const byte PHASE = 0x12;

            public const byte VISUAL_KEEPALIVE = 0x13;

            public const byte SYNC_START = 0x14;
            public const byte SYNC_STOP = 0x15;

            //Scheduler functions
            public const byte SCHEDULER_EVENT = 0x16;

            public const byte MATRIX_MUTE = 0x17;

            public const byte SET_TIME = 0x18;
            public const byte GET_TIME = 0x19;

            public const byte ZONE_SELECT = 0x1C;    //(contains: filter data, zone nr (0/1) and focus note
            /// <summary>
            /// The device answers an erase with an acknowledge only, so no other data comes back.
            /// </summary>
            public const byte PRESET_ERASE = 0x1D;   //(contains: preset index & write to flash command, Engineer's acknowledge only)

            public const byte LINK_CHANNEL = 0x1F;

            //start of the down sync
            public const byte GET_PROJECT_DATA = 0x20;
            /// <summary>
            /// Sent between GET_PROJECT_DATA and STORE_IN_FLASH during a down-sync.
            /// </summary>
            public const byte WRITE_STRING = 0x21;
            public const byte WRITE_PRESET_DATA = 0x22;
            public const byte STORE_IN_FLASH = 0x23;
            //end of the down sync
            public const byte AUTOCATCH_DATA = 0x24;

            // set daylight saving in the dsp
            public const byte SET_DAYLIGHT_SAVING = 0x28;

            // set standard time in the dsp
            public const byte SET_STANDARD_TIME = 0x29;

            // retrieve daylight saving from the dsp
            public const byte GET_DAYLIGHT_SAVING = 0x2A;

            // retrieve standard time from the dsp
            public const byte GET_STANDARD_TIME = 0x2B;

            public const byte ENGINEER_FLASH_BUSY = 0x38; // flash lock

            // request firmware version
            public const byte REQUEST_FIRMWARE_VERSION = (byte)0x3B;
            public const byte DOWNSYN_SCHEDULER = (byte)0x3D;

            /// <summary>
            /// ACK and NACK are replies, not requests. They sit at the top of the to-device range.
            /// </summary>
            public const byte ACK = (byte)0x3E; //acknowledge byte - reply on write-events
            public const byte NACK = (byte)0x3F; //fault acknowledge byte

            /* Commands 'From Engineer' */
            public const byte VIS_VU = (byte)0x40;
            public const byte VIS_ENGINEER = (byte)0x41;
            public const byte VIS_LIMITER = (byte)0x42;
            public const byte VIS_ENGINEER_CORRECTION_MARKERS = (byte)0x43;

            // request preset check
            public const byte PRESET_INVALID = 0x44;
            public const byte END_OF_PRESET = (byte)0x55;

            #endregion

            /* Various non-command identifiers */
            #region Identifiers

            public const byte DOWNSYNC_START_BYTE = (byte)0xFB; //Not a command, but a header to mark the start of a downsync
            /// <summary>
            /// The framing bytes lie above every command code here, so a command byte never equals
            /// a start or stop marker.
            /// </summary>
            public const byte INCOMING_START_BYTE = (byte)0xFC; //start-of-packet identifier
            public const byte INCOMING_STOP_BYTE = (byte)0xFD; //end-of-packet identifier
            #endregion
    }
}
