using System.Collections.Generic;

using System.Runtime.Remoting;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.ObjectSizeManipulation
{
    /// <summary>
    /// Вспомогательный класс, предназначенный для уменьшения количества обращений к серверу
    /// </summary>
    internal class CashedHelper
    {
        /// <summary>
        /// Caches parent and category lookups to cut the number of server calls; entries are never
        /// removed, so results can go stale for the life of this object.
        /// </summary>
        private DS.OID[] _AllObjectOIDs;
        private ISession _Session;
        private ObjectDataManagment.AccessControl.Manager _AccessControlManager;
        private ObjectDataManagment.Categories.IManager _CategoriesManager;

        private Dictionary<DS.OID, DS.OID> _ChildrenOnParent = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);
        private Dictionary<DS.OID, DS.OID> _ObjectOnCategory = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Конструктор класса.
        /// Получает OID родителей всех переданных объектов и OID-категорий родительских объектов полоучаемых объектов.
        /// </summary>
        /// <param name="session">Сессия скоторой работаем</param>
        /// <param name="allObjectOIDs">OID-ы объектов для которых необходимо совершить кеширование</param>
        public CashedHelper(ISession session, DS.OID[] allObjectOIDs)
        {
            _AllObjectOIDs = allObjectOIDs;
            _Session = session;
            // The cast gives null if the session's manager is of another type, and the next call
            // would then throw.
            _AccessControlManager = _Session.AccessControlManager as ObjectDataManagment.AccessControl.Manager;
            _CategoriesManager = _Session.ObjectDataManager.CategoriesManager;

            // parentOIDs must line up by index with allObjectOIDs; both loops below assume the
            // same length.
            DS.OID[] parentOIDs = _AccessControlManager.GetParents(allObjectOIDs);
            for (int i = 0; i < allObjectOIDs.Length; i++)
                _ChildrenOnParent[allObjectOIDs[i]] = parentOIDs[i];

            // Categories are keyed by the parent objects, not by the objects passed in, so
            // IsObjectBelongsToCategory hits the cache only when it is asked about a parent.
            DS.OID[] objectCategories = _CategoriesManager.GetObjectsCategory(parentOIDs);

            for (int i = 0; i < allObjectOIDs.Length; i++)
                _ObjectOnCategory[parentOIDs[i]] = objectCategories[i];
        }

        /// <summary>
        /// Получает OID родительского объекта.
        ///  Если OID в закешированном словаре нет, то вызывает GetParent.
        /// </summary>
        /// <param name="currentObjectOID">OID для которого необходимо получить OID родительского объекта</param>
        /// <returns>OID родительского объекта</returns>
        internal DS.OID GetParent(DS.OID currentObjectOID)
        {
            DS.OID parentOID;

            // A cache miss queries the server once and stores the answer.
            if (_ChildrenOnParent.TryGetValue(currentObjectOID, out parentOID))
                return parentOID;

            parentOID = _AccessControlManager.GetParent(currentObjectOID);
            _ChildrenOnParent[currentObjectOID] = parentOID;

            return parentOID;
        }

        /// <summary>
        /// Определеяет принадлежит ли объект категории или являеится сам этой категорией.
        /// Если OID в закешированном словаре нет, то получает категорию объекта и кеширует её.
        /// </summary>
        /// <param name="currentObjectOID">OID объекта для определения попадания в категорию</param>
        /// <param name="categoryOID">OID категории</param>
        /// <returns>Возвращает true, в случае если объект прниадлежит категории, или является ей самой; иначе - false.</returns>
        internal bool IsObjectBelongsToCategory(DS.OID currentObjectOID, DS.OID categoryOID)
        {
            DS.OID objectCategoryOID;

            // Cached and fresh paths both check the object's category against categoryOID, so
            // inherited categories count as a match too.
            if (_ObjectOnCategory.TryGetValue(currentObjectOID, out objectCategoryOID))
                return _CategoriesManager.IsOrInheritedFrom(objectCategoryOID, categoryOID);

            objectCategoryOID = _CategoriesManager.GetObjectCategory(currentObjectOID);
            _ObjectOnCategory[currentObjectOID] = objectCategoryOID;
            return _CategoriesManager.IsOrInheritedFrom(objectCategoryOID, categoryOID);
        }

    }
}
