using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using DS;
using Xunit;
using Properties = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

// Tasks are highlighted by their term when they start (ColorTaskOnStart) and by the scheduled job
// "Changing the fill colour of tasks" (ColorHighlightingOfTasks); both follow one rule.
public class TaskColoringTests
{
	static readonly Assembly Module = typeof(Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.ExternalModule).Assembly;
	const string Ns = "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring.";
	static readonly object Colors = Activator.CreateInstance(Module.GetType(Ns + "TaskColors"), true);
	const short Overdue = 28, ForToday = 18, Approaching = 1, ByHand = 100;

	static object Settings(bool on, bool approaching, short days)
	{
		var settings = Activator.CreateInstance(Module.GetType(Ns + "Settings"), true);
		settings.GetType().GetProperty("ColorHighlightingOfTasks").SetValue(settings, on);
		settings.GetType().GetProperty("ColorHighlightDueDateApproaching").SetValue(settings, approaching);
		settings.GetType().GetProperty("DueDateApproachNumberOfDays").SetValue(settings, days);
		return settings;
	}

	static short Color(DateTime? deadline, DateTime now, object settings) =>
		(short)Module.GetType(Ns + "ColorTaskOnStart").GetMethod("GetColor", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { deadline, now, settings, Colors });

	[Fact]
	public void ATaskIsHighlightedByItsTerm()
	{
		var now = new DateTime(2024, 3, 12, 10, 0, 0);
		var settings = Settings(true, true, 7);

		Assert.Equal(Overdue, Color(now.AddDays(-1), now, settings));
		Assert.Equal(Overdue, Color(now.AddHours(-1), now, settings));
		Assert.Equal(ForToday, Color(now.AddHours(5), now, settings));
		Assert.Equal(Approaching, Color(now.AddDays(7), now, settings));
		Assert.Equal(0, Color(now.AddDays(8), now, settings));
		Assert.Equal(0, Color(null, now, settings));
		// Without the approaching highlight only passed and today's terms are marked; switched off, nothing is.
		Assert.Equal(0, Color(now.AddDays(3), now, Settings(true, false, 7)));
		Assert.Equal(ForToday, Color(now.AddHours(5), now, Settings(true, false, 7)));
		Assert.Equal(0, Color(now.AddDays(-1), now, Settings(false, true, 7)));
	}

	static ObjectProperty[] Task(DateTime? deadline, short color)
	{
		return new[]
		{
			deadline == null ? default(ObjectProperty) : Properties.ObjectPropertyBuilder.Create(deadline.Value, RoutePoint.Attributes.EstimatedFinishDate.Tag),
			color == 0 ? default(ObjectProperty) : Properties.ObjectPropertyBuilder.Create(color, ObjectPropertyTags.BackColorStyle),
		};
	}

	static (short Color, OID[] Tasks)[] Changes(OID[] tasks, ObjectProperty[][] props, DateTime now, object settings)
	{
		var changes = (IDictionary)Module.GetType(Ns + "ColorHighlightingOfTasks").GetMethod("GetChanges", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { tasks, props, now, settings, Colors });
		return changes.Keys.Cast<object>().Select(k => ((short)k.GetType().GetField("Item1").GetValue(k),
			((IEnumerable)changes[k]).Cast<OID>().ToArray())).ToArray();
	}

	[Fact]
	public void TheJobChangesOnlyHighlightsThatNoLongerFitAndLeavesColoursSetByHand()
	{
		var now = DateTime.Now;
		OID overdue = OIDs.NewOID(), alreadyOverdue = OIDs.NewOID(), farAway = OIDs.NewOID(), byHand = OIDs.NewOID(), noTerm = OIDs.NewOID();
		var tasks = new[] { overdue, alreadyOverdue, farAway, byHand, noTerm };
		var props = new[]
		{
			Task(now.AddDays(-2), 0),
			Task(now.AddDays(-2), Overdue),
			Task(now.AddDays(30), Approaching),
			Task(now.AddDays(30), ByHand),
			Task(null, ForToday),
		};

		var changes = Changes(tasks, props, now, Settings(true, true, 7));
		Assert.Equal(new[] { overdue }, changes.Single(c => c.Color == Overdue).Tasks);
		Assert.Equal(new[] { farAway, noTerm }, changes.Where(c => c.Color == 0).SelectMany(c => c.Tasks).ToArray());
		Assert.DoesNotContain(changes.SelectMany(c => c.Tasks), t => t.IsEquals(alreadyOverdue) || t.IsEquals(byHand));

		// Switched off, the job takes away its own highlights and no other colour.
		changes = Changes(tasks, props, now, Settings(false, true, 7));
		Assert.True(changes.All(c => c.Color == 0));
		Assert.Equal(new[] { alreadyOverdue, farAway, noTerm }.OrderBy(o => OIDs.ToString(o)),
			changes.SelectMany(c => c.Tasks).OrderBy(o => OIDs.ToString(o)));
	}

	[Fact]
	public void ColouringSettingsTakeSevenDaysForACountOutsideTheForm()
	{
		var fromProperties = Module.GetType(Ns + "SettingsLoader").GetMethod("FromProperties", BindingFlags.NonPublic | BindingFlags.Static);
		var tags = (TPropertyTag[])Module.GetType(Ns + "SettingsLoader").GetField("Tags", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

		var settings = fromProperties.Invoke(null, new object[] { new[]
		{
			Properties.ObjectPropertyBuilder.Create(true, tags[0]),
			default(ObjectProperty),
			Properties.ObjectPropertyBuilder.Create((short)400, tags[2]),
		} });
		Assert.True((bool)settings.GetType().GetProperty("ColorHighlightingOfTasks").GetValue(settings));
		Assert.False((bool)settings.GetType().GetProperty("ColorHighlightDueDateApproaching").GetValue(settings));
		Assert.Equal((short)7, settings.GetType().GetProperty("DueDateApproachNumberOfDays").GetValue(settings));
	}
}
