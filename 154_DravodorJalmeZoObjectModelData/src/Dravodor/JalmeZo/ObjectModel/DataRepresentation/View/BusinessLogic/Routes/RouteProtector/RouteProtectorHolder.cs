using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector
{
    /// <summary>
    /// Класс, который содержит наборы данных о состоянии переключателей защиты.
    /// </summary>
    public class RouteProtectorHolder
    {
        private RouteProtectorInfo[] _RouteProtectorInfos;
        /// <summary>
        /// The values are the same instances held in the array, so setting a value through the
        /// indexer also changes the array entry.
        /// </summary>
        private Dictionary<string, RouteProtectorInfo> _UniqueNameToCheckedState = new Dictionary<string, RouteProtectorInfo>();
        private bool _ReadOnly;

        /// <summary>
        /// Создаёт экземпляр класса.
        /// </summary>
        /// <param name="routeProtectorInfos">Данные по состоянию переключателей.</param>
        /// <param name="readOnly">Признак "Только для чтения".</param>
        public RouteProtectorHolder(RouteProtectorInfo[] routeProtectorInfos, bool readOnly)
        {
            _ReadOnly = readOnly;
            _RouteProtectorInfos = routeProtectorInfos;

            // With no infos the map stays empty, and every indexer call throws
            // KeyNotFoundException.
            if (_RouteProtectorInfos == null || _RouteProtectorInfos.Length == 0)
            {
                return;
            }

            for (var i = 0; i < _RouteProtectorInfos.Length; i++)
            {
                RouteProtectorInfo info;
                // If a name occurs twice, the first entry wins in the map. Later duplicates stay
                // in the array and still count in AttributesForbiddenForModification.
                if (!_UniqueNameToCheckedState.TryGetValue(_RouteProtectorInfos[i].AttributeUniqueName, out info))
                {
                    _UniqueNameToCheckedState[_RouteProtectorInfos[i].AttributeUniqueName] = _RouteProtectorInfos[i];
                }
            }
        }

        /// <summary>
        /// Возвращает и устанавливает данные по состоянию переключателей.
        /// </summary>
        public RouteProtectorInfo[] RouteProtectorInfos
        {
            get
            {
                return _RouteProtectorInfos;
            }

            // The name map is rebuilt here, so the indexer addresses the infos just assigned.
            set
            {
                _RouteProtectorInfos = value;
                _UniqueNameToCheckedState.Clear();
                if (value != null)
                {
                    foreach (var info in value)
                    {
                        if (!_UniqueNameToCheckedState.ContainsKey(info.AttributeUniqueName))
                        {
                            _UniqueNameToCheckedState[info.AttributeUniqueName] = info;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает и устанавливает данные по уникальному имени переключателя.
        /// </summary>
        /// <param name="uniqName">Уникальное имя параметра.</param>
        public bool this[string uniqName]
        {
            // An unknown name throws KeyNotFoundException.
            get
            {
                return _UniqueNameToCheckedState[uniqName].DefaultValue;
            }

            set
            {
                _UniqueNameToCheckedState[uniqName].DefaultValue = value;
            }
        }

        /// <summary>
        /// Возвращает и устанавливает признак "Только для чтения"
        /// </summary>
        public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; } }

        /// <summary>
        /// Возвращает запрещённый для изменений список параметров.
        /// </summary>
        public string[] AttributesForbiddenForModification
        {
            // This is the inverse of how the switches were built: inverted and on, or direct and
            // off, means forbidden. For example, direct ChangeTerm off gives ["ChangeTerm"].
            get
            {
                if (_RouteProtectorInfos == null || _RouteProtectorInfos.Length == 0)
                {
                    return null;
                }

                var attributesForbiddenForModification = new List<string>();

                for (var i = 0; i < _RouteProtectorInfos.Length; i++)
                {
                    if (_RouteProtectorInfos[i].InvertMode && _RouteProtectorInfos[i].DefaultValue)
                    {
                        attributesForbiddenForModification.Add(_RouteProtectorInfos[i].AttributeUniqueName);
                    }
                    else
                        if (!_RouteProtectorInfos[i].InvertMode && !_RouteProtectorInfos[i].DefaultValue)
                        {
                            attributesForbiddenForModification.Add(_RouteProtectorInfos[i].AttributeUniqueName);
                        }
                }

                // Returns null rather than an empty array when nothing is forbidden, matching how
                // the helper reads a missing list.
                if (attributesForbiddenForModification.Count > 0)
                {
                    return attributesForbiddenForModification.ToArray();
                }
                return null;
            }
        }                
    }

    /// <summary>
    /// Класс,  представляющий состояние переключателя
    /// </summary>
    public class RouteProtectorInfo
    {
        /// <summary>
        /// Возвращает или устанавливает уникальное имя переключателя
        /// </summary>
        public string AttributeUniqueName { get; set; }
        /// <summary>
        /// Возвращает или устанавливает локализованное имя переключателя.
        /// </summary>
        public string AttributeDisplayName { get; set; }
        /// <summary>
        /// Возвращает или устанавливает состояние переключателя.
        /// True - переключатель включен. False - выключен.
        /// </summary>
        public bool DefaultValue { get; set; }
        /// <summary> 
        /// Возвращает или устанавливает инвертированное действие переключателя,
        /// True - параметр имеет инвертированное действие, false - параметр имеет прямое действие.
        /// </summary> 
        public bool InvertMode { get; set; }
    }
}
