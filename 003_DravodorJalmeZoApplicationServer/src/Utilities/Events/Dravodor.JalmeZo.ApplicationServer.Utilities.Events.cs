namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Events
{
	  using System;
	  using Ch.Elca.Iiop.Idl;
	  using FD;
	  using Ch.Elca.Iiop;
	  using DS;
	  using DS.Events;
	  using Dravodor.JalmeZo.ApplicationServer.Utilities;

	  
	  /// <summary> HelperInterface: IObjectContainerNotifier </summary>
	  public interface IObjectContainerNotifier : IObjectContainerNotifierBase {
	    /// <summary> Proxied method: OnRowsAdded </summary>
	    void OnRowsAdded(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs); /// <summary> Proxied method: OnRowsDeleted </summary>
	    /// <summary>
	    /// parentOIDs and containerTags are separate arrays, so the order of entries in each must
	    /// match between them.
	    /// </summary>
	    void OnRowsDeleted(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] objectOIDs); /// <summary> Proxied method: OnRowsModified </summary>
	    /// <summary>
	    /// modifiedTags is a two-level array, with one TPropertyTag[] for each entry in objectOIDs.
	    /// </summary>
	    void OnRowsModified(OID[] objectOIDs, TPropertyTag[][] modifiedTags);
	  }

	  /// <summary> HelperInterface: IObjectContainerNotifierEx </summary>
	  public interface IObjectContainerNotifierEx : IObjectContainerNotifierBase {
	    /// <summary> Proxied method: OnRowsAdded </summary>
	    void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events); /// <summary> Proxied method: OnRowsDeleted </summary>
	    /// <summary>
	    /// Compared with the base notifier, this adds category arrays alongside the parent and
	    /// object arrays, plus _Event data. Keep every array aligned to the same order.
	    /// </summary>
	    void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events); /// <summary> Proxied method: OnRowsModified </summary>
	    void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events);
	  }

	  /// <summary> HelperInterface: IObjectContainerNotifierEx2 </summary>
	  public interface IObjectContainerNotifierEx2 : IObjectContainerNotifierEx {
	    /// <summary> Proxied method: OnNonContainerEvents </summary>
	    void OnNonContainerEvents(_Event[] events);
	  }

	  
}


namespace Dravodor.JalmeZo.ApplicationServer.Utilities
{
	  using System;
	  using Ch.Elca.Iiop.Idl;
	  using FD;

	  
	  /// <summary> HelperInterface: IObjectProxy </summary>
	  public interface IObjectProxy {  
	    /// <summary> Proxied method: GetInterface </summary>
	    object GetInterface(Type interfaceType);
	  }

	  
}
