/*
 * Builds the field descriptions of one document. The constructor finds the document's category and
 * turns each category attribute into a FieldDescription with its flags, limits, format and modify
 * right for the current user. It then reorders that list from XML card settings stored on the
 * category. The step order matters, because the settings are read through CategoryOID, which is
 * set first. AllFieldDescriptions holds every field, and VisibleAndSupportedField derives from it,
 * on first read, the fields that are not hidden, have a supported format and are not in a fixed
 * exclusion list.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml.Serialization;
using System.IO;
using JalmeZo.WebApi.Interfaces.Documents;
using DSConverters = Dravodor.JalmeZo.ApplicationServer.Converters;
using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using ExternalModules = Dravodor.JalmeZo.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using JalmeZo.WebApi.Data.Resourses;

namespace JalmeZo.WebApi.Data.Documents
{
    public class DocumentFields
    {
        /// <summary>
        /// Property tags left out of VisibleAndSupportedField even when visible and supported; they
        /// remain in AllFieldDescriptions.
        /// </summary>
        private static readonly DS.TPropertyTag[] EXCLUDEDFIELDS = new DS.TPropertyTag[] {
            DSConverters.PropertyTag.FromUInt32(2148474624u),
            DSConverters.PropertyTag.FromUInt32(2235703040u),
            DSConverters.PropertyTag.FromUInt32(1353391872u),
            DSConverters.PropertyTag.FromUInt32(1378098944u),
            DSConverters.PropertyTag.FromUInt32(2175409920u),
            DSConverters.PropertyTag.FromUInt32(2217156352u),
            DSConverters.PropertyTag.FromUInt32(2233540352u),
            DSConverters.PropertyTag.FromUInt32(236134144u),
            DSConverters.PropertyTag.FromUInt32(2151554816u),
            DSConverters.PropertyTag.FromUInt32(1431637760u),
            DSConverters.PropertyTag.FromUInt32(2217352960u),
            DSConverters.PropertyTag.FromUInt32(1719213824u),
            DSConverters.PropertyTag.FromUInt32(1157701376u)
        };

        public ISession Session;
        public OID OID;
        public DS.OID CategoryOID;
        /// <summary>
        /// The user whose membership among a field's modification actors decides CanModify; taken
        /// from the session's ActAsUserOID.
        /// </summary>
        public OID UserOID;
        /// <summary>
        /// Server maximum string property size minus 2, used as the Maximum of string fields whose
        /// attribute has no Max; a server limit of 4000 gives 3998.
        /// </summary>
        public int MaxStringPropertySize;

        private List<FieldDescription> _VisibleAngSupportedField = null;
        private List<FieldDescription> _AllFieldDescriptions = null;
        /// <summary>
        /// Built once and cached, so fields added to AllFieldDescriptions after the first read are
        /// not reflected. The constructor has already sorted AllFieldDescriptions, so this list
        /// keeps the settings order.
        /// </summary>
        public List<FieldDescription> VisibleAndSupportedField 
        {
            get 
            {
                if (_VisibleAngSupportedField == null)
                {
                    _VisibleAngSupportedField = new List<FieldDescription>();
                    // NotSupported is what GetField assigns to any attribute format it does not
                    // map, so this filter also drops those fields.
                    foreach (var field in AllFieldDescriptions.Where(x => x.Hidden == false && x.Format != FieldFormat.NotSupported).ToList()) 
                    {
                         // The stored string tag is parsed back into a property tag so it can be
                         // compared with the exclusion list.
                         if (!EXCLUDEDFIELDS.Contains(DSConverters.PropertyTag.FromString(field.Tag)))
                         {
                            _VisibleAngSupportedField.Add(field);
                         }               
                    }                  
                }
                return _VisibleAngSupportedField;
            }
        }

        /// <summary>
        /// Never returns null: the first read creates an empty list, and the private setter ignores
        /// null.
        /// </summary>
        public List<FieldDescription> AllFieldDescriptions
        {
            get
            {             
                if (_AllFieldDescriptions == null) 
                {
                    _AllFieldDescriptions = new List<FieldDescription>();
                }
                return _AllFieldDescriptions;
            }
            private set 
            {
                if (value != null) _AllFieldDescriptions = value;
            }
        }

        public DocumentFields(ISession session, OID oid)
        {
            
            if (session == null) throw new ApplicationException(Resource.SessionIsNull);
            this.Session = session;
            this.OID = oid;
            this.UserOID = Session.AccessControlManager.RoleManager.ActAsUserOID;
            this.MaxStringPropertySize = Session.ObjectDataManager.Features.MaxStringPropertySize - 2;
            
            // Only the category OID is requested, plus attribute format, display name and tag
            // combined into one flags value; only element 0 of this one-element array is passed.
            var categoriesPropertyTags = (ODM.Categories.CategoryDescription.Fields.CategoryOID);
            var catGetAttrsOptions = new ODM.Categories.AttributeDescription.Fields[1] { ODM.Categories.AttributeDescription.Fields.Format | ODM.Categories.AttributeDescription.Fields.DisplayName | ODM.Categories.AttributeDescription.Fields.Tag };
            ODM.Categories.CategoryDescriptionForObjects[] categoryForObjects = Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptionForObjects(new DS.OID[1] { OID }, categoriesPropertyTags, catGetAttrsOptions[0], true);
            // Exactly one category description is expected for the single document OID; a null
            // result or any other count throws ApplicationException.
            if (categoryForObjects == null || categoryForObjects.Length != 1 || categoryForObjects[0].CategoryDescription == null) throw new ApplicationException(Resource.CategoryError);

            ODM.Categories.CategoryDescription categoryDesc = categoryForObjects[0].CategoryDescription;
            this.CategoryOID = categoryDesc.CategoryOID;
            ODM.Categories.AttributeDescription[] fields = categoryDesc.Attributes;
            // GetField must fill the list before SortFields reorders it, and SortFields reads the
            // card settings through the CategoryOID set above.
            GetField(fields);
            SortFields();
        }

        

        /// <summary>
        /// Appends one FieldDescription per attribute to AllFieldDescriptions, reading eight schema
        /// properties for all attributes in one server call, then grants CanModify on
        /// actor-restricted fields when UserOID is among the users of one of their actors.
        /// </summary>
        private void GetField(ODM.Categories.AttributeDescription[] attributes)
        {
            DS.OID[] attributesOIDS = attributes.Select(x => x.AttributeOID).ToArray();

            // Results come back as one array per attribute and are read by index 0 to 7 below, so
            // the order of this tag array must match those indexes.
            DS.ObjectProperty[][] attrProperties = Session.ObjectDataManager.GetProperties(attributesOIDS, new DS.TPropertyTag[]{
                ODM.Categories.Schema.PropertyTags.Hidden,//присутствует у всех
                ODM.Categories.Schema.PropertyTags.ReadOnly,//присутствует у всех
                ODM.Categories.Schema.PropertyTags.ValueRequired,//присутствует у всех
                ODM.Categories.Schema.PropertyTags.ModificationActors,//присутствует у всех
                ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.CurrencySymbol.Tag,
                ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.Min.Tag, 
                ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.Max.Tag,
                ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.NumberOfDecimalPlaces.Tag
            });

            // Per-attribute results are matched to attributes by index, so a length mismatch
            // throws ApplicationException.
            if (attrProperties == null || attributes.Length != attrProperties.Length) throw new ApplicationException(Resource.AttributesError);

            // Maps each modification actor to the fields it may change; the OID equality comparer
            // puts equal actor OIDs from different fields under one key.
            Dictionary<DS.OID, IList<FieldDescription>> actor2fieldList = new Dictionary<DS.OID, IList<FieldDescription>>(DSConverters.OID.EqualityComparer.Instance);
            for (int i = 0; i < attributes.Length; ++i)
            {
                FieldDescription field = new FieldDescription();
                field.DisplayName = attributes[i].DisplayName;
                field.Tag = attributes[i].Tag.ToStringRepresentation();

                // Each value is read only when the returned property carries the requested tag.
                // Otherwise Hidden, ReadOnly, ValueRequired and CurrencySymbol keep the new
                // FieldDescription's initial values, while Minimum, Maximum and
                // NumberOfDecimalPlaces are set to null.
                if (attrProperties[i][0].PropertyTag.IsEquals(ODM.Categories.Schema.PropertyTags.Hidden))
                {
                    field.Hidden = attrProperties[i][0].Value.GetbVal();//will be never null
                }

                if (attrProperties[i][1].PropertyTag.IsEquals(ODM.Categories.Schema.PropertyTags.ReadOnly))
                {
                    field.ReadOnly = attrProperties[i][1].Value.GetbVal();//will be never null
                }

                if (attrProperties[i][2].PropertyTag.IsEquals(ODM.Categories.Schema.PropertyTags.ValueRequired))
                {
                    field.ValueRequired = attrProperties[i][2].Value.GetbVal();//will be never null
                }

                if (attrProperties[i][3].PropertyTag.IsEquals(ODM.Categories.Schema.PropertyTags.ModificationActors))
                {
                    DS.OID[] fieldActors = attrProperties[i][3].Value.GetMVoidVal();
                    // A non-empty actor list makes the field unmodifiable until the actor pass
                    // below finds the user; with no actors CanModify is left untouched. Example:
                    // field A lists R1 and R2, and field B lists R2, giving R1 -> [A] and R2 ->
                    // [A, B]. If UserOID is among R2's users, both A and B become modifiable.
                    if (fieldActors != null && fieldActors.Length > 0)
                    {
                        field.CanModify = false;
                        for (int j = 0; j < fieldActors.Length; ++j)
                        {
                            IList<FieldDescription> actorFields;
                            if (!actor2fieldList.TryGetValue(fieldActors[j], out actorFields))
                            {
                                actorFields = new List<FieldDescription>();
                                actor2fieldList.Add(fieldActors[j], actorFields);
                            }
                            actorFields.Add(field);//AddRange is faster but we need to remember !CanModify for all not readOnly fields
                        }
                    }
                }

                if (attrProperties[i][4].PropertyTag.IsEquals(ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.CurrencySymbol.Tag))
                {
                    field.CurrencySymbol = attrProperties[i][4].Value.GetstrVal();
                }

                if (attrProperties[i][5].PropertyTag.IsEquals(ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.Min.Tag))
                {
                    field.Minimum = attrProperties[i][5].Value.GetdblVal();
                }
                else
                {
                    field.Minimum = null;
                }

                if (attrProperties[i][6].PropertyTag.IsEquals(ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.Max.Tag))
                {
                    field.Maximum = attrProperties[i][6].Value.GetdblVal();
                }
                else
                {
                    field.Maximum = null;
                }
                if (attrProperties[i][7].PropertyTag.IsEquals(ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes.NumberOfDecimalPlaces.Tag))
                {
                    field.NumberOfDecimalPlaces = attrProperties[i][7].Value.GetlVal();
                }
                else
                {
                    field.NumberOfDecimalPlaces = null;
                }

                // Server format codes map one to one onto FieldFormat, and any other code becomes
                // NotSupported; string fields with no Max get MaxStringPropertySize as their
                // Maximum.
                switch (attributes[i].Format)
                {
                    case (int)ODM.Categories.AttributeFormat.String:
                        field.Format = FieldFormat.String;
                        if (field.Maximum == null) 
                        {
                            field.Maximum = MaxStringPropertySize;
                        }
                        break;
                    case (int)ODM.Categories.AttributeFormat.Boolean:
                        field.Format = FieldFormat.Boolean;
                        break;
                    case (int)ODM.Categories.AttributeFormat.Double:
                        field.Format = FieldFormat.Double;
                        break;
                    case (int)ODM.Categories.AttributeFormat.Int32:
                        field.Format = FieldFormat.Int32;
                        break;
                    case (int)ODM.Categories.AttributeFormat.MultiDitionary:
                        field.Format = FieldFormat.MultiDitionary;
                        break;
                    case (int)ODM.Categories.AttributeFormat.ObjectReference:
                        field.Format = FieldFormat.ObjectReference;
                        break;
                    case (int)ODM.Categories.AttributeFormat.ObjectReferences:
                        field.Format = FieldFormat.ObjectReferences;
                        break;
                    case (int)ODM.Categories.AttributeFormat.ObjectReferencesSingleLine:
                        field.Format = FieldFormat.ObjectReferencesSingleLine;
                        break;
                    case (int)ODM.Categories.AttributeFormat.LinkedDocumentsSingleLine:
                        field.Format = FieldFormat.LinkedDocumentsSingleLine;
                        break;
                    case (int)ODM.Categories.AttributeFormat.DateTime:
                        field.Format = FieldFormat.DateTime;
                        break;
                    case (int)ODM.Categories.AttributeFormat.Date:
                        field.Format = FieldFormat.Date;
                        break;
                    case (int)ODM.Categories.AttributeFormat.Time:
                        field.Format = FieldFormat.Time;
                        break;
                    default:
                        field.Format = FieldFormat.NotSupported;
                        break;
                }
                AllFieldDescriptions.Add(field);
            }
            //ERMP-1479
            DS.OID[] actors = Dravodor.TemplateLibrary.Sets.GetKeyArray(actor2fieldList);//should works fast, keys count for one document should not exceed 20
            if (actors != null && actors.Length > 0)
            {
                // One call resolves all actor keys, and users[i] is taken as the user list of
                // actors[i], so the two arrays are matched by position.
                DS.OID[][] users = Session.AccessControlManager.SplitActorsToUsers(actors);
                for (int i = 0; i < actors.Length; ++i)
                {
                    IList<FieldDescription> actorFields;
                    if (actor2fieldList.TryGetValue(actors[i], out actorFields))
                    {
                        // A field listed under several actors becomes modifiable if any one of
                        // them includes UserOID; nothing here sets CanModify back to false.
                        foreach (var actorField in actorFields)
                        {
                            //NO optimization here, actorFields.Count should be always small, Set<DS.OID> lose in the main task.
                            if (users[i].Contains(UserOID)) actorField.CanModify = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reorders AllFieldDescriptions by the order values in the category's card settings.
        /// Without settings, or with no usable ids, the attribute order is kept.
        /// </summary>
        private void SortFields()
        {
            Dictionary<string, int> fieldOrder = new Dictionary<string, int>();

            // The using block disposes the stream returned by GetFieldSettingsStream, so the
            // stream is owned here.
            using (Stream stream = GetFieldSettingsStream())
            {
                if (stream == null) return;
                XmlSerializer serializer = new XmlSerializer(typeof(FieldSettings));
                FieldSettings fieldSettings = (FieldSettings)serializer.Deserialize(stream);
                // Items are sorted by Order before the dictionary is filled, and the indexer
                // overwrites, so an id listed twice keeps its higher order: orders 5 and 2 for one
                // id end as 5. Ids that parse to an empty tag get no order.
                fieldSettings.itemArray = fieldSettings.itemArray.OrderBy(x=>x.Order).ToArray();
                foreach (InnerElement fieldParam in fieldSettings.itemArray)
                {
                    if (!DSConverters.PropertyTag.IsEmpty(DSConverters.PropertyTag.FromString(fieldParam.Id)))
                        fieldOrder[fieldParam.Id] = fieldParam.Order;
                }
            }
           

            // With no ordered ids the list is left as is. List.Sort is not a stable sort, so
            // fields with equal keys, such as all fields missing from the settings, may change
            // their relative order.
            if (fieldOrder.Count == 0) return;
            //Сортировка полей
            this.AllFieldDescriptions.Sort(new FieldComparer(fieldOrder));
        }

        
        /// <summary>
        /// Returns the category's card settings, or null when neither can be read, and the personal
        /// settings are preferred over the public ones. An inline value is wrapped in a
        /// MemoryStream. When the property instead comes back as the error value checked here
        /// (discriminator 10 with that error code), the data is opened as a binary stream in read
        /// mode. The caller disposes the result.
        /// </summary>
        private Stream GetFieldSettingsStream()
        {
            var propertyTags = new TPropertyTag[2];
            propertyTags[0] = ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PersonalFieldsCardSettings.Tag;
            propertyTags[1] = ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PublicFieldsCardSettings.Tag;
            ObjectProperty[] props = Session.ObjectDataManager.GetProperties(CategoryOID, propertyTags);
            if (props[0].PropertyTag.IsEquals(ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PersonalFieldsCardSettings.Tag))//prop != null
            {
                return new MemoryStream(props[0].Value.GetbinVal());
            }
            else if (props[0].Value.Discriminator == 10 && props[0].Value.GetlErr() == -2147220731)
            {
                return Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(Session.ObjectDataManager.UpdateBinaryStream(CategoryOID, ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PersonalFieldsCardSettings.Tag, ODM.BinaryStreamAccessMode.Read));
            }
            // Public settings are tried only when the personal property gave neither inline data
            // nor the error value that opens a stream.
            if (props[1].PropertyTag.IsEquals(ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PublicFieldsCardSettings.Tag))//prop != null
            {
                return new MemoryStream(props[1].Value.GetbinVal());
            }
            else if (props[1].Value.Discriminator == 10 && props[1].Value.GetlErr() == -2147220731)
            {
                return Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(Session.ObjectDataManager.UpdateBinaryStream(CategoryOID, ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PublicFieldsCardSettings.Tag, ODM.BinaryStreamAccessMode.Read));
            }
            return null;
        }

    }

    /// <summary>
    /// Orders fields by the order value their tag has in the settings dictionary. Tags not in it
    /// rank as Int32.MaxValue and go after all listed ones; with A:1 and B:3, fields C, B and A
    /// sort as A, B, C.
    /// </summary>
    class FieldComparer : IComparer<FieldDescription>
    {
        private Dictionary<string, int> _fieldOrder;

        public FieldComparer(Dictionary<string, int> fieldOrder)
        {
            this._fieldOrder = fieldOrder;
        }

        public int Compare(FieldDescription x, FieldDescription y)
        {
           
            if (!_fieldOrder.TryGetValue(x.Tag, out int xIndex))
            {
                xIndex = Int32.MaxValue;
            }
            if (!_fieldOrder.TryGetValue(y.Tag, out int yIndex))
            {
                yIndex = Int32.MaxValue;
            }
          
            // Explicit comparison avoids the overflow that subtracting the two values could give
            // with Int32.MaxValue; two unlisted fields compare equal.
            if (xIndex < yIndex)
            {
                return -1;
            }
            else if (xIndex > yIndex)
            {
                return 1;
            }
            return 0;
           
        }
    }

}
