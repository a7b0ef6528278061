/*
 * Serializable set of four string properties with no behaviour of its own.
 */
using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules
{
    [Serializable]
    public class AutoconfigParameters
    {
        public string DisplayName { get; set; }
        public string UniqName { get; set; }
        public string Description { get; set; }
        public string RelativePath { get; set; }
    }
}
