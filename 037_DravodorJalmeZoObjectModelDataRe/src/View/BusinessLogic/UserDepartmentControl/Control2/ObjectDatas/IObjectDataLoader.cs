namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas
{
    /// <summary>
    /// Specifies methods for loading objects of a certain node.
    /// </summary>
    public interface IObjectDataLoader
    {
        /// <summary>
        /// Loads the objects of the given node data.
        /// </summary>
        /// <param name="nodeData">node with ObjectList flag</param>
        /// <param name="restrictUserGroup">
        /// Passed on to the application server as non-technical group restriction on loading department lists.
        /// </param>
        ObjectData[] Load(NodeData nodeData, DS.OID restrictUserGroup);
    }
}
