/*
 * Lists the configured server instances in an owner-drawn details view so the user can pick one to
 * change or delete, then gives the wizard the page that follows and the transactional action that
 * applies the choice. Showing the page fills the list from the instance controller and subscribes
 * once to its change event, so later changes refresh it too, keeping the previously chosen
 * instance selected by name. Selecting an item enables Next and records the instance; validation
 * routes to a settings page or a deletion-information page depending on the action set from
 * outside. The action members then delete, save or roll back that recorded instance, while the
 * drawing handlers put a cached, scaled provider thumbnail beside the provider name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
  internal partial class СтраницаВыбораЭкземпляраСервера : Page,
                                                   IActionSupplier,
                                                   IAction,
                                                   IActionExecutionPrioritySupplier,
                                                   IActionsConfirmationPageSupplier
  {
    private readonly СтраницаЗагрузки _СтраницаЗагрузкиКомпонентовНастройки;
    private readonly ФабрикаПоследнихСтраниц _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;
    private readonly Контроллер _КонтроллерЭкземпляровСерверов;
    /// <summary>
    /// Decides both the next page in the validation handler and what the action members do; it is
    /// set from outside through ВыбранноеДействие.
    /// </summary>
    private СтраницаВыбораДействия.Действия _ВыбранноеДействие;
    /// <summary>
    /// Taken from the loading page on every show rather than in the constructor, so the list is
    /// built with whatever controller that page holds at that moment.
    /// </summary>
    private КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных.Контроллер _КонтроллерКонфигураторовПоставщиковХранилищДанных;
    /// <summary>
    /// Guards the one-time subscription to the instance controller's change event; without it each
    /// show would add another handler and refresh the list several times per change.
    /// </summary>
    private bool _ЗасинхронизированоСКонтроллеромЭкземпляров;
    /// <summary>
    /// Created on first validation and then reused, so values entered on it survive when the user
    /// goes back and forward again.
    /// </summary>
    private СтраницаОбщихНастроекЭкземпляраСервера _СтраницаОбщихНастроекЭкземпляраСервера;
    private СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера _СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера;
    /// <summary>
    /// Only overwritten when the list has a selection, so it keeps the last chosen instance while
    /// the list is cleared and refilled, which lets the refresh restore the selection by name.
    /// </summary>
    private ЭкземплярСервера _ВыбранныйЭкземплярСервера;
    /// <summary>
    /// Scaled thumbnails keyed by configurator, built on first draw of a provider cell; the bitmaps
    /// belong to this page and are disposed on style change and on dispose.
    /// </summary>
    private Dictionary<IConfigurator, Image> _КартинкиПоставщиковХранилищДанных;
    private StringFormat _ФорматированиеТекстаДляОтрисовкиЭлементаОтображаемогоСпискаЭкземпляров;
    /// <summary>
    /// Written on every mouse move and cleared after each draw of the provider column, so the hover
    /// check in DrawSubItem applies to a single paint only.
    /// </summary>
    private ListViewItem.ListViewSubItem _ПодэлементСпискаЭкземпляровСервераПодКурсоромМышки;

    private СтраницаВыбораЭкземпляраСервера()
    {
      InitializeComponent();

      label1.Text = string.Format( Resource.СтраницаВыбораЭкземпляраСервера_label_Text,
                                   Dravodor.JalmeZo.ApplicationServer.ProductName.Name );
      // Both the label and the description put the product name into a format string from the
      // resources.
      PageDescription =
        string.Format( Resource.СтраницаВыбораЭкземпляраСервера_PageDescription,
                       Dravodor.JalmeZo.ApplicationServer.ProductName.Name );
    }

    public СтраницаВыбораЭкземпляраСервера( Контроллер контроллерЭкземпляровСерверов, СтраницаЗагрузки страницаЗагрузкиКомпонентовНастройки, ФабрикаПоследнихСтраниц фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока )
    {
      InitializeComponent();

      label1.Text = string.Format(Resource.СтраницаВыбораЭкземпляраСервера_label_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
      PageDescription = string.Format(Resource.СтраницаВыбораЭкземпляраСервера_PageDescription, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);

      _КонтроллерЭкземпляровСерверов = контроллерЭкземпляровСерверов;
      _СтраницаЗагрузкиКомпонентовНастройки = страницаЗагрузкиКомпонентовНастройки;
      _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока = фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;
      _КартинкиПоставщиковХранилищДанных = new Dictionary<IConfigurator, Image>();
    }

    internal СтраницаВыбораДействия.Действия ВыбранноеДействие
    {
      get { return _ВыбранноеДействие; }
      set
      {
        _ВыбранноеДействие = value;
      }
    }

    private void СтраницаВыбораЭкземпляраСервера_ShowPage( object sender,
                                                           Page.ShowEventArgs e )
    {
      // Refreshed before the list is built because _ОбновитьСписокЭкземпляров looks up a
      // configurator for each instance through this controller.
      _КонтроллерКонфигураторовПоставщиковХранилищДанных = _СтраницаЗагрузкиКомпонентовНастройки.КонтроллерКонфигураторовПоставщиковХранилищДанных;

      if( !_ЗасинхронизированоСКонтроллеромЭкземпляров )
      {
        _ОбновитьСписокЭкземпляров();
        // The change event may be raised off the UI thread, which is why the refresh marshals
        // itself with Invoke.
        _КонтроллерЭкземпляровСерверов.ЭкземплярыСервераИзменёны += new EventHandler( _КонтроллерЭкземпляровСерверов_ЭкземплярыСервераИзменёны );
        _ЗасинхронизированоСКонтроллеромЭкземпляров = true;
      }
    }

    void _КонтроллерЭкземпляровСерверов_ЭкземплярыСервераИзменёны( object sender, EventArgs e )
    {
      _ОбновитьСписокЭкземпляров();
    }

    private void _ОбновитьСписокЭкземпляров()
    {
      // Re-enters itself on the UI thread and returns, so the list is only touched from the thread
      // that owns it.
      if( InvokeRequired )
      {
        Invoke(
          new MethodInvoker( _ОбновитьСписокЭкземпляров ) );
        return;
      }

      // The name is read before clearing because the refresh compares names, not objects; a
      // replaced instance with the same name is still reselected.
      var name = ( _ВыбранныйЭкземплярСервера == null ) ? null : _ВыбранныйЭкземплярСервера.Имя;
      var newSelectionItemIndex = -1;
      _ОтображаемыйСписокЭкземпляров.BeginUpdate();
      try
      {
        _ОтображаемыйСписокЭкземпляров.Items.Clear();

        // With no instances left there is nothing to pick, so a visible page steps back in the
        // wizard; a hidden page just stays empty.
        if( _КонтроллерЭкземпляровСерверов.НетНиОдногоЭкземпляраСервера )
        {
          if( IsCurrentPage )
            Master.MoveBack();
        }
        else
        {
          foreach( var экземпляр in _КонтроллерЭкземпляровСерверов.ЭкземплярыСервера )
          {
            string displayName, customValueDisplayName;
            // When no configurator matches the instance's provider, a fallback resource string is
            // shown and the data storage column stays empty, with a null configurator in the
            // sub-item tag.
            var конфигуратор = _КонтроллерКонфигураторовПоставщиковХранилищДанных.НайтиКонфигуратор( экземпляр.ПоставщикХранилищаДанных );
            if( конфигуратор != null )
            {
              displayName = конфигуратор.DisplayName;
              customValueDisplayName = конфигуратор.GetDataStorageDisplayNameFromConnectionString( экземпляр.СтрокаПодключенияПровайдераХранилищаДанных );
            }
            else
            {
              displayName = Resource.String44;
              customValueDisplayName = string.Empty;
            }
            // Columns follow the header order: name, base port, data storage name from the
            // connection string, and then the provider name added below at column index 3.
            var subitems = new[]
              {
                экземпляр.Имя,
                экземпляр.БазовыйСетевойПорт,
                customValueDisplayName
              };
            var item = new ListViewItem( subitems )
              {
                ImageIndex = 0,
                Tag = экземпляр
              };
            // The configurator in the tag is what DrawSubItem reads to fetch the provider
            // thumbnail for this cell.
            var thirdSubitem = new ListViewItem.ListViewSubItem( item, displayName ) { Tag = конфигуратор };
            item.SubItems.Add( thirdSubitem );
            _ОтображаемыйСписокЭкземпляров.Items.Add( item );
            // The first item whose name matches the remembered one wins; when none matches, the
            // first item is selected, so a non-empty list always ends with a selection.
            if( ( newSelectionItemIndex == -1 ) && ( экземпляр.Имя == name ) )
              newSelectionItemIndex = item.Index;
          }
          if( newSelectionItemIndex != -1 )
            _ОтображаемыйСписокЭкземпляров.SelectedIndices.Add( newSelectionItemIndex );
          else if( _ОтображаемыйСписокЭкземпляров.Items.Count != 0 )
            _ОтображаемыйСписокЭкземпляров.SelectedIndices.Add( 0 );
        }
      }
      finally
      {
        _ОтображаемыйСписокЭкземпляров.EndUpdate();
      }

      // Called after EndUpdate so Next and the recorded instance reflect the final selection.
      _ОбновитьСостояние();
    }    

    private void СтраницаВыбораЭкземпляраСервера_Load( object sender, EventArgs e )
    {
      if( DesignMode )
        return;
    }    

    private void _ОбновитьСостояние()
    {
      // Without a master there is no Next button to update, so nothing is recorded either.
      if( HasNoMaster )
        return;

      var validatePage = ( _ОтображаемыйСписокЭкземпляров.SelectedItems.Count != 0 ) && ( _ОтображаемыйСписокЭкземпляров.SelectedItems[ 0 ] != null );
      // Next is switched only while this page is shown, so a refresh on a hidden page leaves
      // another page's button alone.
      if( IsCurrentPage )
        Master.NextEnabled = validatePage;
      if( validatePage )
        _ВыбранныйЭкземплярСервера = (ЭкземплярСервера)_ОтображаемыйСписокЭкземпляров.SelectedItems[ 0 ].Tag;
    }

    private void СтраницаВыбораЭкземпляраСервера_ValidatedPage( object sender, EventArgs e )
    {
      Page nextPage;
      switch( _ВыбранноеДействие )
      {
        // Deletion first collects extra information on its own page, whose displayed page is
        // fetched through ПолучитьОтображаемуюСтраницу; every other action goes to the general
        // settings page along with the action itself.
        case СтраницаВыбораДействия.Действия.УдалитьЭкземплярСервера:
          if( _СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера == null )
            _СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера = new СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера( _КонтроллерЭкземпляровСерверов, _СтраницаЗагрузкиКомпонентовНастройки, _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока );
          // The selected instance is pushed into the cached page on each validation, so picking
          // another instance and returning updates the reused page.
          _СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера.ЭкземплярСервера = _ВыбранныйЭкземплярСервера;
          nextPage = _СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера.ПолучитьОтображаемуюСтраницу;
          break;
        default:
          if( _СтраницаОбщихНастроекЭкземпляраСервера == null )
            _СтраницаОбщихНастроекЭкземпляраСервера = new СтраницаОбщихНастроекЭкземпляраСервера( _КонтроллерЭкземпляровСерверов, _СтраницаЗагрузкиКомпонентовНастройки, _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока );
          _СтраницаОбщихНастроекЭкземпляраСервера.ВыбранноеДействие = _ВыбранноеДействие;
          _СтраницаОбщихНастроекЭкземпляраСервера.ЭкземплярСервера = _ВыбранныйЭкземплярСервера;
          nextPage = _СтраницаОбщихНастроекЭкземпляраСервера;
          break;
      }

      // Makes the chosen page follow this one in the wizard sequence.
      SetSequence( nextPage );
    }


    private void lv_Instances_SelectedIndexChanged( object sender, EventArgs e )
    {
      _ОбновитьСостояние();
    }

    /// <summary>
    /// Double-click acts like Next, but only after an instance has been recorded by a selection.
    /// </summary>
    private void lv_Instances_DoubleClick( object sender, EventArgs e )
    {
      if( HasNoMaster )
        return;

      if( _ВыбранныйЭкземплярСервера != null )
        Master.MoveNext();
    }

    public string Description
    {
      get
      {
        // Returns null for any action other than change or delete.
        switch( _ВыбранноеДействие )
        {
          case СтраницаВыбораДействия.Действия.ИзменитьЭкземплярСервера:
            return Resource.String43;
          case СтраницаВыбораДействия.Действия.УдалитьЭкземплярСервера:
            return Resource.String42;
          default:
            return null;
        }
      }
    }

    public void BeginTransaction()
    {
    }

    /// <summary>
    /// Only deletion does work here; for change the edits made on later pages are kept in the
    /// instance and persisted in CommitTransaction.
    /// </summary>
    public void Perform( INotificatable actionProgressNotificatable )
    {
      switch( _ВыбранноеДействие )
      {
        case СтраницаВыбораДействия.Действия.УдалитьЭкземплярСервера:
          _ВыбранныйЭкземплярСервера.Удалить();
          break;
      }
    }

    public void CommitTransaction()
    {
      // Both change and delete persist through СохранитьИзменения, so a deletion takes effect only
      // at commit and can still be reverted by RollbackTransaction.
      switch( _ВыбранноеДействие )
      {
        case СтраницаВыбораДействия.Действия.ИзменитьЭкземплярСервера:
        case СтраницаВыбораДействия.Действия.УдалитьЭкземплярСервера:
          _ВыбранныйЭкземплярСервера.СохранитьИзменения();
          break;
      }
    }

    public void RollbackTransaction()
    {
      switch( _ВыбранноеДействие )
      {
        case СтраницаВыбораДействия.Действия.ИзменитьЭкземплярСервера:
        case СтраницаВыбораДействия.Действия.УдалитьЭкземплярСервера:
          _ВыбранныйЭкземплярСервера.ОткатитьИзменения();
          break;
      }
    }

    public int ActionExecutionPriority
    {
      get { return 100; }
    }

    /// <summary>
    /// Uses ОригинальноеИмя so the confirmation names the instance as stored, not a name edited on
    /// later pages; returns null for other actions and a single-element array otherwise.
    /// </summary>
    public string[] ActionConfirmationDescriptions
    {
      get
      {
        string actionDescription;
        switch( _ВыбранноеДействие )
        {
          case СтраницаВыбораДействия.Действия.ИзменитьЭкземплярСервера:
            actionDescription = string.Format( Resource.String41, Dravodor.JalmeZo.ApplicationServer.ProductName.Name,
                                               _ВыбранныйЭкземплярСервера.ОригинальноеИмя );
            break;
          case СтраницаВыбораДействия.Действия.УдалитьЭкземплярСервера:
            actionDescription = string.Format( Resource.String40, Dravodor.JalmeZo.ApplicationServer.ProductName.Name,
                                               _ВыбранныйЭкземплярСервера.ОригинальноеИмя );
            break;
          default:
            return null;
        }

        var result = new[] { actionDescription };

        return result;
      }
    }

    private void _ОтображаемыйСписокЭкземпляров_DrawColumnHeader( object sender, DrawListViewColumnHeaderEventArgs e )
    {
      e.DrawDefault = true;
    }

    private void _ОтображаемыйСписокЭкземпляров_DrawSubItem( object sender, DrawListViewSubItemEventArgs e )
    {
      // Only column index 3, the provider name, is custom drawn; other columns, and this one when
      // it cannot be drawn, fall back to default drawing.
      switch( e.ColumnIndex )
      {
        case 3:
          try
          {
            // When the item has no state flags and the cell is the one under the mouse, the paint
            // is skipped; the finally clears the hover cell either way.
            if( ( e.ItemState == 0 ) && ( _ПодэлементСпискаЭкземпляровСервераПодКурсоромМышки == e.SubItem ) ) return;
          }
          finally
          {
            _ПодэлементСпискаЭкземпляровСервераПодКурсоромМышки = null;
          }
          var конфигуратор = (IConfigurator)e.SubItem.Tag;
          if( конфигуратор != null )
          {
            var bounds = e.Bounds;
            var height = bounds.Height;
            Image curimg;
            if( !_КартинкиПоставщиковХранилищДанных.TryGetValue( конфигуратор, out curimg ) )
            {
              var provider = _КонтроллерКонфигураторовПоставщиковХранилищДанных.ПолучитьПоставщикаПользовательскогоИнтерфейса(конфигуратор);
              var srcimg = provider.Thumbnail;
              // Starts at the row height capped at 14 and lowers the height until the scaled width
              // is under 60. For a 200x50 source in a 17-pixel row: height 14, ratio about 3.57,
              // width 56, so the bitmap is 56x14.
              var maxHeight = Math.Min( 14, height );
              var height2 = maxHeight;
              int width;
              do
              {
                float ratio = (float)srcimg.Height / height2;
                width = (int)Math.Round( srcimg.Width / ratio );
                if( width < 60 ) break;
                height2--;
              } while( height2 != 0 );

              // Reaching zero height means no height up to the cap gives a width under 60; a
              // zero-height row also ends here, since a zero cap gives height 0.
              if( height2 == 0 )
                throw new InvalidOperationException();

              curimg = new Bitmap(
                width,
                height2 );
              using( var g = Graphics.FromImage( curimg ) )
              {
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.High;
                g.DrawImage( srcimg, 0, 0, curimg.Width, curimg.Height );
              }

              _КартинкиПоставщиковХранилищДанных.Add( конфигуратор, curimg );
            }
            // A thumbnail at least as wide as the cell is not drawn by hand; control falls to
            // default drawing below.
            if( curimg.Width < bounds.Width )
            {
              var currentGraphics = e.Graphics;

              Brush foreBrush;
              bool disposeForeBrush;
              // Unselected cells use the normal background and a brush made from the sub-item
              // colour, which must be disposed; selected cells use the shared system highlight
              // brush, which must not be.
              if( ( e.ItemState & ListViewItemStates.Selected ) == 0 )
              {
                e.DrawBackground();

                foreBrush = new SolidBrush( e.SubItem.ForeColor );
                disposeForeBrush = true;
              }
              else
              {
                currentGraphics.FillRectangle( SystemBrushes.Highlight, bounds );

                foreBrush = SystemBrushes.HighlightText;
                disposeForeBrush = false;
              }

              try
              {
                // The saved state is restored in finally so the quality settings do not leak into
                // later drawing on the list's Graphics.
                var state = currentGraphics.Save();
                currentGraphics.CompositingQuality = CompositingQuality.HighQuality;
                currentGraphics.InterpolationMode = InterpolationMode.High;
                try
                {
                  var x = bounds.X + 2;
                  var y = bounds.Y;
                  var dx = curimg.Width;
                  // The thumbnail sits 2 pixels from the left edge and is centred vertically by
                  // splitting the leftover row height.
                  currentGraphics.DrawImageUnscaled(
                    curimg,
                    x,
                    y + ( height - curimg.Height ) / 2 );
                  x += dx;

                  // The text gets the rest of the cell. For a cell at X 100, width 150, and a
                  // 56-pixel image: x becomes 158 and dx is 150 - 158 + 100 = 92.
                  dx = bounds.Width - x + bounds.X;
                  if( dx != 0 )
                  {
                    // Built once and reused: vertically centred, single line, with an ellipsis
                    // when the provider name does not fit.
                    if( _ФорматированиеТекстаДляОтрисовкиЭлементаОтображаемогоСпискаЭкземпляров == null )
                    {
                      _ФорматированиеТекстаДляОтрисовкиЭлементаОтображаемогоСпискаЭкземпляров = new StringFormat();
                      _ФорматированиеТекстаДляОтрисовкиЭлементаОтображаемогоСпискаЭкземпляров.LineAlignment = StringAlignment.Center;
                      _ФорматированиеТекстаДляОтрисовкиЭлементаОтображаемогоСпискаЭкземпляров.FormatFlags |= StringFormatFlags.NoWrap;
                      _ФорматированиеТекстаДляОтрисовкиЭлементаОтображаемогоСпискаЭкземпляров.Trimming = StringTrimming.EllipsisCharacter;
                    }
                    currentGraphics.DrawString(
                      e.SubItem.Text,
                      e.SubItem.Font,
                      foreBrush,
                      new RectangleF( x, y, dx, height ),
                      _ФорматированиеТекстаДляОтрисовкиЭлементаОтображаемогоСпискаЭкземпляров );
                  }
                }
                finally
                {
                  currentGraphics.Restore( state );
                }
              }
              finally
              {
                if( disposeForeBrush ) foreBrush.Dispose();
              }
              return;
            }
          }
          break;
      }
      e.DrawDefault = true;
    }

    private void _ОтображаемыйСписокЭкземпляров_MouseMove( object sender, MouseEventArgs e )
    {
      // Records the sub-item under the cursor, or null when the cursor is not over any item, for
      // the hover check in DrawSubItem.
      var item = _ОтображаемыйСписокЭкземпляров.GetItemAt( e.X, e.Y );
      if( item != null )
      {
        _ПодэлементСпискаЭкземпляровСервераПодКурсоромМышки = item.GetSubItemAt( e.X, e.Y );
      }
      else
      {
        _ПодэлементСпискаЭкземпляровСервераПодКурсоромМышки = null;
      }
    }

    /// <summary>
    /// Disposes every cached bitmap before clearing, so the cache never drops images without
    /// releasing them.
    /// </summary>
    private void _УничтожитьКартинкиПоставщиковХранилищДанных()
    {
      foreach (var kvp in _КартинкиПоставщиковХранилищДанных)
        kvp.Value.Dispose();
      _КартинкиПоставщиковХранилищДанных.Clear();
    }

    /// <summary>
    /// A style change makes the cached thumbnails stale, so they are dropped and rebuilt on the
    /// next draw.
    /// </summary>
    private void _ОтображаемыйСписокЭкземпляров_StyleChanged( object sender, EventArgs e )
    {
      _УничтожитьКартинкиПоставщиковХранилищДанных();
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        _УничтожитьКартинкиПоставщиковХранилищДанных();
        // The cache is set to null after disposal, so any later draw of the provider column would
        // fail instead of refilling it.
        _КартинкиПоставщиковХранилищДанных = null;

        Disposable.TryDisposeAndClear( ref _ФорматированиеТекстаДляОтрисовкиЭлементаОтображаемогоСпискаЭкземпляров );

        if( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
  }
}
