using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary
{

	/// <summary>
	/// <para>A base class for collections, which are used to store unique items of the same type.</para>
	/// <para>Used as a base class by classes OIDSet and PropertyTagSet </para>
	/// </summary>
	public class Set<T> : Dictionary<T, Object>
	{
		/// <summary>Инициализирует новый экземпляр класса Set.</summary>
		public Set() : base() { }
		/// <summary>Инициализирует новый экземпляр класса Set, определенный классом equalityComparer.</summary>
		public Set(IEqualityComparer<T> equalityComparer) : base(equalityComparer) { }

		/// <summary>See AddRange instead. This method simply calls AddRange, because Add cannot allow
		/// multiple objects to be added at once.</summary>
		public virtual void Add(params T[] keys)
		{
			// Duplicates are allowed, as in AddRange.
			AddRange(keys);
		}

		/// <summary>Adds items from the provided T[] array.</summary>
		public virtual void AddRange(params T[] keys)
		{
			// Indexer assignment is used, so a duplicate key overwrites instead of throwing as
			// Dictionary.Add would.
			for (Int32 i = 0; i < keys.Length; i++) this[keys[i]] = null;
		}

		/// <summary>Converts the current collection to its exact copy represented by the T[] array type.</summary>
		public virtual T[] ToArray()
		{
			return Dravodor.TemplateLibrary.Sets.GetKeyArray(this);
		}
	}

	/// <summary>Represents a collection of unique Object Ids (OIDs).</summary>
	public class OIDSet : Set<DS.OID>
	{
		/// <summary>Инициализирует новый экземпляр класса OIDSet.</summary>
		public OIDSet() : base(Converters.OID.EqualityComparer.Instance) { }
	}

	/// <summary>Represents a collection of object Ids (OIDs) and its associated values.</summary>
	public class OIDSet<TValue> : Dictionary<DS.OID, TValue>
	{
		/// <summary>Инициализирует новый экземпляр класса OIDSet.</summary>
		public OIDSet() : base(Converters.OID.EqualityComparer.Instance) { }
	}

	/// <summary>Represents a collection of unique Property Tags.</summary>
	public class PropertyTagSet : Set<DS.TPropertyTag>
	{
		/// <summary>Инициализирует новый экземпляр класса PropertyTagSet.</summary>
		public PropertyTagSet() : base(Converters.PropertyTag.EqualityComparer.Instance) { }
	}

	/// <summary>Represents a collection of Property Tags and its associated values.</summary>
	public class PropertyTagSet<TValue> : Dictionary<DS.TPropertyTag, TValue>
	{
		/// <summary>Инициализирует новый экземпляр класса PropertyTagSet.</summary>
		public PropertyTagSet() : base(Converters.PropertyTag.EqualityComparer.Instance) { }
	}
}
