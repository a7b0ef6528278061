/*
 * Declares a remote collection of IScript objects, which IFolder inherits. Callers list location
 * strings alone or with names, then open or delete a script by location string, or create one with
 * no arguments. Like IFiltersCollection, it derives from FD.XInterface.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IScriptsCollection
  
  
  /// <summary>Interface mapping for IDL interface 'IScriptsCollection'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IScriptsCollection:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IScriptsCollection : FD.XInterface {
    
    /// <summary>
    /// This listing is read-only. The bound of 0 makes the IDL sequence unbounded, and each element
    /// is a wstring.
    /// </summary>
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("ScriptLocationStrings")]
    string[] ScriptLocationStrings {
      [FromIdlNameAttribute("_get_ScriptLocationStrings")]
      [return: StringValueAttribute()]
      [return: WideCharAttribute(true)]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
    
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("ScriptLocationStringsAndNames")]
    CallaTia.TLocationStringAndName[] ScriptLocationStringsAndNames {
      [FromIdlNameAttribute("_get_ScriptLocationStringsAndNames")]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
    
    [FromIdlNameAttribute("CreateScript")]
    CallaTia.IScript CreateScript();
    
    /// <summary>
    /// OpenScript and DeleteScript take the same kind of argument, a wstring named
    /// ScriptLocationString.
    /// </summary>
    [FromIdlNameAttribute("OpenScript")]
    CallaTia.IScript OpenScript([WideCharAttribute(true)] [StringValueAttribute()] string ScriptLocationString);
    
    [FromIdlNameAttribute("DeleteScript")]
    void DeleteScript([WideCharAttribute(true)] [StringValueAttribute()] string ScriptLocationString);
  }
  #endregion
  #endregion
}
