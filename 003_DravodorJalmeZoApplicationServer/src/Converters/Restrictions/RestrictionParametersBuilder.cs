/*
 * Static helpers that build and inspect DS.RestrictionParameters values by discriminator code. The
 * Set methods take the value by ref, call its setter with a fixed code (64 for relative time, 30
 * for the fuzzy level, 0 for the dummy) and return that same value, so a caller can keep its
 * variable updated and chain the calls. The Is methods classify a value by reading Discriminator
 * back.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions
{
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

    /// <summary>
    /// Класс для упрощения создания параметров к ограничениям.
    /// </summary>
    public class RestrictionParametersBuilder
    {
        /// <summary>
        /// Starts from a fresh value and applies only the fuzzy level; SetDummy is not called on
        /// this path.
        /// </summary>
        public static DS.RestrictionParameters Create(int stringFuzzyLevel)
        {
            DS.RestrictionParameters _parameters = new DS.RestrictionParameters();
            return SetStringFuzzyLevel(ref _parameters, stringFuzzyLevel);
        }

        /// <summary>
        /// The parameterless variant is a fresh value marked through SetDummy with code 0, a code
        /// outside the lists that IsDummy treats as real.
        /// </summary>
        public static DS.RestrictionParameters Create()
        {
            DS.RestrictionParameters _parameters = new DS.RestrictionParameters();
            return SetDummy(ref _parameters);
        }

        public static DS.RestrictionParameters SetRelativeTime(
            ref DS.RestrictionParameters restrictionParameters, 
            bool relativeTime)
        {
            restrictionParameters.SetRelativeTime(relativeTime, 64);
            return restrictionParameters;
        }

        public static DS.RestrictionParameters SetStringFuzzyLevel(
            ref DS.RestrictionParameters restrictionParameters, 
            int stringFuzzyLevel)
        {
            restrictionParameters.SetStringFuzzyLevel(stringFuzzyLevel, 30);
            return restrictionParameters;
        }

        public static DS.RestrictionParameters SetDummy(ref DS.RestrictionParameters restrictionParameters)
        {
            restrictionParameters.SetDummy(true, 0);
            return restrictionParameters;
        }

        /// <summary>
        /// Any code not listed, including unknown ones, counts as dummy. Each listed code appears
        /// next to a value 4096 higher, for example 30 and 4126, and IsRelativeTime and
        /// IsStringFuzzyLevel split these listed codes between them.
        /// </summary>
        public static bool IsDummy(DS.RestrictionParameters restrictionParameters)
        {
            switch (restrictionParameters.Discriminator)
            {
                case 30:
                case 31:
                case 64:
                case 4126:
                case 4127:
                case 4160:
                    return false;
                default :
                    return true;
            };
        }
        public static bool IsRelativeTime(DS.RestrictionParameters restrictionParameters)
        {
            switch (restrictionParameters.Discriminator)
            {
                case 64:
                case 4160:
                    return true;
                default:
                    return false;
            };
        }
        public static bool IsStringFuzzyLevel(DS.RestrictionParameters restrictionParameters)
        {
            switch (restrictionParameters.Discriminator)
            {
                case 30:
                case 31:
                case 4126:
                case 4127:
                    return true;
                default:
                    return false;
            };
        }
    }
}
