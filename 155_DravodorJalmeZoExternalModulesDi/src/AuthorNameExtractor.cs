using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components
{
    public class AuthorNameExtractor
    {
        private const string _ID_DATA_COMMON_NAME = "2.5.4.3";

        public static string ExtractAuthorName(string signFileName)
        {
            List<string> namesList = new List<string>();
            var data = File.ReadAllBytes(signFileName);
            // File read errors and malformed encodings surface as exceptions; nothing is caught
            // here.
            var reader = new AsnReader(new ReadOnlyMemory<byte>(data), AsnEncodingRules.BER);
            return _Split(reader, namesList);
        }

        private static string _Split(AsnReader src, List<string> namesList)
        {
            // The flag is local to this level, so only a primitive value at the same level after
            // the common-name OID is taken as a name.
            bool useData = false;

            while (src.HasData)
            {
                Asn1Tag tag = src.PeekTag();
                if (tag.IsConstructed)
                {
                    var contentBytes = src.PeekContentBytes();
                    src.ReadEncodedValue();

                    string x = _Split(new AsnReader(contentBytes, AsnEncodingRules.BER), namesList);
                    if (x != null)
                    {
                        // A nested level returns non-null only once two names are stored, so this
                        // passes the second name upward unchanged; e.g. names "A" then "B" give
                        // "B".
                        if (namesList.Count == 2)
                        {
                            return x;
                        }
                    }
                }
                else
                {
                    if (tag == Asn1Tag.ObjectIdentifier)
                    {
                        var oid = src.ReadObjectIdentifier();
                        // A later OID that is not common-name clears a pending flag before any
                        // value is read.
                        useData = (oid == _ID_DATA_COMMON_NAME);
                        if (!useData)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        var contentBytes = src.ReadEncodedValue();
                        if (useData)
                        {
                            string x = _GetString(new AsnReader(contentBytes, AsnEncodingRules.BER));
                            namesList.Add(x);
                            if (namesList.Count == 2)
                            {
                                return x;
                            }
                            useData = false;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a primitive universal string using the string type given by its own tag.
        /// </summary>
        private static string _GetString(AsnReader src)
        {
            Asn1Tag tag0 = src.PeekTag();
            if (!tag0.IsConstructed && !(tag0 == Asn1Tag.ObjectIdentifier))
            {
                if (tag0.TagClass == TagClass.Universal)
                {
                    return src.ReadCharacterString((UniversalTagNumber)tag0.TagValue);
                }
                return src.ReadCharacterString(UniversalTagNumber.UTF8String);
            }
            return null;
        }
    }
}
