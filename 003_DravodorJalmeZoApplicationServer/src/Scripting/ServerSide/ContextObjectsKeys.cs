/*
 * Static string keys for context objects, each equal to its own field name, for example
 * "ScriptOID". The class has only an empty constructor besides them.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    public class ContextObjectsKeys
	{
		public ContextObjectsKeys()
		{
		  
		}

		public static readonly string ISession = "ISession";
		public static readonly string ISessionFactory = "ISessionFactory";
		public static readonly string ScriptOID = "ScriptOID";

		public static readonly string TraceSource = "TraceSource";
	}
}
