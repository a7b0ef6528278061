/*
 * Runs the template site's FindAvailableDatabaseServers on a BackgroundWorker and exposes the
 * outcome. Найти starts the worker and raises ЗавершениеПоискаИзменено at once. The completion
 * handler then stores the result and raises the event again, so listeners read ПоискЗавершён each
 * time to tell the two calls apart. РезультатПоиска may be read only while the worker is idle.
 */
using System;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template
{
    internal partial class ЛокаторСерверов : Component
    {
        private ISite _СайтШаблона;
        private EventHandler _ЗавершениеПоискаИзменено;

        private String[] _РезультатПоиска;

        public ЛокаторСерверов()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Registers with the container before the worker is created, so disposing the container
        /// also disposes this locator.
        /// </summary>
        public ЛокаторСерверов(IContainer container)
        {
            container.Add(this);

            this.InitializeComponent();
        }

        public ISite СайтШаблона
        {
            get
            {
                return this._СайтШаблона;
            }
            set
            {
                this._СайтШаблона = value;
            }
        }
        
        /// <summary>
        /// СайтШаблона must be set first, because the worker calls its
        /// FindAvailableDatabaseServers; calling this again while a search runs makes
        /// RunWorkerAsync throw InvalidOperationException.
        /// </summary>
        public void Найти()
        {
            this._BackgroundWorker.RunWorkerAsync();

            // Raised on the calling thread while IsBusy is true, so handlers read ПоискЗавершён as
            // false. This is the first of two notifications per search.
            this.ГенерацияИзмененияЗавершенияПоиска(EventArgs.Empty);
        }

        public Boolean ПоискЗавершён
        {
            get
            {
                // Also true before any search has started; in that case РезультатПоиска returns
                // null.
                return !this._BackgroundWorker.IsBusy;
            }
        }
        private void _УбедитьсяВЗавершённостиПоиска()
        {
            if (!this.ПоискЗавершён)
            {
                throw new InvalidOperationException();
            }
        }

        public event EventHandler ЗавершениеПоискаИзменено
        {
            add
            {
                this._ЗавершениеПоискаИзменено += value;
            }
            remove
            {
                this._ЗавершениеПоискаИзменено -= value;
            }
        }
        protected void ГенерацияИзмененияЗавершенияПоиска(EventArgs e)
        {
            if (this._ЗавершениеПоискаИзменено != null)
            {
                this._ЗавершениеПоискаИзменено(this, e);
            }
        }

        private void _BackgroundWorker_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed search stores null, so null means either no search yet or an error; a
            // successful search stores the array the site returned.
            this._РезультатПоиска = e.Error == null ? (String[])e.Result : null;
            
            this.ГенерацияИзмененияЗавершенияПоиска(EventArgs.Empty);
        }

        public String[] РезультатПоиска
        {
            get
            {
                // Throws InvalidOperationException while the worker is still busy.
                this._УбедитьсяВЗавершённостиПоиска();

                return this._РезультатПоиска;
            }
        }

        private void _BackgroundWorker_DoWork(Object sender, DoWorkEventArgs e)
        {
            e.Result = this.ВыполнениеПоиска();
        }

        private Object ВыполнениеПоиска()
        {
            return this._СайтШаблона.FindAvailableDatabaseServers();
        }
    }
}
