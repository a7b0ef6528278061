using System;
using System.Windows.Forms;

namespace Dravodor.FUIS.Controls.AdditionalInformation
{
    /// <summary>
    /// Object helper for AdditionalInformationControl.
    /// </summary>
    public class AdditionalInformationControlHelper
    {
        /// <summary>
        /// The lookup key is the type name. It matches only because InitializeComponent sets the
        /// control's Name to the same text.
        /// </summary>
        private static readonly string ControlName = typeof(AdditionalInformationControl).Name;

        /// <summary>
        /// Create AdditionalInformationControlHelper object using control like container for AdditionalInformationControl.
        /// </summary>
        /// <param name="control">Object container.</param>
        public AdditionalInformationControlHelper(Control control)
        {
            if (control == null) throw new ArgumentNullException("control");
            _Control = control;
        }

        /// <summary>
        /// Return the control container for AdditionalInformationControl.
        /// </summary>
        public Control Control { get { return _Control; } }

        /// <summary>
        /// Find AdditionalInformationControl is embedded in Control.
        /// </summary>
        /// <param name="additionalInformationControl">AdditionalInformationControl or null.</param>
        /// <returns>True is found object.</returns>
        public bool FindControl(out AdditionalInformationControl additionalInformationControl) 
        {
            // Only direct children of the container are searched.
            if (this.Control.Controls.ContainsKey(ControlName))
            {
                additionalInformationControl = (AdditionalInformationControl)this.Control.Controls[ControlName];
                return true;
            }
            additionalInformationControl = null;
            return false;
        }

        /// <summary>
        /// Get or create empty AdditionalInformationControl.
        /// </summary>
        /// <param name="imageType">Image type.</param>
        /// <returns>AdditionalInformationControl object.</returns>
        public virtual AdditionalInformationControl GetAdditionalInformationControl(AdditionalInformationImageType imageType)
        {
            // Reuse order is the cached instance, then one already in the container, then a new
            // one. imageType matters only when a new control is created.
            if (_AdditionalInformationControl == null)
                if (!FindControl(out _AdditionalInformationControl))
                    _AdditionalInformationControl = new AdditionalInformationControl(imageType);
            return _AdditionalInformationControl;
        }

        private string _DefaultMessage = string.Empty;
        /// <summary>
        /// Get or set text for using default methods.
        /// </summary>
        public virtual string DefaultMessage 
        {
            get { return _DefaultMessage; }
            set 
            {
                if (value == null) throw new ArgumentNullException("DefaultMessage");
                _DefaultMessage = value;
            }
        }

        /// <summary>
        /// Show information control.
        /// </summary>
        /// <param name="imageType">Image type.</param>
        public virtual void Show(AdditionalInformationImageType imageType)
        {
            this.Show(this.DefaultMessage, imageType);
        }

        /// <summary>
        /// Show information control.
        /// </summary>
        /// <param name="message">Text information.</param>
        /// <param name="imageType">Image type.</param>
        public virtual void Show(string message, AdditionalInformationImageType imageType)
        {
            AdditionalInformationControl aiControl = GetAdditionalInformationControl(imageType);
            
            aiControl.Label.Text = message;
            // The first show adds the control, docked at the top, with the image chosen at
            // creation. Later calls make it visible again and refresh both text and image.
            if (!this.Control.Controls.Contains(aiControl))
            {
                aiControl.BringToFront();
                aiControl.Dock = DockStyle.Top;
                this.Control.Controls.Add(aiControl);
            }
            else
            {
                aiControl.Visible = true;
                aiControl.Update(message, imageType);
            }
            aiControl.Label.Invalidate();
            // Cached so later calls reuse this instance instead of searching again.
            _AdditionalInformationControl = aiControl;
        }

        /// <summary>
        /// Hide information control.
        /// </summary>
        public virtual void Hide()
        {
            AdditionalInformationControl aiControl = null;
            // Hiding only changes visibility. The control stays in the container, and the next
            // Show reuses it.
            if (this.FindControl(out aiControl))
                aiControl.Visible = false;
        }

        /// <summary>
        /// The managed AdditionalInformationControl.
        /// </summary>
        public AdditionalInformationControl _AdditionalInformationControl = null;
        private Control _Control;

        /// <summary>
        /// Create hidden AdditionalInformationControl for managed the Helper object.
        /// </summary>
        public void CreateHidden()
        {
            // Adds a hidden warning banner in advance so later Show calls take the update path.
            // Does nothing once a control is cached.
            if (this._AdditionalInformationControl == null)
            {
                AdditionalInformationControl aiControl = this.GetAdditionalInformationControl(AdditionalInformationImageType.Warning);
                aiControl.Dock = DockStyle.Top;
                this.Control.Controls.Add(aiControl);
                aiControl.Visible = false;
                _AdditionalInformationControl = aiControl;
            }
        }
    }
}
