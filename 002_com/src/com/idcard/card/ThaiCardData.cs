namespace com.idcard.card
{
	/// <summary>
	/// Reads the fields of one card layout; ThaiCardFactory picks the implementation.
	/// </summary>
	public interface ThaiCardData
	{
		string getCardVersionNumber();
		string getCardTypeCode();
		string getCitizenIDNumber();
		string getDateOfBirth();
		string getDateOfExpiry();
		string getDateOfIssue();
		string getFullAddress();
		string getAddressVersionNumber();
		string getFullEnglishName();
		string getFullThaiName();
		string getGender();
		string getIssuerCode();
		string getIssuerPlace();
		string getIssuerRequestNo();
		byte[] getPicture();
	}
}
