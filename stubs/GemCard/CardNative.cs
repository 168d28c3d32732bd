// Stand-in for GemCard's CardNative: a card connection through PC/SC, handed on to pcsclite.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GemCard
{
    public enum SHARE { Shared = 2 }

    public enum PROTOCOL { T0 = 1 }

    public enum DISCONNECT { Unpower = 2 }

    public enum SCARD_ATTR_VALUE { ATR_STRING = 0x00090303 }

    public class CardNative
    {
        // pcsclite on 64-bit Linux: DWORD and LONG are C longs, as are context and card handles.
        private const string Library = "libpcsclite.so.1";
        private const int ScopeSystem = 2;
        private const uint NoReadersAvailable = 0x8010002E;

        [StructLayout(LayoutKind.Sequential)]
        private struct IoRequest
        {
            public IntPtr Protocol;
            public IntPtr PciLength;
        }

        [DllImport(Library)]
        private static extern IntPtr SCardEstablishContext(IntPtr scope, IntPtr reserved1, IntPtr reserved2, out IntPtr context);

        [DllImport(Library)]
        private static extern IntPtr SCardReleaseContext(IntPtr context);

        [DllImport(Library)]
        private static extern IntPtr SCardListReaders(IntPtr context, string groups, byte[] readers, ref IntPtr length);

        [DllImport(Library)]
        private static extern IntPtr SCardConnect(IntPtr context, string reader, IntPtr share, IntPtr protocols, out IntPtr card, out IntPtr activeProtocol);

        [DllImport(Library)]
        private static extern IntPtr SCardTransmit(IntPtr card, ref IoRequest sendPci, byte[] send, IntPtr sendLength, IntPtr receivePci, byte[] receive, ref IntPtr receiveLength);

        [DllImport(Library)]
        private static extern IntPtr SCardStatus(IntPtr card, byte[] reader, ref IntPtr readerLength, out IntPtr state, out IntPtr protocol, byte[] atr, ref IntPtr atrLength);

        [DllImport(Library)]
        private static extern IntPtr SCardDisconnect(IntPtr card, IntPtr disposition);

        private IntPtr context = IntPtr.Zero;
        private IntPtr card = IntPtr.Zero;
        private IntPtr protocol = IntPtr.Zero;

        private static void Check(IntPtr result, string call)
        {
            if (result != IntPtr.Zero)
                throw new Exception(call + " failed: 0x" + ((uint)result.ToInt64()).ToString("X8"));
        }

        private IntPtr Context()
        {
            if (context == IntPtr.Zero)
                Check(SCardEstablishContext((IntPtr)ScopeSystem, IntPtr.Zero, IntPtr.Zero, out context), "SCardEstablishContext");
            return context;
        }

        /// <summary>True where PC/SC lists no reader; any other failure throws.</summary>
        private static bool NoReaders(IntPtr result)
        {
            if ((uint)result.ToInt64() == NoReadersAvailable)
                return true;
            Check(result, "SCardListReaders");
            return false;
        }

        /// <summary>The readers PC/SC lists, or null where it lists none.</summary>
        public string[] ListReaders()
        {
            IntPtr length = IntPtr.Zero;
            if (NoReaders(SCardListReaders(Context(), null, null, ref length)))
                return null;
            byte[] names = new byte[length.ToInt64()];
            if (NoReaders(SCardListReaders(Context(), null, names, ref length)))
                return null;
            return Encoding.ASCII.GetString(names, 0, (int)length.ToInt64()).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void Connect(string reader, SHARE share, PROTOCOL protocols)
        {
            Check(SCardConnect(Context(), reader, (IntPtr)(int)share, (IntPtr)(int)protocols, out card, out protocol), "SCardConnect");
        }

        public APDUResponse Transmit(APDUCommand command)
        {
            byte[] send = command.ToBytes();
            byte[] receive = new byte[258];
            IntPtr length = (IntPtr)receive.Length;
            IoRequest pci = new IoRequest { Protocol = protocol, PciLength = (IntPtr)Marshal.SizeOf(typeof(IoRequest)) };
            Check(SCardTransmit(card, ref pci, send, (IntPtr)send.Length, IntPtr.Zero, receive, ref length), "SCardTransmit");
            byte[] reply = new byte[length.ToInt64()];
            Array.Copy(receive, reply, reply.Length);
            return new APDUResponse(reply);
        }

        /// <summary>The card's attribute; the ATR, the one attribute asked for, comes from the card status.</summary>
        public byte[] GetAttribute(SCARD_ATTR_VALUE attribute)
        {
            // The attribute argument is ignored here: every call returns the ATR taken from
            // SCardStatus, whereas PC/SC reads card attributes through SCardGetAttrib.
            byte[] reader = new byte[256], atr = new byte[33];
            IntPtr readerLength = (IntPtr)reader.Length, atrLength = (IntPtr)atr.Length, state, activeProtocol;
            Check(SCardStatus(card, reader, ref readerLength, out state, out activeProtocol, atr, ref atrLength), "SCardStatus");
            Array.Resize(ref atr, (int)atrLength.ToInt64());
            return atr;
        }

        /// <summary>Ends the card connection and the PC/SC context.</summary>
        public void Disconnect(DISCONNECT disposition)
        {
            Check(SCardDisconnect(card, (IntPtr)(int)disposition), "SCardDisconnect");
            card = IntPtr.Zero;
            SCardReleaseContext(context);
            context = IntPtr.Zero;
        }
    }
}
