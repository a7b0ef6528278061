/*
 * Adds and deletes distribution groups for the tree. Adding opens the parent object and passes it
 * to DistributionGroup.AddNewGroup. Deleting asks the user to confirm in a message box and then
 * removes the group from its parent's child list.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Favorites;
using System.Windows.Forms;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.WorkflowList
{
  internal class DistributionGroupManager
  {
    public DistributionGroupManager(IJalmeZoSession session)
    {
      if (session == null)
        throw new ArgumentNullException("session");

      _Session = session;
    }

    public bool AddNewDistributionGroup(OID parentObjectID)
    {
      using (IObjectHolder parentObject = _Session.OpenObject(parentObjectID))
      {
        DistributionGroup dg = new DistributionGroup(_Session);
        return dg.AddNewGroup(parentObject);
      }
    }

    public bool RemoveDistributionGroup(OID parentObjectID, NodeType parentNodeType, OID distribListID, string displayName)
    {
      string message = string.Format(Resource.BeforeDeleteMassage, displayName);

      // Any answer other than OK returns false and changes nothing.
      if (MessageBox.Show(message, Resource.CAPTION_FOR_MESSAGES, 
        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
        return false;

      var odm = _Session.ObjectDataManager;

      // A group under the Favorites node is removed through the favorites container tag, and under
      // any other node through the address book folder's Records attribute.
      var tag = parentNodeType == NodeType.Favorites ? Favorites.Schema.FAVORITES_CONTAINER_TAG : Records.Tag;
      // The group object stays open while RemoveChild runs and is disposed afterwards. Errors from
      // RemoveChild propagate, and true is returned only after it finishes.
      using (var distList = _Session.OpenObject(distribListID))
        odm.RemoveChild(parentObjectID, tag, distribListID);
      return true;
    }

    private IJalmeZoSession _Session;
  }
}
