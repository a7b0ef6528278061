/*
 * Declares the remote dictionary of field display settings. CreateFieldsDisplaySettings returns a
 * new entry. OpenFieldsDisplaySettings and DeleteFieldsDisplaySettings identify an entry by
 * location string, and the two read-only attributes list those location strings, either alone or
 * paired with names. Like the other dictionaries, it inherits name, comment and storage members.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IFieldsDisplaySettingsDictionary
  
  
  /// <summary>Interface mapping for IDL interface 'IFieldsDisplaySettingsDictionary'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IFieldsDisplaySettingsDictionary:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IFieldsDisplaySettingsDictionary : CallaTia.INameableCommentableStorable {
    
    [FromIdlNameAttribute("CreateFieldsDisplaySettings")]
    CallaTia.IFieldsDisplaySettings CreateFieldsDisplaySettings();
    
    [FromIdlNameAttribute("OpenFieldsDisplaySettings")]
    CallaTia.IFieldsDisplaySettings OpenFieldsDisplaySettings([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
    
    [FromIdlNameAttribute("DeleteFieldsDisplaySettings")]
    void DeleteFieldsDisplaySettings([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);
    
    /// <summary>
    /// The getter maps to the IDL operation _get_FieldsDisplaySettingsLocationStrings, which is the
    /// CORBA naming for reading an attribute. No setter is declared, so clients cannot assign the
    /// list.
    /// </summary>
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("FieldsDisplaySettingsLocationStrings")]
    string[] FieldsDisplaySettingsLocationStrings {
      [FromIdlNameAttribute("_get_FieldsDisplaySettingsLocationStrings")]
      [return: WideCharAttribute(true)]
      [return: StringValueAttribute()]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
    
    /// <summary>
    /// Location strings come back together with names in TLocationStringAndName records, so a
    /// caller can show names without opening each entry.
    /// </summary>
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("FieldsDisplaySettingsLocationStringsAndNames")]
    CallaTia.TLocationStringAndName[] FieldsDisplaySettingsLocationStringsAndNames {
      [FromIdlNameAttribute("_get_FieldsDisplaySettingsLocationStringsAndNames")]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
  }
  #endregion
  #endregion
}
