/*
 * Names fourteen dictionaries with fixed integer codes 0 to 13, declared in an order that is not
 * alphabetical.
 */
namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces
{
    public enum PhysicalPersonDictionary : int
    {
		Country = 0,
		FirstName = 1,
		InvalidNote = 2,
		CategoryOfPhysicalPerson = 3,
		Settlement = 4,
		Region = 5,
		MiddleName = 6,
		District = 7,
		Status = 8,
		Street = 9,
		LastName = 10,
		ChangeReason = 11,
        /// <summary>
        /// Codes run without gaps, so a new entry takes the next unused value, 14.
        /// </summary>
        ReasonException = 12,
        SourceInformation = 13
    }
}
