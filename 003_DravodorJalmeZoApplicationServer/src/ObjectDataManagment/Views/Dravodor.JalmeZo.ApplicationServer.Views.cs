namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views
{
	  using Ch.Elca.Iiop.Idl;
	  using FD;
	  using DS;

	  
	  /// <summary> HelperInterface: IViewsManager </summary>
	  public interface IViewsManager {  
	    /// <summary> Proxied method: GetView </summary>
	    ViewDescriptor GetView(OID objectID, TPropertyTag containerTag); /// <summary> Proxied method: GetViewFromCategory </summary>
	    /// <summary>
	    /// This is keyed by category instead of object, as GetView is. Both take the same container
	    /// tag.
	    /// </summary>
	    ViewDescriptor GetViewFromCategory(OID categoryID, TPropertyTag containerTag); /// <summary> Proxied method: GetParentForNewUserView </summary>
	    OID GetParentForNewUserView(OID objectID, TPropertyTag containerTag); /// <summary> Proxied method: GetParentAttributeForNewUserView </summary>
	    OID GetParentAttributeForNewUserView(OID categoryID, TPropertyTag containerTag); /// <summary> Proxied method: GetAvailableViews </summary>
	    ViewDescriptor[] GetAvailableViews(OID objectID, TPropertyTag containerTag); /// <summary> Proxied method: GetAvailableAllViews </summary>
	    ViewDescriptor[] GetAvailableAllViews(OID objectID, TPropertyTag containerTag); /// <summary> Proxied method: GetAvailableViewsForUserChoose </summary>
	    ViewDescriptor[] GetAvailableViewsForUserChoose(OID objectID, TPropertyTag containerTag); /// <summary> Proxied method: GetAvailableViewsByCategory </summary>
	    ViewDescriptor[] GetAvailableViewsByCategory(OID categoryOID, TPropertyTag containerTag); /// <summary> Proxied method: SetDefaultView </summary>
	    void SetDefaultView(OID viewID, OID objectID, TPropertyTag containerTag); /// <summary> Proxied method: CreateView </summary>
	    ViewDescriptor CreateView(ViewDescriptor viewDescriptor); /// <summary> Proxied method: CreateViewForOutlookFolder </summary>
	    void CreateViewForOutlookFolder(OID folderOID); /// <summary> Proxied method: CreateViewForOutlookFolder </summary>
	    /// <summary>
	    /// This is the extended overload of the single-argument CreateViewForOutlookFolder. Its OID
	    /// arguments are positional, so keep the order: folder, parent folder, act-as user, then
	    /// IPMSubTreeOID.
	    /// </summary>
	    void CreateViewForOutlookFolder(OID folderOID, OID parentFolderOID, OID actAsUserOID, OID IPMSubTreeOID); /// <summary> Proxied method: ClearOutlookViews </summary>
	    void ClearOutlookViews(params OID[] folderOID); /// <summary> Proxied method: RemoveAllUserViews </summary>
	    void RemoveAllUserViews(OID objectID, TPropertyTag containerTag);
	  }
	  
}
