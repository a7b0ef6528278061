/*
 * Defines the module-management exception hierarchy: ExternalModulesException derives from
 * JalmeZoException, and AlreadyStarted, NotFound and NotStarted derive from it, so callers can
 * catch the whole group or one case. Each class offers serialization, message and
 * format-plus-values constructors; only the base class adds a message-plus-inner-exception one.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
	/// <summary>
	/// Base class for errors occurring in relation to extensibility module management.
	/// </summary>
	[Serializable]
	public class ExternalModulesException : JalmeZoException
	{
		/// <summary>
		/// Serialization constructor, needed for a [Serializable] exception to be rebuilt when it
		/// is deserialized.
		/// </summary>
		public ExternalModulesException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        
		public ExternalModulesException(string message) : base(message)
        {
        }

		public ExternalModulesException(string message, Exception innerException) : base(message, innerException)
        {
        }

		/// <summary>
		/// Formats first, e.g. ("Module {0} missing", "A") gives "Module A missing", then passes
		/// one string, which binds to the message constructor, so braces in the result are not
		/// formatted a second time.
		/// </summary>
		public ExternalModulesException(string format, params object[] values)
			: base(string.Format(format, values))
        {
        }
	}
	
	/// <summary>
	/// Error indicating an already loaded and started module.
	/// </summary>
	[Serializable]
	public class AlreadyStarted : ExternalModulesException 
	{
		public AlreadyStarted(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        
		public AlreadyStarted(string message) : base(message)
        {
        }

		public AlreadyStarted(string format, params object[] values)
			: base(string.Format(format, values))
        {
        }
	}
	
	/// <summary>
	/// Error indicating non server configured extensibility module.
	/// </summary>
	[Serializable]
	public class NotFound : ExternalModulesException 
	{
		public NotFound(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        
		public NotFound(string message) : base(message)
        {
        }

		public NotFound(string format, params object[] values)
			: base(string.Format(format, values))
        {
        }
	}
	
	/// <summary>
	/// Error indicating not loaded extensibility module.
	/// </summary>
	[Serializable]
	public class NotStarted : ExternalModulesException 
	{
		public NotStarted(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        
		public NotStarted(string message) : base(message)
        {
        }

		public NotStarted(string format, params object[] values)
			: base(string.Format(format, values))
        {
        }
	}
}
