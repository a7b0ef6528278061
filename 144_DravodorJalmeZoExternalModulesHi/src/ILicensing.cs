/*
 * Declares a single parameterless Check operation that returns nothing.
 */
namespace Dravodor.JalmeZo.ExternalModules.History
{
    internal interface ILicensing
    {
        void Check();
    }
}
