// Stand-in for the option enumerations of the SourceGrid library, written from their callers (part 037).
using System;

namespace SourceGrid
{
    /// <summary>How a column's width follows its content (AutoSizeCells) and the grid's width (StretchToFit).</summary>
    [Flags]
    public enum AutoSizeMode
    {
        None = 0,
        EnableAutoSizeView = 1,
        EnableStretch = 2,
        Default = EnableAutoSizeView | EnableStretch
    }

    /// <summary>Whether a selected position highlights its cell or its whole row.</summary>
    public enum GridSelectionMode
    {
        Cell,
        Row
    }

    /// <summary>A hint of the grid's main access pattern; this grid keeps one row-major cell store for every mode.</summary>
    public enum CellOptimizeMode
    {
        ForRows
    }

    /// <summary>What happens to the selection when the grid loses the input focus.</summary>
    public enum FocusStyle
    {
        None,
        RemoveSelectionOnLeave
    }
}
