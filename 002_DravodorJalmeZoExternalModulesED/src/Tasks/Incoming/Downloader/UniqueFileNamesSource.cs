/*
 * Wraps a non-empty array of records with unique file names; the constructor rejects null with
 * ArgumentNullException and an empty array with ArgumentException.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader
{
    internal class UniqueFileNamesSource : IUniqueFileNamesSource
    {
        public UniqueFileNamesSource(RecordWithUniq[] xmlUniqueNames)
        {
            this.XMLUniqueFileNames = xmlUniqueNames
                ?? throw new ArgumentNullException(nameof(xmlUniqueNames));
            
            if (xmlUniqueNames.Length == 0)
            {
                throw new ArgumentException("xmlUniqueNames.Length == 0", nameof(xmlUniqueNames));
            }
        }

        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        public RecordWithUniq[] XMLUniqueFileNames { get; private set; }
    }
}
