/*
 * A wizard page where the user enters a database server connection string. Each text change is
 * checked by the non-templatable configurator, which drives the error marker and the Next button.
 * When the page is validated, a connection-process page is created once, inserted as the following
 * step, and given the current string. As an action, the page writes the string to the configurator
 * site. It keeps the previous value so a rollback can restore it. The expected call order is
 * BeginTransaction, then Perform, then CommitTransaction or RollbackTransaction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.FUIS;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Linguistics;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{    
    internal partial class ВводСтрокиПодключенияКСерверуБазДанных : Базовая                                                               
                                                                  , IActionsConfirmationPageSupplier, IActionSupplier, IAction
    {
        /// <summary>
        /// Set only by the public constructor; most of these are passed unchanged to the
        /// connection-process page built in ValidatedPage.
        /// </summary>
        private Page[] _СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора;
        private IConfiguratorSite _СайтКонфигуратора;
        private ЛокаторСерверов _ЛокаторСерверов;
        private ISite _СайтШаблона;
        private INonTemplatableConfigurator _НешаблонизируемыйКонфигуратор;
        private string _НазваниеСервераБазДанных;

        /// <summary>
        /// Records the stored string last copied into the text box, so showing the page again keeps
        /// the user's edits unless the stored value has changed. An empty stored value is kept here
        /// as null. The String.Empty written by a reset never equals a normalized value, so the
        /// next show copies again.
        /// </summary>
        private string _ПоследняяРазобраннаяСтрокаПодключения;
        /// <summary>
        /// The text box is the only storage for the entered string. Assigning a different value
        /// raises TextChanged, which runs validation again.
        /// </summary>
        private string _СтрокаПодключения
        {
            get
            {
                return _ТекстовоеПолеСтрокиПодключения.Text;
            }
            set
            {
                _ТекстовоеПолеСтрокиПодключения.Text = value;
            }
        }
            
        private ПроцессПодключенияКСерверуБазДанных _СтраницаПроцессаПодключенияКСерверуБазДанных;
        
        /// <summary>
        /// The site's connection string captured by BeginTransaction, for RollbackTransaction to
        /// restore; it is cleared on commit and on rollback.
        /// </summary>
        private string _СохранённаяСтрокаПодключения;

        private ВводСтрокиПодключенияКСерверуБазДанных()
        {
            InitializeComponent();
        }
       
        public ВводСтрокиПодключенияКСерверуБазДанных(Page[] следующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора, IConfiguratorSite сайтКонфигуратора, ЛокаторСерверов локаторСерверов, ISite сайтШаблона, INonTemplatableConfigurator нешаблонизируемыйКонфигуратор, string названиеСервераБазДанных)
        {
            InitializeComponent();

            ErrorProviderLayout.SetInternalLayout(_ПоставщикОшибок, new Control[]{_ТекстовоеПолеСтрокиПодключения});
        
            _СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора = следующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора;
            _СайтКонфигуратора = сайтКонфигуратора;
            _ЛокаторСерверов = локаторСерверов;
            _СайтШаблона = сайтШаблона;
            _НешаблонизируемыйКонфигуратор = нешаблонизируемыйКонфигуратор;
            _НазваниеСервераБазДанных = названиеСервераБазДанных;
            
            Логотип = _СайтШаблона.ThumbnailImage;
            
            // The resource texts for the title and description serve as format strings, with the
            // server name as the argument.
            PageTitle = String.Format(PageTitle, _НазваниеСервераБазДанных);
            PageDescription = String.Format(PageDescription, _НазваниеСервераБазДанных);
        }
        
        private void _РазобратьСуществующуюСтрокуПодключения()
        {
            try
            {                        
                string строкаПодключения = _СайтКонфигуратора.ConnectionString;

                // Turning empty into null makes it match the field's initial null. On a first show
                // with no stored string, the method returns early and keeps the text placed in the
                // box by OnLoad.
                if(String.IsNullOrEmpty(строкаПодключения))
                    строкаПодключения = null;
                
                if(строкаПодключения == _ПоследняяРазобраннаяСтрокаПодключения)
                    return;
                
                _ПоследняяРазобраннаяСтрокаПодключения = строкаПодключения;
                                        
                _СтрокаПодключения = строкаПодключения;
            }
            catch(ThreadAbortException)
            {
                // Thread aborts are passed on, not traced and cleared like other failures.
                throw;
            }
            catch(Exception ириск)
            {
                // Any other failure while reading the site is only traced, and the text box is
                // cleared.
                Trace.WriteLine(ириск);
                            
                _СтрокаПодключения = null;                
            }
        }
        
        private void _СброситьСтрокуПодключения()
        {
            _ПоследняяРазобраннаяСтрокаПодключения = String.Empty;
        }
               
        private void ВводСтрокиПодключенияКСерверуБазДанных_ShowPage(object sender, Page.ShowEventArgs e)
        {
            // Next is recomputed after the sync because the text box may not have changed, and
            // then TextChanged does not run validation.
            _РазобратьСуществующуюСтрокуПодключения();
            
            _ОбновитьСостояниеКнопкиДалее();
        }
        
        private void ВводСтрокиПодключенияКСерверуБазДанных_ResetPage(object sender, EventArgs e)
        {
            _СброситьСтрокуПодключения();
        }
        
        private void _ОбновитьСостояниеКнопкиДалее()
        {
            // A null reason means the string is valid. Any non-null text is both the error shown
            // beside the box and the cause of disabling Next.
            string причинаИзменениеВозможно = null;
            
            string строкаПодключения = _ТекстовоеПолеСтрокиПодключения.Text;
            
            if(string.IsNullOrEmpty(строкаПодключения))
            {
                причинаИзменениеВозможно = Resource.ConnectionStringIsNotSpecified;
            }
            else
            {
                try
                {
                    // The configurator reports a bad string by throwing. The exception message,
                    // with its final sentence mark removed, becomes the reason.
                    _НешаблонизируемыйКонфигуратор.ValidateConnectionString(строкаПодключения);
                }
                catch(ThreadAbortException)
                {
                    throw;
                }
                catch(Exception ириск)
                {                                                                        
                    причинаИзменениеВозможно = Sentence.RemoveDeclarativeSentenceEndSign(ириск.Message);                    
                }
            }
            
            _ПоставщикОшибок.SetError(_ТекстовоеПолеСтрокиПодключения, причинаИзменениеВозможно);
            
            // TextChanged can fire while another page is current, so Next is changed only when
            // this page is shown.
            if(IsCurrentPage) Master.NextEnabled = (причинаИзменениеВозможно == null);
        }
        
        private void _ТекстовоеПолеСтрокиПодключения_TextChanged(object sender, EventArgs e)
        {
            _ОбновитьСостояниеКнопкиДалее();
        }        
        
        private void ВводСтрокиПодключенияКСерверуБазДанных_ValidatedPage(object sender, EventArgs e)
        {
            // The follow-on page is built and put in the sequence only on the first validation.
            // Later passes reuse it and only refresh its string, so it always receives the text
            // entered last.
            if(_СтраницаПроцессаПодключенияКСерверуБазДанных == null)
            {
                _СтраницаПроцессаПодключенияКСерверуБазДанных = new ПроцессПодключенияКСерверуБазДанных(_СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора, _СайтКонфигуратора, _СайтШаблона, _НешаблонизируемыйКонфигуратор, _НазваниеСервераБазДанных);
                    
                _СтраницаПроцессаПодключенияКСерверуБазДанных.РежимПодключения = ПроцессПодключенияКСерверуБазДанных.РежимыПодключения.КСерверуИБазеДанных;
                    
                SetSequence(new Object[]
                                {
                                    _СтраницаПроцессаПодключенияКСерверуБазДанных
                                }
                           );
            }
            
            _СтраницаПроцессаПодключенияКСерверуБазДанных.СтрокаПодключения = _СтрокаПодключения;            
        }
        #region IActionsConfirmationPageSupplier Members

        public string[] ActionConfirmationDescriptions
        {
            get
            {
                string строкаПодключения = _СтрокаПодключения;
                
                List<string> описанияДействий = new List<string>(5);

                // Produces three lines. The first is a heading formatted with the server name,
                // taken from the template site or from a resource when the site gives none. The
                // second and third are tab-indented: the server display name and the display form
                // of the current text, both derived by the configurator.
                string подключениеКБазе = _СайтШаблона.ConnectionToDatabaseServerString ?? Resource.ConnectToDatabaseServer;
                подключениеКБазе = string.Format(подключениеКБазе, _НазваниеСервераБазДанных);
                описанияДействий.Add(подключениеКБазе);
                
                описанияДействий.Add("\t" + String.Format(Resource.SERVERcolon, _НешаблонизируемыйКонфигуратор.GetServerDisplayNameFromConnectionString(строкаПодключения)));
                
                описанияДействий.Add("\t" + String.Format(Resource.CONNECTIONSTRINGcolon, _НешаблонизируемыйКонфигуратор.GetConnectionStringDisplayForm(строкаПодключения)));
                
                return описанияДействий.ToArray();
            }
        }
        #endregion
                
        #region IActionSupplier Members

        public string Description
        {
            get
            {                
                return String.Format(Resource.SetConnectionStringOfDatabaseServerDot, _НазваниеСервераБазДанных);
            }
        }                

        #endregion
        #region IAction Members

        public void BeginTransaction()
        {            
            // If this is skipped, the saved value stays null and a rollback writes null to the
            // site.
            _СохранённаяСтрокаПодключения = _СайтКонфигуратора.ConnectionString;                    
        }

        public void Perform(INotificatable actionProgressNotificatable)
        {
            // Writes the text box value as it stands now, not a copy taken at validation.
            _СайтКонфигуратора.ConnectionString = _СтрокаПодключения;
        }

        public void CommitTransaction()
        {
            _СохранённаяСтрокаПодключения = null;
        }

        public void RollbackTransaction()
        {
            // Restores exactly what BeginTransaction read, including an empty or null value.
            _СайтКонфигуратора.ConnectionString = _СохранённаяСтрокаПодключения;
            _СохранённаяСтрокаПодключения = null;
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // Pre-fills the box with the configurator's template, and any exception is
                // ignored. The resulting TextChanged validates the template but leaves Next alone
                // unless this page is current.
                _ТекстовоеПолеСтрокиПодключения.Text = _НешаблонизируемыйКонфигуратор.ConnectionStringTemplate;
            }
            catch
            { }
        }
    }
}
