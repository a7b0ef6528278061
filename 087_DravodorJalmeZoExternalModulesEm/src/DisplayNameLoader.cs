using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications
{
    // дотягивает имена объектов
    internal class DisplayNameLoader
    {
        // объект-обработчик
        private IObjectDataManager _Obj;

        // состояние заполнения имен объектов
        private bool _NamesLoaded;

        // блокировочный обьект
        private object _LockRoot = new object();

        // объекты-имена (null - имя не загружено)
        private Dictionary<OID, string> _IDsToNames = new Dictionary<OID, string>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

        // Инициализирует новый объект
        public DisplayNameLoader(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;
        }

        // добавляет объект
        public void AddObject(params OID[] ids)
        {
            // The lock covers the whole update so that a concurrent GetName never sees the
            // dictionary half filled.
            lock(_LockRoot)
            {
                if (ids == null || ids.Length == 0)
                    return;

                foreach(OID id in ids)
                {
                    // Empty or unspecified IDs are skipped, so GetName returns an empty string for
                    // them.
                    if (id.IsEmptyOrUnspecified())
						continue;
                    // A null value marks the name as not yet loaded. Adding an ID that is already
                    // present keeps its name.
                    if (!_IDsToNames.ContainsKey(id))
                    {
                        _IDsToNames[id] = null;
                        _NamesLoaded = false;
                    }
                }
            }
        }

        // Дотягивает имена объектов
        private void _LoadNames()
        {
            lock(_LockRoot)
            {
                // Names load in one batch. IDs added after a load mark the names for reloading on
                // the next GetName.
                if (_NamesLoaded)
                    return;
                if (_IDsToNames.Count > 0)
                {
                    OID[] objects = _IDsToNames.GetKeyArray();
                    // The names array is read by index, so it must line up one to one with the key
                    // array.
                    string[] names = _Obj.GetObjectDisplayNames(objects);
                    for (int i = 0; i < objects.Length; i++)
                        _IDsToNames[objects[i]] = names[i];
                }
                _NamesLoaded = true;
            }
        }

        // Отдает имя объекта по ID объекта
        public string GetName(OID id)
        {
            lock(_LockRoot)
            {
                // Unknown IDs give an empty string. Known IDs whose name is not loaded give null.
                if (!_IDsToNames.ContainsKey(id))
                    return string.Empty;// если объекта нет в списке - возвращаем пустую строку
                // The first lookup of a known ID triggers the one batch call for every ID
                // registered so far.
                _LoadNames();
                string result;
                _IDsToNames.TryGetValue(id, out result);
                return result;
            }
        }
    }
}
