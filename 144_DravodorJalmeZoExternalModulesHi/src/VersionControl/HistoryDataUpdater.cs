/*
 * Migrates History data from older storage layouts in two steps. `PrepareUpdate` reads the old
 * global Enabled flag and the Enabled flag of every category, then deletes nested objects and a
 * fixed list of obsolete objects. `DataToUpdate` carries what was read to `Update`. `Update`
 * writes the flag into the current settings object, links enabled categories under the document
 * category and then always runs the version updater. `PrepareUpdate` returns null when none of the
 * three History categories exists, and `Update` then only runs the version updater.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.History.TraceSources;


namespace Dravodor.JalmeZo.ExternalModules.History.VersionControl
{
	internal class HistoryDataUpdater
	{
		private const string _EventCategoryName = "JalmeZo.Audit.History.Event";
		private const string _EventTypeDictionaryCategoryName = "JalmeZo.Audit.History.Event type dictionary";
		private const string _EventTypeCategoryName = "JalmeZo.Audit.History.Event type";
		private const int _FinalVersion = 1;

		/// <summary>
		/// Only the entries that `GetExistance` reports as present are deleted, so absent objects
		/// cause no failure.
		/// </summary>
		private static readonly DS.OID[] _UnnecessaryOIDs =
		{
			OID.FromString("000000044C141087C6A64895B23FD8EB6E234513"), //ispDeskServiceMenu
			OID.FromString("000000004C141087C6A64895B23FD8EB6E234513"), // opsDeskServiceMenu
			OID.FromString("0000000424AE8C09A4CE4E32B5E2B38E9941A6A6"), // openSearchSelectionForElectronicDocumentMenu
			OID.FromString("00000004441B3D8694E34F19B8C30DDB26F8AD5E"), // opensDeskSettings
			OID.FromString("000000042B3F919676F440E5A8166F6F2CFA948C"), // ispDeskSettings
			OID.FromString("000000002B3F919676F440E5A8166F6F2CFA948C"), // opsDeskSettings
			OID.FromString("0000000444001DE034D846C0A1922B3FA5A672A1"), // opensDeskSettings
			OID.FromString("00C709CC3928CFDB59B1ABB105D39F1F617C8D2B"), // CorrectPasswordProcedureRestrictions
			OID.FromString("0000000022C66146656640A889FC7BE525BF14B7")	// opsDeskSettings/00 General/
		};

		/// <summary>
		/// This OID also appears in `_UnnecessaryOIDs`; `PrepareUpdate` reads its Enabled value
		/// before that deletion runs.
		/// </summary>
		private static readonly DS.OID _OldGlobalSettingsOID = OID.FromString("0000000022C66146656640A889FC7BE525BF14B7");
		private static readonly DS.OID _OldSettingsCategoryOID = OID.FromString("00000004DDCFFFB9D7F646BEADAF1BD19B98CF18");

		public class DataToUpdate
		{
			public List<DS.OID> HistoriedCategoryOIDs = new List<DS.OID>();
			/// <summary>
			/// It stays null unless the old property's discriminator is 11, and null makes `Update`
			/// leave the current global setting untouched.
			/// </summary>
			public bool? HistoryEnabled = null;

			public DataToUpdate(DS.ObjectProperty historyEnabledProperty, DS.OID[] categoryOIDs, DS.ObjectProperty[][] historyRunningProperties)
			{
				if (historyEnabledProperty.Value.Discriminator == 11)
				{
					HistoryEnabled = historyEnabledProperty.Value.GetbVal();
				}

				// This assumes `historyRunningProperties` is aligned index by index with
				// `categoryOIDs` and that each row holds at least one property, the single
				// requested tag.
				for (int i = 0; i < categoryOIDs.Length; ++i)
				{
					if (historyRunningProperties[i][0].Value.Discriminator == 11 && historyRunningProperties[i][0].Value.GetbVal())
					{
						HistoriedCategoryOIDs.Add(categoryOIDs[i]);
					}
				}
			}
		}

		public static DataToUpdate PrepareUpdate(SessionHolder sessionHolder)
		{
			// One OID comes back per requested name; the loop below drops unspecified entries.
			DS.OID[] oids = sessionHolder.CategoryManager.FindCategories(new string[]{_EventCategoryName, _EventTypeDictionaryCategoryName, _EventTypeCategoryName});

			List<DS.OID> oidsList = new List<DS.OID>();
			for (int i = 0; i < oids.Length; ++i)
			{
				if (!OID.IsUnspecified(oids[i]))
				{
					oidsList.Add(oids[i]);
				}
			}

			// No found category means no cleanup and no captured data.
			if (oidsList.Count == 0)
			{
				return null;
			}

			// Проверка на версии 2.0.0, 3.3.0, 4.3.0, когда создавали вложенные категории
			DS.OID[] nestedOIDs = sessionHolder.ObjectDataManager.GetParents(oidsList.ToArray(), new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID }, default(DS.TableRestriction), true, true);
			// An empty result skips the delete call.
			if (nestedOIDs.Length != 0)
			{
				sessionHolder.ObjectDataManager.DeleteObjects(nestedOIDs);
			}

			// Проверка на версии <= 4.2.0, когда глобальные настройки были с OID = OldGlobalSettingsOID
			DS.ObjectProperty historyEnabledProperty = sessionHolder.ObjectDataManager.GetProperties(_OldGlobalSettingsOID, new DS.TPropertyTag[] { Schema.Settings.Attributes.Enabled.Tag })[0];

            // The flags are aligned with `_UnnecessaryOIDs`. This runs after the old global
            // Enabled value is read, so that value survives the deletion of its object.
            bool[] checks = sessionHolder.ObjectDataManager.GetExistance(_UnnecessaryOIDs);

            List<DS.OID> unnecessaryObjects = new List<DS.OID>(_UnnecessaryOIDs.Length);
            for (int i = 0; i < checks.Length; i++)
            {
                if (checks[i])
                {
                    unnecessaryObjects.Add(_UnnecessaryOIDs[i]);
                }
            }

            if (unnecessaryObjects.Count > 0)
            {
                sessionHolder.ObjectDataManager.DeleteObjects(unnecessaryObjects.ToArray());
            }

			// All categories are read again after the deletions, not only the three found above,
			// and their Enabled properties are fetched in one call with rows aligned to `oids`.
			oids = sessionHolder.CategoryManager.Categories;
			DS.ObjectProperty[][] historyRunningProperties = sessionHolder.ObjectDataManager.GetProperties(oids, new DS.TPropertyTag[] { Schema.Settings.Attributes.Enabled.Tag });

			return new DataToUpdate(historyEnabledProperty, oids, historyRunningProperties);
		}

		public static void Update(SessionHolder ssh, DataToUpdate dataToUpdate, string serverInstanceName)
		{
			if (dataToUpdate != null)
			{
				if (dataToUpdate.HistoryEnabled != null)
				{
					// Runs only when a value was captured, so a null flag never overwrites the
					// current setting.
					ssh.ObjectDataManager.SetProperties(Schema.Settings.Object.OID, new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(dataToUpdate.HistoryEnabled.Value, Schema.Settings.Attributes.Enabled.Tag) }); // записали состояние истории в изменённые глобальные настройки
				}

				if (dataToUpdate.HistoriedCategoryOIDs.Count != 0)
				{
					// A single one-element parent array is built once and reused for every
					// category.
					DS.OID[] oids = new DS.OID[] { Schema.Document.Category.OID };

					for (int i = 0; i < dataToUpdate.HistoriedCategoryOIDs.Count; ++i)
					{
						ssh.CategoryManager.AppendParentCategories(dataToUpdate.HistoriedCategoryOIDs[i], oids); // перевели категории в запущенное состояние
					}
				}
			}

			// This runs even when `dataToUpdate` is null. The framework `VersionUpdater` receives
			// this module's own `VersionUpdater`, which has the same simple name in another
			// namespace.
			Dravodor.JalmeZo.ApplicationServer.VersionControl.VersionUpdater vu = new Dravodor.JalmeZo.ApplicationServer.VersionControl.VersionUpdater(ssh.Session, new VersionUpdater(ssh, serverInstanceName));
			vu.StartUpdate();
        }
	}
}
