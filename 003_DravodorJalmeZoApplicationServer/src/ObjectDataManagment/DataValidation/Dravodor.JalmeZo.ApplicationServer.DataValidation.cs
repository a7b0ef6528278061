namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation
{
	  using System;
	  using Ch.Elca.Iiop.Idl;
	  using FD;

	  
	  public enum CategoryValidationMode {
	    /// <summary>
	    /// EqualityOrInheritance is 0, so it is the default mode of a new validator.
	    /// </summary>
	    EqualityOrInheritance = 0,
	    Equality = 1
	  }
	  

	  public enum PropertiesValidationMode {
	    /// <summary>
	    /// Always is 0 and is the default. AtObjectCreation limits property checks to creation.
	    /// </summary>
	    Always = 0,
	    AtObjectCreation = 1
	  }
	  

	  /// <summary> HelperInterface: IValidator </summary>
	  public interface IValidator : FD.XInterface, FD.IPingable, Ch.Elca.Iiop.Idl.IIdlEntity, System.IDisposable {  
	    /// <summary> Proxied method: CategoryValidationMode { get; set; } </summary>
	    CategoryValidationMode CategoryValidationMode { get; set; }
	    /// <summary> Proxied method: PropertiesValidationMode { get; set; } </summary>
	    PropertiesValidationMode PropertiesValidationMode { get; set; }
	    /// <summary> Proxied method: AddValidatableObjects </summary>
	    void AddValidatableObjects(params ObjectData[] objectData);
	    /// <summary> Proxied method: Validate </summary>
	    void Validate();
	    /// <summary> Proxied method: ValidateWithObjectCreationResults </summary>
	    bool[] ValidateWithObjectCreationResults();
	  }
	  
}
