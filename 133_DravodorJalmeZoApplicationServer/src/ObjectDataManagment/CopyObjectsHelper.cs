using System;
using System.Collections.Generic;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using IManager = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  /// <summary>
  /// Copies objects into a destination container and recurses into their child containers, reusing
  /// copies already recorded in the shared source-to-copy maps.
  /// </summary>
  internal class CopyObjectsHelper {
    // Поля, которые используются при обработке запросов на копирование:
    private IConnection _Connection;
    private IManager _AccessManager;
    private IAccessControlManagerInternal _AccessManagerInternal;
    private DS.TPropertyTag[] _ContainerTagsExcludeToCopy;
    // Конструктор:
    public CopyObjectsHelper(IConnection сonnection, IManager accessManager, IAccessControlManagerInternal accessManagerInternal, DS.TPropertyTag[] propertyTagsToExclude) {
      if (сonnection == null)
        throw new ArgumentNullException("сonnection");

      if (accessManager == null)
        throw new ArgumentNullException("accessManager");

      if (accessManagerInternal == null)
        throw new ArgumentNullException("accessManagerInternal");

      _Connection = сonnection;
      _AccessManager = accessManager;
      _AccessManagerInternal = accessManagerInternal;
      _ContainerTagsExcludeToCopy = Validator.GetContainerTagsExcludeToCopy(propertyTagsToExclude);
    }
    /// <summary>
    /// Метод, копирующий контейнеры объектов (с возможностью исключить некоторые контейнеры из копирования).
    /// </summary>
    /// <param name="sourceObjectsOIDs">OID'ы объектов-источников</param>
    /// <param name="destinationObjectOID">OID объекта-назначения, в который будет происходить копирование.</param>
    /// <param name="containerTag">Тэг контейнера</param>
    /// <param name="sourceOIDsToCopyProps">Коллекция зависимостей объект-источник -> объект-копия, которая влияет на процедуру копирования:
    ///  для объекта, присутствующего в коллекции, метод не будет создавать новый объект, а использует 
    ///  элемент коллекции для получения OID'а копии. Метод также наращивает коллекцию <paramref name="sourceOIDsToCopyProps"/></param>
    /// <param name="destOIDsToCopyProps">Коллекция копия -> объект-источник, не равная null, допускает запись элементов.
    ///  Для созданных копий элементы добавляются в коллекцию sourceOIDsToCopyProps
    ///  и в коллекцию destOIDsToCopyProps.</param>
    /// <param name="existance">Словарь, ключами которого являются OID объектов-источников. Если словарь указан, копируются только объекты со значением true, объекты со значением false пропускаются.</param>
    /// <returns>Всегда возвращает true.</returns>
    public bool CopyObjectContainers(DS.OID[] sourceObjectsOIDs, DS.OID destinationObjectOID, DS.TPropertyTag containerTag,
      Dictionary<DS.OID, DS.OID> sourceOIDsToCopyProps, Dictionary<DS.OID, DS.OID> destOIDsToCopyProps, Dictionary<DS.OID, bool> existance) {

      // mappedParentOIDs, parentOIDs, propertyTags and mappedChildOIDs grow together, so index k
      // in each describes the same new copy.
      List<DS.OID> mappedParentOIDs = new List<DS.OID>(sourceObjectsOIDs.Length);
      List<DS.OID> mappedChildOIDs = new List<DS.OID>(sourceObjectsOIDs.Length);
      List<DS.OID> parentOIDs = new List<DS.OID>(sourceObjectsOIDs.Length);
      List<DS.TPropertyTag> propertyTags = new List<DS.TPropertyTag>(sourceObjectsOIDs.Length);

      List<DS.OID> objectsToAddReferencesFor = new List<DS.OID>();

      for (int i = 0; i < sourceObjectsOIDs.Length; i++) {
        // When existance is given it must hold every source OID, since the indexer throws
        // KeyNotFoundException for a missing key.
        if(existance != null && !existance[sourceObjectsOIDs[i]]) continue;
        DS.OID existingCopyOid;
        // A source that already has a copy is not copied again. Its copy is only referenced from
        // the destination container, which keeps shared objects and cycles from being duplicated.
        if (sourceOIDsToCopyProps.TryGetValue(sourceObjectsOIDs[i], out existingCopyOid)) {
          objectsToAddReferencesFor.Add(existingCopyOid);
          continue;
        }
        parentOIDs.Add(destinationObjectOID);
        propertyTags.Add(containerTag);
        mappedChildOIDs.Add(sourceObjectsOIDs[i]);
        // Пополнить коллекции:
        DS.OID o = OID.NewOID(destinationObjectOID._base);
        mappedParentOIDs.Add(o);
        sourceOIDsToCopyProps.Add(sourceObjectsOIDs[i], o);
        destOIDsToCopyProps.Add(o, sourceObjectsOIDs[i]);
      }

      DS.OID[] destOIDs = mappedParentOIDs.ToArray();
      DS.TPropertyTag[] propTags = propertyTags.ToArray();

      DS.OID[] createdObjects = parentOIDs.ToArray();

      // Вызов метода менеджера доступа
      if (createdObjects != null && createdObjects.Length > 0) {
        // Creates all new copies in one call. The arrays are parallel: each destOIDs[k] is created
        // under parentOIDs[k] in container propTags[k].
        _AccessManagerInternal.CreateObjects(createdObjects, propTags, destOIDs, null);
      }
      
      // Adds the reused copies to the destination container as references rather than owned
      // children.
      if (objectsToAddReferencesFor.Count > 0) {
        ((IDataAccess)_Connection).AddObjectReferences(new[] { destinationObjectOID }, new[] { new[] { containerTag } }, 
          new[] { new[] { objectsToAddReferencesFor.ToArray() } });
      }

      // If every source was skipped or reused, there are no new copies whose children need
      // copying.
      if (mappedChildOIDs.Count <= 0) return true;

      sourceObjectsOIDs = mappedChildOIDs.ToArray();
      // Получить дочерние объекты всех объектов, о которых известно - они уже существуют:
      Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> childObjects =
        ((IDataAccess)_Connection).GetChildObjectsSet(sourceObjectsOIDs, _ContainerTagsExcludeToCopy, false);

      foreach (KeyValuePair<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> parentAndChilren in childObjects) {
        foreach (KeyValuePair<DS.TPropertyTag, Dictionary<DS.OID, object>> containerAndChildren in parentAndChilren.Value) {
          // Each key here is a source that was just mapped in this call, so the indexer lookup
          // succeeds.
          DS.OID newParentObjectOID = sourceOIDsToCopyProps[parentAndChilren.Key];
          DS.OID[] copyOIDs = Sets.GetKeyArray(containerAndChildren.Value);

          // GetParents returns one owning parent per child in copyOIDs order, so parents[i]
          // belongs to copyOIDs[i].
          DS.OID[] parents = _AccessManager.GetParents(copyOIDs);
          List<DS.OID> objectsToAddReferencesFor2 = new List<DS.OID>(copyOIDs.Length);
          List<DS.OID> childObjectsToCopy = new List<DS.OID>(copyOIDs.Length);
          for (int i = 0; i < parents.Length; i++) {
            // A child that is itself a copy made during this operation is skipped. A child owned
            // by this source is copied with it; a child owned elsewhere is only referenced from
            // the new parent.
            if (!destOIDsToCopyProps.ContainsKey(copyOIDs[i])) {
              if (Converters.OID.Equals(parentAndChilren.Key, parents[i]))
                childObjectsToCopy.Add(copyOIDs[i]);
              else
                objectsToAddReferencesFor2.Add(copyOIDs[i]);
            }
          }

          if (objectsToAddReferencesFor2.Count > 0) {
            // A multi-value container takes all references at once. A single-object property is
            // written only when exactly one reference remains; with more than one, nothing is
            // written.
            if (containerAndChildren.Key.Type == DS.ptmvOID.ConstVal)
              // Добавить все OID'ы со ссылками в контейнер только что созданного объекта:
              ((IDataAccess)_Connection).AddObjectReferences(new[] { newParentObjectOID },
                new[] { new[] { containerAndChildren.Key } }, new[] { new[] { objectsToAddReferencesFor2.ToArray() } });
            else if (containerAndChildren.Key.Type == DS.ptOID.ConstVal && objectsToAddReferencesFor2.Count == 1) {
              // Просто вписать OID в свойство созданного объекта:
              UserProperty[] userProperties = { UserPropertyBuilder.Create(objectsToAddReferencesFor2[0], containerAndChildren.Key) };
              ((IDataAccess)_Connection).WriteObjectProperties(new[] { newParentObjectOID }, new[] { userProperties }, false);
            }
          }
          // Рекурсивный вызов для всех дочерних объектов, принадлежащих копируемому объекту:
          if (childObjectsToCopy.Count > 0) {
            // Passes null for existance, so every owned child is copied.
            CopyObjectContainers(childObjectsToCopy.ToArray(), newParentObjectOID, containerAndChildren.Key,
              sourceOIDsToCopyProps, destOIDsToCopyProps, null);
          }
        }
      }
      return true;
    }
  }
}
