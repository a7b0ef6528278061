/*
 * Forwards progress reports to a notification target, setting its Progress and Description.
 * Because it derives from MarshalByRefObject, it is passed across remoting boundaries by
 * reference, and calls come back to this instance.
 */
using System;
using System.Runtime.Remoting;

using DS;

using Dravodor.FUIS.ActionProgress;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment
{
	class ProgressCallBack : MarshalByRefObject, IProgressCallbackEx
	{
		private INotificatable _ActionProgressNotificatable;

		public ProgressCallBack(INotificatable actionProgressNotificatable) {
			_ActionProgressNotificatable = actionProgressNotificatable;
		}

		public void SetPosition(float Position) {
			_ActionProgressNotificatable.Progress = Position;
		}

		public void SetDescription(string description) {
			_ActionProgressNotificatable.Description = description;
		}

		public void SetPositionAndDescription(float Position, string description) {
			// Position is set before description.
			SetPosition(Position);
			SetDescription(description);
		}

	}
}
