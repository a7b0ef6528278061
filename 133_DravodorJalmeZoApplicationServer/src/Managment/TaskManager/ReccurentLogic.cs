/*
 * Computes the next run date of a recurring task from a stored execution date, a recurrence type
 * and the current time. UpdateDate returns the stored date unchanged while it still lies ahead.
 * Otherwise it dispatches on the type: each type first steps day by day past the current time
 * through _UpdateDaily, then walks forward to its own target day. The result is written back into
 * the stored execution date, so repeated calls continue from the last result. The constructor does
 * not set Day and Month, so they must be assigned before UpdateDate for the types that read them.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    using System;

    public class ReccurentLogic
    {
        /// <summary>
        /// Serves as both input and output: the handlers move it forward in place and keep its time
        /// of day, since they only ever add whole days.
        /// </summary>
        private DateTime _ExcutionDate;
        /// <summary>
        /// Read as a System.DayOfWeek value for Weekly (0 is Sunday, 6 is Saturday), as a day of
        /// the month for Monthly, Quarter and Yearly, and as a period length in days for
        /// PeriodInDays.
        /// </summary>
        private int _Day;
        /// <summary>
        /// Read as the month inside each quarter (1 to 3) for Quarter and as the month of the year
        /// (1 to 12) for Yearly.
        /// </summary>
        private int _Month;
        private RecurrentTypes _ReccurentType;
        private DateTime _CurrentDateTime;

        public ReccurentLogic(DateTime excutionDate, RecurrentTypes reccurentType, DateTime currentDateTime)
        {
            _ExcutionDate = excutionDate;
            _ReccurentType = reccurentType;
            _CurrentDateTime = currentDateTime;
        }

        /// <summary>Изменить дату повтора</summary>   
        public DateTime UpdateDate()
        {
            // A date still in the future needs no change; a current time equal to the execution
            // date falls through and is advanced.
            if (_CurrentDateTime < _ExcutionDate)
            {
                return _ExcutionDate;
            }

            // Recurrence types not listed here leave the date as it is.
            switch (_ReccurentType)
            {
                case RecurrentTypes.Daily:
                    _UpdateDaily();
                    break;
                case RecurrentTypes.Weekly:
                    _UpdateWeekly();
                    break;
                case RecurrentTypes.Monthly:
                    _UpdateMonthly();
                    break;
                case RecurrentTypes.Quarter:
                    _UpdateQuarter();
                    break;
                case RecurrentTypes.Yearly:
                    _UpdateYearly();
                    break;
                case RecurrentTypes.PeriodInDays:
                    _UpdatePeriodInDays();
                    break;
            }

            return _ExcutionDate;
        }

        /// <summary>
        /// Adds at least one day, then keeps adding days until the date is no earlier than the
        /// current time. Example: an execution time of 09:00 and a current time of 12:00 three days
        /// later give 09:00 on the fourth day.
        /// </summary>
        private void _UpdateDaily()
        {
            do
            {
                _ExcutionDate = _ExcutionDate.AddDays(1);
            }
            while (_ExcutionDate < _CurrentDateTime);
        }

        private void _UpdateWeekly()
        {
            if (-1 > _Day || _Day > 6)
            {
                throw new ArgumentException(String.Format("_Day = {0}", _Day));
            }

            DayOfWeek day = (DayOfWeek)_Day;

            // Moves past the current time first, so the weekday search starts from a future date;
            // if that date already has the wanted weekday, it is kept.
            _UpdateDaily();

            // At most six more days are added; for example, a Thursday with _Day 1 (Monday) gains
            // four days.
            while (_ExcutionDate.DayOfWeek != day)
            {
                _ExcutionDate = _ExcutionDate.AddDays(1);
            }
        }

        private void _UpdateMonthly()
        {
            if (1 > _Day || _Day > 31)
            {
                throw new ArgumentException(String.Format("_Day = {0}", _Day));
            }

            _UpdateDaily();

            int daysInMonth = DateTime.DaysInMonth(_ExcutionDate.Year, _ExcutionDate.Month);
            int day = _Day;
            // A day beyond the month's length is clamped, so _Day 31 stops on the 30th in a 30-day
            // month.
            if (daysInMonth < _Day)
            {
                day = daysInMonth;
            }
            // The clamp is recomputed on every step because the walk can cross into a month of a
            // different length; a date already past the target day walks on into the next month.
            while (_ExcutionDate.Day != day)
            {
                _ExcutionDate = _ExcutionDate.AddDays(1);
                daysInMonth = DateTime.DaysInMonth(_ExcutionDate.Year, _ExcutionDate.Month);
                day = daysInMonth < _Day ? daysInMonth : _Day;
            }
        }

        private void _UpdateQuarter()
        {
            if (1 > _Day || _Day > 31)
            {
                throw new ArgumentException(String.Format("_Day = {0}", _Day));
            }

            if (1 > _Month || _Month > 3)
            {
                throw new ArgumentException(String.Format("_Month = {0}", _Month));
            }

            // Each selected set holds one month per quarter; _Month picks the first, second or
            // third month of every quarter.
            int[] monthes = null;

            switch (_Month)
            {
                case 1:
                    monthes = new int[] { 1, 4, 7, 10 };
                    break;
                case 2:
                    monthes = new int[] { 2, 5, 8, 11 };
                    break;
                case 3:
                    monthes = new int[] { 3, 6, 9, 12 };
                    break;
            }
            _UpdateDaily();

            // dt supplies the month used for the clamp below; after the first pass it holds the
            // first day of the month that follows the month just rejected.
            DateTime dt = _ExcutionDate;

            while (true)
            {
                // _UpdateMonthly
                int daysInMonth = DateTime.DaysInMonth(dt.Year, dt.Month);
                int day = _Day;

                if (daysInMonth < _Day)
                {
                    day = daysInMonth;
                }

                // Walks forward to the clamped day, which can lie in a later month when the start
                // is already past that day.
                while (_ExcutionDate.Day != day)
                {
                    _ExcutionDate = _ExcutionDate.AddDays(1);
                }

                // Так завершам если значение вайдет в иотервал нужных кварталов
                for (int i = 0; i < 4; ++i)
                {
                    if (_ExcutionDate.Month == monthes[i])
                    {
                        return;
                    }
                }

                // Цикл пока не выйдет на новый месяц
                dt = _ExcutionDate;

                // After this loop dt is the first day of the next month, so the next pass clamps
                // _Day against that month's length rather than the rejected one's.
                do
                {
                    dt = dt.AddDays(1);
                }
                while (dt.Month == _ExcutionDate.Month);

                // Steps off the matched day so the inner walk cannot stop on it again.
                _ExcutionDate = _ExcutionDate.AddDays(1);
            }
        }

        private void _UpdateYearly()
        {
            if (1 > _Day || _Day > 31)
            {
                throw new ArgumentException(String.Format("_Day = {0}", _Day));
            }

            if (1 > _Month || _Month > 12)
            {
                throw new ArgumentException(String.Format("_Month = {0}", _Month));
            }

            _UpdateDaily();

            // _UpdateMonthly
            while (true)
            {
                int daysInMonth = DateTime.DaysInMonth(_ExcutionDate.Year, _ExcutionDate.Month);
                int day = _Day;

                if (daysInMonth < _Day)
                {
                    day = daysInMonth;
                }
                // Stops only on the clamped day of the wanted month, so the walk can take up to a
                // year; _Month 2 with _Day 30 stops on the last day of February.
                if (_ExcutionDate.Month == _Month && _ExcutionDate.Day == day)
                {
                    return;
                }

                _ExcutionDate = _ExcutionDate.AddDays(1);
            }
        }

        private void _UpdatePeriodInDays()
        {
            if (0 > _Day)
            {
                throw new ArgumentException(String.Format("_Day = {0}", _Day));
            }

            _UpdateDaily();

            // Adds _Day - 1 days after the daily step, counted from the first date past the
            // current time rather than in whole periods from the old date; _Day values of 0 and 1
            // both keep the daily result.
            for (int i = 0; i < (_Day - 1); ++i)
            {
                _ExcutionDate = _ExcutionDate.AddDays(1);
            }
        }

        public DateTime ExcutionDate
        {
            get
            {
                return _ExcutionDate;
            }
            set
            {
                _ExcutionDate = value;
            }
        }

        public int Day
        {
            get
            {
                return _Day;
            }
            set
            {
                _Day = value;
            }
        }

        public int Month
        {
            get
            {
                return _Month;
            }
            set
            {
                _Month = value;
            }
        }

        public RecurrentTypes ReccurentType
        {
            get
            {
                return _ReccurentType;
            }
            set
            {
                _ReccurentType = value;
            }
        }

        public DateTime CurrentDateTime
        {
            get
            {
                return _CurrentDateTime;
            }
            set
            {
                _CurrentDateTime = value;
            }
        }
    }
}
