using System;
using System.Reflection;
using System.Threading;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.Tests
{
    // The work statistics count a document's review time only while the user's work on it is
    // active; the time is added to the document's statistics when the work ends.
    public class WorkInformationTests
    {
        static readonly Type WorkType = typeof(ExternalModule).Assembly.GetType("Dravodor.JalmeZo.BusinessLogic.WorkStatistics.WorkInformation", true);

        static object NewWork()
        {
            return Activator.CreateInstance(WorkType, TimeSpan.FromMinutes(1), OIDs.NewOID(), OIDs.Unspecified, true);
        }

        static TimeSpan ReviewTime(object work)
        {
            return (TimeSpan)WorkType.GetProperty("ReviewTime").GetValue(work);
        }

        static void Call(object work, string method, TimeSpan timeout)
        {
            WorkType.GetMethod(method).Invoke(work, new object[] { timeout });
        }

        [Fact]
        public void ReviewTimeGrowsOnlyWhileActive()
        {
            object work = NewWork();
            Assert.True((bool)WorkType.GetProperty("Active").GetValue(work));

            Thread.Sleep(50);
            Call(work, "Deactivate", TimeSpan.FromMinutes(1));
            TimeSpan afterFirst = ReviewTime(work);
            Assert.True(afterFirst >= TimeSpan.FromMilliseconds(40), afterFirst.ToString());

            Thread.Sleep(50);
            Call(work, "Deactivate", TimeSpan.FromMinutes(1));
            Assert.Equal(afterFirst, ReviewTime(work));

            Call(work, "Activate", TimeSpan.FromMinutes(1));
            Thread.Sleep(50);
            Call(work, "Deactivate", TimeSpan.FromMinutes(1));
            Assert.True(ReviewTime(work) >= afterFirst + TimeSpan.FromMilliseconds(40));
        }

        [Fact]
        public void AStoppedWorkWaitsForItsNextActivation()
        {
            object work = NewWork();
            WorkType.GetProperty("Stopped").SetValue(work, true);

            Assert.False((bool)WorkType.GetProperty("Active").GetValue(work));
            Assert.Equal(DateTime.MaxValue, (DateTime)WorkType.GetProperty("NextCheckActivityTime").GetValue(work));
            var error = Assert.Throws<TargetInvocationException>(() => WorkType.GetProperty("Stopped").SetValue(work, false));
            Assert.IsType<NotSupportedException>(error.InnerException);

            Call(work, "Activate", TimeSpan.FromMinutes(1));
            Assert.False((bool)WorkType.GetProperty("Stopped").GetValue(work));
        }
    }
}
