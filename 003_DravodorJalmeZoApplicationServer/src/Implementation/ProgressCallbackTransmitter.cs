/*
 * Wraps a progress receiver and forwards position and description updates only when they change
 * enough. A position goes out only when it differs from the last sent one by more than 0.7. A
 * description goes out only when it differs from the last sent text. The last sent values are read
 * and written under lock(this). Descriptions need the extended receiver interface; when the
 * receiver lacks it, or the probe call in the constructor throws, only positions are sent.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Implementation
{
	using System;
    using DS;
    using Ch.Elca.Iiop.Idl;

	public class ProgressCallbackTransmitter : IProgressCallbackEx, IDisposable
	{
		private bool _IsPositionTransmissionNecessary(float newPosition)
		{
			// For example, after 0 was sent, 0.5 is dropped and 0.8 is sent. A slow climb in small
			// steps is sent each time the total drift from the last sent value passes 0.7.
			return _PositionTransmissionEnabled && Math.Abs(newPosition - _LastPosition) > 0.7;
		}

		private void _PositionTransmitted(float newPosition)
		{
			_LastPosition = newPosition;
		}

		/// <summary>
		/// Starting at -1 lets a first position of 0 pass the threshold, since it is 1 away.
		/// </summary>
		private float _LastPosition = -1;
		
		/// <summary>
		/// Turns on/off possibility to automaticaly transmit position. T - turns transmission on(by default)
		/// </summary>
		public bool PositionTransmissionEnabled
		{
			get {return _PositionTransmissionEnabled;}
			set {_PositionTransmissionEnabled = value;}
		}

		private bool _PositionTransmissionEnabled = true;

		public ProgressCallbackTransmitter(IProgressCallback receiverProgressCallback)
		{
			this._ProgressCallback = receiverProgressCallback;
			this._ReceiverExists = this._ProgressCallback != null;
			if (this._ReceiverExists)
			{
				_ProgressCallbackEx = receiverProgressCallback as IProgressCallbackEx;
				if (_ProgressCallbackEx != null)
				{
					try
					{
						// This probe resets the receiver to 0 with an empty text and records both
						// as sent. If it throws, all later description updates are silently
						// dropped.
						_ProgressCallbackEx.SetPositionAndDescription(0, string.Empty);
						_PositionTransmitted(0);
						_DescriptionTransmitted(string.Empty);
					}
					catch
					{
						_ProgressCallbackEx = null;
					}
				}
				
			}
		}

		private IProgressCallback _ProgressCallback;
		private IProgressCallbackEx _ProgressCallbackEx;
		private bool _ReceiverExists;
		
		public bool ReceiverExists {get{return this._ReceiverExists;}}

		public void SetPosition(float Position)
		{
			if (!this._ReceiverExists)
				return;
            lock (this)
            {
                if (_IsPositionTransmissionNecessary(Position))
                {
                    // Uses the base interface, so positions reach receivers that lack the extended
                    // one.
                    this._ProgressCallback.SetPosition(Position);
                    _PositionTransmitted(Position);
                }
            }
		}

		private bool _IsDescriptionTransmissionNecessary(string newDescription)
		{
			return _LastDescription != newDescription;
		}

		private void _DescriptionTransmitted(string newDescription)
		{
			_LastDescription = newDescription;
		}

		/// <summary>
		/// Null until something is sent, so without the constructor probe the first description,
		/// even an empty one, counts as changed.
		/// </summary>
		private string _LastDescription;

		private static void _ValidateDescriptionArgument(string description)
		{
			if (description == null)
				throw new ArgumentNullException("description");
		}

		public void SetDescription(string description)
		{
			_ValidateDescriptionArgument(description);
			// The null check runs before this, so a null argument throws even when nothing would
			// be sent.
			if (_ProgressCallbackEx == null)
				return;
            lock (this)
            {
                if (_IsDescriptionTransmissionNecessary(description))
                {
                    _ProgressCallbackEx.SetDescription(description);
                    _DescriptionTransmitted(description);
                }
            }
		}

		public void SetDescription(string description, params object[] args)
		{
			// Formatting is skipped entirely when there is no receiver.
			if (this._ReceiverExists)
				this.SetDescription(string.Format(description, args));
		}

		public void SetPositionAndDescription(float position, string description, params object[] args)
		{
			if (this._ReceiverExists)
				this.SetPositionAndDescription(position, string.Format(description, args));
		}

		public void SetPositionAndDescription(float Position, string description)
		{
			// With no extended receiver or a null description, this falls back to a position-only
			// update.
			if (_ProgressCallbackEx == null || description == null)
			{
				this.SetPosition(Position);
				return;
			}

            lock (this)
            {
                bool positionTransmissionNeeded = _IsPositionTransmissionNecessary(Position);
                bool descriptionTransmissionNeeded = _IsDescriptionTransmissionNecessary(description);
                // Chooses the narrowest receiver call that covers what changed. When neither value
                // changed, nothing is sent.
                if (positionTransmissionNeeded && !descriptionTransmissionNeeded)
                    _ProgressCallbackEx.SetPosition(Position);
                else if (!positionTransmissionNeeded && descriptionTransmissionNeeded)
                    _ProgressCallbackEx.SetDescription(description);
                else if (positionTransmissionNeeded && descriptionTransmissionNeeded)
                    _ProgressCallbackEx.SetPositionAndDescription(Position, description);
                // The values are recorded only after the send returns, so a throwing receiver
                // leaves them unchanged and the next call retries.
                if (positionTransmissionNeeded)
                    _PositionTransmitted(Position);
                if (descriptionTransmissionNeeded)
                    _DescriptionTransmitted(description);
            }
		}

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
	}
}
