using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Tests
{
    public class RouteTests
    {
        static RoutePoint Point(DS.OID oid, params DS.OID[] next)
        {
            return new RoutePoint { OID = oid, NextPointsOIDs = next };
        }

        [Fact]
        public void RouteGraph_FindsFirstLastNextAndPreviousPoints()
        {
            // A fork that joins again: A -> B, A -> C, B -> D, C -> D.
            DS.OID a = OIDs.NewOID(), b = OIDs.NewOID(), c = OIDs.NewOID(), d = OIDs.NewOID();
            var route = new Route { Points = new[] { Point(a, b, c), Point(b, d), Point(c, d), Point(d) } };

            Assert.Equal(new[] { a }, route.GetFirstPoints());
            Assert.Equal(new[] { d }, route.GetLastPoints());
            // Depth first, each point once although D is reached twice.
            Assert.Equal(new[] { b, d, c }, route.GetNextPoints(a, true));
            Assert.Equal(new[] { b, c }, route.GetNextPoints(a, false));
            Assert.Equal(new[] { b, c }, route.GetPreviousPoints(d));
        }

        [Fact]
        public void GetModifiedByTags_KeepsHoldersWithOneOfTheTags()
        {
            DS.TPropertyTag name = PropertyTag.FromUInt32(0x3001001E), date = PropertyTag.FromUInt32(0x30070040);
            DS.OID user = OIDs.NewOID();
            var nameChanged = new EventHolderModified(OIDs.NewOID(), OIDs.NewOID(), new[] { name }, default(DS.Events._Event), user, user);
            var nothingChanged = new EventHolderModified(OIDs.NewOID(), OIDs.NewOID(), null, default(DS.Events._Event), user, user);

            Assert.Equal(new[] { nameChanged },
                EventHolderModified.GetModifiedByTags(new[] { nameChanged, nothingChanged }, date, PropertyTag.FromUInt32(0x3001001E)));
            Assert.Empty(EventHolderModified.GetModifiedByTags(new[] { nameChanged }, date));
        }
    }
}
