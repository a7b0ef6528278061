using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation
{
  /// <summary>
  /// An object which uses for creating and validation object data.
  /// </summary>  
  internal class Validator : Implementation.XInterface, IValidator
  {
    #region private members

    private IObjectDataManager _ObjectDataManager;
    private ITransactionManager _TransactionManager;
    private CategoryValidationMode _CategoryValidationMode;
    private PropertiesValidationMode _PropertiesValidationMode;
    private List<ObjectData> _ValidatableObjectData = new List<ObjectData>();

    #endregion

    #region constructors

    /// <summary>
    /// Creates an instances of <see cref="Validator">validator</see>.
    /// </summary>
    /// <param name="objectDataManager">The <see cref="IObjectDataManager">object data manager</see>
    /// which uses for data storage access.</param>
    /// <param name="transactionManager">The transaction manager which uses from transaction related operations.</param>
    public Validator(IObjectDataManager objectDataManager, ITransactionManager transactionManager)
    {
      _ObjectDataManager = objectDataManager;
      _TransactionManager = transactionManager;
    }

    #endregion

    #region IValidator Members

    /// <summary>
    /// Gets or sets the <see cref="CategoryValidationMode">category validation mode</see>.
    /// </summary>
    public CategoryValidationMode CategoryValidationMode
    {
      get
      {
        return _CategoryValidationMode;
      }
      set
      {
        _CategoryValidationMode = value;
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="PropertiesValidationMode">properties validation mode</see>.
    /// </summary>
    public PropertiesValidationMode PropertiesValidationMode
    {
      get
      {
        return _PropertiesValidationMode;
      }
      set
      {
        _PropertiesValidationMode = value;
      }
    }

    /// <summary>
    /// Adds validatable object data.
    /// </summary>
    /// <param name="objectData">New object data.</param>
    /// <exception cref="ArgumentNullException"><paramref name="objectData"/> is null.</exception>
    /// <exception cref="ObjectDataException">other errors occured.</exception>
    public void AddValidatableObjects(params ObjectData[] objectData)
    {
      if (objectData == null)
      {
        throw new ArgumentNullException("objectData");
      }

      // Data accumulates across calls until it is validated. The list is cleared only after a
      // successful validation pass.
      _ValidatableObjectData.AddRange(objectData);
    }

    /// <summary>
    /// Validates previously added object data.
    /// </summary>
    /// <exception cref="ObjectDataException">An error occured while object data validation.</exception>
    public void Validate()
    {
      ValidateWithObjectCreationResults();
    }

    /// <summary>
    /// Validates previously added object data and returns objects creation results.
    /// </summary>
    /// <returns>An array where each element is true if corresponding object already exists, otherwise false.</returns>
    /// <exception cref="ObjectDataException">An error occured while object data validation.</exception>
    public bool[] ValidateWithObjectCreationResults()
    {
      int objectsCount = _ValidatableObjectData.Count;

      // With nothing added, returns at once without opening a transaction.
      if (objectsCount == 0)
      {
        return new bool[0];
      }

      var objectsData = new DS.OID[objectsCount];
      for (int index = 0; index < objectsCount; index++)
      {
        objectsData[index] = _ValidatableObjectData[index].ObjectOID;
      }

      // Joins a current transaction or begins one. With no transaction manager, the work runs
      // without a transaction and nothing is committed here.
      using (var transaction = _TransactionManager != null ? _TransactionManager.BeginTransactionIfNotExist() : null)
      {
        // The existence flags are indexed in the same order as the added object data, and the
        // array is returned to the caller.
        bool[] objectExistances = _ObjectDataManager.GetExistance(objectsData);

        List<DS.OID> oidList = new List<DS.OID>(objectsCount);
        List<DS.OID> categoryOIDList = new List<DS.OID>(objectsCount);

        List<DS.OID> objectOIDForSetProperites = new List<DS.OID>(objectsCount);
        List<DS.ObjectProperty[]> objectPropertyTagsForSetProperites = new List<DS.ObjectProperty[]>(objectsCount);


        var createNewObjectInformationDictionary = new Dictionary<DS.OID, List<ObjectData>>(Converters.OID.EqualityComparer.Instance);
        var createNewObjectPropertiesDictionary = new Dictionary<DS.OID, List<DS.ObjectProperty[]>>(Converters.OID.EqualityComparer.Instance);

        for (int index = 0; index < objectsCount; index++)
        {
          var objectData = _ValidatableObjectData[index];
          bool objectExists = objectExistances[index];


          DS.ObjectProperty[] properties = objectData.Properties;


          // A new object gets its category as an extra property. The ObjectData's Properties array
          // is left as is; the extended copy is kept beside it.
          if (!objectExists)
          {
            List<DS.ObjectProperty> propertiesForNewObject;

            #region Prepare category property for new objects (what are missing in the storage).

            if (properties != null)
            {
              propertiesForNewObject = new List<DS.ObjectProperty>(properties.Length + 1);
              propertiesForNewObject.AddRange(properties);
            }
            else
            {
              propertiesForNewObject = new List<DS.ObjectProperty>(1);
            }

            propertiesForNewObject.Add(Converters.Properties.ObjectPropertyBuilder.Create(objectData.CategoryOID, Schema.PropertyTags.ObjectCategoryOID));

            #endregion

            #region Group new objects to create

            List<ObjectData> objectDataList;
            // New objects are grouped by parent, so objects are created with one call per parent.
            if (!createNewObjectInformationDictionary.TryGetValue(objectData.ParentOID, out objectDataList))
            {
              objectDataList = new List<ObjectData>();
              createNewObjectInformationDictionary.Add(objectData.ParentOID, objectDataList);
              createNewObjectPropertiesDictionary.Add(objectData.ParentOID, new List<DS.ObjectProperty[]>());
            }

            createNewObjectPropertiesDictionary[objectData.ParentOID].Add(propertiesForNewObject.ToArray());
            objectDataList.Add(objectData);

            #endregion
          }
          else
          {
            oidList.Add(objectData.ObjectOID);
            categoryOIDList.Add(objectData.CategoryOID);

            // An existing object without properties only takes part in the category check.
            if (properties != null && properties.Length != 0)
            {
              objectOIDForSetProperites.Add(objectData.ObjectOID);
              objectPropertyTagsForSetProperites.Add(properties);
            }
          }
        }

        // Failures in creation, property setting or the category check are traced and rethrown, so
        // the transaction is not committed.
        try
        {
          foreach (var pair in createNewObjectInformationDictionary)
          {
            List<DS.OID> parentObjects = new List<DS.OID>();
            List<DS.TPropertyTag> hierarchies = new List<DS.TPropertyTag>();
            List<DS.OID> objects = new List<DS.OID>();
            List<DS.ObjectProperty[]> properties = new List<DS.ObjectProperty[]>();

            for (int i = 0; i < pair.Value.Count; i++)
            {
              ObjectData objectData = pair.Value[i];

              parentObjects.Add(objectData.ParentOID);
              hierarchies.Add(objectData.Hierarchy);
              objects.Add(objectData.ObjectOID);
              properties.Add(createNewObjectPropertiesDictionary[pair.Key][i]);
            }

            if (parentObjects.Count != 0)
            {
              _ObjectDataManager.CreateObjectsWithOID(
                parentObjects.ToArray(),
                hierarchies.ToArray(),
                objects.ToArray(),
                properties.ToArray());
            }
          }
        }
        catch (Exception ex)
        {
          System.Diagnostics.Trace.TraceError(ex.ToString());
          throw;
        }

        if (objectOIDForSetProperites.Count != 0)
        {
          try
          {
            _ObjectDataManager.SetProperties(
              objectOIDForSetProperites.ToArray(),
              objectPropertyTagsForSetProperites.ToArray());
          }
          catch (Exception ex)
          {
            System.Diagnostics.Trace.TraceError(ex.ToString());
            throw;
          }
        }

        if (oidList.Count != 0)
        {
          try
          {
            _ObjectDataManager.CategoriesManager.ValidateEqualOrInheritedObjectCategories(
              oidList.ToArray(),
              categoryOIDList.ToArray());
          }
          catch (Exception ex)
          {
            System.Diagnostics.Trace.TraceError(ex.ToString());
            throw;
          }
        }

        if (transaction != null)
        {
          transaction.Commit();
        }

        // Cleared so the next validation starts empty. This is skipped if GetExistance or Commit
        // throws, which keeps the data for a retry.
        _ValidatableObjectData.Clear();


        // true means the object existed before this call; false means it was created here.
        return objectExistances;
      }
    }

    #endregion
  }
}
