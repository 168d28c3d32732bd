/*
 * Connects to the card, selects its application, reads byte ranges from it and turns them into
 * citizen data. initThaiCardMOIApplet opens a connection to the first listed reader and selects
 * the application by AID. It then stores the ATR and a 4-byte version in a ThaiCardSession, and
 * every later read goes through thaiCardReadData on that session's connection. Reads are split
 * into chunks of at most 200 bytes, each a read command followed by GET RESPONSE. The static
 * APDUCommand fields are shared by all callers and are updated in place right before each transmit
 * that uses them.
 */
using GemCard;
using com.idcard.data;
using com.idcard.card;
using com.idcard.util;


namespace com.idcard.card
{
	public class SmartCard
	{
		private const ushort SC_OK = 0x9000;
		private const byte SC_PENDING = 0x9f;
		/// <summary>
		/// Upper bound on bytes asked for per read command; a 5120-byte read becomes 25 chunks of
		/// 200 plus one of 120.
		/// </summary>
		private const int SMARTCARD_IO_DEFAULT_CHUNK_LENGTH = 200;

		// Command APDU related to smart card
		private static APDUCommand apduVerifyCHV = new APDUCommand(0xa0, 0x20, 0x00, 0x01, null, 0);
		private static APDUCommand apduSelectFile = new APDUCommand(0xa0, 0xa4, 0x00, 0x00, null, 0);
		private static APDUCommand apduReadRecord = new APDUCommand(0xa0, 0xb2, 0x01, 0x04, null, 0);
		private static APDUCommand apduGetResponse = new APDUCommand(0x00, 0xc0, 0x00, 0x00, null, 0);
		private static APDUCommand apduSelectAID = new APDUCommand(00, 0xa4, 04, 00, null, 0);
		private static APDUCommand apduReadBinaryBlock = new APDUCommand(0x80, 0xB0, 0x00, 0x00, null, 0);
		private static APDUCommand apduReadData = new APDUCommand(0x00, 0xc0, 0x00, 0x00, null, 0);
		
		/// <summary>
		/// Data field is two bytes, block id then chunk length, and P1/P2 carry the card offset as
		/// high and low byte: offset 379 (0x017B) gives P1 0x01, P2 0x7B. A passed command is
		/// updated and reused; null creates one. Convert.ToByte throws OverflowException when
		/// blockID or length exceeds 255 or offset reaches 65536.
		/// </summary>
		private static APDUCommand setIDCardBinaryReadCommand( APDUCommand cmd, int blockID, int offset, int length ) {
			try
			{
				APDUCommand command=null;
				if ( cmd != null ) {
					command = cmd;
				}
				else {
					command = new APDUCommand( 0x80, 0xB0, 0x00, 0x00, null, 0 );
				}

				APDUParam param = new APDUParam();
				byte[] b = {System.Convert.ToByte(blockID), System.Convert.ToByte(length)};
				param.Data= b;
				param.Le = (byte) b.Length;
				param.P1 = System.Convert.ToByte(offset>>8);
				param.P2 = System.Convert.ToByte(offset & 0x00ff);
				command.Update(param);
				return command;
			}
			catch( System.Exception e)
			{
				throw e;
			}
		}
		
		/// <summary>
		/// ATR and version are read only when SELECT answers with SW1 0x61, which the mask below
		/// isolates. Any other status still yields a session, with empty ATR and version "0", which
		/// ThaiCardFactory treats as an old-layout card. A failure after connecting unpowers the
		/// card before rethrowing.
		/// </summary>
		public static ThaiCardSession initThaiCardMOIApplet() {
			CardNative iCard = Connect();
			string ATR = "";
			string version = "0";
			try {
				APDUResponse response = selectAID(iCard);

				int sw1 = response.Status & 0xff00;
				if (sw1 == 0x6100) {
					ATR = getAtrString(iCard);
					version = getCardVersion(iCard);
				}
			}
			catch (System.Exception e) {
				iCard.Disconnect(DISCONNECT.Unpower);
				throw e;
			}
			finally {
			}
			
			return new ThaiCardSession(ATR, version, iCard);
		}

