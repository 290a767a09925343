using BudgetEng.XlsxExport;

namespace BudgetEng.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Row 0 is the heading row; column 0 holds each row's total, columns 1 to 12 its months.
            decimal[,] data = new decimal[3, 13];
            for (int month = 1; month <= 12; month++)
            {
                data[1, month] = 800m;
                data[2, month] = 250.5m;
            }
            data[1, 0] = 9600m;
            data[2, 0] = 3006m;
            new XlsxWriter().Write(args[0], "Household budget", new[] { "Item", "Rent", "Food" }, data);
        }
    }
}
