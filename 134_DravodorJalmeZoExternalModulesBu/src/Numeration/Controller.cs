/*
 * Assigns automatic registration numbers to newly created documents. OnRowsAdded keeps creation
 * events, and three steps then narrow the batch in order. The first keeps objects whose category
 * is or inherits the automatic-numbering category. The second keeps those with no registration
 * number yet. The third finds each object's numerator with GetNumeratorOID, formats its counter
 * with _TryFormat (a numerator script or the Formatter), writes the result as the registration
 * number and advances the counter. The steps pass parallel arrays of object, category and parent
 * OIDs that stay aligned by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers;

using FRES = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Resources;
using RS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.SimpleNumerator.Attributes;
using RNS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Numeration
{
	/// <summary>Events controller for Numeration</summary>
	internal class Controller : IObjectContainerNotifierEx, IDisposable
	{
		ISession _Session;
		Formatter _Formatter;
		
		public Controller (ISession session)
		{
			_Session = session;
			_Formatter = new Formatter (session.ObjectDataManager);
		}

		/// <summary>
		/// Imports the category definition from the XML embedded in this assembly, with localized
		/// strings from the matching embedded resource; both are disposed once the import returns.
		/// </summary>
		public static void DeployCategorySchema (SessionHolder ssh)
		{
			using (StreamExWrapper xml = new StreamExWrapper (Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Numeration.Schema.Category.DocumentWithAutomaticNumbering.xml")))
			using (JalmeZo.ApplicationServer.Resources.ResourceManager res = new JalmeZo.ApplicationServer.Resources.ResourceManager ("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Numeration.Schema.Category.DocumentWithAutomaticNumbering", Assembly.GetExecutingAssembly ()))
				ssh.CategoryDeployer.Import (xml, res, true);
		}
		
		#region IObjectContainerNotifierEx Members
		#region Event handlers
		
		/// <summary>
		/// The arrays are indexed like events, so event i describes newObjectOIDs[i],
		/// newObjectCategoryOIDs[i] and parentOIDs[i]. Any exception from the steps is logged and
		/// ends processing of the rest of the batch, including the one GetNumeratorOID throws when
		/// several numerators match.
		/// </summary>
		public void OnRowsAdded (DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
			try
			{
				List<DS.OID> objects = new List<DS.OID> ();
				List<DS.OID> categories = new List<DS.OID> ();
				List<DS.OID> parents = new List<DS.OID> ();
				for (int i = 0; i < events.Length; i++)
					if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.eChildCreated)
					{
						objects.Add (newObjectOIDs[i]);
						categories.Add (newObjectCategoryOIDs[i]);
						parents.Add (parentOIDs[i]);
					}
				if (objects.Count == 0)
					return;
				_ProcessFirst (objects.ToArray (), categories.ToArray (), parents.ToArray ());
			}
			catch (Exception e)
			{
				TraceSources.Main.Instance.TraceError ("Numeration.Controller: " + e.ToString ());
			}
		}
		
		#endregion
		#region Process creation events
		#region Step 1
		
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		void _ProcessFirst (DS.OID[] objectsOIDs, DS.OID[] categoryObjectsOIDs, DS.OID[] parentsOIDs)
		{
			List<DS.OID> objects = new List<DS.OID> ();
			List<DS.OID> categories = new List<DS.OID> ();
			List<DS.OID> parents = new List<DS.OID> ();
			DS.OID[] categoryDefinitionOIDs = OIDExtensions.CreateArray (Schema.DocumentWithAutomaticNumbering.Category.OID, categoryObjectsOIDs.Length);
			// The check takes category pairs, which is why the target category OID is repeated
			// once per object; coiCheck[i] is true when object i's category equals or inherits
			// from it.
			bool[] coiCheck = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom (categoryObjectsOIDs, categoryDefinitionOIDs);
			for (int i = 0; i < coiCheck.Length; ++i)
				if (coiCheck[i])
				{
					objects.Add (objectsOIDs[i]);
					categories.Add (categoryObjectsOIDs[i]);
					parents.Add (parentsOIDs[i]);
				}
			if (objects.Count == 0)
				return;
			_ProcessSecond (objects.ToArray (), categories.ToArray (), parents.ToArray ());
		}

		#endregion
		#region Step 2

		void _ProcessSecond (DS.OID[] objectsOIDs, DS.OID[] categoryObjectsOIDs, DS.OID[] parentsOIDs)
		{
			List<DS.OID> objects = new List<DS.OID> ();
			List<DS.OID> categories = new List<DS.OID> ();
			List<DS.OID> parents = new List<DS.OID> ();
			DS.ObjectProperty[][] x = _Session.ObjectDataManager.GetProperties(objectsOIDs, new DS.TPropertyTag[] { Schema.DocumentWithAutomaticNumbering.Attributes.RegNumber.Tag });
			// An object moves on only when a result came back and its slot does not carry the
			// RegNumber tag, which the code takes as no number being set. Documents that already
			// have a number, or that got no result, are left unchanged.
			for (int i = 0; i < x.Length; ++i)
			{
				// Проверяем, не занят ли рег. номер
				if (x[i] != null && !x[i][0].PropertyTag.IsEquals(Schema.DocumentWithAutomaticNumbering.Attributes.RegNumber.Tag))
				{
					objects.Add (objectsOIDs[i]);
					categories.Add (categoryObjectsOIDs[i]);
					parents.Add (parentsOIDs[i]);
				}
			}
			_ProcessThird (objects.ToArray (), categories.ToArray (), parents.ToArray ());
		}

		#endregion
		#region Step 3

		void _ProcessThird (DS.OID[] objectsOIDs, DS.OID[] categoryObjectsOIDs, DS.OID[] parentsOIDs)
		{
			// Each distinct category is resolved once, using the parent of its first object: with
			// objects of category C under folders P1 and P2, only P1 is passed to GetNumeratorOID.
			// Categories without a numerator map to Unspecified, and their objects are skipped
			// below.
			Dictionary<DS.OID, DS.OID> numeratorOIDsForCategories = new Dictionary<DS.OID, DS.OID> (JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			for (int i = 0; i < categoryObjectsOIDs.Length; ++i)
				if (!numeratorOIDsForCategories.ContainsKey (categoryObjectsOIDs[i]))
					numeratorOIDsForCategories[categoryObjectsOIDs[i]] = GetNumeratorOID (categoryObjectsOIDs[i], parentsOIDs[i]);
			if (numeratorOIDsForCategories.Count == 0)
				return;
			// Updates go through a cloned session that ignores object locks; the clone and the
			// lock scope are disposed after the loop.
			using (ISession ses = _Session.Clone ())
			using (IDisposable igo = ses.ObjectDataManager.BeginIgnoreObjectLocks ())
				for (int i = 0; i < objectsOIDs.Length; i++)
				{
					DS.OID numeratorOID;
					// Locking on this controller makes reading, incrementing and writing a counter
					// one step for threads sharing this instance, so two documents handled at once
					// cannot read the same counter value.
					if (numeratorOIDsForCategories.TryGetValue (categoryObjectsOIDs[i], out numeratorOID) && !JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified (numeratorOID))
						lock (this)
						{
							// Получаем порядковый номер
							DS.ObjectProperty[] prop = ses.ObjectDataManager.GetProperties (numeratorOID, new DS.TPropertyTag[] { RS.Number.Tag });
							// If the counter cannot be read with its own tag, the object gets no
							// number.
							if (prop == null || !JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(prop[0].PropertyTag, RS.Number.Tag))
								continue;
							int num = prop[0].Value.GetlVal ();
							// Форматируем рег. номер
							string formattedNum = string.Empty;
							// The plain counter value is the fallback when formatting returns
							// false: a counter of 41 gives registration number "41".
							string regNumberStr = num.ToString ();
							try
							{
								// An exception while formatting or saving, such as one from a
								// numerator script, is logged below, and the loop moves on to the
								// next object.
								if (_TryFormat (numeratorOID, ses.AccessControlManager.RoleManager.ActAsUserOID, objectsOIDs[i], num.ToString(), out formattedNum))
									regNumberStr = formattedNum;
								// The number and the incremented counter are written in one
								// transaction, so with counter 41 the document gets its number and
								// the numerator moves to 42 together. Commit happens here only
								// when this call returned a transaction.
								using (ITransaction tx = ses.TransactionManager.BeginTransactionIfNotExist())
								{
									// Устанавливаем отформатированный рег. номер
									ses.ObjectDataManager.SetProperties(objectsOIDs[i], new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(regNumberStr, Schema.DocumentWithAutomaticNumbering.Attributes.RegNumber.Tag) });
									// Устанавливаем порядковый номер
									int newNum = num + 1;
									ses.ObjectDataManager.SetProperties(numeratorOID, new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(newNum, RS.Number.Tag) });
									if (tx != null)
										tx.Commit();
								}
								continue;
							}
							catch (Exception e)
							{
								TraceSources.Main.Instance.TraceError("Numeration.Controller._ProcessThird: " + e.ToString());
								continue;
							}
						}
				}
		}

		#endregion
		#endregion
		public void OnRowsDeleted (DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{ }
		
		public void OnRowsModified (DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{ }
		
		#endregion
		#region Numerator search

		/// <summary>
		/// Finds enabled numerators whose document types include categoryOID and picks one by
		/// folder. A numerator listing parentOID in LinkedFolders wins; if none does, a numerator
		/// with no LinkedFolders value is used; several candidates at either level throw. Example:
		/// A has folders P1 and P2, B has none. A parent of P2 gives A, and P3 gives B. Otherwise
		/// the result is Unspecified.
		/// </summary>
		internal DS.OID GetNumeratorOID(DS.OID categoryOID, DS.OID parentOID)
		{
			DS.OID result = JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			// Возможно нумератор не найден, т.к. объекты категории Numerator скрыты или нет прав
			DS.OID[] numerators = _Session.ObjectDataManager.GetChildren(new DS.OID[] { NumeratorDictionary.Object.OID }, new DS.TPropertyTag[] { NumeratorDictionary.Attributes.Numerators.Tag },
				new TableRestrictionHelper(
				0, // And
				new PropertyRestrictionHelper(RNS.TurnedOn.Tag, true, 4), // Есть свойство "Нумератор включен" с истинным значением
				new PropertyRestrictionHelper(RNS.DocumentsTypes.Tag, categoryOID, 4)).GetTableRestriction() // Есть свойство "Типы документов" с искомым значением
			);
			if (numerators == null || numerators.Length == 0)
				return result;

			// Поиск по каждому нумератору: их "Папки", категория папок
			List<DS.OID> matchingOIds = new List<DS.OID>();
			List<DS.OID> others = new List<DS.OID>();
			// Numerators whose slot comes back with another tag have no folders set and become
			// fallbacks. Those whose folders exclude parentOID are dropped, and several folder
			// matches throw before the fallbacks are tried.
			DS.ObjectProperty[][] forNM = _Session.ObjectDataManager.GetProperties (numerators, new DS.TPropertyTag[] { RS.LinkedFolders.Tag });
			for (int i = 0; i < forNM.Length; ++i)
			{
				DS.ObjectProperty[] x = forNM[i];
				if (x == null)
					continue;
				DS.OID nOid = numerators[i];
				if (x[0].PropertyTag.IsEquals(RS.LinkedFolders.Tag))
				{
					foreach (DS.OID folOid in x[0].Value.GetMVoidVal())
						if (folOid.IsEquals(parentOID))
						{
							matchingOIds.Add(nOid);
							break;
						}
				}
				else
				{
					others.Add(nOid);
				}
			}

			// А какие из них подошли?
			if (matchingOIds.Count == 1)
			{ // Ровно один подошёл
				result = matchingOIds[0];
				return result;
			}
			if (matchingOIds.Count > 1)
			{ // Несколько нумераторов - ошибка
				_ThrowMultiNumerators(matchingOIds.ToArray());
			}

			// Не нашли - нумераторы без папок

			if (others.Count == 1)
			{ // Ровно один подошёл
				result = others[0];
				return result;
			}
			if (others.Count > 1)
			{ // Несколько нумераторов - ошибка
				_ThrowMultiNumerators(others.ToArray());
			}
			return result;
		}

		/// <summary>
		/// Always throws, with the display names of the conflicting numerators joined by commas in
		/// the message.
		/// </summary>
		void _ThrowMultiNumerators(DS.OID[] numerators)
		{
			string[] names = _Session.ObjectDataManager.GetObjectDisplayNames (numerators.ToArray ());
			string namesstr = string.Join (",", names);
			throw new Exception (string.Format (JalmeZo.ExternalModules.BusinessLogic.Registration.Resources.MORE_NUMERATORS_THEN_ONE, namesstr));
		}
		
		/// <summary>
		/// If the numerator has a Script property, that server-side script runs with the session,
		/// numerator, document, integer number and registrator in its context. It reports its
		/// result through the INumeratorFormatted object, and its errors reach the caller.
		/// Otherwise the Formatter is used, and any error from it yields false.
		/// </summary>
		bool _TryFormat (DS.OID numeratorOID, DS.OID currentUserOID, DS.OID documentOID, string number, out string formattedNumber)
		{
			formattedNumber = null;
			int num;
			// A number that does not parse as an int returns false without formatting.
			if (!int.TryParse (number, out num))
				return false;
			DS.ObjectProperty prop = _Session.ObjectDataManager.GetProperties (numeratorOID, new DS.TPropertyTag[] { ObjectWithScript.Attributes.Script.Tag })[0];
			if (JalmeZo.ApplicationServer.Converters.PropertyTag.Equals (prop.PropertyTag, ObjectWithScript.Attributes.Script.Tag))
			{
				DS.OID sOid = prop.Value.GetoidVal ();
				ScriptContext ssc = new ScriptContext ();
				ssc["ISession"] = _Session;
				ssc["NumeratorOID"] = numeratorOID;
				ssc["DocumentOID"] = documentOID;
				ssc["IntNumber"] = num;
				ssc["RegistratorOID"] = currentUserOID;
				using (var numf = new Registration.Script.NumeratorFormatted())
				{
					ssc["INumeratorFormatted"] = numf;
					_Session.ScriptingManager.ServerSide.Execute (sOid, ssc);
					formattedNumber = numf.FormattedNumber;
				}
				
				return true;
			}
			try
			{
				formattedNumber = _Formatter.Format (numeratorOID, documentOID, num);
				return true;
			}
			catch
			{
				// Перехватываем любую ошибку
				return false;
			}
		}
		#endregion
		#region IDisposable Members
		
		public void Dispose ()
		{ }
		
		#endregion
	}
}
