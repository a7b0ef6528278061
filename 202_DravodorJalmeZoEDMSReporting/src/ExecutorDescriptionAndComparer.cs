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
            // Names are compared first; only when the names match does the ID text decide
            // the result.
            int valueNAME = String.Compare(x.DisplayName, y.DisplayName);
            // Different names return the name order; equal names with equal IDs compare as equal,
            // so two executors with the same name but different IDs stay separate keys.
            if(valueNAME != 0) return valueNAME;
            if(OID.Equals(x.ID, y.ID)) return valueNAME;

            // Reached only when the names match and the IDs differ, so this comparison orders
            // them by the string form of their IDs.
            String xDisplayName = OID.ToString(x.ID);
            String yDisplayName = OID.ToString(y.ID);
            return String.Compare(xDisplayName, yDisplayName);
        }

        #endregion
    }
}
