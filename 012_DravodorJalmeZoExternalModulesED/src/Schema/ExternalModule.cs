/*
 * Holds the module's display name as one compile-time string constant.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema
{
	public static class ExternalModule
	{
		#region Константы

		/// <summary>
		/// Название модуля.
		/// </summary>
		public const String Name = "EDMS.Recurrent tasks";

		#endregion
	}
}
