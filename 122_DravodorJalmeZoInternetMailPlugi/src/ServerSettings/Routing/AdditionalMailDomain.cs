using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing
{
  /// <summary>
  /// Панель частных свойств объекта "Дополнительный домен отправителя".
  /// </summary>
  [Browsable( false )]
  [ToolboxItem( false )]
  public partial class AdditionalMailDomain : BasePropertiesControl
  {
    /// <summary>
    /// Уникальное имя панели свойств.
    /// </summary>
    public static string UniqueName = typeof( AdditionalMailDomain ).FullName;

    /// <summary>
    /// Set while the form loads so that filling the text box does not count as a user edit.
    /// </summary>
    private bool _IsLoading;
    private string _DomainName;

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public AdditionalMailDomain()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Уникальное имя формы.
    /// </summary>
    protected override string FormUniqueName
    {
      get { return UniqueName; }
    }

    /// <summary>
    /// Блок, выполняемый при инициализации формы.
    /// </summary>
    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();

      _IsLoading = true;

      if ( IsNewObject == false )
      {
        // For an existing object the display name is the domain name and serves as the baseline
        // for change tracking.
        textBox1.Text = _DomainName = ObjectHolder.DisplayName;
      }

      _IsLoading = false;
    }

    private void textBox1_TextChanged( object sender, EventArgs e )
    {
      // Load-time changes are ignored only for existing objects; for a new object every change is
      // reported, so the form becomes dirty.
      if ( _IsLoading && IsNewObject == false ) return;

      ProcessValueChanged( "Display name", _DomainName, textBox1.Text );

      // Clears the empty-name error as soon as the user types.
      errorProvider1.Clear();
    }


    /// <summary>
    /// Свойство, определяющее, можно ли сохранять свойства.
    /// </summary>
    public override bool CanSave
    {
      get
      {
        // An empty domain name blocks saving and shows the error next to the box; the -20 padding
        // moves the icon left into the text box.
        if ( String.IsNullOrEmpty( textBox1.Text ) )
        {
          this.errorProvider1.SetError( textBox1, Resource.DomainNameIsEmpty );
          this.errorProvider1.SetIconPadding( textBox1, -20 );
          return false;
        }
        return base.CanSave;
      }
    }


    /// <summary>
    /// Метод, выполняемый после сохранения изменений формы.
    /// </summary>
    public override void SaveCompleted()
    {
      base.SaveCompleted();

      // The saved text becomes the new baseline for later change reports.
      _DomainName = textBox1.Text;
    }


    /// <summary>
    /// Метод, выполняющийся при вызове из потока пользовательского интерфейса любого доступного действия.
    /// </summary>
    /// <param name="actionUniqueName">Уникальное имя действия.</param>
    public override void ActionPerform( string actionUniqueName )
    {
      base.ActionPerform( actionUniqueName );
    }
  }
}
