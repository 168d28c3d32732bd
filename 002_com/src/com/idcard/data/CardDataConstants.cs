/*
 * Byte positions of each card field as offset and length pairs, passed to getString. From offset 0
 * through 379 each field starts where the previous ends: version 0 plus 4 gives 4, the ID at 4
 * plus 13 gives 17, and so on up to the picture at 379. The 12M address pair is read from block 0,
 * apart from the other fields.
 */
namespace com.idcard.data
{
	public class CardDataConstants
	{
		/// <summary>
		/// Thai character set encoding name
		/// </summary>
		public static string THAI_CHARSET = "TIS-620";
		
		/// <summary>
		/// Primary Data blockID
		/// </summary>
		public static int CARD_26M_DATA_BLOCKID = 0;

		/// <summary>
		/// Alternative Data blockID
		/// </summary>
		public static int CARD_12M_DATA_BLOCKID = 1;

		public static int CARD_VERSIONNUMBER_OFFSET = 0;
		public static int CARD_VERSIONNUMBER_LENGTH = 4;

		public static int CITIZEN_IDNUMBER_OFFSET = 4;
		public static int CITIZEN_IDNUMBER_LENGTH = 13;

		public static int CITIZEN_NAME_TH_OFFSET = 17;
		public static int CITIZEN_NAME_TH_LENGTH = 100;

		public static int CITIZEN_NAME_EN_OFFSET = 117;
		public static int CITIZEN_NAME_EN_LENGTH = 100;

		public static int CITIZEN_DATEOFBIRTH_OFFSET = 217;
		public static int CITIZEN_DATEOFBIRTH_LENGTH = 8;

		public static int CITIZEN_SEX_OFFSET = 225;
		public static int CITIZEN_SEX_LENGTH = 1;
		
		/// <summary>
		/// Only used on 26M cards; 5497 plus 160 gives 5657, where the picture code number starts.
		/// </summary>
		public static int CITIZEN_ADDRESS_26M_OFFSET = 5497;
		public static int CITIZEN_ADDRESS_26M_LENGTH = 160;
				
		public static int CITIZEN_ADDRESS_12M_VERSION_OFFSET = 0;
		public static int CITIZEN_ADDRESS_12M_VERSION_LENGTH = 4;

		/// <summary>
		/// Follows the 4-byte address version in block 0 of 12M cards.
		/// </summary>
		public static int CITIZEN_ADDRESS_12M_OFFSET = 4;
		public static int CITIZEN_ADDRESS_12M_LENGTH = 150;
		
		public static int CARD_REQUESTNUMBER_OFFSET = 226;
		public static int CARD_REQUESTNUMBER_LENGTH = 20;

		public static int CARD_ISSUEPLACE_OFFSET = 246;
		public static int CARD_ISSUEPLACE_LENGTH = 100;

		public static int CARD_ISSUERCODE_OFFSET = 346;
		public static int CARD_ISSUERCODE_LENGTH = 13;

		public static int CARD_ISSUEDATE_OFFSET = 359;
		public static int CARD_ISSUEDATE_LENGTH = 8;

		public static int CARD_EXPIRYDATE_OFFSET = 367;
		public static int CARD_EXPIRYDATE_LENGTH = 8;

		public static int CARD_TYPECODE_OFFSET = 375;
		public static int CARD_TYPECODE_LENGTH = 2;

		public static int CITIZEN_JPGPICTURESIZE_OFFSET = 377;
		public static int CITIZEN_JPGPICTURESIZE_LENGTH = 2;

		/// <summary>
		/// 5120 bytes, read in 26 chunks of at most 200 and then trimmed to the JPEG markers.
		/// </summary>
		public static int CITIZEN_JPGPICTUREDATA_OFFSET = 379;
		public static int CITIZEN_JPGPICTUREDATA_LENGTH = 5120;
		
		public static int CARD_PICTURECODENUMBER_OFFSET = 5657;
		public static int CARD_PICTURECODENUMBER_LENGTH = 14;

		public static int CARD_ISSUERSIGNATURE_OFFSET = 5671;
		public static int CARD_ISSUERSIGNATURE_LENGTH = 256;

		public static int CARD_BLANK_OFFSET = 5926;
		public static int CARD_BLANK_LENGTH = 23;

		public static int CARD_LASTBYTE_OFFSET = 5949;
		public static int CARD_LASTBYTE_LENGTH = 1;
	}
}
