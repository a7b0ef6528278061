using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using System;

namespace Dravodor.JalmeZo.Client.Performance
{
	/// <summary>
	/// Stellvertreterklasse für die Schnittstelle IViewsManager mit Statistik-Erfassung von Funktionsaufrufen.
	/// </summary>
	public class ObjectDataManagerViewsManagerStub : IViewsManager
	{
		#region Fields..........
		/// <summary>
		/// The wrapped manager does all the real work; this class adds nothing to results and
		/// returns them as received, including null.
		/// </summary>
		IViewsManager _Manager;
		IFunctionStats _Stats;
		#endregion

		#region Constructor(s).....	
		/// <summary>
		/// Erzeuge neue Instanz von <see cref="ObjectDataManagerViewsManagerStub"/>.
		/// Instantiate a new <see cref="ObjectDataManagerViewsManagerStub"/> object.
		/// </summary>
		/// <param name="manager">Views manager instance to wrap.</param>
		/// <param name="stats">Funktionsstatistik, kann nicht null sein</param>
		public ObjectDataManagerViewsManagerStub(IViewsManager manager, IFunctionStats stats)
		{
			// manager is stored without a null check, unlike stats; a null manager only fails on
			// the first forwarded call, after that call has already been counted.
			_Manager = manager;
			// Stats is checked here so that every member can call DoStat without a guard; passing
			// null stops construction with ArgumentNullException.
			_Stats = stats ?? throw new ArgumentNullException(nameof(stats));
		}
		#endregion

		#region IViewsManager members...

		/// <summary>
		/// Ermittle einen View der dem angegeben Objekt-ID-Objekt zugeordnet ist.
		/// </summary>
		/// <param name="objectID">die Objekt-ID des ViewContext-Objekts der referenzierten Ansicht</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		/// <returns>der View mit der gegebenen Objekt-ID</returns>
		public ViewDescriptor GetView(OID objectID, TPropertyTag containerTag)
		{
			// Every member counts first and forwards second, so a call is counted even when the
			// wrapped manager throws; the counts record attempts, not successes.
			_Stats.DoStat("ViewsManager.GetView");
			return _Manager.GetView(objectID, containerTag);
		}

		/// <summary>
		/// Ermittle einen View der dem angegeben Objekt-ID-Objekt zugeordnet ist.
		/// </summary>
		/// <returns>der View mit der gegebenen Objekt-ID</returns>
		/// <param name="categoryID">Kategorie-OID</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		public ViewDescriptor GetViewFromCategory(OID categoryID, DS.TPropertyTag containerTag)
		{
			// Each statistic key is the interface name plus the method name; renaming a key splits
			// its counts from those already collected under the old name.
			_Stats.DoStat("ViewsManager.GetViewFromCategory");
			return _Manager.GetViewFromCategory(categoryID, containerTag);
		}

		/// <summary>
		/// Ermitteln der übergeordneten Objekt-ID für die Zuordnung einer neuen Ansicht.
		/// </summary>
		/// <param name="objectID">OID des Ansichts-Objekt</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		/// <returns>Objekt-ID des übergeordneten Objekts</returns>
		public OID GetParentForNewUserView(OID objectID, TPropertyTag containerTag)
		{
			_Stats.DoStat("ViewsManager.GetParentForNewUserView");
			return _Manager.GetParentForNewUserView(objectID, containerTag);
		}

		/// <summary>
		/// Ermitteln der übergeordneten Objekt-ID für die Zuordnung einer neuen Ansicht.
		/// </summary>
		/// <returns>Objekt-ID des übergeordneten Objekts</returns>
		/// <param name="categoryID">AttributCategorie</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		public OID GetParentAttributeForNewUserView(OID categoryID, TPropertyTag containerTag)
		{
			_Stats.DoStat("ViewsManager.GetParentAttributeForNewUserView");
			return _Manager.GetParentAttributeForNewUserView(categoryID, containerTag);
		}

		/// <summary>
		/// Hole die benutzerdefinierten Ansichten zu einem Objekt.
		/// </summary>
		/// <returns>Alle zur Verfügung stehenden benutzerdefinierten Ansichten.</returns>
		/// <param name="objectID">OID des Objekts</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		public ViewDescriptor[] GetAvailableViews(OID objectID, TPropertyTag containerTag)
		{
			_Stats.DoStat("ViewsManager.GetAvailableViews");
			return _Manager.GetAvailableViews(objectID, containerTag);
		}

		/// <summary>
		/// Hole alle benutzerdefinierten, für alle und benutzer-irrelevanten Ansichten zu einem Objekt.
		/// </summary>
		/// <returns>direkt zugewiesene und benutzerunabhängige Ansichten</returns>
		/// <param name="objectID">OID des Objekts</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		public ViewDescriptor[] GetAvailableAllViews(OID objectID, TPropertyTag containerTag)
		{
			_Stats.DoStat("ViewsManager.GetAvailableAllViews");
			return _Manager.GetAvailableAllViews(objectID, containerTag);
		}

