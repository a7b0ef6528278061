using System.ServiceProcess;
using System.ComponentModel;

namespace Dravodor.DualServiceModel
{
    /// <summary>
    /// <para>Base class for services in the dual service model. Provides the same
    /// interface as the normal service class, but tracks if it was started in
    /// service mode or in interactive (console) mode.</para>
    /// </summary>
    public class ControllableService
        : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// <para>Required designer variable.</para>
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Created lazily on first access of DualServiceModelEventLog and wraps the inherited
        /// ServiceBase.EventLog, so entries keep the same log, machine and source.
        /// </summary>
        private EventLog m_DualServiceModelEventLog;
        
        /// <summary>
        /// <para>The event log configured to write entries in service mode into the
        /// event log, and in console mode into the console as well.</para>
        /// <para>All calls to Write shall be issued through this property to get expected
        /// behavior.
        /// </para>
        /// </summary>
        public EventLog DualServiceModelEventLog
        {
            get
            {
                if (m_DualServiceModelEventLog == null)
                {
                    // Double-checked locking: the second null test keeps two threads that both
                    // passed the first test from creating two wrappers.
                    lock(this)
                    {
                        if (m_DualServiceModelEventLog == null)
                        {
                            // Entries written through this wrapper go to the Windows event log
                            // and, when Controller.UserInteractive is true, to the console as
                            // well.
                            m_DualServiceModelEventLog = new EventLog(this.EventLog);
                        }
                    }
                }
                return m_DualServiceModelEventLog;
            }
        }
        
        /// <summary>
        /// <para>A flag representing the current status: started as NT service or
        /// in console mode.</para>
        /// </summary>
        private bool _WasStartedAsSystemService = true;
        
        /// <summary>
        /// <para>Initializes a new instance of the ControllableService class.</para>
        /// </summary>
        public ControllableService() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// <b>True</b> if the service was started as service, <b>False</b> if
        /// the service was started by the controller in console mode.
        /// </summary>
        public bool WasStartedAsSystemService
        {
            get
            {
                return _WasStartedAsSystemService;
            }
        }
        
        /// <summary>
        /// <para>Starts the service manually in console mode.</para>
        /// </summary>
        /// <param name="Arguments">Command-line arguments passed to the service.</param>
        public void Start(string[] Arguments)
        {
            // Set before OnStart so that service code can already see console mode while it is
            // starting; the flag is never set back to true.
            _WasStartedAsSystemService = false;
            
            // OnStart runs on the calling thread here, so an exception from it reaches the
            // controller directly instead of the service control manager.
            this.OnStart(Arguments);
        }
        
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
        }

        
		/// <summary>
		/// <para>Clean up any resources being used.</para>
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is never assigned here, so this branch only takes effect if a derived
			// class fills it.
			if ( disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
        
        /// <summary>
        /// <para>Manually stops the service.</para>
        /// </summary>
        public void Stop()
        {
            // Calls OnStop directly, so it also runs for a service that was never started through
            // Start.
            OnStop();
        }
    }
}
