// Stand-in for a Thai ID card's contents: the ATR and the data blocks, as bytes.
using System.Collections.Generic;
using System.IO;

namespace VirtualCard
{
    /// <summary>
    /// A card image. Its file holds the ATR and then each block, every one as a 2-byte
    /// big-endian length followed by the bytes.
    /// </summary>
    public class CardImage
    {
        public readonly byte[] Atr;
        public readonly List<byte[]> Blocks;

        public CardImage(byte[] atr, params byte[][] blocks)
        {
            Atr = atr;
            Blocks = new List<byte[]>(blocks);
        }

        public static CardImage Load(string path)
        {
            List<byte[]> parts = new List<byte[]>();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                    parts.Add(reader.ReadBytes(reader.ReadByte() << 8 | reader.ReadByte()));
            }
            byte[] atr = parts[0];
            parts.RemoveAt(0);
            return new CardImage(atr, parts.ToArray());
        }
    }
}
