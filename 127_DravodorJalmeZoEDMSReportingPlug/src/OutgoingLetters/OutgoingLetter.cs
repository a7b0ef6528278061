/*
 * Holds one outgoing letter as a report row. Index, Date and Content are stored as set, while
 * Author and the correspondent strings are built on first read from object IDs looked up in two
 * shared dictionaries. The caller should fill DictionaryObjectNames and DictionaryAddresses and
 * set AuthorID, Korrespondents and KorrespondentsPhysical before any derived string is read. Each
 * derived value is cached in its backing field after the first non-null result and is not rebuilt
 * when the IDs or dictionaries change later. Assigning null through a derived property's setter
 * clears the cache, so the next read builds the value again.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.OutgoingLetters
{
    /// <summary>
    /// Класс сущности для отчета.
    /// </summary>
    public class OutgoingLetter
    {
        /// <summary>
        /// Maps object IDs to display names. Author, Korrespondent and KorrespondentPhysical all
        /// read it, and keys are matched with the OID equality comparer.
        /// </summary>
        private System.Collections.Generic.Dictionary<DS.OID, string> _DictionaryObjectNames = new System.Collections.Generic.Dictionary<DS.OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// A dictionary assigned through this setter uses whatever comparer it was built with.
        /// Strings already cached in the derived properties keep their old values.
        /// </summary>
        public System.Collections.Generic.Dictionary<DS.OID, string> DictionaryObjectNames
        {
            get
            {
                return this._DictionaryObjectNames;
            }
            set
            {
                this._DictionaryObjectNames = value;
            }
        }

        /// <summary>
        /// Maps object IDs to addresses. Only KorrespondentPhysicalAddress reads it, and only for
        /// the first physical correspondent.
        /// </summary>
        private System.Collections.Generic.Dictionary<DS.OID, string> _DictionaryAddresses = new System.Collections.Generic.Dictionary<DS.OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        public System.Collections.Generic.Dictionary<DS.OID, string> DictionaryAddresses
        {
            get
            {
                return this._DictionaryAddresses;
            }
            set
            {
                this._DictionaryAddresses = value;
            }
        }

        protected string _Index;
        public string Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                this._Index = value;
            }
        }

        protected System.DateTime _Date;
        public System.DateTime Date
        {
            get
            {
                return this._Date;
            }
            set
            {
                this._Date = value;
            }
        }

        protected string _Content;
        public string Content
        {
            get
            {
                return this._Content;
            }
            set
            {
                this._Content = value;
            }
        }

        protected string _Author;
        public string Author
        {
            get
            {
                // Null means the name is not resolved yet. A value set explicitly, including an
                // empty string, is returned as is without a lookup.
                if (_Author == null)
                {
                    _Author = string.Empty;
                    _DictionaryObjectNames.TryGetValue(AuthorID, out _Author);
                }

                return _Author;
            }
            set
            {
                this._Author = value;
            }
        }

        protected DS.OID _AuthorID;
        public DS.OID AuthorID
        {
            get
            {
                return this._AuthorID;
            }
            set
            {
                this._AuthorID = value;
            }
        }

        protected string _Korrespondent;
        public string Korrespondent
        {
            get
            {
                // Names are joined with ';' in array order. IDs missing from DictionaryObjectNames
                // or mapping to an empty name are skipped. For IDs [A, B, C], where A maps to "X",
                // B is absent and C maps to "Y", the result is "X;Y". A null array yields an empty
                // string.
                if (_Korrespondent == null)
                {
                    _Korrespondent = string.Empty;
                    if (_Korrespondents != null)
                    {
                        for (int i = 0; i < _Korrespondents.Length; i++)
                        {
                            string TmpStr = string.Empty;
                            _DictionaryObjectNames.TryGetValue(_Korrespondents[i], out TmpStr);

                            if (!string.IsNullOrEmpty(TmpStr))
                            {
                                // The separator is added only when something is already written,
                                // so the result has no leading or trailing ';'.
                                if (!string.IsNullOrEmpty(_Korrespondent))
                                {
                                    _Korrespondent += ";";
                                }
                                _Korrespondent += TmpStr;
                            }
                        }
                    }
                }
                return _Korrespondent;
            }
            set
            {
                this._Korrespondent = value;
            }
        }

        protected DS.OID[] _Korrespondents;
        public DS.OID[] Korrespondents
        {
            get
            {
                return this._Korrespondents;
            }
            set
            {
                this._Korrespondents = value;
            }
        }

        protected string _KorrespondentPhysical;
        public string KorrespondentPhysical
        {
            get
            {
                // Built the same way as Korrespondent, but from KorrespondentsPhysical.
                if (_KorrespondentPhysical == null)
                {
                    _KorrespondentPhysical = string.Empty;
                    if (_KorrespondentsPhysical != null)
                    {
                        for (int i = 0; i < _KorrespondentsPhysical.Length; i++)
                        {
                            string TmpStr = string.Empty;
                            _DictionaryObjectNames.TryGetValue(_KorrespondentsPhysical[i], out TmpStr);

                            if (!string.IsNullOrEmpty(TmpStr))
                            {
                                if (!string.IsNullOrEmpty(_KorrespondentPhysical))
                                {
                                    _KorrespondentPhysical += ";";
                                }
                                _KorrespondentPhysical += TmpStr;
                            }
                        }
                    }
                }
                return _KorrespondentPhysical;
            }
            set
            {
                this._KorrespondentPhysical = value;
            }
        }

        protected DS.OID[] _KorrespondentsPhysical;
        public DS.OID[] KorrespondentsPhysical
        {
            get
            {
                return this._KorrespondentsPhysical;
            }
            set
            {
                this._KorrespondentsPhysical = value;
            }
        }

        protected string _KorrespondentPhysicalAddress;
        public string KorrespondentPhysicalAddress
        {
            get
            {
                if (_KorrespondentPhysicalAddress == null)
                {
                    _KorrespondentPhysicalAddress = string.Empty;
                    // Only the first physical correspondent's address is used and later IDs are
                    // ignored. A null or empty array leaves the address empty.
                    if (KorrespondentsPhysical != null && KorrespondentsPhysical.Length > 0)
                    {
                        _DictionaryAddresses.TryGetValue(KorrespondentsPhysical[0], out _KorrespondentPhysicalAddress);
                    }
                }
                return _KorrespondentPhysicalAddress;
            }
            set
            {
                this._KorrespondentPhysicalAddress = value;
            }
        }
    }
}
