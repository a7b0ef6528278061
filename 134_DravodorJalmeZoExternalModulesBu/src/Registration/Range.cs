/*
 * Mutable pair; NumeratorsLocker advances Last in place while the instance stays cached.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    public class Range<TFirst, TLast>
    {
        public TFirst First;
        public TLast Last;
        public Range(TFirst first, TLast last)
        {
            First = first; Last = last;
        }

    }
}
