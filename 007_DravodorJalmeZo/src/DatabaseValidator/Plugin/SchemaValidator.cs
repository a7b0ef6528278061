/*
 * Checks a category schema on the server against an XML reference and collects the differences as
 * error and warning messages. The schema can come from one of two sources. In file mode, each
 * deployable XML file listed on the settings page is matched to server categories by OID. In
 * server mode, the reference XML is read from one file or from schema objects stored on the
 * server, and categories and attributes are matched by name. Validate must run before Result,
 * Errors or Warnings are read, because each run clears the lists and fills them again. Repair is
 * not offered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard;
using Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.DatabaseValidator.Plugin
{
	/// <summary>
	/// Validator plugin whose behaviour is driven entirely by the choices made on its settings
	/// page.
	/// </summary>
	internal class SchemaValidator : IValidator
	{
		/// <summary>
		/// Category and attribute names used to walk the stored schema objects: a dictionary holds
		/// groups under "Schema groups", a group holds schemas under "Schemas", and a schema keeps
		/// its XML in "SchemaXml".
		/// </summary>
		private const string _SchemaDictionaryCategoryName = "JalmeZo.System.Data.Schema management.Schema dictionary";
		private const string _SchemaGroupsHierarchyAttributeName = "Schema groups";
		private const string _SchemaGroupCategoryName = "JalmeZo.System.Data.Schema management.Schema group";
		private const string _SchemaHierarchyAttributeName = "Schemas";
		private const string _CategorySchemaCategoryName = "JalmeZo.System.Data.Schema management.Category schema";
		private const string _ObjectSchemaCategoryName = "JalmeZo.System.Data.Schema management.Object schema";
		private const string _SchemaAttributeName = "SchemaXml";

		/// <summary>
		/// Session given at construction; it is only used to build the settings page, while
		/// Validate works with the session passed to it.
		/// </summary>
		private IJalmeZoSession _JalmeZoSession;
		private SchemaValidatorSettingsPage _SettingsPage;

		/// <summary>
		/// Overall outcome of the last Validate run, with the messages collected by that run in the
		/// two lists below.
		/// </summary>
		private bool _Result;
		private List<string> _Warnings = new List<string>();
		private List<string> _Errors = new List<string>();

		/// <summary>
		/// Creates the settings page right away so that SettingsPage can be shown before any
		/// validation runs.
		/// </summary>
		public SchemaValidator(IJalmeZoSession session)
		{
			_JalmeZoSession = session;

			_SettingsPage = new SchemaValidatorSettingsPage(_JalmeZoSession);
		}

		#region IValidator Members

		public string Name
		{
			get { return Resources.SCHEMAVALIDATOR_NAME; }
		}

		public string Description
		{
			get { return Resources.SCHEMAVALIDATOR_DESC; }
		}

		public Image Icon
		{
			get { return Resources.schema; }
		}

		public Page SettingsPage
		{
			get { return _SettingsPage; }
		}

		/// <summary>
		/// No separate result page; results are reported only through Result, Errors and Warnings.
		/// </summary>
		public Page ResultPage
		{
			get { return null; }
		}

		/// <summary>
		/// ToArray returns a new array, so callers get a snapshot that later runs do not change.
		/// </summary>
		public string[] Warnings
		{
			get { return _Warnings.ToArray(); }
		}

		public string[] Errors
		{
			get { return _Errors.ToArray(); }
		}

		public bool Result
		{
			get { return _Result; }
		}

		/// <summary>
		/// Repair is never available, which is why Repair below is empty.
		/// </summary>
		public bool CanRepair
		{
			get { return false; }
		}

		public void Repair()
		{
		}

		/// <summary>
		/// Resets the outcome and both message lists, then runs exactly one of the two modes, as
		/// chosen by the settings page flag.
		/// </summary>
		public void Validate(IJalmeZoSession session)
		{
			_Result = true;
			_Errors.Clear();
			_Warnings.Clear();

			if (_SettingsPage.ValidateFile)
				_ValidateSchemaFile(session);
			else
				_ValidateServerSchema(session);
		}

		#endregion

		/// <summary>
		/// File mode: pairs each XML category with a server category by OID and compares attributes
		/// by name. The checks for an attribute run in a fixed order and stop at the first mismatch
		/// that uses continue, so later fields of that attribute go unreported.
		/// </summary>
		private void _ValidateSchemaFile(IJalmeZoSession session)
		{
			try
			{
				// Each SchemaInfo can list several files, and every file is checked on its own.
				foreach (SchemaInfo xmlInfo in _SettingsPage.SchemaInfo)
					for (int i = 0; i < xmlInfo.XmlFiles.Length; i++)
					{
						SchemaFileDescription fileDescription = xmlInfo.XmlFiles[i];

						// Only files deployed as category XML are understood here; any other load
						// mode just records a "not supported" warning and the file is skipped.
						if (fileDescription.LoadMode != LoadMode.CategoryXmlDeployer)
						{
							_Warnings.Add(string.Format(Resources.SCHEMAVALIDATOR_VERIFYNOTSUPPORTED, fileDescription.FileName));
							continue;
						}

						// The path is the schema directory joined with a backslash.
						// FileShare.ReadWrite lets the file be opened even while another process
						// has it open for writing.
						using (Stream fs = File.Open(_SettingsPage.SchemaDirectory + @"\" + fileDescription.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							XmlSerializer xs = new XmlSerializer(typeof(CategoryDescriptionXml[]));
							CategoryDescriptionXml[] xmlDescriptions = (CategoryDescriptionXml[])xs.Deserialize(fs);

							// Removed entries and entries without a CategoryOID are dropped, so
							// the two lists stay parallel: index j in oids belongs to index j in
							// categories.
							List<CategoryDescriptionXml> categories = new List<CategoryDescriptionXml>();
							List<DS.OID> oids = new List<DS.OID>();

							for (int j = 0; j < xmlDescriptions.Length; j++)
								if (!xmlDescriptions[j].RemoveValue && xmlDescriptions[j].CategoryOID != null)
								{
									oids.Add(OID.FromString(xmlDescriptions[j].CategoryOID));
									categories.Add(xmlDescriptions[j]);
								}
							xmlDescriptions = categories.ToArray();


							// Results are paired with the XML entries by index, so this relies on
							// GetCategories returning one slot per requested OID in the same
							// order, with null where nothing was found.
							ICategoryDescriptionHolder[] dbCategories = session.CategoriesManager.GetCategories(oids.ToArray());

							for (int j = 0; j < xmlDescriptions.Length; j++)
							{
								CategoryDescriptionXml xmlCategory = xmlDescriptions[j];
								ICategoryDescriptionHolder dbCategory = dbCategories[j];

								// A missing category is an error and its attributes are not
								// examined.
								if (dbCategory == null)
								{
									_Result = false;
									_Errors.Add(string.Format(Resources.SCHEMAVALIDATOR_CATEGORYNOTFOUND, xmlCategory.DisplayName, fileDescription.FileName));
									continue;
								}

								if (!OID.Equals(OID.FromString(xmlCategory.CategoryOID), dbCategory.Id))
								{
									_Result = false;
									_Errors.Add(string.Format(Resources.SCHEMAVALIDATOR_CATEGORYOIDNOTEQUAL, xmlCategory.DisplayName, fileDescription.FileName));
								}

								// Attribute checks run only when the XML category lists
								// attributes; server attributes absent from the XML become
								// warnings first.
								if (xmlCategory.Attributes != null)
								{
									_CheckDb2XmlEquality(xmlCategory.Attributes, dbCategory.CloseAttributes, fileDescription);

									for (int k = 0; k < xmlCategory.Attributes.Length; k++)
									{
										AttributeDescriptionXml xmlAttribute = xmlCategory.Attributes[k];

										// Attributes marked for removal in the XML are not
										// expected on the server.
										if (xmlAttribute.RemoveValue)
											continue;

										IAttributeDescriptionHolder dbAttribute;

										if (!_GetDbAttribute(dbCategory, xmlAttribute.Name, out dbAttribute))
										{
											_Result = false;
											_Errors.Add(string.Format(Resources.SCHEMAVALIDATOR_ATTRIBUTENOTFOUND, xmlAttribute.Name, xmlCategory.DisplayName, fileDescription.FileName));
											continue;
										}

										// A missing tag only warns and the checks go on; a
										// differing tag is an error and ends the checks for this
										// attribute.
										if (xmlAttribute.Tag == null)
											_Warnings.Add(string.Format(Resources.SCHEMAVALIDATOR_TAGISNULL, xmlAttribute.Name));
										else
											if (!PropertyTag.Equals(dbAttribute.Tag, PropertyTag.FromString(xmlAttribute.Tag)))
											{
												_Result = false;
												_Errors.Add(string.Format(Resources.SCHEMAVALIDATOR_TASGNOTEQUAL, xmlAttribute.Name, xmlCategory.DisplayName, fileDescription.FileName));
												continue;
											}

										// A differing display name is logged as a warning but
										// still makes the result false, and later checks are
										// skipped.
										if (dbAttribute.DisplayName != xmlAttribute.DisplayName)
										{
											_Result = false;
											_Warnings.Add(string.Format(Resources.SCHEMAVALIDATOR_DNNOTEQUAL, xmlAttribute.Name, xmlCategory.DisplayName, fileDescription.FileName));
											continue;
										}

										if (!OID.Equals(dbAttribute.AttributeDescription.AttributeOID, OID.FromString(xmlAttribute.AttributeOID)))
										{
											_Result = false;
											_Warnings.Add(string.Format(Resources.SCHEMAVALIDATOR_OIDSNOTEQUAL, xmlAttribute.Name, xmlCategory.DisplayName, fileDescription.FileName));
											continue;
										}

										// A mismatch exists when exactly one side has a contained
										// category, or both have one and the OIDs differ. For
										// example, an empty OID on the server and "X" in the XML
										// counts as a mismatch. The remapping check can still
										// excuse it.
										if ((OID.IsEmptyOrUnspecified(dbAttribute.AttributeDescription.ContainedCategoryOID) && xmlAttribute.ContainedCategoryOID != null) ||
											(!OID.IsEmptyOrUnspecified(dbAttribute.AttributeDescription.ContainedCategoryOID) && xmlAttribute.ContainedCategoryOID == null) ||
											(xmlAttribute.ContainedCategoryOID != null && !OID.Equals(dbAttribute.AttributeDescription.ContainedCategoryOID, OID.FromString(xmlAttribute.ContainedCategoryOID))))
										{
											// A null XML OID never finds a match there, because
											// entries without a CategoryOID were filtered out
											// above, so that case is always an error.
											if (!_CheckCategoryRemmaping(session, xmlDescriptions, xmlAttribute.ContainedCategoryOID, dbAttribute.AttributeDescription.ContainedCategoryOID))
											{
												_Result = false;
												_Errors.Add(string.Format(Resources.SCHEMAVALIDATOR_CONTAINEDOIDSNOTEQUAL, xmlAttribute.Name, xmlCategory.DisplayName, fileDescription.FileName));
												continue;
											}
										}

										// Same three-way comparison for the view category, but a
										// failure here is only a warning. It needs no continue
										// because it is the last check.
										if ((OID.IsEmptyOrUnspecified(dbAttribute.AttributeDescription.ViewCategoryOID) && xmlAttribute.ViewCategoryOID != null) ||
											(!OID.IsEmptyOrUnspecified(dbAttribute.AttributeDescription.ViewCategoryOID) && xmlAttribute.ViewCategoryOID == null) ||
											(xmlAttribute.ViewCategoryOID != null && !OID.Equals(dbAttribute.AttributeDescription.ViewCategoryOID, OID.FromString(xmlAttribute.ViewCategoryOID))))
										{
											if (!_CheckCategoryRemmaping(session, xmlDescriptions, xmlAttribute.ViewCategoryOID, dbAttribute.AttributeDescription.ViewCategoryOID))
											{
												_Result = false;
												_Warnings.Add(string.Format(Resources.SCHEMAVALIDATOR_VIEWOIDSNOTEQUAL, xmlAttribute.Name, xmlCategory.DisplayName, fileDescription.FileName));
											}
										}
									}
								}
							}
						}
					}
			}
			catch(Exception ex)
			{
				// Any exception, such as a missing file or bad XML, ends the whole file loop.
				// Files after the failing one are not checked, and the exception message becomes
				// an error.
				_Result = false;
				_Errors.Add(ex.Message);
			}
		}

		/// <summary>
		/// Server mode: finds the reference XML and hands it to _ValidateSpecifiedSchema, which
		/// only adds messages. The finally block then works out the result.
		/// </summary>
		private void _ValidateServerSchema(IJalmeZoSession session)
		{
			try
			{
				if (_SettingsPage.SchemaFromFile)
				{
					CategoryDescriptionXml[] xmlCategories;

					// A single reference file is checked with a null prefix, so its messages have
					// no schema name in front.
					using (Stream fs = File.Open(_SettingsPage.SchemaFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						xmlCategories = (CategoryDescriptionXml[])(new XmlSerializer(typeof(CategoryDescriptionXml[]))).Deserialize(fs);

					_ValidateSpecifiedSchema(session, xmlCategories, null);
				}
				else
				{
					// The selected object is routed by its exact category name: a single schema, a
					// group, or a dictionary of groups. An object of any other category validates
					// nothing, so the result stays true.
					if (_SettingsPage.SchemaObject.Category.Name == _CategorySchemaCategoryName)
						_ValidateSpecifiedSchema(session, _SettingsPage.SchemaObject, null);
					else
						if (_SettingsPage.SchemaObject.Category.Name == _SchemaGroupCategoryName)
							_ValidateSpecifiedSchemaGroup(session, _SettingsPage.SchemaObject, string.Empty);
						else
							if (_SettingsPage.SchemaObject.Category.Name == _SchemaDictionaryCategoryName)
							{
								// A dictionary is walked through the children of its schema-groups
								// attribute. Each child that is or inherits from the group
								// category is checked, with the group's display name as prefix.
								using (IObjectContainer objects = _SettingsPage.SchemaObject[_SchemaGroupsHierarchyAttributeName].OpenChildrenObjectsContainer())
								{
									while (true)
									{
										// NextObject returns null once the container is used up,
										// which ends the loop; the using block then disposes the
										// container.
										IObjectHolder obj = objects.NextObject;

										if (obj == null)
											break;

										if (obj.Category.IsOrInheritedFrom(_SchemaGroupCategoryName))
											_ValidateSpecifiedSchemaGroup(session, obj, obj.DisplayName);
									}
								}
							}
				}
			}
			catch(Exception ex)
			{
				_Result = false;
				_Errors.Add(ex.Message);
			}
			finally
			{
				// Runs even after an exception and replaces any earlier value. In this mode the
				// result is true only when no errors and no warnings were collected.
				_Result = _Errors.Count == 0 && _Warnings.Count == 0;
			}
		}

		/// <summary>
		/// Validates every child of the group's schemas attribute whose category is or inherits
		/// from the category-schema category, passing the same prefix to each.
		/// </summary>
		private void _ValidateSpecifiedSchemaGroup(IJalmeZoSession session, IObjectHolder schemaGroup, string errorPrefix)
		{
			using (IObjectContainer objects = schemaGroup[_SchemaHierarchyAttributeName].OpenChildrenObjectsContainer())
			{
				while (true)
				{
					IObjectHolder obj = objects.NextObject;

					// Returning from inside the using block still disposes the container.
					if (obj == null)
						return;

					if (obj.Category.IsOrInheritedFrom(_CategorySchemaCategoryName))
						_ValidateSpecifiedSchema(session, obj, errorPrefix);
				}
			}
		}

		/// <summary>
		/// Builds the message prefix and reads the schema's stored XML. A null prefix stays null,
		/// so messages come out bare. Otherwise the prefix becomes "Group\Schema: ", for example
		/// "Main" and "Base" give "Main\Base: ", or just "Base: " when the prefix was empty.
		/// </summary>
		private void _ValidateSpecifiedSchema(IJalmeZoSession session, IObjectHolder schemaObject, string errorPrefix)
		{
			if (errorPrefix != null)
			{
				if (errorPrefix != string.Empty)
					errorPrefix += @"\";

				errorPrefix = errorPrefix + schemaObject.DisplayName + ": ";
			}

			CategoryDescriptionXml[] xmlCategories;

			// The stored XML is read from the object's binary attribute stream and deserialized as
			// an array of category descriptions.
			using (Stream fs = schemaObject[_SchemaAttributeName].OpenStream(BinaryStreamAccessMode.Read, true))
				xmlCategories = (CategoryDescriptionXml[])(new XmlSerializer(typeof(CategoryDescriptionXml[]))).Deserialize(fs);

			_ValidateSpecifiedSchema(session, xmlCategories, errorPrefix);
		}

		/// <summary>
		/// Compares each XML category with the server category of the same name. A field is
		/// compared only when the XML gives a value for it, so blank fields in the reference are
		/// never reported.
		/// </summary>
		private void _ValidateSpecifiedSchema(IJalmeZoSession session, CategoryDescriptionXml[] xmlCategories, string errorPrefix)
		{
			List<string> names = new List<string>(xmlCategories.Length);
			List<CategoryDescriptionXml> filteredXmlCat = new List<CategoryDescriptionXml>(xmlCategories.Length);
			// An entry is kept when it is not removed, has a name, and has either a CategoryOID or
			// a non-null, empty attributes array. An entry with no OID and a null attributes array
			// is dropped.
			for (int i = 0; i < xmlCategories.Length; i++)
				if (!xmlCategories[i].RemoveValue && !string.IsNullOrEmpty(xmlCategories[i].Name)
					&& (!string.IsNullOrEmpty(xmlCategories[i].CategoryOID) || (xmlCategories[i].Attributes != null && xmlCategories[i].Attributes.Length == 0)))
				{
					filteredXmlCat.Add(xmlCategories[i]);
					names.Add(xmlCategories[i].Name);
				}

			// Nothing to compare, so no messages are added.
			if (names.Count == 0)
				return;

			if (filteredXmlCat.Count != xmlCategories.Length)
				xmlCategories = filteredXmlCat.ToArray();

			// Server category names are resolved to OIDs first, then the full descriptions are
			// fetched by OID.
			DS.OID[] dbCatOID = session.ObjectDataManager.CategoriesManager.FindCategories(names.ToArray());
			ICategoryDescriptionHolder[] dbCategories = session.CategoriesManager.GetCategories(dbCatOID);
			Dictionary<string, ICategoryDescriptionHolder> dbCatByName = new Dictionary<string, ICategoryDescriptionHolder>();

			// Null entries and entries with an empty id or name are skipped. If two categories
			// share a name, the later one wins.
			for (int i = 0; i < dbCategories.Length; i++)
				if (dbCategories[i] != null && !OID.IsEmptyOrUnspecified(dbCategories[i].Id) && !string.IsNullOrEmpty(dbCategories[i].Name))
					dbCatByName[dbCategories[i].Name] = dbCategories[i];

			for (int i = 0; i < xmlCategories.Length; i++)
			{
				CategoryDescriptionXml xmlCat = xmlCategories[i];
				ICategoryDescriptionHolder dbCat;

				// Lookup is by exact name; a category that is not found is an error and the rest
				// of its checks are skipped.
				if (!dbCatByName.TryGetValue(xmlCat.Name, out dbCat))
				{
					_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" не найдена", xmlCat.Name));
					continue;
				}

				// Messages name the category by its display name, or by its internal name when the
				// display name is empty.
				string dbCatDplName = string.IsNullOrEmpty(dbCat.DisplayName) ? dbCat.Name : dbCat.DisplayName;

				// A reference without an OID cannot be checked by id, so it only produces a
				// warning.
				if (!string.IsNullOrEmpty(xmlCat.CategoryOID))
				{
					// The raw string field decides whether to check, but the comparison uses the
					// parsed CategoryDescription values.
					if (!OID.Equals(xmlCat.CategoryDescription.CategoryOID, dbCat.Id))
						_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" имеет другой идентификатор \n({1}, эталон {2})", dbCatDplName, OID.ToString(dbCat.Id), OID.ToString(xmlCat.CategoryDescription.CategoryOID)));
				}
				else
					_Warnings.Add(errorPrefix + string.Format("Не указан идентификатор для категории \"{0}\"", dbCatDplName));

				if (!string.IsNullOrEmpty(xmlCat.DisplayName) && xmlCat.CategoryDescription.DisplayName != dbCat.DisplayName)
					_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" имеет другое отображаемое имя \n({1}, эталон {2})", dbCatDplName, dbCat.DisplayName, xmlCat.CategoryDescription.DisplayName));

				if (!string.IsNullOrEmpty(xmlCat.Abstract) && xmlCat.CategoryDescription.Abstract != dbCat.Category.Abstract)
					_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" имеет другой признак абстрактности \n({1}, эталон {2})", dbCatDplName, dbCat.Category.Abstract, xmlCat.CategoryDescription.Abstract));

				if (!string.IsNullOrEmpty(xmlCat.DefaultCategoryContainer) && !PropertyTag.Equals(xmlCat.CategoryDescription.DefaultCategoryContainer, dbCat.Category.DefaultCategoryContainer))
					_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" имеет другой контейнер по-умолчанию \n({1}, эталон {2})", dbCatDplName, PropertyTag.ToString(dbCat.Category.DefaultCategoryContainer), PropertyTag.ToString(xmlCat.CategoryDescription.DefaultCategoryContainer)));

				if (!string.IsNullOrEmpty(xmlCat.Comment) && xmlCat.Comment != dbCat.Description)
					_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" имеет другое описание \n({1}, эталон {2})", dbCatDplName, dbCat.Description, xmlCat.Comment));

				if (!string.IsNullOrEmpty(xmlCat.CategoryCategoryOID) && !OID.Equals(xmlCat.CategoryDescription.CategoryCategoryOID, dbCat.Category.CategoryCategoryOID))
					_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" имеет другую категорию \n({1}, эталон {2})", dbCatDplName, OID.ToString(dbCat.Category.CategoryCategoryOID), OID.ToString(xmlCat.CategoryDescription.CategoryCategoryOID)));

				if (!string.IsNullOrEmpty(xmlCat.DisplayAttributeOID) && !OID.Equals(xmlCat.CategoryDescription.DisplayAttributeOID, dbCat.Category.DisplayAttributeOID))
					_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" имеет другой отображаемый атрибут \n({1}, эталон {2})", dbCatDplName, OID.ToString(dbCat.Category.DisplayAttributeOID), OID.ToString(xmlCat.CategoryDescription.DisplayAttributeOID)));

				// The icon is compared byte by byte, and only when the reference has one.
				if (xmlCat.Icon != null && !Arrays.Equals<byte>(xmlCat.Icon, dbCat.Category.Icon))
					_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" имеет другую иконку", dbCatDplName));

				// Each listed parent must be the server category itself or one of its ancestors,
				// as decided by the categories manager.
				if (xmlCat.ParentCategoryOIDs != null)
					for (int j = 0; j < xmlCat.ParentCategoryOIDs.Length; j++ )
					{
						if (!session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(dbCat.Id, xmlCat.CategoryDescription.ParentCategoryOIDs[j]))
							_Errors.Add(errorPrefix + string.Format("Категория \"{0}\" не наследуется от категории с идентификатором {1}", dbCatDplName, xmlCat.ParentCategoryOIDs[j]));
					}

				if (xmlCat.Attributes != null)
				{
					// Server attributes are indexed by name, skipping unnamed ones; for duplicate
					// names the later one wins.
					Dictionary<string, IAttributeDescriptionHolder> dbAttrByName = new Dictionary<string, IAttributeDescriptionHolder>(dbCat.Attributes.Length);
					for (int j = 0; j < dbCat.Attributes.Length; j++)
						if (!string.IsNullOrEmpty(dbCat.Attributes[j].Name))
							dbAttrByName[dbCat.Attributes[j].Name] = dbCat.Attributes[j];

					for (int j = 0; j < xmlCat.Attributes.Length; j++ )
					{
						AttributeDescriptionXml xmlAttr = xmlCat.Attributes[j];
						IAttributeDescriptionHolder dbAttr;

						// Removed or unnamed reference attributes are skipped. Server attributes
						// missing from the reference are not reported in this mode.
						if (xmlAttr.RemoveValue || string.IsNullOrEmpty(xmlAttr.Name))
							continue;

						// An attribute that is not found is an error and its field checks are
						// skipped.
						if (!dbAttrByName.TryGetValue(xmlAttr.Name, out dbAttr))
						{
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" не найден", xmlAttr.Name, dbCatDplName));
							continue;
						}

						string dbAttrDplName = string.IsNullOrEmpty(dbAttr.DisplayName) ? dbAttr.Name : dbAttr.DisplayName;

						// As with categories, an attribute with no OID in the reference only
						// produces a warning.
						if (!string.IsNullOrEmpty(xmlAttr.AttributeOID))
						{
							if (!OID.Equals(xmlAttr.AttributeDescription.AttributeOID, dbAttr.AttributeDescription.AttributeOID))
								_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другой идентификатор \n({2}, эталон {3})", dbAttrDplName, dbCatDplName,  OID.ToString(dbAttr.AttributeDescription.AttributeOID), OID.ToString(xmlAttr.AttributeDescription.AttributeOID)));
						}
						else
							_Warnings.Add(errorPrefix + string.Format("Не указан идентификатор атрибуту \"{0}\" категории \"{1}\"", dbAttrDplName, dbCatDplName));

						if (!string.IsNullOrEmpty(xmlAttr.DisplayName) && xmlAttr.DisplayName != dbAttr.DisplayName)
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другое отображаемое имя \n({2}, эталон {3})", dbAttrDplName, dbCatDplName, dbAttr.DisplayName, xmlAttr.DisplayName));

						if (!string.IsNullOrEmpty(xmlAttr.Comment) && xmlAttr.Comment != dbAttr.AttributeDescription.Description)
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другое описание \n({2}, эталон {3})", dbAttrDplName, dbCatDplName, dbAttr.AttributeDescription.Description, xmlAttr.Comment));

						if (!string.IsNullOrEmpty(xmlAttr.AttributeCategoryOID) && !OID.Equals(xmlAttr.AttributeDescription.AttributeCategoryOID, dbAttr.AttributeDescription.AttributeCategoryOID))
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другую категорию \n({2}, эталон {3})", dbAttrDplName, dbCatDplName, OID.ToString(dbAttr.AttributeDescription.AttributeCategoryOID), OID.ToString(xmlAttr.AttributeDescription.AttributeCategoryOID)));

						if (!string.IsNullOrEmpty(xmlAttr.Tag) && !PropertyTag.Equals(xmlAttr.AttributeDescription.Tag, dbAttr.Tag))
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другой тег \n({2}, эталон {3})", dbAttrDplName, dbCatDplName, PropertyTag.ToString(dbAttr.Tag), PropertyTag.ToString(xmlAttr.AttributeDescription.Tag)));

						// The format is compared as an integer, the server enum value being cast
						// for the comparison.
						if (!string.IsNullOrEmpty(xmlAttr.Format) && xmlAttr.AttributeDescription.Format != (int)dbAttr.Format)
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другой формат \n({2}, эталон {3})", dbAttrDplName, dbCatDplName, (int)dbAttr.Format, xmlAttr.Format));

						if (!string.IsNullOrEmpty(xmlAttr.Inheritable) && xmlAttr.AttributeDescription.Inheritable != dbAttr.AttributeDescription.Inheritable)
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другой признак наследоваия \n({2}, эталон {3})", dbAttrDplName, dbCatDplName, dbAttr.AttributeDescription.Inheritable, xmlAttr.AttributeDescription.Inheritable));

						if (!string.IsNullOrEmpty(xmlAttr.ContainedCategoryOID) && !OID.Equals(xmlAttr.AttributeDescription.ContainedCategoryOID, dbAttr.AttributeDescription.ContainedCategoryOID))
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другую категорию содержащихся подобъектов \n({2}, эталон {3})", dbAttrDplName, dbCatDplName, OID.ToString(dbAttr.AttributeDescription.ContainedCategoryOID), OID.ToString(xmlAttr.AttributeDescription.ContainedCategoryOID)));

						if (!string.IsNullOrEmpty(xmlAttr.DictionaryOID) && !OID.Equals(xmlAttr.AttributeDescription.DictionaryOID, dbAttr.AttributeDescription.DictionaryOID))
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другой справочник \n({2}, эталон {3})", dbAttrDplName, dbCatDplName, OID.ToString(dbAttr.AttributeDescription.DictionaryOID), OID.ToString(xmlAttr.AttributeDescription.DictionaryOID)));

						if (!string.IsNullOrEmpty(xmlAttr.ViewCategoryOID) && !OID.Equals(xmlAttr.AttributeDescription.ViewCategoryOID, dbAttr.AttributeDescription.ViewCategoryOID))
							_Errors.Add(errorPrefix + string.Format("Атрибут \"{0}\" категории \"{1}\" имеет другую категорию для отображения содержащихся подобъектов \n({2}, эталон {3})", dbAttrDplName, dbCatDplName, OID.ToString(dbAttr.AttributeDescription.ViewCategoryOID), OID.ToString(xmlAttr.AttributeDescription.ViewCategoryOID)));
					}
				}
			}
		}

		/// <summary>
		/// Warns for each server attribute whose name appears nowhere in the reference list, naming
		/// the attribute, its parent category and the file. Returns at once when the reference list
		/// is null. The nested loop stops scanning at the first match.
		/// </summary>
		private void _CheckDb2XmlEquality(AttributeDescriptionXml[] attributeDescriptionXml,
			IAttributeDescriptionHolder[] iAttributeDescriptionHolder, SchemaFileDescription file)
		{
			if (attributeDescriptionXml == null)
				return;

			for (int i = 0; i < iAttributeDescriptionHolder.Length; i++)
			{
				bool found = false;

				for (int j = 0; j < attributeDescriptionXml.Length; j++)
				{
					if (iAttributeDescriptionHolder[i].Name == attributeDescriptionXml[j].Name)
					{
						found = true;
						break;
					}
				}

				if (!found)
					_Warnings.Add(string.Format(Resources.SCHEMAVALIDATOR_ATTRINXMLNOTFOUND, iAttributeDescriptionHolder[i].Name, iAttributeDescriptionHolder[i].ParentCategory.DisplayName, file.FileName));
			}
		}

		/// <summary>
		/// Decides whether a differing category reference is only a remapped id. It finds the first
		/// reference category whose CategoryOID string equals xmlOID, then looks that category up
		/// on the server by name. It returns true only when the server id, as a string, equals the
		/// id the server attribute points to.
		/// </summary>
		private bool _CheckCategoryRemmaping(IJalmeZoSession session, CategoryDescriptionXml[] xmlCategories, string xmlOID, DS.OID oid)
		{
			// A nullable struct, so null means no reference category was found and .Value is safe
			// once that case has returned.
			CategoryDescriptionXml? xmlCat = null;
			string oidStr = OID.ToString(oid);

			for (int i = 0; i < xmlCategories.Length; i++ )
				if (xmlCategories[i].CategoryOID == xmlOID)
				{
					xmlCat = xmlCategories[i];
					break;
				}

			if (xmlCat == null)
				return false;

			// Only the first result of the name lookup is used.
			ICategoryDescriptionHolder dbCat = session.CategoriesManager.FindCategories(new string[]{xmlCat.Value.Name})[0];

			if (dbCat == null)
				return false;

			return OID.ToString(dbCat.Id) == oidStr;
		}

		/// <summary>
		/// Linear search returning the first server attribute with exactly this name; on a miss the
		/// out value is null and the result false.
		/// </summary>
		private bool _GetDbAttribute(ICategoryDescriptionHolder dbCategory, string name, out IAttributeDescriptionHolder dbAttribute)
		{
			for (int i = 0; i < dbCategory.Attributes.Length; i++)
				if (dbCategory.Attributes[i].Name == name)
				{
					dbAttribute = dbCategory.Attributes[i];
					return true;
				}

			dbAttribute = null;
			return false;
		}
	}
}
