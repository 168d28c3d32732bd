/*
 * Read-only bundle of one card's parsed fields, built by SmartCard.getThaiIDCardInfo. It stores
 * the references it is given, so the CitizenName and CitizenAddress objects can still be changed
 * through their setters. Dates stay unparsed CitizenDate values, so a bad date only throws when
 * its value is requested.
 */
using com.idcard.data;
using com.idcard.util;

namespace com.idcard.data
{
	public class ThaiCitizenData
	{
		private readonly CitizenName citizenNameThai;
		private readonly CitizenName citizenNameEnglish;
		private readonly CitizenAddress address;
		private readonly CitizenDate dateOfBirth;
	    private readonly CitizenSex sex;
		private readonly string citizenIdNumber;
		private readonly CitizenDate cardIssueDate;
	    private readonly CitizenDate cardExpiryDate;
		private readonly string cardIssuePlace;

	    /// <summary>
	    /// Accepts nulls without checks; every property returns exactly what was passed.
	    /// </summary>
	    public ThaiCitizenData(string idNumber, CitizenName nameTh, CitizenName nameEn, CitizenSex sex, CitizenDate dateOfBirth, 
			CitizenAddress address, CitizenDate cardIssueDate, CitizenDate cardExpiryDate, string cardIssuePlace) {

	        this.citizenIdNumber = idNumber;
			this.citizenNameThai = nameTh;
			this.citizenNameEnglish = nameEn;
			this.sex = sex;
			this.dateOfBirth = dateOfBirth;
			this.address = address;
			this.cardIssueDate = cardIssueDate;
			this.cardExpiryDate = cardExpiryDate;
			this.cardIssuePlace = cardIssuePlace;
	    }

		public CitizenName CitizenNameThai
		{
			get
			{
				return citizenNameThai;
			}
		}

		public CitizenName CitizenNameEnglish
		{
			get
			{
				return citizenNameEnglish;
			}
		}

		public CitizenAddress Address
		{
			get
			{
				return address;
			}
		}

		public CitizenDate DateOfBirth
		{
			get
			{
				return dateOfBirth;
			}
		}

		public CitizenSex Sex
		{
			get
			{
				return sex;
			}
		}

		public string CitizenIdNumber
		{
			get
			{
				return citizenIdNumber;
			}
		}

		public CitizenDate CardIssueDate
		{
			get
			{
				return cardIssueDate;
			}
		}

		public CitizenDate CardExpiryDate
		{
			get
			{
				return cardExpiryDate;
			}
		}

		public string CardIssuePlace
		{
			get
			{
				return cardIssuePlace;
			}
		}
	}
}