		/// <summary>
		/// Always takes readers[0] in shared mode with protocol T=0; a null list throws, an empty
		/// array throws IndexOutOfRangeException at readers[0].
		/// </summary>
		private static CardNative Connect()
		{
			CardNative iCard = null;
			
			try {	
				iCard = new CardNative();

				string[] readers = iCard.ListReaders();
	            if (readers == null)
	            {
	                throw new System.Exception("No card reader avialable on client");
	            }
				
				iCard.Connect(readers[0], SHARE.Shared, PROTOCOL.T0);
			} catch (System.Exception e) {
				throw e;
			}
	        return iCard;
		}

		private static APDUResponse selectAID(CardNative iCard)
		{
			APDUResponse response=null;
			try {
				byte[] aid = {0xa0, 0x00, 0x00, 0x00, 0x54, 
			             0x48, 0x00, 0x01 }; 			
				APDUParam selectFile = new APDUParam();
				selectFile.Data = aid;
				apduSelectAID.Update(selectFile);
				response = iCard.Transmit(apduSelectAID);
				return response;
			} catch (System.Exception e) {
				throw e;
			}
			
		}
		
		
		private static string getAtrString(CardNative iCard)
		{
			byte[] atr = iCard.GetAttribute(SCARD_ATTR_VALUE.ATR_STRING);
			return (ThaiCardUtils.ByteArrayToString(atr));
		}

		/// <summary>
		/// The data bytes {0x00, 0x04} follow the block-then-length layout of
		/// setIDCardBinaryReadCommand, so this reads 4 bytes of block 0. Any nonzero SW1 triggers
		/// GET RESPONSE for SW2 bytes, which must end in 9000, and the first 4 bytes are decoded as
		/// ASCII. With SW1 0 the result stays "0".
		/// </summary>
		public static string getCardVersion(CardNative iCard)
		{
			APDUResponse response = null;
			string version = "0";
			try {
				// 80 b0 00 00 02 00 04
				APDUParam param = new APDUParam();
				byte[] data = {0x00, 0x04};  
				param.Data=data;
				param.Le = 0x04;
				// Read IDCard data command
				apduReadBinaryBlock.Update(param);
				
				response = iCard.Transmit(apduReadBinaryBlock);
				if (response.SW1 > 0)
				{
					param.Reset();
					param.Le = response.SW2;
					param.Data = null;
					apduGetResponse.Update(param);
					response = iCard.Transmit(apduGetResponse);
					
					if (response.Status != SC_OK)
		            {
		                throw new System.Exception("Select command failed: " + response.ToString());
		            }
					version = System.Text.Encoding.ASCII.GetString(response.Data, 0, 4
						);
				}
				
				return version;
			} catch (System.Exception e) {
				throw e;
			}
		}
		
		/// <summary>
		/// Le is the byte count the card reported in SW2; any status other than 9000 throws, so
		/// callers only ever get a successful response.
		/// </summary>
		private static APDUResponse getCardData(CardNative iCard, APDUCommand command, byte sw2)
		{
			APDUCommand getResponseCommand = new APDUCommand(0x00, 0xc0, 0x00 , 0x00, null, 0);
			APDUResponse response = null;
			APDUParam param = new APDUParam();
			param.Le = sw2;
			param.Data = null;
			getResponseCommand.Update(param);
			
			response = iCard.Transmit(getResponseCommand);
			if (response.Status != SC_OK)
            {
                throw new System.Exception("Select command failed: " + response.ToString());
            }
			
			return response;
		}
		
