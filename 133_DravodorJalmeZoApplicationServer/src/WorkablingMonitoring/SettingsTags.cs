/*
 * Lists the six monitoring setting attributes that SettingsLoader requests in a single call.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema.WorkablingMonitoring;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    /// <summary>Static storage of settings tags.</summary>
    internal class SettingsTags
    {
        public SettingsTags()
        {
        }

        /// <summary>
        /// The order is a contract: SettingsLoader reads the results by position 0 to 5, so adding
        /// or reordering tags here means changing those indexes too.
        /// </summary>
        public static readonly TPropertyTag[] SETTINGS_TAGS = new[] { Attributes.Active.Tag, 
                                                                     Attributes.SenderAddress.Tag, 
                                                                     Attributes.RecipientAddresses.Tag, 
                                                                     Attributes.SMTPServer.Tag, 
                                                                     Attributes.Port.Tag, 
                                                                     Attributes.UserPassword.Tag };
    }
}
