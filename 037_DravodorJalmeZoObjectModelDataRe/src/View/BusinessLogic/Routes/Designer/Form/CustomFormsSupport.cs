/*
 * Subclasses FormsSupport without adding any behaviour: its constructor passes the selection
 * context, view site, object site and form container control unchanged to the base constructor.
 */
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    internal class CustomFormsSupport : FormsSupport
    {
        internal CustomFormsSupport(ObjectModel.DataRepresentation.ISelectionContext selectionContext, IViewSite viewSite, IObjectSite objectSite,  System.Windows.Forms.Control formContainer)
                : base(selectionContext, viewSite,objectSite, formContainer)   
        { 
        }
    }
}
