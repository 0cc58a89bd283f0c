/*
 * Holds a balance sheet for a date range. Received and expense items are grouped under string
 * keys, each total sums every item in every group, and NetProfitLoss is received minus expenses,
 * so a negative value means a loss.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace pelteRa
{
    public class BalanceSheet
    {
        #region Public Properties

        public DateTime EndDate { get; set; }
        public Dictionary<String, List<BalanceSheetItem>> ExpensesList { get; set; }
        public int Id { get; set; }
        public double NetProfitLoss
        {
            get { return TotalReceived - TotalExpenses; }
        }
        public Dictionary<String, List<BalanceSheetItem>> ReceivedList { get; set; }
        public DateTime StartDate { get; set; }
        public double TotalExpenses
        {
            get
            {
                // A null dictionary counts as zero, and DefaultIfEmpty makes empty groups and an
                // empty dictionary sum to 0; for example, groups a:[10, 5] and b:[] give 15.
                if (ExpensesList == null)
                    return 0d;
                else
                    return ExpensesList.Select(x => x.Value.Select(y => y.Amount).DefaultIfEmpty(0d).Sum()).DefaultIfEmpty(0d).Sum();
            }
        }
        public double TotalReceived
        {
            get
            {
                if (ReceivedList == null)
                    return 0d;
                else
                    return ReceivedList.Select(x => x.Value.Select(y => y.Amount).DefaultIfEmpty(0d).Sum()).DefaultIfEmpty(0d).Sum();
            }
        }

        #endregion Public Properties
    }
}
