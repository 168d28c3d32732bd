/*
 * Parses a name of exactly four '#'-separated parts, title, first, middle and last, each trimmed,
 * and joins them into FullName. Any other part count throws with the raw text in the message.
 */
using System.Text;
using com.idcard.util;

namespace com.idcard.data
{
	public class CitizenName
	{
		private string title;
		private string firstName;
		private string middleName;
		private string lastName;
		private string fullName;
		
		public CitizenName(byte[] fullNameFromCard):this(ThaiCardUtils.getStringFromBytes(fullNameFromCard, CardDataConstants.THAI_CHARSET))
		{
		}

		public CitizenName(string fullNameFromCard)
		{
			try {
				string[] names = fullNameFromCard.Split(new char[] {'#'}); 
				// "A#B##C" passes with an empty middle name.
				if (names.Length != 4) {
					throw new System.Exception("Card Citizen Name: Could not split to 4 parts using delimiter \"#\": \"" + 
				                           fullNameFromCard + "\"");
				}
				title = names[0].Trim();
				firstName = names[1].Trim();
				middleName = names[2].Trim();
				lastName = names[3].Trim();
				fullName = buildFullName(title, firstName, middleName, lastName);
			} catch( System.Exception e) {
				throw e;
			}
		}
		
		/// <summary>
		/// middleName is never null after parsing, so an empty one leaves a double space: "A B  C
		/// ". FullName is not rebuilt by the setters.
		/// </summary>
		private string buildFullName(string title, string firstName, string middleName, string lastName)
		{
			StringBuilder fullName = new StringBuilder();
			fullName.Append(title).Append(' ');
			fullName.Append(firstName).Append(' ');
			if (middleName != null) {
				fullName.Append(middleName).Append(' ');
			}
			fullName.Append(lastName).Append(' ');
			
			return fullName.ToString();
		}
		
		public string Title 
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		 }

		public string FirstName 
		{
			get
			{
				return firstName;
			}
			set
			{
				firstName = value;
			}
		 }
		
		public string MiddleName 
		{
			get
			{
				return middleName;
			}
			set
			{
				middleName = value;
			}
		 }
		
		public string LastName 
		{
			get
			{
				return lastName;
			}
			set
			{
				lastName = value;
			}
		 }
		
		public string FullName 
		{
			get
			{
				return fullName;
			}
			set
			{
				fullName = value;
			}
		 }
	}
}
