/*
 * Common base for INTEGER and ENUMERATED that keeps the value as a long; its constructors are
 * internal, so only this assembly can derive from it.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1
{
	public abstract class Numeric : Object
	{
		#region Member fields
		private long content;
		#endregion

		#region Constructors
		internal Numeric(Identifier id, int val) : base(id)
		{
			this.content = val;
		}

		internal Numeric(Identifier id, long val) : base(id)
		{
			this.content = val;
		}
		#endregion
		 
		#region Attributes
		public int IntValue
		{
			// In the default unchecked context, values outside the int range wrap instead of
			// throwing.
			get {return (int)content;}
		}

		public long LongValue
		{
			get {return content;}
		}
		#endregion
	}
}
