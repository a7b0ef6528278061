/*
 * Declares a web module whose title and version are fixed values, and whose script registration
 * appends two script names to the caller's list before the base module's registration runs on that
 * same list.
 */
using System;
using System.Collections.Generic;

namespace JalmeZo.Web.Connection
{
    public class ConnectionModule : JalmeZo.Web.Modules.BaseModule
    {
        #region public override

        public override String Title
        {
            get
            {
                return "ConnectionModule";
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        public override void RegisterScript(IList<String> scriptLists)
        {
            // The localization script is appended before the connection script, so it comes
            // earlier in the list.
            this._AddToList(scriptLists, "Scripts.Localization.js");
            this._AddToList(scriptLists, "Scripts.Connection.js");

            base.RegisterScript(scriptLists);
        }

        #endregion public override
    }
}
