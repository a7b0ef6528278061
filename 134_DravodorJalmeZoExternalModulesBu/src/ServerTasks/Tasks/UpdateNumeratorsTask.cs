/*
 * Resets the Number of every Numerator object to 1 when the numerator dictionary has automatic
 * numerators switched on and its stored update date has been reached. TryUpdate reads the flag and
 * the date from the dictionary object; Execute then finds all numerators by category and writes
 * the new value in one SetProperties call. The stored update date itself is not changed here.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.Tasks
{
	using System;
	using System.Collections.Generic;


	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
	using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

	public class UpdateNumeratorsTask
	{
		ISession _Session;
		public UpdateNumeratorsTask(ISession session)
		{
			_Session = session;
		}

		/// <summary>
		/// Returns false when the properties are missing or either returned tag differs from the
		/// one asked for; index 0 must be the flag and index 1 the date, following the order of the
		/// request.
		/// </summary>
		bool TryUpdate()
		{
			DS.ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(NumeratorDictionary.Object.OID,
					new DS.TPropertyTag[] { 
						NumeratorDictionary.Attributes.AutomaticNumerators.Tag,
						NumeratorDictionary.Attributes.DateUpdateNumerators.Tag
					});

			if (properties == null)
				return false;

			if (!PropertyTag.Equals(properties[0].PropertyTag, NumeratorDictionary.Attributes.AutomaticNumerators.Tag) ||
				!PropertyTag.Equals(properties[1].PropertyTag, NumeratorDictionary.Attributes.DateUpdateNumerators.Tag))
				return false;

			bool automaticNumerators = properties[0].Value.GetbVal();
			// The stored value is a Windows file time; it is converted to UTC before being
			// compared with the session clock.
			DateTime dateUpdateNumerators = DateTime.FromFileTimeUtc(properties[1].Value.GettVal());

			// Both conditions are needed: with the flag on and a date already passed by the
			// session's UTC time it returns true, while a future date or the flag off returns
			// false.
			if (_Session.UTCTime >= dateUpdateNumerators && automaticNumerators)
				return true;

			return false;
		}

		internal void Execute()
		{
			TraceSources.Main.Instance.TraceInformation(Resource.StartingUpdateNumerators);

			if (!TryUpdate())
			{
				TraceSources.Main.Instance.TraceInformation(Resource.StartingUpdateNumerators);
				return;
			}

			int initalValue = 1;

			// Selects numerators by their category OID.
			DS.TableRestriction restriction = new TableRestrictionHelper(
					DS.resProperty.ConstVal,
					new PropertyRestrictionHelper(
						PropertyTags.ObjectCategoryOID,
						Numerator.Category.OID,
						DS.relopEQ.ConstVal)).GetTableRestriction();

			DS.OID[] numeratorsOIDs = _Session.ObjectDataManager.GetObjectsInContainers(null, restriction, new DS.SortOrderSet());

			List<DS.ObjectProperty[]> properties = new List<DS.ObjectProperty[]>();
			// Builds one single-property array per numerator, in the same order as numeratorsOIDs,
			// so SetProperties pairs each OID with its own array.
			for (int i = 0; i < numeratorsOIDs.Length; i++)
				properties.Add(new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(initalValue, Numerator.Attributes.Number.Tag) });

			TraceSources.Main.Instance.TraceInformation(Resource.StartingUpdateNumerators);

			// All numerators are reset in a single call rather than one call per object.
			_Session.ObjectDataManager.SetProperties(numeratorsOIDs, properties.ToArray());
			
			TraceSources.Main.Instance.TraceInformation(Resource.Update_numerators_succesed);
		}
	}
}
