/*
 * Immutable April-to-March financial year. The constructor takes the starting calendar year and an
 * id and fixes the bounds from 1 April of that year to 31 March of the next, at 23:59:59.
 */
using System;

namespace pelteRa
{
    public struct FinancialYearStruct
    {
        private int fYear;
        private int fYearId;
        private DateTime fromYear;
        private DateTime toYear;

        private TimeSpan duration;


        public TimeSpan Duration
        {
            get { return duration; }
           
        }

        public int FinancialYear
        {
            get { return fYear; }
           
        }

        public int FinancialYearId
        {
            get { return fYearId; }
            
        }

        public DateTime FromYear
        {
            get { return fromYear; }
           
        }

        public DateTime ToYear
        {
            get { return toYear; }
            
        }

        public FinancialYearStruct(int year, int yId)
        {
            fYear = year;
            fYearId = yId;
            fromYear = new DateTime(year, 4, 1);
            toYear = new DateTime(year + 1, 3, 31, 23, 59, 59);
            // Duration is one second short of 365 or 366 days; it is 366 when the following
            // February has 29 days.
            duration = toYear - fromYear;
            
        }
    }
}
