/*
 * Names the dictionaries a ComboBoxDictionary can query; _GetDictionaryOID maps each value to a
 * dictionary object.
 */
namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    /// <summary>
    /// Dictionaries used by person combo boxes
    /// </summary>
    public enum Dictionary
    {
        Country = 0,
        FirstName = 1,
        InvalidNote = 2,
        Settlement = 3,
        Region = 4,
        MiddleName = 5,
        District = 6,
        Status = 7,
        Street = 8,
        LastName = 9,
        ChangeReason = 10,
        /// <summary>
        /// Its object comes from InitializeEx, not a fixed OID.
        /// </summary>
        TerritorialSubdivisions = 11,
    }
}
