/*
 * Describes the contact-persons form as an in-place container form under the counterparty
 * category. It marks one document attribute as the field the form works with. Apart from
 * ActionInfos and the static UniqueName, every member is an explicit interface implementation, so
 * callers reach it only through IFormInfo or IExtensionContextInfo. CreateInstance returns a new
 * form on each call.
 */
#region Using Directives


using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Korrespondent
{
	public class ContactPersonsInplaseFormInfo : IFormInfo, IExtensionContextInfo
	{
	    /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
	    public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => null;

		/// <summary>
		/// The value comes from the form type's full name, so renaming the form class or its
		/// namespace changes the identifier. The field is not readonly, and
		/// IExtensionContextInfo.UniqueName reads it again on each call.
		/// </summary>
		public static string UniqueName = typeof(ContactPersonsInplaseForm).FullName;

		#region IFormInfo Members

		FormContext IFormInfo.Context
		{
			get { return FormContext.InplaceContainer; }
		}

		FormPriority IFormInfo.Priority
		{
			get { return FormPriority.Normal; }
		}

		IForm IFormInfo.CreateInstance()
		{
			return new ContactPersonsInplaseForm();
		}

		IFormInfo IFormInfo.Clone()
		{
			//Реализация клонирования не требуется, так как создание инфо выполненно
			//до запуска расширений через просмотр выполненных плагинов установленных пользователем
			return null;
		}

		#endregion

		#region IExtensionContextInfo Members

		Image IExtensionContextInfo.Icon
		{
			get { return DistributionListEDMS.Resource.users3; }
		}

		string IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}

		string IExtensionContextInfo.Name
		{
			get { return Resource.Name; }
		}

		string IExtensionContextInfo.Description
		{
			// The description returns the same resource text as Name.
			get { return Resource.Name; }
		}

		#endregion

		#region IExtensionContextInfo Category Members

		string[] IExtensionContextInfo.CategoryNames
		{
			get
			{
				// A new one-element array is built on each read.
				string[] tmp = new string[1];
				tmp[0] = "Dravodor.Document.Kontragent";
				return tmp;
			}
		}

		string[] IExtensionContextInfo.GetCategoryAttributeNames(string categoryName)
		{
			string[] tmp = new string[1];
            tmp[0] = "EDMS_FIELD_CONTACT_PERSONS";
            return tmp;
		}

		#endregion
	}
}
