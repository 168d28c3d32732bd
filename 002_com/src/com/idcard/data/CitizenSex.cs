/*
 * Converts the card's numeric sex code to an index into SEX: 1 and 2 are kept, anything else
 * becomes 0, "U".
 */
using com.idcard.data;
using com.idcard.util;

namespace com.idcard.data
{
	public class CitizenSex
	{
		private static readonly string[] SEX = { "U", "ชาย", "หญิง" };
				
		private int sexCode;
		
		public CitizenSex(string sexCode) {
			// Throws FormatException on non-numeric text; out-of-range numbers fall back to 0
			// below.
			int code = System.Convert.ToInt16(sexCode);
			this.sexCode = (code>0 && code<3) ? code : 0;
		}
		
		public CitizenSex(byte[] sexCode):this(ThaiCardUtils.getStringFromBytes(sexCode, CardDataConstants.THAI_CHARSET))
		{
		}
		
		public bool isMale() {
			if (sexCode == 1) {
				return true;
			} else {
				return false;
			}
		}
		
		public bool isFemale() {
			if (sexCode == 2) {
				return true;
			} else {
				return false;
			}
		}
		
		public string getSexString() {
			return SEX[sexCode];
		}
	}
}
