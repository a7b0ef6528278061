using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.EDMS.Reporting
{
    public class ExecutorDescription
    {
        #region fields and ctor
        private DS.OID _OID;
        private string _DisplayName;

        public ExecutorDescription(DS.OID oid, string displayName)
        {
            _OID = oid;
            _DisplayName = displayName;
        }
        #endregion

        #region props
        public DS.OID ID
        {
            get
            {
                return _OID;
            }
            set
            {
                _OID = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                _DisplayName = value;
            }
        }
        #endregion
    }


    public class Comparer : IComparer<ExecutorDescription>
    {
        #region IComparer<ExecutorDescription> Members

        /// <summary>
        /// Логика такова, что сначала сравниваются строковые поля (дисплейные имена),
        /// а потом - если дисплейные имена равны - только тогда еще возможно сравнение по идентификаторам.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(ExecutorDescription x, ExecutorDescription y)
        {
            // Names are compared first; only when both names and IDs match does the ID text decide
            // the result.
            int valueNAME = String.Compare(x.DisplayName, y.DisplayName);
            // Different IDs return the name order, so two executors with the same name but
            // different IDs compare as equal and collapse to one key in a SortedDictionary.
            if(!OID.Equals(x.ID, y.ID)) return valueNAME;
            if(!String.Equals(x.DisplayName, y.DisplayName)) return valueNAME;

            // Reached only when the IDs are equal, so this comparison gives the string form of
            // equal IDs.
            String xDisplayName = OID.ToString(x.ID);
            String yDisplayName = OID.ToString(y.ID);
            return String.Compare(xDisplayName, yDisplayName);
        }

        #endregion
    }
}
