namespace pelteRa
{
    /// <summary>
    /// One amount under a heading of a BalanceSheet.
    /// </summary>
    public class BalanceSheetItem
    {
        public double Amount { get; set; }
    }
}
