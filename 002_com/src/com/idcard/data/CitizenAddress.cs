/*
 * Splits a '#'-separated address into its parts and builds two display lines. Eight parts map in
 * order to number, moo, trong, soi, road, tambol, amphur and province. Any other count is read as
 * seven parts whose first holds number and moo separated by a space. An empty soi takes the value
 * of trong.
 */
using System.Text;
using com.idcard.data;
using com.idcard.util;


namespace com.idcard.data
{
	public class CitizenAddress
	{
		private string number;
		private string moo;
		private string trong;
		private string soi;
		private string road;
		private string tambol;
		private string amphur;
		private string province;
		private string addressLine1;
		private string addressLine2;
		
		public CitizenAddress(byte[] fullAddressFromCard):this(ThaiCardUtils.getStringFromBytes(fullAddressFromCard, CardDataConstants.THAI_CHARSET))
		{
		}

		public CitizenAddress(string fullAddressFromCard)
		{
			// Fewer than seven parts reaches addresses[6] in the else branch and throws
			// IndexOutOfRangeException; more than eight also goes there.
			string[] addresses = fullAddressFromCard.Split(new char[] {'#'});
			if (addresses.Length == 8)
			{
				number = addresses[0];
				moo = addresses[1].Trim();
				trong = addresses[2];
				
				if (addresses[3].Length > 0) {
					soi = addresses[3];
				} else {
					soi = addresses[2];
				}	
				
				road = addresses[4];
				tambol = addresses[5];
				amphur = addresses[6];
				province = addresses[7];
				addressLine1 = buildAddressLine1(number, moo, trong, soi, road, tambol);
				addressLine2 = buildAddressLine2(amphur, province);
			} else {
				// Some part does not have moo and trong
				string numberNMoo = addresses[0].Trim();
				
				// "12 3" gives number "12" and moo "3"; without a space moo is empty.
				if (numberNMoo.IndexOf(" ") > 0) {
					number = numberNMoo.Substring(0, numberNMoo.IndexOf(" ")).Trim();
					moo = numberNMoo.Substring(numberNMoo.IndexOf(" ")).Trim();
				} else {
					number = numberNMoo;
					moo = "";
				}
				
				trong = addresses[1].Trim();

				if (addresses[2].Trim().Length > 0)
					soi = addresses[2].Trim();
				else
					soi = addresses[1].Trim();
				
				road = addresses[3].Trim();
				tambol = addresses[4].Trim();
				amphur = addresses[5].Trim();
				province = addresses[6].Trim();
				
				addressLine1 = buildAddressLine1(number, moo, trong, soi, road, tambol);
				addressLine2 = buildAddressLine2(amphur, province);
			}
		}
		
		/// <summary>
		/// Split never yields null parts, so every part is appended; an empty one shows as a double
		/// space, and the line ends with a space.
		/// </summary>
		private string buildAddressLine1(string number, string moo, string trong, string soi, string road, string tambol)
		{
			StringBuilder addr = new StringBuilder();
			addr.Append(number).Append(' ');
			addr.Append(moo).Append(' ');
			if (trong != null) {
				addr.Append(trong).Append(' ');
			}
			if (soi != null) {
				addr.Append(soi).Append(' ');
			}
			if (road != null) {
				addr.Append(road).Append(' ');
			}
			if (tambol != null) {
				addr.Append(tambol).Append(' ');
			}
			
			return addr.ToString();
		}
		
		private string buildAddressLine2(string amphur, string province)
		{
			StringBuilder addr = new StringBuilder();
			addr.Append(amphur.Trim()).Append(' ');
			addr.Append(province.Trim()).Append(' ');
			
			return addr.ToString();
		}

		/// <summary>The addressNumber to set.</summary>
		public string Number
		{
			get
			{
				return number;
			}
			set
			{
				number = value;
			}
		 }

		/// <summary>The addressMoo to set.</summary>
		public string Moo 
		{
			get
			{
				return moo;
			}
			set
			{
				moo = value;
			}
		}

		public string Trong 
		{
			get
			{
				return trong;
			}
			set
			{
				trong = value;
			}
		}

		public string Soi 
		{
			get
			{
				return soi;
			}
			set
			{
				soi = value;
			}
		}

		public string Road 
		{
			get
			{
				return road;
			}
			set
			{
				road = value;
			}
		}

		public string Tambol 
		{
			get
			{
				return tambol;
			}
			set
			{
				tambol = value;
			}
		}

		public string Amphur 
		{
			get
			{
				return amphur;
			}
			set
			{
				amphur = value;
			}
		}

		/// <summary>The addressProvince to set.</summary>
		public string Province 
		{
			get
			{
				return province;
			}
			set
			{
				province = value;
			}
		}

		/// <summary>
		/// Built once in the constructor; setting the part properties later doesn't rebuild either
		/// line.
		/// </summary>
		public string AddressLine1
		{
			get
			{
				return addressLine1;
			}
			set
			{
				addressLine1 = value;
			}
		}

		public string AddressLine2
		{
			get
			{
				return addressLine2;
			}
			set
			{
				addressLine2 = value;
			}
		}
	}
}
