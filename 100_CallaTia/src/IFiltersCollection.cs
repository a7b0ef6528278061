/*
 * Declares a remote collection whose items are DS.IFilter objects. Callers create a filter, or
 * take a location string from FilterLocationStrings or FilterLocationStringsAndNames to open or
 * delete one. Unlike the dictionaries, it derives from FD.XInterface rather than
 * INameableCommentableStorable, and IFolder inherits it next to its other collections.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IFiltersCollection
  
  /// <summary>Interface mapping for IDL interface 'IFiltersCollection'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IFiltersCollection:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IFiltersCollection : FD.XInterface {
    
    [FromIdlNameAttribute("CreateFilter")]
    DS.IFilter CreateFilter();
    
    /// <summary>
    /// OpenFilter and DeleteFilter identify a filter only by its location string, which is sent as
    /// a wstring.
    /// </summary>
    [FromIdlNameAttribute("OpenFilter")]
    DS.IFilter OpenFilter([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
    
    [FromIdlNameAttribute("DeleteFilter")]
    void DeleteFilter([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);

    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("FilterLocationStrings")]
    string[] FilterLocationStrings {
      [FromIdlNameAttribute("_get_FilterLocationStrings")]
      [return: WideCharAttribute(true)]
      [return: StringValueAttribute()]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
    
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("FilterLocationStringsAndNames")]
    CallaTia.TLocationStringAndName[] FilterLocationStringsAndNames {
      [FromIdlNameAttribute("_get_FilterLocationStringsAndNames")]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
  }
  #endregion
  #endregion
}
