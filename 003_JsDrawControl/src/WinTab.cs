using System;
using System.Runtime.InteropServices;

namespace JsDrawControl
{
    //  WTInfo(uCategory, ...)
    //  WTOpen(hWnd, lpLogContext, fEnable)
    //              WTInfoにわたすNumber、デバイスの種類に関するもの
    public class WinTab
    {
        //              LOGCONTEXTの最大の長さ
        public const int LCNAMELEN = 40;
        //              Qにいれるパケットで必ずあるもの
        public const uint PACKETDATA = (PK_CURSOR | PK_BUTTONS | PK_X | PK_Y | PK_NORMAL_PRESSURE | PK_ORIENTATION);
        /// <summary>
        /// Only the button field is reported relative; every other field in PACKETDATA stays
        /// absolute, and each PACKETMODE bit must also be set in PACKETDATA.
        /// </summary>
        public const uint PACKETMODE = (PK_BUTTONS);
        /// <summary>
        /// Queue depth asked of the driver and the length of PACKETS.Values; the two must stay
        /// equal or WTPacketsGet could write past the marshalled array.
        /// </summary>
        public const int NPACKETQSIZE = 32;
        //None
        //  INDEX TYPES - WTInfo(category, index, lpOutput)
        public const uint WTI_NONE = 0;
        //インターフェイスに関する情報
        public const uint WTI_INTERFACE = 1;
        //ステータスに関する情報
        public const uint WTI_STATUS = 2;
        /// <summary>
        /// Default digitizing context; WTI_DEFSYSCTX below is the system-cursor context that
        /// JsPenTab.Open starts from.
        /// </summary>
        public const uint WTI_DEFCONTEXT = 3;
        public const uint WTI_DEFSYSCTX = 4;
        //WTInfoのNumberの値
        //デバイスの種類を返す
        public const uint WTI_DEVICES = 100;
        //デバイスのそれぞれのカーソルに関する情報(WTI_CURSOR＋ｎ)
        public const uint WTI_CURSORS = 200;
        /// <summary>
        /// Category bases step by 100; a cursor or device is read at base plus its index.
        /// </summary>
        public const uint WTI_EXTENSIONS = 300;

        public const uint WTI_DDCTXS = 400;
        public const uint WTI_DSCTXS = 500;

        //  OPTION FLAGS - output uOptions LOGCONTEXT style options
        //  WTInfo(WTI_DEFCONTEXT or WTI_DEFSYSCTX, ...)

        public const uint CXO_SYSTEM = 0x0001;
        /// <summary>
        /// Context option bits are ORed into lcOptions, and each constant must keep its single-bit
        /// value.
        /// </summary>
        public const uint CXO_PEN = 0x0002;
        public const uint CXO_MESSAGES = 0x0004;

        public const uint CXO_MARGIN = 0x8000;
        public const uint CXO_MGNINSIDE = 0x4000;
        public const uint CXO_CSRMESSAGES = 0x0008;

        //  PACKET DATA DEFINITIONS

        public const uint PK_CONTEXT = 0x0001;
        /// <summary>
        /// Packet field bits; the PACKET struct below must list fields in this bit order for
        /// exactly the bits set in PACKETDATA.
        /// </summary>
        public const uint PK_STATUS = 0x0002;
        public const uint PK_TIME = 0x0004;
        public const uint PK_CHANGED = 0x0008;
        public const uint PK_SERIAL_NUMBER = 0x0010;
        public const uint PK_CURSOR = 0x0020;
        public const uint PK_BUTTONS = 0x0040;

        public const uint PK_X = 0x0080;
        public const uint PK_Y = 0x0100;
        public const uint PK_Z = 0x0200;

        public const uint PK_NORMAL_PRESSURE = 0x0400;
        public const uint PK_TANGENT_PRESSURE = 0x0800;
        public const uint PK_ORIENTATION = 0x1000;
        public const uint PK_ROTATION = 0x2000;	/* 1.1 */

