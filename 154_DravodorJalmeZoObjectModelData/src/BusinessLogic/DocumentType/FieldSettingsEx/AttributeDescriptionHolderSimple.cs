#region Using Directives

using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

using DS;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    /// <summary>
    /// Класс описывает аттрибут по имени и типу, без привязки к объекту.
    /// </summary>
    public class AttributeDescriptionHolderSimple : IAttributeDescriptionHolder, ISessionHolder
    {
        private readonly TPropertyTag _Tag;
        private readonly string _Name = string.Empty;
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="name">имя</param>
        /// <param name="tag">тег аттрибута</param>
        public AttributeDescriptionHolderSimple(string name, TPropertyTag tag)
        {
            // The same name is returned as Name, DisplayName and ToString.
            _Name = name;
            _Tag = tag;
        }

        #region Implementation of IAttributeDescriptionHolder
        /// <summary>
        /// Описание категории, в которой хранится данный атрибут.
        /// </summary>
        public ICategoryDescriptionHolder AttributeCategory
        {
            // Members that would need a category, a session or a stored object all throw. Callers
            // may read only the name, the tag and the null categories.
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Возвращает или устанавливает описание атрибута.
        /// </summary>
        public AttributeDescription AttributeDescription
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Категория атрибута.
        /// NULL - для атрибутов непосредственно категорий.
        /// </summary>
        public ICategoryDescriptionHolder ContainedCategory
        {
            get { return null; }
        }

        /// <summary>
        /// Возвращает отображаемое имя атрибута. 
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _Name;
            }
        }

        /// <summary>
        /// Возвращает имя атрибута. 
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
        }

        /// <summary> 
        /// Для попутных атрибутов категория в которой хранится атрибут.
        /// Для атрибутов категорий - категория, которой принадлежит данный атрибут.
        /// </summary>
        public ICategoryDescriptionHolder ParentCategory
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Для попутных атрибутов - оригинальная категория, в которой хранится атрибут.
        /// Для атрибутов категорий - категория, которой принадлежит данный атрибут.
        /// </summary>
        public ICategoryDescriptionHolder OriginalParentCategory
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Тег атрибута.
        /// </summary>
        public TPropertyTag Tag
        {
            get { return _Tag; }
        }

        /// <summary>
        /// Для атрибутов категорий задает категорию для представления атрибута.
        /// </summary>
        public ICategoryDescriptionHolder ViewCategory
        {
            get { return null; }
        }
        /// <summary>
        /// Возвращает формат значения атрибута
        /// <see cref="AttributeFormat">
        /// AttributeFormat</see>
        /// </summary>
        public AttributeFormat Format
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }
        #endregion
        #region ISessionHolder Members

        /// <summary>
        /// Возвращает ссылку на сессию, к которой относится данная категория.
        /// </summary>
        public IJalmeZoSession Session
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }
        #endregion
        #region ISessionHolder Members

        /// <summary>
        /// Создает и возвращает ссылку на объект при его наличии
        /// </summary>
        /// <returns>
        /// <see cref="IObjectHolder">
        /// IObjectHolder</see>
        /// </returns>
        public IObjectHolder OpenObject()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// <b> IDisposable. </b>
        /// <br/> Освобождает ресурсы занятые объектом.
        /// </summary>
        public void Dispose()
        {
            // Dispose throws as well, so a using block around an instance fails when it ends.
            throw new System.Exception("The method or operation is not implemented.");
        }

        #endregion
        #region Object override methods
        /// <summary>
        /// Возвращает строковое представление экземпляра класса <see cref="IAttributeDescriptionHolder"/>.
        /// </summary>
        /// <returns>
        /// Строковое представление экземпляра класса <see cref="IAttributeDescriptionHolder"/>.
        /// </returns>
        public override string ToString()
        {
            return _Name;
        }
        #endregion
    }
}
