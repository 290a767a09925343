/*
 * Writes a one-sheet workbook named Budget. The title and every label go into the shared string
 * table, a stylesheet with ten empty cell formats is added, and the sheet gets the title row, the
 * heading row, one row per data row after the heading, and then a footer row. Text cells point to
 * strings by index, so the order of the table decides what each text cell shows.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace BudgetEng.XlsxExport
{
    public partial class XlsxWriter
    {
        private uint matrixRows;

        /// <summary>
        /// Saves the budget at path: title in A1, labels[0] heading the label column in A3, then
        /// data rows 1 and up (row 0 is the heading) and the footer.
        /// </summary>
        public void Write(string path, string title, string[] labels, decimal[,] data)
        {
            matrixRows = (uint)data.GetLength(0);
            // The package is saved to path when the document is disposed at the end of this using
            // block.
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = document.AddWorkbookPart();
                // The title is item 0, so labels[i] becomes item i + 1. With the labels Item, Rent
                // and Food, the indexes are 1, 2 and 3.
                SharedStringTable strings = new SharedStringTable(new SharedStringItem(new Text(title)));
                foreach (string label in labels)
                {
                    strings.AppendChild(new SharedStringItem(new Text(label)));
                }
                workbookPart.AddNewPart<SharedStringTablePart>().SharedStringTable = strings;

                // Ten plain cell formats for style indexes 0 to 9; fills none and gray125 as spreadsheet programs expect.
                CellFormats cellFormats = new CellFormats();
                for (int i = 0; i < 10; i++)
                {
                    cellFormats.AppendChild(new CellFormat());
                }
                workbookPart.AddNewPart<WorkbookStylesPart>().Stylesheet = new Stylesheet(
                    new Fonts(new Font()),
                    new Fills(
                        new Fill(new PatternFill() { PatternType = PatternValues.None }),
                        new Fill(new PatternFill() { PatternType = PatternValues.Gray125 })),
                    new Borders(new Border()),
                    cellFormats);

                // A3 refers to item 1, which is labels[0]. Row 2 stays empty between the title and
                // the heading.
                SheetData sheetData = new SheetData(
                    new Row(new Cell(new CellValue("0")) { CellReference = "A1", DataType = CellValues.SharedString }) { RowIndex = 1 },
                    new Row(new Cell(new CellValue("1")) { CellReference = "A3", DataType = CellValues.SharedString }) { RowIndex = 3 });
                // Starting at 1 skips the heading row. With a one-row data array, no data rows are
                // written and the footer follows row 3.
                for (int r = 1; r < matrixRows; r++)
                {
                    sheetData.AppendChild(buildDataRow(r, data));
                }
                sheetData.AppendChild(buildFooterRow());

                WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                worksheetPart.Worksheet = new Worksheet(sheetData);
                // The Sheet Id must be the relationship id of the worksheet part, so the part has
                // to be added first.
                workbookPart.Workbook = new Workbook(new Sheets(
                    new Sheet() { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = "Budget" }));
            }
        }
    }
}
