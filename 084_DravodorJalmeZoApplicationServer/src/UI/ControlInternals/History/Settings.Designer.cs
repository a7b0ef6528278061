using System.Configuration;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History
{
    internal sealed partial class Settings
    {
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("")]
        [UserScopedSettingAttribute()]
        public string State
        {
            get
            {
                return ((string)(this["State"]));
            }
            set
            {
                this["State"] = value;
            }
        }
    }
}
