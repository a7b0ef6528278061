/*
 * Plain data holder for an NPA project, filled by LoadNPA and read when building LegalActApproval
 * blocks; every property is public get/set and starts at its default.
 */
using System;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject
{
  /// <summary>
  /// НПА
  /// </summary>
  public class NPADocument
  {
    public NPADocument()
    {
    }

    public DS.OID ID
    {
      get;
      set;
    }
    public string NPAGuid
    {
      get;
      set;
    }

    public string Name
    {
      get;
      set;
    }

    public string Description
    {
      get;
      set;
    }

    public int Stage
    {
      get;
      set;
    }

    public string URN
    {
      get;
      set;
    }

    public string TypeCode
    {
      get;
      set;
    }

  }

}
