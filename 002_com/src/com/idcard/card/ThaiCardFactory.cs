/*
 * Opens a card session and picks the reader by its version: below 3 gives the 12M layout,
 * otherwise 26M; a non-numeric version throws FormatException.
 */
using GemCard;
using com.idcard.data;

namespace com.idcard.card
{
	public class ThaiCardFactory {
		public static ThaiCardData getCardDataReader() {
			ThaiCardSession session = SmartCard.initThaiCardMOIApplet();
			string versionNumber = session.getCardVersionNumber();	
			
			if (System.Convert.ToInt16(versionNumber) < 3) {
				return new ThaiCardData12MImpl(session);
			} else {
				return new ThaiCardData26MImpl(session);
			}
		}//public static ThaiCardData getCardDataReader() 
	}
}
