namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ClientLocalization
{
    /// <summary>
    /// A culture offered in the culture list: its name (the list value) and the text shown.
    /// </summary>
    public class CultureNameInfo
    {
        public string Value { get; set; }

        public string DisplayName { get; set; }
    }
}
