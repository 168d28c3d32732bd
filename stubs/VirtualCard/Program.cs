// Stand-in for a Thai ID card: puts the card image given as argument into the virtual reader.
using System;

namespace VirtualCard
{
    static class Program
    {
        static void Main(string[] args)
        {
            Card card = new Card(CardImage.Load(args[0]));
            card.Insert(Card.Host, Card.Port);
            Console.WriteLine("Card inserted at {0}:{1}; stop the program to remove it.", Card.Host, Card.Port);
            card.WaitUntilRemoved();
        }
    }
}
