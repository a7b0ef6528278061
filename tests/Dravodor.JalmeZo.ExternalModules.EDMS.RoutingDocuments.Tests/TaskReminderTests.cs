using System;
using System.Linq;
using System.Reflection;
using DS;
using Xunit;
using Properties = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Terms = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications.NotificationsAboutTermsOfTask.Attributes;
using Settings = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications.RoutingNotification.Attributes;

// The scheduled job "Sending reminders about tasks" picks the tasks to remind with the restrictions the module builds
// (ApproachRestricts, OverdueRestricts and the shared TaskRestrictions) and the settings of the routing documents library.
public class TaskReminderTests
{
	static readonly Assembly Module = typeof(Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.ExternalModule).Assembly;
	const string Ns = "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.";

	static TableRestriction Restriction(string type, string method, params object[] args)
	{
		var restricts = Activator.CreateInstance(Module.GetType(Ns + type), true);
		var helper = restricts.GetType().GetMethod(method).Invoke(restricts, args);
		return ((Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper)helper).GetTableRestriction();
	}

	static bool IsNotExist(object r, TPropertyTag tag) =>
		r is TableRestriction t && t.RestrictionType == DS.resNOT.ConstVal && t.Restriction.Length == 1
		&& t.Restriction[0] is ExistRestriction e && e.PropertyTag.IsEquals(tag);

	static bool IsExist(object r, TPropertyTag tag) => r is ExistRestriction e && e.PropertyTag.IsEquals(tag);

	static PropertyRestriction Property(TableRestriction all, TPropertyTag tag, int relop) =>
		all.Restriction.OfType<PropertyRestriction>().Single(p => p.PropertyTag.IsEquals(tag) && p.relop == relop);

	static DateTime Time(PropertyRestriction p) => DateTime.FromFileTime(p.PropertyValue.Value.GettVal());

	[Fact]
	public void OverdueRemindersRepeatAfterTheIntervalWhileFewerThanTheCountWereSent()
	{
		var all = Restriction("Overdue.OverdueRestricts", "GetRestrictionForNotified", (short)3, (short)60);

		Assert.Equal(DS.resAND.ConstVal, all.RestrictionType);
		// Running, unreported, unfinished tasks whose term has passed.
		Assert.Contains(all.Restriction, r => IsNotExist(r, PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE));
		Assert.Contains(all.Restriction, r => IsNotExist(r, RoutePoint.Attributes.FinishDate.Tag));
		Assert.True(Property(all, RoutePoint.Attributes.Active.Tag, DS.relopEQ.ConstVal).PropertyValue.Value.GetbVal());
		Assert.InRange(Time(Property(all, RoutePoint.Attributes.EstimatedFinishDate.Tag, DS.relopLE.ConstVal)),
			DateTime.Now.AddMinutes(-1), DateTime.Now);
		// Reminded before, the last time at least an hour ago ...
		Assert.Contains(all.Restriction, r => IsExist(r, Terms.DateOfNotificationOfOverdueTask.Tag));
		Assert.InRange(Time(Property(all, Terms.DateOfNotificationOfOverdueTask.Tag, DS.relopLE.ConstVal)),
			DateTime.Now.AddMinutes(-61), DateTime.Now.AddMinutes(-59));
		// ... and fewer than 3 times; a date stored without a counter counts as one reminder.
		var count = all.Restriction.OfType<TableRestriction>().Single(t => t.RestrictionType == DS.resOR.ConstVal);
		Assert.True(IsNotExist(count.Restriction[0], Terms.SentNumberOfRemindersAboutOverdueTask.Tag));
		var fewer = (PropertyRestriction)count.Restriction[1];
		Assert.True(fewer.PropertyTag.IsEquals(Terms.SentNumberOfRemindersAboutOverdueTask.Tag));
		Assert.Equal(DS.relopLT.ConstVal, fewer.relop);
		Assert.Equal(3, fewer.PropertyValue.Value.GetiVal());
	}

	[Fact]
	public void ASingleReminderIsNeverRepeated()
	{
		var all = Restriction("Overdue.OverdueRestricts", "GetRestrictionForNotified", (short)1, (short)60);

		// Only a stored counter below 1 would pass, and a task reminded once has a counter of 1 or a date alone.
		Assert.DoesNotContain(all.Restriction, r => r is TableRestriction t && t.RestrictionType == DS.resOR.ConstVal);
		Assert.Equal(1, Property(all, Terms.SentNumberOfRemindersAboutOverdueTask.Tag, DS.relopLT.ConstVal).PropertyValue.Value.GetiVal());
	}

	[Fact]
	public void FirstApproachingRemindersGoToTasksDueWithinTheDaysNotRemindedYet()
	{
		var all = Restriction("Approach.ApproachRestricts", "GetRestrictionForNotNotified", 3);

		Assert.InRange(Time(Property(all, RoutePoint.Attributes.EstimatedFinishDate.Tag, DS.relopGE.ConstVal)),
			DateTime.Now.AddMinutes(-1), DateTime.Now);
		Assert.InRange(Time(Property(all, RoutePoint.Attributes.EstimatedFinishDate.Tag, DS.relopLE.ConstVal)),
			DateTime.Now.AddDays(3).AddMinutes(-1), DateTime.Now.AddDays(3));
		Assert.Contains(all.Restriction, r => IsNotExist(r, Terms.DateOfNotificationOfApproachingDeadlineTask.Tag));
		Assert.DoesNotContain(all.Restriction, r => IsExist(r, Terms.DateOfNotificationOfApproachingDeadlineTask.Tag));
	}

	[Fact]
	public void ReminderSettingsTakeTheFormsDefaultsForAbsentOrNonPositiveValues()
	{
		var fromProperties = Module.GetType(Ns + "Settings.SettingsLoader").GetMethod("FromProperties", BindingFlags.NonPublic | BindingFlags.Static);
		var props = new[]
		{
			default(ObjectProperty),
			Properties.ObjectPropertyBuilder.Create(0, Settings.TermApproximationOfTask.Tag),
			Properties.ObjectPropertyBuilder.Create(true, Settings.NotifyAboutOverdueTask.Tag),
			default(ObjectProperty),
			Properties.ObjectPropertyBuilder.Create((short)4, Settings.NumberOfRemindersAboutOverdueTask.Tag),
			Properties.ObjectPropertyBuilder.Create((short)-5, Settings.ReminderIntervalMinutes.Tag),
			Properties.ObjectPropertyBuilder.Create((short)2, Settings.ReminderMethods.Tag),
		};
		dynamic settings = new ReflectedObject(fromProperties.Invoke(null, new object[] { props }));

		Assert.False((bool)settings.NotifyAboutApproachingTermOfTask);
		Assert.Equal(1, (int)settings.TermApproximationOfTask);
		Assert.True((bool)settings.NotifyAboutOverdueTask);
		Assert.Equal(1, (short)settings.NumberOfRemindersAboutTheApproachingTermOfTask);
		Assert.Equal(4, (short)settings.NumberOfRemindersAboutOverdueTask);
		Assert.Equal(60, (short)settings.ReminderIntervalMinutes);
		Assert.Equal("SimpleReminderTask", settings.ReminderMethods.ToString());
	}
}

/// <summary>Reads the public properties of an object of an internal class.</summary>
public class ReflectedObject : System.Dynamic.DynamicObject
{
	readonly object _Target;
	public ReflectedObject(object target) { _Target = target; }
	public override bool TryGetMember(System.Dynamic.GetMemberBinder binder, out object result)
	{
		result = _Target.GetType().GetProperty(binder.Name).GetValue(_Target);
		return true;
	}
}
