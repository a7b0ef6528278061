using System.Reflection;
using DS.Events;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

public class EventObjectTests
{
	// The module's analyzer decides under which object (and category) each server event is
	// written into the history.
	static bool Determine(_Event ev, out DS.OID eventObject, out DS.OID category)
	{
		var method = typeof(Dravodor.JalmeZo.ExternalModules.History.ExternalModule).Assembly
			.GetType("Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.Analyzer")
			.GetMethod("DetermineEventObject", BindingFlags.Public | BindingFlags.Static);
		object[] args = { ev, null, null };
		bool handled = (bool)method.Invoke(null, args);
		var o = (DS.TValueCategory)args[1];
		var c = (DS.TValueCategory)args[2];
		eventObject = handled ? o.GetValueCategory() : default(DS.OID);
		category = handled ? c.GetValueCategory() : default(DS.OID);
		return handled;
	}

	static DS.TValueCategory Category(DS.OID oid)
	{
		var value = new DS.TValueCategory();
		value.SetValueCategory(oid);
		return value;
	}

	[Fact]
	public void MoveIsWrittenIntoTheHistoryOfBothFolders()
	{
		DS.OID source = OIDs.NewOID(), destination = OIDs.NewOID(), sourceCategory = OIDs.NewOID(), destinationCategory = OIDs.NewOID();
		var moved = new ChildMoved { ObjectId = OIDs.NewOID(), ObjectCategory = Category(OIDs.NewOID()),
			SourceParentObjectId = source, SourceParentObjectCategory = Category(sourceCategory),
			DestinationParentObjectId = destination, DestinationParentObjectCategory = Category(destinationCategory) };
		var from = new _Event();
		from.Info.SetaChildMovedFrom(moved);
		var to = new _Event();
		to.Info.SetaChildMovedTo(moved);

		Assert.True(Determine(from, out DS.OID fromObject, out DS.OID fromCategory));
		Assert.True(OIDs.Equals(source, fromObject) && OIDs.Equals(sourceCategory, fromCategory));
		Assert.True(Determine(to, out DS.OID toObject, out DS.OID toCategory));
		Assert.True(OIDs.Equals(destination, toObject) && OIDs.Equals(destinationCategory, toCategory));
	}

	[Fact]
	public void EventsWithoutHistoryAreSkipped()
	{
		var mail = new _Event();
		mail.Info.SetaNewMail(new NewMail());
		Assert.False(Determine(mail, out _, out _));
	}

	[Fact]
	public void UpgradeKeepsHistoryOffWhereItWasSwitchedOff()
	{
		DS.ObjectProperty Enabled(bool on) => new DS.ObjectProperty { Value = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.PropertyValueBuilder.Create(on) };
		DS.OID on = OIDs.NewOID(), off = OIDs.NewOID();
		var data = System.Activator.CreateInstance(typeof(Dravodor.JalmeZo.ExternalModules.History.ExternalModule).Assembly
			.GetType("Dravodor.JalmeZo.ExternalModules.History.VersionControl.HistoryDataUpdater+DataToUpdate"),
			Enabled(true), new[] { on, off }, new[] { new[] { Enabled(true) }, new[] { Enabled(false) } });
		var historied = (System.Collections.Generic.List<DS.OID>)data.GetType().GetField("HistoriedCategoryOIDs").GetValue(data);

		Assert.Single(historied);
		Assert.True(OIDs.Equals(on, historied[0]));
	}
}
