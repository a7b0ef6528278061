using System;
using System.IO;
using System.Reflection;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion;
using JalmeZo.ClientPluginJobs;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin.Tests
{
    // The discussion module's (082) hub for one document, as its manager keeps it: a user whose subscriber is dropped as lost
    // is no longer counted as watching, so he is given a notification task again.
    public class NotificationHubTests
    {
        class LostWatcher : IDiscussionNotificable
        {
            public void MessagePosted(DiscussionRecordInfo info)
            {
                throw new InvalidOperationException("the watcher's client is gone");
            }
        }

        [Fact]
        public void AUserWhoseOnlySubscriberIsLostIsNoLongerSubscribed()
        {
            Type type = Assembly.LoadFrom(Path.Combine(PluginClient.TestFolder, "..", "Dravodor.JalmeZo.ExternalModules.DocumentDiscussion",
                "Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.dll")).GetType("Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.NotificationHub", true);
            DS.OID user = OIDs.FromString(1.ToString("X40"));
            object hub = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { user }, null);
            Func<string, object[], object> call = (name, args) => type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(hub, args);

            call("AddSubscriber", new object[] { new LostWatcher(), user });
            call("SendEvents", new object[] { new DiscussionRecordInfo { Message = "Please check the figures" } });

            PluginClient.WaitUntil(10, () => ((DS.OID[])call("GetNonSubscribedUsers", new object[] { new[] { user } })).Length == 1);
        }
    }
}
