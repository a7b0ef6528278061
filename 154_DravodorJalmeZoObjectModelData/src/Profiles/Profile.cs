/*
 * Holds per-user visibility settings for category attributes, forms and commands in three nested
 * dictionaries keyed by name, answers visibility queries from them, and persists them through
 * ProfileConfig. Load fills the dictionaries through the same Add methods that callers use, with a
 * loading flag so that filling does not mark the profile changed. Save writes only when an Add or
 * Remove call has changed the profile since the last save. Each query returns one Visibility per
 * requested name, in request order, with a fallback value for names the profile does not mention.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.ObjectModel.Data.Profiles
{
	public class Profile : IConfigurationProvider, IPersistStream, IProfile
	{

		/// <summary>
		/// Category name, then attribute name, then query context, maps to a visibility;
		/// RemoveAttribute deletes inner dictionaries once they become empty.
		/// </summary>
		private Dictionary<string, Dictionary<string, Dictionary<AttributesQueryContext, Visibility>>> _Attributes = new Dictionary<string, Dictionary<string, Dictionary<AttributesQueryContext, Visibility>>>();
		/// <summary>
		/// Form unique name maps to per-context visibilities; the FormContext keys are matched by
		/// bitwise AND in IsFormDisplayable.
		/// </summary>
		private Dictionary<string, Dictionary<FormContext, Visibility>> _Forms = new Dictionary<string, Dictionary<FormContext, Visibility>>();
		private Dictionary<string, Visibility> _Commands = new Dictionary<string, Visibility>();

		/// <summary>
		/// Set by the Add and Remove methods outside of Load and cleared by Save; Save skips
		/// writing while it is false.
		/// </summary>
		private bool _Dirty = false;
		/// <summary>
		/// True only while Load runs, so the Add calls it makes set _Dirty to false.
		/// </summary>
		private bool _Loading = false;

		/// <summary>
		/// When true, IsAttributesDisplayable first hides attributes described as hidden and three
		/// schema attributes in given contexts, before profile entries are applied.
		/// </summary>
		public bool AutoHideContainers { get; set; }

		#region IConfigurationProvider Members

		public string UniqName { get { return "Config automatically made from user profile"; } }

		public Visibility[] IsAttributesDisplayable(AttributesQueryContext attributesContext, ICategoryDescriptionHolder category, params IAttributeDescriptionHolder[] attributes)
		{
			// Entries set by neither pass keep the default enum value.
			Visibility[] results = new Visibility[attributes.Length];

			//if need to hide hidden containers
			if (AutoHideContainers)
			{
				//getting description of attributes
				var description = category.Session.CategoriesManager.GetAttributesDescription2(attributes);


				// The description array is read with the same index as attributes, so the two are
				// expected to line up one to one.
				for (int i = 0; i < description.Length; i++)
				{
					var tag = attributes[i].Tag;

					//hide if attribute is hidden
					if (description[i].Hidden)
					{
						// Hidden is expressed as the negated value of Visible.
						results[i] = (Visibility)(-(int)Visibility.Visible);

						// A single hidden attribute is returned at once, so no profile entry can
						// make it visible again; with two or more attributes the loop goes on and
						// the profile pass below may overwrite the hidden value.
						if (description.Length == 1)
						{
							return results;
						}
					}
					else
					{
						// The folder Documents attribute, and below it the publication Access
						// attribute, is hidden only in the Contents context.
						if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag)
							&& attributesContext == AttributesQueryContext.Contents)
							results[i] = (Visibility)(-(int)Visibility.Visible);

						if (
							Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Publication.BasePublication.Attributes.Access.Tag)
							&& attributesContext == AttributesQueryContext.Contents)
							results[i] = (Visibility)(-(int)Visibility.Visible);

						// The folder Folders attribute is hidden in the Hierarchy context, except
						// for the category whose Id is the categories-storage OID.
						if (
							Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag)
							&& attributesContext == AttributesQueryContext.Hierarchy)
						{
							if (category == null || !Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(category.Id, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoriesStorageOID))
								results[i] = (Visibility)(-(int)Visibility.Visible);
						}
					}
				}
			}

			// Second pass: an entry stored for this category, attribute and context replaces
			// whatever the first pass produced; without an entry the earlier value stays.
			for (int i = 0; i < attributes.Length; i++)
			{
				Dictionary<string, Dictionary<AttributesQueryContext, Visibility>> attributesCollection = null;
				if (_Attributes.TryGetValue(category.Name, out attributesCollection))
				{
					Dictionary<AttributesQueryContext, Visibility> contexts = null;
					Visibility vis;
					if (attributesCollection.TryGetValue(attributes[i].Name, out contexts))
						if (contexts.TryGetValue(attributesContext, out vis))
							results[i] = vis;
				}
			}
			return results;
		}

		/// <summary>
		/// An unknown form name gives Ignore; otherwise the result starts at Ignore and adds the
		/// value of every stored context that shares at least one flag bit with formContext. For
		/// example, with entries for contexts X and X|Y, a query for Y adds only the X|Y entry's
		/// value.
		/// </summary>
		public Visibility[] IsFormDisplayable(FormContext formContext, params string[] uniqNames)
		{
			Visibility[] results = new Visibility[uniqNames.Length];
			for (int i = 0; i < uniqNames.Length; i++)
			{
				Dictionary<FormContext, Visibility> formsCollection = null;
				if (!_Forms.TryGetValue(uniqNames[i], out formsCollection))
					results[i] = Visibility.Ignore;
				else
				{
					Visibility vis = Visibility.Ignore;
					foreach (KeyValuePair<FormContext, Visibility> pair in formsCollection)
					{
						if ((pair.Key & formContext) != 0)
							vis += (int)pair.Value;
					}
						results[i] = vis;
				}
			}
			return results;
		}

		/// <summary>
		/// Looks each name up in _Commands and returns its stored visibility, or Ignore when the
		/// name has no entry.
		/// </summary>
		public Visibility[] IsCommandsDisplayable(params string[] uniqNames)
		{
			Visibility[] results = new Visibility[uniqNames.Length];
			for (int i = 0; i < uniqNames.Length; i++)
			{
				Visibility vis;
				if (!_Commands.TryGetValue(uniqNames[i], out vis))
					results[i] = Visibility.Ignore;
				else
				{
					results[i] = vis;
				}
			}
			return results;
		}

		#endregion

		#region IPersistStream Members

		public bool Dirty { get { return _Dirty; } }

		/// <summary>
		/// Entries are added on top of any already held, because the dictionaries are not cleared
		/// first; a later value for the same key replaces the earlier one.
		/// </summary>
		public void Load(Stream stream)
		{
			if (stream == null) throw new ArgumentNullException("stream");
			_Loading = true;

			ProfileConfig config;

			#region try fast serialization

			// The position is saved so the XML attempt can reread from the same point, which needs
			// a seekable stream.
			long position = stream.Position;
			try
			{
				// Any exception here leads to the XML attempt, including a SerializationException
				// raised by ProfileSerializer's binder for an unexpected type.
				config = ProfileSerializer.Deserialize(stream);
			}
			catch
			{
				#region if it has been failed then try slow serilization

				stream.Position = position;
				config = (ProfileConfig)(new System.Xml.Serialization.XmlSerializer(typeof(ProfileConfig))).Deserialize(stream);

				#endregion
			}

			#endregion

			#region fill config

			if (config.Categories != null)
			{
				for (int i = 0; i< config.Categories.Length; i++)
				{
					// Categories without attributes add nothing.
					if (config.Categories[i].Attributes == null || config.Categories[i].Attributes.Length == 0) continue;
					string catName = config.Categories[i].Name;
					for (int j = 0; j < config.Categories[i].Attributes.Length; j++)
					{
						for (int k = 0; k < config.Categories[i].Attributes[j].AttributeVisibilities.Length; k++)
							this.AddAttribute(catName, config.Categories[i].Attributes[j].Name, config.Categories[i].Attributes[j].AttributeVisibilities[k].QueryContext, config.Categories[i].Attributes[j].AttributeVisibilities[k].Visibility);
					}
				}
			}


			if (config.Forms != null)
				for (int i = 0; i < config.Forms.Length; i++)
				{
					for (int j = 0; j < config.Forms[i].FormVisibilities.Length; j++)
						this.AddForm(config.Forms[i].Name, config.Forms[i].FormVisibilities[j].FormContext, config.Forms[i].FormVisibilities[j].Visibility);
				}
			if (config.Commands != null)
				for (int i = 0; i < config.Commands.Length; i++)
				{
					this.AddCommand(config.Commands[i].UniqueName, config.Commands[i].Visibility);
				}

			#endregion

			// Cleared only when loading finishes normally; Add calls after this point mark the
			// profile dirty again.
			_Loading = false;
		}

		/// <summary>
		/// Writes only the binary format, so data read through the XML fallback is saved back in
		/// binary the next time the profile is dirty.
		/// </summary>
		public void Save(Stream stream)
		{
			if (stream == null) throw new ArgumentNullException("stream");
			// Returns without touching the stream when nothing has changed since the last Load or
			// Save.
			if (!Dirty) return;

			ProfileConfig config =  new ProfileConfig();

			#region converting data

			List<CommandVisibility> commands = new List<CommandVisibility>();
			List<Form> forms = new List<Form>();
			List<Category> categories = new List<Category>();

			foreach (KeyValuePair<string, Dictionary<string, Dictionary<AttributesQueryContext, Visibility>>> attrCategory in _Attributes)
			{
				List<Attribute> attributes = new List<Attribute>();
				foreach (KeyValuePair<string, Dictionary<AttributesQueryContext, Visibility>> attr in attrCategory.Value)
				{
					List<AttributeVisibility> visibilities = new List<AttributeVisibility>();
					Attribute attribute = new Attribute();
					foreach (KeyValuePair<AttributesQueryContext, Visibility> attVis in attr.Value)
					{
						AttributeVisibility visibility = new AttributeVisibility();
						visibility.QueryContext = attVis.Key;
						visibility.Visibility = attVis.Value;

						visibilities.Add(visibility);
					}
					attribute.Name = attr.Key;
					attribute.AttributeVisibilities =  visibilities.ToArray();
					attributes.Add(attribute);
				}
				// A category whose inner dictionary is empty is left out of the output.
				if (attributes.Count != 0)
				{
					Category category = new Category();
					category.Name = attrCategory.Key;
					category.Attributes = attributes.ToArray();
					categories.Add(category);
				}
			}

			// Forms are written even after all their contexts are removed, because RemoveForm
			// keeps the empty inner dictionary.
			foreach (KeyValuePair<string, Dictionary<FormContext, Visibility>> form in _Forms)
			{
				Form f = new Form();
				f.Name = form.Key;
				List<FormVisibility> formVisibilities = new List<FormVisibility>();
				foreach (KeyValuePair<FormContext, Visibility> fv in form.Value)
				{
					FormVisibility visibility = new FormVisibility();
					visibility.FormContext = fv.Key;
					visibility.Visibility = fv.Value;
					formVisibilities.Add(visibility);
				}

				f.FormVisibilities = formVisibilities.ToArray();
				forms.Add(f);
			}



			foreach (KeyValuePair<string, Visibility> com in _Commands)
			{
				CommandVisibility command = new CommandVisibility();
				command.UniqueName = com.Key;
				command.Visibility = com.Value;
				commands.Add(command);
			}



			config.Categories = categories.ToArray();
			config.Commands = commands.ToArray();
			config.Forms = forms.ToArray();

			#endregion

			ProfileSerializer.Serialize(config, stream);
			// Cleared only after serialization succeeds, so a failed write leaves the profile
			// dirty.
			_Dirty = false;
		}

		#endregion

		#region IProfile Members

		/// <summary>
		/// Creates the category and attribute levels on demand and overwrites any visibility
		/// already stored for the same context.
		/// </summary>
		public void AddAttribute(string catName, string attrName, AttributesQueryContext context, Visibility visibility)
		{	
			Dictionary<string, Dictionary<AttributesQueryContext, Visibility>> attributesCollection = null;
			if (!_Attributes.TryGetValue(catName, out attributesCollection))
			{
				attributesCollection = _Attributes[catName] = new Dictionary<string, Dictionary<AttributesQueryContext, Visibility>>();
			}
			
			Dictionary<AttributesQueryContext, Visibility> contexts = null;
			if (!attributesCollection.TryGetValue(attrName, out contexts))
			{
				contexts = attributesCollection[attrName] = new Dictionary<AttributesQueryContext, Visibility>();
			}

			contexts[context] = visibility;
			// During Load this resets the flag to false instead of leaving it unchanged.
			_Dirty = !_Loading;
		}

		/// <summary>
		/// Uses the attribute's parent category name as the category key.
		/// </summary>
		public void AddAttribute(IAttributeDescriptionHolder attribute, AttributesQueryContext context, Visibility visibility)
		{
			this.AddAttribute(attribute.ParentCategory.Name, attribute.Name, context, visibility);
		}

		/// <summary>
		/// Returns quietly for an unknown category or attribute, prunes levels left empty, and
		/// marks the profile dirty only when an entry was actually removed.
		/// </summary>
		public void RemoveAttribute(string categoryName, string attributeName, AttributesQueryContext context)
		{
			Dictionary<string, Dictionary<AttributesQueryContext, Visibility>> attributesCollection = null;
			if (!_Attributes.TryGetValue(categoryName, out attributesCollection))
			{
				return;
			}

			Dictionary<AttributesQueryContext, Visibility> contexts = null;
			if (!attributesCollection.TryGetValue(attributeName, out contexts))
			{
				return;
			}

			bool removed = contexts.Remove(context);

			if (contexts.Count == 0)
				attributesCollection.Remove(attributeName);
			if (attributesCollection.Count == 0)
				_Attributes.Remove(categoryName);

			if (removed)
				_Dirty = !_Loading;
		}

		public void RemoveAttribute(IAttributeDescriptionHolder attribute, AttributesQueryContext context)
		{
			this.RemoveAttribute(attribute.ParentCategory.Name, attribute.Name, context);
		}

		public void AddForm(string uniqName, FormContext context, Visibility visibility)
		{
			Dictionary<FormContext, Visibility> formsCollection = null;
			if (!_Forms.TryGetValue(uniqName, out formsCollection))
			{
				formsCollection = _Forms[uniqName] = new Dictionary<FormContext, Visibility>();
			}
			formsCollection[context] = visibility;
			_Dirty = !_Loading;
		}

		/// <summary>
		/// Removes one context entry but keeps the form's dictionary even when it becomes empty.
		/// </summary>
		public void RemoveForm(string uniqName, FormContext context)
		{
			Dictionary<FormContext, Visibility> formsCollection = null;
			if (!_Forms.TryGetValue(uniqName, out formsCollection))
			{
				return;
			}
			if (formsCollection.Remove(context))
				_Dirty = !_Loading;
		}

		public void AddCommand(string uniqName, Visibility visibility)
		{
			_Commands[uniqName] = visibility;
			_Dirty = !_Loading;
		}

		public void RemoveCommand(string uniqName)
		{
			if (_Commands.Remove(uniqName))
				_Dirty = !_Loading;
		}

		/// <summary>
		/// Each listed category holds at least one attribute entry, since empty levels are never
		/// created or are pruned on removal.
		/// </summary>
		public string[] GetProfiledCategories()
		{
			return Sets.GetKeyArray<string, Dictionary<string, Dictionary<AttributesQueryContext, Visibility>>>(_Attributes);
		}

		/// <summary>
		/// Returns null, not an empty array, when the category has no entries.
		/// </summary>
		public string[] GetProfiledAttributes(string categoryName)
		{
			Dictionary<string, Dictionary<AttributesQueryContext, Visibility>> attribs = null;
			if (!_Attributes.TryGetValue(categoryName, out attribs))
				return null;
			return Sets.GetKeyArray<string, Dictionary<AttributesQueryContext, Visibility>>(attribs);
		}

		#endregion
	}
}
