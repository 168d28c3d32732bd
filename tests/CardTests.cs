/*
 * Runs the card-reading library against the virtual card. Each test puts a card image into the
 * reader through CardReader, opens a reader object with ThaiCardFactory.getCardDataReader and
 * reads fields. It then closes that object before taking the card out. The reader is shared, so
 * every test must remove its card again, and ReaderWithoutACardFailsToOpenASession depends on none
 * being left in. xUnit runs the tests of one class one after another, which keeps these insertions
 * from overlapping.
 */
using System;
using com.idcard.card;
using com.idcard.data;
using GemCard;
using VirtualCard;
using Xunit;

public class CardTests
{
    const string ShortAddress = "12 หมู่ 3#ตรอกสั้น##ถนนสั้น#ตำบลสั้น#อำเภอสั้น#จังหวัดสั้น";

    /// <summary>
    /// Closing and removing sit in finally, so a read that throws still frees the reader for the
    /// next test; the data object is closed before the card is pulled.
    /// </summary>
    static T WithCard<T>(CardImage image, Func<ThaiCardData, T> read)
    {
        Card card = CardReader.Insert(image);
        ThaiCardData data = ThaiCardFactory.getCardDataReader();
        try
        {
            return read(data);
        }
        finally
        {
            ((ThaiCardData26MImpl)data).close();
            CardReader.Remove(card);
        }
    }

    [Fact]
    public void SessionSelectsTheAppletAndPicksThe26MReaderFromVersion3()
    {
        // Every value is taken and the card removed before any assert, so a failing assert cannot
        // leave the card inserted; the session's own connection is dropped with Unpower before
        // getCardDataReader opens another.
        Card card = CardReader.Insert(CardReader.Sample());
        ThaiCardSession session = SmartCard.initThaiCardMOIApplet();
        session.getCardNative().Disconnect(DISCONNECT.Unpower);
        ThaiCardData data = ThaiCardFactory.getCardDataReader();
        ((ThaiCardData26MImpl)data).close();
        CardReader.Remove(card);

        Assert.Equal("0003", session.getCardVersionNumber());
        Assert.Equal("3b6800004944434152443031", session.getATR());
        Assert.IsType<ThaiCardData26MImpl>(data);
    }

    [Fact]
    public void VersionBelow3PicksThe12MReaderWithFieldsInBlock1AndAddressInBlock0()
    {
        // TwelveM pads the address to 150 characters in block 0, hence the Trim before comparing
        // with ShortAddress.
        string[] read = WithCard(CardReader.TwelveM(ShortAddress), data => new[] {
            data.GetType().Name, data.getCardVersionNumber(), data.getAddressVersionNumber(), data.getFullAddress().Trim(), data.getCitizenIDNumber() });

        Assert.Equal(new[] { "ThaiCardData12MImpl", "0001", "0002", ShortAddress, "1234567890121" }, read);
    }

    [Fact]
    public void CitizenDataIsReadFromA26MCard()
    {
        ThaiCitizenData citizen = WithCard(CardReader.Sample(), SmartCard.getThaiIDCardInfo);

        Assert.Equal("1234567890121", citizen.CitizenIdNumber);
        Assert.Equal("สมมติ", citizen.CitizenNameThai.FirstName);
        // The doubled space matches FullName putting a space after each of the four name parts,
        // here with an empty middle name.
        Assert.Equal("Mr. Sommut  Tuayang ", citizen.CitizenNameEnglish.FullName);
        Assert.True(citizen.Sex.isMale());
        Assert.Equal(new DateTime(1987, 1, 15), citizen.DateOfBirth.getEnglishDate());
        Assert.Equal("ซอยตัวอย่าง", citizen.Address.Soi);
        Assert.Equal("อำเภอตัวอย่าง จังหวัดตัวอย่าง ", citizen.Address.AddressLine2);
        Assert.Equal(new DateTime(2017, 1, 1), citizen.CardIssueDate.getEnglishDate());
        Assert.Equal(new DateTime(2026, 1, 14), citizen.CardExpiryDate.getEnglishDate());
        Assert.Equal("สำนักทะเบียนอำเภอตัวอย่าง", citizen.CardIssuePlace.Trim());
    }

    [Fact]
    public void CitizenDataIsReadFromA12MCard()
    {
        ThaiCitizenData citizen = WithCard(CardReader.TwelveM(ShortAddress), SmartCard.getThaiIDCardInfo);

        Assert.Equal("นาย สมมติ  ตัวอย่าง ", citizen.CitizenNameThai.FullName);
        // The short address has an empty soi, so the trok value fills both places in AddressLine1.
        Assert.Equal("12 หมู่ 3 ตรอกสั้น ตรอกสั้น ถนนสั้น ตำบลสั้น ", citizen.Address.AddressLine1);
        Assert.Equal("อำเภอสั้น จังหวัดสั้น ", citizen.Address.AddressLine2);
    }

    [Fact]
    public void PhotoIsReadAndTrimmedToTheJpegMarkers()
    {
        byte[] photo = WithCard(CardReader.Sample(), SmartCard.getThaiIDCardPictureOnly);

        // The photo comes back trimmed so that its first two bytes are the JPEG start marker and
        // its last two the end marker.
        Assert.Equal(4600, photo.Length);
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { photo[0], photo[1] });
        Assert.Equal(new byte[] { 0xFF, 0xD9 }, new[] { photo[4598], photo[4599] });
    }

    [Fact]
    public void CardDetailsAreReadThenTheSessionCloses()
    {
        Card card = CardReader.Insert(CardReader.Sample());
        ThaiCardData data = ThaiCardFactory.getCardDataReader();

        Assert.Equal("0003", data.getCardVersionNumber());
        Assert.Equal("01", data.getCardTypeCode());
        Assert.Equal("1234567890123", data.getIssuerCode());
        Assert.Equal("1234-56-78901234", data.getIssuerRequestNo().Trim());
        Assert.Equal("0003", data.getAddressVersionNumber());
        ((ThaiCardData26MImpl)data).close();
        // Once closed, the data object can no longer read; the card is removed only after this
        // check.
        Assert.ThrowsAny<Exception>(() => data.getCardTypeCode());
        CardReader.Remove(card);
    }

    [Fact]
    public void ReaderWithoutACardFailsToOpenASession()
    {
        // No card is in the reader here, so opening fails in the PC/SC connect call and the
        // message names SCardConnect.
        Exception e = Assert.ThrowsAny<Exception>(() => ThaiCardFactory.getCardDataReader());

        Assert.Contains("SCardConnect", e.Message);
    }
}
