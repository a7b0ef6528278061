using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.History.Interfaces
{
    /// <summary>
    /// Information about which <see cref="IEventAnalyzer"/> communicates
    /// with <see cref="Schema.ExternalModule"/>.
    /// </summary>
    public interface IEventInformation
    {
        /// <summary>
        /// Gets or sets the entry properties.
        /// </summary>
        /// <value>
        /// The entry properties.
        /// </value>
        List<DS.ObjectProperty> EntryProperties { get; set; }

        /// <summary>
        /// Gets or sets the string representation of the event.
        /// </summary>
        string EventString { get; set; }

        /// <summary>
        /// Gets or sets the author OID.
        /// </summary>
        /// <value>
        /// The author OID.
        /// </value>
        DS.OID AuthorOID { get; set; }

        /// <summary>
        /// Gets or sets the acting author OID.
        /// </summary>
        /// <value>
        /// The acting author OID.
        /// </value>
        DS.OID ActingAuthorOID { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether the entry is created.
        /// </summary>
        /// <value>
        ///   <c>true</c> if created; otherwise, <c>false</c>.
        /// </value>
        bool Created { get; set; }

        /// <summary>
        /// Gets or sets the time of the occurence of the event.
        /// </summary>
        /// <value>
        /// The timestamp.
        /// </value>
        long Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the additional messages.
        /// </summary>
        /// <value>
        /// The additional messages.
        /// </value>
        List <String> AdditionalMessages { get; set; }
    }
}
