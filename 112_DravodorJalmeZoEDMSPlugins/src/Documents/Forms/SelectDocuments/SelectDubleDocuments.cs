/*
 * Shows already registered documents that may duplicate the one being registered and lets the user
 * check several of them. The caller passes the found OIDs and their category to the base form.
 * MainText and MainTitle can replace the default heading and caption.
 */
#region Using Directives

using System.Windows.Forms;


using Dravodor.FUIS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.EDMS.Plugins.Documents;
using Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.SelectDocuments;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.SelectDocuments
{
    public partial class SelectDubleDocuments : SelectRegisteredDocumentsForm
    {
        public SelectDubleDocuments(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session, IFormManager formManager, DS.OID[] documentsOIDs, DS.OID documentsCategoryOID, bool allowOKWithoutSelection)
            : base(session, formManager, documentsOIDs, documentsCategoryOID)
        {
            // IncomingLetterForm passes true here, so OK can close the dialog even when no
            // document is checked.
            this.AllowOKWithoutItemSelection = allowOKWithoutSelection;
        }

        /// <summary>
        /// Several rows can be selected and checked at once, and selecting is not blocked.
        /// </summary>
        protected override void _ApplyCheckFlags()
        {
            BlockSelected = false;
            MultiSelect = true;
            MultiCheck = true;
        }

        public string MainText { get; set; }
        public string MainTitle { get; set; }

        /// <summary>
        /// MainText and MainTitle are read once, after base initialization; when either is null,
        /// the matching resource string is used.
        /// </summary>
        protected override void InitializeForm()
        {
            base.InitializeForm();
            this.Title = MainText ?? Dravodor.JalmeZo.EDMS.Plugins.Resource.PossibleDubleRegistration;
            this.Caption = MainTitle ?? Dravodor.JalmeZo.EDMS.Plugins.Resource.DocumentAlreadyRegistered;
        }
    }
}
