/*
 * Holds the ATR hex string, version string and open connection from initThaiCardMOIApplet, shared
 * by the data reader built on it.
 */
using GemCard;
using com.idcard.data;

namespace com.idcard.card
{
	public class ThaiCardSession {
		private string ATR;
		private CardNative iCard;
		private string cardVersionNumber;
		
		public ThaiCardSession(string atr, string versionNumber, CardNative iCard)
		{
			ATR = atr;
			this.iCard = iCard;
			this.cardVersionNumber = versionNumber;
		}

		public string getCardVersionNumber()
		{
			return cardVersionNumber;
		}
		
		public string getATR()
		{
			return ATR;
		}
		
		public CardNative getCardNative()
		{
			return iCard;
		}
	} // End CardSession Class
}
