/*
 * Subclasses FormsSupport without adding members, so it behaves like its base but can be created
 * only inside this assembly.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
namespace Dravodor.AdministratorWizard.UI.DocumentsLibrary
{
	internal class CustomFormsSupport : FormsSupport
	{
		#region Конструкторы
		/// <summary>
		/// Passes all four arguments unchanged to the base constructor; the body does nothing else.
		/// </summary>
		internal CustomFormsSupport(ISelectionContext selectionContext, IViewSite viewSite, IObjectSite objectSite, Control formContainer) :
			base(selectionContext, viewSite, objectSite, formContainer)
		{
		}
		#endregion
	}

}