		/// <summary>
		/// Hole die für die User-View zur Verfügung stehenden Ansichten.
		/// </summary>
		/// <param name="objectID">OID des Objekts</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		/// <returns>alle zur Verfügung stehenden Ansichten</returns>
		public ViewDescriptor[] GetAvailableViewsForUserChoose(OID objectID, TPropertyTag containerTag)
		{
			_Stats.DoStat("ViewsManager.GetAvailableViewsForUserChoose");
			return _Manager.GetAvailableViewsForUserChoose(objectID, containerTag);
		}

		/// <summary>
		/// Hole die Ansichten nach einer Kategorie.
		/// </summary>
		/// <param name="categoryOID">Kategorie-OID in der die objectID-Ansichten gesucht werden</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		/// <returns>alle zur Verfügung stehenden Ansichten nach Kategorie</returns>
		public ViewDescriptor[] GetAvailableViewsByCategory(OID categoryOID, TPropertyTag containerTag)
		{
			_Stats.DoStat("ViewsManager.GetAvailableViewsByCategory");
			return _Manager.GetAvailableViewsByCategory(categoryOID, containerTag);
		}

		/// <summary>
		/// Setze eine vorhandene Ansicht als Default-Ansicht eines Objekt-ID-Objekts.
		/// </summary>
		/// <param name="viewID">Ansichts-OID</param>
		/// <param name="objectID">das angegeben Objekt-ID-Objekt</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		public void SetDefaultView(OID viewID, OID objectID, TPropertyTag containerTag)
		{
			_Stats.DoStat("ViewsManager.SetDefaultView");
			_Manager.SetDefaultView(viewID, objectID, containerTag);
		}

		/// <summary>
		/// Eine neue benutzerspezifische Ansicht in der ViewsFolder-Struktur erstellen (normale Benutzer) oder in  
		/// der OutlookUserViews-Struktur (Outlook-Benutzer).
		/// </summary>
		/// <param name="viewDescriptor">Ansichtsbeschreibung der neuen Ansicht</param>
		/// <returns>Ansichtsbeschreibung der neue Ansicht - falls der Rückgabe Null ist, ist ein Fehler aufgetreten</returns>
		public ViewDescriptor CreateView(ViewDescriptor viewDescriptor)
		{
			_Stats.DoStat("ViewsManager.CreateView");
			// A null return from the wrapped manager is passed straight back to the caller,
			// because this class never inspects results.
			return _Manager.CreateView(viewDescriptor);
		}

		/// <summary>
		/// Erzeuge für einen Outlook-Ordner ein benutzerdefinierte Ansicht und sorge für die Zuordnung zum Ordner.
		/// </summary>
		/// <param name="folderOID">Der Ordner, für den die Ansicht erstellt werden soll.</param>
		public void CreateViewForOutlookFolder(OID folderOID)
		{
			_Stats.DoStat("ViewsManager.CreateViewForOutlookFolder");
			_Manager.CreateViewForOutlookFolder(folderOID);
		}


		///<summary>
		/// Erzeuge für einen Outlook-Ordner ein benutzerdefinierte Ansicht unter Angabe der Parentfolder-interpretation
		///</summary>
		/// <param name="folderOID">Der Ordner, für den die Ansicht erstellt werden soll.</param>
		/// <param name="parentFolderOID">Der Parent-Ordner, unter dem die Ansicht des folderOID erstellt werden soll.</param>
		/// <param name="actAsUserOID">Benutzer, für den die Ansicht erzeugt werden soll.</param>
		/// <param name="IPMSubTreeOID">IPMSubtree, in dem Benutzerpostfach, bei der Ansicht eingeordnet werden soll.</param>
		public void CreateViewForOutlookFolder(OID folderOID, OID parentFolderOID, OID actAsUserOID, OID IPMSubTreeOID
			)
		{
			_Stats.DoStat("ViewsManager.CreateViewForOutlookFolder v2");
			// The second overload counts under a key with a " v2" suffix, so the two
			// CreateViewForOutlookFolder overloads show up as separate entries in the statistics.
			_Manager.CreateViewForOutlookFolder(folderOID, parentFolderOID, actAsUserOID, IPMSubTreeOID
				);
		}

		/// <summary>
		/// Lösche die Ansichten der übergebenen Ordner. Dabei werden jeweils
		/// die Ansichten im Ordner, im Ordner-userdefinedView-Verzeichnis und im
		/// Ordner-userdefinedViews-Verzeichnis gelöscht.
		/// </summary>
		/// <param name="folderOID">Die Folder, deren Views geloescht werden sollen...</param>
		public void ClearOutlookViews(params OID[] folderOID)
		{
			// One call counts once no matter how many folders are passed, so the figure shows
			// requests, not folders cleared. An empty argument list is still counted and passed on
			// unchanged.
			_Stats.DoStat("ViewsManager.ClearOutlookViews");
			_Manager.ClearOutlookViews(folderOID);
		}

		/// <summary>
		/// Lösche alle benutzerdefinierten Ansichten zu einem Objekt-ID-Objekt.
		/// </summary>
		/// <param name="objectID">Objekt-ID des Ansichts-Objekts</param>
		/// <param name="containerTag">der Container der Ansichts-Container</param>
		public void RemoveAllUserViews(OID objectID, TPropertyTag containerTag)
		{
			_Stats.DoStat("ViewsManager.RemoveAllUserViews");
			_Manager.RemoveAllUserViews(objectID, containerTag);
		}
		#endregion
	}
}
