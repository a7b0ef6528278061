/*
 * Gathers what is needed before removing a server instance: finds the configurator for the
 * instance's data storage provider, asks it whether the storage exists, and records any error from
 * that check. Results are kept per instance, compared by reference, so the check is not repeated
 * for the same object; ResetPage drops that mark. After validation the results are handed to a
 * removal page created once and reused, and that page is sequenced. ПолучитьОтображаемуюСтраницу
 * picks between the base page's error page, the removal page and this page.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties;
namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
    internal partial class СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера: СборИнформации.БазоваяСтраница
    {
        private Контроллер _КонтроллерЭкземпляровСервера;
        private КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных.Контроллер _КонтроллерКонфигураторовПоставщиковХранилищДанных;
        private ФабрикаПоследнихСтраниц _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;
        private ЭкземплярСервера _ЭкземплярСервера;
        /// <summary>
        /// Holds the instance whose results are in the fields below; a different object with equal
        /// data is analysed again.
        /// </summary>
        private ЭкземплярСервера _ПоследнийПроанализированныйЭкземплярСервера;
        private DatabaseProvider.Configurator.IConfigurator _КонфигураторПоставщикаХранилищаДанных;
        private Boolean _ИспользуемоеХранилищеДанныхСуществует;
        private Exception _ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных;
        private СтраницаУдаленияЭкземпляраСервера _СтраницаУдаленияЭкземпляраСервера;

        private СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера()
        {
            InitializeComponent();
            base.PageDescription= string.Format( Resource.СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера, ApplicationServer.ProductName.Name);
        }

        public СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера(Контроллер контроллерЭкземпляровСервера, КомпонентыНастройки.СтраницаЗагрузки страницаЗагрузкиКомпонентовНастройки, ФабрикаПоследнихСтраниц фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока)
        {
            InitializeComponent();
            base.PageDescription= string.Format( Resource.СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера, ApplicationServer.ProductName.Name);
            _КонтроллерЭкземпляровСервера= контроллерЭкземпляровСервера;
            // Only the controller is read from the loading page; the page itself is not kept.
            _КонтроллерКонфигураторовПоставщиковХранилищДанных= страницаЗагрузкиКомпонентовНастройки.КонтроллерКонфигураторовПоставщиковХранилищДанных;
            _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока= фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;
        }

        public ЭкземплярСервера ЭкземплярСервера
        { 
            get
            {
                return _ЭкземплярСервера;
            }
            
            set
            {
                _ЭкземплярСервера= value;
            }
        }

        protected override void ВыполнитьРаботу()
        {
            // For example, showing the page twice for the same instance object runs the storage
            // check only once.
            if( ReferenceEquals( this.ЭкземплярСервера, _ПоследнийПроанализированныйЭкземплярСервера))
                return;

            // Results are cleared first so values from an earlier instance never carry over.
            _КонфигураторПоставщикаХранилищаДанных= null;
            _ИспользуемоеХранилищеДанныхСуществует= false;
            _ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных= null;
            // ЭкземплярСервера must be set before this runs; a null instance throws
            // NullReferenceException here.
            string поставщикХранилищаДанных= _ЭкземплярСервера.ПоставщикХранилищаДанных;
            if( !string.IsNullOrEmpty( поставщикХранилищаДанных))
                _КонфигураторПоставщикаХранилищаДанных= _КонтроллерКонфигураторовПоставщиковХранилищДанных.НайтиКонфигуратор( поставщикХранилищаДанных);

            // With an empty provider name or no configurator found, the storage counts as absent
            // with no recorded error.
            if( _КонфигураторПоставщикаХранилищаДанных != null) {
                try {
                    // A direct cast: a configurator that does not implement
                    // INonTemplatableConfigurator throws InvalidCastException, which the general
                    // catch records as the check error.
                    DatabaseProvider.Configurator.INonTemplatableConfigurator нешаблонныйКонфигувраторПоставщикаБДы= (DatabaseProvider.Configurator.INonTemplatableConfigurator) _КонфигураторПоставщикаХранилищаДанных;
                    _ИспользуемоеХранилищеДанныхСуществует= нешаблонныйКонфигувраторПоставщикаБДы.DoesDataStorageExist( _ЭкземплярСервера.СтрокаПодключенияПровайдераХранилищаДанных);
                    _ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных= null;
                }

                catch(System.Threading.ThreadAbortException) {
                    // Rethrown so a thread abort is not recorded as a failed storage check.
                    throw;
                }

                catch(Exception исключение) {
                    _ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных= исключение;
                }
            }

            // Reached after the check whether it succeeded or failed, so a recorded error is also
            // cached for this instance.
            _ПоследнийПроанализированныйЭкземплярСервера= this.ЭкземплярСервера;
        }

        protected override void СтраницаПоказана()
        {
            this.ЗапуститьФоновуюЗадачу();
        }

        private void СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера_ShowPage(object sender, ShowEventArgs e)
        {
        }

        private void СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера_ValidatedPage(object sender, EventArgs e)
        {
            // After a failed background task no removal page is sequenced.
            if( this.ПроизошлаОшибкаПриВыполненииФоновойЗадачи)
                return;

            // Later validations reuse this page and only overwrite its inputs below.
            if( _СтраницаУдаленияЭкземпляраСервера == null)
                _СтраницаУдаленияЭкземпляраСервера= new СтраницаУдаленияЭкземпляраСервера( _КонтроллерЭкземпляровСервера, _КонтроллерКонфигураторовПоставщиковХранилищДанных, _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока);
            _СтраницаУдаленияЭкземпляраСервера.ЭкземплярСервера= _ЭкземплярСервера;
            _СтраницаУдаленияЭкземпляраСервера.КонфигураторПоставщикаХранилищаДанных= _КонфигураторПоставщикаХранилищаДанных;
            _СтраницаУдаленияЭкземпляраСервера.ИспользуемоеХранилищеДанныхСуществует= _ИспользуемоеХранилищеДанныхСуществует;
            _СтраницаУдаленияЭкземпляраСервера.ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных= _ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных;
            base.SetSequence( _СтраницаУдаленияЭкземпляраСервера);
        }

        private void СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера_ResetPage(object sender, EventArgs e)
        {
            // With the mark cleared, the next ВыполнитьРаботу repeats the check even for the same
            // instance.
            _ПоследнийПроанализированныйЭкземплярСервера= null;
        }

        [Browsable(false)]
        public Dravodor.FUIS.Wizard.Page ПолучитьОтображаемуюСтраницу
        {
            get
            {
                Dravodor.FUIS.Wizard.Page страницаОшибки= base.ПолучитьОтображаемуюСтраницу();
                if( страницаОшибки != null)
                    return страницаОшибки;

                // The removal page is returned only while its inputs match the current instance;
                // otherwise this page is returned.
                if( ReferenceEquals( this.ЭкземплярСервера, _ПоследнийПроанализированныйЭкземплярСервера) && _СтраницаУдаленияЭкземпляраСервера != null)
                    return _СтраницаУдаленияЭкземпляраСервера;

                return this;
            }
        }
    }
}
