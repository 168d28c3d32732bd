/*
 * Reader for cards whose version is below 3: it inherits every field getter but points them at
 * block 1, and reads the address and its version from block 0, where 150 address bytes follow a
 * 4-byte version.
 */
using GemCard;
using com.idcard.data;
using com.idcard.util;

namespace com.idcard.card
{
	public class ThaiCardData12MImpl : ThaiCardData26MImpl
	{
		private static readonly int BLOCKID_ADDR = 0;
		
		public ThaiCardData12MImpl(ThaiCardSession ses):base(ses, "12M", CardDataConstants.CARD_12M_DATA_BLOCKID)
		{
		}
		
		#region ThaiCardData Members
		public override string getFullAddress()
		{
			try {
				return getString( BLOCKID_ADDR, CardDataConstants.CITIZEN_ADDRESS_12M_OFFSET, 
				                 CardDataConstants.CITIZEN_ADDRESS_12M_LENGTH ); 
			} catch ( System.Exception e ) {
				throw e;
			}
		}
		
		public override string getAddressVersionNumber()
		{
			try {
				return getString( BLOCKID_ADDR, CardDataConstants.CITIZEN_ADDRESS_12M_VERSION_OFFSET, 
				                 CardDataConstants.CITIZEN_ADDRESS_12M_VERSION_LENGTH ); 
			} catch ( System.Exception e ) {
				throw e;
			}
		}
		#endregion
	}
}
