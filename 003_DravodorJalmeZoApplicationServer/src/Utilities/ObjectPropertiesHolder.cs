/*
 * Collects object properties in memory, keyed by object OID and then by property tag, and writes
 * them back through the session's ObjectDataManager. Properties come in through AddProperties or
 * Fill, or are fetched in one batch by GetProperties, which passes the result to Fill.
 * SetProperties then sends every accumulated OID with its property array in a single call. Each
 * OID maps to one ObjectPropertyList, so repeated additions merge, and a later property replaces
 * an earlier one with the same tag.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities
{
	using Converters;
	using TemplateLibrary;

	/// <summary>
	/// <para>Дает удобный способ работы с группой свойств, принадлежащих нескольким объектам</para>
	/// </summary>
	public class ObjectPropertiesHolder : IDisposable, System.Collections.IEnumerable
	{
		#region Properties

		public Dictionary<DS.OID, ObjectPropertyList> OIDsToProps { get { return _OIDsToProps; } }

		#endregion

		#region Fields

		private ISession _Session;
		/// <summary>
		/// OIDs are compared with the OID equality comparer rather than by reference, so equal OIDs
		/// from separate calls share one entry.
		/// </summary>
		private Dictionary<DS.OID, ObjectPropertyList> _OIDsToProps = new Dictionary<DS.OID, ObjectPropertyList>(OID.EqualityComparer.Instance);

		#endregion

		public ObjectPropertiesHolder(ISession session)
		{
			_Session = session;
		}

		public ISession Session { get { return _Session; } }

		/// <summary>
		/// Returns false when the OID has no entry or its list has no property with that tag.
		/// </summary>
		public Boolean TryGetObjectProperty(DS.OID oid, DS.TPropertyTag tag, out DS.ObjectProperty property)
		{
			property = new DS.ObjectProperty();

			ObjectPropertyList oidProps = null;
			if (!OIDsToProps.TryGetValue(oid, out oidProps))
				return false;

			return oidProps.Properties.TryGetValue(tag, out property);
		}

		/// <summary>
		/// Fills the specified OIDs.
		/// </summary>
		/// <param name="oids">The oids.</param>
		/// <param name="props">The props.</param>
		public void Fill(DS.OID[] oids, DS.ObjectProperty[][] props)
		{
			if (oids == null) throw new ArgumentNullException("oids");
			if (props == null) throw new ArgumentNullException("props");
			// Pairs oids[i] with props[i], so both arrays must be the same length and in the same
			// order.
			if (oids.Length != props.Length) throw new ArgumentException("oids.Length != props.Length");

			for (int i = 0; i < props.Length; i++)
				AddProperties(oids[i], props[i]);
		}

		/// <summary>
		/// Applies the same property set to each OID in the array.
		/// </summary>
		public void AddProperties(DS.OID[] objectOIDs, params DS.ObjectProperty[] objectProperties)
		{
			for (int i = 0; i < objectOIDs.Length; i++)
				AddProperties(objectOIDs[i], objectProperties);
		}

		/// <summary>
		/// Creates the OID's list the first time the OID is seen. Error-typed properties are
		/// dropped by ObjectPropertyList.Add.
		/// </summary>
		public void AddProperties(DS.OID objectOID, params DS.ObjectProperty[] objectProperties)
		{
			ObjectPropertyList props = null;
			if (!_OIDsToProps.TryGetValue(objectOID, out props))
				props = _OIDsToProps[objectOID] = new ObjectPropertyList();
			props.AddRange(objectProperties);
		}

		/// <summary>
		/// Relies on ObjectDataManager returning one property array per OID, in the order of oids,
		/// because Fill matches them by index.
		/// </summary>
		public void GetProperties(DS.OID[] oids, DS.TPropertyTag[][] tags)
		{
			Fill(oids, Session.ObjectDataManager.GetProperties(oids, tags));
		}

		public void GetProperties(DS.OID[] oids, params DS.TPropertyTag[] tags)
		{
			Fill(oids, Session.ObjectDataManager.GetProperties(oids, tags));
		}

		/// <summary>
		/// Does nothing when no OIDs are held. Otherwise every OID currently held is written,
		/// including ones loaded by GetProperties and not changed since.
		/// </summary>
		public void SetProperties()
		{
			if (_OIDsToProps.Count == 0) return;

			List<DS.OID> oids = new List<DS.OID>();
			List<DS.ObjectProperty[]> props = new List<DS.ObjectProperty[]>();

			Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary.OIDSet<ObjectPropertyList>.Enumerator iter = _OIDsToProps.GetEnumerator();
			while (iter.MoveNext())
			{
				oids.Add(iter.Current.Key);
				props.Add(iter.Current.Value.ToArray());
			}

			Session.ObjectDataManager.SetProperties(oids.ToArray(), props.ToArray());
		}

		#region IDisposable Members

		/// <summary>
		/// Only clears the session, so calls that use Session will fail after disposal, while the
		/// collected properties stay readable.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				_Session = null;
			}
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Yields KeyValuePair entries of OID and ObjectPropertyList.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return OIDsToProps.GetEnumerator();
		}

		#endregion
	}
}
