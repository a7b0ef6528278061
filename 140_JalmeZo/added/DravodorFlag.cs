namespace JalmeZo.Web.ObjectContainer.Extenders
{
    /// <summary>
    /// The values of the follow-up flag stored in StandartFieldSettings.Attributes.PR_FLAG_ICON, as the
    /// object container's flag cell reads them; the same numbers the client's grid writes (037's
    /// DataGridViewColumnValueProvider: 0 completed, 1 to 6 the colours, 7 warning, 8 question).
    /// </summary>
    public enum DravodorFlag
    {
        None = 0,
        Purple = 1,
        Orange = 2,
        Green = 3,
        Yellow = 4,
        Blue = 5,
        Red = 6,
        MandatoryPerformance = 7,
        MandatoryApproval = 8,
    }
}
