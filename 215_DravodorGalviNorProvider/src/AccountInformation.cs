/*
 * Holds the data of one account as plain settable properties, and defines the Fields flags that
 * callers combine to say which of those properties a query or change should cover. No property
 * checks its input, any of them may be null, and the serializable mark lets .NET serialization
 * carry the four private backing fields too.
 */
using System;

namespace Dravodor.GalviNor.Provider
{
    // Information for an account.
    [Serializable]
    public class AccountInformation
    {
        // private
        private string _Address;
        private string _DisplayName;
        private string _Name;
        private string _Description;

        /// <summary>
        /// Holds any number of certificate identifiers; nothing here sets a default, so an account
        /// without them has null.
        /// </summary>
        public string[] CertificateIDs { get; set; }
        public string Email { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Department { get; set; }
        public string FirstName { get; set; }
        public string Job { get; set; }
        public string Organization { get; set; }
        public string Phone { get; set; }
        public string PostAddress { get; set; }
        public string PostIndex { get; set; }
        public string Region { get; set; }
        public string Room { get; set; }
        public string SurName { get; set; }
        public string DepartmentLocationString { get; set; }

        // Flags that define what can be queried and changed by Get/ChangeAccountInformation.
        [Flags()]
        public enum Fields
        {
            /// <summary>
            /// Each member is a single distinct bit, so values combine with | and are tested with
            /// &amp;; for example City | Phone gives 0x1040.
            /// </summary>
            Name = 0x00000001,
            DisplayName = 0x00000002,
            Address = 0x00000004,
            Description = 0x00000008,

            CertificateIDs = 0x00000020,

            City = 0x00000040,
            Country = 0x00000080,
            Department = 0x00000100,
            FirstName = 0x00000200,
            Job = 0x00000400,
            Organization = 0x00000800,
            Phone = 0x00001000,
            PostAddress = 0x00002000,
            PostIndex = 0x00004000,
            Region = 0x00008000,
            Room = 0x00010000,
            SurName = 0x00020000,
            Street = 0x00040000,
            DepartmentLocationString = 0x00080000,

            /// <summary>
            /// Sets every bit except the sign bit, so it includes each flag above, and a test such
            /// as (fields &amp; Fields.Address) != 0 is true for All.
            /// </summary>
            All = 0x7fffFFFF,
        }

        // Declarationen für die öffentlichen Eigenschaften der Klasse. ---------------------------
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
    }
}
