/*
 * Exposes one stored message, identified by its object id, to the outbound side as a mail message
 * that is loaded on first access and cached for the site's lifetime. Loading opens the stored
 * object, runs the loader over it and destroys the object whether or not loading succeeds.
 * Caller-supplied recipient report fields are copied onto the loaded recipients by position.
 * Disposing releases the cached message before the base cleanup runs.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling
{
  internal class OutboundTransportSite : TransportSite, IOutboundSite
  {
    private readonly DS.OID _MessageOID;
    private ExtendedMailMessageInTransportContext _MailMessage;

    public OutboundTransportSite(ISession session, ISessionFactory sessionFactory, DS.OID messageOID)
      : base(session, sessionFactory)
    {
      _MessageOID = messageOID;
    }

    #region IOutboundSite

    public DS.OID MessageOID { get { return _MessageOID; } }

    public ExtendedMailMessageInTransportContext MailMessage
    {
      get
      {
        // The lock stops concurrent first callers from loading the message twice.
        lock (this)
        {
          if (_MailMessage != null) return _MailMessage;
          // not loaded yet
          DS.IObject messageObject = ((DS.IDataStoragesManager)Session).OpenLoneObject(_MessageOID);
          try
          {
            MailMessageLoader loader = new MailMessageLoader(new DefaultMailMessageLoaderSite(messageObject, Session));
            // If the loader returns another type, the cast yields null, so the next access loads
            // again.
            _MailMessage = loader.Load(ExtendedMailMessageFutures.None) as ExtendedMailMessageInTransportContext;
          }
          finally
          {
            messageObject.Destroy();
          }
          return _MailMessage;
        }
      }
    }

    public void UpdateMessageRecipients(RecipientAddressDescription[] recipients)
    {
      // Recipients are paired by index, so the array must follow the loaded order; an address
      // mismatch throws, leaving earlier indices already updated.
      for (int i = 0; i < recipients.Length; i++)
      {
        RecipientAddressDescription modRecip = recipients[i];
        RecipientAddressDescription recip = MailMessage.Recipients[i];

        if (recip.Address != modRecip.Address)
          throw new ApplicationException("recip.Address != modRecip.Address unexpected error");

        recip.ReportText = modRecip.ReportText;
        recip.ReportTime = modRecip.ReportTime;
        recip.Responsibility = modRecip.Responsibility;
      }
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && _MailMessage != null)
      {
        _MailMessage.Dispose();
        _MailMessage = null;
      }

      base.Dispose(disposing);
    }
  }
}
