/*
 * Builds and refreshes a category's default form script: a script object stored under the
 * category's Scripts property that holds two attachments named FormInfo.cs and Form.cs.
 * CreateDefaultSctipt creates the script object and then its files. UpdateDefaultSctipt reuses the
 * first script found by display name, or creates one if none is found; it renames or removes that
 * script's existing files and then adds freshly generated ones. File contents come from embedded
 * resource templates whose placeholders are filled from the category's names and description,
 * stored as UTF-8 bytes. Each generated file is stamped under HiddenTag with a time 20 seconds
 * after creation, and the update path compares that stamp with the file's modification time.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Scripts
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
    using String = System.String;

    /// <summary>
    /// Helper for creating script for document type
    /// </summary>
    internal class ScriptsHelper
    {
        /// <summary>
        /// Name of default script for document type
        /// </summary>
        private static readonly string DefaultScriptName = "Default form script";

        /// <summary>
        /// Name of form info file of default script
        /// </summary>
        private static readonly string FormInfoFileName = "FormInfo.cs";

        /// <summary>
        /// Form of file of default script
        /// </summary>
        private static readonly string FormFileName = "Form.cs";

        /// <summary>
        /// Tag of the time stamp written on each generated file and read back in
        /// _CreateBakFileIfNeed at index 1 of the fetched properties.
        /// </summary>
        private static readonly DS.TPropertyTag HiddenTag = PropertyTag.FromString("0x16660040");

        /// <summary>
        /// Create default script for document type
        /// </summary>
        /// <param name="category">category object</param>
        /// <param name="categoryName">display name of category</param>
        /// <param name="categoryUniqueName">unique name of category</param>
        /// <param name="description">description of category</param>
        /// <param name="libraryName">library name</param>
        public static void CreateDefaultSctipt(IObjectHolder category, string categoryName, string stringOID, string categoryUniqueName, string description, string libraryName, bool createDefaultSciptwithoutGeneratingName)
        {
            // The script object is created first because its OID is the parent that both
            // attachments are added to.
            DS.OID scriptOID = _CreateScriptObject(category.Session, category.Id);
            _CreateScriptFiles(category.Session, scriptOID, categoryName, stringOID ,categoryUniqueName, description, libraryName, createDefaultSciptwithoutGeneratingName);
        }

        private static void _CreateScriptFiles(IJalmeZoSession jalmeZoSession, DS.OID scriptOID, string categoryName, string stringOID, string categoryUniqueName, string description, string libraryName, bool createDefaultSciptwithoutGeneratingName)
        {
            ScriptsHelper helper = new ScriptsHelper();

            string formFileName = string.Empty;
            string formInfoFileName = string.Empty;

            // The flag only picks which embedded template pair is used. Each name must match a
            // manifest resource name of the assembly exactly: GetManifestResourceStream returns
            // null for an unknown name, and the StreamReader in _GetScriptData then throws
            // ArgumentNullException.
            if (createDefaultSciptwithoutGeneratingName)
            {
                formFileName = @"Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Scripts.DefaultScript2.Form.cs";
                formInfoFileName = @"Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Scripts.DefaultScript2.FormInfo.cs";
            }
            else
            {
                formFileName = @"Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Scripts.DefaultScripts.Form.cs";
                formInfoFileName = @"Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Scripts.DefaultScripts.FormInfo.cs";
            }

            byte[] scriptFormInfoData = helper._GetScriptData(formInfoFileName, categoryName, stringOID, categoryUniqueName, description, libraryName);
            byte[] scriptFormData = helper._GetScriptData(formFileName, categoryName, stringOID, categoryUniqueName, description, libraryName);
            _AddFilesToScript(jalmeZoSession, scriptOID, scriptFormInfoData, scriptFormData);
        }

        /// <summary>
        /// Check category name on conformity with language standards
        /// </summary>
        /// <param name="name">category name</param>
        /// <returns>true - if category name is true</returns>
        public static bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;

            // Spaces count as underscores, so "Invoice Type" is tested as "Invoice_Type" and
            // passes.
            name = _ReplaceSpace(name);
            // A valid name is one or more dot-separated segments. The first segment starts with a
            // Latin or Cyrillic letter or an underscore, and later segments may also start with an
            // apostrophe. Each starting character must be followed by at least one word character,
            // so "A" and "Doc." fail while "Doc.Type" passes.
            Regex reg = new Regex(@"^([a-z_A-Zа-яіїєґёА-ЯІЇЄҐЁ]\w+(\.[a-z_A-Zа-яіїєґёА-ЯІЇЄҐЁ\']\w+)*)$");
            return reg.IsMatch(name);
        }

        private static string _ReplaceSpace(string name)
        {
            return name.Replace(' ', '_');
        }

        private static void _AddFilesToScript(IJalmeZoSession jalmeZoSession, DS.OID scriptOID, byte[] scriptFormInfoData, byte[] scriptFormData)
        {
            // The three arrays are parallel: entry i creates one attachment with property set
            // sprops[i] under oids[i] through tags[i]. This puts both files into the same script's
            // attachment list in a single call.
            DS.ObjectProperty[][] sprops = new DS.ObjectProperty[][]
                {
                    _CretaeFileScriptObjectProps(jalmeZoSession, FormInfoFileName, scriptFormInfoData),
                    _CretaeFileScriptObjectProps(jalmeZoSession, FormFileName, scriptFormData)
                };
            DS.OID[] oids = new DS.OID[] { scriptOID, scriptOID };
            DS.TPropertyTag[] tags = new DS.TPropertyTag[] { Message.PR_MESSAGE_ATTACHMENTS, Message.PR_MESSAGE_ATTACHMENTS };

            jalmeZoSession.ObjectDataManager.CreateObjects(oids, tags, sprops);
        }

        private static DS.ObjectProperty[] _CretaeFileScriptObjectProps(IJalmeZoSession jalmeZoSession, string fileName, byte[] body)
        {
            // create file
            List<DS.ObjectProperty> createProps = new List<DS.ObjectProperty>
                (
                    new DS.ObjectProperty[]
                    {
                        ObjectPropertyBuilder.Create(Attachment.CategoryOID, PropertyTags.ObjectCategoryOID)
                    }
                );

            // The display name, both file names and the path all get the same text, with ".cs" as
            // the extension.
            createProps.AddRange(_CreateAttachmentNameProps(fileName, ".cs"));

            createProps.Add(ObjectPropertyBuilder.Create(1, Attachment.PR_ATTACH_METHOD)); // ATTACH_BY_VALUE

            createProps.Add(ObjectPropertyBuilder.Create(body, Attachment.PR_ATTACH_DATA_BIN));

            // The stamp is the server's UTC time, converted to local time and moved 20 seconds
            // ahead. _CreateBakFileIfNeed deletes, rather than backs up, a file whose modification
            // time is still earlier than this stamp.
            System.DateTime dt = jalmeZoSession.UTCTime;
            dt = dt.ToLocalTime();
            createProps.Add(ObjectPropertyBuilder.Create(dt.AddSeconds(20), HiddenTag));

            return createProps.ToArray();
        }

        /// <summary>
        /// Used both for new files and for .bak renaming, so both paths write the same five naming
        /// properties.
        /// </summary>
        private static DS.ObjectProperty[] _CreateAttachmentNameProps(string fileName, string extension)
        {
            return new List<DS.ObjectProperty>
                        {
                            ObjectPropertyBuilder.Create(fileName, PropertyTags.DisplayName),
                            ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_LONG_FILENAME),
                            ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_FILENAME),
                            ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_LONG_PATHNAME),
                            ObjectPropertyBuilder.Create(extension, Attachment.PR_ATTACH_EXTENSION)
                        }.ToArray();
        }

        private static DS.OID _CreateScriptObject(IJalmeZoSession jalmeZoSession, DS.OID parentOID)
        {
            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>();
            props.Add(ObjectPropertyBuilder.Create(Script.Category.OID, PropertyTags.ObjectCategoryOID));
            props.Add(ObjectPropertyBuilder.Create(DefaultScriptName, PropertyTags.DisplayName));

            // The display name set here is the exact string GetDefaultScriptsOIDs searches for, so
            // a script whose display name differs is not found as the default one.
            DS.OID oid = jalmeZoSession.ObjectDataManager.CreateObject(parentOID, CategoriesSchema.PropertyTags.Scripts.Tag, props.ToArray());
            return oid;
        }

        private byte[] _GetScriptData(string xmlFileName, string categoryName, string stringOID, string categoryUniqueName, string description, string libraryName)
        {
            StringBuilder strBuilder = new StringBuilder();

            using (StreamReader reader = new StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                strBuilder.Append(reader.ReadToEnd());
            }

            // The display name and description have the resource-defined slash and quote texts
            // replaced by their replacement texts before insertion. The unique name is inserted as
            // given, and the OID text only has its spaces turned into underscores.
            var cNameAfterStandart = categoryName.Replace(Resources.SlashText, Resources.SlashReplaceText);
            cNameAfterStandart = cNameAfterStandart.Replace(Resources.QuoteText, Resources.QuoteReplaceText);

            var descriptionAfterStandart = description.Replace(Resources.SlashText, Resources.SlashReplaceText);
            descriptionAfterStandart = descriptionAfterStandart.Replace(Resources.QuoteText, Resources.QuoteReplaceText);

            // Each Replace acts on every occurrence in the whole template, including every
            // appearance of the bare word NAMESPACE.
            strBuilder.Replace("NAMESPACE", _ReplaceSpace(stringOID));
            strBuilder.Replace("%CATEGORY_NAME%", categoryUniqueName);
            strBuilder.Replace("%NAME%", cNameAfterStandart);
            strBuilder.Replace("%DECRIPTION%", descriptionAfterStandart);

            return Encoding.UTF8.GetBytes(strBuilder.ToString());
        }

        private void _SaveToFile(string fileName, byte[] body)
        {
            // File.Create overwrites any existing file, and the body is fed through a memory
            // stream into StreamCopy.Perform.
            using (Stream output = File.Create(fileName))
            {
                MemoryStream input = new MemoryStream();
                input.Write(body, 0, body.Length);
                input.Position = 0;

                StreamCopy.Perform(input, output, 128 * 1024); // 128 KB
            }
        }

        public static void UpdateDefaultSctipt(IObjectHolder category, string categoryName, string categoryUniqueName, string description, string libraryName)
        {
            // When several scripts carry the default name, only the first one returned is reused.
            DS.OID[] scriptsOIDs = GetDefaultScriptsOIDs(category);
            DS.OID scriptOID;
            if (scriptsOIDs != null && scriptsOIDs.Length > 0)
            {
                scriptOID = scriptsOIDs[0];
                // Earlier files with the generated names are renamed to .bak copies or removed
                // before the new ones are added.
                _CreateBakFileIfNeed(category.Session, scriptOID);
            }
            else
            {
                scriptOID = _CreateScriptObject(category.Session, category.Id);
            }
            // The namespace text is an underscore followed by the category OID string, and this
            // path always uses the DefaultScripts templates.
            _CreateScriptFiles(category.Session, scriptOID, categoryName, string.Format("_{0}", OID.ToString(category.Id)) ,categoryUniqueName, description, libraryName, false);
        }

        /// <summary>
        /// Finds the script's attachments whose display name is exactly FormInfo.cs or Form.cs,
        /// using an OR of two full-string content restrictions. Files whose modification time is
        /// earlier than their HiddenTag stamp are removed, and the remaining matches are renamed
        /// with a ".bak" suffix.
        /// </summary>
        private static void _CreateBakFileIfNeed(IJalmeZoSession jalmeZoSession, DS.OID scriptOID)
        {
            //get attachments
            DS.OID[] attachments = jalmeZoSession.ObjectDataManager.GetChildren(
                new DS.OID[] { scriptOID },
                new DS.TPropertyTag[] { Message.PR_MESSAGE_ATTACHMENTS },
                new TableRestrictionHelper(DS.resOR.ConstVal,
                    new ContentRestrictionHelper(PropertyTags.DisplayName, FormInfoFileName, DS.flFullString.ConstVal),
                    new ContentRestrictionHelper(PropertyTags.DisplayName, FormFileName, DS.flFullString.ConstVal)).GetTableRestriction(),
                true, true);
            
            // No matching files means there is nothing to back up or remove.
            if (attachments == null || attachments.Length == 0)
                return;

            //get props
            DS.ObjectProperty[][] attachmentProps = jalmeZoSession.ObjectDataManager.GetProperties(attachments, new DS.TPropertyTag[] { PropertyTags.DisplayName, HiddenTag, PropertyTags.ObjectModificationTime });

            // Properties come back per attachment in the order requested: index 0 is the display
            // name, 1 the HiddenTag stamp and 2 the modification time. The oids and props lists
            // stay parallel for the final SetProperties call.
            List<DS.OID> oids = new List<DS.OID>();
            List<DS.OID> toDelete = new List<DS.OID>();
            List<DS.ObjectProperty[]> props = new List<DS.ObjectProperty[]>();
            //rename files
            for (int i = 0; i < attachments.Length; i++)
            {
                // An attachment whose display name value is not of type ptString8 is left
                // untouched.
                if (attachmentProps[i][0].Value.Discriminator != (int)DS.ptString8.ConstVal) continue;
                string attachmentName = attachmentProps[i][0].Value.GetstrVal();

                if (String.Compare(attachmentName, FormInfoFileName) == 0 || String.Compare(attachmentName, FormFileName) == 0)
                {
                    // If either time is missing or not of type ptTime, the file is kept and
                    // renamed rather than deleted.
                    if (attachmentProps[i][1].Value.Discriminator == (int)DS.ptTime.ConstVal &&
                        attachmentProps[i][2].Value.Discriminator == (int)DS.ptTime.ConstVal)
                    {
                        DateTime modifiedTime = DateTime.FromFileTime(attachmentProps[i][1].Value.GettVal());
                        DateTime hiddenTime = DateTime.FromFileTime(attachmentProps[i][2].Value.GettVal());
                        // Here hiddenTime holds the modification time (index 2) and modifiedTime
                        // holds the HiddenTag stamp (index 1). For example, a file stamped
                        // 10:00:20 and last modified at 10:00:05 is removed, while one modified at
                        // 11:00 is renamed.
                        if (hiddenTime < modifiedTime)
                        {
                            toDelete.Add(attachments[i]);
                            continue;
                        }
                    }
                    oids.Add(attachments[i]);
                    // Renaming only rewrites the naming properties: "Form.cs" becomes
                    // "Form.cs.bak" with the extension ".bak", and the body is unchanged.
                    props.Add(_CreateBakProps(attachmentName));
                }
            }

            // Removal runs before renaming, and each step is skipped when its list is empty.
            if (toDelete.Count > 0)
                jalmeZoSession.ObjectDataManager.RemoveChildren(scriptOID, Message.PR_MESSAGE_ATTACHMENTS, toDelete.ToArray());
            
            if (oids.Count == 0)
                return;
            jalmeZoSession.ObjectDataManager.SetProperties(oids.ToArray(), props.ToArray());
        }

        private static DS.ObjectProperty[] _CreateBakProps(string fileName)
        {
            return _CreateAttachmentNameProps(fileName + ".bak", ".bak");
        }

        public static bool IsDefaultScriptExist(IObjectHolder category)
        {
            DS.OID[] oids = GetDefaultScriptsOIDs(category);

            return (oids != null && oids.Length > 0);
        }

        /// <summary>
        /// Matches children under the category's Scripts property whose display name equals
        /// DefaultScriptName exactly. Callers handle both a null and an empty result.
        /// </summary>
        public static DS.OID[] GetDefaultScriptsOIDs(IObjectHolder category)
        {
            return category.Session.ObjectDataManager.GetChildren(
                    new DS.OID[] { category.Id },
                    new DS.TPropertyTag[] { CategoriesSchema.PropertyTags.Scripts.Tag },
                    new TableRestrictionHelper(DS.resContent.ConstVal,
                        new ContentRestrictionHelper(PropertyTags.DisplayName, DefaultScriptName, DS.flFullString.ConstVal)).GetTableRestriction(),
                    true, true);
        }
    }
}
