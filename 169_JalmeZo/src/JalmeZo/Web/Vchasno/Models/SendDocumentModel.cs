/*
 * Holds the choices offered when sending a document: attachment identifiers with their names,
 * Vchasno category identifiers with their names, and the preselected category. The constructor
 * keeps the raw arrays and also builds identifier-to-name dictionaries from them by matching
 * positions.
 */
using System.Collections.Generic;

namespace JalmeZo.Web.Vchasno.Models
{
    //модель для отправки
    public class SendDocumentModel
    {
        /// <summary>
        /// Filled only in the constructor; the Attachments getter returns this same instance, so a
        /// change made by one caller is seen by every later reader.
        /// </summary>
        private Dictionary<string,string> _Attachments=new Dictionary<string,string>();
        private Dictionary<string,string> _Categories=new Dictionary<string,string>();

        public SendDocumentModel(string[] attachmentsIDs, string[] attachmentsNames, 
                                 string[] vchasnoCatetoryIDs, string[] vchasnoCatetoryNames,
                                 string selectedCategory)
        {
            this.AttachmentsIDs = attachmentsIDs;
            this.AttachmentsNames = attachmentsNames;
            this.VchasnoCatetoryIDs = vchasnoCatetoryIDs;
            this.VchasnoCatetoryNames = vchasnoCatetoryNames;
            this.SelectedCategory = selectedCategory;

            // Pairs are matched by index, so each names array must be at least as long as its
            // identifiers array or an IndexOutOfRangeException is thrown; a repeated identifier
            // keeps the name from its last position.
            for (int i = 0; i < attachmentsIDs.Length; i++)
            {
                _Attachments[attachmentsIDs[i]] = attachmentsNames[i];
            }

            for (int i = 0; i < vchasnoCatetoryIDs.Length; i++)
            {
                _Categories[vchasnoCatetoryIDs[i]] = vchasnoCatetoryNames[i];
            }
        }

        public Dictionary<string,string> Attachments 
        {
            get
            { 
                return _Attachments;
            }
        }

        public Dictionary<string,string> Categories 
        {
            get
            { 
                return _Categories;
            }
        }

        public string[] AttachmentsIDs { get; private set; }
        public string[] AttachmentsNames { get; private set; }
        public string[] VchasnoCatetoryIDs { get; private set; }
        public string[] VchasnoCatetoryNames { get; private set; }
        public string SelectedCategory { get; private set; }
    }
}
