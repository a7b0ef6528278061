/*
 * Manager prepares a schema XML for deployment. The constructor reads the root element's group and
 * schema names, OIDs and version, localizing the names for the solution culture, and looks up the
 * version and localization stored on an existing schema object. NeedDeploy compares these two sets
 * of values. SaveSchema creates OIDs where none were given and validates the group and schema
 * objects through a data validator. When a resource manager exists, it also replaces localizable
 * texts and binary data in the XML before writing it to a memory stream, and the schema stream is
 * rewound before each read.
 */
using System;
using String = System.String;
using System.IO;
using System.Text;
using System.Xml;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using OdmSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement
{
	internal class Manager
	{
		/// <summary>
		/// The stored version is looked up only when the XML provides a schema name and a parsable
		/// version; otherwise _DeployedVersion stays null and NeedDeploy is true.
		/// </summary>
		public Manager(IObjectDataManager objectDataManager, IManager localizationManager, bool categorySchema,
			IResourceManager resourceManager, Stream schemaStream)
		{
			_ObjectDataManager = objectDataManager;
			_CategorySchema = categorySchema;
			_LocalizationManager = localizationManager;
			_ResourceManager = resourceManager;

			_GetDeployingVersionAndLocalization(schemaStream);
			if (!String.IsNullOrEmpty(_SchemaName) && _DeployingVersion != null)
				_GetDeployedVersionAndLocalization();
		}

		private void _GetDeployingVersionAndLocalization(Stream schemaStream)
		{
			// The solution culture is the target of all localization and is also the value
			// compared against the stored localization.
			_DeployingLocalization = Localization.Manager.GetSolutionCultureName(_LocalizationManager);

			schemaStream.Position = 0;

			var xml = new XmlDocument();
			// With no resolver, external entities and DTDs referenced by the XML are not fetched.
			xml.XmlResolver = null;
			xml.Load(XmlReader.Create(schemaStream));

			foreach (XmlAttribute attribute in xml.DocumentElement.Attributes)
			{

				// Attribute names match case-insensitively; unknown attributes are ignored, and
				// missing ones leave the fields at their defaults.
				string attributeNameLower = attribute.Name.ToLower();

				if ("group-name" == attributeNameLower)
					_GroupName = _Localize(attribute.Value);
				else if ("group-oid" == attributeNameLower)
					_GroupOID = OID.FromString(attribute.Value);
				else if ("schema-name" == attributeNameLower)
					_SchemaName = _Localize(attribute.Value);
				else if ("schema-oid" == attributeNameLower)
					_SchemaOID = OID.FromString(attribute.Value);
				else if ("schema-version" == attributeNameLower)
					_DeployingVersion = _VersionFromString(attribute.Value);
			}

			schemaStream.Position = 0;
		}

		private string _Localize(string value)
		{
			// Falls back to the original text when there is no resource manager, the value is
			// empty, or no localized string exists for that key.
			if (_ResourceManager == null || String.IsNullOrEmpty(value))
				return value;

			string localizedValue = _ResourceManager.GetString(value, _DeployingLocalization);
			return localizedValue == null ? value : localizedValue;
		}

		private void _GetDeployedVersionAndLocalization()
		{
			if (OID.IsUnspecified(_SchemaOID))
				return;

			// The returned properties follow the order of the requested tags, so index 0 is the
			// version and index 1 the localization.
			DS.ObjectProperty[] props = _ObjectDataManager.GetProperties(_SchemaOID,
				new[]
				{
					PropertyTags.Version,
					PropertyTags.Localization
				});

			// A version value with discriminator 10 is handled like a missing schema object,
			// leaving _DeployedVersion null.
			if (props == null || props[0].Value.Discriminator == 10)
				return;

			_DeployedVersion = _VersionFromString(props[0].Value.GetstrVal());

			if (props[1].Value.Discriminator != 10)
				_DeployedLocalization = props[1].Value.GetstrVal();
		}

		/// <summary>
		/// Example: stored 1.2 and deploying 1.3 in the same culture give true; 1.3 and 1.3 give
		/// false unless the culture differs; a newer stored version gives false.
		/// </summary>
		public bool NeedDeploy
		{
			get
			{
				if (_DeployingVersion == null || _DeployedVersion == null)
					return true;

				if (_DeployingLocalization != _DeployedLocalization)
					return true;

				return _DeployedVersion < _DeployingVersion;
			}
		}

		public void SaveSchema(Stream schemaStream)
		{
			// Same precondition as in the constructor; without a name and a version, nothing is
			// created or written.
			if (String.IsNullOrEmpty(_SchemaName) || _DeployingVersion == null)
				return;

			var existance = new[]
			                {
				                false,
				                false
			                };

			// Missing OIDs are generated here, and the existence flags are filled from the object
			// data manager only for OIDs that were supplied, index 0 for the group and 1 for the
			// schema.
			if (OID.IsUnspecified(_GroupOID))
			{
				_GroupOID = OID.NewOID(0);

				if (OID.IsUnspecified(_SchemaOID))
					_SchemaOID = OID.NewOID(0);
				else
					existance[1] = _ObjectDataManager.GetExistance(_SchemaOID);
			}
			else
				if (OID.IsUnspecified(_SchemaOID))
				{
					_SchemaOID = OID.NewOID(0);

					existance[0] = _ObjectDataManager.GetExistance(_GroupOID);
				}
				else
					existance = _ObjectDataManager.GetExistance(new[] {_GroupOID, _SchemaOID});

			using (IValidator odmValidator = _ObjectDataManager.CreateDataValidator())
			{
				odmValidator.CategoryValidationMode = CategoryValidationMode.EqualityOrInheritance;
				odmValidator.PropertiesValidationMode = PropertiesValidationMode.AtObjectCreation;

				// The group is added under the schema dictionary and validated before the schema
				// object, whose parent is _GroupOID, is added.
				odmValidator.AddValidatableObjects(new[]
				                                   {
					                                   new ObjectData(Objects.SchemaDictionary,
						                                   PropertyTags.SchemaGroupHierarchyTag, _GroupOID,
						                                   Schema.Categories.SchemaGroup,
						                                   new[] {ObjectPropertyBuilder.Create(_GroupName, OdmSchema.PropertyTags.DisplayName)})
				                                   });
				odmValidator.Validate();

				odmValidator.AddValidatableObjects(new[]
				                                   {
					                                   new ObjectData(_GroupOID, PropertyTags.SchemaHierarchyTag, _SchemaOID,
						                                   _CategorySchema ? Schema.Categories.CategorySchema : Schema.Categories.ObjectSchema,
						                                   new[]
						                                   {
							                                   ObjectPropertyBuilder.Create(_SchemaName,
								                                   OdmSchema.PropertyTags.DisplayName),
							                                   ObjectPropertyBuilder.Create(_DeployingVersion.ToString(), PropertyTags.Version),
							                                   ObjectPropertyBuilder.Create(_DeployingLocalization,
								                                   PropertyTags.Localization)
						                                   })
				                                   });
				odmValidator.Validate();
			}

			XmlDocument xmlDocument = null;
			Encoding encoding = null;

			// Without a resource manager no XML is loaded, and the stream is copied unchanged
			// below.
			if (_ResourceManager != null)
			{

				xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				schemaStream.Position = 0;
				xmlDocument.Load(XmlReader.Create(schemaStream));

				// The encoding is taken from the XML declaration when it is the first node. Without
				// an encoding name, the document is written back as UTF-8.
				var declaration = xmlDocument.FirstChild as XmlDeclaration;
				string encodingName = declaration == null ? null : declaration.Encoding;
				encoding = String.IsNullOrEmpty(encodingName) ? Encoding.UTF8 : Encoding.GetEncoding(encodingName);

				if (_CategorySchema)
				{
					// In a category schema the group and schema names are attributes of the root
					// element, while the display names and comments of categories and attributes
					// are localized as element text.
					foreach (XmlNode groupNode in xmlDocument.SelectNodes("/ArrayOfCategoryDescriptionXml"))
					{
						XmlAttribute groupNameAttribute = groupNode.Attributes["group-name"];
						if (groupNameAttribute != null)
							groupNameAttribute.Value = _Localize(groupNameAttribute.Value);

						XmlAttribute schemaNameAttribute = groupNode.Attributes["schema-name"];
						if (schemaNameAttribute != null)
							schemaNameAttribute.Value = _Localize(schemaNameAttribute.Value);
					}

					_LocalizeNodes(xmlDocument.SelectNodes("/ArrayOfCategoryDescriptionXml/CategoryDescriptionXml/DisplayName"));
					_LocalizeNodes(xmlDocument.SelectNodes("/ArrayOfCategoryDescriptionXml/CategoryDescriptionXml/Comment"));
					_LocalizeNodes(
						xmlDocument.SelectNodes(
							"/ArrayOfCategoryDescriptionXml/CategoryDescriptionXml/Attributes/AttributeDescriptionXml/DisplayName"));
					_LocalizeNodes(
						xmlDocument.SelectNodes(
							"/ArrayOfCategoryDescriptionXml/CategoryDescriptionXml/Attributes/AttributeDescriptionXml/Comment"));
				}
				else
				{
					// Properties with discriminator 30 or 31 keep their text in a Value attribute,
					// while 4127 and 4126 keep a list of Values/Value elements. Each non-empty
					// text is used as a resource key and replaced when a translation exists.
					foreach (XmlNode simpleNode in
						xmlDocument.SelectNodes(
							"/ObjectDump/ObjectDatas/ObjectData/Properties/SimpleProperty[@Discriminator='30' or @Discriminator='31' or @Discriminator='4127' or @Discriminator='4126']"))
					{
						short discriminator;
						if (!short.TryParse(simpleNode.Attributes["Discriminator"].Value, out discriminator))
							continue;

						if (discriminator == 30 || discriminator == 31)
						{
							XmlAttribute valueAttribute = simpleNode.Attributes["Value"];

							if (valueAttribute == null || String.IsNullOrEmpty(valueAttribute.Value))
								continue;

							string localizedValue = _ResourceManager.GetString(valueAttribute.Value, _DeployingLocalization);
							if (localizedValue != null)
								valueAttribute.Value = localizedValue;
						}
						else
						{
							foreach (XmlNode valueNode in simpleNode.SelectNodes("Values/Value"))
							{
								if (String.IsNullOrEmpty(valueNode.InnerText))
									continue;

								string localizedValue = _ResourceManager.GetString(valueNode.InnerText, _DeployingLocalization);
								if (localizedValue != null)
									valueNode.InnerText = localizedValue;
							}
						}
					}

					// Binary data marked Localized holds a resource key as text; it is replaced by
					// the Base64 form of the localized stream and kept as it is when no stream
					// exists.
					foreach (XmlNode binaryNode in xmlDocument.SelectNodes("/ObjectDump/BinaryDatas/BinaryData[@Localized='true']"))
					{
						if (String.IsNullOrEmpty(binaryNode.InnerText))
							continue;

						StreamEx stream = _ResourceManager.GetStream(binaryNode.InnerText, _DeployingLocalization);

						if (stream == null)
							continue;

						byte[] data;
						using (stream)
							data = stream.ReadData((int) stream.Length);

						binaryNode.InnerText = Convert.ToBase64String(data);
					}
				}
			}

			using (var validatedSchemaStream = new MemoryStream())
			{
				if (xmlDocument != null)
				{
					// The edited document is written indented, one tab per level, in the encoding
					// chosen above.
					using (var as_xml_text_writer = new XmlTextWriter(validatedSchemaStream, encoding))
					{
						as_xml_text_writer.Formatting = Formatting.Indented;
						as_xml_text_writer.IndentChar = '\t';
						as_xml_text_writer.Indentation = 1;

						xmlDocument.WriteTo(as_xml_text_writer);
					}
				}
				else
				{
					StreamCopy.Perform(schemaStream, validatedSchemaStream, 131072);
					validatedSchemaStream.SetLength(schemaStream.Length);
				}
			}
		}


		/// <summary>
		/// Returns null for a null or unparsable string, e.g. "1.2.3" gives version 1.2.3 and "abc"
		/// gives null, which NeedDeploy treats as needing deployment.
		/// </summary>
		private static Version _VersionFromString(string version)
		{
			try
			{
				return version == null ? null : new Version(version);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Called only when _ResourceManager is set; each non-empty node text is a resource key and
		/// is replaced when a translation exists.
		/// </summary>
		private void _LocalizeNodes(XmlNodeList nodes)
		{
			foreach (XmlNode node in nodes)
			{
				if (String.IsNullOrEmpty(node.InnerText))
					continue;

				string localized_value = _ResourceManager.GetString(node.InnerText, _DeployingLocalization);
				if (localized_value != null)
					node.InnerText = localized_value;
			}
		}

		private IObjectDataManager _ObjectDataManager;
		private IManager _LocalizationManager;
		private string _GroupName;
		private string _SchemaName;
		/// <summary>
		/// Both OIDs stay unspecified until they are read from the root attributes or generated in
		/// SaveSchema.
		/// </summary>
		private DS.OID _GroupOID = OdmSchema.Objects.UnspecifiedObjectOID;
		private DS.OID _SchemaOID = OdmSchema.Objects.UnspecifiedObjectOID;
		/// <summary>
		/// Null when no schema object is stored yet or its version could not be read, which makes
		/// NeedDeploy true.
		/// </summary>
		private Version _DeployedVersion;
		private string _DeployedLocalization;
		private Version _DeployingVersion;
		private string _DeployingLocalization;
		private IResourceManager _ResourceManager;
		private bool _CategorySchema;
	}
}
