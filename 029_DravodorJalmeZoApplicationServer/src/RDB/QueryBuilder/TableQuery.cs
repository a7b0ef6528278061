/*
 * Turns a table restriction tree and a sort order set into SQL text for an object store whose
 * property values sit in per-type tables keyed by OBJECTS_ID, TAGID and OBJECTS_USER_ID. The
 * constructor does all the building. It fills four builders: _FromClause and _WhereClause for sort
 * joins, _WhereRestrictClause for the restriction and _OrderClause for ordering. The public Query
 * and Get methods then splice a select template taken from the query builder site in front of
 * those clauses. Each user OID written into the SQL is recorded in UserOIDToUserID and written as
 * a placeholder. _BuildQuery swaps each placeholder for the value stored under that key just
 * before it joins the text, so any values must be set in the dictionary between construction and
 * the first query call.
 */
using System;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.QueryBuilder
{
	public partial class TableQuery
	{
		#region Constructor

		/// <summary>
		/// Sort tags are normalized before anything else, so both sort builders see only 8-bit
		/// string tags. The restriction is then built, and only after that is the sort form chosen.
		/// The order matters because _BuildRestriction can rewrite the top-level restriction
		/// through its ref parameter, which unwraps a top comment wrapper and drops comment
		/// elements, and _IsRestrictWOR then inspects that rewritten form.
		/// </summary>
		public TableQuery ( DS.TableRestriction restriction, DS.SortOrderSet sortOrderSet, DS.OID currentUserOID, IQueryBuilderSite queryBuilderSite )
		{
			_NormalizeStringTags ( ref sortOrderSet );

			_QueryBuilderSite = queryBuilderSite;
			if (_QueryBuilderSite == null)
				throw new ArgumentNullException("queryBuilderSite");

			_CurrentUserOID = currentUserOID;

			// A null or empty top-level restriction leaves _WhereRestrictClause empty rather than
			// writing (1 = 1), so _BuildQuery emits neither a WHERE nor an AND for it.
			if ( restriction.Restriction != null && restriction.Restriction.Length != 0 )
				_BuildRestriction ( ref restriction, 0, 0 );

			// If the restriction contains an OR at any depth, or the site reports no
			// OracleJoinSintaxIsSupported, the LEFT JOIN form is used and all sort joins go into
			// _FromClause. Otherwise the comma-table form is used, which puts (+) outer-join
			// conditions into _WhereClause, and _BuildQuery ANDs those with the restriction.
			// Example: AND(property, OR(a, b)) finds the nested OR and takes the LEFT JOIN branch.
			if ( _IsRestrictWOR ( ref restriction ) || !_QueryBuilderSite.OracleJoinSintaxIsSupported )
				_BuildSortOrderSet ( ref sortOrderSet );
			else
				_BuildSortOrderSetSimple ( ref sortOrderSet );
		}
		#endregion


		#region Private methods

		/// <summary>
		/// Нормализуем Unicode сортировку и сортировку с BLOB свойством на 8 битовую версию.
		/// </summary>
		/// <param name="sortSet">Сортировка для нормализации.</param>
		/// <remarks>
		/// Таким образом ломаем сортировку с BLOB свойствами реально
		/// (останутся свойства содержащиеся и в 8 и в Unicode версии),
		/// зато не допускаем перекрытия 8 битоной сортировки с Unicode
		/// </remarks>
		private static void _NormalizeStringTags ( ref DS.SortOrderSet sortSet )
		{
			// A null sort array has nothing to map; both sort builders also return early on null.
			if ( sortSet.SortOrders == null ) return;
			for ( int i = 0; i < sortSet.SortOrders.Length; ++i )
			{
				// Only simple and object-property sort items carry tags that are mapped. Items
				// with any other discriminator are left unchanged.
				switch ( sortSet.SortOrders [ i ].SortProperty.Discriminator )
				{
					case DS.PropertySortEnum.eSimpleProperty:
						sortSet.SortOrders [ i ].SortProperty.SetPropertyTag( StringTagsMapper.UnicodeStringTagToString8 ( sortSet.SortOrders [ i ].SortProperty.GetPropertyTag () ) );
							break;

					case DS.PropertySortEnum.eObjectProperty:
						{
							// The object sort tag is read, its SimplePropertyTag is mapped, and
							// the tag is written back through SetObjectPropertyTag. Its
							// ObjectPropertyTag, the relation part, keeps its original tag.
							DS.ObjectSortTag tag = sortSet.SortOrders [ i ].SortProperty.GetObjectPropertyTag ();
							tag.SimplePropertyTag = StringTagsMapper.UnicodeStringTagToString8 ( tag.SimplePropertyTag );
							sortSet.SortOrders [ i ].SortProperty.SetObjectPropertyTag ( tag );
						}
						break;
				}
			}
		}

		/// <summary>
		/// Проверяет ограничение на наличие OR.
		/// </summary>
		/// <param name="restriction">Ограничение для проверки.</param>
		/// <returns>true - если имеется ограничение OR;
		/// false - если ограничение OR не имеется.</returns>
		private static bool _IsRestrictWOR ( ref DS.TableRestriction restriction )
		{
			// A null restriction array counts as having no OR.
			if ( restriction.Restriction != null )
			{
				// An OR node answers true at once, without looking at its children.
				if ( restriction.RestrictionType == (short)DS.RestrictionType.restrictionOR )
					return true;

				// The search descends only through NOT, AND, sub-restriction and comment nodes.
				// Property, content, size, bit-mask and any other leaf types end the search with
				// false. Example: NOT(AND(p, OR(x, y))) recurses twice and returns true at the OR.
				switch ( restriction.RestrictionType )
				{
					case (short)DS.RestrictionType.restrictionNOT:
					case (short)DS.RestrictionType.restrictionAND:
						for ( int i = 0; i < restriction.Restriction.Length; ++i )
						{
							// Each child element is converted to a TableRestriction by the helper
							// before the recursive check, in the same way _BuildRestriction
							// converts it.
							var tableRestrinction = Converters.Restrictions.TableRestrictionHelper.ToTableRestriction( restriction.Restriction[i] );
							if ( _IsRestrictWOR ( ref tableRestrinction ) )
								return true;
						}
						break;

					case (short)DS.RestrictionType.restrictionSubRestriction:
						// Sub-restriction and comment nodes are checked through their first
						// element only; that element is cast to its wrapper type and the wrapped
						// restriction is searched.
						DS.SubRestriction sr = (DS.SubRestriction)restriction.Restriction [ 0 ];
						if ( _IsRestrictWOR ( ref sr.Restriction ) )
							return true;
						break;

					case (short)DS.RestrictionType.restrictionCommentV2:
						DS.CommentRestriction cr = (DS.CommentRestriction)restriction.Restriction[ 0 ];
						if ( _IsRestrictWOR ( ref cr.Restriction ) )
							return true;
						break;
				}
			}

			return false;
		}

		/// <summary>
		/// fullQuery is a composite format template from the site, and its {0} receives the select
		/// item. Count queries get COUNT(ID); other queries get a scalar subquery that fetches the
		/// OID from OBJECTS for each TSUBOBJECTS row. Example: a template "SELECT {0} FROM ..."
		/// with isGetCountQuery true becomes "SELECT COUNT(ID) FROM ..." before the clauses are
		/// appended.
		/// </summary>
		public string BuildQuery ( string fullQuery, bool isGetCountQuery )
		{
			string sqlString = string.Format ( fullQuery, isGetCountQuery ? "COUNT(ID)" : "(SELECT OID FROM OBJECTS WHERE ID = TSUBOBJECTS.ID) OID" );
			
			return _BuildQuery ( sqlString );
		}

		/// <summary>
		/// Joins the select clause, FROM, WHERE, restriction, ORDER BY and the site's
		/// stored-procedure end clause, separated by spaces. The placeholder substitution runs
		/// first and edits the shared builders in place. After the first call the placeholders
		/// present then are gone, so later calls on the same instance reuse the substituted text.
		/// </summary>
		public string _BuildQuery ( string selectClause )
		{
			_ReplaceUserOIDsToUserIDs ();

			// The capacity is only a starting size; the builder grows to fit the separating spaces
			// and the end clause.
			StringBuilder query = new StringBuilder ( selectClause.Length + _FromClause.Length + _WhereClause.Length + _WhereRestrictClause.Length + _OrderClause.Length );

			// Slot {2} writes " WHERE " only when there are no join conditions but there is a
			// restriction; otherwise it writes _WhereClause, which its appenders always start with
			// WHERE. Slot {3} writes AND only when both parts exist. Cases: neither part gives no
			// WHERE; only the restriction gives "WHERE r"; both give "WHERE joins AND r".
			query.AppendFormat ( "{0} {1} {2} {3} {4} {5} {6}", selectClause, _FromClause,
			                     _WhereClause.Length == 0 && _WhereRestrictClause.Length != 0 ? " WHERE " : _WhereClause.ToString (),
												 _WhereClause.Length > 0 && _WhereRestrictClause.Length > 0 ? " AND " : string.Empty,
			                     _WhereRestrictClause, _OrderClause, _QueryBuilderSite.StoredProcedureEndClause );

			return query.ToString ();
		}

		/// <summary>
		/// Uses the site's no-containers template; isGetCountQuery picks COUNT(ID) or the OID
		/// subquery as the select item.
		/// </summary>
		public string GetObjectsNoContainers ( bool isGetCountQuery )
		{
			return BuildQuery ( _QueryBuilderSite.GetObjectsNoContainers, isGetCountQuery );
		}

		/// <summary>
		/// The category template is always built with the OID select item and never as a count.
		/// </summary>
		public string GetObjectsNoContainersWithObjectCategory()
		{
			return BuildQuery(_QueryBuilderSite.GetObjectsNoContainersForCategory, false);
		}

		/// <summary>
		/// Same as GetObjectsNoContainers(false).
		/// </summary>
		public string GetObjectsNoContainers ()
		{
			return GetObjectsNoContainers ( false );
		}

		/// <summary>
		/// Same as GetObjectsNoContainers(true), the COUNT(ID) form.
		/// </summary>
		public string GetObjectsNoContainersCount ()
		{
			return GetObjectsNoContainers ( true );
		}


		/// <summary>
		/// Same pattern as GetObjectsNoContainers, but with the site's in-containers template.
		/// </summary>
		public string GetObjectsInContainers ( bool isGetCountQuery )
		{
			return BuildQuery ( _QueryBuilderSite.GetObjectsInContainers, isGetCountQuery );
		}

		public string GetObjectsInContainersCount ()
		{
			return GetObjectsInContainers ( true );
		}

		public string GetObjectsInContainers ()
		{
			return GetObjectsInContainers ( false );
		}

		/// <summary>
		/// Child-object template, with the same choice of select item as the other BuildQuery
		/// callers.
		/// </summary>
		public string QueryChildObjects ( bool isGetCountQuery )
		{
			return BuildQuery ( _QueryBuilderSite.GetChildObjects, isGetCountQuery );
		}

		public string QueryChildObjects ()
		{
			return QueryChildObjects ( false );
		}

		/// <summary>
		/// This and the Set and ExcludeTags queries pass the site template straight to _BuildQuery.
		/// They skip string.Format, so no select item is substituted into them.
		/// </summary>
		public string QueryRestrictObjects ()
		{
			return _BuildQuery ( _QueryBuilderSite.RestrictObjects );
		}

		public string QueryChildObjectsCount ()
		{
			return QueryChildObjects ( true );
		}

		/// <summary>
		/// Parent-object template, with the same choice of select item as the other BuildQuery
		/// callers.
		/// </summary>
		public string QueryParentObjects ( bool isGetCountQuery )
		{
			return BuildQuery ( _QueryBuilderSite.GetParentObjects, isGetCountQuery );
		}

		public string QueryChildObjectsSet ()
		{
			return _BuildQuery ( _QueryBuilderSite.GetChildObjectsSet );
		}

		public string QueryParentObjectsSet ()
		{
			return _BuildQuery ( _QueryBuilderSite.GetParentObjectsSet );
		}

		public string QueryChildObjectsSetExcludeTags()
		{
			return _BuildQuery ( _QueryBuilderSite.GetChildObjectsSetExcludeTags );
		}

		public string QueryParentObjectsSetExcludeTags()
		{
			return _BuildQuery ( _QueryBuilderSite.GetParentObjectsSetExcludeTags );
		}

		public string QueryParentObjects ()
		{
			return QueryParentObjects ( false );
		}

		public string QueryParentObjectsCount ()
		{
			return QueryParentObjects ( true );
		}

		/// <summary>
		/// Advances the alias suffix, so each sort item gets its own TVALUESn and TRELATIONn. It is
		/// called once per item, after _AppendTableOrderBy has read the current value. Example: two
		/// items use TVALUES0 and TVALUES1.
		/// </summary>
		private void _NextUsedTableIndex ()
		{
			_UsedTableIndex ++;
		}

		/// <summary>
		/// For each recorded OID, the placeholder text from Mapper.OIDToReplacedID is replaced by
		/// the dictionary value in the FROM, WHERE and restriction builders; _OrderClause is not
		/// searched. A key still holding the 0 that OIDToReplacedID stored is written as 0.
		/// </summary>
		private void _ReplaceUserOIDsToUserIDs ()
		{
			foreach ( var replace in UserOIDToUserID )
			{
				string oidStr = Mapper.OIDToReplacedID ( replace.Key );
				string replaceStr = replace.Value.ToString ();

				_FromClause.Replace ( oidStr, replaceStr );
				_WhereClause.Replace ( oidStr, replaceStr );
				_WhereRestrictClause.Replace ( oidStr, replaceStr );
			}
		}

		/// <summary>
		/// Returns a new array without the elements whose exact runtime type is
		/// DS.CommentRestriction, keeping the order of the rest. A null array gives null. An array
		/// of only comments gives an empty array, which the caller then turns into (1 = 1).
		/// </summary>
		private static object [] _SkipAllCommentRestrictions ( object [] restriction )
		{
			if ( restriction == null )
				return null;

			var newRestriction = new List<object> ();

			for ( int i = 0; i < restriction.Length; ++i )
			{
				// GetType is compared exactly, so only plain CommentRestriction elements are
				// removed.
				if ( restriction[i].GetType () != typeof ( DS.CommentRestriction ) )
					newRestriction.Add ( restriction[i] );
			}

			return newRestriction.ToArray ();

		}

		/// <summary>
		/// Recursively appends the SQL condition for one restriction node to _WhereRestrictClause.
		/// relationLevel picks the column that leaves are correlated with: the queried object at
		/// level 0, or the related object of the enclosing sub-restriction EXISTS at deeper levels.
		/// restrictionDeepLevel counts nesting for the 1000 cap. The node is taken by ref and its
		/// array and type may be rewritten in place.
		/// </summary>
		private void _BuildRestriction ( ref DS.TableRestriction restriction, int relationLevel, int restrictionDeepLevel )
		{
			// An empty node becomes the always-true " (1 = 1) ", which keeps an enclosing AND or
			// OR well formed. Example: AND(p, empty) gives "( p AND (1 = 1) )".
			if ( restriction.Restriction == null || restriction.Restriction.Length == 0 )
			{
				_WhereRestrictClause.Append ( " (1 = 1) " );
				return;
			}
			else if ( restriction.RestrictionType == (short)DS.RestrictionType.restrictionCommentV2 )
			{
				// A comment node is replaced by its inner restriction's array and type, one level
				// deep. If the inner node is itself a comment, the restrictionCommentV2 case below
				// unwraps it again.
				var commentRestriction = (DS.CommentRestriction)restriction.Restriction [ 0 ];
				restriction.Restriction = commentRestriction.Restriction.Restriction;
				restriction.RestrictionType = commentRestriction.Restriction.RestrictionType;

			}
			else
			{
				// On every non-comment node, plain comment elements are dropped before the
				// children are visited.
				restriction.Restriction = _SkipAllCommentRestrictions ( restriction.Restriction );
			}

			// Unwrapping or filtering can leave nothing, for example an AND of only comments, and
			// that also yields (1 = 1).
			if ( restriction.Restriction == null || restriction.Restriction.Length == 0 )
			{
				_WhereRestrictClause.Append ( " (1 = 1) " );
				return;
			}

			// The cap is checked after the empty checks, so an empty node at any depth still
			// yields (1 = 1). Sub-restrictions pass the depth on unchanged; only AND, OR, NOT and
			// comment nesting raise it.
			if ( restrictionDeepLevel >= 1000 )//Осмысленных зависимостей ограничений не может быть больше 1000. выше - HZ
				throw new ApplicationException ( Resource.CycledDependences );
			// Example: relationLevel 2 gives "TSUBCONTAINER2.VALUE", the related-object column of
			// the second nested sub-restriction EXISTS.
			string containerName = relationLevel == 0 ? "TSUBOBJECTS.ID" : string.Format ( "TSUBCONTAINER{0}.VALUE", relationLevel );

			// Each case wraps its failure in a type-specific ApplicationException, and this outer
			// catch wraps it again with the depth. A failure deep in the tree therefore carries
			// one RestrictionBuilding wrapper for every level it passes through.
			try
			{
				switch ( restriction.RestrictionType )
				{
					case (short)DS.RestrictionType.restrictionAND:
						try
						{
							// Children are joined with AND inside one pair of parentheses, each
							// one built at depth + 1. Example with three children: " (  c1  AND
							// c2  AND  c3  ) ".
							_WhereRestrictClause.Append ( " ( " );
							for ( int i = 0; i < restriction.Restriction.Length; i++ )
							{
								var tableRestrinction = Converters.Restrictions.TableRestrictionHelper.ToTableRestriction( restriction.Restriction[i] );
								_BuildRestriction ( ref tableRestrinction, relationLevel, restrictionDeepLevel + 1 );
								if ( i != restriction.Restriction.Length - 1 ) _WhereRestrictClause.Append ( " AND " );
							}
							_WhereRestrictClause.Append ( " ) " );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.TableRestriction_ResAnd, restrictionEx );
						}
						break;

					case (short)DS.RestrictionType.restrictionOR:
						try
						{
							// Same shape as AND, with OR between the children.
							_WhereRestrictClause.Append ( " ( " );
							for ( int i = 0; i < restriction.Restriction.Length; i++ )
							{
								var tableRestrinction = Converters.Restrictions.TableRestrictionHelper.ToTableRestriction( restriction.Restriction[i] );
								_BuildRestriction ( ref tableRestrinction, relationLevel, restrictionDeepLevel + 1 );
								if ( i != restriction.Restriction.Length - 1 ) _WhereRestrictClause.Append ( " OR " );
							}
							_WhereRestrictClause.Append ( " ) " );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.OneOrMoreElements_ResOr, restrictionEx );
						}
						break;

					case (short)DS.RestrictionType.restrictionNOT:
						try
						{
							// Despite its name, isEmpty becomes true once the first non-comment
							// operand is written, so a second operand throws ArraySize_1. The
							// single operand is written as NOT ( … ).
							bool isEmpty = false;
							for ( int i = 0; i < restriction.Restriction.Length; i++ )
							{
								if ( !( restriction.Restriction[i] is DS.CommentRestriction ) )
								{

										if ( isEmpty  )
												throw new ApplicationException ( Resource.ArraySize_1 );
										isEmpty = true;

										var tableRestrinction = Converters.Restrictions.TableRestrictionHelper.ToTableRestriction( restriction.Restriction[i] );
										// With an empty argument array, AppendFormat writes the
										// literal "NOT (".
										_WhereRestrictClause.AppendFormat ( "NOT (", new object[0] );
										_BuildRestriction ( ref tableRestrinction, relationLevel, restrictionDeepLevel + 1 );
										_WhereRestrictClause.Append ( ')' );
								}
							}
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.TableRestriction_ResNot, restrictionEx );
						}
						break;

					case (short)DS.RestrictionType.restrictionCommentV2:
						try
						{
							// Reached only when an unwrapped comment held another comment. The
							// wrapped restriction is built with the depth raised by one.
							var tableRestrinction = (DS.CommentRestriction)restriction.Restriction [ 0 ];
							_BuildRestriction ( ref tableRestrinction.Restriction, relationLevel, ++restrictionDeepLevel );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.CommentRestriction_resComment, restrictionEx );
						}
						break;

					case (short)DS.RestrictionType.restrictionContent:
						try
						{
							// Leaf cases hand the whole element array and the current container
							// column to a builder. Each leaf builder demands exactly one element.
							_BuildContentRestriction ( restriction.Restriction, _WhereRestrictClause, containerName );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.ContentRestriction_resContent, restrictionEx );
						}
						break;

					case (short)DS.RestrictionType.restrictionProperty:
						try
						{
							_BuildPropertyRestriction ( restriction.Restriction, _WhereRestrictClause, containerName );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.PropertyRestriction_resProperty, restrictionEx );
						}
						break;

					case (short) DS.RestrictionType.restrictionCompareProperties:
						try
						{
							_BuildComparePropertiesRestriction ( restriction.Restriction, _WhereRestrictClause, containerName );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.ComparePropertyRestriction, restrictionEx );
						}
						break;

					case (short)DS.RestrictionType.restrictionExist:
						try
						{
							_BuildExistsPropertiesRestriction ( restriction.Restriction, _WhereRestrictClause, containerName );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.ExistRestriction, restrictionEx );
						}
						break;

					case (short)DS.RestrictionType.restrictionSubRestriction:
						try
						{
							// A sub-restriction needs exactly one element.
							if ( restriction.Restriction.Length != 1 )
								throw new ApplicationException ( Resource.ArraySize_1 );

							DS.SubRestriction subRestriction = (DS.SubRestriction)restriction.Restriction [ 0 ];
							// Opens an EXISTS over RELATION_DATA aliased TSUBCONTAINER{level+1},
							// with rows tied to the current container. A nonzero tag Id limits it
							// to that relation tag; Id 0 allows any tag except the four TAGID
							// values listed. Example at level 0 with tag T: "EXISTS (SELECT 1 FROM
							// RELATION_DATA TSUBCONTAINER1 WHERE OBJECTS_ID = TSUBOBJECTS.ID AND
							// TAGID = T AND (".
							if ( subRestriction.PropertyTagSubObject.Id != 0 )
								_WhereRestrictClause.AppendFormat ( "EXISTS (SELECT 1 FROM RELATION_DATA TSUBCONTAINER{0} WHERE OBJECTS_ID = {2} AND TAGID = {1} AND (", relationLevel + 1, PropertyTag.ToInt32 ( subRestriction.PropertyTagSubObject ), containerName );
							else
								_WhereRestrictClause.AppendFormat (
									 "EXISTS ( SELECT 1 FROM RELATION_DATA TSUBCONTAINER{0} WHERE OBJECTS_ID = {1} AND TAGID <> -266006784 AND TAGID <> 268504832 AND TAGID <> -261288192 AND TAGID <> -264564992 AND (",
									 relationLevel + 1,
									 containerName );

							// The inner restriction is built at level + 1, so its leaves test
							// TSUBCONTAINERn.VALUE, the related object, rather than the outer
							// object.
							_BuildRestriction ( ref subRestriction.Restriction, relationLevel + 1, restrictionDeepLevel );
							// Closes the inner "(" and then the EXISTS "(".
							_WhereRestrictClause.Append ( "))" );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.SubRestriction, restrictionEx );
						}
						break;

					case (short)DS.RestrictionType.restrictionSize:
						try
						{
							_BuildSizeRestriction ( restriction.Restriction, _WhereRestrictClause, containerName );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.SizeRestriction, restrictionEx );
						}
						break;

					case (short)DS.RestrictionType.restrictionBitMask:
						try
						{
							_BuildBitMaskRestriction ( restriction.Restriction, _WhereRestrictClause, containerName );
						}
						catch ( Exception restrictionEx )
						{
							throw new ApplicationException ( Resource.BitMaskRestriction, restrictionEx );
						}
						break;

					// Restriction types not handled here are treated as always true.
					default:
						_WhereRestrictClause.Append ( " (1 = 1) " );
						break;
				}
			}
			catch ( Exception exc )
			{
				throw new ApplicationException ( string.Format ( Resource.RestrictionBuilding, restrictionDeepLevel ), exc );
			}
		}

		/// <summary>
		/// Returns true only when the parameter kind fits the property type after TypeRemoveMUFlag.
		/// The four string kinds need typeString or typeWideString, and the two time kinds need
		/// typeTime or typeTimeMV. Any other parameter kind gives false. Example: typeStringNocase
		/// with a wide-string tag gives true.
		/// </summary>
		private static bool _ValidatePropertyRestrictionParameters ( int discriminator, short propertyType )
		{
			switch ( discriminator )
			{
				case (int)DS.RestrictionParamsEnum.typeString:
				case (int)DS.RestrictionParamsEnum.typeStringNocase:
				case (int)DS.RestrictionParamsEnum.typeStringMV:
				case (int)DS.RestrictionParamsEnum.typeStringMVNocase:
					if ( PropertyTag.TypeRemoveMUFlag ( propertyType ) != (short)DS.PropertyValueType.typeString &&
					     PropertyTag.TypeRemoveMUFlag ( propertyType ) != (short)DS.PropertyValueType.typeWideString )
					{
						return false;
					}
					break;

				case (int)DS.RestrictionParamsEnum.typeTime:
				case (int)DS.RestrictionParamsEnum.typeTimeMV:
					if ( PropertyTag.TypeRemoveMUFlag ( propertyType ) != (short)DS.PropertyValueType.typeTimeMV &&
					     PropertyTag.TypeRemoveMUFlag ( propertyType ) != (short)DS.PropertyValueType.typeTime )
					{
						return false;
					}
					break;

				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Multivalue properties cannot be sorted on and make sort building throw, and the sort
		/// builders then wrap that as SolvingParsingException.
		/// </summary>
		private static void _ValidateSortTagType ( short type )
		{
			if ( PropertyTag.IsMultivalue ( type ) )
				throw new Exception ( Resource.SortingMultiPropertyImposiility );
		}

		/// <summary>
		/// Comma-table variant of sorting. For each item it adds value and relation tables to
		/// _FromClause, writes their (+) outer-join conditions into _WhereClause and adds an ORDER
		/// BY entry on TVALUESn.VALUE, with n advanced after each item.
		/// </summary>
		private void _BuildSortOrderSetSimple ( ref DS.SortOrderSet sortOrderSet )
		{
			try
			{
				if ( sortOrderSet.SortOrders == null )
					return;

				for ( int i = 0; i < sortOrderSet.SortOrders.Length; i++ )
				{
					switch ( sortOrderSet.SortOrders [ i ].SortProperty.Discriminator )
					{
						case DS.PropertySortEnum.eSimpleProperty:
							{
								var userPropertyTag = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag ( sortOrderSet.SortOrders [ i ].SortProperty.GetPropertyTag () );

								// A tag with the MU flag set is joined only to the current user's
								// value rows; otherwise the UserOID set by the UserPropertyTag
								// constructor is kept.
								if ( PropertyTag.IsMUFlagSet ( userPropertyTag.Tag.Type ) )
									userPropertyTag.UserOID = _CurrentUserOID;

								_ValidateSortTagType ( sortOrderSet.SortOrders [ i ].SortProperty.GetPropertyTag().Type );

								// Level 0, outer join marks, RELOP_EQ and a null builder: the
								// conditions go to _WhereClause behind a WHERE or AND prefix.
								_AppendSimpleTable ( userPropertyTag, 0, true, (int)DS.RelopTypes.RELOP_EQ, null );
							}
							break;

						case DS.PropertySortEnum.eObjectProperty:
							{
								// Only the simple part of an object sort tag is checked for
								// multivalue here, unlike _BuildSortOrderSet, which checks both
								// parts.
								_ValidateSortTagType ( sortOrderSet.SortOrders [ i ].SortProperty.GetObjectPropertyTag () .SimplePropertyTag.Type );

								var userPropertyTag = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag ( sortOrderSet.SortOrders [ i ].SortProperty.GetObjectPropertyTag ().SimplePropertyTag );
								if ( PropertyTag.IsMUFlagSet ( userPropertyTag.Tag.Type ) )
									userPropertyTag.UserOID = _CurrentUserOID;
								// Joins a RELATION_DATA row for the relation tag, then the value
								// table of the related object.
								_AppendRelationTable (sortOrderSet.SortOrders[i].SortProperty.GetObjectPropertyTag().ObjectPropertyTag,
										userPropertyTag);
							}
							break;
					}

					// The ORDER BY entry reads the current index, so it must come before the
					// increment.
					_AppendTableOrderBy ( sortOrderSet.SortOrders [ i ].Order );
					_NextUsedTableIndex ();
				}
			}
			catch ( Exception e )
			{
				throw new ApplicationException ( Resource.SolvingParsingException, e );
			}
		}

		/// <summary>
		/// Appends ", &lt;table&gt; TVALUESn", so the site's FROM template must end in a table
		/// list. Example: index 1 gives ", &lt;table&gt; TVALUES1".
		/// </summary>
		private void _AppendSimpleTableFrom ( string tableType )
		{
			_FromClause.Append ( ", " );
			_FromClause.Append ( tableType );
			_FromClause.Append ( " TVALUES" );
			_FromClause.Append ( _UsedTableIndex );
		}

		/// <summary>
		/// Writes outer-join conditions that link TRELATIONn to the queried object by relation tag,
		/// then TVALUESn to the related object (TRELATIONn.VALUE) by simple tag and user. Format
		/// slots: {0} index, {1} simple tag, {2} user placeholder, {3} relation tag. The user OID
		/// is recorded for later substitution.
		/// </summary>
		private void _AppendRelationTableWhere ( int relationPropertyTag, int simplePropertyTag, string userOID )
		{
			_WhereClause.Append ( _WhereClause.Length > 0 ? " AND " : " WHERE " );
			_WhereClause.Append ( " ( " );
			_WhereClause.AppendFormat ( 
				"TRELATION{0}.OBJECTS_ID(+) = TSUBOBJECTS.ID AND TRELATION{0}.TAGID(+) = {3} AND TVALUES{0}.OBJECTS_ID(+) = TRELATION{0}.VALUE AND TVALUES{0}.TAGID(+) = {1} AND TVALUES{0}.OBJECTS_USER_ID(+) = {2}",
				_UsedTableIndex, simplePropertyTag, OIDToReplacedID ( userOID ), relationPropertyTag );
			_WhereClause.Append ( " ) " );
		}

		/// <summary>
		/// When no builder is given, _WhereClause is used with a WHERE or AND prefix; a builder
		/// passed in gets no prefix. leftJoinOnTagID adds the (+) marks. A relationLevel above 0
		/// correlates to TSUBRELATIONn.VALUE, and the relop is applied to both TAGID and
		/// OBJECTS_USER_ID.
		/// </summary>
		private void _AppendSimpleTableWhere ( int propTag, string userOID, int relationLevel, bool leftJoinOnTagID, int relopTagID, StringBuilder whereClause )
		{
			if ( whereClause == null )
			{
				whereClause = _WhereClause;
				whereClause.Append( ( whereClause.Length > 0 ? " AND " : " WHERE " ) );
			}

			whereClause.Append ( " ( " );
			if ( leftJoinOnTagID )
			{
				if ( relationLevel > 0 )
					whereClause.AppendFormat ( "TVALUES{0}.OBJECTS_ID(+) = TSUBRELATION{1}.VALUE", _UsedTableIndex, relationLevel );
				else
					whereClause.AppendFormat ( "TVALUES{0}.OBJECTS_ID(+) = TSUBOBJECTS.ID", _UsedTableIndex );

				whereClause.AppendFormat ( " AND TVALUES{0}.TAGID(+) {2} {1}", _UsedTableIndex, propTag, _QueryBuilderSite.PropertyRelopToString ( relopTagID ) );

				// A null userOID leaves out the user condition.
				if ( userOID != null )
					whereClause.AppendFormat ( " AND TVALUES{0}.OBJECTS_USER_ID(+) {2} {1}", _UsedTableIndex, OIDToReplacedID ( userOID ), _QueryBuilderSite.PropertyRelopToString ( relopTagID )  );
			}
			else
			{
				if(relationLevel > 0)
					whereClause.AppendFormat ( "TVALUES{0}.OBJECTS_ID = TSUBRELATION{1}.VALUE", _UsedTableIndex, relationLevel );
				else
					whereClause.AppendFormat ( "TVALUES{0}.OBJECTS_ID = TSUBOBJECTS.ID", _UsedTableIndex );

				whereClause.AppendFormat ( " AND TVALUES{0}.TAGID {2} {1}", _UsedTableIndex, propTag, _QueryBuilderSite.PropertyRelopToString ( relopTagID ) );

				if ( userOID != null )
					whereClause.AppendFormat ( " AND TVALUES{0}.OBJECTS_USER_ID {2} {1}", _UsedTableIndex, OIDToReplacedID ( userOID ), _QueryBuilderSite.PropertyRelopToString ( relopTagID ) );
			}
			whereClause.Append ( " ) " );
		}

		/// <summary>
		/// Adds the RELATION_DATA table under the alias TRELATIONn, using the same n as the value
		/// table added after it.
		/// </summary>
		private void _AppendRelationTableFrom ()
		{
			_FromClause.Append ( ", " );
			_FromClause.AppendFormat ( "RELATION_DATA TRELATION{0}", _UsedTableIndex );
		}

		/// <summary>
		/// Adds the FROM entry and then its WHERE conditions. The tag must not map to
		/// RELATION_DATA. Only ApplicationException from the FROM part is wrapped here; errors from
		/// the WHERE part pass out unwrapped, to the sort builder's catch.
		/// </summary>
		private void _AppendSimpleTable ( Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag propertyTag, int relationLevel, bool leftJoinOnTagID, int relopTagID, StringBuilder whereClause )
		{
			try
			{
				string propertyType = PropertyTagTypeToTableName ( propertyTag.Tag.Type );

				if ( propertyType == "RELATION_DATA" )
					throw new ApplicationException ( Resource.SimpleTableWereExpected );

				_AppendSimpleTableFrom ( propertyType );
			}
			catch ( ApplicationException e )
			{
				throw new ApplicationException ( Resource.SimpleTableQueryFromClause, e );
			}

			_AppendSimpleTableWhere ( PropertyTag.ToInt32 ( propertyTag.Tag ), OID.ToString ( propertyTag.UserOID ), relationLevel, leftJoinOnTagID, relopTagID, whereClause );
		}

		/// <summary>
		/// The RELATION_DATA checks in this class depend on Mapper returning exactly that string
		/// for relation types.
		/// </summary>
		private string PropertyTagTypeToTableName ( short propertyType )
		{
			return Mapper.PropertyTagTypeToTableName ( propertyType );
		}

		/// <summary>
		/// The relation tag must map to RELATION_DATA and the simple tag must not. Both FROM
		/// entries share index n, and the WHERE link is written only after both FROM entries have
		/// succeeded.
		/// </summary>
		private void _AppendRelationTable ( DS.TPropertyTag relationPropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag simplePropertyTag )
		{
			try
			{
				var relationPropertyType = PropertyTagTypeToTableName ( relationPropertyTag.Type );
				if ( relationPropertyType == "RELATION_DATA" )
					_AppendRelationTableFrom ();
				else
					throw new ApplicationException ( Resource.RelationDataTableWereExpected );

				var simplePropertyType = PropertyTagTypeToTableName ( simplePropertyTag.Tag.Type );
				if ( simplePropertyType == "RELATION_DATA" )
					throw new ApplicationException ( Resource.SimpleTableWereExpected );

				_AppendSimpleTableFrom ( simplePropertyType );
			}
			catch ( ApplicationException e )
			{
				throw new ApplicationException ( Resource.RelationDataTableQuery, e );
			}

			_AppendRelationTableWhere ( PropertyTag.ToInt32 ( relationPropertyTag ), PropertyTag.ToInt32 ( simplePropertyTag.Tag ), OID.ToString(simplePropertyTag.UserOID) );
		}

		/// <summary>
		/// LEFT JOIN variant of sorting. Join conditions stay in _FromClause, so _WhereClause
		/// remains empty and the restriction keeps its own WHERE. Object sort items have both tag
		/// parts checked for multivalue.
		/// </summary>
		private void _BuildSortOrderSet ( ref DS.SortOrderSet sortOrderSet )
		{
			try
			{
				if ( sortOrderSet.SortOrders == null )
					return;

				for ( int i = 0; i < sortOrderSet.SortOrders.Length; i++ )
				{
					switch ( sortOrderSet.SortOrders [ i ].SortProperty.Discriminator )
					{
						case DS.PropertySortEnum.eSimpleProperty:
						{
								var userPropertyTag = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag ( sortOrderSet.SortOrders [ i ].SortProperty.GetPropertyTag () );

								if ( PropertyTag.IsMUFlagSet ( userPropertyTag.Tag.Type ) )
									userPropertyTag.UserOID = _CurrentUserOID;
								_ValidateSortTagType(sortOrderSet.SortOrders[i].SortProperty.GetPropertyTag().Type);

								_AppendSimpleTable ( userPropertyTag );
							};
							break;

						case DS.PropertySortEnum.eObjectProperty:
						{
								_ValidateSortTagType ( sortOrderSet.SortOrders [ i ].SortProperty.GetObjectPropertyTag().SimplePropertyTag.Type );
								_ValidateSortTagType ( sortOrderSet.SortOrders [ i ].SortProperty.GetObjectPropertyTag ().ObjectPropertyTag.Type );

								var userSimplePropertyTag = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag ( sortOrderSet.SortOrders [ i ].SortProperty.GetObjectPropertyTag ().SimplePropertyTag );
								if ( PropertyTag.IsMUFlagSet ( userSimplePropertyTag.Tag.Type ) )
									userSimplePropertyTag.UserOID = _CurrentUserOID;

								_AppendRelationTableWJoin ( sortOrderSet.SortOrders [ i ].SortProperty.GetObjectPropertyTag ().ObjectPropertyTag, userSimplePropertyTag );
							}
							break;
					}

					_AppendTableOrderBy ( sortOrderSet.SortOrders [ i ].Order );
					_NextUsedTableIndex ();
				}
			}
			catch ( Exception e )
			{
				throw new ApplicationException ( Resource.SolvingParsingException, e );
			}
		}

		/// <summary>
		/// The first entry starts with " ORDER BY " and later ones with ", ". The site's optional
		/// suffix follows each entry. Example with two items: " ORDER BY TVALUES0.VALUE d,
		/// TVALUES1.VALUE d", each followed by the suffix when the site provides one.
		/// </summary>
		private void _AppendTableOrderBy ( short sortDirection )
		{
			_OrderClause.Append ( _OrderClause.Length == 0 ? " ORDER BY " : ", " );
			_OrderClause.AppendFormat ( "TVALUES{0}.VALUE {1}", _UsedTableIndex, Mapper.SortDirectionToOrderClause ( sortDirection ) );

			if ( _QueryBuilderSite.OrderByAdditionalClauseStatement != null )
				_OrderClause.Append( _QueryBuilderSite.OrderByAdditionalClauseStatement );
		}

		/// <summary>
		/// Appends " LEFT JOIN &lt;table&gt; TVALUESn ON" with OBJECTS_ID and TAGID conditions. For
		/// RELATION_DATA, compared case-insensitively, there is no user condition; every other
		/// table also joins on the OBJECTS_USER_ID placeholder.
		/// </summary>
		private void _AppendSimpleTable ( Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag propertyTag )
		{
			try
			{
				string propertyType = PropertyTagTypeToTableName ( propertyTag.Tag.Type );

				_FromClause.AppendFormat ( " LEFT JOIN {0} TVALUES{1} ON TVALUES{1}.OBJECTS_ID = TSUBOBJECTS.ID", propertyType, _UsedTableIndex );
				if ( string.Compare ( propertyType, "RELATION_DATA" , true ) == 0 )
					_FromClause.AppendFormat ( " AND TVALUES{0}.TAGID = {1}", _UsedTableIndex, PropertyTag.ToInt32 ( propertyTag.Tag ) );
				else
					_FromClause.AppendFormat ( " AND TVALUES{0}.TAGID = {1} AND TVALUES{0}.OBJECTS_USER_ID = {2} ", _UsedTableIndex, PropertyTag.ToInt32 ( propertyTag.Tag ), OIDToReplacedID ( OID.ToString ( propertyTag.UserOID ) ) );
			}
			catch ( ApplicationException e )
			{
				throw new ApplicationException ( Resource.SimpleTableQueryFromClause, e );
			}
		}

		/// <summary>
		/// Chains two LEFT JOINs: TRELATIONn from the queried object, whose TAGID condition starts
		/// the second format, then TVALUESn on TRELATIONn.VALUE by simple tag and user. Format
		/// slots: {0} index, {1} simple tag, {2} value table, {3} user placeholder, {4} relation
		/// tag.
		/// </summary>
		private void _AppendRelationTableWJoin ( DS.TPropertyTag relationPropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag simplePropertyTag )
		{
			try
			{
				var relationPropertyType = PropertyTagTypeToTableName ( relationPropertyTag.Type );

				if ( relationPropertyType == "RELATION_DATA" )
					_FromClause.AppendFormat ( " LEFT JOIN RELATION_DATA TRELATION{0} ON TRELATION{0}.OBJECTS_ID = TSUBOBJECTS.ID", _UsedTableIndex );
				else
					throw new ApplicationException ( Resource.RelationDataTableWereExpected );

				var simplePropertyType = PropertyTagTypeToTableName ( simplePropertyTag.Tag.Type );

				if ( simplePropertyType == "RELATION_DATA" )
					throw new ApplicationException ( Resource.SimpleTableWereExpected );

				_FromClause.AppendFormat ( " AND TRELATION{0}.TAGID = {4} LEFT JOIN {2} TVALUES{0} ON TVALUES{0}.OBJECTS_ID = TRELATION{0}.VALUE AND TVALUES{0}.TAGID = {1} AND TVALUES{0}.OBJECTS_USER_ID = {3}", _UsedTableIndex, PropertyTag.ToInt32 ( simplePropertyTag.Tag ), simplePropertyType, OIDToReplacedID ( OID.ToString ( simplePropertyTag.UserOID ) ), PropertyTag.ToInt32 ( relationPropertyTag ) );
			}
			catch ( ApplicationException e )
			{
				throw new ApplicationException ( Resource.RelationDataTableQuery, e );
			}
		}

		/// <summary>
		/// Builds one property comparison. The element is either a UserPropertyRestriction, whose
		/// UserOID is used, or a plain PropertyRestriction, which uses the current user when the MU
		/// flag is set and the default user otherwise. There are three paths: an ObjectOID tag
		/// gives an IN list, a fitting string or time parameter gives a fuzzy or relative-time
		/// test, and anything else gives an EXISTS with a value comparison.
		/// </summary>
		private void _BuildPropertyRestriction ( object [] restriction, StringBuilder builder, string containerName )
		{
			if ( restriction.Length != 1 )
				throw new ApplicationException ( Resource.ArraySize_1 );

			DS.PropertyRestriction propertyRestriction;
			DS.OID propertyUserOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.DefaultUserOID;
			if ( restriction [ 0 ] is Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction )
			{
				var userPropertyRestriction = (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction)restriction [ 0 ];
				propertyRestriction = (DS.PropertyRestriction)userPropertyRestriction.Restriction;
				propertyUserOID = userPropertyRestriction.UserOID;
			}
			else
			{
				propertyRestriction = (DS.PropertyRestriction)restriction [ 0 ];
				if ( PropertyTag.IsMUFlagSet ( propertyRestriction.PropertyTag.Type ) )
					propertyUserOID = _CurrentUserOID;
			}

			// The value is validated before any text is appended, so a rejected value leaves the
			// builder untouched.
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Validate ( propertyRestriction.PropertyValue );

			//Ограничение по объектам
			if ( PropertyTag.Equals ( propertyRestriction.PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID ) )
			{
				// Only EQ and NE are accepted for ObjectOID. A relop of 4 writes IN; the other
				// accepted value writes NOT IN.
				if ( propertyRestriction.relop != (int)DS.RelopTypes.RELOP_EQ && propertyRestriction.relop != (int)DS.RelopTypes.RELOP_NE )
					throw new Exception ( Resource.RelopNeOrRelopEqForResPropertyRestriction );

				DS.OID [] objectsOid;

				switch ( propertyRestriction.PropertyValue.PropertyTag.Type )
				{
					case (short)DS.PropertyValueType.typeOID:
						objectsOid = new [] { propertyRestriction.PropertyValue.Value.GetoidVal () };
						break;
					case (short)DS.PropertyValueType.typeOIDMV:
						objectsOid = propertyRestriction.PropertyValue.Value.GetMVoidVal ();
						break;
					default:
						throw new Exception ( Resource.PtOID_PtMvOID_ForResProperty );
				}

				if ( objectsOid == null || objectsOid.Length == 0 )
					throw new Exception ( Resource.AnyIDForResProperty );

				// Example with two OIDs at level 0: "TSUBOBJECTS.ID IN (<p1>, <p2>)". Each OID is
				// written as a placeholder and recorded.
				builder.AppendFormat ( "{0} {1} (", containerName, propertyRestriction.relop == 4 ? "IN" : "NOT IN" );
				builder.Append ( OIDToReplacedID ( OID.ToString ( objectsOid [ 0 ] ) ) );

				for ( int i = 1; i < objectsOid.Length; i++ )
				{
					builder.Append ( ", " );
					builder.Append ( OIDToReplacedID ( OID.ToString ( objectsOid [ i ] ) ) );
				}
				builder.Append ( ")" );

				return;
			}
			else if ( propertyRestriction.relop == (int)DS.RelopTypes.RELOP_LIKE &&
					PropertyTag.TypeRemoveFlags ( propertyRestriction.PropertyValue.PropertyTag.Type ) != (int)DS.PropertyValueType.typeString &&
					PropertyTag.TypeRemoveFlags ( propertyRestriction.PropertyValue.PropertyTag.Type ) != (int)DS.PropertyValueType.typeWideString )
			{
				throw new ApplicationException ( Resource.RelopLikeDemanding );
			}

			// The fuzzy path is taken only when the parameter kind fits both the tag type and the
			// value type.
			var needFuzzyRestriction = _ValidatePropertyRestrictionParameters ( 
				propertyRestriction.Parameters.Discriminator, propertyRestriction.PropertyTag.Type );

			if ( !_ValidatePropertyRestrictionParameters ( propertyRestriction.Parameters.Discriminator,
				                                      propertyRestriction.PropertyValue.PropertyTag.Type ) )
			{
				needFuzzyRestriction = false;
			}

			//Нужен Fuzzy
			if ( needFuzzyRestriction &&
				(propertyRestriction.Parameters.Discriminator == (int)DS.RestrictionParamsEnum.typeString ||
				 propertyRestriction.Parameters.Discriminator == (int)DS.RestrictionParamsEnum.typeStringNocase ||
				 propertyRestriction.Parameters.Discriminator == (int)DS.RestrictionParamsEnum.typeStringMV ||
				 propertyRestriction.Parameters.Discriminator == (int)DS.RestrictionParamsEnum.typeStringMVNocase ) )
			{
				// The string comparison is turned into a content restriction that carries the
				// parameter's fuzzy level and the resolved user OID, so _BuildContentRestriction
				// applies the matching rules.
				DS.ContentRestriction contentRestriction = new DS.ContentRestriction ();
				contentRestriction.FuzzyLevel = propertyRestriction.Parameters.GetStringFuzzyLevel ();
				contentRestriction.PropertyTag = propertyRestriction.PropertyTag;
				contentRestriction.PropertyValue = propertyRestriction.PropertyValue;

				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction userRestriction = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction ();
				userRestriction.Restriction = contentRestriction;
				userRestriction.UserOID = propertyUserOID;

				_BuildContentRestriction ( new object [] {userRestriction}, builder, containerName );
			}
			else
			{
				// A nonzero tag Id limits the rows to that tag and, except for OID-typed tags, to
				// the user. Id 0 accepts any row in the type's table.
				if ( propertyRestriction.PropertyTag.Id != 0 )
				{
					builder.AppendFormat ( "EXISTS (SELECT 1 FROM {0} WHERE OBJECTS_ID = {2} AND TAGID = {1} AND ", PropertyTagTypeToTableName ( propertyRestriction.PropertyTag.Type ), PropertyTag.ToInt32 ( propertyRestriction.PropertyTag ), containerName );
					if ( PropertyTag.TypeRemoveFlags ( propertyRestriction.PropertyTag.Type ) != (int)DS.PropertyValueType.typeOID )
						builder.AppendFormat ( "OBJECTS_USER_ID = {0} AND ", OIDToReplacedID ( OID.ToString ( propertyUserOID ) ) );
				}
				else
					builder.AppendFormat ( "EXISTS (SELECT 1 FROM {0} WHERE OBJECTS_ID = {1} AND ", PropertyTagTypeToTableName ( propertyRestriction.PropertyTag.Type ), containerName );

				//Если время относительное
				if ( needFuzzyRestriction &&
					(propertyRestriction.Parameters.Discriminator == (int)DS.RestrictionParamsEnum.typeTime ||
				 	propertyRestriction.Parameters.Discriminator == (int)DS.RestrictionParamsEnum.typeTimeMV) )
				{
					// For relative time, the value is an offset added to the current time as UTC
					// file time, in 100-ns ticks. Example: -864000000000 means now minus one day.
					long propVal = propertyRestriction.PropertyValue.Value.GettVal ();

					if ( propertyRestriction.Parameters.GetRelativeTime () )
						propVal += DateTime.Now.ToFileTimeUtc ();

					builder.AppendFormat ( "VALUE {0} {1}", _QueryBuilderSite.PropertyRelopToString ( propertyRestriction.relop ), propVal );
				}
				else
				{
					_BuildForObjectValue ( propertyRestriction.PropertyValue, propertyRestriction.relop, builder );
				}

				// Closes the EXISTS subquery.
				builder.Append ( ")" );
			}
		}

		/// <summary>
		/// The tag type must be string, wide string or attachment. Attachment tags are searched
		/// through full-text or hex binary clauses; string tags are searched in STRING_DATA with
		/// fuzzy matching. The user OID is resolved the same way as in _BuildPropertyRestriction.
		/// </summary>
		private void _BuildContentRestriction ( object [] restriction, StringBuilder builder, string containerName )
		{
			if ( restriction == null || restriction.Length != 1 )
				throw new ApplicationException ( Resource.ArraySize_1 );

			DS.ContentRestriction contentRestriction;
			DS.OID propertyUserOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.DefaultUserOID;
			if ( restriction [ 0 ] is Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction )
			{
				var userContentRestriction = (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction) restriction [ 0 ];
				contentRestriction = (DS.ContentRestriction) userContentRestriction.Restriction;
				propertyUserOID = userContentRestriction.UserOID;
			}
			else
			{
				contentRestriction = (DS.ContentRestriction) restriction [ 0 ];
				if ( PropertyTag.IsMUFlagSet ( contentRestriction.PropertyTag.Type ) )
					propertyUserOID = _CurrentUserOID;
			}

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Validate ( contentRestriction.PropertyValue );

			if ( PropertyTag.TypeRemoveFlags ( contentRestriction.PropertyTag.Type ) != (int) DS.PropertyValueType.typeWideString &&
			     PropertyTag.TypeRemoveFlags ( contentRestriction.PropertyTag.Type ) != (int) DS.PropertyValueType.typeString &&
			     PropertyTag.TypeRemoveFlags ( contentRestriction.PropertyTag.Type ) != (int) DS.PropertyValueType.typeMessageAtachment )
			{
				throw new ApplicationException ( Resource.StringForContentRestriction );
			}

			//Если тип ограничения - атач
			if ( PropertyTag.TypeRemoveFlags ( contentRestriction.PropertyTag.Type ) == (int) DS.PropertyValueType.typeMessageAtachment )
			{
				// Without a full-text index, string values are converted to hex for the site's
				// native binary clause.
				bool immediateIndexSeach = !_QueryBuilderSite.FullTextIndexEnabled;
				
				//если ограничение по какому-то свойству
				if ( !_QueryBuilderSite.FullTextIndexEnabled && contentRestriction.PropertyTag.Id == 0 )
				{
					var newRestriction = new DS.ContentRestriction
					{
						FuzzyLevel = contentRestriction.FuzzyLevel,
						PropertyTag = { Type = (short)DS.PropertyValueType.typeString },
						PropertyValue = contentRestriction.PropertyValue
					};

					_BuildContentRestriction ( new object [] { newRestriction }, builder, containerName );
					return;
				}

				string [] filteringValues;
				// Values are taken by the value's own discriminator. Attachment values are always
				// written as hex and force the native binary clause. Example: "ab" encodes to
				// "6162".
				switch ( (DS.PropertyValueType) contentRestriction.PropertyValue.Value.Discriminator )
				{
					case DS.PropertyValueType.typeString:
						filteringValues = new string[1];
						if ( immediateIndexSeach )
							filteringValues [ 0 ] = _StringToBinaryString ( contentRestriction.PropertyValue.Value.GetstrVal () );
						else
							filteringValues [ 0 ] = contentRestriction.PropertyValue.Value.GetstrVal ();
						break;

					case DS.PropertyValueType.typeWideString:
						filteringValues = new string[1];
						if ( immediateIndexSeach )
							filteringValues [ 0 ] = _StringToBinaryString ( contentRestriction.PropertyValue.Value.GetwstrVal () );
						else
							filteringValues [ 0 ] = contentRestriction.PropertyValue.Value.GetwstrVal ();
						break;

					case DS.PropertyValueType.typeMessageAtachment:
						filteringValues = new string[1];
						filteringValues [ 0 ] = _BinaryToString ( contentRestriction.PropertyValue.Value.GetbinVal () );
						immediateIndexSeach = true;
						break;

					case DS.PropertyValueType.typeStringMV:
						if ( immediateIndexSeach )
						{
							var strs = contentRestriction.PropertyValue.Value.GetMVstrVal ();
							filteringValues = new string [ strs.Length ];
							for ( int i = 0; i < strs.Length; ++i )
								filteringValues [ i ] = _StringToBinaryString ( strs [ i ] );
						}
						else
							filteringValues = contentRestriction.PropertyValue.Value.GetMVstrVal ();
						break;

					case DS.PropertyValueType.typeWideStringMV:
						if ( immediateIndexSeach )
						{
							var strs = contentRestriction.PropertyValue.Value.GetMVwstrVal ();
							filteringValues = new string [ strs.Length ];
							for ( int i = 0; i < strs.Length; ++i )
								filteringValues [ i ] = _StringToBinaryString ( strs [ i ] );
						}
						else
							filteringValues = contentRestriction.PropertyValue.Value.GetMVwstrVal ();
						break;

					case DS.PropertyValueType.typeMessageAtachmentMV:
						{
							var atachValue = contentRestriction.PropertyValue.Value.GetMVbinVal ();
							filteringValues = new string [ atachValue.Length ];
							for ( int i = 0; i < atachValue.Length; ++i )
								filteringValues [ i ] = _BinaryToString ( atachValue [ i ] );
							immediateIndexSeach = true;
						}
						break;

					default:
						throw new ApplicationException ( Resource.BadPropertyValueForContentRestriction );
				}

			var fulltextProvider = _QueryBuilderSite as IFullTextSearchQueryBuilderSite;
			// A full-text site builds the EXISTS subquery itself, with the tag and user
			// placeholder when Id is nonzero and with only the container otherwise.
			if ( _QueryBuilderSite.FullTextIndexEnabled && fulltextProvider != null )
			{
				if ( contentRestriction.PropertyTag.Id != 0 )
				{
					var subQuery = fulltextProvider.CreateExistsClause ( PropertyTag.ToInt32 ( contentRestriction.PropertyTag ),
						OIDToReplacedID ( OID.ToString ( propertyUserOID ) ), containerName, filteringValues );
					builder.AppendFormat ( "EXISTS ( {0} )", subQuery );

				}
				else
				{
					var subQuery = fulltextProvider.CreateExistsClause ( containerName, filteringValues );
					builder.AppendFormat ( "EXISTS ( {0} )", subQuery );
				}
			}
			else
			{
				// Otherwise each value gets one clause and the clauses are joined with OR. Example
				// with two values: "c1 OR c2" inside an EXISTS on the tag type's table.
				StringBuilder whereCriteriaBuilder = new StringBuilder();
				for ( int i = 0; i < filteringValues.Length; ++i )
				{
					if(i > 0)
					whereCriteriaBuilder.Append ( " OR " );
					whereCriteriaBuilder.Append ( immediateIndexSeach ?
							_QueryBuilderSite.GetNativeBinaryWhereClause ( filteringValues [ i ] ) :
							_QueryBuilderSite.GetFullTextWhereClause ( filteringValues [ i ] ) );
				}

				if ( contentRestriction.PropertyTag.Id != 0 )
					builder.AppendFormat ( "EXISTS (SELECT 1 FROM {4} WHERE OBJECTS_ID = {2} AND TAGID = {0} AND OBJECTS_USER_ID = {1} AND {3})",
						                       PropertyTag.ToInt32 ( contentRestriction.PropertyTag ),
						                       OIDToReplacedID ( OID.ToString ( propertyUserOID ) ),
						                       containerName,
						                       whereCriteriaBuilder,
																	 PropertyTagTypeToTableName ( contentRestriction.PropertyTag.Type ) );
				else
					builder.AppendFormat ( "EXISTS (SELECT 1 FROM {2} WHERE OBJECTS_ID = {0} AND {1})",
						                       containerName,
						                       whereCriteriaBuilder,
					                       PropertyTagTypeToTableName ( contentRestriction.PropertyTag.Type ) );
			}
			return;
			}

			// String path. A nonzero tag filters STRING_DATA by tag and user; Id 0 with a string
			// type accepts any string row; any other type writes a container IN ( 0 ) test and
			// stops.
			if ( contentRestriction.PropertyTag.Id != 0 )
				builder.AppendFormat ( "EXISTS (SELECT 1 FROM STRING_DATA WHERE OBJECTS_ID = {2} AND TAGID = {0} AND OBJECTS_USER_ID = {1} AND ",
					                       PropertyTag.ToInt32 ( contentRestriction.PropertyTag ),
					                       OIDToReplacedID ( OID.ToString ( propertyUserOID ) ),
					                       containerName );
			else if ( PropertyTag.TypeRemoveFlags ( contentRestriction.PropertyTag.Type ) == (int) DS.PropertyValueType.typeString 
				|| PropertyTag.TypeRemoveFlags ( contentRestriction.PropertyTag.Type ) == (int) DS.PropertyValueType.typeWideString )
				builder.AppendFormat ( "EXISTS (SELECT 1 FROM STRING_DATA WHERE OBJECTS_ID = {0} AND ", containerName );
			else
			{
				builder.AppendFormat ( "{0} IN ( 0 ) ", containerName );
				return;
			}

			string [] values;

			// Non-string value types throw InvalidCastException.
			switch ( (DS.PropertyValueType) contentRestriction.PropertyValue.Value.Discriminator )
			{
				case DS.PropertyValueType.typeString:
					values = new string[1];
					values [ 0 ] = contentRestriction.PropertyValue.Value.GetstrVal ();
					break;
				case DS.PropertyValueType.typeStringMV:
					values = contentRestriction.PropertyValue.Value.GetMVstrVal ();
					break;
				case DS.PropertyValueType.typeWideString:
					values = new string[1];
					values [ 0 ] = contentRestriction.PropertyValue.Value.GetwstrVal ();
					break;
				case DS.PropertyValueType.typeWideStringMV:
					values = contentRestriction.PropertyValue.Value.GetMVwstrVal ();
					break;
				default:
					throw new InvalidCastException ();
			}

			// Each value becomes one fuzzy comparison, joined with OR, and the EXISTS is then
			// closed.
			_StringByFuzzyLevel ( values, contentRestriction.FuzzyLevel, builder );
			builder.Append ( ")" );
		}

		/// <summary>
		/// Encodes the string as UTF-8 and then as hex. Example: "é" gives "C3A9".
		/// </summary>
		private static string _StringToBinaryString ( string p )
		{
			return _BinaryToString ( Encoding.UTF8.GetBytes ( p ) );
		}

		/// <summary>
		/// A null array gives an empty string. Each byte becomes two uppercase hex digits, for
		/// example {0x0A, 0xFF} gives "0AFF".
		/// </summary>
		private static string _BinaryToString ( byte [] p )
		{
			if ( p == null )
				return string.Empty;
			var builder = new StringBuilder ( p.Length * 2 + 2 );
			for ( int i = 0; i < p.Length; i++ )
				builder.Append ( p [ i ].ToString ( "X2" ) );

			return builder.ToString ();
		}

		/// <summary>
		/// Existence test: an EXISTS on the tag type's table. A nonzero tag Id adds TAGID and, for
		/// non-OID types, the user placeholder; Id 0 matches any row of that table for the object.
		/// </summary>
		private void _BuildExistsPropertiesRestriction ( object [] restriction, StringBuilder builder, string containerName )
		{
			if ( restriction.Length != 1 )
				throw new ApplicationException ( Resource.ArraySize_1 );

			DS.ExistRestriction existRestriction;
			DS.OID propertyUserOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.DefaultUserOID;
			if ( restriction [ 0 ] is Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction )
			{
				var userExistsRestriction = (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction)restriction [ 0 ];
				existRestriction = (DS.ExistRestriction)userExistsRestriction.Restriction;
				propertyUserOID = userExistsRestriction.UserOID;
			}
			else
			{
				existRestriction = (DS.ExistRestriction)restriction [ 0 ];
				if ( PropertyTag.IsMUFlagSet ( existRestriction.PropertyTag.Type ) )
					propertyUserOID = _CurrentUserOID;
			}

			if ( existRestriction.PropertyTag.Id == 0 )
				builder.AppendFormat ( "EXISTS (SELECT 1 FROM {0} WHERE OBJECTS_ID = {1} ", PropertyTagTypeToTableName ( existRestriction.PropertyTag.Type ), containerName );
			else
			{
				builder.AppendFormat ( "EXISTS (SELECT 1 FROM {0} WHERE OBJECTS_ID = {2} AND TAGID = {1} ", PropertyTagTypeToTableName ( existRestriction.PropertyTag.Type ), PropertyTag.ToInt32 ( existRestriction.PropertyTag ), containerName );
				if ( PropertyTag.TypeRemoveFlags ( existRestriction.PropertyTag.Type ) != (int)DS.PropertyValueType.typeOID )
					builder.AppendFormat ( " AND OBJECTS_USER_ID = {0} ", OIDToReplacedID ( OID.ToString ( propertyUserOID ) ) );
			}
			builder.AppendFormat ( " AND OBJECTS_ID = {0}", containerName );
			builder.Append ( ")" );
		}

		/// <summary>
		/// Size test. The site's ValueSizeRestrictionClause is joined to the format before
		/// formatting, so it can use {2} for the relop text and {3} for the size. The other slots
		/// are {0} table, {1} tag and {4} container. The user condition is added for non-OID types
		/// before the closing parenthesis.
		/// </summary>
		private void _BuildSizeRestriction ( object [] restriction, StringBuilder builder, string containerName )
		{
			if ( restriction.Length != 1 )
				throw new ApplicationException ( Resource.ArraySize_1 );

			DS.SizeRestriction sizeRestriction;
			DS.OID propertyUserOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.DefaultUserOID;
			if ( restriction [ 0 ] is Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction )
			{
				var userSizeRestriction = (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction)restriction [ 0 ];
				sizeRestriction = (DS.SizeRestriction)userSizeRestriction.Restriction;
				propertyUserOID = userSizeRestriction.UserOID;
			}
			else
			{
				sizeRestriction = (DS.SizeRestriction)restriction [ 0 ];
				if ( PropertyTag.IsMUFlagSet ( sizeRestriction.PropertyTag.Type ) )
					propertyUserOID = _CurrentUserOID;
			}

			string queryStr = string.Format ( "EXISTS (SELECT 1 FROM {0} WHERE OBJECTS_ID = {4} AND TAGID = {1} AND " +
				_QueryBuilderSite.ValueSizeRestrictionClause, PropertyTagTypeToTableName ( sizeRestriction.PropertyTag.Type ),
				      PropertyTag.ToInt32 ( sizeRestriction.PropertyTag ),
				      _QueryBuilderSite.PropertyRelopToString ( sizeRestriction.relop ), sizeRestriction.Size, containerName );
			builder.Append ( queryStr );

			if ( PropertyTag.TypeRemoveFlags ( sizeRestriction.PropertyTag.Type ) != (int) DS.PropertyValueType.typeOID )
			{
				queryStr = string.Format ( "AND OBJECTS_USER_ID = {0}", OIDToReplacedID ( OID.ToString ( propertyUserOID ) ) );
				builder.Append ( queryStr );
			}
			builder.Append ( ")" );
		}

		/// <summary>
		/// Bit-mask test for numeric types; string, wide-string, attachment and OID tags throw. The
		/// site's clause can use {3} for the mask and {4} for "=" or "&lt;&gt;", where "=" is
		/// chosen when BitMaskType equals bmtEQZ.ConstVal. The other slots are {0} table, {1} tag,
		/// {2} user and {5} container.
		/// </summary>
		private void _BuildBitMaskRestriction ( object [] restriction, StringBuilder builder, string containerName )
		{
			if ( restriction.Length != 1 )
				throw new ApplicationException ( Resource.ArraySize_1 );

			DS.BitMaskRestriction bitMaskRestriction;
			DS.OID propertyUserOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.DefaultUserOID;
			if ( restriction [ 0 ] is Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction )
			{
				var userBitMaskRestriction = (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction)restriction [ 0 ];
				bitMaskRestriction = (DS.BitMaskRestriction)userBitMaskRestriction.Restriction;
				propertyUserOID = userBitMaskRestriction.UserOID;
			}
			else
			{
				bitMaskRestriction = (DS.BitMaskRestriction)restriction [ 0 ];
				if ( PropertyTag.IsMUFlagSet ( bitMaskRestriction.PropertyTag.Type ) )
					propertyUserOID = _CurrentUserOID;
			}

			switch ( PropertyTag.TypeRemoveFlags ( bitMaskRestriction.PropertyTag.Type ) )
			{
				case (int)DS.PropertyValueType.typeString:
				case (int)DS.PropertyValueType.typeWideString:
				case (int)DS.PropertyValueType.typeMessageAtachment:
				case (int)DS.PropertyValueType.typeOID:
					throw new ApplicationException ( Resource.NumericalTypeWereExpected );
			}

			var queryStr = "EXISTS (SELECT 1 FROM {0} WHERE OBJECTS_ID = {5} AND TAGID = {1} AND OBJECTS_USER_ID = {2} AND " + _QueryBuilderSite.BitMaskRestrictionClause + ")";

			builder.AppendFormat ( queryStr, PropertyTagTypeToTableName ( bitMaskRestriction.PropertyTag.Type ),
											PropertyTag.ToInt32 ( bitMaskRestriction.PropertyTag ),
											OIDToReplacedID ( OID.ToString ( propertyUserOID ) ),
											bitMaskRestriction.Mask, ( bitMaskRestriction.BitMaskType == DS.bmtEQZ.ConstVal ) ? "=" : "<>"
											, containerName );
		}

		/// <summary>
		/// Writes the value test wrapped in " ( … )". The closing part is in finally, so it is
		/// appended even while an exception is leaving. For non-attachment types each value becomes
		/// "VALUE &lt;op&gt; x", joined with OR. Example: Int32MV [3, 5], if the site renders the
		/// relop as "=", gives " ( VALUE = 3 OR  VALUE = 5 )".
		/// </summary>
		private void _BuildForObjectValue ( DS.ObjectProperty propValue, int relop, StringBuilder builder )
		{
			builder.Append ( " (" );

			try
			{
				switch ( propValue.Value.Discriminator )
				{
					case (int)DS.PropertyValueType.typeMessageAtachment:
					{
						// An attachment is searched through full-text only when the site supports
						// it, the index is enabled and the tag is indexed. Its bytes are then read
						// as UTF-8, and empty text matches everything.
						var fullTextIndex = _QueryBuilderSite as IFullTextSearchQueryBuilderSite;
						if ( fullTextIndex != null && fullTextIndex.FullTextIndexEnabled &&
						     fullTextIndex.IsFullTextIndexedTag ( propValue.PropertyTag ) )
						{
							var str = Encoding.UTF8.GetString ( propValue.Value.GetbinVal () );
							if ( string.IsNullOrEmpty ( str ) )
								builder.Append ( "1 = 1" );
							else
								builder.Append ( _QueryBuilderSite.GetFullTextWhereClause ( str ) );
						}
						else
							builder.Append ( _QueryBuilderSite.GetNativeBinaryWhereClause ( _BinaryToString(propValue.Value.GetbinVal () )) );
					}
					break;

					case (int) DS.PropertyValueType.typeMessageAtachmentMV:
						{
							// Multivalue attachments give one native binary clause per value,
							// joined with OR.
							var values = propValue.Value.GetMVbinVal ();
							for ( int i = 0; i < values.Length; ++i )
							{
								if ( i > 0 ) builder.Append ( " OR " );
								builder.Append ( _QueryBuilderSite.GetNativeBinaryWhereClause(_BinaryToString(values[i] ) ) );
							}
						}
						break;
					default:
					{
						// The operator for the first value is written here; each loop writes it
						// again before every later value.
						_MakeValueClause ( relop, builder );

						switch ( propValue.Value.Discriminator )
						{
							case (int)DS.PropertyValueType.typeOID:
							case (int)DS.PropertyValueType.typeOIDMV:
								{
									DS.OID [] oids = null;

									switch ( propValue.Value.Discriminator )
									{
										case (int)DS.PropertyValueType.typeOID:
											oids = new [] { propValue.Value.GetoidVal () };
											break;
										case (int)DS.PropertyValueType.typeOIDMV:
											oids = propValue.Value.GetMVoidVal ();
											break;
									}

									if ( oids == null )
										break;

									for ( int i = 0; i < oids.Length; i++ )
									{
										if ( i > 0 )
										{
											builder.Append ( " OR " );
											_MakeValueClause ( relop, builder );
										}

										builder.AppendFormat ( "{0}", OIDToReplacedID ( OID.ToString ( oids [ i ] ) ) );
									}

									break;
								}

							case (int)DS.PropertyValueType.typeString:
							case (int)DS.PropertyValueType.typeWideString:
							case (int)DS.PropertyValueType.typeStringMV:
							case (int)DS.PropertyValueType.typeWideStringMV:
								{
									string [] strs = null;

									switch ( propValue.Value.Discriminator )
									{
										case (int)DS.PropertyValueType.typeStringMV:
											strs = propValue.Value.GetMVstrVal ();
											break;
										case (int)DS.PropertyValueType.typeString:
											strs = new [] { propValue.Value.GetstrVal () };
											break;
										case (int)DS.PropertyValueType.typeWideStringMV:
											strs = propValue.Value.GetMVwstrVal ();
											break;
										case (int)DS.PropertyValueType.typeWideString:
											strs = new [] { propValue.Value.GetwstrVal () };
											break;
									}

									if ( strs == null )
										break;

									for ( int i = 0; i < strs.Length; i++ )
									{
										if ( i > 0 )
										{
											builder.Append ( " OR " );
											_MakeValueClause ( relop, builder );
										}

										// LIKE upper-cases the value, normalizes quotes, then
										// escapes LIKE characters with '@' and wraps the result in
										// %, to match the UPPER(VALUE) from _MakeValueClause.
										// Example: "ab" gives "'%AB%' ESCAPE '@'", provided the
										// normalizers leave it unchanged.
										if ( relop == (int)DS.RelopTypes.RELOP_LIKE )
											builder.AppendFormat ( "'%{0}%' ESCAPE '{1}'", _QueryBuilderSite.NormalizeLIKEString (  _QueryBuilderSite.NormalizeQuoteString(strs [ i ].ToUpper ()),"@" ), "@" );
										else
											builder.AppendFormat ( "'{0}'", _QueryBuilderSite.NormalizeQuoteString ( strs [ i ] ) );
									}

									break;
								}

							case (int)DS.PropertyValueType.typeTime:
							case (int)DS.PropertyValueType.typeTimeMV:
								{
									long [] tVals = null;

									switch ( propValue.Value.Discriminator )
									{
										case (int)DS.PropertyValueType.typeTime:
											tVals = new [] { propValue.Value.GettVal () };
											break;
										case (int)DS.PropertyValueType.typeTimeMV:
											tVals = propValue.Value.GetMVtVal ();
											break;
									}

									if ( tVals == null )
										break;

									for ( int i = 0; i < tVals.Length; i++ )
									{
										if ( i > 0 )
										{
											builder.Append ( " OR " );
											_MakeValueClause ( relop, builder );
										}

										builder.Append ( tVals [ i ] );
									}

									break;
								}

							case (int)DS.PropertyValueType.typeInt32:
							case (int)DS.PropertyValueType.typeInt32MV:
								{
									int [] lVals = null;

									switch ( propValue.Value.Discriminator )
									{
										case (int)DS.PropertyValueType.typeInt32:
											lVals = new [] { propValue.Value.GetlVal () };
											break;
										case (int)DS.PropertyValueType.typeInt32MV:
											lVals = propValue.Value.GetMVlVal ();
											break;
									}

									if ( lVals == null )
										break;

									for ( int i = 0; i < lVals.Length; i++ )
									{
										if ( i > 0 )
										{
											builder.Append ( " OR " );
											_MakeValueClause ( relop, builder );
										}

										builder.Append ( lVals [ i ] );
									}

									break;
								}

							case (int)DS.PropertyValueType.typeInt16:
							case (int)DS.PropertyValueType.typeInt16MV:
								{
									short [] iVals = null;

									switch ( propValue.Value.Discriminator )
									{
										case (int)DS.PropertyValueType.typeInt16:
											iVals = new [] { propValue.Value.GetiVal () };
											break;
										case (int)DS.PropertyValueType.typeInt16MV:
											iVals = propValue.Value.GetMViVal ();
											break;
									}

									if ( iVals == null )
										break;

									for ( int i = 0; i < iVals.Length; i++ )
									{
										if ( i > 0 )
										{
											builder.Append ( " OR " );
											_MakeValueClause ( relop, builder );
										}

										builder.Append ( iVals [ i ] );
									}
									break;
								}

							case (int)DS.PropertyValueType.typeInt64:
							case (int)DS.PropertyValueType.typeInt64MV:
								{
									long [] liVals = null;

									switch ( propValue.Value.Discriminator )
									{
										case (int)DS.PropertyValueType.typeInt64:
											liVals = new [] { propValue.Value.GetliVal () };
											break;
										case (int)DS.PropertyValueType.typeInt64MV:
											liVals = propValue.Value.GetMVliVal ();
											break;
									}

									if ( liVals == null )
										break;

									for ( int i = 0; i < liVals.Length; i++ )
									{
										if ( i > 0 )
										{
											builder.Append ( " OR " );
											_MakeValueClause ( relop, builder );
										}

										builder.Append ( liVals [ i ] );
									}
									break;
								}

							case (int)DS.PropertyValueType.typeBool:
								// Bool is written as 1 or 0 and only as a single value; typeBool
								// has no multivalue case here and falls to the default throw.
								builder.Append ( propValue.Value.GetbVal () ? 1 : 0 );
								break;

							case (int)DS.PropertyValueType.typeReal32:
							case (int)DS.PropertyValueType.typeReal32MV:
								{
									float [] fVals = null;

									switch ( propValue.Value.Discriminator )
									{
										case (int)DS.PropertyValueType.typeReal32:
											fVals = new [] { propValue.Value.GetfVal () };
											break;
										case (int)DS.PropertyValueType.typeReal32MV:
											fVals = propValue.Value.GetMVfVal ();
											break;
									}

									if ( fVals == null )
										break;

									for ( int i = 0; i < fVals.Length; i++ )
									{
										if ( i > 0 )
										{
											builder.Append ( " OR " );
											_MakeValueClause ( relop, builder );
										}

										// float.ToString follows the current culture, so a comma
										// decimal separator is changed to a dot for SQL. Example:
										// "1,5" becomes "1.5".
										builder.Append ( fVals [ i ].ToString ().Replace ( ',', '.' ) );
									}

									break;
								}

							case (int)DS.PropertyValueType.typeReal64:
							case (int)DS.PropertyValueType.typeReal64MV:
								{
									double [] dblVals = null;

									switch ( propValue.Value.Discriminator )
									{
										case (int)DS.PropertyValueType.typeReal64:
											dblVals = new [] { propValue.Value.GetdblVal () };
											break;
										case (int)DS.PropertyValueType.typeReal64MV:
											dblVals = propValue.Value.GetMVdblVal ();
											break;
									}

									if ( dblVals == null )
										break;

									for ( int i = 0; i < dblVals.Length; i++ )
									{
										if ( i > 0 )
										{
											builder.Append ( " OR " );
											_MakeValueClause ( relop, builder );
										}

										builder.Append ( dblVals [ i ].ToString ().Replace ( ',', '.' ) );
									}

									break;
								}

							case (int)DS.PropertyValueType.typeCurrency:
							case (int)DS.PropertyValueType.typeCurrencyMV:
								{
									long [] curVals = null;

									switch ( propValue.Value.Discriminator )
									{
										case (int)DS.PropertyValueType.typeCurrency:
											curVals = new [] { propValue.Value.GetcurVal () };
											break;
										case (int)DS.PropertyValueType.typeCurrencyMV:
											curVals = propValue.Value.GetMVcurVal ();
											break;
									}

									if ( curVals == null )
										break;

									for ( int i = 0; i < curVals.Length; i++ )
									{
										if ( i > 0 )
										{
											builder.Append ( " OR " );
											_MakeValueClause ( relop, builder );
										}

										// Currency values are written as their raw long.
										builder.Append ( curVals [ i ] );
									}

									break;
								}

							default:
								throw new ApplicationException ( Resource.SinglePropertyForResProperty );
						}
					}
					break;
				}
			}
			finally
			{
				builder.Append ( " )" );
			}
		}

		/// <summary>
		/// With LIKE, UPPER(VALUE) is compared, which pairs with the upper-cased patterns. Every
		/// other relop compares VALUE using the site's operator text.
		/// </summary>
		private void _MakeValueClause ( int relop, StringBuilder builder )
		{
			if ( relop == (int)DS.RelopTypes.RELOP_LIKE )
				builder.Append ( " UPPER(VALUE) " );
			else
				builder.AppendFormat ( " VALUE " );

			builder.Append ( _QueryBuilderSite.PropertyRelopToString ( relop ) );
			builder.Append ( ' ' );
		}

		/// <summary>
		/// For each value: the ignore-case or loose bits compare UPPER(VALUE) with the upper-cased
		/// value. The substring bit writes LIKE '%v%' and wins over the prefix bit, which writes
		/// LIKE 'v%'. With neither bit set the test is = 'v'. Values are joined with OR. Example:
		/// level 0x10002 and "Ab" give " UPPER(VALUE)  &lt;like&gt; 'AB%' ESCAPE '@'".
		/// </summary>
		private void _StringByFuzzyLevel ( string [] values, int fuzzyLevel, StringBuilder builder )
		{
			for ( int i = 0; i < values.Length; i++ )
			{
				string value = values [ i ];
				if ( i > 0 )
					builder.Append ( " OR " );

				if ( ( fuzzyLevel & FuzzyLevelIgnoreCase ) != 0 ||
				     ( fuzzyLevel & FuzzyLevelLoose ) != 0 )
				{
					value = values [ i ].ToUpper ();
					builder.Append ( " UPPER(VALUE) " );
				}
				else
					builder.Append ( " VALUE " );

				if ( ( fuzzyLevel & FuzzyLevelSubstring ) != 0 )
					builder.AppendFormat ( " {2} '%{0}%' ESCAPE '{1}'", _QueryBuilderSite.NormalizeLIKEString (  _QueryBuilderSite.NormalizeQuoteString(value),"@" ), "@", 
						_QueryBuilderSite.PropertyRelopToString ( (int)DS.RelopTypes.RELOP_LIKE ) );
				else if ( ( fuzzyLevel & FuzzyLevelPrefix ) != 0 )
					builder.AppendFormat ( " {2} '{0}%' ESCAPE '{1}'", _QueryBuilderSite.NormalizeLIKEString (  _QueryBuilderSite.NormalizeQuoteString(value),"@" ), 
						"@", _QueryBuilderSite.PropertyRelopToString ( (int)DS.RelopTypes.RELOP_LIKE ) );
				else
					builder.AppendFormat ( " = '{0}'", _QueryBuilderSite.NormalizeQuoteString ( value ) );

			}
		}
		#endregion
		

		#region Properties

		/// <summary>
		/// Bit flags tested in the fuzzy level: the two low bits select the match shape and the
		/// high bits select case folding.
		/// </summary>
		private const int FuzzyLevelSubstring = 1;
		private const int FuzzyLevelPrefix = 2;
		private const int FuzzyLevelIgnoreCase = 0x10000;
		private const int FuzzyLevelLoose = 0x40000;

		/// <summary>
		/// Переменная используемых таблиц.
		/// </summary>
		private int _UsedTableIndex;
		/// <summary>
		/// Records the OID with value 0 and returns its placeholder. Writing the same OID again
		/// resets any value already stored under it to 0.
		/// </summary>
		private string OIDToReplacedID ( string userOID )
		{
			UserOIDToUserID [ userOID ] = 0;
			
			return Mapper.OIDToReplacedID ( userOID );
		}

		/// <summary>
		/// Строитель фразы "FROM".
		/// </summary>
		private readonly StringBuilder _FromClause = new StringBuilder ();

		/// <summary>
		/// Строитель фразы "WHERE".
		/// </summary>
		private readonly StringBuilder _WhereClause = new StringBuilder ();

		/// <summary>
		/// Строитель фразы "WHERE" для ограничений.
		/// </summary>
		private readonly StringBuilder _WhereRestrictClause = new StringBuilder ();

		/// <summary>
		/// Строитель фразы "ORDER BY".
		/// </summary>
		private readonly StringBuilder _OrderClause = new StringBuilder ();

		/// <summary>
		/// The user whose rows are used for MU-flagged tags when a restriction or sort item names
		/// no user.
		/// </summary>
		private readonly DS.OID _CurrentUserOID;
		/// <summary>
		/// Supplies SQL templates, operator text and full-text support. It is checked for null in
		/// the constructor, after the sort tags are normalized.
		/// </summary>
		private readonly IQueryBuilderSite _QueryBuilderSite;

		/// <summary>
		/// Maps each OID string that OIDToReplacedID wrote into the SQL to the number that replaces
		/// its placeholder in _BuildQuery. Entries are created with 0 while the clauses are built.
		/// </summary>
		public Dictionary < string, long > UserOIDToUserID = new Dictionary<string, long>();
		#endregion
	}
}
