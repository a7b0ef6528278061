/*
 * Shows the import wizard's welcome page, whose link opens the import help article in the browser.
 */
using Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages;
using System;
using System.Globalization;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages
{
  internal partial class WelcomePage : Page
  {
    public WelcomePage()
    {
      InitializeComponent();
    }

    private void _LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Cultures whose name contains "ru" or "uk" get the localized article and all others get the
      // default one; any failure to start the browser is swallowed, so the wizard keeps running.
      try
      {
        //Открыть ссылку со страницой документации
        if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
        {
          System.Diagnostics.Process.Start("https://help-ru.example/articles/import-files");
        }
        else
        {
          System.Diagnostics.Process.Start("https://help.example/articles/import-files");
        }
      }
      catch (Exception ex)
      { }
    }
  }
}
