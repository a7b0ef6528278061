/*
 * Holds an ASN.1 tag: its class, a constructed flag and a tag number, all three mutable through
 * setters. The value types keep one static ID instance each, so a setter called on a shared
 * instance affects every object that references it. Clone returns a memberwise copy that can be
 * changed on its own.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1
{
	public class Identifier : ICloneable 
	{
		/// <summary>
		/// The values 0 to 3 are the same as the two-bit class field of a BER identifier.
		/// </summary>
		public enum CLASS 
		{
			UNIVERSAL = 0,
			APPLICATION = 1,
			CONTEXT = 2,
			PRIVATE = 3
		}
		private CLASS  _Asn1Class;
		private int  _Tag;
		private bool  _Constructed;

		#region Properties
		public CLASS Asn1Class
		{
			get {return _Asn1Class;}
			set {_Asn1Class = value;}
		}

		public bool Constructed 
		{
			get {return _Constructed;}
			set {_Constructed = value;}
		}

		public int Tag 
		{
			get {return _Tag;}
			set {_Tag = value;}
		}

		public bool Universal 
		{
			get {return _Asn1Class == CLASS.UNIVERSAL;}
		}

		public bool Application 
		{
			get {return _Asn1Class == CLASS.APPLICATION;}
		}

		public bool Context 
		{
			get {return _Asn1Class == CLASS.CONTEXT;}
		}

		public bool Private 
		{
			get {return _Asn1Class == CLASS.PRIVATE;}
		}
		#endregion
		#region Called by constructor
		/// <summary>
		/// Leaves the field defaults: class UNIVERSAL, tag 0, primitive.
		/// </summary>
		public Identifier()
		{
		}

		public Identifier(CLASS asn1Class, bool constructed, int tag)
		{
			this._Asn1Class = asn1Class;
			this._Constructed = constructed;
			this._Tag = tag;
		}
		#endregion

		#region ICloneable
		public object Clone()
		{
			return MemberwiseClone();
		}
		#endregion

		#region object override
		public override System.String ToString()
		{
			// Shows class and tag only, e.g. "[UNIVERSAL 2]" for Integer.ID; the constructed flag
			// is left out.
			return System.String.Format("[{0} {1}]", Asn1Class, Tag);
		}
		#endregion
	}
}
