/*
 * Turns the acting user, an OID's string form or any object into lowercase hex of its GetHashCode.
 * For example, 255 gives "ff" and -1 gives "ffffffff", while null gives an empty string.
 */
namespace JalmeZo.Web.Helpers
{
	using DS;

	using Dravodor.JalmeZo.ObjectModel.Data;

	public class HashCodeHelper
	{
		public static string GetUserHashCode(IJalmeZoSession jalmeZoSession)
		{
			return GetObjectOIDHashCode(jalmeZoSession.ActAsUserOID);
		}

		public static string GetObjectOIDHashCode(OID objectOID)
		{
			return GetStringHashCode(objectOID.ToStringRepresentation());
		}

		public static string GetStringHashCode(object value)
		{
			if (value == null)
			{
				return string.Empty;
			}

			return value.GetHashCode().ToString("x");
		}
	}
}