        /// <summary>
        /// Every import binds to Wintab32.dll at first call; if the DLL is absent that call throws
        /// DllNotFoundException, so check JsPenTab.IsValid first.
        /// </summary>
        [DllImport("Wintab32.dll")]
        public static extern uint WTInfo(uint wCategory, uint nIndex, ref LOGCONTEXT lpOutput);
        [DllImport("Wintab32.dll")]
        public static extern bool WTClose(uint hCtx );
        [DllImport("Wintab32.dll")]
        public static extern uint WTOpen(IntPtr hWnd, ref LOGCONTEXT lpOutput, bool fEnable);
        [DllImport("Wintab32.dll")]
        public static extern bool WTQueueSizeSet(uint nCtx, Int32 nPkts);
        [DllImport("Wintab32.dll")]
        public static extern bool WTOverlap(uint nCtx, bool fToTop);

        /// <summary>
        /// Returns the number of packets copied, which is never more than cMaxPkts.
        /// </summary>
        [DllImport("Wintab32.dll")]
        public static extern Int32 WTPacketsGet( uint nCtx, Int32 cMaxPkts, ref PACKETS lpPkts);

        /// <summary>
        /// Field order and sizes must match the native context layout exactly, since the struct is
        /// passed by reference to WTInfo and WTOpen.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct LOGCONTEXT
        {
            // LOGCONTEXT defn
            [ MarshalAs(UnmanagedType.ByValArray,SizeConst = LCNAMELEN)]
            public byte[] lcName;                /* NUL-terminated */
            public uint lcOptions;
            public uint lcStatus;
            public uint lcLocks;
            public uint lcMsgBase;
            public uint lcDevice;
            public uint lcPktRate;              /* Maximum (rest)/second (moving) */
            public uint lcPktData;              /* set of PK_*.  A bit in lcPktData is 
                                          set iff the corresponding bit in lcPktMode is set,
                                          lcPktData &lcPktMode == lcPktData */
            public uint lcPktMode;              /* 0=all absolute, 1=all relative, per-bit operation */
            public uint lcMoveMask;
            public uint lcBtnDnMask;
            public uint lcBtnUpMask;

            public int lcInOrgX;     /* input area - these may be given negative values */
            public int lcInOrgY;
            public int lcInOrgZ;
            public int lcInExtX;
            public int lcInExtY;
            public int lcInExtZ;

            public int lcOutOrgX;    /* output area in output_device_index (points) */
            public int lcOutOrgY;
            public int lcOutOrgZ;
            public int lcOutExtX;
            public int lcOutExtY;
            public int lcOutExtZ;

            public int lcSensX;      /* sensitivity */
            public int lcSensY;
            public int lcSensZ;

            public int lcSysMode;        /* 0=absolute, 1=relative, LONG in 1.0    */
            public int lcSysOrgX;        /* initial system position (points) LONG in 1.0     */
            public int lcSysOrgY;
            public int lcSysExtX;        /* system ext of LC_INOUTREL LONG in 1.0            */
            public int lcSysExtY;
            public int lcSysSensX;       /* fixed-point; 1.0 = normal; LONG in 1.0     */
            public int lcSysSensY;       /* sensitivity is a factor of input units:
                             1 == one output unit/input unit */
        }


        /// <summary>
        /// Angles are in tenths of a degree, so 900 means 90 degrees.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ORIENTATION
        {
            public int orAzimuth;    /* degrees (1/10), polar about z axis; NegXAxis=0; 1.2*/
            public int orAltitude;   /* degrees (1/10), altitude; towards tablet surface = 900; lift=-900;1.2*/
            public int orTwist;      /* degrees (1/10), Clockwise=900, CounterClockwise=-900; 1.2*/
        }

        /// <summary>
        /// Holds exactly the PACKETDATA fields, cursor, buttons, X, Y, pressure and orientation, in
        /// bit order; changing PACKETDATA requires changing this struct too.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PACKET
        {
            public uint pkCursor;
            public uint pkButtons;
            public int pkX;
            public int pkY;
            public int pkNormalPressure;
            public ORIENTATION pkOrientation;


        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PACKETS
        {
            /// <summary>
            /// The fixed length equals NPACKETQSIZE so that one WTPacketsGet call can fill it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = NPACKETQSIZE)]
            public PACKET[] Values;
        }
    }
}
