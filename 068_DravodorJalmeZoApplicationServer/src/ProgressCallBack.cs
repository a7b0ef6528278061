/*
 * Receives progress reports through the CORBA callback interface and forwards each one to a
 * progress indicator. Deriving from MarshalByRefObject means it is passed to the remote side by
 * reference, so the calls run in this process.
 */
using System;
using Ch.Elca.Iiop.Idl;
using CORBA = DS;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer
{
	/// <summary>
	/// Передаёт ход выполнения действия в индикатор выполнения.
	/// </summary>
	internal class ProgressCallBack : MarshalByRefObject, CORBA.IProgressCallbackEx, IIdlEntity
	{
		private FUIS.ActionProgress.INotificatable _ActionProgressNotificatable;

		public ProgressCallBack(FUIS.ActionProgress.INotificatable actionProgressNotificatable)
		{
			_ActionProgressNotificatable = actionProgressNotificatable;
		}

		#region IProgressCallbackEx Members

		public void SetPosition(float Position)
		{
			_ActionProgressNotificatable.Progress = Position;
		}

		public void SetDescription(string description)
		{
			_ActionProgressNotificatable.Description = description;
		}

		/// <summary>
		/// Sets the position first and then the description, each forwarded unchanged.
		/// </summary>
		public void SetPositionAndDescription(float Position, string description)
		{
			SetPosition(Position);
			SetDescription(description);
		}

		#endregion
	}
}
