/*
 * Settings entry that creates a single `RoutesTemplateContainer` the first time it is shown, docks
 * it to fill the parent and adds it to the main form, then shows that same instance on every later
 * call.
 */
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.SettingsControls;
using Dravodor.FUIS;


namespace Dravodor.AdministratorWizard.UI.RoutesTemplate
{
  public class RoutesTemplateControlHolder :
    BaseSettingsControlHolder
  {
    private RoutesTemplateContainer _RoutesTemplateContainer;

    public RoutesTemplateControlHolder(IMainForm mainForm) : base(mainForm)
    {
    }

    public override string UniqueName
    {
      get { return typeof(RoutesTemplateControlHolder).FullName; }
    }

    public override string DisplayName
    {
        get
		{ 
			return Resource.RoutesTemplate;
		}
    }

    public override string Description
    {
        get
		{ 
			return Resource.RoutesTemplate;
		}
    }

    public override System.Drawing.Image Image { get { return Resource.branch_element; } }

    /// <summary>
    /// Creation happens once; later calls reuse the existing container.
    /// </summary>
    private void _CreateRoutesTemplateContainerIfNeed()
    {
      if (_RoutesTemplateContainer != null)
        return;

      _RoutesTemplateContainer = new RoutesTemplateContainer(_MainForm.DravodorAdministrativeSession);
      _RoutesTemplateContainer.Dock = DockStyle.Fill;
      _MainForm.AddControl(_RoutesTemplateContainer);
    }

    public override Control ShowControl()
    {
      _CreateRoutesTemplateContainerIfNeed();
      _MainForm.ShowControl(_RoutesTemplateContainer);

      return _RoutesTemplateContainer;
    }

    /// <summary>
    /// Returns an empty string until `ShowControl` has created the container, then returns the
    /// container's help-link value.
    /// </summary>
    public override string Url
    {
      get
      {
        return _RoutesTemplateContainer == null ? string.Empty : _RoutesTemplateContainer.Url;
      }
    }
  }
}
