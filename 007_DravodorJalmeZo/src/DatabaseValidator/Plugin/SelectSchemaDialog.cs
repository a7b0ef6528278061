/*
 * Modal chooser that shows the server's schema dictionary as a tree and returns the object the
 * user picks. The constructor lists, for each category, which attributes the tree expands and
 * displays: the dictionary's schema groups, each group's schemas, and a display name on every
 * node. The two flags pick which leaf schema category is listed. Tree events record the selected
 * object and enable OK only through _ApplyableObjectSelected. Choosing an applicable node closes
 * the dialog with OK, and SelectedObject hands the result back to the caller.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
  internal class SelectSchemaDialog : ChooseObjectDialog {
    private static readonly DS.OID _SchemaDictionaryOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaDictionary;
    private const string _SchemaDictionaryCategoryName = "JalmeZo.System.Data.Schema management.Schema dictionary";
    private const string _SchemaGroupsHierarchyAttributeName = "Schema groups";
    private const string _SchemaGroupCategoryName = "JalmeZo.System.Data.Schema management.Schema group";
    private const string _SchemaHierarchyAttributeName = "Schemas";
    private const string _SchemaCategoryName = "JalmeZo.System.Data.Schema management.Schema";
    private const string _CategorySchemaCategoryName = "JalmeZo.System.Data.Schema management.Category schema";
    private const string _ObjectSchemaCategoryName = "JalmeZo.System.Data.Schema management.Object schema";
    private const string _DisplayNameAttributeName = "Display name";

    private bool _ShowCategorySchemas;
    private bool _ShowObjectSchemas;

    private IObjectHolder _SelectedObject;

    /// <summary>
    /// categorySchema and objectSchema pick the leaf category. Both true shows the common schema
    /// category, and only categorySchema shows category schemas. Any other combination, including
    /// both false, shows object schemas.
    /// </summary>
    public SelectSchemaDialog(IJalmeZoSession session, bool categorySchema, bool objectSchema)
      : base() {
      _ShowCategorySchemas = categorySchema;
      _ShowObjectSchemas = objectSchema;
      Text = Resources.SelectSchemaDialogTitle;
      Label = Resources.SelectSchemaDialogLabel;
      CategoriesNamesCollection ccollection = new CategoriesNamesCollection();
      AttributeNamesCollection coll = ccollection.Add(_SchemaDictionaryCategoryName);
      coll.Add(_SchemaGroupsHierarchyAttributeName);
      coll.Add(_DisplayNameAttributeName);
      coll = ccollection.Add(_SchemaGroupCategoryName);
      coll.Add(_SchemaHierarchyAttributeName);
      coll.Add(_DisplayNameAttributeName);
      if (categorySchema && objectSchema) {
        coll = ccollection.Add(_SchemaCategoryName);
      }
      else if (categorySchema) {
        coll = ccollection.Add(_CategorySchemaCategoryName);
      }
      else {
        coll = ccollection.Add(_ObjectSchemaCategoryName);
      }
      // This display name goes to whichever leaf category the branch above added.
      coll.Add(_DisplayNameAttributeName);
      ObjectTree.AfterSelect += new EventHandler(ObjectTree_AfterSelect2);
      ObjectTree.OnObjectChoosed += new EventHandler(ObjectTree_OnObjectChoosed);

      ObjectTree.AppendRootObject(session.OpenObject(_SchemaDictionaryOID), ccollection);
    }

    void ObjectTree_AfterSelect2(object sender, EventArgs e)
    {
      _SelectedObject = ObjectTree.SelectedObject;
      // The selection is stored even when it fails the check; only the OK button reflects the
      // check.
      ButtonOK.Enabled = _ApplyableObjectSelected;
    }

    void ObjectTree_OnObjectChoosed(object sender, EventArgs e)
    {
      if (_ApplyableObjectSelected) {
        // Assigning DialogResult on the modal form closes it with OK. A chosen node that fails the
        // check is ignored.
        Form.DialogResult = System.Windows.Forms.DialogResult.OK;
      }
    }

    bool _ApplyableObjectSelected
    {
      get
      {
        // Exactly one node must be selected, and it must have no container attribute. No selection
        // or several selected nodes keep OK disabled.
        if (ObjectTree.Count == 1 && ObjectTree[0].ContainerAttribute == null) {
          IObjectHolder o = ObjectTree[0].Object;
          if (o != null) {
            ICategoryDescriptionHolder category = o.Category;
            // Dictionary and group nodes pass regardless of the flags, so the returned object may
            // be a container rather than a schema. Schema nodes pass only when their category, or
            // a base category, matches a flag that is set. For example, with categorySchema=true
            // and objectSchema=false, a category schema passes and an object schema fails.
            if (category.IsOrInheritedFrom(_SchemaDictionaryCategoryName) ||
              category.IsOrInheritedFrom(_SchemaGroupCategoryName)) {
              return true;
            }
            if (_ShowCategorySchemas && category.IsOrInheritedFrom(_CategorySchemaCategoryName)) {
              return true;
            }
            if (_ShowObjectSchemas && category.IsOrInheritedFrom(_ObjectSchemaCategoryName)) {
              return true;
            }
          }
        }
        return false;
      }
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSchemaDialog));
      this.SuspendLayout();
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.Name = "SelectSchemaDialog";
      ((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
      this.ResumeLayout(false);

    }

    public IObjectHolder SelectedObject
    {
      get { return _SelectedObject; }
      // Null is ignored. A non-null value selects the node in the tree; the getter changes only
      // when AfterSelect then records the tree's selection.
      set { if (value != null) { ObjectTree.SelectedObject = value; } }
    }

    protected override void OnClosed(EventArgs e)
    {
      // The tree is cleared before the base close handling runs, so no nodes remain after the
      // dialog closes.
      ObjectTree.Clear();
      base.OnClosed(e);
    }

    protected override void ChooseObject()
    {
      
    }

    protected override void UpdateButtonsState()
    {
      base.UpdateButtonsState();
      // Recomputed after the base logic so that this dialog's rule for OK replaces whatever the
      // base set.
      _OKButton.Enabled = _ApplyableObjectSelected;
    }

  }
}
