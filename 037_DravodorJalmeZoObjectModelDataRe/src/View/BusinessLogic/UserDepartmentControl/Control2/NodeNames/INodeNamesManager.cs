namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.NodeNames
{
    /// <summary>
    /// Provides machine-readable, static node names for special server tree nodes.
    /// </summary>
    internal interface INodeNamesManager
    {
        /// <summary>
        /// Returns the fixed name of the department dictionary node, matched against server tree
        /// node names rather than shown to users.
        /// </summary>
        string DepartmentDictionaryName { get; }

        /// <summary>
        /// Returns the fixed name of the special executors dictionary node.
        /// </summary>
        string SpecialExecutorsDictionaryName { get; }

        string DepartmentHeadsDictionaryName { get; }

        string DistributionGroupEDMSDictionaryName { get; }

        string GlobalAddressBookName { get; }

        string ContactPersonsDictionaryName { get; }
    }
}
