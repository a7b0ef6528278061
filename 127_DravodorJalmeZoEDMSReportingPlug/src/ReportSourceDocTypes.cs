/*
 * Keeps the chosen document types between runs of the dialog. SelectDocTypes seeds a DocTypesForm
 * with the current choice and replaces it only when the user confirms with OK, so Cancel keeps the
 * previous selection.
 */
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS;

using DravodorSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    class ReportSourceDocTypes
	{
		#region Private fields

		private IWin32Window _ParentWindow;
        /// <summary>
        /// Null until the first confirmed dialog.
        /// </summary>
        private DS.OID[] _SelectedDocTypes;

        #endregion

		#region public ReportSourceDocTypes(IWin32Window parentWindow)

		public ReportSourceDocTypes(IWin32Window parentWindow)
		{
			_ParentWindow = parentWindow;
		}

        #endregion

        #region properties

        public DS.OID[] SelectedDocTypes
        {
            get { return _SelectedDocTypes; }
            set { _SelectedDocTypes = value; }
        }

        #endregion

        #region public functions

        /// <summary>
        /// The result is read inside the using block, before the form is disposed. An OK with
        /// nothing checked stores an empty array rather than null.
        /// </summary>
        public void SelectDocTypes(IJalmeZoSession sess)
        {
            using (DocTypesForm f = new DocTypesForm(sess, this.SelectedDocTypes))
            {
                if (f.ShowDialog() != DialogResult.OK)
                    return;

                this.SelectedDocTypes = f.SelectedDocTypes;
            }
        }

        #endregion
    }
}
