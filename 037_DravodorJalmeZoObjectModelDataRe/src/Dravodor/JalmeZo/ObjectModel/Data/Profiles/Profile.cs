/*
 * Holds per-profile visibility overrides for attributes, forms and commands in three nested
 * dictionaries and answers batch visibility queries from them, returning Visibility.Inherited
 * wherever no entry exists. Load fills the tables through the same Add methods that callers use,
 * with _Loading set so that entries read from the stream do not mark the profile dirty. Add
 * methods, and Remove methods that actually delete an entry, set Dirty when called outside a load.
 * Save serializes the tables back into a ProfileConfig only while that flag is set, then clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.IO;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.Data.Profiles
{
	/// <summary>
	/// Represents the collection of data that describes how a certain user or
	/// group will see the application.
	/// <para>
	/// Lets provide some background on the concept of a 'user profile'.
	/// </para>
	/// <para>
	/// Lets say DMS is managing documents whose data stream is a movie. Accessing
	/// the data of the document would imply launching a <i>Windows Media Player</i>
	/// that would display the document's data stream.
	/// </para>
	/// <para>
	/// Now, before the concept of profiles would apply our only choice would
	/// be to hide/show this 'launch DataAccess from .avi document' commands for
	/// everyone, which would imply that launching a DataAccess wasn't possible
	/// even for those who would need to see a movie.
	/// </para>
	/// </summary>
	public class Profile : IConfigurationProvider, IPersistStream, IProfile
	{
		/// <summary>
		/// Returns the same constant text for every instance, whatever the profile holds.
		/// </summary>
		public string UniqName
		{
			get
			{
				return "Config automatically made from user profile";
			}
		}

        /// <summary>
        /// Answers one Visibility per attribute, in the same order as the attributes array, all
        /// looked up under the single given category. Each lookup walks category name, then
        /// attribute name, then query context, and a miss at any of the three levels yields
        /// Inherited for that attribute. For example, if Title is stored for only one context,
        /// asking about Title under another context, or about any other attribute, returns
        /// Inherited.
        /// </summary>
        public Visibility[] IsAttributesDisplayable(AttributesQueryContext attributesContext, ICategoryDescriptionHolder category, params IAttributeDescriptionHolder[] attributes)
		{
			// An empty attributes array gives an empty result without reading category at all.
			Visibility[] results = new Visibility[attributes.Length];

			for (int i = 0; i < attributes.Length; i++)
			{
				Dictionary<string, Dictionary<AttributesQueryContext, Visibility>> categoryItems = null;
				if (_Attributes.TryGetValue(category.Name, out categoryItems) == false)
				{
					results[i] = Visibility.Inherited;
					continue;
				}

				Dictionary<AttributesQueryContext, Visibility> attributeItems = null;
				if (categoryItems.TryGetValue(attributes[i].Name, out attributeItems) == false)
				{
					results[i] = Visibility.Inherited;
					continue;
				}

				Visibility visibility;
				if (attributeItems.TryGetValue(attributesContext, out visibility) == false)
				{
					results[i] = Visibility.Inherited;
					continue;
				}

				results[i] = visibility;
			}

			return results;
		}

		/// <summary>
		/// Form entries are combined rather than matched exactly. Every stored context whose
		/// bitwise AND with formContext is not FormContext.Unknown contributes, starting from
		/// Inherited and adding the integer value of each matching Visibility. A form with no
		/// entries, or none overlapping the query, stays Inherited. Since the values are summed,
		/// the result does not depend on dictionary iteration order.
		/// </summary>
		public Visibility[] IsFormDisplayable(FormContext formContext, params string[] uniqNames)
		{
			Visibility[] result = new Visibility[uniqNames.Length];

			for (int i = 0; i < uniqNames.Length; i++)
			{
				Dictionary<FormContext, Visibility> ctxItems = null;
				if (_Forms.TryGetValue(uniqNames[i], out ctxItems) == false)
				{
					result[i] = Visibility.Inherited;
					continue;
				}

				Visibility v = Visibility.Inherited;
				foreach (KeyValuePair<FormContext, Visibility> ctxItem in ctxItems)
				{
					if ((ctxItem.Key & formContext) != FormContext.Unknown)
					{
						v += (int)ctxItem.Value;
					}
				}

				result[i] = v;
			}

			return result;
		}

        /// <summary>
        /// Commands have no context level: each name maps straight to one Visibility, and names the
        /// profile does not mention get Inherited.
        /// </summary>
        public Visibility[] IsCommandsDisplayable(params string[] uniqNames)
		{
			Visibility[] result = new Visibility[uniqNames.Length];

			for (int i = 0; i < uniqNames.Length; i++)
			{
				Visibility cVis;
				if (_Commands.TryGetValue(uniqNames[i], out cVis) == false)
				{
					result[i] = Visibility.Inherited;
					continue;
				}

				result[i] = cVis;
			}

			return result;
		}

		/// <summary>
		/// Category name, then attribute name, then query context, then Visibility; a missing key
		/// at any level means the profile does not override that attribute.
		/// </summary>
		private Dictionary<string, Dictionary<string, Dictionary<AttributesQueryContext, Visibility>>> _Attributes =
			new Dictionary<string, Dictionary<string, Dictionary<AttributesQueryContext, Visibility>>>();
		/// <summary>
		/// Form name to the flag contexts it is overridden for; several stored contexts can match
		/// one query, see IsFormDisplayable.
		/// </summary>
		private Dictionary<string, Dictionary<FormContext, Visibility>> _Forms =
			new Dictionary<string, Dictionary<FormContext, Visibility>>();
		private Dictionary<string, Visibility> _Commands = new Dictionary<string, Visibility>();

		/// <summary>
		/// Set by edits made outside Load and cleared by a completed Save; Save writes nothing
		/// while it is false.
		/// </summary>
		private bool _Dirty;

		public bool Dirty
		{
			get
			{
				return _Dirty;
			}
		}

		/// <summary>
		/// True while Load is replaying stored entries, so the Add methods assign false rather than
		/// true to _Dirty during that time.
		/// </summary>
		private bool _Loading;

		public void Load(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			// The position recorded below is taken from this wrapper, so the fallback can rewind
			// to where reading began.
			stream = new BufferedStream(new StreamExWrapper(stream));

			_Loading = true;

			ProfileConfig config = default(ProfileConfig);
			long pos = stream.Position;
			// The current serializer is tried first. If it throws for any reason, the stream is
			// rewound and the same data is read again with a plain XmlSerializer, whose exceptions
			// reach the caller.
			try
			{
				config = ProfileSerializer.Deserialize(stream);
			}
			catch
			{
				stream.Position = pos;
				// Old deserialization method
				XmlSerializer ser = new XmlSerializer(typeof(ProfileConfig));
				config = (ProfileConfig)ser.Deserialize(stream);
			}

			// Entries are merged into the existing tables: nothing is cleared first, and a stored
			// entry overwrites one with the same keys. Categories whose attribute list is null or
			// empty are skipped.
			for (int i = 0; config.Categories != null && i < config.Categories.Length; i++)
			{
				if (config.Categories[i].Attributes == null || config.Categories[i].Attributes.Length == 0)
				{
					continue;
				}

				string categoryName = config.Categories[i].Name;

				for (int j = 0; j < config.Categories[i].Attributes.Length; j++)
				{
					for (int k = 0; k < config.Categories[i].Attributes[j].AttributeVisibilities.Length; k++)
					{
						AddAttribute(categoryName, config.Categories[i].Attributes[j].Name, config.Categories[i].Attributes[j].AttributeVisibilities[k].QueryContext, config.Categories[i].Attributes[j].AttributeVisibilities[k].Visibility);
					}
				}
			}

			for (int i = 0; config.Forms != null && i < config.Forms.Length; i++)
			{
				for (int j = 0; j < config.Forms[i].FormVisibilities.Length; j++)
				{
					AddForm(config.Forms[i].Name, config.Forms[i].FormVisibilities[j].FormContext, config.Forms[i].FormVisibilities[j].Visibility);
				}
			}

			for (int i = 0; config.Commands != null && i < config.Commands.Length; i++)
			{
				AddCommand(config.Commands[i].UniqueName, config.Commands[i].Visibility);
			}

			_Loading = false;
		}

		public void Save(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			// An unchanged profile leaves the stream untouched, so Save produces no output for a
			// profile that was only loaded.
			if (Dirty == false)
			{
				return;
			}

			ProfileConfig config = default(ProfileConfig);

			#region Refill commands

			// Each table is flattened back into the arrays ProfileConfig carries, the inverse of
			// the loops in Load.
			List<CommandVisibility> commandVisibilities = new List<CommandVisibility>();

			foreach (KeyValuePair<string, Visibility> kvpCommands in _Commands)
			{
				CommandVisibility commandVisibility = new CommandVisibility();
				commandVisibility.UniqueName = kvpCommands.Key;
				commandVisibility.Visibility = kvpCommands.Value;

				commandVisibilities.Add(commandVisibility);
			}

			#endregion

			#region Refill forms

			List<Form> forms = new List<Form>();

			foreach (KeyValuePair<string, Dictionary<FormContext, Visibility>> kvpForms in _Forms)
			{
				Form form = new Form();
				form.Name = kvpForms.Key;

				List<FormVisibility> formVisibilities = new List<FormVisibility>();
				foreach (KeyValuePair<FormContext, Visibility> kvpFormItems in kvpForms.Value)
				{
					FormVisibility formVisibility = new FormVisibility();
					formVisibility.FormContext = kvpFormItems.Key;
					formVisibility.Visibility = kvpFormItems.Value;

					formVisibilities.Add(formVisibility);
				}
				// A form whose context map is empty is still written, with an empty
				// FormVisibilities array.
				form.FormVisibilities = formVisibilities.ToArray();

				forms.Add(form);
			}

			#endregion

			#region Refill categories

			List<Category> categories = new List<Category>();

			foreach (KeyValuePair<string, Dictionary<string, Dictionary<AttributesQueryContext, Visibility>>> kvpCategories in _Attributes)
			{
				List<Attribute> attributes = new List<Attribute>();

				foreach (KeyValuePair<string, Dictionary<AttributesQueryContext, Visibility>> kvpAttributes in kvpCategories.Value)
				{
					List<AttributeVisibility> attributeVisibilities = new List<AttributeVisibility>();

					Attribute attribute = new Attribute();

					foreach (KeyValuePair<AttributesQueryContext, Visibility> kvpAttributeVisibilities in kvpAttributes.Value)
					{
						AttributeVisibility attributeVisibility = new AttributeVisibility();
						attributeVisibility.QueryContext = kvpAttributeVisibilities.Key;
						attributeVisibility.Visibility = kvpAttributeVisibilities.Value;

						attributeVisibilities.Add(attributeVisibility);
					}

					attribute.Name = kvpAttributes.Key;
					attribute.AttributeVisibilities = attributeVisibilities.ToArray();

					attributes.Add(attribute);
				}

				// Categories with no attributes are dropped, which Load would skip anyway.
				// Attributes with empty context maps are still written.
				if (attributes.Count != 0)
				{
					Category category = new Category();
					category.Name = kvpCategories.Key;
					category.Attributes = attributes.ToArray();

					categories.Add(category);
				}
			}

			#endregion

			config.Categories = categories.ToArray();
			config.Commands = commandVisibilities.ToArray();
			config.Forms = forms.ToArray();

			ProfileSerializer.Serialize(config, stream);
			// The flag is cleared only after Serialize returns, so a throwing serializer leaves
			// the profile marked dirty.
			_Dirty = false;
		}

		/// <summary>
		/// Creates the category and attribute levels on first use, then sets the visibility for the
		/// context. Adding the same triple twice keeps only the last visibility.
		/// </summary>
		public void AddAttribute(string catName, string attrName, AttributesQueryContext context, Visibility visibility)
		{
			Dictionary<string, Dictionary<AttributesQueryContext, Visibility>> categoryItem = null;
			if (_Attributes.TryGetValue(catName, out categoryItem) == false)
			{
				categoryItem = _Attributes[catName] = new Dictionary<string, Dictionary<AttributesQueryContext, Visibility>>();
			}

			Dictionary<AttributesQueryContext, Visibility> attributeItem = null;
			if (categoryItem.TryGetValue(attrName, out attributeItem) == false)
			{
				attributeItem = categoryItem[attrName] = new Dictionary<AttributesQueryContext, Visibility>();
			}

			attributeItem[context] = visibility;

			_Dirty = !_Loading;
		}
		/// <summary>
		/// The category name comes from the attribute's ParentCategory.
		/// </summary>
		public void AddAttribute(IAttributeDescriptionHolder attribute, AttributesQueryContext context, Visibility visibility)
		{
			AddAttribute(attribute.ParentCategory.Name, attribute.Name, context, visibility);
		}

		/// <summary>
		/// A missing category or attribute entry makes the call a no-op. Dirty changes only if an
		/// entry for the context existed and was removed.
		/// </summary>
		public void RemoveAttribute(string categoryName, string attributeName, AttributesQueryContext context)
		{
			Dictionary<string, Dictionary<AttributesQueryContext, Visibility>> categoryDescription = null;
			if (_Attributes.TryGetValue(categoryName, out categoryDescription) == false)
			{
				return;
			}

			Dictionary<AttributesQueryContext, Visibility> attributeDescription = null;
			if (categoryDescription.TryGetValue(attributeName, out attributeDescription) == false)
			{
				return;
			}
			if (attributeDescription.Count == 0)
			{
				categoryDescription.Remove(attributeName);
			}
			if (categoryDescription.Count == 0)
			{
				_Attributes.Remove(categoryName);
			}

			if (attributeDescription.Remove(context))
			{
				_Dirty = !_Loading;
			}
		}
		public void RemoveAttribute(IAttributeDescriptionHolder attribute, AttributesQueryContext context)
		{
			RemoveAttribute(attribute.ParentCategory.Name, attribute.Name, context);
		}

		/// <summary>
		/// Overwrites on repeat like AddAttribute, keyed by form name and the flag context exactly
		/// as given. Overlap between contexts is resolved only when querying.
		/// </summary>
		public void AddForm(string uniqName, FormContext context, Visibility visibility)
		{
			Dictionary<FormContext, Visibility> ctxItem = null;
			if (_Forms.TryGetValue(uniqName, out ctxItem) == false)
			{
				ctxItem = _Forms[uniqName] = new Dictionary<FormContext, Visibility>();
			}

			ctxItem[context] = visibility;

			_Dirty = !_Loading;
		}

		/// <summary>
		/// Removes only the entry stored under exactly this context value. An empty context map
		/// left behind stays in _Forms and is still saved.
		/// </summary>
		public void RemoveForm(string uniqName, FormContext context)
		{
			Dictionary<FormContext, Visibility> ctxItem = null;
			if (_Forms.TryGetValue(uniqName, out ctxItem) == false)
			{
				return;
			}

			if (ctxItem.Remove(context))
			{
				_Dirty = !_Loading;
			}
		}

		/// <summary>
		/// Overwrites any existing visibility for the name.
		/// </summary>
		public void AddCommand(string uniqName, Visibility visibility)
		{
			_Commands[uniqName] = visibility;

			_Dirty = !_Loading;
		}

		/// <summary>
		/// Dirty is set only when the name was present.
		/// </summary>
		public void RemoveCommand(string uniqName)
		{
			if (_Commands.Remove(uniqName))
			{
				_Dirty = !_Loading;
			}
		}

		/// <summary>
		/// Lists the category names that currently have an entry in the attribute table, taken from
		/// its keys.
		/// </summary>
		public string[] GetProfiledCategories()
		{
			return Sets.GetKeyArray(_Attributes);
		}
		/// <summary>
		/// Returns null, not an empty array, for a category with no entry, so callers must check
		/// for null.
		/// </summary>
		public string[] GetProfiledAttributes(string categoryName)
		{
			Dictionary<string, Dictionary<AttributesQueryContext, Visibility>> categoryAttributes = null;
			if (_Attributes.TryGetValue(categoryName, out categoryAttributes) == false)
			{
				return null;
			}

			return Sets.GetKeyArray(categoryAttributes);
		}
	}
}
