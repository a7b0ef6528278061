/*
 * Serializable value record that groups a document number and date with change reason and source
 * text.
 */
namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces
{
    using System;

    [Serializable]
    public struct PhysicalPersonChangeReason
    {
        public string DocumentNumber;
        public DateTime DocumentDate;
        public string ChangeReason;
        public string SourceInformation;
    }
}
