/*
 * Holds a list of table object rules that raises change events, and the Rules property copies the
 * current items, in list order, into a new array on every read.
 */
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
    internal class TableObjectRules : ListWithChangeEvent<DS.TableObjectRule>, ITableObjectRules
    {
        #region ITableObjectRules Members

        public DS.TableObjectRule[] Rules
        {
            get
            {
                DS.TableObjectRule[] rules = new DS.TableObjectRule[Count];
                for (int i = 0; i < rules.Length; i++)
                    rules[i] = this[i];
                return rules;
            }
        }

        #endregion
    }
}
