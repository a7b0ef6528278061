/*
 * A script context type that adds nothing to MarshalByRefObjectScriptContext.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
    public class ScriptContext
		: MarshalByRefObjectScriptContext
	{
	}
}
