// Stand-in for a Thai ID card: connects to the virtual reader driver of pcscd (vpcd) and
// answers as the card's applet from a card image.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace VirtualCard
{
    public class Card : IDisposable
    {
        public static readonly string Host = ConfigurationManager.AppSettings["VpcdHost"] ?? "127.0.0.1";
        public static readonly int Port = int.Parse(ConfigurationManager.AppSettings["VpcdPort"] ?? "35963");

        private static readonly byte[] Aid = { 0xA0, 0x00, 0x00, 0x00, 0x54, 0x48, 0x00, 0x01 };

        private readonly CardImage image;
        private TcpClient client;
        private Thread thread;
        private bool selected;
        private byte[] pending;

        public Card(CardImage image)
        {
            this.image = image;
        }

        /// <summary>Inserts the card: connects to the reader and answers it on a background thread.</summary>
        public void Insert(string host, int port)
        {
            client = new TcpClient(host, port);
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        /// <summary>Waits until the reader or the card closes the connection.</summary>
        public void WaitUntilRemoved()
        {
            thread.Join();
        }

        private void Serve()
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] message;
                while ((message = Receive(stream)) != null)
                {
                    // A one-byte message is a vpcd control code: 4 asks for the ATR, and the
                    // others (power off, power on, reset) get no reply. In this stub those others
                    // only clear the applet selection and leave any pending response in place,
                    // whereas a real card that loses power or is reset keeps none of its session
                    // state.
                    if (message.Length != 1)
                        Send(stream, Answer(message));
                    else if (message[0] == 4)
                        Send(stream, image.Atr);
                    else
                        selected = false;
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static byte[] Receive(NetworkStream stream)
        {
            byte[] header = ReadExactly(stream, 2);
            return header == null ? null : ReadExactly(stream, header[0] << 8 | header[1]);
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                    return null;
            return buffer;
        }

        private static void Send(NetworkStream stream, byte[] message)
        {
            stream.Write(new[] { (byte)(message.Length >> 8), (byte)message.Length }, 0, 2);
            stream.Write(message, 0, message.Length);
        }

        /// <summary>The reply APDU to a command APDU.</summary>
        public byte[] Answer(byte[] apdu)
        {
            if (apdu.Length < 4)
                return Status(0x67, 0x00);
            byte[] data = apdu.Length > 5 ? apdu.Skip(5).Take(apdu[4]).ToArray() : new byte[0];
            if (apdu[0] == 0x00 && apdu[1] == 0xA4 && apdu[2] == 0x04)
            {
                selected = data.SequenceEqual(Aid);
                pending = selected ? Aid : null;
                return selected ? Status(0x61, (byte)Aid.Length) : Status(0x6A, 0x82);
            }
            if (apdu[0] == 0x80 && apdu[1] == 0xB0 && data.Length == 2)
            {
                if (!selected)
                    return Status(0x69, 0x85);
                int offset = apdu[2] << 8 | apdu[3];
                if (data[0] >= image.Blocks.Count || offset + data[1] > image.Blocks[data[0]].Length)
                    return Status(0x6B, 0x00);
                pending = image.Blocks[data[0]].Skip(offset).Take(data[1]).ToArray();
                return Status(0x61, data[1]);
            }
            if (apdu[0] == 0x00 && apdu[1] == 0xC0 && pending != null)
            {
                int length = apdu.Length == 5 && apdu[4] != 0 ? Math.Min(apdu[4], pending.Length) : pending.Length;
                byte[] reply = pending.Take(length).Concat(Status(0x90, 0x00)).ToArray();
                pending = null;
                return reply;
            }
            return Status(0x6D, 0x00);
        }

        private static byte[] Status(byte sw1, byte sw2)
        {
            return new[] { sw1, sw2 };
        }

        /// <summary>Removes the card from the reader.</summary>
        public void Dispose()
        {
            client.Close();
            thread.Join();
        }
    }
}
