/*
 * Declares the status codes, flag set and integer constants used by object data operations; every
 * enum member has an explicit value, so each name maps to a fixed number.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
	  using System;
	  using Ch.Elca.Iiop.Idl;
	  using org.omg.CORBA;

	  
	  public enum ObjectResult {
	    NotExist = -1,
	    NoError = 0,
	    Created = 1,
	    AlreadyExist = 2,
	    AccessDenied = -2
	  }
	  public enum PropertyResult {
	    NotExist = -3,
	    AccessDenied = -4,
	    TooBig = -5,
	    Inserted = 2,
	    IsVirtualContainer = -6,
	    Updated = 1,
	    AlreadyExist = -1,
	    Deleted = 3,
	    InvalidArgument = -7,
	    NoError = 0,
	    ObjectNotExist = -2
	  }
	  

	  /// <summary>
	  /// Composite members are bitwise unions of the single bits: OnlyRelations 257 is
	  /// ObjectRelations 256 plus ParentObjects 1, OnlyData 40 is ObjectsData 8 plus
	  /// ObjectsBinaryData 32, and All 361 adds Scheme 64 to AllWithoutScheme 297.
	  /// </summary>
	  [System.FlagsAttribute()]
	  public enum XmlObjectDeployerFlags {
	    ParentObjects = 1,
	    ObjectRelations = 256,
	    ImplicitChildObjects = 128,
	    ObjectsData = 8,
	    ObjectsBinaryData = 32,
	    Scheme = 64,
	    OnlyRelations = 257,
	    OnlyData = 40,
	    AllWithoutScheme = 297,
	    All = 361
	  }
	  

	  public enum StreamFetchKind {
	    Detached = 2,
	    AtOnce = 0,
	    Lazy = 1
	  }
	  

	  public static class PropertyErrors {
	    
	    public const int NotFound = -2147221233;
	  
	    public const int TooBig = -2147220731;
	  }
	  
}
