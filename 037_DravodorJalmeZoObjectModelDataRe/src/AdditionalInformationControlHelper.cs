using System.Windows.Forms;
using Dravodor.FUIS.Controls.AdditionalInformation;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
	/// <summary>
	/// Содержит необходимые данные для создания и использования контрола вывода
	/// вспомогательной информации для пользователя
	/// </summary>
	public class AdditionalInformationControlHelper
	{
	    /// <summary>
	    /// The lookup key: a banner found in the child list under this name is reused.
	    /// </summary>
	    private static readonly string ControlName = typeof(AdditionalInformationControl).Name;

		private Control _Control;

		/// <summary>
		/// Создает экземпляр класса AdditionalInformationControlHelper
		/// </summary>
		/// <param name="control">Контрол</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="control"/> is null.</exception>
		public AdditionalInformationControlHelper(Control control)
		{
		    if (control == null) throw new System.ArgumentNullException("control");

			_Control = control;
		}

		#region Control
		/// <summary>
		/// Возвращает контрол, которому принадлежит данный AdditionalInformationControlHelper
		/// </summary>
		public Control Control
		{
			get { return _Control; }
		}

		#endregion

		public AdditionalInformationControl _AdditionalInformationControl;

		/// <summary>
		/// Возвращает true и AdditionalInformationControl, если AdditionalInformationControl у Control отображен. В противном случае
		/// возвращает false
		/// </summary>
		/// <param name="additionalInformationControl"></param>
		public bool FindControl(out AdditionalInformationControl additionalInformationControl)
		{
			// Finds the banner by the control name only, so any child with that name is cast and
			// returned.
			if (Control.Controls.ContainsKey(ControlName))
			{
				additionalInformationControl = (AdditionalInformationControl)Control.Controls[ControlName];
				return true;
			}
			else
			{
				additionalInformationControl = null;
				return false;
			}
		}

		/// <summary>
		/// Создает и возвращает AdditionalInformationControl. Требует задания необходимым данным. AdditionalInformationControlHelper
		/// </summary>
		public virtual AdditionalInformationControl GetAdditionalInformationControl(AdditionalInformationImageType imageType)
		{
			// Reuses the cached or already-added banner; the image type only matters when a new
			// one is made.
			if (_AdditionalInformationControl == null)
			{
				if (!FindControl(out _AdditionalInformationControl))
					_AdditionalInformationControl = new AdditionalInformationControl(imageType);
			}
            return _AdditionalInformationControl;
        }

		#region DefaultMessage
		private string _DefaultMessage = string.Empty;

		/// <summary>
		/// Возвращает или задает сообщение по умолчанию для AdditionalInformationControl
		/// </summary>
		/// <exception cref="System.ArgumentNullException">value is null - нельзя использовать в качестве статуса и заголовка</exception>
		public virtual string DefaultMessage
		{
			get { return _DefaultMessage; }
			set
			{
				if (value == null)
					throw new System.ArgumentNullException("DefaultMessage");
				_DefaultMessage = value;
			}
		}
		#endregion

		/// <summary>
		/// Отображает AdditionalInformationControl с сообщением по умолчанию
		/// </summary>
		public virtual void Show(AdditionalInformationImageType imageType)
		{
			Show(DefaultMessage, imageType);
		}

		/// <summary>
		/// Отображает AdditionalInformationControl с сообщением message
		/// </summary>
		/// <param name="message">Сообщение</param>
		public virtual void Show(string message, AdditionalInformationImageType imageType)
		{
			AdditionalInformationControl _AdditionalInformationControl = GetAdditionalInformationControl(imageType);

			_AdditionalInformationControl.Label.Text = message;
			// First showing docks it at the top and adds it; later showings only make it visible
			// and refresh text and image.
			if (!Control.Controls.Contains(_AdditionalInformationControl))
			{
				// Called before the add, so it does not change the banner's place among the
				// parent's children.
				_AdditionalInformationControl.BringToFront();
				_AdditionalInformationControl.Dock = DockStyle.Top;
				this.Control.Controls.Add(_AdditionalInformationControl);
			}
			else
			{
				_AdditionalInformationControl.Visible = true;
				_AdditionalInformationControl.Update(message, imageType);
			}
			_AdditionalInformationControl.Label.Invalidate();
			this._AdditionalInformationControl = _AdditionalInformationControl;
		}

		/// <summary>
		/// Отменяет отображение контрола c текущим сообщением
		/// </summary>
		public virtual void Hide()
		{
			// Hides rather than removes, so the next Show finds it and reuses it.
			AdditionalInformationControl _AdditionalInformationControl = null;
			if (FindControl(out _AdditionalInformationControl))
			{
				_AdditionalInformationControl.Visible = false;
			}
		}

        internal void CreateHidden()
        {
            // Adds the banner hidden in advance, only if none is cached yet, so later Show calls
            // do not add a control at that point.
            if(this._AdditionalInformationControl == null)
            {
                AdditionalInformationControl _AdditionalInformationControl = GetAdditionalInformationControl(AdditionalInformationImageType.Warning);
                _AdditionalInformationControl.Dock = DockStyle.Top;
                this.Control.Controls.Add(_AdditionalInformationControl);
                _AdditionalInformationControl.Visible = false;

                this._AdditionalInformationControl = _AdditionalInformationControl;
            }
        }

	}
}
