/*
 * Reads the sender email address from the PR_SENDER_EMAIL_ADDRESS property of a held email object.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace BrimeTro.Express.Plugin.Ack
  {
  internal class SenderAddressExtractor : ISenderAddressExtractor
    {
    readonly IObjectHolder _EmailHolder;

    public SenderAddressExtractor(IObjectHolder emailHolder)
      {
      this._EmailHolder = emailHolder ?? throw new System.ArgumentNullException(nameof(emailHolder));
      }

    public string GetSenderAddress()
      {
      var p = _EmailHolder[Message.PR_SENDER_EMAIL_ADDRESS];

      // A null or nonexistent property raises ApplicationException instead of returning null or an
      // empty string.
      if (p == null || !p.Exists)
        throw new ApplicationException("Властивість PR_SENDER_EMAIL_ADDRESS не знайдено");

      return p.StringValue;
      }
    }
  }
