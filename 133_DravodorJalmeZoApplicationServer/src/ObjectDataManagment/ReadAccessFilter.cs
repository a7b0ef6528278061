/*
 * Hides what the current user may not read in a batch of property arrays, changing them in place.
 * Arrays of objects marked false in canRead are removed. OIDs referenced by single or multi-valued
 * OID properties are checked in one CanIReadObjects call. Single references the user cannot read
 * become an error value, and unreadable entries are removed from multi-valued lists.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  internal class ReadAccessFilter {
    private IManager _AccessManager;
    public ReadAccessFilter(IManager accessManager) {
      if (accessManager == null)
        throw new ArgumentNullException("accessManager");
      _AccessManager = accessManager;
    }
    public void FilterObjectsByReadAccess(bool[] canRead, DS.ObjectProperty[][] objectProperty) {
      // Собрать все OID'ы объектов, на которые ссылаются свойства (с повторами),
      // и запомнить позиции этих свойств в массиве
      OIDSet oidSet = null;
      // Each pair is an (object index, property index) of a property holding OID references; it is
      // filled only together with oidSet.
      List<KeyValuePair<int, int>> indices = null;

      for (int i = 0; i < objectProperty.Length; i++) {
        // A null array stays null whatever canRead says.
        if (objectProperty[i] == null) continue;

        // canRead is indexed like objectProperty. An object the user cannot read loses all its
        // properties at once, and its references are not collected.
        if (!canRead[i]) {
          objectProperty[i] = null;
          continue;
        }
        for (int j = 0; j < objectProperty[i].Length; j++) {
          if (objectProperty[i][j].Value.Discriminator == DS.ptOID.ConstVal) {
            // The set and index list are created only when the first reference is found, so
            // batches without references need no allocations and no access call.
            if (oidSet == null) {
              oidSet = new OIDSet();
              indices = new List<KeyValuePair<int, int>>();
            }
            oidSet.Add(objectProperty[i][j].Value.GetoidVal());
            indices.Add(new KeyValuePair<int, int>(i, j));
          }
          if (objectProperty[i][j].Value.Discriminator == DS.ptmvOID.ConstVal) {
            if (oidSet == null) {
              oidSet = new OIDSet();
              indices = new List<KeyValuePair<int, int>>();
            }
            oidSet.Add(objectProperty[i][j].Value.GetMVoidVal());
            indices.Add(new KeyValuePair<int, int>(i, j));
          }
        }
      }
      // With no references found, there is nothing more to check, and only the canRead filtering
      // applies.
      if (oidSet == null || oidSet.Count == 0) return;

      DS.OID[] readOIDs = oidSet.ToArray();
      bool[] accessCheck = _AccessManager.CanIReadObjects(readOIDs);
      // Pairs each checked OID with its own access result, using the OID comparer so equal OIDs
      // map to one entry.
      Dictionary<DS.OID, bool> check = Sets.CreateDictionary<DS.OID, bool>(readOIDs, accessCheck, OID.EqualityComparer.Instance);


      for (int i = 0; i < indices.Count; i++) {
        // objProp is a copy of the array element. Changes reach the caller only through the
        // write-backs at the end of each case.
        DS.ObjectProperty objProp = objectProperty[indices[i].Key][indices[i].Value];
        switch (objProp.Value.Discriminator) {
          case DS.ptOID.ConstVal:
            DS.OID oidVal = objProp.Value.GetoidVal();
            bool result = false;
            // An OID that is missing from the check map reads as false and is treated as
            // unreadable.
            check.TryGetValue(oidVal, out result);
            if (result) continue;
            // Если нет доступа к объекту на чтение, вместо ссылки положим в свойство ошибку
            objProp.PropertyTag.Type = DS.ptError.ConstVal;
            // The property tag type and the value are both switched to error, so readers see a
            // consistent error property instead of a reference.
            objProp.Value.SetlErr(4);
            objectProperty[indices[i].Key][indices[i].Value] = objProp;
            break;
          case DS.ptmvOID.ConstVal:
            DS.OID[] readVals = objProp.Value.GetMVoidVal();
            List<DS.OID> readValsList = new List<DS.OID>();
            for (int j = 0; j < readVals.Length; j++) {
              bool objResult = false;
              check.TryGetValue(readVals[j], out objResult);
              // Если доступ есть, то добавим элемент к массиву, в противном случае -- ничего не делаем
              if (objResult) readValsList.Add(readVals[j]);
            }
            // Readable entries keep their order. For [A, B, C] with B unreadable, the result is
            // [A, C]. If none are readable, the list is empty rather than an error.
            objProp.Value.SetMVoidVal(readValsList.ToArray());
            objectProperty[indices[i].Key][indices[i].Value] = objProp;
            break;
        }
      }
    }
  }
}
