namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.AdministratorForm
{
  /// <summary>
  /// Metadata for an administrator form.
  /// </summary>
  public interface IAdministratorFormInfo
   {
    string UniqueName { get; }
    string DisplayName { get; }
    string Description { get; }
    System.Drawing.Image Image { get; }
    DS.OID ObjectOID { get; }
    /// <summary>
    /// When null, no container tag is set.
    /// </summary>
    DS.TPropertyTag? ContextContainerTag { get; }

    /// <summary>
    /// Form server url, usually "/Administrator.aspx", "/Reports/Administrator.rdl"
    /// </summary>
    string HelpUrl { get; }

    /// <summary>
    /// Name of functional module responsible for this component ("JalmeZo" by default). This name should be appropriate with license server information.
    /// </summary>
    string LicenseModuleName { get;}
   }
}
