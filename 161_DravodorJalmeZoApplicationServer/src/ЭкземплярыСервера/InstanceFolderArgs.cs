/*
 * Event data that carries one settable instance folder path, either given to the constructor or
 * assigned later.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
	class InstanceFolderArgs : EventArgs
	{
		public InstanceFolderArgs()
		{
		}

		public InstanceFolderArgs(string instanceFolderPath)
		{
			InstanceFolderPath = instanceFolderPath;
		}

		public string InstanceFolderPath { set; get; }

	}
}
