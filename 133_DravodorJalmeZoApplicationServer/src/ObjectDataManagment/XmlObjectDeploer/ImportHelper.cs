/*
 * Imports a dump of objects into the object data store in four stages that run in a fixed order:
 * category schema, object relations, simple properties, then binary properties. Import reads the
 * dump through one Deserializer kept in _Deserializer, and each stage method reads its own part
 * from it, so the stages must run in the order Import calls them. The stages share several
 * per-import maps: category name to accepted attributes, OID to existence in the store, OID to
 * deserialized container, containers already validated, and deferred per-object messages. The
 * category table built first decides which names and tags later stages accept. The existence map
 * built from the relation data decides which objects may be changed.
 */
using DS;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using System.IO;

using NonGenericStreamEx = Dravodor.JalmeZo.ApplicationServer.IO.StreamEx;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using CategoryNameAndAttributeNames = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryNameAndAttributeNames;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer
{
/// <summary>
/// Holds the state of one import; Import creates every per-import map again at its start, and
/// Dispose releases them.
/// </summary>
internal class ImportHelper : DeployerHelper
{
    /// <summary>
    /// Only actorsAssistant is rejected when null. _CategoriesController and _ResourceManager are
    /// checked for null before use, so without them category cache control and resource
    /// localization are skipped.
    /// </summary>
    public  ImportHelper( IObjectDataManager                                       objectDataManager
                        , Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
                                                                                   .IActorsAssistant actorsAssistant
                        , Dravodor.JalmeZo.ApplicationServer.Resources.IResourceManager          resourceManager
                        , Dravodor.JalmeZo.ApplicationServer.Localization.IManager               localizationManager
                        , Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
                                                       .ICategoriesController                categoriesController ) : base( objectDataManager )
    {
        // Copied from the manager's features into a ThreadStatic field, so only the thread that
        // constructs this helper sees this value; on other threads the field keeps its own value.
        MaxBinaryPropertySizeForWriteObjectPropertiesMethod = _ObjectDataManager.Features
                                                                .MaxBinaryPropertySizeForWriteObjectPropertiesMethod;

        _ActorsAssistant = actorsAssistant ??
                           throw new ArgumentNullException( "actorsAssistant" );

        _LocalizationManager    = localizationManager;

        // Resolved once; every string, string-array and stream lookup in the resource manager uses
        // this culture.
        _CurrentCultureName     = Localization.Manager.GetSolutionCultureName( _LocalizationManager );

        _ResourceManager        = resourceManager;
        _CategoriesController   = categoriesController;
    }

    /// <summary>
    /// Each thread has its own copy of this public static field, and constructing any instance
    /// overwrites it for every helper on that thread.
    /// </summary>
    [ThreadStatic]
    public static long MaxBinaryPropertySizeForWriteObjectPropertiesMethod;

    /// <summary>
    /// Runs the whole import on the calling thread. maxDeepLevel limits how many levels of
    /// reference targets the relation stage follows from the parent containers. iterationSize sets
    /// how many object data records the property stage reads per batch. Exceptions from any stage
    /// propagate once logging has ended in the finally block, including the ApplicationException
    /// thrown for a container with an empty category name.
    /// </summary>
    public void Import( Stream                            objectDumpStream
                      , NonGenericStreamEx                schemeDumpStream
                      , XmlObjectDeployerFlags            importFlags
                      , int                               maxDeepLevel
                      , CategoryNameAndAttributeNames[]   categoryNameAndAttributeNamesToExclude
                      , IProgressCallback                 progressCallback
                      , ref NonGenericStreamEx            logStream
                      , int                               iterationSize )
    {
        try
        {
            // The Deserializer is both a local and the field the stage methods read. The using
            // block disposes it when the stages finish or throw, so no stage may run outside this
            // block.
            using( Deserializer deserializer = _Deserializer = new Deserializer( objectDumpStream ) )
            {
                // инициализируем внутренние параметры объекта
                _CategoryNameToAttributes    = new Dictionary<String, CategoryInfo>();

                // Every OID-keyed map uses the OID equality comparer, so OIDs are matched by that
                // comparer's rules rather than by default equality.
                _Existance                   = new Dictionary<OID, Boolean>( Converters.OID.EqualityComparer.Instance );
                _OIDToObjects                = new Dictionary<OID, ObjectContainer>( Converters.OID.EqualityComparer.Instance );

                // Keys are (OID, phase) pairs and values are always null, so the dictionary works
                // as a set; the OID-to-Object maps here work the same way.
                _ValidatedContainers         = new Dictionary<Container, Object>();

                // _NotExistentOIDMessages keeps at most one deferred message per OID, written by
                // _LogIfBadCategory. _FailOIDs records the OIDs that _LogIfNotExists rejects when
                // format parameters were supplied.
                _NotExistentOIDMessages      = new Dictionary<OID, String>( Converters.OID.EqualityComparer.Instance );
                _FailOIDs                    = new Dictionary<OID, Object>( Converters.OID.EqualityComparer.Instance );

                _Flags                       = importFlags;
                _MaxDeepLevel                = maxDeepLevel;
                _IterationSize               = iterationSize;

                _SetLogStream( ref logStream );

                // Progress reporting is optional; with no callback _Progress stays null.
                _Progress                    = progressCallback != null
                                                   ? new Dravodor.JalmeZo.ApplicationServer.Implementation
                                                                   .ProgressCallbackTransmitter( progressCallback )
                                                   : null;

                // Stage weights must be set before the first _SetProgressPosition call, which
                // happens in _ValidateCategorySchema.
                _CalculateProgressPercentage( schemeDumpStream );

                // проверяем принимаемые категории
                _ValidateCategorySchema( schemeDumpStream, categoryNameAndAttributeNamesToExclude );

                // проверяем отношения между объектами
                _ValidateRelationSchema();

                #region Обработка сообщени о ненайденных объектах и категориях
                    // Called once, after relations are validated, so it writes only the category
                    // messages recorded up to this point; messages recorded later by the property
                    // stage are not written by this call.
                    _LogNotExistentMessages();
                #endregion

                // проверяем свойства объектов
                _ValidateProperties();

                // записываем бинарные данные
                _ValidateBinaryData();

                // Runs only after every stage has written its data, and is skipped when a stage
                // throws.
                _ActorsAssistant.Reload();

                _SetProgressPosition( 100 );
            }
        }
        finally
        {
            // Runs even when a stage throws. By then the inner using has already disposed the
            // deserializer.
            _EndLogging();
        }
    }

    #region Приватные члены

    #region Имена этапов для записи в файл прогресса

    /// <summary>
    /// Stage captions passed to _SetProgressPosition, read from localized resources when the
    /// instance is created.
    /// </summary>
    private readonly String _CategoryImportStageName        = Resource.SchemaCateroriesImport;
    private readonly String _CategoryGetDescriptionsStageName =
                                                              Resource.SchemaCateroriesReceiving;
    private readonly String _RelationsStageName             = Resource.ObjectsSchemaCreating;
    private readonly String _PropertiesStageName            = Resource.SimplePropertiesWriting;
    private readonly String _BinaryPropertiesStageName      = Resource.BinaryPropertiesWriting;

    #endregion

    /// <summary>
    /// Removals reach the store in groups of at most 50 parents. Creations, single-valued writes
    /// and additions go in groups of at most 500 entries.
    /// </summary>
    private const int _ChunkSizeForRemoveRelations = 50;
    private const int _ChunkSizeForCreateRelations = 500;
    /// <summary>
    /// Batch size for DeserializeObjectDatas in _ValidateProperties, also used as the initial
    /// capacity of its lists.
    /// </summary>
    private       int _IterationSize;

    private Localization.IManager   _LocalizationManager;
    private String                  _CurrentCultureName;
    private Resources.IResourceManager
                                    _ResourceManager;
    private Dictionary<String, CategoryInfo>    // Псевдоним -> (OID, Псевдоним -> PropertyTag)
                                    _CategoryNameToAttributes;

    /// <summary>
    /// Owned by the using block in Import and valid only while Import runs.
    /// </summary>
    private Deserializer            _Deserializer;
    private Categories.ICategoriesController
                                    _CategoriesController;
    private AccessControl.IActorsAssistant
                                    _ActorsAssistant;

    /// <summary>
    /// Filled in bulk from the relation data, extended batch by batch in the property stage, and
    /// one OID at a time in the binary stage. Objects created during the relation stage are set to
    /// true without a store query.
    /// </summary>
    private Dictionary<OID, Boolean>                            // Объект -> Существование в базе
                                    _Existance;
    /// <summary>
    /// Holds the last container read for each OID, so an object container replaces a parent
    /// container with the same OID.
    /// </summary>
    private Dictionary<OID, ObjectContainer>                    // Объект -> Информация о нем
                                    _OIDToObjects;
    /// <summary>
    /// A container is marked validated separately for the child pass and the non-child pass.
    /// </summary>
    private Dictionary<Container, Object>
                                    _ValidatedContainers;
    private Dictionary<OID, String> _NotExistentOIDMessages;
    private Dictionary<OID, Object> _FailOIDs;

    /// <summary>
    /// CategoryOIDProperties is a one-element array holding the category OID property, built once
    /// so each object created in the category can reuse it as its initial properties. Attributes
    /// maps attribute names to tags after all exclusions and flag filters.
    /// </summary>
    private class CategoryInfo
    {
        public OID                          CategoryOID;
        public Dictionary<String, TPropertyTag>
                                            Attributes;
        public ObjectProperty[]             CategoryOIDProperties;
    }

    #region Методы для проверки импортируемых данных

    /// <summary>
    /// Marks objectOID as handled for the given phase; repeated calls keep a single entry.
    /// </summary>
    private void _AddValidatedContainer( OID     containerOID
                                       , Boolean childrenValidated )
    {
        _ValidatedContainers[ new Container( containerOID, childrenValidated ) ] = null;
    }

    /// <summary>
    /// Each check builds a new Container, so the lookup depends on Container comparing equal for
    /// the same OID and flag.
    /// </summary>
    private Boolean _IsContainerValidated( OID     containerOID
                                         , Boolean childrenValidated )
    {
        return _ValidatedContainers.ContainsKey( new Container( containerOID, childrenValidated ) );
    }

    /// <summary>
    /// Sets relative weights for the four stages (10, 50, 20, 20, in the order of the stage index
    /// constants), then how each stage is split among its steps. The step index constants below
    /// address these splits.
    /// </summary>
    private void _CalculateProgressPercentage( NonGenericStreamEx schemeStream )
    {
        _ProgressPercentage = new StageProgressPercentage( 10, 50, 20, 20 );

        // Этап 0
        if( !_AnyFlagsSpecified( XmlObjectDeployerFlags.Scheme )
         || schemeStream == null )
        {   // Категории берутся только из таблицы категорий
            // With no schema import, the import step gets no share and reading category
            // descriptions takes the whole stage.
            _ProgressPercentage.SetStepPercentage( 0, 0, 100 );
        }
        else
        {   // Категории берутся как из таблицы категорий, так и из потока
            // Schema import gets 60 and reading descriptions gets 40.
            _ProgressPercentage.SetStepPercentage( 0, 60,40 );
        }

        // Этап 1
        _ProgressPercentage.SetStepPercentage( 1, 10, 50, 40 );

        // Этап 2
        if( !_AnyFlagsSpecified( XmlObjectDeployerFlags.ObjectsData ) )
        {
            // The property stage gets no share when simple data is not imported.
            _ProgressPercentage[ 2 ] = 0;
        }
        else
        {
            // Deserialization gets 30 and writing gets 70, in the order of the property step
            // constants.
            _ProgressPercentage.SetStepPercentage( 2, 30, 70 );
        }

        if( !_AnyFlagsSpecified( XmlObjectDeployerFlags.ObjectsBinaryData ) )
        {
            // The binary stage keeps its share only when binary data is imported.
            _ProgressPercentage[ 3 ] = 0;
        }

        _ProgressPercentage.EndInitializing();
    }

    /// <summary>
    /// Turns the categories controller cache off. A missing controller, or a cache that is already
    /// off, is left alone, so repeated calls do nothing more. The relation, property and binary
    /// stages call it before writing once they meet an OID whose _base equals that of the
    /// categories storage OID, and nothing in this class turns the cache back on.
    /// </summary>
    private void _DisableCategoriesCache()
    {
        if( _CategoriesController == null
         || !_CategoriesController.CacheEnabled )
        {
            return;
        }

        _CategoriesController.CacheEnabled = false;
    }

    /// <summary>
    /// Indexes into _ProgressPercentage: the first group names stages and the later groups name
    /// steps within a stage.
    /// </summary>
    private const Int32 _CategoryStageIndex         = 0;
    private const Int32 _RelationsStageIndex        = 1;
    private const Int32 _PropertiesStageIndex       = 2;
    private const Int32 _BinaryPropertiesStageIndex = 3;

    private const Int32 _CategoryImportStepIndex       = 0;
    private const Int32 _CategoryGetDescriptionsStepIndex  = 1;

    private const Int32 _RelationsDeserializationStepIndex = 0;
    private const Int32 _RelationsCreateStepIndex          = 1;
    private const Int32 _RelationsAddStepIndex             = 2;

    private const Int32 _PropertiesDeserializationStepIndex = 0;
    private const Int32 _PropertiesSetPropertiesStepIndex   = 1;

    /// <summary>
    /// Imports the category schema stream when asked to, then reads descriptions of all categories
    /// and builds _CategoryNameToAttributes. A category is dropped when its OID is in
    /// _CategoryOIDsToExclude or unspecified, when its name is empty, or when the caller excluded
    /// the whole category. An attribute is dropped when it has no name, is in _TagsToExclude, is
    /// excluded by name, or is not allowed by the import flags. Later stages reject any category or
    /// property name that is missing from this table.
    /// </summary>
    private void _ValidateCategorySchema( NonGenericStreamEx                schemeStream
                                        , CategoryNameAndAttributeNames[]   categoryNameAndAttributeNamesToExclude )
    {
        // Если нужно, получаем категории из потока схемы категорий
        if( _AnyFlagsSpecified( XmlObjectDeployerFlags.Scheme )
         && schemeStream != null )
        {
            // Progress moves to the import step before the schema stream is read.
            _SetProgressPosition( _ProgressPercentage[ _CategoryStageIndex, _CategoryImportStepIndex ], new[] { _CategoryImportStageName } );
            // Runs before descriptions are read, so the newly imported categories are included in
            // the table.
            _ObjectDataManager.CategoriesManager.Deployer.Import( schemeStream, false );
        }

        // This step runs in every import, whether or not a schema stream was given.
        _SetProgressPosition( _ProgressPercentage[ _CategoryStageIndex, _CategoryGetDescriptionsStepIndex ]
                            , new[] { _CategoryGetDescriptionsStageName } );

        // Descriptions are fetched for every category the manager lists, with all category fields
        // but only the tag and name of each attribute.
        CategoryDescription[] categoryDescriptions = _ObjectDataManager.CategoriesManager

            // Получаем информацию о категориях
            .GetCategoryDescriptions( _ObjectDataManager.CategoriesManager.Categories
                                    , CategoryDescription.Fields.All
                                    , AttributeDescription.Fields.Tag
                                      | AttributeDescription.Fields.Name
                                    , true );

        // Maps a category name to the attribute names to exclude; a null value excludes the whole
        // category.
        var categoryNamesAndAttributeNamesToExclude = new Dictionary<String, Dictionary<String, Object>>();

        if( categoryNameAndAttributeNamesToExclude != null )
        {
            for( int categoryNameAndAttributeNamesCount = 0
               ; categoryNameAndAttributeNamesCount < categoryNameAndAttributeNamesToExclude.Length
               ; categoryNameAndAttributeNamesCount++ )
            {
                String categoryName = categoryNameAndAttributeNamesToExclude[ categoryNameAndAttributeNamesCount ].CategoryName;

                // Entries without a category name are ignored.
                if( categoryName == null )
                {
                    continue;
                }
                else if( categoryNameAndAttributeNamesToExclude[ categoryNameAndAttributeNamesCount ].AttributeNames == null )
                {
                    // A null attribute list excludes the whole category and overwrites any
                    // attribute set collected earlier for that name.
                    categoryNamesAndAttributeNamesToExclude[ categoryName ] = null;

                    continue;
                }

                String[] attributeNames = categoryNameAndAttributeNamesToExclude[ categoryNameAndAttributeNamesCount ].AttributeNames;

                Dictionary<String, Object> attributeNamesToExclude;

                // A name already mapped to null is turned back into an attribute set here, so the
                // order of entries for one category matters: [null] then [a] excludes only a,
                // while [a] then [null] excludes the whole category.
                if( !categoryNamesAndAttributeNamesToExclude.TryGetValue( categoryName, out attributeNamesToExclude )
                 || attributeNamesToExclude == null )
                {
                    categoryNamesAndAttributeNamesToExclude[ categoryName ] = attributeNamesToExclude = new Dictionary<String, Object>();
                }

                for( int attributeNamesCount = 0; attributeNamesCount < attributeNames.Length; attributeNamesCount++ )
                {
                    // Null or empty attribute names are skipped.
                    if( !String.IsNullOrEmpty( attributeNames[ attributeNamesCount ] ) )
                    {
                        attributeNamesToExclude[ attributeNames[ attributeNamesCount ] ] = null;
                    }
                }
            }
        }

        // Read once; these flags decide below which attribute types are kept.
        Boolean isObjectAttributesAllowed = _AnyFlagsSpecified( XmlObjectDeployerFlags.ObjectRelations
                                                              , XmlObjectDeployerFlags.ParentObjects );
        Boolean isWriteSimpleProperties   = _AnyFlagsSpecified( XmlObjectDeployerFlags.ObjectsData );
        Boolean isWriteBinaryProperties   = _AnyFlagsSpecified( XmlObjectDeployerFlags.ObjectsBinaryData );

        // Инициализируем таблицу категорий, атрибутов и их свойств
        for( Int32 categoryDescriptionCount = 0
           ; categoryDescriptionCount < categoryDescriptions.Length
           ; categoryDescriptionCount++ )
        {
            // Skipped categories get no entry in the table, so their objects later fail
            // _LogIfBadCategory.
            if( _CategoryOIDsToExclude.ContainsKey( categoryDescriptions[ categoryDescriptionCount ].CategoryOID )
             || Converters.OID.IsUnspecified( categoryDescriptions[ categoryDescriptionCount ].CategoryOID )
             || String.IsNullOrEmpty( categoryDescriptions[ categoryDescriptionCount ].Name ) )
            {
                continue;
            }

            Dictionary<String, Object> attributeNamesToExclude;

            // attributeNamesToExclude stays set for the inner loop when the category has an
            // attribute list. It is null when the category has no entry.
            if( categoryNamesAndAttributeNamesToExclude.TryGetValue( categoryDescriptions[ categoryDescriptionCount ].Name, out attributeNamesToExclude )
             && attributeNamesToExclude == null )
            {
                continue;
            }

            var newCategoryInfo = new CategoryInfo();

            newCategoryInfo.CategoryOID           = categoryDescriptions[ categoryDescriptionCount ].CategoryOID;
            newCategoryInfo.CategoryOIDProperties = new[] { Converters.Properties.ObjectPropertyBuilder.Create( newCategoryInfo.CategoryOID
                                                                                                             , PropertyTags.ObjectCategoryOID ) };
            newCategoryInfo.Attributes            = new Dictionary<String, TPropertyTag>();

            AttributeDescription[] attributeDescriptions = categoryDescriptions[ categoryDescriptionCount ].Attributes;

            if( attributeDescriptions != null )
            {
                for( Int32 i = 0; i < attributeDescriptions.Length; i++ )
                {
                    TPropertyTag attributeTag = attributeDescriptions[ i ].Tag;

                    if( attributeDescriptions[ i ].Name == null
                     || _TagsToExclude.ContainsKey( attributeTag ) )
                    {
                        continue;
                    }
                    if( attributeNamesToExclude != null
                     && attributeNamesToExclude.ContainsKey( attributeDescriptions[ i ].Name ) )
                    {
                        continue;
                    }

                    // Отбираем атрибуты, которые нужно записывать
                    if( !Validator.IsValid( attributeTag )               // задан корректный PropertyTag
                     || !Converters.PropertyTag.IsValid( attributeTag )
                     || Converters.PropertyTag.IsMUFlagSet( attributeTag.Type ) )
                    {
                        // Tags that fail either validity check, or whose type has the MU flag set,
                        // are never written.
                        continue;
                    }
                    else if( Converters.PropertyTag.TypeRemoveFlags( attributeTag.Type ) == 3840 )
                    {
                        // After flags are removed from the type, type 3840 is kept only with
                        // ObjectRelations or ParentObjects, type 258 only with ObjectsBinaryData,
                        // and every other type only with ObjectsData.
                        if( !isObjectAttributesAllowed )
                        {
                            continue;
                        }
                    }
                    else if( Converters.PropertyTag.TypeRemoveFlags( attributeTag.Type ) == 258 )
                    {
                        if( !isWriteBinaryProperties )
                        {
                            continue;
                        }
                    }
                    else if( !isWriteSimpleProperties )
                    {
                        continue;
                    }

                    // A later attribute with the same name replaces an earlier one.
                    newCategoryInfo.Attributes[ attributeDescriptions[ i ].Name ] = attributeTag;
                }
            }
            // A category with no surviving attributes is still stored, so its objects pass the
            // category check but every property name on them is logged and rejected.
            _CategoryNameToAttributes[ categoryDescriptions[ categoryDescriptionCount ].Name ] = newCategoryInfo;
        }
    }

    /// <summary>
    /// Reads the parent containers, then the object containers, from the dump, and records both
    /// together with the existence of every OID they mention. It then walks relations from the
    /// parents, first following child references and then the others.
    /// </summary>
    private void _ValidateRelationSchema()
    {
        List<ParentObjectContainer> parentContainers = _Deserializer.DeserializeParentObjectContainers();

        // Записываем существование родителей для нормальной работы _IsObjectExist - важно
        _FillExistanceMap( parentContainers, _Deserializer.DeserializeObjectContainers() );

        // The parents' OIDs are the depth-0 roots of both passes.
        OID[] parentOIDs = new OID[ parentContainers.Count ];

        for( int i = 0; i < parentContainers.Count; i++ )
        {
            parentOIDs [ i ] = parentContainers[ i ].OID;
        }

        // The child pass (true) runs through every level before the non-child pass (false) starts.
        // Each pass has its own validated marks, so an object is handled at most once per pass.
        _ValidateRelations( 0, true, parentOIDs );
        _ValidateRelations( 0, false, parentOIDs );
    }

    /// <summary>
    /// Processes one level of relations for objectOIDs and recurses into the targets it collects.
    /// For each existing, not yet validated object with a known category, it collects the reference
    /// values whose IsChild equals createOnlyChildren. Values marked RemoveValue are removed from
    /// the parent; the others are created if missing and then attached. Removals are sent before
    /// any creation, and targets are processed at depth + 1 until depth reaches _MaxDeepLevel.
    /// </summary>
    private void _ValidateRelations( int     depth
                                   , Boolean createOnlyChildren
                                   , params OID[] objectOIDs )
    {
        // An empty level does nothing, not even a progress update.
        if( objectOIDs.Length == 0 )
        {
            return;
        }

        // With ImplicitChildObjects, non-child references are followed only from the roots.
        if( !createOnlyChildren
         && depth != 0
         && _AnyFlagsSpecified( XmlObjectDeployerFlags.ImplicitChildObjects ) )
        {
            return;
        }

        // Progress moves to the relations stage once per pass, from the top-level call.
        if( depth == 0 )
        {
            _SetProgressPosition( _ProgressPercentage[ _RelationsStageIndex ], new[] { _RelationsStageName } );
        }

        // Отношения с остальными объектами нужно создавать рекурсивно
        var newOIDs                    = new Dictionary<OID,  Object>( Converters.OID.EqualityComparer.Instance );

        // Список идентификаторов объектов-родителей, у которых удаляются отношения
        List<OID>            parentOIDs = null;
        List<TPropertyTag[]> tags       = null;
        List<OID[][]>        childOIDs  = null;

        // Объект-родитель -> PropertyTag -> цели отношений
        var validatedOIDs              = new Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, Object>>>( Converters.OID.EqualityComparer.Instance );

        // Уже обработанные PropertyTag'и
        var validatedTags              = new Dictionary<TPropertyTag, Object>( Converters.PropertyTag.EqualityComparer.Instance );

        // PropertyTag'и и цели удаляемых отношений
        List<TPropertyTag> tagsOfRelationsToDelete  = null;
        List<OID[]>        oidsOfRelationsToDelete  = null;

        // Цели удаляемых отношений одного атрибута
        List<OID>          oidsOfRelationsToDelete2 = null;

        // Set when any processed object or reference target shares _base with the categories
        // storage OID; the categories cache is then disabled before this level's relations are
        // written.
        var linkedCategoryShouldBeUsed = false;

        // Фаза сбора информации для удаления
        for( int objectOIDCount = 0; objectOIDCount < objectOIDs.Length; objectOIDCount++ )
        {
            OID objectOID = objectOIDs[ objectOIDCount ];

            // Skips objects already handled in this phase at any depth, which also stops cycles in
            // the reference graph from being walked again.
            if( _IsContainerValidated( objectOID, createOnlyChildren ) )
            {
                continue;
            }
            // The object is not marked validated, so it is checked again if reached later, for
            // example after it has been created as a target.
            if( !_LogIfNotExists( objectOID, Resource.ReferencesToImportedObjectWillNotBeCreated ) )
            {
                continue;
            }

            _AddValidatedContainer( objectOID, createOnlyChildren );

            ObjectContainer thisJustCreatedObject;

            // Objects with no container or no references are still marked validated.
            if( !_OIDToObjects.TryGetValue( objectOID, out thisJustCreatedObject )
             || thisJustCreatedObject.References == null )
            {   // Вообще не найдено информации об объекте или она не содержит отношений
                continue;
            }

            CategoryInfo categoryInfo;

            // Objects with an unknown category are skipped, and their message is deferred rather
            // than written at once.
            if( !_LogIfBadCategory( objectOID
                                  , thisJustCreatedObject.CategoryName
                                  , out categoryInfo
                                  , Resource.WillNotBeProcessed ) )
            {
                continue;
            }

            if( !linkedCategoryShouldBeUsed )
            {
                linkedCategoryShouldBeUsed = objectOID._base == Categories.Schema.Objects.CategoriesStorageOID._base;
            }

            Dictionary<TPropertyTag, Dictionary<OID, Object>> oIDsOfRelations;

            // Created for each parent even when no reference survives, so the creation phase below
            // may iterate a parent that has no tags.
            if( !validatedOIDs.TryGetValue( thisJustCreatedObject.OID, out oIDsOfRelations ) )
            {
                validatedOIDs[ thisJustCreatedObject.OID ] = oIDsOfRelations = new Dictionary<TPropertyTag, Dictionary<OID, Object>>( Converters.PropertyTag.EqualityComparer.Instance );
            }

            // Duplicate detection is per object: when one object names the same attribute twice,
            // only the first occurrence is used.
            validatedTags.Clear();

            // Фаза сбора информации для удаления для конкретного родителя
            for( int referenceCount = 0; referenceCount<thisJustCreatedObject.References.Length; referenceCount++ )
            {
                ReferenceProperty reference = thisJustCreatedObject.References[ referenceCount ];

                if( reference.Values == null )
                {
                    continue;
                }

                TPropertyTag tag;

                // Unknown names and repeated attributes are logged as notices and skipped.
                if( !_GetTagFromName( objectOID
                                    , out tag
                                    , thisJustCreatedObject.CategoryName
                                    , reference.Name
                                    , Resource.ReferenceProperty
                                    , categoryInfo.Attributes )
                  || !_ValidateNotProcessed( objectOID
                                           , tag
                                           , thisJustCreatedObject.CategoryName
                                           , reference.Name
                                           , Resource.ReferenceProperty
                                           , validatedTags ) )
                {   // Не найден аттрибут, соответсвующий имени свойства или мы уже его использовали
                    continue;
                }

                Dictionary<OID, Object> oIDsOfOneTagRelations;

                // All kept targets of one tag go into one set, so a target listed twice is created
                // or attached once.
                if( !oIDsOfRelations.TryGetValue( tag, out oIDsOfOneTagRelations ) )
                {
                    oIDsOfRelations[ tag ] = oIDsOfOneTagRelations = new Dictionary<OID, Object>( Converters.OID.EqualityComparer.Instance );
                }

                for( int valuesCount = 0; valuesCount < reference.Values.Length; valuesCount++ )
                {
                    Reference value = reference.Values[ valuesCount ];

                    // The child pass takes only IsChild values, and the other pass takes only the
                    // rest.
                    if( value.IsChild != createOnlyChildren )
                    {   // у нас другая фаза
                        continue;
                    }

                    if( !linkedCategoryShouldBeUsed )
                    {
                        linkedCategoryShouldBeUsed = value.OID._base == Categories.Schema.Objects
                                                                                         .CategoriesStorageOID._base;
                    }

                    // Values to remove are collected for this tag only and are not followed
                    // further.
                    if( value.RemoveValue )
                    {   // добавляем в список для удаления
                        if( oidsOfRelationsToDelete2 == null )
                        {
                            oidsOfRelationsToDelete2 = new List<OID>();
                        }

                        oidsOfRelationsToDelete2.Add( value.OID );

                        continue;
                    }

                    // добавляем отношение в список для создания
                    newOIDs[ value.OID ] = null;

                    // добавляем в oIDsOfOneTagRelations
                    oIDsOfOneTagRelations[ value.OID ] = null;
                }

                // Фаза записи информации в очередь для удаления
                if( oidsOfRelationsToDelete2 != null && oidsOfRelationsToDelete2.Count!=0 )
                {
                    // Created on the first removal. tagsOfRelationsToDelete and
                    // oidsOfRelationsToDelete grow together, one entry per tag.
                    if( tagsOfRelationsToDelete == null )
                    {
                        tagsOfRelationsToDelete    = new List<TPropertyTag>();
                        oidsOfRelationsToDelete    = new List<OID[]>();
                    }

                    tagsOfRelationsToDelete.Add( tag );
                    oidsOfRelationsToDelete.Add( oidsOfRelationsToDelete2.ToArray() );

                    // Cleared rather than recreated, so the same list serves the next reference.
                    oidsOfRelationsToDelete2.Clear();
                }
            }

            // Parents with nothing to remove add no entry to the removal batch.
            if( oidsOfRelationsToDelete == null || oidsOfRelationsToDelete.Count == 0 )
            {
                continue;
            }

            if( parentOIDs == null )
            {
                parentOIDs              = new List<OID>();
                tags                    = new List<TPropertyTag[]>();
                childOIDs               = new List<OID[][]>();
            }

            // Parallel lists: entry k holds the parent, its tags and, for each tag, the targets to
            // remove.
            parentOIDs.Add( objectOID );
            tags.Add( tagsOfRelationsToDelete.ToArray() );
            childOIDs.Add( oidsOfRelationsToDelete.ToArray() );

            // Cleared after copying, so the next parent starts with empty lists.
            tagsOfRelationsToDelete.Clear();
            oidsOfRelationsToDelete.Clear();
        }

        // Checked after all objects of this level are collected and before any of its writes.
        if( linkedCategoryShouldBeUsed )
        {
            _DisableCategoriesCache();
        }

        // Removals are sent in batches of at most 50 parents; a null list means nothing was
        // queued.
        _AddOrRemoveChildren( parentOIDs
                            , tags
                            , childOIDs
                            , _ObjectDataManager.RemoveChildren
                            , _ChunkSizeForRemoveRelations );

        // When there are no targets to create or attach, this level ends without recursing.
        if( newOIDs.Count == 0 )
        {
            return;
        }

        // At depth 0, targets are created and attached only when ObjectRelations is set. At deeper
        // levels this always happens, because those OIDs came from references that were already
        // accepted.
        if( depth != 0
         || _AnyFlagsSpecified( XmlObjectDeployerFlags.ObjectRelations ) )
        {
            // Parallel lists for CreateObjectsWithOID: entry k pairs a parent (validOIDs) and its
            // tag (validTags) with the new object's OID (validParents) and its initial properties.
            var validOIDs                             = new List<OID>();
            var validTags                             = new List<TPropertyTag>();
            var validParents                          = new List<OID>();
            var validInitialProperties                = new List<ObjectProperty[]>();

            // Parallel lists for AddChildren, one entry per parent that has multivalued tags whose
            // targets already exist.
            var validParentOIDs                       = new List<OID>();
            var validTagsOfParent                     = new List<TPropertyTag[]>();
            var validChildOIDsOfParent                = new List<OID[][]>();

            var tagsOfValidChildrenOfCurrentParent    = new List<TPropertyTag>();
            var validChildOIDsOfCurrentTagOfCurrentParent
                                                      = new List<OID[]>();
            // Scratch lists are reused for each tag or parent. addChildrenPropertiesOIDs and
            // addChildrenProperties collect one SetProperties entry per parent for single-valued
            // tags.
            var addChildrenOIDs                       = new List<OID>();
            var addChildrenPropertiesOIDs             = new List<OID>();
            var addChildrenProperties                 = new List<ObjectProperty[]>();
            var addChildrenProperties2                = new List<ObjectProperty>();

            // Фаза записи информации родителей с которыми будем работать
            foreach( KeyValuePair<OID, Dictionary<TPropertyTag, Dictionary<OID, Object>>> parentOIDInfo in validatedOIDs )
            {
                tagsOfValidChildrenOfCurrentParent.Clear();
                validChildOIDsOfCurrentTagOfCurrentParent.Clear();
                addChildrenProperties2.Clear();

                // фаза подготовки детей для текущего родителя
                foreach( KeyValuePair<TPropertyTag, Dictionary<OID, Object>> parentOIDInfoTagInfo in parentOIDInfo.Value )
                {
                    addChildrenOIDs.Clear();

                    Dictionary<OID, Object> oIDsOfAttributesOfOids = parentOIDInfoTagInfo.Value;

                    // Проверяем существование целей отношений: существующие цели подвязываем
                    // к атрибуту, несуществующие создаем
                    foreach( KeyValuePair<OID, Object> oIDOfAttributeOfOid in oIDsOfAttributesOfOids )
                    {
                        // если объект-цель уже существует, то не пытаемся его создать
                        if( _IsObjectExist( oIDOfAttributeOfOid.Key ) )
                        {
                            // An existing target of a multivalued tag is attached through
                            // AddChildren. An existing target of a single-valued tag is written as
                            // that tag's property value.
                            if( Converters.PropertyTag.IsMultivalue( parentOIDInfoTagInfo.Key ) )
                            {   // Добавляем в список детей для атрибута
                                addChildrenOIDs.Add( oIDOfAttributeOfOid.Key );
                            }
                            else
                            {   // Добавляем значение однозначного атрибута
                                addChildrenProperties2.Add( Converters.Properties.ObjectPropertyBuilder.Create( oIDOfAttributeOfOid.Key
                                                                                                             , parentOIDInfoTagInfo.Key ) );

                                // Для однозначного атрибута задано несколько значений -
                                // выдаем сообщение о дубликате
                                if( oIDsOfAttributesOfOids.Count > 1 )
                                {
                                    // For a single-valued tag with several targets, only the first
                                    // target in the set's enumeration order is used, and the rest
                                    // are dropped after this notice.
                                    _LogMessage( Resource.NoticeDuplicateOneValuedReference
                                               , Converters.PropertyTag.ToString( parentOIDInfoTagInfo.Key )
                                               , Converters.OID.ToString( parentOIDInfo.Key ) );

                                    break;
                                }
                            }

                            continue;
                        }

                        // Тут должны быть данные об объекте-цели
                        ObjectContainer thisSubscribingObject;
                        ObjectProperty[] objectProperty;

                        if( !_OIDToObjects.TryGetValue( oIDOfAttributeOfOid.Key
                                                      , out thisSubscribingObject ) )
                        {   // Не найдена информация об объекте
                            // A target with no container is still created, with no initial
                            // properties.
                            _LogMessage( Resource.CategoryInformationForObjectIsAbsent
                                       , Converters.OID.ToString( oIDOfAttributeOfOid.Key ) );

                            objectProperty = new ObjectProperty[0];
                        }
                        else
                        {   // Достаем информацию об объекте
                            CategoryInfo objectCategoryInfo;

                            if( !_LogIfBadCategory( oIDOfAttributeOfOid.Key
                                                  , thisSubscribingObject.CategoryName
                                                  , out objectCategoryInfo
                                                  , Resource.WillNotBeCreated ) )
                            {   // категория объекта не достоверна
                                // A target whose category is unknown is neither created nor marked
                                // as existing.
                                continue;
                            }

                            // Otherwise the new object starts with its category OID property.
                            objectProperty = objectCategoryInfo.CategoryOIDProperties;
                        }

                        // Заполняем служебные коллекции...

                        // Заполняем основную коллекцию - родителей;
                        validOIDs.Add( parentOIDInfo.Key );

                        // Заполняем основную коллекцию - тэгов;
                        validTags.Add( parentOIDInfoTagInfo.Key );

                        // Заполняем основную коллекцию - отношений;
                        validParents.Add( oIDOfAttributeOfOid.Key );

                        validInitialProperties.Add( objectProperty );
                        // Marked as existing before creation runs, so later lookups in this import
                        // treat it as present.
                        _Existance[ oIDOfAttributeOfOid.Key ] = true;

                        // Для однозначного атрибута задано несколько значений -
                        // выдаем сообщение о дубликате
                        if( !Converters.PropertyTag.IsMultivalue( parentOIDInfoTagInfo.Key )
                         && oIDsOfAttributesOfOids.Count > 1 )
                        {
                            _LogMessage( Resource.NoticeDuplicateOneValuedReference
                                       , Converters.PropertyTag.ToString( parentOIDInfoTagInfo.Key )
                                       , Converters.OID.ToString( parentOIDInfo.Key ) );

                            // Same rule as for existing targets: after the first target of a
                            // single-valued tag, the rest are dropped.
                            break;
                        }
                    }

                    if( addChildrenOIDs.Count != 0 )
                    {   // добавляем в массив атрибутов и отношений
                        tagsOfValidChildrenOfCurrentParent.Add( parentOIDInfoTagInfo.Key );
                        validChildOIDsOfCurrentTagOfCurrentParent.Add( addChildrenOIDs.ToArray() );
                    }
                }

                if( addChildrenProperties2.Count != 0 )
                {
                    addChildrenPropertiesOIDs.Add( parentOIDInfo.Key );
                    addChildrenProperties.Add( addChildrenProperties2.ToArray() );
                }

                // Parents with no multivalued targets to attach are left out of the AddChildren
                // batch.
                if( tagsOfValidChildrenOfCurrentParent.Count != 0 )
                {
                    validParentOIDs.Add( parentOIDInfo.Key );
                    validTagsOfParent.Add( tagsOfValidChildrenOfCurrentParent.ToArray() );
                    validChildOIDsOfParent.Add( validChildOIDsOfCurrentTagOfCurrentParent.ToArray() );
                }
            }

            // Creations go in batches of at most 500; for example, 1,200 entries are sent as 500,
            // 500 and 200.
            if( validOIDs.Count <= _ChunkSizeForCreateRelations )
            {
                if( validOIDs.Count != 0 )
                {
                    _ObjectDataManager.CreateObjectsWithOID( validOIDs.ToArray()
                                                           , validTags.ToArray()
                                                           , validParents.ToArray()
                                                           , validInitialProperties.ToArray() );
                }
            }
            else
            {
                List<OID> validOIDs2                  = validOIDs;
                List<TPropertyTag> validTags2         = validTags;
                List<OID> validParents2               = validParents;
                List<ObjectProperty[]> validInitialProperties2
                                                      = validInitialProperties;

                // The arrays are reused across batches and shrink only for the final partial
                // batch; CopyTo overwrites every slot on each pass.
                OID[] validOIDsArray                  = new OID[ _ChunkSizeForCreateRelations ];
                TPropertyTag[] validTagsArray         = new TPropertyTag[ _ChunkSizeForCreateRelations ];
                OID[] validObjectsArray               = new OID[ _ChunkSizeForCreateRelations ];
                ObjectProperty[][] validInitialProperties1Array
                                                      = new ObjectProperty[ _ChunkSizeForCreateRelations ][];

                for( int i = 0; i < validOIDs2.Count; i += _ChunkSizeForCreateRelations )
                {
                    int count = Math.Min( validOIDs2.Count - i
                                        , _ChunkSizeForCreateRelations );

                    if( count != validOIDsArray.Length )
                    {
                        Array.Resize( ref validOIDsArray, count );
                        Array.Resize( ref validTagsArray, count );
                        Array.Resize( ref validObjectsArray, count );
                        Array.Resize( ref validInitialProperties1Array, count );
                    }

                    validOIDs2.CopyTo( i, validOIDsArray, 0, count );
                    validTags2.CopyTo( i, validTagsArray, 0, count );
                    validParents2.CopyTo( i, validObjectsArray, 0, count );
                    validInitialProperties2.CopyTo( i, validInitialProperties1Array, 0, count );

                    _ObjectDataManager.CreateObjectsWithOID( validOIDsArray
                                                           , validTagsArray
                                                           , validObjectsArray
                                                           , validInitialProperties1Array );
                }
            }

            // Single-valued references to existing targets are written with SetProperties, in
            // batches of the same size.
            if( addChildrenPropertiesOIDs.Count <= _ChunkSizeForCreateRelations )
            {
                if( addChildrenPropertiesOIDs.Count != 0 )
                {
                    _ObjectDataManager.SetProperties( addChildrenPropertiesOIDs.ToArray()
                                                    , addChildrenProperties.ToArray() );
                }
            }
            else
            {
                OID[] addChildrenOIDsArray            = new OID[ _ChunkSizeForCreateRelations ];
                ObjectProperty[][] addChildrenProperties1Array
                                                      = new ObjectProperty[ _ChunkSizeForCreateRelations ][];

                for( int i = 0; i < addChildrenPropertiesOIDs.Count; i += _ChunkSizeForCreateRelations )
                {
                    int count = Math.Min( addChildrenPropertiesOIDs.Count - i
                                        , _ChunkSizeForCreateRelations );

                    if( count != addChildrenOIDsArray.Length )
                    {
                        Array.Resize( ref addChildrenOIDsArray, count );
                        Array.Resize( ref addChildrenProperties1Array, count );
                    }

                    addChildrenPropertiesOIDs.CopyTo( i, addChildrenOIDsArray, 0, count );
                    addChildrenProperties.CopyTo( i, addChildrenProperties1Array, 0, count );

                    _ObjectDataManager.SetProperties( addChildrenOIDsArray
                                                    , addChildrenProperties1Array );
                }
            }

            // Attaching runs after creation. Only targets that already existed before this level
            // are passed to AddChildren.
            _AddOrRemoveChildren( validParentOIDs
                                , validTagsOfParent
                                , validChildOIDsOfParent
                                , _ObjectDataManager.AddChildren
                                , _ChunkSizeForCreateRelations );
        }

        // depth counts the levels already processed. With _MaxDeepLevel 2, the roots (depth 0) and
        // their direct targets (depth 1) are processed, and with 1 only the roots. With 0 or below
        // this check never matches, and recursion stops only when a level collects no new targets.
        if( ++depth == _MaxDeepLevel )
        {
            return;
        }

        // Every non-removed target collected above is followed, whether it was created, attached
        // or skipped.
        OID[] newOIDsArray = Sets.GetKeyArray<OID, Object>( newOIDs );

        // Each new level runs the child pass first and then, unless ImplicitChildObjects is set,
        // the non-child pass.
        _ValidateRelations( depth, true, newOIDsArray );

        if( _AnyFlagsSpecified( XmlObjectDeployerFlags.ImplicitChildObjects ) )
        {
            return;
        }

        _ValidateRelations( depth, false, newOIDsArray );
    }

    /// <summary>
    /// RemoveChildren and AddChildren share this signature, so _AddOrRemoveChildren can batch
    /// either of them.
    /// </summary>
    private delegate ObjectModificationResult2[]
                        ProcessChildren( OID[] parentOIDs
                                       , TPropertyTag[][] tags
                                       , OID[][][] children );

    /// <summary>
    /// Sends the three parallel lists to processChildren in slices of at most
    /// chunkSizeForValidateRelations parents; for example, 120 parents with a size of 50 give calls
    /// of 50, 50 and 20. A null or empty parentOIDs makes no call. tags and childOIDs must have the
    /// same length as parentOIDs.
    /// </summary>
    private void _AddOrRemoveChildren( List<OID>            parentOIDs
                                     , List<TPropertyTag[]> tags
                                     , List<OID[][]>        childOIDs
                                     , ProcessChildren      processChildren
                                     , Int32                chunkSizeForValidateRelations )
    {
        if( parentOIDs == null )
        {
            return;
        }

        if( parentOIDs.Count <= chunkSizeForValidateRelations )
        {
            if( parentOIDs.Count != 0 )
            {
                processChildren( parentOIDs.ToArray()
                               , tags.ToArray()
                               , childOIDs.ToArray() );
            }
        }
        else
        {
            // The buffers are reused across calls and resized only for the last, shorter slice.
            OID[] parentOIDsArray              = new OID[ chunkSizeForValidateRelations ];
            TPropertyTag[][] tagsArray         = new TPropertyTag[ chunkSizeForValidateRelations ][];

            OID[][][] childOIDsArray           = new OID[ chunkSizeForValidateRelations ][][];

            for( int i = 0; i < parentOIDs.Count; i += chunkSizeForValidateRelations )
            {
                int count = Math.Min( parentOIDs.Count - i
                                    , chunkSizeForValidateRelations );

                if( count != parentOIDsArray.Length )
                {
                    Array.Resize( ref parentOIDsArray, count );
                    Array.Resize( ref tagsArray, count );
                    Array.Resize( ref childOIDsArray, count );
                }

                parentOIDs.CopyTo( i, parentOIDsArray, 0, count );
                tags.CopyTo( i, tagsArray, 0, count );
                childOIDs.CopyTo( i, childOIDsArray, 0, count );

                processChildren( parentOIDsArray, tagsArray, childOIDsArray );
            }
        }
    }

    /// <summary>
    /// Writes and deletes simple properties batch by batch. For each batch of up to _IterationSize
    /// records, the OIDs not yet known are checked for existence in one store call. For each
    /// existing object with a known category, every named property is mapped to a tag, checked for
    /// duplicates and type, localized through the resource manager when one is present, and queued
    /// for SetProperties. Properties marked Remove are queued for DeleteProperties.
    /// </summary>
    private void _ValidateProperties()
    {
        // Runs when either data flag is set; the flag filters in _ValidateCategorySchema have
        // already fixed which attributes are accepted.
        if( !_AnyFlagsSpecified( XmlObjectDeployerFlags.ObjectsData
                               , XmlObjectDeployerFlags.ObjectsBinaryData ) )
        {
            return;
        }

        _SetProgressPosition( _ProgressPercentage[ _PropertiesStageIndex ]
                            , new[] { _PropertiesStageName } );

        // Служебные коллекции...
        var oIDs                = new List<OID>( _IterationSize );
        var oIDs2               = new List<OID>();
        var properties          = new List<ObjectProperty[]>( _IterationSize );
        var properties2         = new List<ObjectProperty>();
        var validatedTags       = new Dictionary<TPropertyTag, Object>( Converters.PropertyTag.EqualityComparer.Instance );
        var oIDsMap             = new Dictionary<OID, Object>( _IterationSize, Converters.OID.EqualityComparer.Instance );

        var tagsOfPropertiesToDelete2
                                = new List<TPropertyTag[]>();

        // Once true it stays true for all later batches, and the categories cache is disabled
        // before each batch's writes.
        var containsEssentialObject
                                = false;

        List<ObjectData> objectData;

        do
        {   // Десирилизуем объекты чанками с приемлемым обьемом данных
            oIDs.Clear();
            properties.Clear();
            oIDs2.Clear();
            tagsOfPropertiesToDelete2.Clear();
            // A batch shorter than _IterationSize ends the loop. With a size of 100 and 250
            // records, the batches are 100, 100 and 50; with exactly 200 records, a third, empty
            // batch is read and ends it.
            objectData = _Deserializer.DeserializeObjectDatas( _IterationSize );

            // Проверяем существующие объекты
            oIDsMap.Clear();

            foreach( ObjectData oneObject in objectData )
            {
                // Only OIDs with no existence entry yet are queried, and the map removes OIDs
                // repeated within the batch.
                if( !_Existance.ContainsKey( oneObject.OID ) )
                {
                    oIDsMap[ oneObject.OID ] = null;
                }

                if( !containsEssentialObject )
                {
                    containsEssentialObject = oneObject.OID._base == Categories.Schema.Objects
                                                                                      .CategoriesStorageOID._base;
                }
            }

            if( oIDsMap.Count != 0 )
            {
                OID[] nonExistingObjectOID = Sets.GetKeyArray<OID, Object>( oIDsMap );
                // GetExistance returns one flag per OID, in the order of the array passed.
                Boolean[] exitance = _ObjectDataManager.GetExistance( nonExistingObjectOID );

                for( int nonExistingObjectOIDCount = 0
                   ; nonExistingObjectOIDCount < nonExistingObjectOID.Length
                   ; nonExistingObjectOIDCount++ )
                {
                    _Existance[ nonExistingObjectOID[ nonExistingObjectOIDCount ] ]
                                = exitance[ nonExistingObjectOIDCount ];
                }
            }

            // Основной цикл
            for( int objectDataCount = 0; objectDataCount < objectData.Count; objectDataCount++ )
            {
                // Несуществующие в базе объекты менять нельзя
                if( !_LogIfNotExists( objectData[ objectDataCount ].OID
                                    , Resource.ObjectPropertiesSetRejected ) )
                {
                    continue;
                }

                // Tags to delete for this object, started afresh for each object.
                Dictionary<TPropertyTag, Object> onceDeletedTags = new Dictionary<TPropertyTag, Object>( Converters.PropertyTag.EqualityComparer.Instance );

                SimpleProperty[] simpleProperties = objectData[ objectDataCount ].Properties;

                CategoryInfo categoryInfo;

                // Objects with no properties are skipped before their category is checked.
                if( simpleProperties == null || simpleProperties.Length == 0
                 || !_LogIfBadCategory( objectData[ objectDataCount ].OID
                                      , objectData[ objectDataCount ].CategoryName
                                      , out categoryInfo
                                      , Resource.ObjectPropertiesSetRejected ) )
                {
                    continue;
                }

                properties2.Clear();
                validatedTags.Clear();

                for( int simplePropertiesCount = 0
                   ; simplePropertiesCount < simpleProperties.Length
                   ; simplePropertiesCount++ )
                {
                    SimpleProperty simpleProperty = simpleProperties[ simplePropertiesCount ];

                    String propertyName = simpleProperty.Name;

                    TPropertyTag tag;

                    if( !_GetTagFromName( objectData[ objectDataCount ].OID
                                        , out tag
                                        , objectData[ objectDataCount ].CategoryName
                                        , propertyName
                                        , Resource.Property
                                        , categoryInfo.Attributes )
                      || !_ValidateNotProcessed( objectData [ objectDataCount ].OID
                                               , tag
                                               , objectData[ objectDataCount ].CategoryName
                                               , propertyName
                                               , Resource.Property
                                               , validatedTags ) )
                    {   // Не найдено свойство, соответсвующее имени или подобный аттрибут был уже обработан
                        continue;
                    }
                    else if( simpleProperty.Remove )
                    {
                        // A removal claims the tag, so the same attribute cannot also be set on
                        // this object.
                        onceDeletedTags[ tag ] = null;

                        continue;
                    }
                    else if( !_ValidateDiscriminator( objectData[ objectDataCount ].OID
                                                    , tag
                                                    , objectData[ objectDataCount ].CategoryName
                                                    , propertyName
                                                    , Resource.Property
                                                    , simpleProperty.Value.Discriminator ) )
                    {
                        // A value whose discriminator differs from the attribute's tag type is
                        // logged and dropped.
                        continue;
                    }

                    // With a resource manager, string values are treated as resource keys in the
                    // current culture and replaced when a translation exists; values without a
                    // translation are kept as they are.
                    if( _ResourceManager != null )
                    {
                        switch( simpleProperty.Value.Discriminator )
                        {
                            case 30: // NID_STRING
                            {
                                String value = _ResourceManager.GetString(
                                                            simpleProperty.Value.GetstrVal()
                                                          , _CurrentCultureName );

                                if( value != null )
                                {
                                    simpleProperty.Value.SetstrVal( value );
                                }

                                break;
                            }
                            case 31: // NID_UNICODE_STRING
                            {
                                String value = _ResourceManager.GetString( simpleProperty.Value.GetwstrVal()
                                                                         , _CurrentCultureName );
                                if( value != null )
                                {
                                    simpleProperty.Value.SetwstrVal( value );
                                }

                                break;
                            }
                            case 4126: // NID_MV_STRING | NID_STRING
                            {
                                String[] value = simpleProperty.Value.GetMVstrVal();

                                if( value != null )
                                {
                                    // For arrays, GetStrings returns an entry per key, null where
                                    // no translation exists, and each null falls back to the
                                    // original string. For example, ["a","b"] with only "a"
                                    // translated to "x" becomes ["x","b"].
                                    String[] strings = _ResourceManager.GetStrings( value, _CurrentCultureName );

                                    // Оставляем те строки, для которых не нашлось перевода в ResourceManager'e
                                    for( Int32 i = 0; i < strings.Length; i++ )
                                    {
                                        if( strings[ i ] == null )
                                        {
                                            strings[ i ] = value[ i ];
                                        }
                                    }

                                    simpleProperty.Value.SetMVstrVal( strings );
                                }

                                break;
                            }
                            case 4127: // NID_MV_UNICODE_STRING | NID_UNICODE_STRING
                            {
                                String[] value = simpleProperty.Value.GetMVwstrVal();

                                if( value != null )
                                {
                                    String[] strings = _ResourceManager.GetStrings( value, _CurrentCultureName );

                                    // Оставляем те строки, для которых не нашлось перевода в ResourceManager'e
                                    for( Int32 i = 0; i < strings.Length; i++ )
                                    {
                                        if( strings[ i ] == null )
                                        {
                                            strings[ i ] = value[ i ];
                                        }
                                    }

                                    simpleProperty.Value.SetMVwstrVal( strings );
                                }

                                break;
                            }
                        }

                    }

                    // The value object is used as read from the dump, with any localization
                    // applied above.
                    properties2.Add( new ObjectProperty( tag, simpleProperty.Value ) );
                }

                // The category OID property is appended to every object's write, so the store
                // always receives the object's category along with its properties.
                properties2.Add( Converters.Properties.ObjectPropertyBuilder.Create( categoryInfo.CategoryOID
                                                                                   , PropertyTags.ObjectCategoryOID ) );

                if( properties2.Count != 0 )
                {
                    oIDs.Add( objectData[ objectDataCount ].OID );
                    properties.Add( properties2.ToArray() );
                }

                if( onceDeletedTags.Count > 0 )
                {
                    oIDs2.Add( objectData[ objectDataCount ].OID );
                    tagsOfPropertiesToDelete2.Add( Sets.GetKeyArray<TPropertyTag, Object>( onceDeletedTags ) );
                }
            }

            if( containsEssentialObject )
            {
                _DisableCategoriesCache();
            }

            // Within a batch, writes come before deletes. Because each tag of an object is either
            // set or removed, the two calls never touch the same tag of the same object.
            if( oIDs.Count != 0 )
            {
                _ObjectDataManager.SetProperties( oIDs.ToArray(), properties.ToArray() );
            }

            if( oIDs2.Count > 0 )
            {
                _ObjectDataManager.DeleteProperties( oIDs2.ToArray()
                                                   , tagsOfPropertiesToDelete2.ToArray() );
            }
        }
        while( objectData.Count == _IterationSize );
    }

    /// <summary>
    /// Reads binary entries one by one until GetBinaryDataAttributes reports that none are left.
    /// Each entry names an object, its category and a property. The value comes from the resource
    /// manager when the entry says it holds a resource and a manager is present; otherwise
    /// _WriteBinaryProperty reads it from the dump.
    /// </summary>
    private void _ValidateBinaryData()
    {
        if( !_AnyFlagsSpecified( XmlObjectDeployerFlags.ObjectsBinaryData ) )
        {
            return;
        }

        _SetProgressPosition( _ProgressPercentage[ _BinaryPropertiesStageIndex ]
                            , new[] { _BinaryPropertiesStageName } );

        Boolean containsEssentialObject = false;

        while( true )
        {
            OID objectOID;
            String categoryName;
            String propertyName;
            Boolean resourseContainsValue;

            if( !_Deserializer.GetBinaryDataAttributes( out objectOID
                                                      , out categoryName
                                                      , out propertyName
                                                      , out resourseContainsValue ) )
            {
                break;
            }

            if( !containsEssentialObject )
            {
                containsEssentialObject = objectOID._base == Categories.Schema.Objects
                                                                              .CategoriesStorageOID._base;
            }

            // Existence is queried one OID at a time here, and only for OIDs not seen in earlier
            // stages.
            if( !_Existance.ContainsKey( objectOID ) )
            {
                _Existance[ objectOID ] = _ObjectDataManager.GetExistance( objectOID );
            }

            // Rejected objects are logged with the property and category names, and are recorded
            // in _FailOIDs because parameters are passed.
            if( !_LogIfNotExists( objectOID
                                , Resource.BinaryPropertySetRejected
                                , propertyName
                                , categoryName ) )
            {   // Записывать свойства этого объекта нельзя
                continue;
            }

            CategoryInfo categoryInfo;

            // An unknown category is skipped without a message here, while the other stages record
            // one.
            if( !_CategoryNameToAttributes.TryGetValue( categoryName, out categoryInfo ) )
            {
                continue;
            }

            TPropertyTag tag;

            if( !_GetTagFromName( objectOID
                                , out tag
                                , categoryName
                                , propertyName
                                , Resource.BinaryProperty
                                , categoryInfo.Attributes ) )
            {   // Не найден аттрибут, соответсвующий имени свойства
                continue;
            }

            // Disabled before the first binary write once a categories storage OID has been seen.
            if( containsEssentialObject )
            {
                _DisableCategoriesCache();
            }

            if( resourseContainsValue
             && _ResourceManager != null )
            {   // Значение берется из таблицы ресурсов
                // The resource name is read from the deserializer only on this path.
                String resourceName = _Deserializer.GetBinaryResourceName();

                var sourceStream = _ResourceManager.GetStream( resourceName
                                                             , _CurrentCultureName );

                // The stream is wrapped before use and disposed with the wrapper; a null stream
                // leads to the log below.
                using( Stream resourceStream = sourceStream == null ? null : new IO.StreamExWrapper( sourceStream ) )
                {
                    if( resourceStream == null )
                    {
                        // Nothing is written for this entry.
                        _LogMessage( String.Format( Resource.BinaryPropertyNotFoundInResourceManager
                                                  , objectOID
                                                  , propertyName
                                                  , resourceName ) );

                        continue;
                    }

                    using( MemoryStream memoryStream = new MemoryStream() )
                    {
                        // The whole resource is copied into memory and written as a single
                        // property value.
                        StreamCopy.Copy( resourceStream, memoryStream );

                        _ObjectDataManager.SetProperties( objectOID
                                                        , new[]
                                                          { Converters.Properties.ObjectPropertyBuilder.Create( memoryStream.ToArray()
                                                                                                              , tag ) } );
                    }
                }
            }
            else
            {
                // Without a resource, or without a resource manager, the bytes are read from the
                // dump.
                _WriteBinaryProperty( ref objectOID, ref tag );
            }
        }
    }

    /// <summary>
    /// Reads the current entry's bytes from the deserializer into a 524,288-byte buffer until a
    /// call fills less than the whole buffer, then writes all the bytes as one property. For
    /// example, 1,200,000 bytes arrive as 524,288, 524,288 and 151,424, and the short third read
    /// ends the loop. A size that is an exact multiple of the buffer takes one more call, which
    /// returns 0.
    /// </summary>
    private void _WriteBinaryProperty( ref OID       objectOID
                                     , ref TPropertyTag tag )
    {
        const int maxFilledSize = 524288;
        byte[] bytes = new Byte[ maxFilledSize ];

        using( MemoryStream memoryStream = new MemoryStream() )
        {
            Int32 totalSize = 0;
            Int32 filledSize;

            do
            {
                filledSize = _Deserializer.FillBinaryDataBuffer( bytes );

                if( filledSize == 0 )
                {
                    break;
                }

                memoryStream.Write( bytes, 0, filledSize );
                totalSize += filledSize;
            }
            while( filledSize == bytes.Length );

            // The property is written even when no bytes were read, as an empty array.
            _ObjectDataManager.SetProperties( objectOID
                                            , new[]
                                              { Converters.Properties.ObjectPropertyBuilder
                                                                     .Create( memoryStream.ToArray()
                                                                            , tag ) } );
        }
    }

    /// <summary>
    /// Indexes every deserialized container by OID in _OIDToObjects. It then gathers each
    /// container's OID and every reference target, including those marked for removal, and queries
    /// their existence in one call. An object container overrides a parent container with the same
    /// OID because it is stored second.
    /// </summary>
    private void _FillExistanceMap( IList<ParentObjectContainer> parents
                                  , IList<ObjectContainer>       objects )
    {
        // Заполняем _OIDToObjects
        if( parents != null )
        {
            for( int parentsCount = 0; parentsCount < parents.Count; parentsCount++ )
            {
                _OIDToObjects[ parents[ parentsCount ].OID ] = parents[ parentsCount ];
            }
        }

        if( objects != null )
        {
            for( int objectCount = 0; objectCount < objects.Count; objectCount++ )
            {
                _OIDToObjects[ objects[ objectCount ].OID ] = objects[ objectCount ];
            }
        }

        var OIDsForExistanceVerification = new Dictionary<OID, Object>( Converters.OID.EqualityComparer.Instance );

        foreach( KeyValuePair<OID, ObjectContainer> info in _OIDToObjects )
        {
            OIDsForExistanceVerification[ info.Key ] = null;

            if( info.Value.References != null )
            {
                for( int i = 0; i < info.Value.References.Length; i++ )
                {
                    ReferenceProperty reference = info.Value.References[ i ];

                    if( reference.Values != null )
                    {
                        for( int OIDCount = 0; OIDCount < reference.Values.Length; OIDCount++ )
                        {
                            OIDsForExistanceVerification[ reference.Values[ OIDCount ].OID ] = null;
                        }
                    }
                }
            }
        }

        // checkArguments is false because _Existance is still empty when Import reaches this call,
        // so filtering would remove nothing.
        _FillExistanceMap( Sets.GetKeyArray<OID, Object>( OIDsForExistanceVerification ), false );
    }

    /// <summary>
    /// Queries existence for oids and stores one flag per OID. With checkArguments true, OIDs
    /// already in _Existance are dropped first, and an empty remainder makes no store call.
    /// </summary>
    private void _FillExistanceMap( OID[] oids
                                  , Boolean checkArguments )
    {
        if( checkArguments )
        {
            var oidsForExistanceCheck = new List<OID>( oids.Length );

            for( int oidsCount = 0; oidsCount < oids.Length; oidsCount++ )
            {
                if( !_Existance.ContainsKey( oids[ oidsCount ] ) )
                {
                    oidsForExistanceCheck.Add( oids[ oidsCount ] );
                }
            }

            oids = oidsForExistanceCheck.ToArray();
        }

        if( oids.Length == 0 )
        {
            return;
        }

        Boolean[] existance = _ObjectDataManager.GetExistance( oids );
        for( int i = 0; i < oids.Length; i++ )
        {
            _Existance[ oids[ i ] ] = existance[ i ];
        }
    }

    /// <summary>
    /// Unknown OIDs count as not existing, because TryGetValue leaves value false.
    /// </summary>
    private Boolean _IsObjectExist( OID oid )
    {
        Boolean value;
        _Existance.TryGetValue( oid, out value );
        return value;
    }

    /// <summary>
    /// Throws KeyNotFoundException when the OID has no container or its category has no entry.
    /// </summary>
    private ObjectProperty _GetObjectCategoryOIDPropertyByObjectOID( OID oid )
    {
        return Converters.Properties.ObjectPropertyBuilder.Create( _CategoryNameToAttributes[ _OIDToObjects[ oid ].CategoryName ].CategoryOID
                                                                 , PropertyTags.ObjectCategoryOID );
    }

    /// <summary>
    /// Looks the name up in the category's accepted attributes. On a miss it logs a notice naming
    /// the property kind, attribute, object and category, and returns false with tag left at its
    /// default.
    /// </summary>
    private Boolean _GetTagFromName( OID         objectOID
                                   , out TPropertyTag tag
                                   , String      categoryName
                                   , String      attributeName
                                   , String      propertyId
                                   , Dictionary<String, TPropertyTag> attributeNameToTags )
    {
        if( attributeNameToTags.TryGetValue( attributeName, out tag ) )
        {
            return true;
        }

        _LogMessage( Resource.NoticeAboutWritingProperty
                   , propertyId
                   , attributeName
                   , Converters.OID.ToString( objectOID )
                   , categoryName);

        return false;
    }

    /// <summary>
    /// Accepts the value only when its discriminator equals the tag's type exactly, so a value
    /// whose type differs only in flags is rejected.
    /// </summary>
    private Boolean _ValidateDiscriminator( OID          objectOID
                                          , TPropertyTag tag
                                          , String       categoryName
                                          , String       attributeName
                                          , String       propertyId
                                          , Int16        discriminator )
    {
        if( discriminator == tag.Type )
        {
            return true;
        }

        _LogMessage( Resource.NoticeAboutWritingProperty1
                   , propertyId
                   , attributeName
                   , Converters.OID.ToString( objectOID )
                   , categoryName);

        return false;
    }

    /// <summary>
    /// Records tag in processedTags the first time it is seen and returns true. A second sighting
    /// logs a notice and returns false, so only the first occurrence is used; callers clear
    /// processedTags for each object.
    /// </summary>
    private Boolean _ValidateNotProcessed( OID                           objectOID
                                         , TPropertyTag                  tag
                                         , String                        categoryName
                                         , String                        attributeName
                                         , String                        propertyId
                                         , Dictionary<TPropertyTag, Object> processedTags )
    {
        if( processedTags.ContainsKey( tag ) )
        {
            _LogMessage( Resource.NoticeAboutPropertyID
                       , propertyId
                       , Converters.PropertyTag.ToString( tag ), Converters.OID.ToString( objectOID )
                       , categoryName );

            return false;
        }

        processedTags.Add( tag, null );

        return true;
    }

    /// <summary>
    /// Returns true when the object exists in the store or was created in this import. Otherwise it
    /// returns false and logs why, unless a bad-category message is already deferred for that OID.
    /// message is used as is when there are no parameters and as a format string when there are.
    /// </summary>
    private Boolean _LogIfNotExists( OID     objectOID
                                   , String  message
                                   , params String[] parameters )
    {
        if( _IsObjectExist( objectOID ) )
        {
            return true;
        }

        if( !_NotExistentOIDMessages.ContainsKey( objectOID ) )
        {
            if( parameters.Length != 0 )
            {
                _FailOIDs[ objectOID ] = null;
            }

            _LogMessage( Resource.ObjectNotExistsWithMessage, Converters.OID.ToString( objectOID )
                       , parameters.Length == 0
                            ? message
                            : String.Format( message, parameters ) );
        }

        return false;
    }

    private Boolean _LogIfBadCategory( OID           objectOID
                                     , String        categoryName
                                     , out CategoryInfo categoryInfo
                                     , String        message )
    {
        // An empty or whitespace category name throws, which aborts the whole import.
        if( String.IsNullOrWhiteSpace( categoryName ) )
        {
            throw new ApplicationException( String.Format( "categoryName empty(or null) for objectID={0}"
                                                         , objectOID.ToStringRepresentation() ) );
        }
        else if( _CategoryNameToAttributes.TryGetValue( categoryName, out categoryInfo ) )
        {
            return true;
        }

        // Only the first message per OID is kept. _LogNotExistentMessages writes it later, and
        // while it is present _LogIfNotExists writes nothing for that OID.
        if( !_NotExistentOIDMessages.ContainsKey( objectOID ) )
        {
            _NotExistentOIDMessages[ objectOID ] = String.Format( Resource.ObjectSubscribedByInvalidCategory
                                                                , Converters.OID.ToString( objectOID )
                                                                , categoryName
                                                                , message );
        }

        return false;
    }

    /// <summary>
    /// Writes the deferred messages in the dictionary's enumeration order.
    /// </summary>
    private void _LogNotExistentMessages()
    {
        foreach( KeyValuePair<OID, String> notExistentOIDMessage in _NotExistentOIDMessages )
        {
            _LogMessage( notExistentOIDMessage.Value );
        }
    }

    /// <summary>
    /// Lets the base class dispose first, then, on explicit disposal only, drops the manager
    /// reference and the per-import maps; the helper cannot run another stage afterwards.
    /// </summary>
    protected override void Dispose( Boolean disposing )
    {
        base.Dispose( disposing );

        if( !disposing )
        {
            return;
        }

        _ObjectDataManager      = null;
        _ValidatedContainers    = null;

        _OIDToObjects           = null;
        _Existance              = null;
        _CategoryNameToAttributes
                                = null;

        _NotExistentOIDMessages = null;
        _FailOIDs               = null;
    }

    #endregion

    #endregion
}
}
