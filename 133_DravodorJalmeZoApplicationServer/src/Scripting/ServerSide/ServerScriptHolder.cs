/*
 * Extends ScriptHolder so that the base compilation runs at most once per holder, with trace lines
 * at start and completion. CreateScriptInstance compiles first if needed and then builds a
 * ScriptInstance over this holder.
 */
using System;
using System.Runtime.Remoting;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Scripting;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    class ServerScriptHolder : ScriptHolder
    {
        private bool _Compiled = false;

        public ServerScriptHolder(AppDomain domain, ISession session, DS.OID[] scriptOIDs, string debugRootPath)
            : base(domain, session, scriptOIDs, debugRootPath) { }

        public override void Compile()
        {
            // _Compiled is set only after base.Compile returns, so a compile that throws is
            // attempted again on the next call.
            if (!_Compiled)
            {
                using (new ScriptingExecutionTimeTrace("ServerScriptHolder.Compile"))
                {
                    // Traces only when the holder has at least one OID, so an empty array is never
                    // indexed.
                    if (base.ScriptOIDs.Length > 0)
                        TraceSource.Instance.TraceVerbose("Script {0} compilation...", base.ScriptOIDs[0].ToStringRepresentation());
                    base.Compile();
                    _Compiled = true;
                    if (base.ScriptOIDs.Length > 0)
                        TraceSource.Instance.TraceVerbose("Script {0} compilation completed sucessfully.", base.ScriptOIDs[0].ToStringRepresentation());
                }
            }
        }

        internal ScriptInstance CreateScriptInstance()
        {
            using (new ScriptingExecutionTimeTrace("ServerScriptHolder.CreateScriptInstance"))
            {
                Compile();
                // Compile runs before the ScriptInstance constructor, which creates script objects
                // from AssemblyCompiler.
                return new ScriptInstance(this);
            }
        }
    }
}
