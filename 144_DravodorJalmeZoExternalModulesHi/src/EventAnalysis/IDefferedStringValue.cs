/*
 * Exposes a single string through a read-only Value property that callers read.
 */
namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis
{
    interface IDefferedStringValue
    {
        string Value { get; }
    }
}
