/*
 * Wraps a form manager site and forwards each IFormManagerSite call to it unchanged, while
 * presenting an IFormManagerSite2 form context. The constructor keeps the wrapped site twice: once
 * as given, and once as the optional IFormManagerSite2 view, which is null when the site does not
 * implement it. Only FormContext reads the second reference, and every other member uses the
 * first.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Windows.Forms;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.Messaging.Plugin.Accounts
{
	internal class FormManagerSite : IFormManagerSite2
	{
		IFormManagerSite _FormManagerSite;
		IFormManagerSite2 _FormManagerSite2;

		public FormManagerSite(IFormManagerSite formManagerSite)
		{
			_FormManagerSite = formManagerSite;
			// The as cast yields null instead of throwing when the site lacks IFormManagerSite2,
			// and FormContext relies on that null to pick its fallback.
			_FormManagerSite2 = formManagerSite as IFormManagerSite2;
		}

		/// <summary>
		/// Exposes the unwrapped site so callers can reach the object this wrapper forwards to.
		/// </summary>
		public IFormManagerSite RealFormManagerSite
		{
			get { return _FormManagerSite; }
		}

		public FormContext FormContext
		{
			get
			{
				// Fallback for sites without IFormManagerSite2: window, inplace and inplace
				// container forms.
				if (_FormManagerSite2 == null)
					return FormContext.Window | FormContext.Inplace | FormContext.InplaceContainer;

				// Window is always added, whatever context the wrapped site reports.
				return _FormManagerSite2.FormContext | Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Window;
			}
		}

		#region IFormManagerSite Members

		public IObjectHolder OpenObject(IJalmeZoSession session, DS.OID objectOID)
		{
			return _FormManagerSite.OpenObject(session, objectOID);
		}

		/// <summary>
		/// Passes the arguments straight through, so the context used here is the caller's and not
		/// the widened one from the FormContext property.
		/// </summary>
		public IWindowForm OpenForm(ICategoryDescriptionHolder customFormCategory, FormContext formContext, IForm parentForm)
		{
			return _FormManagerSite.OpenForm(customFormCategory, formContext, parentForm);
		}

		public IViewSite ViewSite
		{
			get { return _FormManagerSite.ViewSite; }
		}

		public void GetObjectSite(IPersistObject persist, IObjectHolder openedObject, out IObjectSite objectSite)
		{
			_FormManagerSite.GetObjectSite(persist, openedObject, out objectSite);
		}

		/// <summary>
		/// Both out values come from the wrapped site exactly as it sets them.
		/// </summary>
		public void GetNewObjectSite(ICategoryDescriptionHolder newObjectCategoryDescription, IPersistObject persist, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute,
		                             out IObjectHolder createdObject, out IObjectSite objectSite)
		{
			_FormManagerSite.GetNewObjectSite(newObjectCategoryDescription, persist, parentObject, containerAttribute,
			                                  out createdObject, out objectSite);
		}

		public void ResetViewSite(IViewSite viewSite)
		{
			_FormManagerSite.ResetViewSite(viewSite);
		}
		#endregion


	}


}
