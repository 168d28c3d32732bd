/*
 * Reads citizen fields straight from the card, each getter passing one (block, offset, length)
 * triple from CardDataConstants to getString. Nothing is cached, so every call is a fresh series
 * of card transfers over the session's connection, which must still be open; close() unpowers it.
 * The protected constructor lets a subclass move all field reads to another block.
 */
using GemCard;
using com.idcard.data;
using com.idcard.util;

namespace com.idcard.card
{
	public class ThaiCardData26MImpl : ThaiCardData
	{
		/// <summary>
		/// Block holding every field read here: 0 through the public constructor, 1 for
		/// ThaiCardData12MImpl.
		/// </summary>
		private readonly int BLOCKID_DATA;
		private readonly ThaiCardSession session;
		private readonly string sessionName;
		
		public ThaiCardData26MImpl(ThaiCardSession session):this(session, "26M", CardDataConstants.CARD_26M_DATA_BLOCKID)
		{
		}
		
		/// <summary>
		/// On this layout the address has no separate version, so the card's own version field is
		/// returned; the 12M subclass reads a distinct one from block 0.
		/// </summary>
		public virtual string getAddressVersionNumber()
		{
			return getCardVersionNumber();
		}
		
		protected ThaiCardData26MImpl(ThaiCardSession session, string sessionName, int dataBlockId)
		{
			this.sessionName = sessionName;
			this.session = session;
			BLOCKID_DATA = dataBlockId;
		}
		
		/// <summary>
		/// Skips silently when there is no session or connection.
		/// </summary>
		public void close()
		{
			// Close Card Session
			if ( session != null && session.getCardNative() != null ) {
				session.getCardNative().Disconnect(DISCONNECT.Unpower);
			}
		}

		#region ThaiCardData Members
		/// <summary>
		/// Read from the data block through code page 874, unlike the session's version, which is
		/// read once from block 0 as ASCII during init.
		/// </summary>
		public string getCardVersionNumber()
		{
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CARD_VERSIONNUMBER_OFFSET, CardDataConstants.CARD_VERSIONNUMBER_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getCardVersionNumber()
		
		public string getCardTypeCode() {
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CARD_TYPECODE_OFFSET, CardDataConstants.CARD_TYPECODE_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getCardTypeCode()
		
		public string getCitizenIDNumber()
		{
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CITIZEN_IDNUMBER_OFFSET, CardDataConstants.CITIZEN_IDNUMBER_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getCitizenIDNumber()

		public string getDateOfBirth()
		{
			try {
				// Eight characters that CitizenDate parses as yyyyMMdd.
				return getString( BLOCKID_DATA, CardDataConstants.CITIZEN_DATEOFBIRTH_OFFSET, CardDataConstants.CITIZEN_DATEOFBIRTH_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getDateOfBirth()
		
		public string getDateOfExpiry()
		{
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CARD_EXPIRYDATE_OFFSET, CardDataConstants.CARD_EXPIRYDATE_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getDateOfExpiry()
		
		public string getDateOfIssue()
		{
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CARD_ISSUEDATE_OFFSET, CardDataConstants.CARD_ISSUEDATE_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getDateOfIssue()
		
		public virtual string getFullAddress()
		{
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CITIZEN_ADDRESS_26M_OFFSET, CardDataConstants.CITIZEN_ADDRESS_26M_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getFullAddress()
		
		public string getFullEnglishName()
		{
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CITIZEN_NAME_EN_OFFSET, CardDataConstants.CITIZEN_NAME_EN_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getFullEnglishName()
		
		public string getFullThaiName()
		{
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CITIZEN_NAME_TH_OFFSET, CardDataConstants.CITIZEN_NAME_TH_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getFullThaiName()
		
		public string getGender()
		{
			try {
				// One character that CitizenSex converts to a number.
				return getString( BLOCKID_DATA, CardDataConstants.CITIZEN_SEX_OFFSET, CardDataConstants.CITIZEN_SEX_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getGender()
		
		public string getIssuerCode()
		{
			try {			
				return getString( BLOCKID_DATA, CardDataConstants.CARD_ISSUERCODE_OFFSET, CardDataConstants.CARD_ISSUERCODE_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getIssuerCode()

		public string getIssuerPlace()
		{
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CARD_ISSUEPLACE_OFFSET, CardDataConstants.CARD_ISSUEPLACE_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getIssuerPlace()
		
		public string getIssuerRequestNo()
		{
			try {
				return getString( BLOCKID_DATA, CardDataConstants.CARD_REQUESTNUMBER_OFFSET, CardDataConstants.CARD_REQUESTNUMBER_LENGTH ); 
			}	
			catch ( System.Exception e ) {
				throw e;
			}
		}//public string getIssuerRequestNo()

		
		/// <summary>
		/// The picture area is 5120 bytes at offset 379, fetched in 26 chunks, then cut to the JPEG
		/// markers by trimJPEGBytes.
		/// </summary>
		public byte[] getPicture() {
			// Read 2 bytes first then read the picture data
			byte[] jpgHeaderBytes = SmartCard.thaiCardReadData( session.getCardNative(), BLOCKID_DATA, CardDataConstants.CITIZEN_JPGPICTUREDATA_OFFSET, 2); 

			// Read the picture data
			byte[] jpgBytes = SmartCard.thaiCardReadData( session.getCardNative(), BLOCKID_DATA, CardDataConstants.CITIZEN_JPGPICTUREDATA_OFFSET, CardDataConstants.CITIZEN_JPGPICTUREDATA_LENGTH );
			
			// Check the jpg file. It should be started with 0xff, 0xd8 and ended with 0xff, 0xd9
			return SmartCard.trimJPEGBytes( jpgBytes );
		}
		#endregion
				
		/// <summary>
		/// Decodes with code page 874 through ThaiCardUtils, whatever encoding name is passed.
		/// </summary>
		protected string getString(int blockID, int offset, int length) {
			byte[] b = SmartCard.thaiCardReadData( session.getCardNative(), blockID, offset, length);
			string s = ThaiCardUtils.getStringFromBytes(b, CardDataConstants.THAI_CHARSET);
			return s;
		}
	}
}
