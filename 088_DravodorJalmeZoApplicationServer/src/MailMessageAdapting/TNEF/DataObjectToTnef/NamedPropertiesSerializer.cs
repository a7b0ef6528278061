using System;
using System.Collections.Generic;
using System.Globalization;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
	/// <summary>
	/// Writes named properties (ids from 0x8000 up) of a stored object with their names: the
	/// server keeps a name as the property set "MAPI.{guid}" and either "Id:" with the hex id or
	/// the string name. Properties without such a name are left out.
	/// </summary>
	internal class NamedPropertiesSerializer
	{
		private const string _PropertySetPrefix = "MAPI.";
		private const string _IdPrefix = "Id:";

		private readonly IManager _Manager;
		private readonly DS.IObject _DataObject;
		private readonly List<DS.TPropertyTag> _Tags = new List<DS.TPropertyTag>();
		private readonly List<DS.ObjectProperty> _Properties = new List<DS.ObjectProperty>();

		public NamedPropertiesSerializer(IManager manager, DS.IObject dataObject)
		{
			_Manager = manager;
			_DataObject = dataObject;
		}

		public void AddProperty(DS.TPropertyTag tag, DS.ObjectProperty property)
		{
			_Tags.Add(tag);
			_Properties.Add(property);
		}

		public void Write(TnefWriter tnefWriter)
		{
			if (_Tags.Count == 0)
			{
				return;
			}
			MAPINameID[] names = _Manager.MAPIMessaging.GetNamesFromIDs(null, _Tags.ToArray(), GetNamesFromIDsFlags.MAPI_NONE);
			for (int i = 0; i < _Tags.Count && names != null && i < names.Length; i++)
			{
				MAPINameID name = names[i];
				Guid propertySet;
				if (name == null || name.PropertySet == null || !name.PropertySet.StartsWith(_PropertySetPrefix, StringComparison.OrdinalIgnoreCase)
					|| !Guid.TryParse(name.PropertySet.Substring(_PropertySetPrefix.Length), out propertySet))
				{
					continue;
				}
				TnefPropertyTag tnefTag = ObjectConverter.TagToTnef(_Tags[i]);
				if (name.Kind == MAPINameIDKind.MNID_ID)
				{
					string id = name.ID.StartsWith(_IdPrefix, StringComparison.OrdinalIgnoreCase) ? name.ID.Substring(_IdPrefix.Length) : name.ID;
					int lid;
					if (!int.TryParse(id.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out lid))
					{
						continue;
					}
					tnefWriter.StartProperty(tnefTag, propertySet, lid);
				}
				else
				{
					tnefWriter.StartProperty(tnefTag, propertySet, name.Name);
				}
				PropertiesSerializer.WritePropValue(_DataObject, tnefWriter, _Tags[i], _Properties[i]);
			}
		}
	}
}
