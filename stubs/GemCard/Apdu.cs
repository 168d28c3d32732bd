// Stand-in for GemCard's APDU classes: command layout, parameter updates and reply split.
using System;
using System.Collections.Generic;

namespace GemCard
{
    /// <summary>Values to change in a command; only those that were set are applied.</summary>
    public class APDUParam
    {
        private byte p1, p2, le;
        private byte[] data;
        internal bool HasP1, HasP2, HasLe, HasData;

        public byte P1 { get { return p1; } set { p1 = value; HasP1 = true; } }
        public byte P2 { get { return p2; } set { p2 = value; HasP2 = true; } }
        public byte Le { get { return le; } set { le = value; HasLe = true; } }
        public byte[] Data { get { return data; } set { data = value; HasData = true; } }

        public void Reset()
        {
            p1 = p2 = le = 0;
            data = null;
            HasP1 = HasP2 = HasLe = HasData = false;
        }
    }

    public class APDUCommand
    {
        private readonly byte cla, ins;
        private byte p1, p2, le;
        private byte[] data;

        public APDUCommand(byte cla, byte ins, byte p1, byte p2, byte[] data, byte le)
        {
            this.cla = cla;
            this.ins = ins;
            this.p1 = p1;
            this.p2 = p2;
            this.data = data;
            this.le = le;
        }

        public void Update(APDUParam param)
        {
            if (param.HasP1) p1 = param.P1;
            if (param.HasP2) p2 = param.P2;
            if (param.HasLe) le = param.Le;
            if (param.HasData) data = param.Data;
        }

        /// <summary>CLA INS P1 P2, then Lc and the data where there is data, else Le where it is set.</summary>
        public byte[] ToBytes()
        {
            List<byte> bytes = new List<byte> { cla, ins, p1, p2 };
            if (data != null && data.Length > 0)
            {
                bytes.Add((byte)data.Length);
                bytes.AddRange(data);
            }
            else if (le != 0)
            {
                bytes.Add(le);
            }
            return bytes.ToArray();
        }

        public override string ToString()
        {
            return BitConverter.ToString(ToBytes());
        }
    }

    /// <summary>A reply APDU: the data, then the two status bytes.</summary>
    public class APDUResponse
    {
        public readonly byte[] Data;
        public readonly byte SW1, SW2;

        public APDUResponse(byte[] reply)
        {
            if (reply.Length < 2)
                throw new ArgumentException("A reply needs at least the two status bytes");
            Data = new byte[reply.Length - 2];
            Array.Copy(reply, Data, Data.Length);
            SW1 = reply[reply.Length - 2];
            SW2 = reply[reply.Length - 1];
        }

        public ushort Status
        {
            get { return (ushort)(SW1 << 8 | SW2); }
        }

        public override string ToString()
        {
            return "SW " + Status.ToString("X4") + ", data " + BitConverter.ToString(Data);
        }
    }
}
