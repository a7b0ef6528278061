namespace Dravodor.JalmeZo.Calendar.Plugin
{
    //Класс хранит массив из значения выходных дней и его имя
    class HolidayItem
    {
        /// <summary>
        /// At least one day is required; a null or empty array throws. The name is not checked.
        /// </summary>
        public HolidayItem(string name, params System.DayOfWeek[] days)
        {
            if (days == null || days.Length == 0)
            {
                throw new System.ArgumentException("days");
            }
            Days = days;
            Name = name;
        }

        // Человекочитаемое имя для отображения в списке
        public string Name { get; protected set; }

        public System.DayOfWeek[] Days { get; protected set; }

        /// <summary>
        /// List controls display the item through its Name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
