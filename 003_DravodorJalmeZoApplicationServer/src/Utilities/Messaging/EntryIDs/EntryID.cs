/*
 * Abstract base for entry identifiers that serialize to bytes and carry flags.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs
{
	public abstract class EntryID
	{
		public abstract byte[] ToByteArray();

		public virtual UInt32 abFlags { get; set; }
	}
}
