/*
 * Reads one Thai ID card through the reader object that ThaiCardFactory returns, prints the
 * citizen fields that SmartCard.getThaiIDCardInfo parses from it, then prints a few raw fields
 * read straight from the same reader and writes the card photo to a file. Each of these steps
 * reads through the one reader object, so it is closed only at the end, after the photo has been
 * taken.
 */
using System;
using System.Globalization;
using System.IO;
using com.idcard.card;
using com.idcard.data;

// Reads the Thai ID card in the first reader, prints it and saves its photo.
// Argument, optional: the photo's file name.
class Program
{
    static void Main(string[] args)
    {
        // The first argument, when given, names the photo file; otherwise photo.jpg is written to
        // the working directory.
        string photoPath = args.Length > 0 ? args[0] : "photo.jpg";
        // The Thai date is formatted with this culture, while the English dates fall back to the
        // process's current culture.
        CultureInfo thai = new CultureInfo("th-TH");
        ThaiCardData card = ThaiCardFactory.getCardDataReader();
        ThaiCitizenData citizen = SmartCard.getThaiIDCardInfo(card);

        Console.WriteLine("ID number:     " + citizen.CitizenIdNumber);
        Console.WriteLine("Name (Thai):   " + citizen.CitizenNameThai.FullName);
        Console.WriteLine("Name (Eng):    " + citizen.CitizenNameEnglish.FullName);
        Console.WriteLine("Sex:           " + citizen.Sex.getSexString());
        Console.WriteLine("Date of birth: " + citizen.DateOfBirth.getThaiDate().ToString("yyyy-MM-dd", thai)
            + " / " + citizen.DateOfBirth.getEnglishDate().ToString("yyyy-MM-dd"));
        Console.WriteLine("Address:       " + citizen.Address.AddressLine1);
        Console.WriteLine("               " + citizen.Address.AddressLine2);
        Console.WriteLine("Issued:        " + citizen.CardIssueDate.getEnglishDate().ToString("yyyy-MM-dd"));
        Console.WriteLine("Expires:       " + citizen.CardExpiryDate.getEnglishDate().ToString("yyyy-MM-dd"));
        Console.WriteLine("Issue place:   " + citizen.CardIssuePlace.Trim());
        // These four values come from the reader itself rather than from the parsed
        // ThaiCitizenData.
        Console.WriteLine("Card version:  " + card.getCardVersionNumber());
        Console.WriteLine("Type code:     " + card.getCardTypeCode());
        Console.WriteLine("Issuer code:   " + card.getIssuerCode());
        Console.WriteLine("Request no.:   " + card.getIssuerRequestNo());

        // The photo is read in a second pass over the same reader, after the citizen fields.
        byte[] photo = SmartCard.getThaiIDCardPictureOnly(card);
        File.WriteAllBytes(photoPath, photo);
        Console.WriteLine("Photo:         {0} ({1} bytes)", photoPath, photo.Length);
        ((ThaiCardData26MImpl)card).close();
    }
}
