/*
 * Defines the XML-serializable approval exchange used in SEV letters. ApprovalItem holds either an
 * ApprovalRequest or an ApprovalResponse in Item, and the serializer picks the element name from
 * the object's runtime type. CreateApproval and CreateApprovalResponse replace Item for outgoing
 * messages. LoadApproval reads an incoming request, finds the approver whose organization matches
 * our own and copies its deadline into the document properties.
 */
using System;
using System.Xml.Serialization;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
  [Serializable]
  public class ApprovalItem
  {
    [XmlElement("ApprovalRequest", typeof (ApprovalRequest), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlElement("ApprovalResponse", typeof (ApprovalResponse), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public object Item { get; set; }

    /// <summary>
    /// Expects Item to be an ApprovalRequest. Only Organization approvers are compared, by ogrn
    /// against ourOrgID, and the first match wins. With no match the dictionary is left untouched;
    /// otherwise DueDate is set or overwritten.
    /// </summary>
    public void LoadApproval(string ourOrgID, System.Collections.Generic.Dictionary<TPropertyTag, ObjectProperty> propsForDocument)    
    {
      if (Item == null)
      {
        throw new ApplicationException("ApprovalRequest node null");
      }
      var approvers = ((ApprovalRequest) Item).Approver;
      if (approvers == null || approvers.Length == 0)
      {
        throw new ApplicationException("Approver node null");
      }
      var deadline = DateTime.MinValue;
      Approver ourTaskNode = null;
      foreach (var approver in approvers)
      {
        var ourOrg = approver.Item as TypeOrganization_OPerson;
        if (ourOrg == null || ourOrg.ogrn != ourOrgID)
          continue;
        // нашли себя в задании
        deadline = approver.deadline;
        ourTaskNode = approver;
        break;
      }
      if (ourTaskNode == null)
        return;

      propsForDocument[Schema.SEV.IncomingLetterExt.Attributes.DueDate.Tag] =
          ObjectPropertyBuilder.Create(deadline, Schema.SEV.IncomingLetterExt.Attributes.DueDate.Tag);
    }

    /// <summary>
    /// Replaces whatever Item held, so any request previously stored on this instance is gone after
    /// the call; comment may be null.
    /// </summary>
    public void CreateApprovalResponse(string approvalResult, string comment)
    {
      if (string.IsNullOrEmpty(approvalResult))
        throw new ArgumentException("approvalResult");
      var approvalResponse = new ApprovalResponse()
        {
          attestation = approvalResult,
          comment = comment
        };
      Item = approvalResponse;
    }

    /// <summary>
    /// Builds a request for exactly one approver organization: its ogrn and idnumber both carry
    /// toOrgId, and its short and full names both carry toOrgName. A dueDate of DateTime.MinValue
    /// is rejected as unset.
    /// </summary>
    public void CreateApproval(string toOrgId, string toOrgName, DateTime dueDate)
    {
      if (string.IsNullOrEmpty(toOrgId))
        throw new ArgumentException("toOrgId");
      if (string.IsNullOrEmpty(toOrgName))
        throw new ArgumentException("toOrgName");
      if (dueDate == DateTime.MinValue)
        throw new ArgumentException("dueDate");
      
      var org = new TypeOrganization_OPerson()
        {
          ogrn = toOrgId,
          shortname = toOrgName,
          fullname = toOrgName
        };
      var approver = new Approver
        {
          deadline = dueDate,
          idnumber = toOrgId,
          Item = org
        };
      var approvalRequest = new ApprovalRequest
        {
          InitiativeDocumentSender = null,
          Approver = new[] {approver}
        };

      Item = approvalRequest;
    }
  }

  [Serializable]
  public class ApprovalRequest
  {
    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public InitiativeDocumentSender InitiativeDocumentSender { get; set; }

    [XmlElement("Approver", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Approver[] Approver { get; set; }
  }

  [Serializable]
  public class ApprovalResponse
  {
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string attestation { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string comment { get; set; }
  }

  [Serializable]
  public class Approver
  {
    /// <summary>
    /// An approver is either an Organization or a PrivatePerson element, and the serializer maps it
    /// to Item by the object's type.
    /// </summary>
    [XmlElement("Organization", typeof (TypeOrganization_OPerson), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlElement("PrivatePerson", typeof (PrivatePerson), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public object Item { get; set; }

    [XmlElement("ReferredApprover", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ReferredApprover[] ReferredApprover { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string idnumber { get; set; }

    /// <summary>
    /// Serialized as xs:date, so only the date part of deadline is written and read.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
    public DateTime deadline { get; set; }
  }
}
