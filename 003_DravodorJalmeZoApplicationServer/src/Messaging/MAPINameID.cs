/*
 * Identifies a named property by a property set plus either an ID or a name, chosen by Kind. The
 * constructor stores idOrName in ID for MNID_ID and in Name for every other kind, leaving the
 * other field unset. Equality, hashing and both string forms use Kind to pick which of the two
 * fields counts.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    [Serializable]
    public class MAPINameID
    {
        public MAPINameID(string propertySet, MAPINameIDKind kind, string idOrName)
        {
            PropertySet = propertySet;
            Kind = kind;
            // Any kind other than MNID_ID is treated as a name.
            if (kind == MAPINameIDKind.MNID_ID)
            {
                ID = idOrName;
            }
            else
            {
                Name = idOrName;
            }
        }

        public string PropertySet { get; private set; }

        public MAPINameIDKind Kind { get; private set; }

        /// <summary>
        /// Identifier.   
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// Name of property.
        /// </summary>
        public string Name { get; private set; }

        public override string ToString()
        {
            // For example, kind MNID_ID, set "S" and ID "12" give "MNID_ID: S: 12".
            System.Text.StringBuilder b = new System.Text.StringBuilder(255);
            b.Append(Kind.ToString());
            b.Append(": ");
            b.Append(PropertySet);
            b.Append(": ");
            b.Append(Kind == MAPINameIDKind.MNID_ID ? ID : Name);
            return b.ToString();
        }

        /// <summary>
        /// Leaves out the kind and property set. It returns "Id: 12" for an ID entry and the bare
        /// name otherwise.
        /// </summary>
        public string ToShortString()
        {
            if (Kind != MAPINameIDKind.MNID_ID)
            {
                return Name;
            }
            return "Id: " + ID;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            MAPINameID p = obj as MAPINameID;
            if ((object)p == null)
            {
                return false;
            }

            // The argument is already typed as MAPINameID here, so this calls the typed overload
            // below rather than recursing.
            return this.Equals(p);
        }
        public bool Equals(MAPINameID p)
        {
            // If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            // Return true if the fields match:

            bool result = false;
            // string.Compare is culture-aware and case-sensitive, so property-set strings that
            // differ only in letter case are unequal.
            result =
                (this.Kind == p.Kind) &&
                (string.Compare(this.PropertySet, p.PropertySet) == 0);
            if (result)
            {
                if (Kind == MAPINameIDKind.MNID_ID)
                {
                    // Only the field selected by Kind is compared, so a stray value in the other
                    // field has no effect on equality.
                    result = ID == p.ID;
                }
                else
                {
                    result = Name == p.Name;
                }
            }
            return result;
        }

        public override int GetHashCode()
        {
            // Mirrors Equals by mixing in only the field that Kind selects, so equal objects
            // produce equal hashes.
            int result = Kind.GetHashCode() ^ PropertySet.GetHashCode();
            if (Kind == MAPINameIDKind.MNID_ID)
            {
                result = result ^ ID.GetHashCode();
            }
            else
            {
                result = result ^ Name.GetHashCode();
            }
            return result;
        }

        /// <summary>
        /// Checks ReferenceEquals and casts to object so that the null checks do not call this
        /// operator again.
        /// </summary>
        public static bool operator ==(MAPINameID a, MAPINameID b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }


        public static bool operator !=(MAPINameID a, MAPINameID b)
        {
            return !(a == b);
        }
    }




}
