/*
 * Gathers the '#'-prefixed key strings for router account fields as constants, so every caller
 * that reads or writes these fields uses identical text.
 */
namespace Dravodor.GalviNor.Provider
{
    public static class RouterAccountKeys
    {

        /// <summary>
        /// As const fields, these values are copied into each referencing assembly at compile time,
        /// so editing one requires rebuilding its callers.
        /// </summary>
        public const string KeepInAddressBook = "#KEEPINADDRBOOK";
        public const string Address = "#ABSADDRESS";
        public const string FullName = "#FULLNAME";
        public const string Comment = "#COMMENT";
        public const string Phone = "#PHONE";
        public const string FirstName = "#SurName";
        public const string SurName = "#FirstName";
        /// <summary>
        /// Keys mix all-caps and mixed-case spellings; where matching is case-sensitive, only these
        /// exact strings will match.
        /// </summary>
        public const string Country = "#Country";
        public const string Region = "#Region";
        public const string City = "#City";
        public const string Job = "#Job";
        public const string Organiztion = "#Organization";
        public const string Department = "#Departament";
        public const string Room = "#Room";
        public const string PostIndex = "#PostIndex";
        public const string PostAddress = "#PostAddress";
        public const string Helper = "#Helper";
        public const string UserID = "#USERID";
        public const string Serial = "#Serial";
        public const string ObtelixID = "#NBUID";
        public const string Street = "#STREET";
        public const string DepartmentLocationString = "#DEPARTMENTLOCATIONSTRING";
  
    }
}
