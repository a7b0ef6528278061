using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
  /// <summary>
  /// Formulär-informationsklass för fysisk persons behållare-formulär.
  /// </summary>
  public class PhysicalPersonInplaceContainerFormInfo : IFormInfo, IExtensionContextInfo
  {
    #region IFormInfo Members

    /// <summary>
    /// Anger formulärets kontext (där den ska visas).
    /// </summary>
    public FormContext Context
    {
      // Inplace marks the form as shown inside the host view.
      get { return FormContext.Inplace; }
    }

    /// <summary>
    /// Anger formulärets prioritet.
    /// </summary>
    public FormPriority Priority
    {
      get { return FormPriority.Normal; }
    }

    /// <summary>
    /// Skapar en instans av formuläret.
    /// </summary>
    /// <returns>Skapat formulär.</returns>
    public IForm CreateInstance()
    {
      // Every call creates a separate form; no instance is shared between callers.
      return new PhysicalPersonInplaceContainerForm();
    }

    /// <summary>
    /// Skapar en kopia av denna typ.
    /// </summary>
    public IFormInfo Clone()
    {
      // The class holds no fields, so a fresh instance is an exact copy.
      return new PhysicalPersonInplaceContainerFormInfo();
    }

    #endregion

    #region IExtensionContextInfo Members

    /// <summary>
    /// Anger symbolbild för formuläret.
    /// </summary>
    public System.Drawing.Image Icon
    {
      get { return Resources.image_PhysicalPersons; }
    }

    /// <summary>
    /// Anger formulärets unika namn.
    /// </summary>
    public string UniqueName
    {
      // Reads the name from the form class, so this info and the form it creates always report the
      // same unique name.
      get { return PhysicalPersonInplaceContainerForm.UniqueName; }
    }

    /// <summary>
    /// Anger formulärets namn.
    /// </summary>
    public string Name
    {
      get { return Resources.PhysicalPersonInplaceContainerFormName; }
    }

    /// <summary>
    /// Anger formulärets beskrivning.
    /// </summary>
    public string Description
    {
      get { return Resources.PhysicalPersonInplaceContainerFormDescription; }
    }

    /// <summary>
    /// Anger formulärets kategorinamn.
    /// </summary>
    public string[] CategoryNames
    {
      get
      {
        // A new array is built on every call, so a caller that changes it cannot alter what later
        // callers receive.
        return new string[]{ 
          "JalmeZo.Business logic.Physical person subsystem.Physical person.Document", 
          "JalmeZo.Business logic.Physical person subsystem.Physical person.Folder" 
        };
      }
    }

    /// <summary>
    /// Hämtar attribut som ordnats i angiven kategori.
    /// </summary>
    /// <param name="categoryName">Kategori som ska sorteras i.</param>
    /// <returns>Attributnamn.</returns>
    public string[] GetCategoryAttributeNames(string categoryName)
    {
      // The same two attribute names are returned for every category; the argument is not
      // consulted, so any value, including null, gives this list.
      return new string[] { "Physical perons correspondents", "Records" };
    }

    #endregion

    #region ICommandsInfo Members

    /// <summary>
    /// The container form offers the actions of the object container form it extends.
    /// </summary>
    public IActionInfo[] ActionInfos
    {
      get { return ObjectContainerInplaceFormActions.ActionInfos; }
    }

    #endregion
  }
}
