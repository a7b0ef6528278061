/*
 * Adds user group identifiers to a form description. The constructor forwards to the help-URL
 * overload with no overridden names, so OverridenFromsUniqueNames becomes an empty array; the
 * group array is kept as given.
 */
using System;
using System.Drawing;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	internal class CustomFormInfoUserGroup : CustomFormInfo, IFormInfoUserGroup
	{
		private OID[] _UserGroups;

		public CustomFormInfoUserGroup(FormContext formContext, FormPriority formPriority,Type formInstanceType, Image image, OID[] userGroups,string helpURL, string uniqueName, string name, string description, string[] categoryNames, params string[] attributeNames) : base(formContext,formPriority,formInstanceType,helpURL,image,uniqueName,name,description,categoryNames,attributeNames)
		{
			_UserGroups = userGroups;
		}

		public OID[] UserGroups
		{
			get
			{
				return this._UserGroups;
			}
		}
	}
}
