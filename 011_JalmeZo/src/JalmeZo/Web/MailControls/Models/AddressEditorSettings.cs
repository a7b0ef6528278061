using System;
using System.Linq;
using System.Web.Helpers;
using System.Web.Script.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.SuggestedContacts;
using JalmeZo.Web.MailControls.Models;
using DS;

namespace JalmeZo.Web.MailControls.Models
{
    /// <summary>
    /// Settings for one address editor. Control IDs are built from PrefixId and ModelFieldID so
    /// that several editors can share a page.
    /// </summary>
    public class AddressEditorSettings
    {
        /// <summary>
        /// Префикс, с которого начинается ID всех контролов (так как он может повторяться)
        /// </summary>
        public string PrefixId { get; set; }

        /// <summary>
        /// ID основного контрола
        /// </summary>
        public string EditorID
        {
            // For example, PrefixId "p1_" with ModelFieldID "To" gives "p1_To-editor".
            get { return PrefixId + ModelFieldID + "-editor"; }
        }

        /// <summary>
        /// ID контрола, хранящего значение
        /// </summary>
        public string ValueID
        {
            // The value control uses ModelFieldID without the prefix, unlike EditorID.
            get { return ModelFieldID; }
        }

        /// <summary>
        /// ID основного блока контрола (для перекрытия всех других стилей)
        /// </summary>
        public string MainDivID { get; set; }

        public string Addresses { get; set; }

        public string ModelFieldName { get; set; }
        public string ModelFieldID { get; set; }

        /// <summary>
        /// Returns a JSON array of { label, ad } items. Returns "[]" when there are no suggestions.
        /// </summary>
        public string SuggestedAddresses(IJalmeZoSession session)
        {
            var suggested = (new SuggestedContactsHelper(session)).SuggestedContacts;

            if (suggested == null || suggested.Length == 0)
            {
                return "[]";
            }
            foreach (AddressDescription2 ad in suggested)
            {
                // A blank name is replaced by the address, which changes the objects returned by
                // the helper.
                if(string.IsNullOrWhiteSpace(ad.Name))
                {
                    ad.Name = ad.Address;
                }
            }

            var serializer = new JavaScriptSerializer();

            var suggestedMessage = suggested.Select(ad => new
            {
                label = ad.ToString(),
                ad
            });
            // Every \" in the output becomes \\\", so one more level of unescaping still leaves an
            // escaped quote. For example, a"b is serialized as a\"b and then becomes a\\\"b.
            return serializer.Serialize(suggestedMessage).Replace("\\\"", "\\\\\"");

        }

        /// <summary>
        /// Можно ли выбирать больше 1 адреса
        /// </summary>
        public bool SelectOne { get; set; }
    }
 
}
