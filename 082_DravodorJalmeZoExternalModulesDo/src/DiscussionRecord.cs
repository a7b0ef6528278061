/*
 * Represents one discussion message built from the author's session. The constructor rejects a
 * blank message or an empty recipient list, stamps the time, and resolves author and recipients to
 * identifiers and display names. The parameterless constructor is there for XmlSerializer. The
 * recipient identifiers and the DateTime creation time are XmlIgnore, so those two are lost when a
 * body is stored and read back.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;
using String = System.String;
namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
   [Serializable]
   public class DiscussionRecord: DiscussionRecordInfo
   {
      public DiscussionRecord()
      {
      }

		public DiscussionRecord(ISession authorUserSession, string message, params OID[] recipients)
		{
			if (String.IsNullOrWhiteSpace(message))
				throw new ArgumentNullException("message");

			if (recipients == null || recipients.Length == 0)
				throw new ArgumentNullException("recipients");

         Message = message;
			// The local time feeds the last-message property, while CreationDate holds the same
			// instant as a UTC file time.
			CreationDateInternal = DateTime.Now;
			CreationDate = CreationDateInternal.ToFileTimeUtc();

         OID currentActAsUserID = authorUserSession.AccessControlManager.RoleManager.ActAsUserOID;

			FromID = currentActAsUserID.ToStringRepresentation();
			From = authorUserSession.ObjectDataManager.GetObjectDisplayName(currentActAsUserID);

         // The author must have a display name; otherwise the whole send fails before anything is
         // stored.
         if (String.IsNullOrWhiteSpace(From))
            throw new ApplicationException(String.Format(Resource.UserHasNoDisplayName, FromID));

			string[] displayNames = authorUserSession.ObjectDataManager.GetObjectDisplayNames(recipients);
			// Display names are joined with ';' for showing, while ToIDs keeps the recipient
			// identifiers as strings.
			To = String.Join(";", displayNames);
			ToIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(recipients);
		}

      /// <summary>
      /// Идентификаторы получателей сообщение.
      /// </summary>
      /// <value>Человеческие идентификаторы получателя.</value>
      [System.Xml.Serialization.XmlIgnore]
      public string[] ToIDs
      {
         get;
         set;
      }

      /// <summary>
      /// Time, when message was sent.
      /// </summary>
      [System.Xml.Serialization.XmlIgnore]
      public DateTime CreationDateInternal
      {
         get;
         private set;
      }
   }
}
