/*
 * Keeps named objects in a string-keyed dictionary and disposes them. A value goes to
 * Disposable.TryDisposeAndClearUnknown when another instance replaces it or when the container is
 * disposed. Dispose(true) handles every stored value and then drops the dictionary. The
 * finalizer's Dispose(false) does nothing.
 */
using System;
using System.Collections.Generic;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    internal class AdvancedInterfaces : IAdvancedInterfaces, IDisposable
    {
        private Dictionary<string, object> _ObjectsDict = new Dictionary<string, object>();

        #region  Конструкторы и деструкторы

        ~AdvancedInterfaces()
        {
            Dispose(false);
        }

        #endregion

        #region IAdvancedInterfaces Members

        public object this[string name]
        {
            get
            {
                object result;

                // TryGetValue sets result to null when the name is absent, so a missing name reads
                // as null instead of throwing.
                _ObjectsDict.TryGetValue(name, out result);

                return result;
            }

            set
            {
                object oldValue;

                // The old value is handed to TryDisposeAndClearUnknown unless the same instance
                // is assigned again.
                if (_ObjectsDict.TryGetValue(name, out oldValue) && !ReferenceEquals(oldValue, value))
                {
                    Disposable.TryDisposeAndClearUnknown(ref oldValue);
                }

                _ObjectsDict[name] = value;
            }
        }

        #endregion

        #region  IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ObjectsDict != null)
                {
                    foreach (var i in _ObjectsDict)
                    {
                        var j = i.Value;
                        // The value is copied to a local because a ref argument can't be the loop
                        // item's Value; the dictionary entry itself is left as is.
                        Disposable.TryDisposeAndClearUnknown(ref j);
                    }
                }

                _ObjectsDict = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
