  /*
   * Chooses which digital-signature type applies to an object and defines plain carriers for
   * signing data and results. SignatureType finds a type through the session's object data
   * manager. Attachments map straight to the attached-file type. Otherwise it searches the
   * dictionary's DS types by associated category, then falls back to the dictionary default or the
   * files type. SignatureTypeForRegistrable can then replace an initial type for documents that
   * are not yet registered. SignData and SignResult hold per-object bytes and the created
   * signature record IDs.
   */
  using System;
  using System.Collections.Generic;

  using Dravodor.JalmeZo.ApplicationServer.Converters;
  using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
  using DS;
  using Dravodor.JalmeZo.Cryptography;
  using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
  using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
  using Dravodor.JalmeZo.ObjectModel.Data;
  using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

  namespace Dravodor.JalmeZo.DigitalSignature.Sign
  {
      public class SignatureType
      {
          private IJalmeZoSession _Session;

          public SignatureType(IJalmeZoSession session)
          {
              _Session = session;
          }

          #region GetAssociatedSignatureType

          /// <summary>
          /// Exactly one matching DS type is returned. Two or more matches throw. No match falls
          /// through to the dictionary default.
          /// </summary>
          public DS.OID GetAssociatedSignatureType(DS.OID objectCategory)
          {
              if (objectCategory.IsEquals(Attachment.CategoryOID) || objectCategory.IsEquals(ExternalModules.BusinessLogic.Schema.AttachedFile.Category.OID))
              {
                  return DSType.Objects.AttachedFileID;
              }

              // The restriction is built from the inside out. The innermost part matches a row
              // whose ObjectOID equals the category.
              PropertyRestrictionHelper restrObjectCategory =
                  new PropertyRestrictionHelper(PropertyTags.ObjectOID, objectCategory, DS.relopEQ.ConstVal);

              TableRestrictionHelper restrTable = new TableRestrictionHelper(
                  DS.resProperty.ConstVal, new IRestrictionHelper[] { restrObjectCategory });

              // Applies the row match to each DS type's AssociatedCategories sub-table. A type is
              // selected when any of its associated category rows equals objectCategory.
              SubRestrictionHelper restrSub = new SubRestrictionHelper(DSType.Attributes.AssociatedCategories.Tag, restrTable);

              TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(
                  DS.resAND.ConstVal, new IRestrictionHelper[] { restrSub });

              IObjectDataManager objMgr = _Session.ObjectDataManager;

              // Searches only the children stored under the dictionary's DSTypes property.
              DS.OID[] objIDs = objMgr.GetChildren(new DS.OID[] { Dictionary.OID }, new DS.TPropertyTag[] { Dictionary.Attributes.DSTypes.Tag },
                  tableRestrictionHelper, true, true);

              // проверяем найденное
              if (objIDs != null && objIDs.Length > 0)
              {
                  if (objIDs.Length == 1)
                  {
                      return objIDs[0];
                  }

                  // The message carries the category as a string and the match count, for example
                  // 2 when two DS types list the same category.
                  throw new CryptographyException(
                      string.Format(Resource.FoundTooManyDSTypes, ApplicationServer.Converters.OID.ToString(objectCategory), objIDs.Length));
              }

              // иначе берем по умолчанию
              // Файлы
              // Тип подписи по умолчанию из словаря
              DS.OID signatureTypeID = DSType.Objects.FilesID;
              // Reads the dictionary's default signature type. If it is absent, the files type set
              // just above is kept.
              DS.ObjectProperty[] objProperties = objMgr.GetProperties(Dictionary.OID, new DS.TPropertyTag[] { Dictionary.Attributes.TypeDigitalSignatureDefault.Tag });
              // Uses the value only when the returned property has the tag that was requested.
              if (objProperties != null && PropertyTag.Equals(objProperties[0].PropertyTag, Dictionary.Attributes.TypeDigitalSignatureDefault.Tag))
              {
                  signatureTypeID = objProperties[0].Value.GetoidVal();
              }

              return signatureTypeID;
          }
          #endregion
      }

      /// <summary>
      /// Adjusts an already chosen signature type for documents that take part in registration.
      /// </summary>
      public class SignatureTypeForRegistrable
      {
          private IObjectDataManager _Obj;

          public SignatureTypeForRegistrable(IObjectDataManager obj)
          {
              // A null manager fails here, at construction, rather than on first use.
              _Obj = obj ?? throw new ArgumentNullException("obj");
          }

          /// <summary>
          /// Получить тип подписи, ассоциированный с заданной категорией объекта для регистрируемого документа
          /// </summary>
          /// <param name="initialSignatureTypeID">Начальный тип подписи</param>
          /// <param name="objectCategoryID">Категория подписываемого объекта</param>
          /// <param name="objectID">Подписываемый объект</param>
          /// <returns>Тип подписи для регистрируемого документа</returns>
          public DS.OID GetAssociatedSignatureTypeForRegistrableDocument(DS.OID initialSignatureTypeID, DS.OID objectCategoryID, DS.OID objectID)
          {
              // Для этих типов ничего проверять не нужно
              if (initialSignatureTypeID.IsEquals(DSType.Objects.AttachedFileID) ||
                  initialSignatureTypeID.IsEquals(DSType.Objects.DocumentOnlyFilesID) ||
                  initialSignatureTypeID.IsEquals(DSType.Objects.FilesID))
              {
                  // Явное указание типа подписи
                  return initialSignatureTypeID;
              }
              else
              {
                  // The category and object IDs are needed only past this point, to check
                  // inheritance and count registration records. Each exception passes the
                  // parameter name as both message and parameter name.
                  if (objectCategoryID.IsEmptyOrUnspecified())
                      throw new ArgumentException("objectCategoryID", "objectCategoryID");
                  if (objectID.IsEmptyOrUnspecified())
                      throw new ArgumentException("objectID", "objectID");
              }

              // Подбираем тип подписи с учетом особенностей подписания регистрируемых документов
              DS.OID signatureTypeID = initialSignatureTypeID;

              // Проверяем, что документ - регистрируемый
              if (_Obj.CategoriesManager.IsOrInheritedFrom(objectCategoryID, Document.Category.OID))
              {
                  // Проверяем, что документ еще не зарегистрирован
                  if (_Obj.GetChildrenCount(objectID, Document.Attributes.RegistrationRecords.Tag, new DS.TableRestriction()) == 0)
                  {
                      // Документ только создается.
                      // Учет регистрационных данных сбивает расчет хеш-суммы.
                      // Поэтому Ставится подпись только на файлы без учета Регистрации.
                      signatureTypeID = DSType.Objects.FilesID;
                  }
              }

              // Example: with an initial type outside the three explicit ones, a category
              // inheriting from Document and zero registration records, the result is FilesID. A
              // registered document or a category not derived from Document keeps the initial
              // type.
              return signatureTypeID;
          }
      }

      /// <summary>
      /// Pairs an object ID with the bytes to be signed and the resulting signature bytes.
      /// </summary>
      public class SignData
      {
          public DS.OID ObjectID { get; set; }

          public byte[] Data { get; set; }

          public byte[] Sign { get; set; }
      }

      public class SignResult
      {
          public SignResult() { }

          /// <summary>
          /// Convenience constructor that sets both IDs at once.
          /// </summary>
          public SignResult(DS.OID objectID, DS.OID signatureRecordID)
          {
              ObjectID = objectID;
              SignatureRecordID = signatureRecordID;
          }

          public DS.OID ObjectID { get; set; }

          public DS.OID SignatureRecordID { get; set; }
      }
  }
