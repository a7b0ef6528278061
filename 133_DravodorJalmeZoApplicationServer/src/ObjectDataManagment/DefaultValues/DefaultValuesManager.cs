/*
 * Reads and writes default field values for a category through a server-side script whose display
 * name is AutoFillScript, found among the category's ServerScripts references. GetDefaultValues
 * runs that script with the session, parent OID and container tag, and returns what it leaves
 * under DefaultValues. The two GetDefaultValueForField overloads parse the script's single source
 * file into generators. They return the property of the first generator whose tag matches the
 * attribute, along with macro flags or a macro code. SetDefaultValueForField either creates the
 * script and a DefaultValues.cs attachment from an embedded template, or edits the block for one
 * field in the existing file.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser;
using Dravodor.JalmeZo.ApplicationServer.CategoryScript.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.CategoryScript.Schema.Categories;
using Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;
using Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema;
using ObjectDataManagement = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DefaultValues
{
    /////////////////////////////////////////////////////////////////////////////
    internal class DefaultValuesManager :
        IDefaultValuesManager
    {

        //--/////////////////////////////////////////////////////////////////////
        public DefaultValuesManager(
            ISession session)
        {
            if (session == null)
                throw new ArgumentNullException(
                    "session");
            this._UserSession = session;
        }
        //--/////////////////////////////////////////////////////////////////////
        private const string _AutoFillScriptName = "AutoFillScript";

        private ISession _UserSession;

        //--/////////////////////////////////////////////////////////////////////
        public ObjectProperty[] GetDefaultValues(OID categoryOID, OID parentOID, TPropertyTag containerTag)
        {
            // Исполняем скрипт .Net платформы Server Side
            OID scriptFileOID;
            // false: only the script is needed, so its source files are not checked, and a script
            // with missing or extra files still runs.
            OID scriptOID = _GetAutoFillScriptOID(
                categoryOID,
                false,
                out scriptFileOID);
            // Without an AutoFillScript the result is null, whereas the field overloads return an
            // empty ObjectProperty.
            if (scriptOID.IsEmptyOrUnspecified())
                return null;

            // These keys, and DefaultValues read at the end, are how inputs reach the script and
            // its result comes back.
            ScriptContext scriptContext = new ScriptContext();
            scriptContext["ISession"] =
                this._UserSession;
            scriptContext["parentOID"] = parentOID;
            scriptContext["containerTag"] = containerTag;

            // Выполняем скрипт, получаем значения по умолчанию
            this._UserSession.ScriptingManager.ServerSide.Execute(
                scriptOID,
                scriptContext);

            // A direct cast: a value of any other type under DefaultValues makes it throw
            // InvalidCastException.
            return (ObjectProperty[])scriptContext["DefaultValues"];
        }
        //--/////////////////////////////////////////////////////////////////////
        public ObjectProperty GetDefaultValueForField(OID parentCategoryOID, OID attributeOID, out bool isCurrentUser,
                out bool isDateNow, out bool isDateToday, out bool isLinkToTheParentDocument)
        {
            // The out flags are cleared first, so every early return reports no macros.
            isCurrentUser = false;
            isDateNow = false;
            isDateToday = false;
            isLinkToTheParentDocument = false;

            // Only the tag of the first returned description is used below; the other requested
            // fields are not read here.
            AttributeDescription[] attributes =
                this._UserSession
                    .ObjectDataManager
                    .CategoriesManager
                    .GetAttributeDescriptions(
                        new OID[] { attributeOID },
                        // что хотим увидеть в описании атрибутов
                        AttributeDescription.Fields.Tag |
                        AttributeDescription.Fields.DisplayName |
                        AttributeDescription.Fields.Format |
                        AttributeDescription.Fields.Inheritable);
            if (attributes != null && attributes.Length > 0)
            {
                TPropertyTag tag = attributes[0].Tag;
                OID scriptFileOID;
                // true: the script must have exactly one source file, or _GetAutoFillScriptOID
                // throws.
                OID scriptOID = _GetAutoFillScriptOID(
                    parentCategoryOID,
                    true,
                    out scriptFileOID);
                // An empty ObjectProperty, not null, stands for no default, so the result looks
                // the same for a missing script and a missing field.
                if (scriptOID.IsEmptyOrUnspecified())
                    return new ObjectProperty();

                // The source file is parsed again on every call; nothing is cached.
                BaseGenerator[] baseGeneratorArray =
                    Parser.Parce(
                        _UserSession,
                        scriptFileOID);

                if (baseGeneratorArray == null ||
                    baseGeneratorArray.Length == 0)
                    return new ObjectProperty();

                for (int p = 0; p < baseGeneratorArray.Length; p++)
                {
                    // Matches on the tag of the generator's FieldProperty, whereas the other
                    // overload matches on FieldTag.
                    if (baseGeneratorArray[p]
                            .FieldProperty
                            .PropertyTag
                            .IsEquals(tag))
                    {

                        // The first match wins; a later generator for the same tag is never
                        // reached.
                        ObjectProperty op = baseGeneratorArray[p].FieldProperty;
                        isCurrentUser = baseGeneratorArray[p].IsCurrentUser;
                        isDateNow = baseGeneratorArray[p].IsDateNow;
                        isDateToday = baseGeneratorArray[p].IsDateToday;
                        isLinkToTheParentDocument = baseGeneratorArray[p].IsLinkToTheParentDocument;

                        return op;
                    }
                }
                return new ObjectProperty();
            }
            return new ObjectProperty();
        }

        //--/////////////////////////////////////////////////////////////////////
        public ObjectProperty GetDefaultValueForField(OID parentCategoryOID, OID attributeOID, out string macrosCode)
        {
            // An empty string means the field has no macro.
            macrosCode = string.Empty;

            AttributeDescription[] attributes =
                this._UserSession
                    .ObjectDataManager
                    .CategoriesManager
                    .GetAttributeDescriptions(
                        new OID[] { attributeOID },
                        // что хотим увидеть в описании атрибутов
                        AttributeDescription.Fields.Tag |
                        AttributeDescription.Fields.DisplayName |
                        AttributeDescription.Fields.Format |
                        AttributeDescription.Fields.Inheritable);
            if (attributes != null && attributes.Length > 0)
            {
                TPropertyTag tag = attributes[0].Tag;
                OID scriptFileOID;
                OID scriptOID = _GetAutoFillScriptOID(
                    parentCategoryOID,
                    true,
                    out scriptFileOID);
                if (scriptOID.IsEmptyOrUnspecified())
                    return new ObjectProperty();

                BaseGenerator[] baseGeneratorArray =
                    Parser.Parce(
                        _UserSession,
                        scriptFileOID);

                if (baseGeneratorArray == null ||
                    baseGeneratorArray.Length == 0)
                    return new ObjectProperty();

                for (int p = 0; p < baseGeneratorArray.Length; p++)
                {
                    if (baseGeneratorArray[p]
                            .FieldTag.IsEquals(tag))
                    {

                        ObjectProperty op = baseGeneratorArray[p].FieldProperty;
                        // The checks run in order and each one overwrites macrosCode, so the last
                        // flag set wins: IsDateNow and IsFromParentDocument both true give
                        // FromParentDocument.
                        if (baseGeneratorArray[p].IsCurrentUser)
                            macrosCode = "currentUser";
                        if (baseGeneratorArray[p].IsCurrentDepartment)
                            macrosCode = "currentDepartment";
                        if (baseGeneratorArray[p].IsDateNow)
                            macrosCode = "Now";
                        if (baseGeneratorArray[p].IsDateToday)
                            macrosCode = "Today";
                        if (baseGeneratorArray[p].IsLinkToTheParentDocument)
                            macrosCode = "LinkToTheParentDocument";
                        if (baseGeneratorArray[p].IsFromParentDocument)
                            macrosCode = "FromParentDocument";
                        return op;
                    }
                }
                return new ObjectProperty();
            }
            return new ObjectProperty();
        }

        //--/////////////////////////////////////////////////////////////////////
        private OID _GetAutoFillScriptOID(
            OID categoryOID,
            bool supplySourceFiles,
            out OID defaultValuesFileOID)
        {
            // Both results start unspecified, which is what callers get when the category has no
            // ServerScripts or no script with that name.
            defaultValuesFileOID =
                Converters.OID.Unspecified;
            OID scriptOID =
                Converters.OID.Unspecified;
            ObjectProperty[] objectProperties =
                this._UserSession
                    .ObjectDataManager
                    .GetProperties(
                        categoryOID,
                        CategoryScript.Schema.Categories.CategoryWithDynamicFields.Attributes.ServerScripts.Tag);
            // Only the first returned property is checked, and it must carry the ServerScripts
            // tag; any other tag counts as no scripts.
            if (objectProperties != null &&
                objectProperties[0].PropertyTag.IsEquals(
                    CategoryScript.Schema.Categories.CategoryWithDynamicFields.Attributes.ServerScripts.Tag))
            {
                OID[]
                    oidArray =
                        objectProperties[0]
                            .Value
                            .GetMVoidVal();
                for (int p = 0; p < oidArray.Length; p++)
                {
                    // Each reference costs a display-name lookup until the first one whose name
                    // equals AutoFillScript, ignoring case.
                    string objectName =
                        this._UserSession
                            .ObjectDataManager
                            .GetObjectDisplayName(
                                oidArray[p]);
                    if (string.Compare(
                            _AutoFillScriptName,
                            objectName,
                            true) == 0)
                    {
                        scriptOID = oidArray[p];
                        break;
                    }
                }
                // With supplySourceFiles false, the file OID stays unspecified even when the
                // script is found.
                if (!scriptOID.IsEmptyOrUnspecified())
                {
                    if (supplySourceFiles)
                    {
                        // The script's source files are read from the ConvertationsScripts
                        // attribute defined in the Trigger schema.
                        ObjectProperty[] objectPropertiesArray =
                            this._UserSession
                                .ObjectDataManager
                                .GetProperties(
                                    scriptOID,
                                    Trigger.Attributes.ConvertationsScripts.Tag);
                        if (objectPropertiesArray == null ||
                            !objectPropertiesArray[0].PropertyTag.IsEquals(Trigger.Attributes.ConvertationsScripts.Tag))
                        {
                            throw new ApplicationException(
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource.InServerScriptFilesAreMissingText);
                        }

                        OID[] scriptReferences =
                            objectPropertiesArray[0]
                                .Value
                                .GetMVoidVal();

                        // Exactly one source file is required; an empty list is reported as
                        // missing files.
                        if (scriptReferences.Length == 0)
                        {
                            throw new ApplicationException(
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource.InServerScriptFilesAreMissingText);
                        }
                        // Two or more files are an error of their own, so a script with three
                        // references fails here rather than picking one.
                        if (scriptReferences.Length > 1)
                        {
                            throw new ApplicationException(
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource.ServerScriptContainsMoreThanOneFileText);
                        }
                        defaultValuesFileOID =
                            scriptReferences[0];
                    }
                }
            }
            return scriptOID;
        }

        //--/////////////////////////////////////////////////////////////////////
        public void SetDefaultValueForField(OID categoryAttributeOID, TPropertyTag attributeTag, object value, TPropertyTag parentAttributeTag)
        {
            OID defaultValuesFileOID;
            // With true, an existing AutoFillScript that lacks exactly one source file throws
            // here, before anything is written.
            OID defaultValuesScriptOID =
                this._GetAutoFillScriptOID(
                    categoryAttributeOID,
                    true,
                    out defaultValuesFileOID);
            // First() throws if no description comes back, and the check below covers a null
            // entry; of the attribute data loaded, only the format of the matching attribute is
            // used.
            CategoryDescription cd =
                    this._UserSession
                        .ObjectDataManager
                        .CategoriesManager
                        .GetCategoryDescriptions(
                            new OID[] { categoryAttributeOID },
                            CategoryDescription.Fields.None,
                            ObjectDataManagement.Categories.AttributeDescription.Fields.Tag |
                            ObjectDataManagement.Categories.AttributeDescription.Fields.DisplayName |
                            ObjectDataManagement.Categories.AttributeDescription.Fields.Format |
                            ObjectDataManagement.Categories.AttributeDescription.Fields.Inheritable,
                            true)
                        .First();

            if (cd == null)
                throw new ApplicationException($"No description of the category: '{categoryAttributeOID.ToStringRepresentation()}'");
            if (cd.Attributes == null)
            {
                throw new ApplicationException(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource.AttributeNotFoundSaveDocumentTypeErrorText);
            }
            // Looked up by tag in the category's attributes; the Format of the match is what the
            // generator uses to render the value.
            var attributesList = cd
                        .Attributes
                        .Where(item => item.Tag.IsEquals(attributeTag));

            var attr = attributesList.FirstOrDefault();
            if (attr == null)
                throw new ApplicationException($"No description of the attribute by tag: '{attributeTag.ToStringRepresentation()}'");
            var attributyformat = attr.Format;

            // IsUnspecified rather than IsEmptyOrUnspecified: the create branch runs for the
            // unspecified value that _GetAutoFillScriptOID returns when no script is found.
            if (defaultValuesScriptOID.IsUnspecified())
            {
                // Created under the category's ServerScripts attribute with the Script category
                // and the AutoFillScript name, so later lookups find it.
                defaultValuesScriptOID =
                    this._UserSession
                        .ObjectDataManager
                        .CreateObject(
                            categoryAttributeOID,
                            CategoryScript.Schema.Categories.CategoryWithDynamicFields.Attributes.ServerScripts.Tag,
                            ObjectPropertyBuilder.Create(
                                Script.Category.OID,
                                PropertyTags.ObjectCategoryOID),
                            ObjectPropertyBuilder.Create(
                                _AutoFillScriptName,
                                PropertyTags.DisplayName));

                const string fileName =
                    "DefaultValues.cs";

                StringBuilder sb =
                    new StringBuilder();

                // An embedded resource of the executing assembly, which must hold the //####BIG
                // BLOCK#### marker; if the resource is missing, the stream is null and the
                // StreamReader constructor throws.
                string resourceName =
                    "Dravodor.JalmeZo.ApplicationServer.CategoryScript.Script.DefaultValues.cs";
                using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)))
                {
                    sb.Append(reader.ReadToEnd());
                }

                BaseGenerator baseGenerator =
                    (BaseGenerator)
                    Parser
                        .CreateBaseGenerator(
                            this._UserSession,
                            attributeTag,
                            value,
                            attributyformat,
                            parentAttributeTag);

                // The marker is kept and the field's code is placed on the next line after it;
                // StringBuilder.Replace does this for every occurrence of the marker.
                sb.Replace("//####BIG BLOCK####", $"{"//####BIG BLOCK####"}{Environment.NewLine}{baseGenerator.ValueForScript}");

                // Encoding.UTF8.GetBytes writes no byte order mark.
                byte[] dataBytes =
                    Encoding.UTF8.GetBytes(sb.ToString());

                // Attached to the script under the message attachments, with the one file name
                // used for the display name, the long and short file names and the path, and the
                // text as the attachment data; the returned OID is not used further here.
                defaultValuesFileOID =
                    this._UserSession
                        .ObjectDataManager
                        .CreateObject(
                            defaultValuesScriptOID,
                            Message.PR_MESSAGE_ATTACHMENTS,
                            ObjectPropertyBuilder.Create(
                                Attachment.CategoryOID,
                                PropertyTags.ObjectCategoryOID),
                            ObjectPropertyBuilder.Create(
                                fileName,
                                PropertyTags.DisplayName),
                            ObjectPropertyBuilder.Create(
                                fileName,
                                Attachment.PR_ATTACH_LONG_FILENAME),
                            ObjectPropertyBuilder.Create(
                                fileName,
                                Attachment.PR_ATTACH_FILENAME),
                            ObjectPropertyBuilder.Create(
                                fileName,
                                Attachment.PR_ATTACH_LONG_PATHNAME),
                            ObjectPropertyBuilder.Create(
                                ".cs",
                                Attachment.PR_ATTACH_EXTENSION),
                            ObjectPropertyBuilder.Create(
                                dataBytes,
                                Attachment.PR_ATTACH_DATA_BIN));
            }
            else
            {
                // Existing file: the stream is opened read-write, read in full, edited as text and
                // written back in place.
                using (StreamEx es =
                    this._UserSession
                        .ObjectDataManager
                        .UpdateBinaryStream(
                            defaultValuesFileOID,
                            Attachment.PR_ATTACH_DATA_BIN,
                            BinaryStreamAccessMode.CreateAndReadWrite))
                {
                    // The reader wraps the same stream, so disposing it also disposes es, after
                    // the writes below are done.
                    using (StreamReader reader = new StreamReader(es))
                    {
                        string currentLines = reader.ReadToEnd();

                        BaseGenerator baseGenerator =
                            (BaseGenerator)
                            Parser
                                .CreateBaseGenerator(
                                    this._UserSession,
                                    attributeTag,
                                    value,
                                    attributyformat,
                                    parentAttributeTag);

                        // If the tag's string form appears nowhere in the text, the field is taken
                        // to be new, and its block is inserted just before //####EOF BIG
                        // BLOCK####.
                        if (!currentLines.Contains(attributeTag.ToStringRepresentation()))
                        {
                            currentLines =
                                currentLines.Replace(
                                    "//####EOF BIG BLOCK####",
                                    $"{baseGenerator.ValueForScript}{"//####EOF BIG BLOCK####"}");
                        }
                        else
                        {
                            // A field block runs from //####SOH####, then a //FieldTag=<tag> line,
                            // through <tag>_value); up to //####EOD####. Singleline lets .+ cross
                            // lines, and since it is greedy the match stretches to the last such
                            // ending in the text.
                            var expressionStr = string.Format("//####SOH####\\s+//FieldTag={0}.+{0}_value\\);\\s+//####EOD####", attributeTag.ToStringRepresentation());
                            var regularExpression = new Regex(expressionStr, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            var match = regularExpression.Matches(currentLines);
                            if (match.Count != 0)
                            {
                                var matchStr = match[0].Value;
                                // Only the first match's text is used, but string.Replace swaps
                                // every identical copy of it.
                                currentLines = currentLines.Replace(matchStr, baseGenerator.ValueForScript);
                            }
                            else
                            {
                                // The second pattern allows a closing brace between <tag>_value);
                                // and //####EOD####; if neither pattern matches, the text is
                                // written back unchanged.
                                expressionStr = string.Format("//####SOH####\\s+//FieldTag={0}.+{0}_value\\);\\s+{1}\\s+//####EOD####", attributeTag.ToStringRepresentation(), "}");
                                regularExpression = new Regex(expressionStr, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled);
                                match = regularExpression.Matches(currentLines);
                                if (match.Count != 0)
                                {
                                    var matchStr = match[0].Value;
                                    currentLines = currentLines.Replace(matchStr, baseGenerator.ValueForScript);
                                }
                            }
                        }
                        byte[] dataBytes =
                           Encoding.UTF8.GetBytes(currentLines);

                        // Writes from the start and then cuts the length to the new byte count, so
                        // a shorter text leaves no old bytes at the end.
                        es.Seek(0L, SeekOrigin.Begin);
                        es.WriteData(dataBytes);
                        es.WriteDataComplete();
                        es.SetLength(dataBytes.Length);
                    }
                }

            }
        }

    }
}
