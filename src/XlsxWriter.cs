/*
 * Turns a decimal matrix into SpreadsheetML rows for a worksheet. Each matrix row r becomes sheet
 * row r + 3, with a shared-string label in A, a SUM formula in B and twelve values in C through N.
 * A closing footer row of fifteen empty styled cells sits at 3 + matrixRows. Both methods only
 * build Row objects, so the caller must insert them into the sheet data in ascending RowIndex
 * order, with the footer last.
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Globalization;
using A = DocumentFormat.OpenXml.Drawing;
using System.Windows.Forms;

namespace BudgetEng.XlsxExport
{
    public partial class XlsxWriter
    {

        /// <summary>
        /// Reads data[r, 0] through data[r, 12], so data needs at least 13 columns and more than r
        /// rows, or the indexer throws.
        /// </summary>
        private Row buildDataRow(int r, decimal[,] data)
        {
            // The offset of 3 maps r = 0 to sheet row 3, which puts row 5 at sheet row 8.
            uint rowNoUInt = (uint)(r + 3);
            string rowNo = rowNoUInt.ToString();
            // With DataType set to SharedString, this value is an index into the shared string
            // table rather than text, so r = 0 shows shared string 1.
            string labelIndex = (r + 1).ToString();
            // Invariant culture keeps the decimal separator a dot, as the XML cell value format
            // requires, whatever the user's locale.
            Func<int, CellValue> v = (c => {
                return new CellValue(data[r, c].ToString(CultureInfo.InvariantCulture));
            });

            // Column B keeps data[r, 0] as its cached formula result until the workbook is
            // recalculated. For r = 0 the formula is SUM(C3:N3).
            return new Row(
                new Cell(new CellValue(labelIndex)) { CellReference = "A" + rowNo, DataType = CellValues.SharedString, StyleIndex = 8},
                new Cell(new CellFormula("SUM(C" + rowNo + ":N" + rowNo + ")"), v(0)) { CellReference = "B" + rowNo, StyleIndex = 3 },
                new Cell(v(1)) { CellReference = "C" + rowNo, StyleIndex = 6 },
                new Cell(v(2)) { CellReference = "D" + rowNo, StyleIndex = 6 },
                new Cell(v(3)) { CellReference = "E" + rowNo, StyleIndex = 6 },
                new Cell(v(4)) { CellReference = "F" + rowNo, StyleIndex = 6 },
                new Cell(v(5)) { CellReference = "G" + rowNo, StyleIndex = 6 },
                new Cell(v(6)) { CellReference = "H" + rowNo, StyleIndex = 6 },
                new Cell(v(7)) { CellReference = "I" + rowNo, StyleIndex = 6 },
                new Cell(v(8)) { CellReference = "J" + rowNo, StyleIndex = 6 },
                new Cell(v(9)) { CellReference = "K" + rowNo, StyleIndex = 6 },
                new Cell(v(10)) { CellReference = "L" + rowNo, StyleIndex = 6 },
                new Cell(v(11)) { CellReference = "M" + rowNo, StyleIndex = 6 },
                new Cell(v(12)) { CellReference = "N" + rowNo, StyleIndex = 6 },
                new Cell() { CellReference = "O" + rowNo, StyleIndex = 9 }
                )
            {
                // Spans "1:15" covers columns A through O, which matches the fifteen cells built
                // here.
                RowIndex = rowNoUInt,
                Spans = new ListValue<StringValue>() { InnerText = "1:15" },
                Height = 15.75D,
                DyDescent = 0.25D
            };
        }

        /// <summary>
        /// Writes no values, only cells that carry style 9 across A to O.
        /// </summary>
        private Row buildFooterRow()
        {
            // The footer sits right after the last data row only when the highest r passed to
            // buildDataRow equals matrixRows - 1.
            uint footerRow = 3u + matrixRows;
            // With matrixRows = 10, data rows fill sheet rows 3 to 12 and this footer lands on row
            // 13.
            return new Row(
                new Cell() { CellReference = string.Format("A{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("B{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("C{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("D{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("E{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("F{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("G{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("H{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("I{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("J{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("K{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("L{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("M{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("N{0}", footerRow), StyleIndex = 9 },
                new Cell() { CellReference = string.Format("O{0}", footerRow), StyleIndex = 9 }
                )
            {
                // RowIndex must match the row number in each cell reference, or the cells and the
                // row disagree on their position.
                RowIndex = footerRow,
                Spans = new ListValue<StringValue>() { InnerText = "1:15" },
                Height = 15.75D,
                DyDescent = 0.25D
            };
        }
    }
}
