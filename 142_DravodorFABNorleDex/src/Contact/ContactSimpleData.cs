/*
 * Holds the few fields used to compare server contacts with FAB records: OID, email address,
 * record hash and department location string. LoadContactsSimpleData reads those three properties
 * for many contacts in one request. It builds one entry per OID in input order, using defaults for
 * any value that is missing or of another type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;

namespace Dravodor.FAB.NorleDex.Contact
{
   internal class ContactSimpleData
   {
      public DS.OID ContactOID { get; set; }
      public string EmailAddress { get; set; }
      /// <summary>
      /// Хэш код для быстрой проверки изменений данных.
      /// </summary>
      public int HashData { get; set; }
      public string DepartmentLocationString { get; set; }

      public override string ToString()
      {
         // With an email address, the text is the address followed by the department location in
         // brackets; otherwise it is the default object text.
         if (!String.IsNullOrEmpty(EmailAddress))
         {
            return String.Format("{0} ({1})", EmailAddress, DepartmentLocationString);
         }
         return base.ToString();
      }

      public ContactSimpleData Clone()
      { 
         // Assigns each of the four properties to a new instance.
         return new ContactSimpleData(){
            ContactOID = this.ContactOID,
            EmailAddress = this.EmailAddress,
            HashData = this.HashData,
            DepartmentLocationString = this.DepartmentLocationString
         };
      }

      /// <summary>
      /// Получить упрощённые данные по контактам.
      /// </summary>
      static public ContactSimpleData[] LoadContactsSimpleData(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj, params DS.OID[] contactsOIDs)
      {
         // An empty OID list is rejected, so callers must skip empty folders first.
         if (contactsOIDs == null || contactsOIDs.Length == 0)
         {
            throw new ArgumentNullException("contactsOIDs");
         }
         if (obj == null)
         {
            throw new ArgumentNullException("obj");
         }
         List<ContactSimpleData> list = new List<ContactSimpleData>();
         // Rows come back parallel to contactsOIDs, each holding email address, hash code and
         // department location string at indexes 0, 1 and 2.
         var allProps = obj.GetProperties(contactsOIDs, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS,
            Schema.Contact.Attributes.Hashcode.Tag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.DepartmentLocationString.Tag);
         // A null result gives an empty array rather than default entries.
         if (allProps != null)
         {
            for (int i = 0; i < contactsOIDs.Length; i++)
            {
               DS.OID currOid = contactsOIDs[i];
               string EmailAddress = String.Empty;
               int HashData = 0;
               string DepartmentLocationString = String.Empty;
               // A missing row, or one beyond the result length, leaves the defaults: empty
               // strings and a hash of 0.
               if (i < allProps.Length && allProps[i] != null)
               {
                  if (allProps[i][0].Value.Discriminator == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS.Type)
                  {
                     EmailAddress = allProps[i][0].Value.GetstrVal();
                  }
                  if (allProps[i][1].Value.Discriminator == Schema.Contact.Attributes.Hashcode.Tag.Type)
                  {
                     // The hash is stored as text, and a value that fails to parse leaves HashData
                     // at 0.
                     Int32.TryParse(allProps[i][1].Value.GetstrVal(), out HashData);
                  }
                  if (allProps[i][2].Value.Discriminator == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.DepartmentLocationString.Tag.Type)
                  { 
                     DepartmentLocationString = allProps[i][2].Value.GetstrVal();
                  }
               }
               list.Add(new ContactSimpleData()
               {
                  ContactOID = currOid,
                  EmailAddress = EmailAddress,
                  HashData = HashData,
                  DepartmentLocationString = DepartmentLocationString
               });
            }
         }
         return list.ToArray();
      }
   }
}
