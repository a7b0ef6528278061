/*
 * Pairs an attribute description with a display name; ToString shows the name, or the default type
 * text when it is empty.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.TypeDocuments
{
  internal class AttributeHolder
  {
    public AttributeDescription AttributeDescription;
    public string Name;
    public override string ToString()
    {
      if (!String.IsNullOrEmpty(Name))
        return Name;
      return base.ToString();
    }
  }
}
