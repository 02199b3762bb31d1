// Stand-in for Excel-DNA's integration library (ExcelDna.Integration): the values Excel passes
// for missing arguments and empty cells, and the error values a function returns.
namespace ExcelDna.Integration
{
    /// <summary>The value passed for an argument left out in the formula.</summary>
    public sealed class ExcelMissing
    {
        public static readonly ExcelMissing Value = new ExcelMissing();

        private ExcelMissing()
        {
        }
    }

    /// <summary>The value passed for an empty cell.</summary>
    public sealed class ExcelEmpty
    {
        public static readonly ExcelEmpty Value = new ExcelEmpty();

        private ExcelEmpty()
        {
        }
    }

    /// <summary>Excel's error values with their numbers.</summary>
    public enum ExcelError
    {
        ExcelErrorRef = 23
    }
}
