/*
 * Sends acknowledgments for a received document back to its sending organization by email and
 * records on the email object what was sent. Each send builds an AckManager addressed from this
 * organization to the document's sender, prepares a header, mails it via AckSendByEmail through a
 * temporary folder, then writes a property. GetRegistrationAckSendDate reads one of those
 * properties back.
 */
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.TemplateLibrary.IO;
using System;
using DS;
using System.IO;

namespace BrimeTro.Express.Plugin.Ack
  {
  internal class ExpressAckSender : IExpressAckSender
    {
    /// <summary>
    /// Property tags kept on the email object: a boolean flag for the delivered-and-accepted pair,
    /// and the send time of the registration acknowledgment.
    /// </summary>
    static readonly DS.TPropertyTag _TAG_ACK_DELIVERED_ACCEPTED_SENT = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(1387200523);
    static readonly DS.TPropertyTag _TAG_ACK_DATE_REGISTERED_SENT = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(1388249152);

    ISession _Session;
    Organization _Organization;

    public ExpressAckSender(ISession session, Organization organization)
      {
      this._Session = session ?? throw new ArgumentNullException(nameof(session));
      this._Organization = organization ?? throw new ArgumentNullException(nameof(organization));
      }

    /// <summary>
    /// Sends the delivered and then the accepted acknowledgment at most once per email, because a
    /// stored true flag makes later calls return without sending.
    /// </summary>
    public void SendDeliveredAndAccepted(OID emailID, IDocument document, string toEmailAddress)
      {
      var obManager = _Session.ObjectDataManager;

      // A null result raises ObjectNotExists naming the email ID.
      var properties = obManager.GetProperties(emailID, _TAG_ACK_DELIVERED_ACCEPTED_SENT);
      if (properties == null)
        throw new ObjectNotExists("emailID:" + emailID.ToStringRepresentation());

      // Sending is skipped only when the first returned property carries this tag and is true; any
      // other result sends both acknowledgments.
      if (properties[0].PropertyTag.IsEquals(_TAG_ACK_DELIVERED_ACCEPTED_SENT) &&
          properties[0].Value.GetbVal())
        {
        // Квитанции об успешном приеме уже были отправлены
        return;
        }


      var equalRegNumberInDocumentFlowsStr = "00000000";

      // Recipient fields are the document's From fields, so the acknowledgment returns to the
      // document's sender.
      var ackManager = new global::BrimeTro.XMLByMail.AckManager(
        GetType().Assembly.GetName().Version.ToString(),
        obManager,
        _Organization.OrganizationID,
        _Organization.Name,
        _Organization.DepartmentID,
        equalRegNumberInDocumentFlowsStr,
        toOrgID: document.FromOrgID,
        toOrganization: document.FromOrganization,
        toDepartment: document.FromDepartmentID);

      var ackSendByEmail = new global::BrimeTro.XMLByMail.AckSendByEmail();

      const string ObtelixXmlDirName = "Dravodor-On-Line";

      // Both headers are sent through this one folder, which the finally block deletes.
      var tempFolder = TempFolder.CreateTempFolder(ObtelixXmlDirName, "OBTELIX_XML");
      try
        {
        var header = ackManager.PrepareDelivered(document.MsgID);
        ackSendByEmail.SendDocument(_Session, header, tempFolder, toEmailAddress, document.MsgID);

        var header1 = ackManager.PrepareAccepted(document.MsgID);
        ackSendByEmail.SendDocument(_Session, header1, tempFolder, toEmailAddress, document.MsgID);


        // The flag is written only after both sends return, so if either throws, the next call
        // sends both again.
        obManager.SetProperties(emailID,
          ObjectPropertyBuilder.Create(true, _TAG_ACK_DELIVERED_ACCEPTED_SENT));
        }
      finally
        {
        // Cleanup failures are ignored so they cannot replace an exception from a send or fail a
        // completed send.
        try
          {
          Directory.Delete(tempFolder, true);
          }
        catch (Exception)
          {
          }
        }
      }



    /// <summary>
    /// Validates every argument, then sends the registration acknowledgment with the given number
    /// and date. No flag is checked, so each call sends again and overwrites the stored time.
    /// </summary>
    public DateTime SendRegistered(DS.OID emailID, IDocument document, string toEmailAddress, string regNumber, DateTime regDate)
      {
      if (emailID.IsEmptyOrUnspecified())
        throw new ArgumentException(nameof(emailID));
      if (document == null)
        throw new ArgumentNullException(nameof(document));
      if (string.IsNullOrEmpty(toEmailAddress))
        throw new ArgumentNullException(nameof(toEmailAddress));
      if (string.IsNullOrEmpty(regNumber))
        throw new ArgumentNullException(nameof(regNumber));
      if (regDate == DateTime.MinValue)
        throw new ArgumentException(nameof(regDate));

      var obManager = _Session.ObjectDataManager;

      var equalRegNumberInDocumentFlowsStr = "00000000";

      var ackManager = new global::BrimeTro.XMLByMail.AckManager(
        GetType().Assembly.GetName().Version.ToString(),
        obManager,
        _Organization.OrganizationID,
        _Organization.Name,
        _Organization.DepartmentID,
        equalRegNumberInDocumentFlowsStr,
        toOrgID: document.FromOrgID,
        toOrganization: document.FromOrganization,
        toDepartment: document.FromDepartmentID);


      var ackSendByEmail = new global::BrimeTro.XMLByMail.AckSendByEmail();
      // Captured before sending, then both stored on the email and returned.
      var sendTime = DateTime.Now;

      const string ObtelixXmlDirName = "Dravodor-On-Line";

      var tempFolder = TempFolder.CreateTempFolder(ObtelixXmlDirName, "OBTELIX_XML");
      try
        {

        var header = ackManager.PrepareRegistered(document.MsgID, regDate, regNumber);
        ackSendByEmail.SendDocument(_Session, header, tempFolder, toEmailAddress, document.MsgID);

        obManager.SetProperties(emailID,
          ObjectPropertyBuilder.Create(sendTime, _TAG_ACK_DATE_REGISTERED_SENT));

        }
      finally
        {
        try
          {
          Directory.Delete(tempFolder, true);
          }
        catch (Exception)
          {
          }
        }

      return sendTime;
      }

    /// <summary>
    /// Returns the stored registration acknowledgment time as local time, and throws
    /// ObjectNotExists when the property lookup returns null.
    /// </summary>
    public DateTime GetRegistrationAckSendDate(OID emailID)
      {
      var objectProperties = _Session.ObjectDataManager.GetProperties(emailID, _TAG_ACK_DATE_REGISTERED_SENT);
      if (objectProperties == null)
        throw new ObjectNotExists("emailID:" + emailID.ToStringRepresentation());
      if (objectProperties[0].PropertyTag.IsEquals(_TAG_ACK_DATE_REGISTERED_SENT))
        {
        // The stored value is read as a Windows file time and converted through
        // DateTime.FromFileTime.
        var ticksGtm = objectProperties[0].Value.GettVal();
        var datetimeLocal = DateTime.FromFileTime(ticksGtm).ToLocalTime();
        return datetimeLocal;
        }

      // A first property with another tag yields MinValue, meaning no send time was found.
      return DateTime.MinValue;
      }
    }
  }
