/*
 * Each test writes a workbook to a temporary file, reopens it read-only and checks cells found by
 * their reference. The second test runs Write under a German culture to check how numbers are
 * stored.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using BudgetEng.XlsxExport;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace BudgetEng.Tests
{
    public class XlsxWriterTests
    {
        private static Worksheet sheet(SpreadsheetDocument document)
        {
            return document.WorkbookPart.WorksheetParts.Single().Worksheet;
        }

        private static Cell cell(SpreadsheetDocument document, string reference)
        {
            // Single fails the test if the reference is missing or appears twice.
            return sheet(document).Descendants<Cell>().Single(c => c.CellReference == reference);
        }

        [Fact]
        public void WritesLabelsFormulaValuesAndFooterAfterLastRow()
        {
            // Data rows 1 and 2 land on sheet rows 4 and 5, and column c lands c letters after B.
            // So data[1, 0] goes to B4 and data[2, 12] goes to N5.
            decimal[,] data = new decimal[3, 13];
            data[1, 0] = 9600m;
            data[2, 12] = 250m;
            string path = Path.GetTempFileName();
            new XlsxWriter().Write(path, "Budget 2027", new[] { "Item", "Rent", "Food" }, data);
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, false))
            {
                // Shared-string cells hold an index into this list. For example, A4 holds 2, the
                // item for Rent.
                var strings = document.WorkbookPart.SharedStringTablePart.SharedStringTable.ChildElements;
                Assert.Equal(new[] { "Budget 2027", "Rent", "Food" },
                    new[] { "A1", "A4", "A5" }.Select(r => strings[int.Parse(cell(document, r).CellValue.Text)].InnerText));
                Assert.Equal("SUM(C4:N4)", cell(document, "B4").CellFormula.Text);
                // The cached value is the supplied total, 9600, even though the months C4 to N4
                // are all zero.
                Assert.Equal("9600", cell(document, "B4").CellValue.Text);
                Assert.Equal("250", cell(document, "N5").CellValue.Text);
                // Row 2 is never written, and the footer comes right after the last data row, at
                // row 6.
                Assert.Equal(new uint[] { 1, 3, 4, 5, 6 }, sheet(document).Descendants<Row>().Select(r => r.RowIndex.Value));
            }
            File.Delete(path);
        }

        [Fact]
        public void StoresDecimalPointUnderCommaCulture()
        {
            decimal[,] data = new decimal[2, 13];
            data[1, 1] = 350.5m;
            string path = Path.GetTempFileName();
            // The culture is saved and restored in finally, so a failing Write cannot leave the
            // thread in de-DE.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                new XlsxWriter().Write(path, "Budget", new[] { "Item", "Rent" }, data);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, false))
            {
                // Under de-DE, 350.5 would print as 350,5, but the stored text must use a point.
                Assert.Equal("350.5", cell(document, "C4").CellValue.Text);
            }
            File.Delete(path);
        }
    }
}