		/// <summary>
		/// Read Thai ID card data from smartcard.
		/// </summary>
		/// <param name="iCard">The CardBase connection object(Native or CCID)</param>
		/// <param name="blockID">The data storage location on the card, either 0 or 1</param>
		/// <param name="offset">The starting data reading position on the Card</param>
		/// <param name="length">The length of data which will be read from the smartcard</param>
		public static byte[] thaiCardReadData(CardNative iCard, int blockID, int offset, int length) {
			byte[] data = new byte[length];
			APDUResponse response=null;
			APDUResponse response2=null;
			try {
				// Smaller chunk to read since Native driver could not tell the exact card response length
				int cmdLength = SMARTCARD_IO_DEFAULT_CHUNK_LENGTH;
				int dataStored = 0;
				
				// Set command data
				APDUCommand command=SmartCard.setIDCardBinaryReadCommand( null, blockID, 0, cmdLength );
				
				// getCardData throws on any status but 9000, so the loop ends when length reaches
				// zero or through a break.
				do {
					// Shrinks the last chunk to what remains: for length 450 the chunks are 200,
					// 200, then 50. A zero length, including a zero request, exits with the buffer
					// as it is.
					if ( cmdLength > length ) {
						cmdLength = length;
						if ( cmdLength == 0 ) {
							break;
						}
					}					
					SmartCard.setIDCardBinaryReadCommand( command, blockID, offset, cmdLength );
					
					response = iCard.Transmit( command );
					if ((response.Status & 0xff00) == 0x6100) {
						// Perform GET RESPOSE
						response2 = SmartCard.getCardData(iCard, command, response.SW2);

						if ( response2.Data.Length == cmdLength ) {
							length -= cmdLength;
						}
						System.Array.Copy(response2.Data, 0, data, dataStored, cmdLength);
						offset += cmdLength;
						dataStored += cmdLength;
						
					}else{
						// Stops reading and returns the buffer with zeros left in the unread tail.
						System.Windows.Forms.MessageBox.Show("SHORT READ: Total of " + length + " request bytes are unread");
						break;
					}
				} while (response2.Status == SC_OK && length > 0); 
				
				return data;
			}
			catch (System.Exception e) {
				throw e;
			}
		}
		
		/// <summary>
		/// Each getter does its own card transfer. Names, address and sex are parsed here and throw
		/// on bad input, while dates stay raw strings until CitizenDate parses them. Only the ID
		/// number is trimmed.
		/// </summary>
		public static ThaiCitizenData getThaiIDCardInfo(ThaiCardData cardData ) {
			try
			{
				string citizenId = cardData.getCitizenIDNumber().Trim();
				CitizenName nameThai = new CitizenName(cardData.getFullThaiName());
				CitizenName nameEng = new CitizenName(cardData.getFullEnglishName());
				CitizenDate dob = new CitizenDate(cardData.getDateOfBirth());
				CitizenSex sex = new CitizenSex(cardData.getGender());
				CitizenAddress address = new CitizenAddress(cardData.getFullAddress());
				CitizenDate doi = new CitizenDate(cardData.getDateOfIssue());
				CitizenDate doe = new CitizenDate(cardData.getDateOfExpiry());
				string issuePlace = cardData.getIssuerPlace();
				
				return new ThaiCitizenData(citizenId, nameThai, nameEng, sex, dob, address, doi, doe, issuePlace);
			}
			catch( System.Exception e)
			{
				throw e;
			}
		}
		
		public static byte[] getThaiIDCardPictureOnly( ThaiCardData crdDat ) {
			try
			{
				return crdDat.getPicture();
			}
			catch( System.Exception e)
			{
				throw e;
			}
		}
		
		/// <summary>
		/// This function could be OK for T=1 reader. Not applicable in ACS or APPARATS
		/// </summary>
		/// <param name="data"></param>
		public static byte[] trimJPEGBytes( byte[] data ) {
			// Finds the first FF D8 going forward and the last FF D9 going back, then copies from
			// the start marker through the end marker inclusive. Input comes back untouched if the
			// start lies past index 4 or the end is more than 1000 bytes short of the buffer's
			// end. For 5120 bytes, an end at 4500 trims to 4500 bytes, while an end at 4000 (below
			// 4120) keeps all.
			byte[] jpegHeader = {0xff,0xd8};
			byte[] jpegEnd = {0xff, 0xd9};
			int jpegStart=0;
			// Check for jpeg header in the beginning
			for ( jpegStart=0; jpegStart < data.Length-1;jpegStart++) {
				if ( jpegHeader[0] == data[jpegStart] && jpegHeader[1] == data[jpegStart+1]) {
					break;
				}
			}
			// Check for jpeg trailing bytes
			int jpegEndIndex=0;
			for ( jpegEndIndex=data.Length;jpegEndIndex > 2;jpegEndIndex--) {
				if ( jpegEnd[0] == data[jpegEndIndex-2] && jpegEnd[1] == data[jpegEndIndex-1]) {
					break;
				}
			}
		
			// If something wrong, return all data
			if ( jpegStart > 4 || jpegEndIndex < data.Length - 1000) {
				return data;
			}
			byte[] returnValue = new byte[jpegEndIndex-jpegStart];
			System.Array.Copy(data, jpegStart, returnValue, 0, jpegEndIndex-jpegStart);
			return returnValue;
		}
	}
}
