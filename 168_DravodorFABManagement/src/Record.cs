/*
 * Represents one address-book entry and converts it to and from a single semicolon-separated line.
 * FromString splits the line, unescapes each field and maps fields by position, merging the
 * primary address with optional extra addresses from fields 23 and 24. ToString writes the same
 * layout with escaping. Equality and hashing compare that serialized line. Assigning Addresses
 * notifies the owning IRecordSite so that it can re-key the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.FAB.Management
{
    [Serializable]
    public class Record
    {
        public static readonly string AddressTypeFMAIL = "FMAIL";
        public static readonly string AddressTypeSMTP = "SMTP";

        /// <summary>
        /// Set by the owning collection; while it is non-null, assigning Addresses calls its
        /// OnPropertyChanged.
        /// </summary>
        public IRecordSite RecordSite { get; set; }

        public string DisplayName { get; set; }
        public string Comment { get; set; }
        private string[] _AddressTypes;
        /// <summary>
        /// Parallel to Addresses, since FromString builds AddressTypes[i] as the type of
        /// Addresses[i].
        /// </summary>
        public string[] AddressTypes
        {
            get { return _AddressTypes; }
            set 
            {
                // Rejects null or empty arrays, so once assigned there is at least one type.
                if ((value == null) || (value.Length == 0)) throw new ArgumentNullException("value");
                _AddressTypes = value; 
            }
        }
        private string[] _Addresses;

        /// <summary>
        /// Only assigning a whole new array sends the notification with the old and new arrays;
        /// changing an element inside the current array does not.
        /// </summary>
        public string[] Addresses
        {
            get { return _Addresses; }
            set
            {
                if ((value == null) || (value.Length == 0)) throw new ArgumentNullException("value");
                var oldValue = _Addresses;
                _Addresses = value;
                if (RecordSite != null)
                    RecordSite.OnPropertyChanged(this, "Address", oldValue, _Addresses);                
            }
        }
        public string Telephone { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string Title { get; set; }
        public string Room { get; set; }
        public string EmailBoxName { get; set; }
        public string UserIdentifier { get; set; }
        public string SurName { get; set; }
        public string GivenName { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        public string PostalAddress { get; set; }
        public string Assistant { get; set; }
        public string[] EncryptProviderIDs { get; set; }
        public string[] EncryptCertificatesIDs { get; set; }
        public string[] DelegatedAddresses { get; set; }
        public string DepartmentLocationString { get; set; }
        /// <summary>
        /// Returns null for null or empty input and throws ArgumentException for fewer than four
        /// fields, which Load turns into a skipped line.
        /// </summary>
        public static Record FromString(string data, string defaultAddressType)
        {            
            if (string.IsNullOrEmpty(data)) return null;

            Record result = new Record();

            data = data.Trim();
            // Splitting happens before unescaping, so a "\3b" inside a value survives the split
            // and only then becomes ';'.
            var fields = data.Split(new char[] { ';' });
            ModifyEscapeSequencesToCorrectSigns(ref fields);
            if (fields.Length < 4)
                throw new ArgumentException("data");
            result.DisplayName = fields[0];
            result.Comment = fields[1];
            var addressTypes = new List<string>();
            var addresses = new List<string>();
            // An empty type field takes the caller's default, such as the collection's ADDRTYPE
            // header or FMAIL.
            if (string.IsNullOrEmpty(fields[2]))
                addressTypes.Add(defaultAddressType);
            else
                addressTypes.Add(fields[2]);
            // Field 3 always becomes the primary address, even when it is empty; AddRecord then
            // skips such a record.
            addresses.Add(fields[3]);
            if (fields.Length > 4)
                result.Telephone = fields[4];
            if (fields.Length > 5)
                result.Company = fields[5];
            if (fields.Length > 6)
                result.Department = fields[6];
            if (fields.Length > 7)
                result.Title = fields[7];
            if (fields.Length > 8)
                result.Room = fields[8];
            if (fields.Length > 9)
                result.EmailBoxName = fields[9];
            if (fields.Length > 10)
                result.UserIdentifier = fields[10];
            if (fields.Length > 11)
                result.SurName = fields[11];
            if (fields.Length > 12)
                result.GivenName = fields[12];
            if (fields.Length > 13)
                result.City = fields[13];
            if (fields.Length > 14)
                result.StateOrProvince = fields[14];
            if (fields.Length > 15)
                result.Country = fields[15];
            if (fields.Length > 16)
                result.PostalCode = fields[16];
            if (fields.Length > 17)
                result.PostalAddress = fields[17];
            if (fields.Length > 18)
                result.Assistant = fields[18];
            // Each of the three lists in fields 19 to 21 is read when its field exists.
            if (fields.Length > 19)
                result.EncryptProviderIDs = fields[19].Split(new char[] { ',' });
            if (fields.Length > 20)
                result.EncryptCertificatesIDs = fields[20].Split(new char[] { ',' });
            if (fields.Length > 21)
                result.DelegatedAddresses = fields[21].Split(new char[] { ',' });
            if (fields.Length > 22)
                result.DepartmentLocationString = fields[22];

            // Extra addresses need fields 23 and 24 both non-empty and holding the same number of
            // comma-separated items. "SMTP,FMAIL" with "a@x" gives 2 against 1, so both are
            // ignored and only the primary address is kept.
            if (fields.Length > 24)
                if (!string.IsNullOrEmpty(fields[23]))
                    if (!string.IsNullOrEmpty(fields[24]))
                    {
                        var additinalAddressTypes = fields[23].Split(new char[] { ',' });
                        var additinalAddresses = fields[24].Split(new char[] { ',' });
                        if ((additinalAddressTypes.Length > 0) && (additinalAddressTypes.Length == additinalAddresses.Length))
                        {
                            addressTypes.AddRange(additinalAddressTypes);
                            addresses.AddRange(additinalAddresses);
                        }
                    }
            // Addresses is assigned last; the new record has no RecordSite yet, so no notification
            // fires.
            result.AddressTypes = addressTypes.ToArray();
            result.Addresses = addresses.ToArray();
            return result;
        }
        public static string ToString(Record data)
        {
            return data.ToString();
        }
        /// <summary>
        /// Always writes 25 fields each followed by ';', so FromString sees 26 fields including a
        /// trailing empty one. A ';' or newline inside a value is written as the escape sequence
        /// that FromString turns back into it.
        /// </summary>
        public override string ToString()
        {
            return  GetStringValue(DisplayName) + ";" +
                    GetStringValue(Comment) + ";" +
                    GetStringValue(GetFirestAddressType()) + ";" +
                    GetStringValue(GetFirestAddress()) + ";" +
                    GetStringValue(Telephone) + ";" +
                    GetStringValue(Company) + ";" +
                    GetStringValue(Department) + ";" +
                    GetStringValue(Title) + ";" +
                    GetStringValue(Room) + ";" +
                    GetStringValue(EmailBoxName) + ";" +
                    GetStringValue(UserIdentifier) + ";" +
                    GetStringValue(SurName) + ";" +
                    GetStringValue(GivenName) + ";" +
                    GetStringValue(City) + ";" +
                    GetStringValue(StateOrProvince) + ";" +
                    GetStringValue(Country) + ";" +
                    GetStringValue(PostalCode) + ";" +
                    GetStringValue(PostalAddress) + ";" +
                    GetStringValue(Assistant) + ";" +
                    JoinStringValue(EncryptProviderIDs) + ";" +
                    JoinStringValue(EncryptCertificatesIDs) + ";" +
                    JoinStringValue(DelegatedAddresses) + ";" +
                    GetStringValue(DepartmentLocationString) + ";" +
                    JoinStringValue(GetAdditionalAddressTypes()) + ";" +
                    JoinStringValue(GetAdditionalAddresses()) + ";";                    
        }
        

        /// <summary>
        /// Returns null when the two arrays differ in length or either is missing, which leaves
        /// fields 23 and 24 empty in ToString so no extra entries are written.
        /// </summary>
        private string[] GetAdditionalAddresses() 
        {
            if ((Addresses == null) || (AddressTypes == null) || (Addresses.Length != AddressTypes.Length))
                return null;
            return GetValuesWithoutFirst(Addresses);
        }
        private string[] GetAdditionalAddressTypes()
        {
            if ((Addresses == null) || (AddressTypes == null) || (Addresses.Length != AddressTypes.Length))
                return null;            
            return GetValuesWithoutFirst(AddressTypes);
        }

        /// <summary>
        /// Copies every element after index 0; a one-element array yields an empty array, which
        /// joins to an empty field.
        /// </summary>
        private static string[] GetValuesWithoutFirst(string[] values)
        {
            if ((values == null) || (values.Length < 1))
                return null;
            List<string> result = new List<string>();
            for (int i = 1; i < values.Length; i++)
                result.Add(values[i]);

            return result.ToArray();
        }
        /// <summary>
        /// Index 0 exists whenever the array is non-null, because the Addresses setter rejects
        /// empty arrays.
        /// </summary>
        private string GetFirestAddress() 
        {
            if (Addresses != null)
                return Addresses[0];
            return string.Empty;
        }
        private string GetFirestAddressType()
        {
            if (AddressTypes != null)
                return AddressTypes[0];
            return string.Empty;
        }
        /// <summary>
        /// A null list gives an empty field; otherwise the items are joined with commas and then
        /// escaped like a single value.
        /// </summary>
        private string JoinStringValue(string[] value)
        {
            if (value != null)
                return GetStringValue(string.Join(",", value));
            return string.Empty;
        }
        /// <summary>
        /// Escapes Environment.NewLine as the text "\r\n" and ';' as "\3b", the two sequences
        /// ModifyEscapeSequencesToCorrectSigns reverses; null and empty both become an empty field.
        /// </summary>
        private string GetStringValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
                return value.Replace(Environment.NewLine, "\\r\\n").Replace(";", "\\3b");
            return string.Empty;
        }

        /// <summary>
        /// Compares serialized lines, so RecordSite and NeedRemove play no part, and neither do
        /// extra addresses that ToString leaves out when the type and address counts differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return base.Equals(obj);
            var fabObj = obj as Record;
            if (fabObj == null) return base.Equals(obj);
            return (this.ToString() == fabObj.ToString());
        }

        /// <summary>
        /// Hashes the same string that Equals compares, so equal records get equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Rewrites the array elements in place, turning the text "\r\n" back into
        /// Environment.NewLine and "\3b" into ';'.
        /// </summary>
        private static void ModifyEscapeSequencesToCorrectSigns(ref string[] fields) 
        {
            const string equalsigns = "\\r\\n";
            const string returnsigns = "\\3b";
            if (fields.Length == 0) return;

            for (int i = 0; i < fields.Length; i++) 
            {
                string field = fields[i];
                field = field.Replace(equalsigns, Environment.NewLine);
                field = field.Replace(returnsigns, ";");
                fields[i] = field;
            }
        }

        /// <summary>
        /// Left out of ToString, so it is neither saved nor compared.
        /// </summary>
        public bool NeedRemove { get; set; }
    }
}
