/*
 * Bit flags for point notification states, where All combines both non-zero values.
 */
using System;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;

using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Interfaces;


namespace Dravodor.JalmeZo.EDMS.Plugins.Data.Routes.Notification
{
    [Flags]
    public enum PointNotifactionState
    {
        None = 0,

        OnlyAgree = 0x0001,

        /// <summary>
        /// The value is 0x0010 (16), not 2, but it shares no bit with OnlyAgree, so All is 0x0011
        /// (17).
        /// </summary>
        OnlyNotAgree = 0x0010,

        All = OnlyAgree | OnlyNotAgree,
    }
}
