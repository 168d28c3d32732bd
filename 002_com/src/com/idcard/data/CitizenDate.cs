/*
 * Keeps the raw date text and parses it only when asked, with format yyyyMMdd under th-TH culture;
 * text of another shape throws FormatException at that point.
 */
using System.Globalization;
using com.idcard.util;

namespace com.idcard.data
{
	public class CitizenDate
	{
		private string date;
		
		public CitizenDate(string dateStr)
		{
			date = dateStr;
		}

		public CitizenDate(byte[] bytes)
		{
			date = ThaiCardUtils.getStringFromBytes(bytes, CardDataConstants.THAI_CHARSET);
		}

		/// <summary>
		/// Returns the same DateTime value as getEnglishDate, e.g. "25300115" gives 15 January
		/// 1987.
		/// </summary>
		public System.DateTime getThaiDate()
		{
			CultureInfo culture = new CultureInfo("th-TH", true);
			System.DateTime thaiDate = System.DateTime.ParseExact(date, "yyyyMMdd", culture);
			return thaiDate;
		}

		public System.DateTime getEnglishDate()
		{
			CultureInfo culture = new CultureInfo("th-TH", true);
			System.DateTime thaiDate = System.DateTime.ParseExact(date, "yyyyMMdd", culture);
			
			int year = thaiDate.Year;
			// The Buddhist calendar has already turned the era year into the Gregorian one, e.g. 2530 into 1987.
			System.DateTime engDate = new System.DateTime(year, thaiDate.Month, thaiDate.Day);
			return engDate;
		}
	}
}
