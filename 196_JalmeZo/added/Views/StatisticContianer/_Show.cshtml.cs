// Not in the first commit: StatisticPartialFormInfo (the statistics form of a document, shown to the statistics operators) names
// this view and no file held it. The document's statistics entries (Statistics.Document's StatisticsEntries, each an Entry): the
// user, the acting user, the review count, the first and last review times, the time spent and the amount of changes, in a table.
namespace ASP
{
    using System;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Dictionaries.Views.StatisticContianer;
    using Statistics = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/StatisticContianer/_Show.cshtml")]
    public class _Views_StatisticContianer__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            // The card's object holder is closed once the model has loaded: the view reads the object through the model's session.
            IJalmeZoSession session = Model.JalmeZoSession;
            DS.OID[] entries = session.ObjectDataManager.GetChildren(new[] { JalmeZo.Web.Extenders.StringExtender.ToOID(Model.ObjectOID) },
                new[] { Statistics.Document.Attributes.StatisticsEntries.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet)) ?? new DS.OID[0];
            WriteLiteral("\n<table class=\"table table-condensed StatisticContainer\">\n\t<thead><tr>");
            foreach (string title in new[] { Resource.User, Resource.ActingUser, Resource.ReviewCount, Resource.FirstReviewTime, Resource.LastReviewTime,
                Resource.ReviewTime, Resource.AmountChanges })
            {
                WriteLiteral("<th>");
                Write(title);
                WriteLiteral("</th>");
            }
            WriteLiteral("</tr></thead>\n\t<tbody>\n");
            foreach (DS.OID oid in entries)
                using (IObjectHolder entry = session.OpenObject(oid))
                {
                    var attributes = new[] { Statistics.Entry.Attributes.User.Tag, Statistics.Entry.Attributes.ActingUser.Tag };
                    string[] users = session.GetObjectsDisplayNames(new[] { entry[attributes[0]].OID, entry[attributes[1]].OID });
                    WriteLiteral("\t\t<tr><td>");
                    Write(users[0]);
                    WriteLiteral("</td><td>");
                    Write(users[1]);
                    WriteLiteral("</td><td>");
                    Write(entry[Statistics.Entry.Attributes.ReviewCount.Tag].IntValue);
                    WriteLiteral("</td><td>");
                    Write(entry[Statistics.Entry.Attributes.FirstAccessTime.Tag].DateValue.ToLocalTime());
                    WriteLiteral("</td><td>");
                    Write(entry[Statistics.Entry.Attributes.LastAccessTime.Tag].DateValue.ToLocalTime());
                    WriteLiteral("</td><td>");
                    Write(TimeSpan.FromTicks(entry[Statistics.Entry.Attributes.ReviewTime.Tag].LongValue));
                    WriteLiteral("</td><td>");
                    Write(entry[Statistics.Entry.Attributes.AmountOfChanges.Tag].LongValue);
                    WriteLiteral("</td></tr>\n");
                }
            WriteLiteral("\t</tbody>\n</table>\n");
        }
    }
}
