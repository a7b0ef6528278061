// No part defined it; written from its callers: Configuration/Configuration.cs (wrapped in SettingsLoaderCached)
// and Tasks/TaskManager.cs build it on the object data manager. The settings stand on the routing documents library
// object (166 Schema/Library Objects.LibraryOID); absent values take the defaults of the client's form
// (112 ColorHighlightingControl): both off, 7 days, and a day count outside 1..365 is taken as 7.
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using RoutingLibrary = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    /// <summary>
    /// Reads the colour highlighting settings from the routing documents library.
    /// </summary>
    internal class SettingsLoader : ISettingsLoader
    {
        internal static readonly TPropertyTag[] Tags = new[]
        {
            RoutingLibrary.Attributes.ColorHighlightingOfTasks.Tag,
            RoutingLibrary.Attributes.ColorHighlightDueDateApproaching.Tag,
            RoutingLibrary.Attributes.ColorHighlightDueDateApproaching_NumberOfDays.Tag,
        };

        private IObjectDataManager _Obj;

        public SettingsLoader(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        public Settings Load()
        {
            return FromProperties(_Obj.GetProperties(RoutingLibrary.Objects.LibraryOID, Tags));
        }

        /// <summary>
        /// The settings in the library's properties, read in the order of Tags; a property that is absent comes back
        /// under another tag and leaves the default.
        /// </summary>
        internal static Settings FromProperties(ObjectProperty[] props)
        {
            var settings = new Settings
            {
                DueDateApproachNumberOfDays = RoutingLibrary.Attributes.ColorHighlightDueDateApproaching_NumberOfDays.DEFAULT_NUMBER_OF_DAYS
            };
            if (props == null)
                return settings;

            if (props.Length > 0 && props[0].PropertyTag.IsEquals(Tags[0]))
                settings.ColorHighlightingOfTasks = props[0].Value.GetbVal();
            if (props.Length > 1 && props[1].PropertyTag.IsEquals(Tags[1]))
                settings.ColorHighlightDueDateApproaching = props[1].Value.GetbVal();
            if (props.Length > 2 && props[2].PropertyTag.IsEquals(Tags[2]))
            {
                var days = props[2].Value.GetiVal();
                if (days >= RoutingLibrary.Attributes.ColorHighlightDueDateApproaching_NumberOfDays.DEFAULT_NUMBER_OF_DAYS_MIN
                    && days <= RoutingLibrary.Attributes.ColorHighlightDueDateApproaching_NumberOfDays.DEFAULT_NUMBER_OF_DAYS_MAX)
                    settings.DueDateApproachNumberOfDays = days;
            }

            return settings;
        }
    }
}
