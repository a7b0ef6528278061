/*
 * Holds an executor's object id and display name, and defines a comparer that orders such
 * descriptions by display name. When two different ids share a display name, the comparer orders
 * them by the ids' string forms, so distinct executors with the same name still get a non-zero
 * order.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    public class ExecutorDescription
    {
        private DS.OID _OID;

        private string _DisplayName = null;

        public ExecutorDescription(DS.OID oid, string displayName)
        {
            _OID = oid;
            _DisplayName = displayName;
        }

        public DS.OID ID
        {
            get { return _OID; }
            set { _OID = value; }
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
    }

    public class Comparer : IComparer<ExecutorDescription>
    {
        public int Compare(ExecutorDescription x, ExecutorDescription y)
        {
          // Culture-sensitive name comparison; it is the result whenever the ids are equal or the
          // names differ.
          int iResult = string.Compare(x.DisplayName, y.DisplayName);

          if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(x.ID, y.ID)) return iResult;
          // Reached only when the ids differ; equal names fall through to the id tie-break below.
          if (!string.Equals(x.DisplayName, y.DisplayName)) return iResult;

          string sX = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(x.ID);
          string sY = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(y.ID);

          return string.Compare(sX, sY);
        }
  }
}
