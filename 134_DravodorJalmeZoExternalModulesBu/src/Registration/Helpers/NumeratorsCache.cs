/*
 * Keeps a lock-guarded in-memory map from department OID to category OID to the numerator info
 * found for that pair, filled lazily from the department's UsedNumerators table the first time a
 * pair is asked for. CheckNumerator, GetNumeratorForDocumentType and GetNumeratorOID all go
 * through _GetNumerator, so they share one cache, and a pair with no numerator is stored as null
 * so repeat lookups skip the query. GetDepartmentNumeratorByCategory queries the server directly
 * and neither reads nor fills the cache. ClearNumeratorCache empties the whole map, so the next
 * lookup for any pair queries again.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers
{
	using System;
	using System.Collections.Generic;

	using DS;
	using ApplicationServer.Converters.Restrictions;
	using ApplicationServer.ObjectDataManagment;
	using ApplicationServer.ObjectDataManagment.Schema;
	using ApplicationServer.ObjectDataManagment.Categories;
	using TemplateLibrary;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

	using DocPropTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes;
	using RegRecordTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes;
	using NumberingForCatTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes;
	using NumeratorTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Attributes;
	using DepartmentsTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Attributes;
	using DepartmentTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Department.Attributes;
	using PriorityNumberTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PriorityNumber.Attributes;

	class NumeratorsCache : Disposable, INumeratorsCache, INumeratorCacheNotificator
	{
		IObjectDataManager _Obj;
		INumeratorACLValidator _NumeratorACLValidator;

		/// <summary>
		/// One lock guards every read and fill of _CacheNumerator, including the server queries and
		/// ACL check made on a miss, so concurrent callers wait for each other's queries to finish.
		/// </summary>
		object _LockRoot = new object();
		/// <summary>
		/// Словарь, по департаментам, содержащий словарь нумераторов по категориям.
		/// </summary>
		Dictionary<OID, Dictionary<OID, NumeratorInfo>> _CacheNumerator = 
		   		    new Dictionary<OID, Dictionary<OID, NumeratorInfo>>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

		
		/// <summary>
		/// The object data manager is taken from the session once, so a null session fails here
		/// with NullReferenceException, while a null validator raises ArgumentNullException.
		/// </summary>
		public NumeratorsCache(ApplicationServer.ISession session, INumeratorACLValidator numeratorACLValidator)
		{
			_Obj = session.ObjectDataManager;
			_NumeratorACLValidator = numeratorACLValidator ?? 
									throw new ArgumentNullException(nameof(numeratorACLValidator));
		}
		/// <summary>
		/// Goes through the cache, so it can throw just as _GetNumerator does: when more than one
		/// numerator matches, or when the ACL check rejects the numerator.
		/// </summary>
		public bool CheckNumerator(OID depOID, OID categoryOID)
		{
			return !GetNumeratorOID(depOID, categoryOID).IsEmptyOrUnspecified();
		}

		public NumeratorInfo GetNumeratorForDocumentType(OID departmentID, OID categoryID)
		{
			return _GetNumerator(departmentID, categoryID);
		}

		/// <summary>
		/// Возвращает ID нумератора в департаменте, для указанной категории.
		/// </summary>
		/// <param name="depOID"></param>
		/// <param name="categoryOID"></param>
		/// <returns>ID нумератора</returns>
		NumeratorInfo _GetNumerator(OID depOID, OID categoryOID)
		{
			lock (_LockRoot)
			{
				//Достаем из кэша нумераторы департмента
				Dictionary<OID, NumeratorInfo> numerators;
				// A department seen for the first time gets its empty inner dictionary stored
				// before any query runs, so it stays in the cache even if the query below throws.
				if (!_CacheNumerator.TryGetValue(depOID, out numerators))
				{
					numerators = new Dictionary<OID, NumeratorInfo>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
					_CacheNumerator[depOID] = numerators;
				}

				// Из нумераторов департамента достаем ID нумератора, который может нумеровать указанный тип документов
				NumeratorInfo numeratortInfo;
				// TryGetValue also succeeds for a stored null, so a pair already found to have no
				// numerator returns null at once, with no query, until ClearNumeratorCache is
				// called.
				if (!numerators.TryGetValue(categoryOID, out numeratortInfo)) // если его нет в кэше
				{
					//Производим выборку
					OID[] resNumerators = _Obj.GetChildren
						(new[] { depOID }, new[] { DepartmentTag.UsedNumerators.Tag },
						//ограничение по таблице
						new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
						{
							//включенность
							new PropertyRestrictionHelper(NumberingForCatTag.TurnedOn.Tag, true, DS.relopEQ.ConstVal),
							//категория
							new PropertyRestrictionHelper(NumberingForCatTag.DocumentsTypes.Tag, categoryOID, DS.relopEQ.ConstVal)
						}).GetTableRestriction());

					// Two or more turned-on rows for one category count as an error; nothing is
					// stored for the category, so every later call queries again and throws again.
					if (resNumerators.Length > 1)
					{
						throw new Exception(String.Format(Resources.MORE_NUMERATORS_THEN_ONE, _Obj.GetObjectDisplayName(categoryOID)));
					}
					else if (resNumerators.Length > 0)
					{
						OID numerator = resNumerators[0];

						// The ACL check runs only on a cache miss: later hits for the same pair
						// return the cached info without checking again, and if the check throws,
						// nothing is cached.
						_NumeratorACLValidator.ValidateACL(numerator);

						// Если нумератор найден, получаем его свойства
						var strNumeratorOID = numerator.ToStringRepresentation();
						string name = strNumeratorOID; // по умолчанию используем строковое представление OID
						string pattern = null;

						// Results are read by position, index 0 for DisplayName and index 1 for
						// Pattern, and each is used only when it carries the tag that was asked
						// for; otherwise the name keeps the OID string and the pattern stays null.
						var props = _Obj.GetProperties(numerator, 
							new[] { PropertyTags.DisplayName, NumberingForCatTag.Pattern.Tag });
						if (props != null)
						{
							if (props[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
								name = props[0].Value.GetstrVal();
							if (props[1].PropertyTag.IsEquals(NumberingForCatTag.Pattern.Tag))
								pattern = props[1].Value.GetstrVal();
						}

						numeratortInfo = new NumeratorInfo { ID = numerator, Name = name, Pattern = pattern };
						numerators[categoryOID] = numeratortInfo; // и сохраняем в кэш
					}
					else
					{
						// Caches the miss so that GetNumeratorOID returns Unspecified for this
						// pair and CheckNumerator returns false.
						numerators[categoryOID] = null;
					}
				}

				return numeratortInfo;
			}
		}

		public OID GetNumeratorOID(OID depOID, OID categoryOID)
		{
			var ni = _GetNumerator(depOID, categoryOID);
			return ni == null ? ApplicationServer.Converters.OID.Unspecified : ni.ID;
		}

		/// <summary>
		/// Returns the departments in AllDepartments whose UsedNumerators table has a row with this
		/// category and TurnedOn equal to true; the result is not cached and no lock is taken.
		/// </summary>
		public OID[] GetDepartmentNumeratorByCategory(OID categoryOID)
		{
			return _Obj.GetChildren(
				new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID },
				new TPropertyTag[] { DepartmentsTag.AllDepartments.Tag },
				//в качестве фильтра по департаментам используем restriction его табличного свойства UsedNumerators
				new TableRestrictionHelper(DS.resSubRestriction.ConstVal, new IRestrictionHelper[]
				{
					new SubRestrictionHelper(DepartmentTag.UsedNumerators.Tag, 
						//ограничение на таблицу UsedNumerators, фильтруем по категории
						new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]{
							new TableRestrictionHelper(DS.resProperty.ConstVal, new IRestrictionHelper[]{
									new PropertyRestrictionHelper(NumberingForCatTag.DocumentsTypes.Tag, categoryOID, DS.relopEQ.ConstVal)}
								),
							new TableRestrictionHelper(DS.resProperty.ConstVal, new IRestrictionHelper[]{
									new PropertyRestrictionHelper(NumberingForCatTag.TurnedOn.Tag, true, DS.relopEQ.ConstVal)}
								),
							}).GetTableRestriction()
						)
				}).GetTableRestriction());
		}
		public void ClearNumeratorCache()
		{
			// Takes the same lock as _GetNumerator, so a clear never runs while a lookup is
			// filling the map.
			lock (_LockRoot)
			{
				_CacheNumerator.Clear();
			}
		}
	}
}
