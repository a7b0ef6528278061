/*
 * Keeps table object rules in a change-notifying list; Rules builds a new array copy in index
 * order on every read, so replacing its slots leaves the list unchanged.
 */
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
    internal class TableObjectRules : ListWithChangeEvent<DS.TableObjectRule>, ITableObjectRules
    {
        #region [==== ITableObjectRules - Properties ====]

        public DS.TableObjectRule[] Rules
        {
            get
            {
                DS.TableObjectRule[] rules = new DS.TableObjectRule[this.Count];
                for (int i = 0; i < rules.Length; i++)
                {
                    rules[i] = base[i];
                }
                return rules;
            }
        }

        #endregion
    }
}
