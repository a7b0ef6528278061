/*
 * Holds a list of external mail server account settings together with a
 * Pop3ExternalAccountClientCallback as one state object.
 */
using System.Collections.Generic;

using Dravodor.InternetMail.Settings;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InboundMessagesController
{
    class CheckMailState
    {
        public List<ExternalMailServerAccountSettings> List;
        public Pop3ExternalAccountClientCallback ExternalAccountClientCallback;
    }
}
