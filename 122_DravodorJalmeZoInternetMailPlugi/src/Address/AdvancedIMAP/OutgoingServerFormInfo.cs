/*
 * Describes OutgoingServerForm to the host as a high-priority in-place form for the external IMAP
 * account category. Its name, description and icon come from resources, and its unique name is the
 * form's own static name, so both sides always agree. CreateInstance returns a new form on each
 * call, and Clone is not supported.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedIMAP
{
  using System;
  using System.Drawing;

  public class OutgoingServerFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
  {
    public FormContext Context
    {
      get
      {
        return FormContext.Inplace;
      }
    }

    public FormPriority Priority
    {
      get
      {
        return FormPriority.High;
      }
    }

    public IForm CreateInstance()
    {
      return new OutgoingServerForm();
    }

    public IFormInfo Clone()
    {
      // Always throws, so callers get new forms only through CreateInstance.
      throw new NotSupportedException();
    }

    public Image Icon
    {
      get
      {
        return Resource.Server;
      }
    }

    public String UniqueName
    {
      get
      {
        return OutgoingServerForm.UniqueName;
      }
    }

    public String Name
    {
      get
      {
        return Resource.OutgoingServerFormName;
      }
    }

    public String Description
    {
      get
      {
        return Resource.OutgoingServerFormDesc;
      }
    }

    public String[] CategoryNames
    {
      get
      {
        // A single category; the form is offered only for accounts whose category name matches
        // this string exactly.
        return new String[]
                 {
                   "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalIMAPAccount"
                 };
      }
    }

    public String[] GetCategoryAttributeNames(String categoryName)
    {
      return null;
    }

    public IActionInfo[] ActionInfos
    {
      get
      {
        // A new array is built on each read, so callers can change it without affecting later
        // reads; it holds only the base properties control actions.
        System.Collections.Generic.List<IActionInfo> actions = new System.Collections.Generic.List<IActionInfo>();
        actions.AddRange(BasePropertiesControlActions.ActionInfos);
        return actions.ToArray();
      }
    }
  }
}
