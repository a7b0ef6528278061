/*
 * Resolves attribute categories for view columns, and saves and restores column layouts as XML. On
 * save, slot 0 of the serialized column array holds a fixed default scheme and each column follows
 * one slot later. On load, Kind strings are split on "#:#" and walked from a named category
 * through contained categories until the stored attribute is found. Columns that cannot be
 * resolved get placeholder attributes built from their stored hex type and id, and only entries
 * with valid tags are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using D = Dravodor.JalmeZo.ObjectModel.Data;
using SortOrder = System.Windows.Forms.SortOrder;

namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
	/// <summary>
	/// Helper class.
	/// </summary>
	/// <remarks>Special class to separate extra properties for Object Model</remarks>
	public class CustomizeViewFormHelper
	{
		/// <summary>
		/// Extract category from field setting
		/// </summary>
		/// <param name="jalmeZoSession">current session</param>
		/// <param name="fieldSettings">field setting</param>
		public static D.ICategoryDescriptionHolder GetCategoryFromFieldSetting(D.IJalmeZoSession jalmeZoSession, IFieldSettings fieldSettings)
		{
			// Only sub-field settings carry a Kind path; any other settings go straight to the
			// attribute's parent category.
			var attrMultiSettings = fieldSettings as ISubFieldSettings;
			if (attrMultiSettings != null && !string.IsNullOrEmpty(attrMultiSettings.Kind))
			{
				// Kind holds segments separated by "#:#", with empty segments dropped; for
				// "p:Docs#:#Title" the first segment is "p:Docs" and the category name is "Docs".
				var definitions = attrMultiSettings.Kind.Split(new[] { "#:#" }, StringSplitOptions.RemoveEmptyEntries);

				if (definitions != null && definitions.Length > 0 && definitions[0].IndexOf(':') >= 0)
				{
					// A first segment without a colon names no category and falls through to the
					// attribute's parent category.
					var subcategoryDefinition = definitions[0].Split(':')[1];
					// Only the first match is used, and an empty result or a null first entry
					// falls back to the parent category.
					var categories = jalmeZoSession.CategoriesManager.FindCategories(new[] { subcategoryDefinition });
					if (categories.Length != 0 && categories[0] != null)
						return categories[0];
				}
			}

			// Attribute is dereferenced here, so callers must supply settings whose Attribute is
			// set.
			return fieldSettings.Attribute.ParentCategory;
		}
	}

	public class FieldSettings : IFieldSettings
	{
		#region Call ctor
		/// <summary>
		/// The attribute must be non-null because its DisplayName is read here; the name is copied
		/// once, so a later rename of the attribute does not reach these settings.
		/// </summary>
		public FieldSettings(D.IAttributeDescriptionHolder attribute)
		{
			this.Attribute = attribute;
			this.DisplayName = attribute.DisplayName;
			this.Width = 120;
			this.MinimumWidth = 5;
			this.Visible = true;
		}
		#endregion Call ctor

		#region IFieldSettings Members

		public D.IAttributeDescriptionHolder Attribute { get; protected set; }

		public Image DisplayImage { get; set; }

		public DisplayFlags	DisplayFlags { get; set; }

		public string DisplayName { get; set; }

		public int DisplayIndex { get; set; }

		public SortOrder SortOrder { get; set; }

		public int SortIndex { get; set; }

		public int Width { get; set; }

		public int MinimumWidth { get; set; }

		public DataGridViewCellStyle Style { get; set; }

		public bool Visible { get; set; }
		
		public bool Resizable { get; set; }

		public Color? BackColor { get; set; }

		public System.Windows.Forms.VisualStyles.ContentAlignment Alignment { get; set; }

		public string ValueFormat { get; set; }

		public override string ToString()
		{
			// With no display name this falls back to object.ToString, which gives the type name.
			return !string.IsNullOrEmpty(DisplayName) ? DisplayName : base.ToString();
		}
		#endregion
	}

	/// <summary>
	/// Class to work with field displaying settings such as width, custom attribute name and others
	/// </summary>
	public class FieldSettingsManager
	{
		/// <summary>
		/// One serializer for RootElementEx is shared by every save and load, desktop and mobile
		/// alike.
		/// </summary>
		private static readonly XmlSerializer _Serializer = new XmlSerializer(typeof(RootElementEx));

		/// <summary>
		/// Load treats a document whose slot 0 is empty as unreadable, so every save writes this
		/// scheme into slot 0.
		/// </summary>
		private static readonly FieldAttributes _DefaultScheme = new DefaultColumnScheme();

		/// <summary>
		/// Serializes IList with field representation settings.
		/// </summary>
		/// <param name="viewInformation">default view information</param>
		/// <param name="saveStream">This stream will be used to write over.</param>
		public static void Save(ViewInformation viewInformation, Stream saveStream)
		{
			_InternalSave(viewInformation.ColumnSizeMode, viewInformation.Columns, viewInformation.Expression, saveStream);
		}

		public static void SaveMobile(ViewInformation viewInformation, Stream saveStream)
		{
			var mobColumn = viewInformation.MobileColumns;
			// An empty mobile layout truncates the stream to zero bytes, which makes Load skip it
			// through its Length > 0 check.
			if (mobColumn == null || mobColumn.Length == 0)
			{
				saveStream.SetLength(0);
				return;
			}

			// Mobile layouts store no size mode and no filter expression.
			_InternalSave(ColumnSizeMode.None, mobColumn, null, saveStream);
		}

		private static void _InternalSave(ColumnSizeMode columnSizeMode, IFieldSettings[] fieldSettingsCollection, ExpressionMetadata expression, Stream saveStream)
		{
			var rootElement = new RootElementEx();
			rootElement.childElement.ColumnSizeMode = columnSizeMode;
			// One extra slot holds the default scheme, so column i goes to slot i + 1; three
			// columns give an array of four.
			int length = fieldSettingsCollection.Length + 1;
			rootElement.childElement.childElementArray = new FieldAttributes[length];

			if (_DefaultScheme != null)
				rootElement.childElement.childElementArray[0] = _DefaultScheme;
			else
				throw new Exception(D.BusinessLogic.DocumentType.FieldSettingsEx.Resource.FailDefaultScheme);

			// Null settings, settings without an attribute, and invalid tags leave their slot
			// null; Load skips null slots, so the other columns keep their order.
			for (int index = 1; index <= fieldSettingsCollection.Length; index++)
				if (fieldSettingsCollection[index - 1] != null
					&& fieldSettingsCollection[index - 1].Attribute != null
					&& PropertyTag.IsValid(fieldSettingsCollection[index - 1].Attribute.Tag))
					rootElement.childElement.childElementArray[index] = new FieldAttributes(fieldSettingsCollection[index - 1]);

			if (expression != null)
				rootElement.Expression = expression;

			// Writing starts at the beginning, and the truncation below cuts off bytes left over
			// from longer earlier content; 300 bytes written over 500 old ones leave a length of
			// 300.
			saveStream.Position = 0;
			_Serializer.Serialize(saveStream, rootElement);
			saveStream.SetLength(saveStream.Position);
		}

		/// <summary>
		/// This method loads serialized fields from stream.
		/// </summary>
		/// <param name="loadStream">This is storage for xml serialized fields.</param>
		/// <param name="session">current session </param>
		public static ViewInformation Load(Stream loadStream, D.IJalmeZoSession session)
		{
			return Load(loadStream, null, session);
		}

		/// <summary>
		/// This method loads serialized fields from stream.
		/// </summary>
		/// <param name="loadStream">This is storage for xml serialized fields.</param>
		/// <param name="mobileStream">This is storage for xml serialized mobile fields.</param>
		/// <param name="session">current session </param>
		public static ViewInformation Load(Stream loadStream, Stream mobileStream, D.IJalmeZoSession session)
		{
			// The stream is rewound before reading, so it must support setting Position.
			loadStream.Position = 0;
			var rootElement = (RootElementEx)_Serializer.Deserialize(loadStream);
			var defElements = _GetColumns(rootElement, session);
			// A null result means slot 0 was missing, reported with the same message Save uses
			// when it has no default scheme.
			if (defElements == null)
				throw new Exception(D.BusinessLogic.DocumentType.FieldSettingsEx.Resource.FailDefaultScheme);

			var view = new ViewInformation();
			view.Expression = rootElement.Expression;
			rootElement.childElement.childElementArray = null;
			view.ColumnSizeMode = rootElement.childElement.ColumnSizeMode;
			view.Columns = defElements.ToArray();

			// Mobile columns are optional; a null or empty stream, or a mobile document with no
			// slot 0, leaves MobileColumns unset without an error.
			if (mobileStream != null && mobileStream.Length > 0)
			{
				mobileStream.Position = 0L;
				var root = (RootElementEx)_Serializer.Deserialize(mobileStream);
				var colmns = _GetColumns(root, session);
				if (colmns != null)
					view.MobileColumns = colmns.ToArray();
			}

			return view;
		}

		private static List<IFieldSettings> _GetColumns(RootElementEx rootElement, D.IJalmeZoSession session)
		{
			var tempCollection = new List<ISubFieldSettings>();

			// Slot 0 marks a document written by _InternalSave; without it nothing is returned.
			if (rootElement.childElement.childElementArray[0] == null)
				return null;

			for (int index = 1; index < rootElement.childElement.childElementArray.Length; index++)
				if (rootElement.childElement.childElementArray[index] != null)
					tempCollection.Add((ISubFieldSettings)rootElement.childElement.childElementArray[index]);

			// Attributes are resolved in place on the same objects that are then filtered below.
			_SetAttributes(tempCollection, session);

			var resultCollection = new List<IFieldSettings>();
			// n counts only the kept entries, so DisplayIndex runs 0..n-1 without gaps; for
			// entries valid, invalid, valid the kept two get 0 and 1.
			for (int index = 0, n = 0; index < tempCollection.Count; index++)
				if (tempCollection[index].Attribute != null && PropertyTag.IsValid(tempCollection[index].Attribute.Tag))
				{
					resultCollection.Add(tempCollection[index]);
					resultCollection[n].DisplayIndex = n;
					n++;
				}

			return resultCollection;
		}

		private static void _SetAttributes(IList<ISubFieldSettings> collectionLoadInto, D.IJalmeZoSession session)
		{
			for (int index = 0; index < collectionLoadInto.Count; ++index)
			{
				// The cast holds because _GetColumns fills this list only from FieldAttributes
				// slots.
				var attrMultiSettings = (FieldAttributes)collectionLoadInto[index];

				// Only KindType 1 with a non-empty Kind is walked as a path; every other case,
				// including KindType 0, gets a placeholder.
				if (attrMultiSettings.KindType == 1 && !string.IsNullOrEmpty(attrMultiSettings.Kind))
				{
					var definitions = attrMultiSettings.Kind.Split(new[] { "#:#" }, StringSplitOptions.RemoveEmptyEntries);

					// A path needs at least a category segment and one attribute name.
					if (definitions == null || definitions.Length < 2)
					{
						_SetNullAttribute(attrMultiSettings);
						continue;
					}

					var subcategoryDefinition = definitions[0].Split(':');

					// The category segment must split into exactly two colon parts: "p:Docs"
					// passes, while "Docs" or "p:a:b" are rejected.
					if (subcategoryDefinition.Length != 2)
					{
						_SetNullAttribute(attrMultiSettings);
						continue;
					}

					var category = subcategoryDefinition[1];
					var attribute = definitions[1];
					var categories = session.CategoriesManager.FindCategories(new[] { category });
					if (categories.Length == 0 || categories[0] == null)
					{
						_SetNullAttribute(attrMultiSettings);
						continue;
					}

					var parentCategory	= categories[0];
					if (parentCategory[attribute] == null)
					{
						_SetNullAttribute(attrMultiSettings);
						continue;
					}

					// A two-segment path names an attribute directly on the category.
					if (definitions.Length == 2)
					{
						attrMultiSettings.Attribute = parentCategory[attribute];
						continue;
					}

					// Longer paths step through contained categories: "p:Docs#:#Author#:#Name"
					// resolves to Docs["Author"].ContainedCategory["Name"].
					for (int i = 2; i < definitions.Length; i++)
					{
						var attr = parentCategory[attribute];

						// The first lookup was checked above; this catches a missing intermediate
						// attribute on later steps.
						if (attr == null)
						{
							_SetNullAttribute(attrMultiSettings);
							break;
						}

						parentCategory = attr.ContainedCategory;
						if (parentCategory == null)
						{
							_SetNullAttribute(attrMultiSettings);
							break;
						}
						attribute = definitions[i];

						// The last segment decides the result, and the loop ends there either way.
						if (definitions.Length == i + 1)
						{
							if (parentCategory[attribute] != null)
							{
								attrMultiSettings.Attribute = parentCategory[attribute];
								break;
							}

							_SetNullAttribute(attrMultiSettings);
							break;
						}
					}
				}
				else if (attrMultiSettings.KindType == 0)
					_SetNullAttribute(attrMultiSettings);
				else
					_SetNullAttribute(attrMultiSettings);
			}
		}

		/// <summary>
		/// The finally block assigns a placeholder attribute built from the stored type and id on
		/// every path, including id 0 and a parse exception, which then gives false.
		/// </summary>
		private static bool _SetNullAttribute(FieldAttributes curItem)
		{
			// If Type fails to parse, both values stay 0 in the placeholder; if only the id fails,
			// the parsed type is kept.
			short id = 0;
			short type = 0;
			try
			{
				// Type is hex, masked to 16 bits and cast to short; "1F" gives 31 and "FFFF" wraps
				// to -1.
				type = (short)(Convert.ToInt32(curItem.Type, 16) & 0xFFFF);
				id = _ExtractAttibuteId(curItem);
				if (id == 0)
					return false;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
			finally
			{
				var tempAttributeSimple = new AttributeDescriptionHolderSimple(curItem.DisplayLabel,
					new TPropertyTag(type, id));
				curItem.Attribute = tempAttributeSimple;
			}
			return true;
		}

		private static short _ExtractAttibuteId(FieldAttributes curItem)
		{
			// Kind is read here as a hex id with an optional 0x prefix; "0x1A" gives 26.
			if (string.IsNullOrEmpty(curItem.Kind))
				return 0;

			var idVal = curItem.Kind.Trim();
			if (idVal.StartsWith("0x", StringComparison.Ordinal))
				idVal = idVal.Substring(2);
			short val;
			if (Int16.TryParse(idVal, NumberStyles.HexNumber, NumberFormatInfo.CurrentInfo, out val))
				return val;

			// Text that TryParse rejects yields 0, including a path containing "#:#" separators.
			return 0;
		}
	}
}
