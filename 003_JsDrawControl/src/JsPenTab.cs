/*
 * Wraps a WinTab tablet context for one window. Open fills the default system context, names it
 * after the window handle, asks for cursor, button, position, pressure and orientation packets
 * mapped onto the union of all screens, and opens it with a queue of NPACKETQSIZE packets.
 * ReadPacket copies up to that many queued packets into Packets and stores how many arrived in
 * PacketCount; Close or Dispose release the context. IsValid only checks that the tablet DLL
 * exists in the system folder, so callers can test it before Open.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace JsDrawControl
{
    public class JsPenTab : IDisposable
    {
        protected UInt32 _hctx;
        protected WinTab.PACKETS _packets;
        protected int _packetCount;

        public JsPenTab()
        {
            _hctx = 0;
            _packets = new WinTab.PACKETS();
            _packetCount = 0;
        }

        public WinTab.PACKETS Packets
        {
            get { return _packets; }
        }

        public int PacketCount
        {
            get { return _packetCount; }
        }

        public void Open(IntPtr hWnd)
        {
            WinTab.LOGCONTEXT wtlc = new WinTab.LOGCONTEXT();

            UInt32 err = WinTab.WTInfo(WinTab.WTI_DEFSYSCTX, 0, ref wtlc);

            string str = String.Format("WinTab {0}", hWnd.ToString("X"));
            byte[] name = Encoding.ASCII.GetBytes(str);
            Array.Copy(name, wtlc.lcName, name.Length);

            wtlc.lcPktData = WinTab.PACKETDATA;
            wtlc.lcPktMode = WinTab.PACKETMODE;
            wtlc.lcMoveMask = WinTab.PACKETDATA;
            wtlc.lcBtnUpMask = wtlc.lcBtnDnMask;

            Rectangle rect = Rectangle.Empty;
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                rect = Rectangle.Union(rect, Screen.AllScreens[i].Bounds);
            }

            wtlc.lcOutOrgX = rect.Left;
            wtlc.lcOutExtX = rect.Width;
            wtlc.lcOutOrgY = rect.Top;
            // A negative Y output extent flips the Y axis so tablet coordinates grow downward like
            // screen coordinates.
            wtlc.lcOutExtY = -rect.Height;

            _hctx = WinTab.WTOpen(hWnd, ref wtlc, true);
            if (_hctx != 0)
            {
                // The queue size is set only when the open succeeded; on failure _hctx stays 0 and
                // ReadPacket does nothing.
                WinTab.WTQueueSizeSet(_hctx, WinTab.NPACKETQSIZE);
            }
        }

        public void Close()
        {
            if(_hctx!=0)
            {
                // Resets _hctx so that a later Dispose or ReadPacket does not use the closed handle.
                WinTab.WTClose( _hctx );
                _hctx = 0;
            }
        }

        public bool IsValid()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "Wintab32.dll");

            return File.Exists(dir);
        }

        public void ReadPacket()
        {
            if (_hctx != 0 )
                _packetCount = WinTab.WTPacketsGet(_hctx, WinTab.NPACKETQSIZE, ref _packets);
        }

        #region IDisposable メンバ

        protected bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize( this );
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if( _hctx !=0)
                    { 
                        WinTab.WTClose( _hctx);
                    }
                }
                _hctx=0;
            }
            // With disposing false the handle is cleared without WTClose; disposed is set on every
            // call.
            disposed = true;
        }
        #endregion
    }



}
