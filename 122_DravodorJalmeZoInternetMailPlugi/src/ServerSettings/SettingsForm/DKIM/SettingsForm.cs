/*
 * Edits the DKIM attributes of one object holder: selector, domain name, signed headers list and
 * private key. The holder constructor loads the current values, remembers the initial selector and
 * domain, then attaches the button handlers. The private key is copied from a chosen file straight
 * into the object's binary stream. The headers list is written to the holder as soon as its editor
 * closes. Selector and domain text is written only when OK is clicked, followed by one SaveChanges
 * if anything changed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.DKIM;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TextEditorForm;
using Dravodor.TemplateLibrary;
using System.IO;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.DKIM
{
  public partial class SettingsForm : Form
  {
    private IObjectHolder _ObjectHolder;

    private string _InitialDomainName;
    private string _InitialSelector;
    private bool _SignedHeadersChanged;

    public SettingsForm()
    {
      InitializeComponent();
    }



    /// <summary>
    /// Only this constructor loads values and attaches the file, delete and headers handlers; the
    /// parameterless one just builds the controls.
    /// </summary>
    public SettingsForm(IObjectHolder holder)
      : this()
    {
      _ObjectHolder = holder;
      _ActivateRoutine();
    }


    private void _ActivateRoutine()
    {
      // An initial value stays null when its attribute is absent, which matters for the
      // comparisons in _SaveChanges.
      if ( _ObjectHolder[Attributes.SelectorSubdividingTheNamespace.Tag].Exists )
      {
        _SelectorTextBox.Text = _InitialSelector = _ObjectHolder[Attributes.SelectorSubdividingTheNamespace.Tag].StringValue;
      }
      if ( _ObjectHolder[Attributes.DomainName.Tag].Exists )
      {
        _DomainNameTextBox.Text = _InitialDomainName = _ObjectHolder[Attributes.DomainName.Tag].StringValue;
      }

      
      _DeleteButton.Enabled = false;
      // The key itself is never shown; the box only tells whether one is stored, and Delete is
      // enabled only then.
      if ( _ObjectHolder[Attributes.PrivateKey.Tag].Exists )
      {
        _PrivateKeyTextBox.Text = Resources.KeyLoadedText;
        _DeleteButton.Enabled = true;
      }

      _AdviseOnEvents();
    }


    private void _AdviseOnEvents()
    {
      _ConfigureHeadersButton.Click += _ConfigureHeadersButton_Click;
      _ChoiceFileButton.Click += _ChoiceFileButton_Click;
      _DeleteButton.Click += _DeleteButton_Click;
    }


    private void _DeleteButton_Click( object sender, EventArgs e )
    {
      _ObjectHolder[Attributes.PrivateKey.Tag].DeleteValue();
      _PrivateKeyTextBox.Text = string.Empty;
      _DeleteButton.Enabled = false;
    }


    private void _ChoiceFileButton_Click( object sender, EventArgs e )
    {
      using ( var open = new OpenFileDialog() )
      {
        open.Multiselect = false;
        if ( open.ShowDialog() != DialogResult.OK ) return;

        // The file is opened read-only and copied into the private key stream, which is opened
        // with CreateAndReadWrite; SetLength then makes the stored length equal the file length.
        using ( var fileStreamino = File.Open( open.FileName, FileMode.Open, FileAccess.Read ) )
        {
          using ( var jalmeZoStreamino = StreamAccessOptimizer.WrapStream( _ObjectHolder.Session.ObjectDataManager.UpdateBinaryStream( _ObjectHolder.Id, Attributes.PrivateKey.Tag, BinaryStreamAccessMode.CreateAndReadWrite ) ) )
          {
            StreamCopy.Copy( fileStreamino, jalmeZoStreamino );
            jalmeZoStreamino.SetLength( fileStreamino.Length );
          }
        }

        _PrivateKeyTextBox.Text = Resources.KeyLoadedText;
        _DeleteButton.Enabled = true;
      }
    }


    private void _ConfigureHeadersButton_Click( object sender, EventArgs e )
    {
      string[] initial = null;
      if ( _ObjectHolder[Attributes.SignedHeadersList.Tag].Exists )
      {
        initial = _ObjectHolder[Attributes.SignedHeadersList.Tag].StringValues;
      }

      string[] values;
      using ( var form = new TextEditorForm( Resources.SignedHeadersListFormName, Resources.SignatureHeadersInfoText, initial, true ) )
      {
        if ( form.ShowDialog() == DialogResult.Cancel ) return;
        var vals = form.Values;
        if ( vals == null )
        {
          values = new string[0];
        }
        else
        {
          // Header names are stored lowercased, e.g. From and Subject become from and subject.
          values = vals.Select( val => val.ToLowerInvariant() ).ToArray();
        }
      }

      // The flag is set on any non-cancel close of the editor, even if the list is unchanged; an
      // empty or null result deletes the attribute instead of storing an empty list.
      _SignedHeadersChanged = true;
      if ( values.Length == 0 )
      {
        _ObjectHolder[Attributes.SignedHeadersList.Tag].DeleteValue();
        return;
      }

      _ObjectHolder[Attributes.SignedHeadersList.Tag].StringValues = values;
    }


    private void _OKButton_Click( object sender, EventArgs e )
    {
      _SaveChanges();
      Close();
    }

    private void _SaveChanges()
    {
      var saveAttrValues = _SignedHeadersChanged;
      // String.CompareTo returns a positive value for a null argument. So when no selector was
      // stored, any text is written, even an empty box, which sets an empty string and triggers
      // the save.
      if ( _SelectorTextBox.Text.CompareTo( _InitialSelector ) != 0 )
      {
        _ObjectHolder[Attributes.SelectorSubdividingTheNamespace.Tag].StringValue = _SelectorTextBox.Text;
        saveAttrValues = true;
      }
      if ( _DomainNameTextBox.Text.CompareTo( _InitialDomainName ) != 0 )
      {
        _ObjectHolder[Attributes.DomainName.Tag].StringValue = _DomainNameTextBox.Text;
        saveAttrValues = true;
      }


      // The holder is saved only when the selector, domain or signed headers list changed.
      if ( saveAttrValues )
      {
        _ObjectHolder.SaveChanges();
      }
    }
  }
}
