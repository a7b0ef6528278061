/*
 * Holds arrays of user IDs and user names, assigned only by the constructor.
 */
namespace JalmeZo.Web.EDI.Models
{
	public class SendDocumentModel
	{
		public SendDocumentModel(
			string[] userIDs,
			string[] userNames)
		{
			UserIDs = userIDs;

			UserNames = userNames;
		}

		public string[] UserIDs { get; private set; }

		public string[] UserNames { get; private set; }
	}
}
