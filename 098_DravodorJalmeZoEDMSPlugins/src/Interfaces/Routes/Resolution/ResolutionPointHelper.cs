/*
 * Builds a default resolution text from a container of route point executors. Each entry whose
 * executor exists, has a display value and has content becomes one "executor - content" line
 * ending in a newline. Other entries are skipped, so a container with no such entries gives an
 * empty string.
 */
using System;
using System.Text;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Environment = System.Environment;

namespace Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Routes.Resolution
{
    public class ResolutionPointHelper
    {
        public static string DefaultResolutionText(IObjectContainer executorsContainer)
        {
            var result = new StringBuilder();
            IObjectHolder[] pointExecutors = executorsContainer.QueryObjects(0, true);
            for (int i = 0; i < pointExecutors.Length; i++)
            {
                IObjectPropertyHolder executor = pointExecutors[i][RoutePoint.Attributes.Executor.Tag];
                if (executor != null && executor.Exists)
                {
                    IObjectPropertyHolder content = pointExecutors[i][RoutePoint.Attributes.Content.Tag];
                    if (content != null && content.Exists && executor.Exists && executor.ObjectDisplayValue.Exists)
                    {
                        // For example, an executor shown as Clerk with content Review adds the
                        // line "Clerk - Review".
                        result.Append(string.Format("{0} - {1}", executor.ObjectDisplayValue.Property.GetstrVal(), content.StringValue));
                        result.Append(Environment.NewLine);
                    }
                }
            }

            return result.ToString();
        }
    }
}
