/*
 * Removes one attribute from one category's attribute container, only when the category exists and
 * lists that attribute among its children. Process is the single entry point and does nothing
 * otherwise.
 */
using System;
using System.Linq;
using conv = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Configuration
{
	internal	class	FixInvalidSchema
	{
		private	IObjectDataManager	_Obj;

		#region fields
		private	DS.OID	_CATEGORY_TRANSFER_TASKS_DICT	= conv.OID.FromString("00000004F5872C3FD7534DFCAD170D719BED700B");
		private	DS.OID	_ATTRIB_TO_REMOVE							= conv.OID.FromString("00000004181C327A779C467785EA8D5E03AEBA03");
		#endregion

		public	FixInvalidSchema(IObjectDataManager obj)
		{
			_Obj	= obj	??	throw new ArgumentNullException("obj");
		}

		public	void	Process()
		{
			if (_Obj.GetExistance(_CATEGORY_TRANSFER_TASKS_DICT))
			{
				var	attribs	= _Obj.GetChildren(_CATEGORY_TRANSFER_TASKS_DICT, PropertyTags.AttributesContainer);
				// A null or empty child list skips removal. The lookup compares identifiers with
				// the OID equality comparer rather than by reference.
				if (attribs != null  	&&  attribs.Length > 0  &&  attribs.Contains(_ATTRIB_TO_REMOVE, conv.OID.EqualityComparer.Instance))
				{
					_Obj.RemoveChild(_CATEGORY_TRANSFER_TASKS_DICT, PropertyTags.AttributesContainer, _ATTRIB_TO_REMOVE);
				}
			}
		}
	}
}
