/*
 * Replacement for Microsoft.Office.Interop.Excel, which is not served: only the types and members
 * that the add-in calls, doing the real work on .xlsx files through ClosedXML. As with the
 * embedded interop types, the members that the add-in assigns to or chains on (Cells[r, c],
 * Sheets[i], ActiveSheet) return dynamic. Cell indexes of a range count from its top-left cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlDirection { xlUp = -4162, xlDown = -4121, xlToLeft = -4159, xlToRight = -4161 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    public class Application
    {
        public Application() { Workbooks = new Workbooks(); }
        public Workbooks Workbooks { get; }
        public void Quit() { foreach (var workbook in Workbooks.Open_.ToList()) workbook.Close(false); }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Open_ = new List<Workbook>();

        /// <summary>A new workbook with one sheet, as Excel makes from its default template.</summary>
        public Workbook Add(object template = null)
        {
            var book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
            return Track(new Workbook(this, book, null));
        }

        public Workbook Open(string filename) => Track(new Workbook(this, new XLWorkbook(filename), filename));

        private Workbook Track(Workbook workbook) { Open_.Add(workbook); return workbook; }
    }

    public interface _Workbook
    {
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    public class Workbook : _Workbook
    {
        private readonly Workbooks _owner;
        internal readonly XLWorkbook Book;
        private Worksheet _active;

        internal Workbook(Workbooks owner, XLWorkbook book, string path)
        {
            _owner = owner; Book = book; _path = path;
            Sheets = new Sheets(this);
        }

        private string _path;
        public Sheets Sheets { get; }
        public dynamic ActiveSheet => _active != null && Sheets.Contains(_active) ? _active : Sheets[1];
        internal void Activate(Worksheet sheet) => _active = sheet;

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            Book.SaveAs((string)Filename);
            _path = (string)Filename;
        }

        /// <summary>Closes the workbook, saving it first when SaveChanges is true.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool save && save) SaveAs(Filename as string ?? _path);
            _owner.Open_.Remove(this);
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook _workbook;
        private readonly List<Worksheet> _items;

        internal Sheets(Workbook workbook)
        {
            _workbook = workbook;
            _items = workbook.Book.Worksheets.Select(ws => new Worksheet(this, ws)).ToList();
        }

        public int Count => _items.Count;
        internal bool Contains(Worksheet sheet) => _items.Contains(sheet);

        /// <summary>A sheet by its 1-based position or by its name.</summary>
        public dynamic this[object index] =>
            index is string name
                ? _items.FirstOrDefault(s => s.Name == name) ?? throw new ArgumentException($"No sheet named '{name}'.")
                : _items[Convert.ToInt32(index) - 1];

        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int n = _items.Count + 1;
            while (_workbook.Book.Worksheets.Contains("Sheet" + n)) n++;
            var sheet = new Worksheet(this, _workbook.Book.AddWorksheet("Sheet" + n));
            _items.Add(sheet);
            _workbook.Activate(sheet);
            return sheet;
        }

        internal void Remove(Worksheet sheet)
        {
            if (_items.Count == 1) throw new InvalidOperationException("A workbook must contain at least one visible worksheet.");
            _items.Remove(sheet);
            sheet.Sheet.Delete();
        }

        public IEnumerator GetEnumerator() => _items.ToList().GetEnumerator();
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range UsedRange { get; }
        RangeIndexer Range { get; }
        void Delete();
    }

    public class Worksheet : _Worksheet
    {
        private readonly Sheets _sheets;
        internal readonly IXLWorksheet Sheet;
        internal const int MaxRows = 1048576, MaxColumns = 16384;

        internal Worksheet(Sheets sheets, IXLWorksheet sheet) { _sheets = sheets; Sheet = sheet; }

        public string Name { get => Sheet.Name; set => Sheet.Name = value; }
        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns);
        public Range Rows => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Rows);
        public Range Columns => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Columns);

        /// <summary>The block from the first to the last cell holding a value (A1 on an empty sheet).</summary>
        public Range UsedRange
        {
            get
            {
                var used = Sheet.RangeUsed();
                if (used == null) return new Range(this, 1, 1, 1, 1);
                return new Range(this, used.FirstRow().RowNumber(), used.FirstColumn().ColumnNumber(), used.LastRow().RowNumber(), used.LastColumn().ColumnNumber());
            }
        }

        public RangeIndexer Range => new RangeIndexer(this);
        public void Delete() => _sheets.Remove(this);
    }

    /// <summary>Worksheet.Range[cell1, cell2]: the block that two cells span.</summary>
    public class RangeIndexer
    {
        private readonly Worksheet _sheet;
        internal RangeIndexer(Worksheet sheet) { _sheet = sheet; }
        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                var a = (Range)Cell1;
                var b = (Range)(Cell2 ?? Cell1);
                return new Range(_sheet, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column), Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastColumn, b.LastColumn));
            }
        }
    }

    internal enum RangeKind { Cells, Rows, Columns }

    public class Range
    {
        private readonly Worksheet _sheet;
        private readonly RangeKind _kind;
        internal readonly int LastRow, LastColumn;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn, RangeKind kind = RangeKind.Cells)
        {
            _sheet = sheet; Row = row; Column = column; LastRow = lastRow; LastColumn = lastColumn; _kind = kind;
        }

        public int Row { get; }
        public int Column { get; }
        private IXLRange Block => _sheet.Sheet.Range(Row, Column, LastRow, LastColumn);
        private IXLCell First => _sheet.Sheet.Cell(Row, Column);

        public Range Cells => new Range(_sheet, Row, Column, LastRow, LastColumn);
        public Range Rows => new Range(_sheet, Row, Column, LastRow, LastColumn, RangeKind.Rows);
        public Range Columns => new Range(_sheet, Row, Column, LastRow, LastColumn, RangeKind.Columns);
        public int Count => _kind == RangeKind.Rows ? LastRow - Row + 1 : _kind == RangeKind.Columns ? LastColumn - Column + 1 : (LastRow - Row + 1) * (LastColumn - Column + 1);

        /// <summary>
        /// Rows[i] and Columns[i] give one row or column of the range; otherwise [row, column] gives
        /// one cell, counted from the range's top-left cell. Assigning sets that cell's value.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int i = Convert.ToInt32(RowIndex);
                if (ColumnIndex == null && _kind == RangeKind.Rows) return new Range(_sheet, Row + i - 1, Column, Row + i - 1, LastColumn);
                if (ColumnIndex == null && _kind == RangeKind.Columns) return new Range(_sheet, Row, Column + i - 1, LastRow, Column + i - 1);
                int r = Row + i - 1, c = Column + Convert.ToInt32(ColumnIndex ?? 1) - 1;
                return new Range(_sheet, r, c, r, c);
            }
            set { ((Range)this[RowIndex, ColumnIndex]).Value2 = value; }
        }

        /// <summary>The top-left cell's value: text, a number as double, a bool, or null when empty.</summary>
        public object Value2
        {
            get
            {
                var v = First.Value;
                if (v.IsBlank) return null;
                if (v.IsNumber) return v.GetNumber();
                if (v.IsBoolean) return v.GetBoolean();
                if (v.IsDateTime) return v.GetDateTime().ToOADate();
                return v.ToString();
            }
            set
            {
                XLCellValue cell;
                switch (value)
                {
                    case null: cell = Blank.Value; break;
                    case string s: cell = s; break;
                    case bool b: cell = b; break;
                    case int _: case long _: case double _: case float _: case decimal _: case short _: cell = Convert.ToDouble(value); break;
                    default: throw new ArgumentException($"Excel cannot store a value of type {value.GetType().FullName}.");
                }
                Block.Value = cell;
            }
        }

        public object Value { get => Value2; set => Value2 = value; }

        /// <summary>Like Ctrl+arrow: the last filled cell of the run that starts here, else the next filled cell, else the sheet's edge.</summary>
        public Range End(XlDirection direction)
        {
            int dr = direction == XlDirection.xlUp ? -1 : direction == XlDirection.xlDown ? 1 : 0;
            int dc = direction == XlDirection.xlToLeft ? -1 : direction == XlDirection.xlToRight ? 1 : 0;
            var used = _sheet.Sheet.RangeUsed();
            int maxRow = used?.LastRow().RowNumber() ?? 0, maxColumn = used?.LastColumn().ColumnNumber() ?? 0;
            bool Inside(int row, int col) => row >= 1 && col >= 1 && row <= maxRow && col <= maxColumn;
            bool Filled(int row, int col) => Inside(row, col) && !_sheet.Sheet.Cell(row, col).Value.IsBlank;
            int r = Row, c = Column;
            if (Filled(r, c) && Filled(r + dr, c + dc))
            {
                while (Filled(r + dr, c + dc)) { r += dr; c += dc; }
            }
            else
            {
                r = dr < 0 ? Math.Min(r - 1, maxRow) : r + dr;
                c = dc < 0 ? Math.Min(c - 1, maxColumn) : c + dc;
                while (Inside(r, c) && !Filled(r, c)) { r += dr; c += dc; }
                if (!Inside(r, c))
                {
                    r = dr < 0 ? 1 : dr > 0 ? Worksheet.MaxRows : Row;
                    c = dc < 0 ? 1 : dc > 0 ? Worksheet.MaxColumns : Column;
                }
            }
            return new Range(_sheet, r, c, r, c);
        }

        public Interior Interior => new Interior(Block);
        public Font Font => new Font(Block);

        public object Hidden
        {
            get => WholeColumns ? _sheet.Sheet.Column(Column).IsHidden : _sheet.Sheet.Row(Row).IsHidden;
            set
            {
                bool hide = Convert.ToBoolean(value);
                if (WholeColumns)
                    foreach (var col in _sheet.Sheet.Columns(Column, LastColumn)) { if (hide) col.Hide(); else col.Unhide(); }
                else
                    foreach (var row in _sheet.Sheet.Rows(Row, LastRow)) { if (hide) row.Hide(); else row.Unhide(); }
            }
        }

        private bool WholeColumns => _kind == RangeKind.Columns || (Row == 1 && LastRow == Worksheet.MaxRows);

        public object WrapText
        {
            get => First.Style.Alignment.WrapText;
            set
            {
                if (Row == 1 && Column == 1 && LastRow == Worksheet.MaxRows && LastColumn == Worksheet.MaxColumns) _sheet.Sheet.Style.Alignment.WrapText = Convert.ToBoolean(value);
                else Block.Style.Alignment.WrapText = Convert.ToBoolean(value);
            }
        }

        /// <summary>Turns on the sheet's filter buttons over this range.</summary>
        public object AutoFilter(object Field = null, object Criteria1 = null)
        {
            Block.SetAutoFilter();
            return true;
        }

        public object AutoFit()
        {
            foreach (var col in _sheet.Sheet.Columns(Column, LastColumn)) col.AdjustToContents(Row, LastRow);
            return true;
        }
    }

    /// <summary>Colours are OLE colours (0x00BBGGRR), as ColorTranslator.ToOle gives them.</summary>
    internal static class OleColor
    {
        public static XLColor ToXL(object ole) { int v = Convert.ToInt32(ole); return XLColor.FromArgb(v & 0xFF, (v >> 8) & 0xFF, (v >> 16) & 0xFF); }
        public static double FromXL(XLColor color) { var c = color.Color; return c.R | (c.G << 8) | (c.B << 16); }
    }

    public class Interior
    {
        private readonly IXLRange _range;
        internal Interior(IXLRange range) { _range = range; }
        public object Color
        {
            get => _range.FirstCell().Style.Fill.BackgroundColor.ColorType == XLColorType.Color ? OleColor.FromXL(_range.FirstCell().Style.Fill.BackgroundColor) : 16777215d;
            set => _range.Style.Fill.BackgroundColor = OleColor.ToXL(value);
        }
    }

    public class Font
    {
        private readonly IXLRange _range;
        internal Font(IXLRange range) { _range = range; }
        public object Bold { get => _range.FirstCell().Style.Font.Bold; set => _range.Style.Font.Bold = Convert.ToBoolean(value); }
        public object Color { get => OleColor.FromXL(_range.FirstCell().Style.Font.FontColor); set => _range.Style.Font.FontColor = OleColor.ToXL(value); }
    }
}
