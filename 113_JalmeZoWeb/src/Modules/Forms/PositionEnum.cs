namespace JalmeZo.Web.Modules.Forms
{
    /// <summary>
    /// Position of the subview position on the parent
    /// </summary>
    public enum PositionEnum
    {
        /// <summary>
        /// Top
        /// </summary>
        Top,
        /// <summary>
        /// Middle
        /// </summary>
        Center,
        /// <summary>
        /// Bottom
        /// </summary>
        Bottom,
        Before,
        Right,
        TopLeft,
        TopRight,
        TopWide,
        Left,
        Page,
        Content,
        DocumentCard,
        NotSelected,
        BottomCenter,
        Hide,
        Lite,
        Bar
    }
}
