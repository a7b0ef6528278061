using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Xunit;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.Data.Tests
{
    /// <summary>
    /// Folder location strings of a virtual folder's sources, as the virtual folder editor uses
    /// them: strings made from the stored OIDs, made exact from the stored list, read back as OIDs.
    /// </summary>
    public class LocationStringUtilityTests
    {
        private const string First = "00000004C195C256BBE54868AC5B6AC67CC34029";
        private const string Second = "00000004FD1FAB3C96FE413FB528505628A0B982";

        [Fact]
        public void SourcesTakeTheStoredPathsAndGiveBackTheirOIDs()
        {
            var selected = new[]
            {
                LocationStringUtility.FromOID(OIDConverter.FromString(First)),
                LocationStringUtility.FromOID(OIDConverter.FromString(Second)),
            };

            LocationStringUtility.MakeLocationStringsMoreExact(selected,
                "server/Documents/" + First + "\r\nnot a location;server/Mail/" + Second);

            Assert.Equal(new[] { "server/Documents/" + First, "server/Mail/" + Second }, selected);
            Assert.Equal(new[] { First, Second },
                OIDConverter.ToStrings(LocationStringUtility.GetOIDs(selected)));
        }

        [Fact]
        public void ABadEntryStopsTheConversion()
        {
            Assert.ThrowsAny<FormatException>(() => LocationStringUtility.GetOIDs(".../" + First, "server/Documents"));
        }
    }
}
