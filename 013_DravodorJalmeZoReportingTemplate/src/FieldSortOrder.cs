namespace Dravodor.JalmeZo.Reporting.Templates
{
    /// <summary>Порядок сортировки поля</summary>
    public enum FieldSortOrder : int
    {
        /// <summary>Без сортировки</summary>
        None = 0,

        /// <summary>По возрастанию</summary>
        Ascending = 1,

        /// <summary>По убыванию</summary>
        Descending = 2,
    }
}
