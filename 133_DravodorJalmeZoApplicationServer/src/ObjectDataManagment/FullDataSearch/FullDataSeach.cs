/*
 * Makes sure the full data search settings object exists, and wraps a full data search tag
 * collection so that non-administrative sessions can only read it. DataValidator can only be used
 * through its static Validate, which builds the settings object's expected definition (parent,
 * hierarchy tag, category and display name) and hands it to a validator from the session's object
 * data manager. FullDataSearchTagsCollection forwards Tags and Contains to the inner collection
 * unchanged. AddRange and Remove throw before reaching it when the session is non-administrative.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Configuration;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.FullDataSearch
{
	class DataValidator
	{
		ISession _Session;
		IObjectDataManager _ObjectDataManager;

		/// <summary>
		/// Private, so a session is bound only for the single run started by the static Validate.
		/// </summary>
		DataValidator(ISession session)
		{
			_Session = session;
			_ObjectDataManager = _Session.ObjectDataManager;

		}

		void _Validate()
		{
			// The validator is disposed when the block ends, including when Validate throws.
			using (IValidator _Validator = _ObjectDataManager.CreateDataValidator())
			{
				// One object is declared: the settings object under the system dictionaries, in
				// the object hierarchy, with the settings category and the localized display name.
				_Validator.AddValidatableObjects(new[] {
					new ObjectData(Objects.SystemDictionariesOID ,PropertyTags.ObjectHierarchy ,Objects.FullDataSearchSettingsOID, Schema.Categories.FullDataSearchSettingsOID,
						new[]
						{
							ObjectPropertyBuilder.Create(Resources.SettingsObjectDisplayName, PropertyTags.DisplayName),
						}),
				});

				_Validator.Validate();
			}
		}

		public static void Validate(ISession session)
		{
			new DataValidator(session)._Validate();
		}
	}
	[Serializable]
	public class FullDataSearchTagsCollection : MarshalByRefObject, IFullDataSearchTagsCollection, ICloneable
	{
		private IFullDataSearchTagsCollection _FullDataSearchTagsCollection;
		/// <summary>
		/// Fixed at construction, so one wrapper instance is either always read-only or never.
		/// </summary>
		private bool _NonAdministrativeSession;

		public FullDataSearchTagsCollection(IFullDataSearchTagsCollection fullDataSearchTagsCollection, bool nonAdministrativeSession)
		{
			_FullDataSearchTagsCollection = fullDataSearchTagsCollection;
			_NonAdministrativeSession = nonAdministrativeSession;
		}

		public TPropertyTag[] Tags
		{
			get { return _FullDataSearchTagsCollection.Tags; }
		}

		public void AddRange(params TPropertyTag[] tags)
		{
			// Checked before delegating, so a non-administrative caller leaves the inner
			// collection untouched.
			if (_NonAdministrativeSession)
				throw new InvalidOperationException(FullDataSearch.Resources.NonAdministrativeException);
			_FullDataSearchTagsCollection.AddRange(tags);
		}

		public void Remove(TPropertyTag tag)
		{
			if (_NonAdministrativeSession)
				throw new InvalidOperationException(FullDataSearch.Resources.NonAdministrativeException);
			_FullDataSearchTagsCollection.Remove(tag);
		}

		public bool Contains(TPropertyTag tag)
		{
			return _FullDataSearchTagsCollection.Contains(tag);
		}

		/// <summary>
		/// Returns the inner collection's own clone, not a new wrapper, and the cast throws
		/// InvalidCastException if that collection is not ICloneable.
		/// </summary>
		public object Clone()
		{
			return ((ICloneable)_FullDataSearchTagsCollection).Clone();
		}
	}
}
