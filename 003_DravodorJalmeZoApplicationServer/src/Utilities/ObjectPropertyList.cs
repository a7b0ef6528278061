/*
 * Holds at most one property per tag, compared with the property tag equality comparer, and drops
 * error-typed properties on insertion. GetValue turns a missing tag into an error-typed property
 * instead of failing.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities
{
	using Converters;
	using Dravodor.TemplateLibrary;

	public class ObjectPropertyList
	{
		#region Properties

		public Dictionary<DS.TPropertyTag, DS.ObjectProperty> Properties { get { return _Properties; } }

		#endregion

		#region Fields

		private Dictionary<DS.TPropertyTag, DS.ObjectProperty> _Properties = new Dictionary<DS.TPropertyTag, DS.ObjectProperty>(PropertyTag.EqualityComparer.Instance);

		#endregion

		public DS.ObjectProperty[] ToArray()
		{
			return Sets.GetValueArray(_Properties);
		}

		/// <summary>
		/// Properties whose tag type is ptError are skipped. For a repeated tag, the last one given
		/// wins.
		/// </summary>
		public void Add(params DS.ObjectProperty[] props)
		{
			for (int i = 0; i < props.Length; i++)
				if (props[i].PropertyTag.Type != DS.ptError.ConstVal) // Error
					_Properties[props[i].PropertyTag] = props[i];
		}

		public void AddRange(DS.ObjectProperty[] props)
		{
			Add(props);
		}

		public Int32 Count { get { return _Properties.Count; } }

		/// <summary>
		/// For a tag that is not held, returns a property carrying that tag with its type set to
		/// ptError and an error value of -1.
		/// </summary>
		public DS.ObjectProperty GetValue(DS.TPropertyTag tag)
		{
			DS.ObjectProperty prop = new DS.ObjectProperty();
			if (!_Properties.TryGetValue(tag, out prop))
			{
				prop.PropertyTag = tag;
				prop.PropertyTag.Type = DS.ptError.ConstVal;
				prop.Value.SetlErr(-1);
			}
			return prop;
		}
	}
}
