/*
 * Declares a remote folder that joins collections of documents, document templates, filters and
 * scripts with naming and storage, and adds a tree of subfolders. Subfolders can be listed by
 * location string, listed with names, or counted. They can be opened by location string, by a
 * single name or by an array of names, and they can also be created or deleted. AddFilterCopy
 * takes the location string of a filter.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IFolder
  
  
  /// <summary>Interface mapping for IDL interface 'IFolder'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IFolder:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IFolder : CallaTia.IDocumentsCollection, CallaTia.INameableCommentableStorable, CallaTia.IDocumentTemplateCollection, CallaTia.IFiltersCollection, CallaTia.IScriptsCollection {
    
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("SubfolderLocationStrings")]
    string[] SubfolderLocationStrings {
      [FromIdlNameAttribute("_get_SubfolderLocationStrings")]
      [return: IdlSequenceAttribute(((long)(0)))]
      [return: WideCharAttribute(true)]
      [return: StringValueAttribute()]
      get;
    }
    
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("SubfolderLocationStringsAndNames")]
    CallaTia.TLocationStringAndName[] SubfolderLocationStringsAndNames {
      [FromIdlNameAttribute("_get_SubfolderLocationStringsAndNames")]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
    
    /// <summary>
    /// SubfoldersCount is read-only and maps to an IDL long, which is a 32-bit int in C#.
    /// </summary>
    [FromIdlNameAttribute("SubfoldersCount")]
    int SubfoldersCount {
      [FromIdlNameAttribute("_get_SubfoldersCount")]
      get;
    }
    
    [FromIdlNameAttribute("CreateSubfolder")]
    CallaTia.IFolder CreateSubfolder();
    
    [FromIdlNameAttribute("OpenSubfolder")]
    CallaTia.IFolder OpenSubfolder([WideCharAttribute(true)] [StringValueAttribute()] string FolderLocationString);
    
    [FromIdlNameAttribute("OpenSubfolderByName")]
    CallaTia.IFolder OpenSubfolderByName([WideCharAttribute(true)] [StringValueAttribute()] string FolderName);
    
    /// <summary>
    /// Unlike OpenSubfolderByName, this takes an unbounded IDL sequence of wstring names rather
    /// than a single name.
    /// </summary>
    [FromIdlNameAttribute("OpenSubfolderByNames")]
    CallaTia.IFolder OpenSubfolderByNames([WideCharAttribute(true)] [StringValueAttribute()] [IdlSequenceAttribute(((long)(0)))] string[] SubfoldersNames);
    
    /// <summary>
    /// DeleteSubfolder identifies the folder by a location string, as listed by
    /// SubfolderLocationStrings, and not by name.
    /// </summary>
    [FromIdlNameAttribute("DeleteSubfolder")]
    void DeleteSubfolder([WideCharAttribute(true)] [StringValueAttribute()] string FolderLocationString);
    
    /// <summary>
    /// AddFilterCopy returns nothing, so a caller that needs the copy has to find it through the
    /// inherited filter listings.
    /// </summary>
    [FromIdlNameAttribute("AddFilterCopy")]
    void AddFilterCopy([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
  }
  #endregion
  #endregion
}
