/*
 * Identifier-to-name contract dictionary built from two parallel arrays.
 */
using System.Collections.Generic;

namespace JalmeZo.Web.Oblero.Models
{
    public class SelectContractModel
    {
        private Dictionary<string, string> _Contracts = new Dictionary<string, string>();

        public SelectContractModel(string[] contractIDs, string[] contractNames)
        {
            // Pairs by index only when both arrays are non-null and equal in length, else stays
            // empty; a repeated ID keeps its last name, so ids {a,a} with names {x,y} give a→y.
            if (contractIDs != null && contractNames != null && contractIDs.Length == contractNames.Length)
            {
                for (int i = 0; i < contractIDs.Length; ++i)
                {
                    _Contracts[contractIDs[i]] = contractNames[i];
                }
            }
        }
        public Dictionary<string, string> Contracts => _Contracts;
    }
}
