/*
 * Wraps a category description with a State flag that starts true when one of the category's
 * parent OIDs matches the transfer-to-another-executor route point category. OldState keeps that
 * starting value, so Сhange reports whether State has since been altered.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor;
using DS;


namespace Dravodor.JalmeZo.EDMS.Plugins.TransferToAnotherExecutor
{
    public class PointCategory
    {
        private CategoryDescription _CategoryDescr;
        public bool OldState;
        public bool State;

        public string DisplayName { get { return _CategoryDescr.DisplayName; } }
        public OID OID { get { return _CategoryDescr.CategoryOID; } }
        public bool Сhange
        {
            get
            {
                if (State != OldState)
                {
                    return true;
                }

                return false;
            }
        }

        public PointCategory(CategoryDescription categoryDescr)
        {
            this._CategoryDescr = categoryDescr;

            foreach (OID oid in this._CategoryDescr.ParentCategoryOIDs)
            {
                if (DS.OIDExtensions.IsEquals(oid, RoutePointTransferToAnotherExecutor.Category.ID))
                {
                    // Both flags are set together, so a freshly built item reports no change. A
                    // category with no matching parent leaves both false.
                    OldState = State = true;
                }
            }
        }
    }
}
