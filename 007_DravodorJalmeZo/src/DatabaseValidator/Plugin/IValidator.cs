/*
 * Contract for one database check: Validate runs it against a session and yields Result, Warnings
 * and Errors, Repair is offered through CanRepair, and the remaining members present it in a
 * wizard.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard;
using System.Drawing;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin
{
	public interface IValidator
	{
		string Name { get; }
		string Description { get; }
		Image Icon { get; }
		Page SettingsPage { get; }
		Page ResultPage { get; }
		string[] Warnings { get; }
		string[] Errors { get; }
		bool Result { get; }
		bool CanRepair { get; }
		void Repair();
		void Validate(IJalmeZoSession session);
	}
}
