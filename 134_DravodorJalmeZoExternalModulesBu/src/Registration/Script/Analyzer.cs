/*
 * Implements IAnalyzer as a holder for one flag, DoNotIncrementNumerator, which can be read and
 * written.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Script
{
    public class Analyzer : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IAnalyzer
    {
        /// <summary>
        /// Backs the DoNotIncrementNumerator property. It is false until something sets it.
        /// </summary>
        bool _DoNotIncrementNumerator;
        public bool DoNotIncrementNumerator 
        {
            get
            {
                return _DoNotIncrementNumerator;
            }
            set
            {
                _DoNotIncrementNumerator = value;
            }
        }

        /// <summary>
        /// Do not call in script code
        /// </summary>
        public Analyzer()
                :base()
        {

        }
    }
}
