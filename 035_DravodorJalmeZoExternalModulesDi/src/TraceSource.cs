/*
 * A module-wide trace source, named after the module's namespace and set to Information level,
 * shared through Instance. Each helper is marked Conditional("TRACE"), so calls to it vanish from
 * builds without that symbol. Verbose messages are filtered out at the default Information level
 * unless configuration lowers it.
 */
using System.Diagnostics;


namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration
{
	internal sealed class TraceSource
		: System.Diagnostics.TraceSource
	{
		/// <summary>
		/// Создает экземпляр трейс источника.
		/// </summary>
		public TraceSource()
			: base("Dravodor.JalmeZo.ExternalModules.DirectoryIntegration", SourceLevels.Information)
		{
		}

		#region Trace methods
		[Conditional("TRACE")]
		public void TraceVerbose(string message)
		{
			TraceEvent(TraceEventType.Verbose, 0, message);
		}

		[Conditional("TRACE")]
		public void TraceVerbose(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Verbose, 0, message, args);
		}

		[Conditional("TRACE")]
		public void TraceError(string message)
		{
			TraceEvent(TraceEventType.Error, 0, message);
		}

		[Conditional("TRACE")]
		public void TraceError(object message)
		{
			TraceError(message.ToString());
		}
		[Conditional("TRACE")]
		public void TraceError(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Error, 0, message, args);
		}

		[Conditional("TRACE")]
		public void TraceInternalError(string message, params object[] args)
		{
			// First inserts message into the internal-error format text, then formats that
			// combined text again with args.
			TraceError(string.Format(Resource.InnerErrorHappend, message), args);
		}
		#endregion

		/// <summary>
		/// Статическая единая точка доступа к трейсу
		/// </summary>
		public static TraceSource Instance = new TraceSource();
	}
}
