/*
 * Contract for mailing a document's delivered, accepted and registration acknowledgments and for
 * reading back when the registration acknowledgment was sent.
 */
using System;
using DS;
using BrimeTro.Express.Plugin;

namespace BrimeTro.Express.Plugin.Ack
  {
  internal interface IExpressAckSender 
    {
    void SendDeliveredAndAccepted(OID emailID, IDocument document, string toEmailAddress);
    DateTime SendRegistered(OID emailID, IDocument document, string toEmailAddress, string regNumber, DateTime regDate);
    DateTime GetRegistrationAckSendDate(OID emailID);
    }
  }
