/*
 * Checks the parsing and helper classes on plain strings and bytes, with no reader or card.
 */
using System;
using System.Globalization;
using System.Linq;
using com.idcard.card;
using com.idcard.data;
using Xunit;

public class RuleTests
{
    [Fact]
    public void CitizenNameNeedsFourParts()
    {
        // Parts are split on '#' and trimmed, so 'Doe  ' becomes 'Doe'; FullName then puts a space
        // after each part, giving the trailing space. Three parts throw, with a message naming 4
        // parts.
        CitizenName name = new CitizenName("Mrs.# Jane #Q#Doe  ");
        Assert.Equal(new[] { "Mrs.", "Jane", "Q", "Doe" }, new[] { name.Title, name.FirstName, name.MiddleName, name.LastName });
        Assert.Equal("Mrs. Jane Q Doe ", name.FullName);

        Exception e = Assert.ThrowsAny<Exception>(() => new CitizenName("Mr.#John#Doe"));
        Assert.Contains("4 parts", e.Message);
    }

    [Fact]
    public void CitizenAddressReadsTheEightPartForm()
    {
        // In the eight-part form the second part is the moo; an empty soi takes the trok value,
        // which then appears twice in AddressLine1.
        CitizenAddress address = new CitizenAddress("99#หมู่ที่ 1#ตรอก##ถนน#ตำบล#อำเภอ#จังหวัด");

        Assert.Equal("ตรอก", address.Soi);
        Assert.Equal("99 หมู่ที่ 1 ตรอก ตรอก ถนน ตำบล ", address.AddressLine1);
        Assert.Equal("อำเภอ จังหวัด ", address.AddressLine2);
    }

    [Fact]
    public void CitizenAddressReadsTheShortForm()
    {
        // In the seven-part form the moo rides in the first part: '12 หมู่ 3' splits into number
        // 12 and moo 'หมู่ 3'. Without a moo, Moo is empty and AddressLine1 keeps a double space
        // after the number.
        CitizenAddress withMoo = new CitizenAddress("12 หมู่ 3#ตรอก#ซอย#ถนน#ตำบล#อำเภอ#จังหวัด ");
        CitizenAddress withoutMoo = new CitizenAddress("12#ตรอก#ซอย#ถนน#ตำบล#อำเภอ#จังหวัด");

        Assert.Equal(new[] { "12", "หมู่ 3", "ซอย", "จังหวัด" }, new[] { withMoo.Number, withMoo.Moo, withMoo.Soi, withMoo.Province });
        Assert.Equal("", withoutMoo.Moo);
        Assert.Equal("12  ตรอก ซอย ถนน ตำบล ", withoutMoo.AddressLine1);
    }

    [Fact]
    public void CitizenDateReadsTheBuddhistEraDate()
    {
        // 2530 in the Buddhist era minus 543 is 1987; the th-TH culture formats with the Thai
        // Buddhist calendar, so the Thai date prints back as 2530.
        CitizenDate date = new CitizenDate(CardReader.Thai.GetBytes("25300115"));

        Assert.Equal("25300115", date.getThaiDate().ToString("yyyyMMdd", new CultureInfo("th-TH")));
        Assert.Equal(new DateTime(1987, 1, 15), date.getEnglishDate());
    }

    [Fact]
    public void CitizenSexMapsItsCodes()
    {
        Assert.True(new CitizenSex("1").isMale());
        Assert.True(new CitizenSex("2").isFemale());
        Assert.Equal("หญิง", new CitizenSex("2").getSexString());
        // Codes other than 1 and 2 give U and neither sex, while a code that is not a number
        // throws FormatException.
        CitizenSex unknown = new CitizenSex("9");
        Assert.Equal("U", unknown.getSexString());
        Assert.False(unknown.isMale() || unknown.isFemale());
        Assert.Throws<FormatException>(() => new CitizenSex("x"));
    }

    [Fact]
    public void TrimJpegBytesKeepsMarkersNearTheEdgesOnly()
    {
        byte[] jpeg = new byte[] { 0xFF, 0xD8, 1, 2, 0xFF, 0xD9 };
        // Two leading zero bytes and ten trailing ones are cut away. With five leading bytes or
        // 1001 trailing ones the markers lie too far in, and the very same array comes back, as
        // Assert.Same checks.
        byte[] padded = new byte[] { 0, 0 }.Concat(jpeg).Concat(new byte[10]).ToArray();
        Assert.Equal(jpeg, SmartCard.trimJPEGBytes(padded));

        byte[] lateStart = new byte[5].Concat(jpeg).ToArray();
        Assert.Same(lateStart, SmartCard.trimJPEGBytes(lateStart));
        byte[] earlyEnd = jpeg.Concat(new byte[1001]).ToArray();
        Assert.Same(earlyEnd, SmartCard.trimJPEGBytes(earlyEnd));
    }
}
