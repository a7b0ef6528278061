/*
 * Builds a dictionary with one entry per table OID, once, in the constructor. For each OID it
 * creates a ValueExtractor2 for every field in the TabularFieldInfo and queries it with that
 * field's category and attribute unique names. Values returns the result, or a fresh empty
 * dictionary after ClearInternalData has released the references.
 */
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using DS;
using Dravodor.JalmeZo.Reporting.Templates;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
	/// <summary>
	/// Extracts field values of table objects.
	/// </summary>
	public class TableValuesExtractor
	{
		private TabularFieldInfo _TabularFieldInfo;
		private IJalmeZoSession _Session;
		private OID[] _TableOIDs;
		/// <summary>
		/// Keys are compared with OID.EqualityComparer rather than default object equality.
		/// </summary>
		private Dictionary<OID, Dictionary<string, string[]>> _TableValues = new Dictionary<OID, Dictionary<string, string[]>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
		
		/// <summary>
		/// tableOIDs and tabularFiledInfo must be non-null, because _Values reads their lengths
		/// during construction. Duplicate OIDs make Dictionary.Add throw an ArgumentException.
		/// </summary>
		public TableValuesExtractor(OID[] tableOIDs, IJalmeZoSession session, TabularFieldInfo tabularFiledInfo)
		{
			_TableOIDs = tableOIDs;
			_Session = session;
			_TabularFieldInfo = tabularFiledInfo;
			_TableValues = _Values();
		}

		public Dictionary<OID, Dictionary<string, string[]>> Values
		{
			get
			{
				// Once cleared, each call returns a new empty dictionary instead of null.
				if (_TableValues == null)
				{
					return new Dictionary<OID, Dictionary<string, string[]>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
				}
				return _TableValues;
			}
		}
		
		private Dictionary<OID, Dictionary<string, string[]>> _Values()
		{
			for (int row = 0; row < _TableOIDs.Length; row++)
			{
				//
				// таблицы имеют одна и ту же структуру
				//
				var tableValue = new Dictionary<string, string[]>();
				for (int field = 0; field < _TabularFieldInfo.Fields.Length; field++)
				{
					TableFieldSettings tableFieldSetting = _TabularFieldInfo.Fields[field];
					var attributes = tableFieldSetting.AttributeUniqueNames;
					var categories = tableFieldSetting.CategoryUniqueNames;
					
					TemplateFieldSettings._ConvertArrayToPath(attributes);
					var valueExtractor =
						new ValueExtractor2(_Session.Session, _TableOIDs[row], PropertyTag.Empty, default(TableRestriction));

					valueExtractor.GetValue(categories, attributes, false, null, false);
				}
				
				_TableValues.Add(_TableOIDs[row], tableValue);
			}
			return _TableValues;
		}
		public void ClearInternalData()
		{
			_Session = null;
			// The constructor does not run again, so after clearing, this instance cannot produce
			// values again.
			_TableValues = null;
			_TableOIDs = null;
			_TabularFieldInfo = null;
		}
	}
}
