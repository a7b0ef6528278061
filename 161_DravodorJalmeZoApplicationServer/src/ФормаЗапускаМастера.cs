/*
 * Shows a small loading splash while the wizard starts, running it on a separate STA background
 * thread with its own message loop. One static instance is shared between callers. Показать
 * creates it once, and Спрятать disposes it on the splash thread and clears the field so it can be
 * shown again. A ManualResetEvent signalled on HandleCreated makes Спрятать wait until the window
 * really exists before it marshals a call to it.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
    #region Using directives
    using System;

    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Security.Principal;
    using System.Threading;
    using Dravodor.FUIS.Localization;
    using Dravodor.JalmeZo.ApplicationServer.Host.Configurator;
    #endregion // Using directives

    internal class ФормаЗапускаМастера : Form
    {
        private static ФормаЗапускаМастера _ФормаЗапускаМастера;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _МеткаТекста;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Starts unsignalled and is set by the HandleCreated handler, which runs on the splash
        /// thread once Application.Run creates the window.
        /// </summary>
        private readonly ManualResetEvent _ОкноСоздано = new ManualResetEvent(false);

        public ФормаЗапускаМастера()
        {
            InitializeComponent();
            this.HandleCreated += delegate { _ОкноСоздано.Set(); };
            this._МеткаТекста.Text = string.Format(Resource.МеткаТекста_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
        }

        public static void Показать()
        {
            if (_ФормаЗапускаМастера != null)
            {
                return;
            }
            // The form is constructed on the calling thread, but its handle is created later by
            // Application.Run on the new thread, so that thread owns the window.
            _ФормаЗапускаМастера = new ФормаЗапускаМастера();
            Thread th = new Thread(new ThreadStart(_Работать));
            // A background thread does not keep the process alive. Cultures are copied so
            // resources load in the caller's language, and STA is required for Windows Forms.
            th.IsBackground = true;
            th.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            th.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            th.Priority = ThreadPriority.AboveNormal;
            th.SetApartmentState(ApartmentState.STA);
            th.Start();
        }

        private static void _Работать()
        {
            // Localization is applied to this thread before the message loop starts.
            Локализация.ПрименитьКТекущемуПотоку();
            Application.Run(_ФормаЗапускаМастера);
        }

        public static bool Спрятать()
        {
            // Returns false when no splash is showing, which is how the wizard tells whether
            // anything was hidden.
            if (_ФормаЗапускаМастера == null) { return false; }
            // The WaitOne below has no timeout, so a call made before the splash thread has
            // created its window blocks until the window exists.
            try
            {
                // Dispose must run on the splash thread, so it goes through Invoke once the handle
                // has been created. If the handle is already gone, the exception is ignored and the
                // field is still cleared.
                _ФормаЗапускаМастера._ОкноСоздано.WaitOne();
                _ФормаЗапускаМастера.Invoke(new MethodInvoker(_ФормаЗапускаМастера.Dispose));
            }
            catch (NullReferenceException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            // Returns true even if Invoke failed, because the field is cleared either way.
            _ФормаЗапускаМастера = null;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ФормаЗапускаМастера));
            this._МеткаТекста = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _МеткаТекста
            // 
            resources.ApplyResources(this._МеткаТекста, "_МеткаТекста");
            this._МеткаТекста.AutoEllipsis = true;
            this._МеткаТекста.Name = "_МеткаТекста";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.Loading;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // ФормаЗапускаМастера
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._МеткаТекста);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ФормаЗапускаМастера";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
