/*
 * Holds an object's access-control data: the inheritance flag, the owner and parent OIDs, and two
 * actor ACL lists, one set on the object itself and one inherited. The effective list is built on
 * demand by copying the explicit list and merging the inherited one into it. It is cached until
 * either source list is read or replaced. Serialization goes through
 * ObjectACLsSerializationFactory, and the database overload stores those bytes for one object
 * through the connection.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.FUIS.Localization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	[Serializable]
	[Obfuscation(Exclude = true, Feature = "renaming")]
	class ObjectACLs
	{
		private InheritanceModificationFlags _InheritACL = InheritanceModificationFlags.Set;
		public InheritanceModificationFlags InheritACL
		{
			get { return _InheritACL; }
			set { _InheritACL = value; }
		}

		private DS.OID _OwnerOID = Converters.OID.Unspecified;
		public DS.OID OwnerOID
		{
			get { return _OwnerOID; }
			set { _OwnerOID = value; }
		}

		private DS.OID _ParentOID = Converters.OID.Unspecified;
		public DS.OID ParentOID
		{
			get { return _ParentOID; }
			set { _ParentOID = value; }
		}

		private ActorsACLs _InheritedActorsACLs;
		public ActorsACLs InheritedActorsACLs
		{
			get
			{
				// Reading also clears the cached effective list. The caller may edit the returned
				// list in place, and the cache would otherwise go stale.
				this._EffectiveACLs = null;
				return this._InheritedActorsACLs;
			}
			set
			{
				this._EffectiveACLs = null;
				this._InheritedActorsACLs = value;
			}
		}

		private ActorsACLs _ExplicitActorsACLs;
		public ActorsACLs ExplicitActorsACLs
		{
			get
			{
				// Cleared on read for the same reason as the inherited list: the effective list
				// must be rebuilt after in-place edits.
				this._EffectiveACLs = null;
				return this._ExplicitActorsACLs;
			}
			set
			{
				this._EffectiveACLs = null;
				this._ExplicitActorsACLs = value;
			}
		}

		/// <summary>
		/// Constructeur parametre sans parametre.
		/// </summary>
		public ObjectACLs()
		{
			this.InheritedActorsACLs = new ActorsACLs();
			this.ExplicitActorsACLs = new ActorsACLs();
		}

		private ActorsACLs _EffectiveACLs;
		public ActorsACLs EffectiveACLs
		{
			get
			{
				// Built from the private fields rather than the properties, so building it does
				// not clear the cache it is filling.
				if (this._EffectiveACLs == null)
				{
					this._EffectiveACLs = new ActorsACLs(this._ExplicitActorsACLs);
					this._EffectiveACLs.AddInherited(this._InheritedActorsACLs);
				}
				return this._EffectiveACLs;
			}
		}

		/// <summary>
		/// Seriailzes this instance to the specified stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		public void Serialize(System.IO.Stream stream)
		{
			if (stream == null) throw new ArgumentNullException("stream");
			ObjectACLsSerializationFactory.Serialize(this, stream);
		}
		
		/// <summary>
		/// Store serlialized form of the data to DB
		/// </summary>
		/// <param name="objectOID"></param>
		/// <param name="connection"></param>
		public void Serialize(DS.OID objectOID, IConnection connection)
		{
			if (connection == null) throw new ArgumentNullException("connection");
			// The 512-byte capacity is only a starting size, and ToArray returns just the bytes
			// written.
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream(512))
			{
				this.Serialize(stream);
				// The connection takes parallel arrays, here one OID paired with one buffer.
				connection.SetACLInfos(new DS.OID[] { objectOID }, new byte[][] { stream.ToArray() });
			}
		}

		/// <summary>
		/// Returns list of ACLs to the specified subject type.
		/// effectiveMode is slow
		/// </summary>
		public ActorsACLs GetActorsACLs(ActorsACLsKind kind)
		{
			// Effective may rebuild the merged list. Explicit and Inherited return the stored
			// lists and, as a side effect, clear the effective cache.
			switch (kind)
			{
				case ActorsACLsKind.Explicit: return this.ExplicitActorsACLs;
				case ActorsACLsKind.Inherited: return this.InheritedActorsACLs;
				case ActorsACLsKind.Effective: return this.EffectiveACLs;
				default: 
					throw new ArgumentOutOfRangeException("kind");
			}
		}

		public enum ActorsACLsKind { 
			/// <summary>
			/// Explicit
			/// </summary>
			Explicit,
			/// <summary>
			/// Inherited
			/// </summary>
			Inherited,
			/// <summary>
			/// Effective
			/// </summary>
			Effective }

		internal ObjectACLs Clone()
		{
			// The clone gets the same ActorsACLs instances as this object, not copies, so edits to
			// their entries show in both.
			return new ObjectACLs()
			{
				 InheritedActorsACLs=this.InheritedActorsACLs
				 ,ExplicitActorsACLs=this.ExplicitActorsACLs
				 , InheritACL=this.InheritACL
				 , OwnerOID = this.OwnerOID
				 , ParentOID=this.ParentOID
			};
		}
	}
}
