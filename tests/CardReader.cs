using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using GemCard;
using VirtualCard;

/// <summary>Puts card images into the virtual reader and takes them out, waiting until PC/SC sees it.</summary>
static class CardReader
{
    public static readonly Encoding Thai = Encoding.GetEncoding(874);

    public static CardImage Sample()
    {
        return CardImage.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sample-card.img"));
    }

    /// <summary>The sample's fields in the 12M layout: block 1 with version 0001, block 0 with version 0002 and a short address.</summary>
    public static CardImage TwelveM(string address)
    {
        CardImage sample = Sample();
        byte[] fields = sample.Blocks[0];
        Encoding.ASCII.GetBytes("0001").CopyTo(fields, 0);
        byte[] block0 = Encoding.ASCII.GetBytes("0002").Concat(Thai.GetBytes(address.PadRight(150))).ToArray();
        return new CardImage(sample.Atr, block0, fields);
    }

    public static Card Insert(CardImage image)
    {
        Card card = new Card(image);
        card.Insert(Card.Host, Card.Port);
        WaitUntilPresent(true);
        return card;
    }

    public static void Remove(Card card)
    {
        card.Dispose();
        WaitUntilPresent(false);
    }

    private static void WaitUntilPresent(bool present)
    {
        for (int i = 0; i < 100 && Present() != present; i++)
            Thread.Sleep(100);
    }

    private static bool Present()
    {
        CardNative native = new CardNative();
        try
        {
            native.Connect(native.ListReaders()[0], SHARE.Shared, PROTOCOL.T0);
            native.Disconnect(DISCONNECT.Unpower);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
