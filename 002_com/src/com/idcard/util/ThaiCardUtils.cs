/*
 * Hex formatting and Thai byte decoding for card data.
 */
using System.Text;

namespace com.idcard.util
{
	public class ThaiCardUtils {
		public static string ByteArrayToString(byte[] ba)
		{
		   // Two lowercase hex digits per byte.
		   StringBuilder hex = new StringBuilder(ba.Length * 2);
		   foreach (byte b in ba)
			  hex.AppendFormat("{0:x2}", b);
		   return hex.ToString();
		}
		
		public static string getStringFromBytes(byte[] buffer, string encoding)
		{
			// Always decodes with Windows code page 874, whatever name is passed in encoding.
			return Encoding.GetEncoding(874).GetString(buffer, 0, buffer.Length);
		}
	}
}
