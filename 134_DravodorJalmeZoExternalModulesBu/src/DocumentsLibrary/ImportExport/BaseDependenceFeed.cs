using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using DDM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Objects = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Objects;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    /// <summary>
    /// Общий класс для объектов, от которых зависят другие объекты при выгрузке
    /// </summary>
    internal class BaseDependenceFeed : IDependenceFeed, IObject, IExportToXML
    {

        #region Приватные поля
        /// <summary>
        /// Base node of the export dependency graph; subclasses fill DependsOn and ChildObjects and
        /// supply the export settings.
        /// </summary>
        protected ISession _Session;
        protected IExportHost _Host;
        private DS.OID _CategoryID;
        private string _CategoryName;
        private string _DispName;
        protected DS.OID _ID;
        #endregion // Приватные поля

        #region Конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="objectOID">OID объекта</param>
        /// <param name="session">Сессия</param>
        /// <param name="host">Управление выгрузкой</param>
        public BaseDependenceFeed(DS.OID objectOID, ISession session, IExportHost host)
        {
            _ID = objectOID;
            _Session = session;
            _Host = host;
        }
        #endregion // Конструктор

        #region Приватные методы
        /// <summary>
        /// Получает категорию объекта и ее имя
        /// </summary>
        private void _GetCategory()
        {
            // The lookup is cached in the fields, but an empty or blank unique name leaves the
            // cache empty, so the lookup is repeated on the next access.
            if (string.IsNullOrWhiteSpace(_CategoryName))
            {
                //==[ Заполнение ]================================================================
                _CategoryName = string.Empty;
                // Определим категорию объекта
                _CategoryID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(ID);
                var properties = _Session.ObjectDataManager.GetProperties(
                    _CategoryID, 
                    new[] {ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName});
                // A missing category object is reported as ObjectNotExist rather than by returning
                // an empty name.
                if (properties == null)
                    throw new DS.ObjectNotExist();
                
                if (DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
                    _CategoryName = properties[0].Value.GetwstrVal();
            }
        }
        #endregion // Приватные методы

        #region IDependenceFeed
        #region ID
        /// <summary>
        /// Уникальный идентификатор объекта в JalmeZo системе
        /// </summary>
        public DS.OID ID { get { return _ID; } set { _ID = value; } }
        #endregion // ID

        #region CategoryID
        /// <summary>
        /// Категория.
        /// </summary>
        public DS.OID CategoryID
        {
            get 
            {
                _GetCategory();
                return _CategoryID;
            }
        }
        #endregion //CategoryID

        #region CategoryName
        /// <summary>
        /// Категория
        /// </summary>
        public string CategoryName 
        {
            get
            {
                _GetCategory();
                return _CategoryName;
            }
        }
        #endregion

        #region ToString
        /// <summary>
        /// Возвращает отображаемое имя объекта.
        /// </summary>
        /// <returns>Возвращает отображаемое имя объекта.</returns>
        public override string ToString()
        {
            string result  = null;
            // The display name is cached after the first successful lookup; with no session the
            // base name is returned and nothing is cached.
            if (_DispName == null)
            {
                if (_Session != null)
                {
                    _DispName = _Session.ObjectDataManager.GetObjectDisplayName(ID);
                    result = _DispName;
                }
                else
                {
                    result = base.ToString();
                }
            }
            else
            {
                result = _DispName;
            }
            return result;
        }
        #endregion // ToString

        #region DependsOf
        protected virtual void _GetDependsOn()
        {
        }

        protected Dictionary<DS.OID, IDependenceFeed> _DependsOn;
        /// <summary>
        /// Объекты,атрибуты которых напрямую зависят от текущего объекта
        /// </summary>
        public Dictionary<DS.OID, IDependenceFeed> DependsOn
        {
            get
            {
                // Built on first access, with OIDs compared by value, so subclass overrides run
                // once per instance.
                if (_DependsOn == null)
                {
                    _DependsOn = new Dictionary<DS.OID, IDependenceFeed>(OID.EqualityComparer.Instance);
                    _GetDependsOn();
                }
                return _DependsOn;
            }
        }
        #endregion
        
        #region ChildObjects
        protected virtual void _GetChildObjects()
        {
        }

        private Dictionary<DS.OID, IDependenceFeed> _ChildObjects;
        /// <summary>
        /// Связанные объекты, атрибуты которых напрямую зависят от текущего объекта
        /// </summary>
        public Dictionary<DS.OID, IDependenceFeed> ChildObjects
        {
            get
            {
                if (_ChildObjects == null)
                {
                    // Same lazy pattern as DependsOn; a subclass adds entries to the dictionary
                    // rather than replacing it.
                    _ChildObjects = new Dictionary<DS.OID, IDependenceFeed>(OID.EqualityComparer.Instance);
                    _GetChildObjects();

                }
                return _ChildObjects;
            }
        }
        #endregion
        #endregion // IDependenceFeed

        #region IObject данные
        /// <summary>
        /// Максимальный уровень зависимости от данного объекта при выгрузке
        /// </summary>
        public virtual int MaxDeepLevel
        {
            get { return 1; }
        }
        #endregion // IObject данные

        #region Implementation IExportToXML
        /// <summary>
        /// Режим выгрузки объекта в xml
        /// </summary>
        public virtual ExportMethod ExportMethod
        {
            // The export settings have no default; any subclass that is exported must override all
            // three.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Категории и атрибуты объекта для выгрузки. Ссылки и обязательные поля. Если схема объекта изменилась, то ссылки на удаленные объекты будут удалены
        /// </summary>
        public virtual CategoryNameAndAttributeNames[] CategoryAndAttributeName
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Дополнительные флаги на загрузку xml
        /// </summary>
        public virtual DDM.XmlObjectDeployerFlags Flags
        {
            get { throw new NotSupportedException(); }
        }
        #endregion // Implementation IExportToXML
    }    
}
