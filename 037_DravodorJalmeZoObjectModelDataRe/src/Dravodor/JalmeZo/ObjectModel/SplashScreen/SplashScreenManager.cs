/*
 * Shows a Splash form on its own thread with its own message loop and closes it later from the
 * caller's thread. SplashScreen must be assigned before ShowSplashScreen, which acts only on its
 * first call: it applies the admin background and the version, arms an optional one-shot timer,
 * and starts the thread. DisplaySplash creates the window handle and signals m_SplashReady before
 * Application.Run, so HideSplashScreen can wait on that event and then marshal Close onto the
 * splash thread with Invoke.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.SplashScreen
{
    /// <summary>
    /// Shows and hides the splash screen on its own thread.
    /// </summary>
    public class SplashScreenManager
    {
        public SplashScreenManager()
        {
        	// Milliseconds; a value of zero or less skips creating the timer.
        	m_MinimumSplashExposure = 2000;
        	m_SplashLock = new object();
        }
#region Properties

        private Splash m_SplashScreen;

		/// <summary>
		/// The splashscreen associated with this manager.  It may be null
		/// </summary>
		public Splash SplashScreen
		{
			get 
			{
				lock (m_SplashLock)
				{
					return m_SplashScreen;
				}
			}
			set
			{
				lock (m_SplashLock)
				{
					m_SplashScreen = value;
				}
			}
		}

#endregion

#region Public Methods
		public void ShowSplashScreen(bool bAdmin, Version version)
		{
			if (m_DidSplashScreen == false)	// Display the splash screen only once
			{
				// Set before the null check, so a call made while SplashScreen is null still uses
				// up the single display.
				m_DidSplashScreen = true;
				if (m_SplashScreen != null)
				{
					if (bAdmin)
					{
                        if (ApplicationServer.ProductName.IsRalteVan)
                            m_SplashScreen.BackgroundImage = Properties.Resources.splash_admin_raltevan;
                        else
                            m_SplashScreen.BackgroundImage = Properties.Resources.splash_admin;
					}

                    m_SplashScreen.ShowVersion = version;
					// Our "minimum exposure" algorithm:
					if ( m_MinimumSplashExposure > 0 )
					{
						m_SplashTimer = new System.Timers.Timer(m_MinimumSplashExposure);
						m_SplashTimer.Elapsed += new System.Timers.ElapsedEventHandler(MinimumSplashExposureTimeIsUp);
						m_SplashTimer.AutoReset = false;
					}	
                    m_SplashReady = new ManualResetEvent(false);
                    new Thread(new ThreadStart(DisplaySplash)).Start();
				}
			}
		}

		private void DisplaySplash()
		{ 
			if (m_SplashTimer != null)
			{
				m_SplashTimer.Enabled = true;
			}
			// Reading Handle creates the window on this thread, so the form belongs to this thread
			// and Invoke from other threads can reach it.
			IntPtr splashHandle = m_SplashScreen.Handle;
			m_SplashReady.Set();
			Application.Run(m_SplashScreen);
		}

		public void HideSplashScreen()
		{
			lock (m_SplashLock)
			{
				if (m_SplashScreen != null)
				{
					if (m_SplashScreen.IsDisposed == false)
					{
						try
						{
							if (m_SplashReady != null)
							{
								// Blocks until the handle exists, because Invoke needs a created
								// handle to post Close to the splash thread.
								m_SplashReady.WaitOne();
							}
                            DisposeDelegate dd = new DisposeDelegate(m_SplashScreen.Close);
							m_SplashScreen.Invoke(dd);
							// Clearing the field makes later Hide calls do nothing; if Invoke
							// throws, the exception is swallowed and the field stays set.
							m_SplashScreen = null;
						}
						catch{}
					}
				}
			}
		}
		
		
		#endregion

		private int m_MinimumSplashExposure;
		
		private bool m_DidSplashScreen;

		private ManualResetEvent m_SplashReady;

		/// <summary>
		/// Synchronizes object accesses
		/// </summary>
		private object m_SplashLock;

		/// <summary>
		/// Keeping track of the minimum splash exposure time:
		/// </summary>
		private System.Timers.Timer m_SplashTimer;
		
		/// <summary>
		/// The minimum exposure time has occured.
		/// </summary>
		public void MinimumSplashExposureTimeIsUp(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (m_SplashTimer != null)
			{
				m_SplashTimer.Dispose();
				m_SplashTimer = null;
			}
		}
		
		private delegate void DisposeDelegate();
		
	}
}
