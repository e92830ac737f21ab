/*
 * Holds the data behind journal and report grids, where each grid row is bound to an item derived
 * from SplitReportRowItem. SettingCellsStyle applies each item's Style to its whole row or to one
 * column. FormatCell runs per cell and rewrites the shown value as a formatted date or number
 * string, choosing the format by which shared ReportCellStyles instance the item holds. The two
 * subclasses expose properties that read and write columns of the DataRow under the
 * BindingSource's current position. Their setters keep only the first decimal separator in the
 * entered text before storing it.
 */
using System;
using System.Data;

using System.Windows.Forms;

using System.ComponentModel;

namespace DataClasses
{
    /// <summary>
    /// Класс, описывающий журнал:
    /// Входящие документы
    /// Исходящие документы
    /// Отправленные документы
    /// На проверке
    /// </summary>
    public class SelectED
    {
        /// <summary>Идентификатор сообщения в базе данных</summary>
        public uint? IdMesHead;
        /// <summary>Детальная история сообщения</summary>
        public object LogHistED;
        /// <summary>Техническая информация в сообщении</summary>
        public object TechInfo;

        /// <summary>
        /// Создание элемента для списка электронных документов для журнала
        /// </summary>
        /// <param name="VarIdMesHead">Идентификатор сообщения в базе данных</param>
        /// <param name="VarLogHistED">Детальная история сообщения</param>
        /// <param name="VarTechInfo">Информация об электронном документе </param>
        public SelectED(uint? VarIdMesHead, object VarLogHistED, object VarTechInfo)
        {
            // The three values are stored exactly as given, with no checks; a null IdMesHead is
            // allowed by its nullable type.
            this.IdMesHead = VarIdMesHead;
            this.LogHistED = VarLogHistED;
            this.TechInfo = VarTechInfo;
        }
    }

    /// <summary>
    /// Элемент отчета, состоящий из колонки и стиля
    /// </summary>
	public class SplitReportRowItem
    {
        /// <summary>Стиль строки</summary>
        public DataGridViewCellStyle Style;
        /// <summary>
        /// When set, the item's Style goes to this column's cell in the bound row only; when null,
        /// SettingCellsStyle makes it the whole row's default style.
        /// </summary>
        public DataGridViewColumn dgrvclmn;
        private string _code;
        private string _description;

        /// <summary>
        /// Code and description are fixed at construction and exposed read-only; the shorter
        /// constructors pass null for the style and the column.
        /// </summary>
        public SplitReportRowItem(string cd, string des, DataGridViewCellStyle style, DataGridViewColumn dgrvcl)
        {
            this._code = cd;
            this._description = des;
            this.Style = style;
            dgrvclmn = dgrvcl;
        }

        public SplitReportRowItem(string cd, string des, DataGridViewCellStyle style)
            : this(cd, des, style, null)
        { }

        public SplitReportRowItem(string cd, string des)
            : this(cd, des, null, null)
        { }

        public string Description { get { return this._description; } }
        public string Code { get { return this._code; } }

        /// <summary>
        /// Определение для всех строк в списке формата(стиля) ячейки
        /// </summary>
        /// <param name="dgrv">Список временных рядов с установленным форматом</param>
        public static void SettingCellsStyle(DataGridView dgrv)
        {
            // Styles are pushed onto rows after binding, because each row's item decides its own
            // look rather than the column.
            DataGridViewRowCollection dgrvcoll = dgrv.Rows;
            // When the grid shows the extra new-row line, that last row has no bound item and is
            // left out of the loop.
            int end = dgrv.AllowUserToAddRows ? dgrvcoll.Count - 1 : dgrvcoll.Count;
            try
            {
                for (int i = 0; i < end; i++)
                {
                    // Only items whose runtime type derives directly from SplitReportRowItem match
                    // this test; a plain SplitReportRowItem or a subclass of a subclass is
                    // skipped. A row with a null DataBoundItem throws here, and the empty catch
                    // then ends the whole loop silently.
                    if (dgrvcoll[i].DataBoundItem.GetType().BaseType == typeof(SplitReportRowItem))
                    {
                        SplitReportRowItem ritem = (SplitReportRowItem)dgrvcoll[i].DataBoundItem;
                        // Items without a style keep the grid's own formatting.
                        if (ritem.Style != null)
                        {
                            if (ritem.dgrvclmn != null)
                                dgrvcoll[i].Cells[ritem.dgrvclmn.Index].Style = ritem.Style;
                            else
                                dgrvcoll[i].DefaultCellStyle = ritem.Style;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Установка формата для текущей ячейки
        /// </summary>
        /// <param name="sender">Список временных рядов</param>
        /// <param name="e">Событие ячейки: 
        /// ColumnIndex - индекс текущего столбца, RowIndex – позиция текущей строки</param>
        public static void FormatCell(object sender, DataGridViewCellEventArgs e)
        {
            // Both indexes come from the event, so the row index selects the bound item and the
            // column index selects the cell whose value is rewritten.
            int? _columnIndex = e.ColumnIndex;
            int? _rowIndex = e.RowIndex;

            try
            {
                DataGridView dgrv = sender as DataGridView;
                // As in SettingCellsStyle, only items whose type derives directly from
                // SplitReportRowItem are formatted. Any exception in this block, such as a
                // negative header index, is swallowed.
                if ((dgrv != null) && (_columnIndex.HasValue) && (_rowIndex.HasValue) &&
                    (dgrv.Rows[_rowIndex.Value].DataBoundItem.GetType().BaseType == typeof(SplitReportRowItem)))
                {
                    SplitReportRowItem srri = (SplitReportRowItem)dgrv.Rows[_rowIndex.Value].DataBoundItem;
                    if (srri.Style != null)
                    {
                        // Styles are matched by reference against the shared ReportCellStyles
                        // instances, so a separately built style with the same Format string is
                        // not recognised.
                        if ((srri.Style == ReportCellStyles.ShortDateFormatCellStyle) || (srri.Style == ReportCellStyles.FullDateFormatCellStyle))
                        {
                            // Null and DBNull cells are left as they are; an unparseable date text
                            // is replaced by null.
                            if ((dgrv[_columnIndex.Value, _rowIndex.Value].Value != null) && (dgrv[_columnIndex.Value, _rowIndex.Value].Value != DBNull.Value))
                            {
                                DateTime _date;
                                // The value is round-tripped through its string form and written
                                // back as text in the style's format, "d" for the short style and
                                // "G" for the full style.
                                if (DateTime.TryParse(dgrv[_columnIndex.Value, _rowIndex.Value].Value.ToString(), out _date))
                                    dgrv[_columnIndex.Value, _rowIndex.Value].Value = _date.ToString(srri.Style.Format);
                                else
                                    dgrv[_columnIndex.Value, _rowIndex.Value].Value = null;
                            }
                            // Date styles stop here, so the numeric branch below never sees them.
                            return;
                        }
                        // All these styles carry a numeric Format ("N0", "N1", "N2" or "R0"), so
                        // the cell is rewritten as number text. Other styles, such as the chapter
                        // and padding styles, leave the value untouched.
                        if ((srri.Style == ReportCellStyles.SummaryChapterCellStyle) ||
                            (srri.Style == ReportCellStyles.DecimalFormatCellStyle) ||
                            (srri.Style == ReportCellStyles.DecimalIntegerFormatCellStyle) ||
                            (srri.Style == ReportCellStyles.SubChapterCenterCellStyle) ||
                            (srri.Style == ReportCellStyles.TotalTableCellStyle) ||
                            (srri.Style == ReportCellStyles.ColorDecimalFormatCellStyle) ||
                            (srri.Style == ReportCellStyles.N1FormatCellStyle) ||
                            (srri.Style == ReportCellStyles.N1FormatCellStyleSubGroup) ||
                            (srri.Style == ReportCellStyles.DecimalIntegerFormatCellStyleR0))
                        {
                            if ((dgrv[_columnIndex.Value, _rowIndex.Value].Value != null) && (dgrv[_columnIndex.Value, _rowIndex.Value].Value != DBNull.Value))
                            {
                                double _double;
                                // A dot is replaced by the current culture's decimal separator
                                // before parsing. For example, "1234.5" under a comma culture
                                // becomes "1234,5", which parses to 1234.5, and "N2" writes it
                                // back with two decimals and group separators. Text that fails to
                                // parse becomes null.
                                if (double.TryParse(dgrv[_columnIndex.Value, _rowIndex.Value].Value.ToString().Replace(".",
                                        System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), out _double))
                                    dgrv[_columnIndex.Value, _rowIndex.Value].Value = _double.ToString(srri.Style.Format);
                                else
                                    dgrv[_columnIndex.Value, _rowIndex.Value].Value = null;
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// Класс с различными форматами строк
    /// </summary>
    public static class ReportCellStyles
    {
        /// <summary>
        /// Every style is built once in the static constructor and shared by all grids. FormatCell
        /// tells formats apart by these exact instances, so replacing one of these fields changes
        /// which rows it formats.
        /// </summary>
        public static DataGridViewCellStyle ChapterCellStyle;
        public static DataGridViewCellStyle ChapterCellStyle0;
        public static DataGridViewCellStyle SubChapterCellStyle;
        public static DataGridViewCellStyle SubChapterCenterCellStyle;
        public static DataGridViewCellStyle PaddingCellStyle;
        public static DataGridViewCellStyle SummaryChapterCellStyle;
        public static DataGridViewCellStyle TotalTableCellStyle;
        public static DataGridViewCellStyle ShortDateFormatCellStyle;
        public static DataGridViewCellStyle FullDateFormatCellStyle;
        public static DataGridViewCellStyle DecimalFormatCellStyle;
        public static DataGridViewCellStyle DecimalIntegerFormatCellStyle;
        public static DataGridViewCellStyle DecimalIntegerFormatCellStyleR0;
        public static DataGridViewCellStyle ColorDecimalFormatCellStyle;
        public static DataGridViewCellStyle FootNoteCellStyle;
        public static DataGridViewCellStyle N1FormatCellStyle;
        public static DataGridViewCellStyle N1FormatCellStyleSubGroup;

        static ReportCellStyles()
        {
            // The header styles differ only in background colour; both are bold and centred.
            ChapterCellStyle = new DataGridViewCellStyle();
            ChapterCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            ChapterCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ChapterCellStyle.BackColor = System.Drawing.Color.LightBlue;

            ChapterCellStyle0 = new DataGridViewCellStyle();
            ChapterCellStyle0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            ChapterCellStyle0.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ChapterCellStyle0.BackColor = System.Drawing.Color.LightSteelBlue;

            SubChapterCellStyle = new DataGridViewCellStyle();
            SubChapterCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            SubChapterCellStyle.BackColor = System.Drawing.Color.PaleTurquoise;

            // The copy constructor takes over the sub-chapter font and colour, and only the
            // alignment is changed.
            SubChapterCenterCellStyle = new DataGridViewCellStyle(SubChapterCellStyle);
            SubChapterCenterCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            PaddingCellStyle = new DataGridViewCellStyle();
            // A 20-pixel left padding indents the cell text; this style sets no font or format.
            PaddingCellStyle.Padding = new Padding(20, 0, 0, 0);

            // The "N1" format here makes FormatCell treat summary rows as numbers with one
            // decimal.
            SummaryChapterCellStyle = new DataGridViewCellStyle();
            SummaryChapterCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            SummaryChapterCellStyle.BackColor = System.Drawing.Color.Moccasin;
            SummaryChapterCellStyle.Format = "N1";

            TotalTableCellStyle = new DataGridViewCellStyle();
            TotalTableCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            TotalTableCellStyle.BackColor = System.Drawing.Color.Khaki;
            TotalTableCellStyle.Format = "N1";

            // "d" and "G" are the standard short-date and general date-time patterns of the
            // current culture.
            ShortDateFormatCellStyle = new DataGridViewCellStyle();
            ShortDateFormatCellStyle.Format = "d";

            FullDateFormatCellStyle = new DataGridViewCellStyle();
            FullDateFormatCellStyle.Format = "G";

            DecimalFormatCellStyle = new DataGridViewCellStyle();
            DecimalFormatCellStyle.Format = "N2";

            ColorDecimalFormatCellStyle = new DataGridViewCellStyle();
            ColorDecimalFormatCellStyle.BackColor = System.Drawing.Color.LemonChiffon;
            ColorDecimalFormatCellStyle.Format = "N2";

            N1FormatCellStyle = new DataGridViewCellStyle();
            N1FormatCellStyle.Format = "N1";

            N1FormatCellStyleSubGroup = new DataGridViewCellStyle();
            N1FormatCellStyleSubGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            N1FormatCellStyleSubGroup.BackColor = System.Drawing.Color.PaleTurquoise;
            N1FormatCellStyleSubGroup.Format = "N1";

            DecimalIntegerFormatCellStyle = new DataGridViewCellStyle();
            DecimalIntegerFormatCellStyle.Format = "N0";

            // This style is listed among the numeric styles in FormatCell, so its values are
            // written back through double.ToString with this format.
            DecimalIntegerFormatCellStyleR0 = new DataGridViewCellStyle();
            DecimalIntegerFormatCellStyleR0.Format = "R0";

            FootNoteCellStyle = new DataGridViewCellStyle();
            FootNoteCellStyle.BackColor = System.Drawing.SystemColors.Info;

        }
    }

    /// <summary>
    /// Описание моего типа отчета
    /// </summary>
    public class MySplitThisReportRowItem : SplitReportRowItem
    {
        /// <summary>
        /// The BindingSource arrives by ref but only its reference is kept, so reassigning the
        /// caller's variable later does not affect this item. Changes to the BindingSource's
        /// position do show through ItemValue, because every read and write uses its Current row.
        /// </summary>
        private BindingSource PrimaryBindSource;
        /// <summary>
        /// _clmn is the column read and written through ItemValue; _clmnval, when set, is shown in
        /// parentheses after it.
        /// </summary>
        public DataColumn _clmn;
        public DataColumn _clmnval;

        /// <param name="cd">Код элемента отчета</param>
        /// <param name="des">Название элемента отчета</param>
        /// <param name="style">Стиль, применяемый для строки и/или ячейки</param>
        public MySplitThisReportRowItem(string cd, string des, DataGridViewCellStyle style, DataGridViewColumn dgrvcl, DataColumn cl, DataColumn clval, ref BindingSource VarPrimaryBindSource)
            : base(cd, des, style, dgrvcl)
        {
            this._clmn = cl;
            this._clmnval = clval;
            this.PrimaryBindSource = VarPrimaryBindSource;
        }

        public object ItemValue
        {
            get
            {
                // No column, no source or no current row yields null, so the bound cell shows
                // empty.
                if ((this._clmn == null) || (this.PrimaryBindSource == null) || (this.PrimaryBindSource.Current == null))
                    return null;

                try
                {
                    // With no companion column, the raw column value is returned, which can be
                    // DBNull.
                    if (this._clmnval == null)
                        return ((DataRowView)this.PrimaryBindSource.Current).Row[this._clmn];
                    else
                    {
                        DataRow _row = ((DataRowView)this.PrimaryBindSource.Current).Row;
                        // With a companion column, a read-only display string is built. For
                        // example, 12.5 and 3 give "12.50(3)" under a dot culture, or "12,50(3)"
                        // under a comma culture. Any failure, such as a cast or column error,
                        // returns null.
                        return string.Format("{0:N2}({1})", _row[this._clmn], _row[this._clmnval]);
                    }
                }
                catch { return null; }

            } set
            {
                // Writes go to the same column that is read, never to the companion column.
                if (this.PrimaryBindSource.Current != null)
                    SetColumnValue(this._clmn, ((DataRowView)this.PrimaryBindSource.Current).Row, value);
            }
        }

        /// <summary>
        /// Cleans the entered text and stores it in the given row and column. A null row or column
        /// does nothing.
        /// </summary>
        private void SetColumnValue(DataColumn cl, DataRow _srcrow, object val)
        {
            if ((_srcrow == null) || (cl == null))
                return;
            // Clear alien value
            if (val != null)
            {
                // The currency decimal separator of the application's culture is used; if it is
                // empty, a comma is assumed.
                string _stringDecimalSeparator = Application.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
                char _decimalSeparatorChar = (_stringDecimalSeparator.Length > 0) ? _stringDecimalSeparator[0] : ',';

                // The index is found in the trimmed text, and the trimmed text is then used for
                // the split, so both refer to the same string. Only the first separator is kept.
                // For example, " 1,2,3 " becomes "1,2,3", splits into "1," and "2,3", and yields
                // "1,23". With no separator the index is -1, and the whole text passes through
                // unchanged.
                int sep_idx = val.ToString().Trim().IndexOf(_decimalSeparatorChar);
                val = val.ToString().Trim();
                string begs = (sep_idx >= 0) ? val.ToString().Substring(0, sep_idx + 1) : "";
                string ends = val.ToString().Substring(sep_idx + 1);
                ends = ends.Replace(_decimalSeparatorChar.ToString(), "");
                val = begs + ends;
            }
            // Original value changes
            try
            {
                // An empty result, which is also what a DBNull input turns into as text, stores
                // DBNull. Other text is handed to the DataRow to convert to the column type, and a
                // failed conversion is swallowed, leaving the row unchanged.
                if ((val == null) || (val == DBNull.Value) || ((string)val == string.Empty))
                    _srcrow[cl] = Convert.DBNull;
                else
                    _srcrow[cl] = val;
            }
            catch { }
        }
    }

    /// <summary>
    /// Описание моего двойного типа отчета
    /// </summary>
    public class MySplitThisReportRowItemDouble : SplitReportRowItem
    {
        private BindingSource PrimaryBindSource;
        /// <summary>
        /// Each pair works like _clmn and _clmnval in MySplitThisReportRowItem; the 03 pair backs
        /// ItemValue03 and the 04 pair backs ItemValue04.
        /// </summary>
        public DataColumn _clmn03;
        public DataColumn _clmnval03;
        public DataColumn _clmn04;
        public DataColumn _clmnval04;

        public MySplitThisReportRowItemDouble(string cd, string des, DataGridViewCellStyle style, DataGridViewColumn dgrvcl, DataColumn cl03, DataColumn clval03, DataColumn cl04, DataColumn clval04, ref BindingSource VarPrimaryBindSource)
            : base(cd, des, style, dgrvcl)
        {
            this._clmn03 = cl03;
            this._clmnval03 = clval03;
            this._clmn04 = cl04;
            this._clmnval04 = clval04;
            this.PrimaryBindSource = VarPrimaryBindSource;
        }

        public object ItemValue03
        {
            get
            {
                // Same read rules as MySplitThisReportRowItem.ItemValue: null when the column,
                // source or current row is missing, and a "N2(value)" string when the companion
                // column is set.
                if ((this._clmn03 == null) || (this.PrimaryBindSource == null) || (this.PrimaryBindSource.Current == null))
                    return null;

                try
                {
                    if (this._clmnval03 == null)
                        return ((DataRowView)this.PrimaryBindSource.Current).Row[this._clmn03];
                    else
                    {
                        DataRow _row = ((DataRowView)this.PrimaryBindSource.Current).Row;
                        return string.Format("{0:N2}({1})", _row[this._clmn03], _row[this._clmnval03]);
                    }
                }
                catch { return null; }

            } set { SetColumnValue(this._clmn03, ((DataRowView)this.PrimaryBindSource.Current).Row, value); }
        }

        /// <summary>
        /// This is the second value of the row, built from the 04 columns exactly as ItemValue03 is
        /// built from the 03 columns.
        /// </summary>
        public object ItemValue04
        {
            get
            {
                if ((this._clmn04 == null) || (this.PrimaryBindSource == null) || (this.PrimaryBindSource.Current == null))
                    return null;

                try
                {
                    if (this._clmnval04 == null)
                        return ((DataRowView)this.PrimaryBindSource.Current).Row[this._clmn04];
                    else
                    {
                        DataRow _row = ((DataRowView)this.PrimaryBindSource.Current).Row;
                        return string.Format("{0:N2}({1})", _row[this._clmn04], _row[this._clmnval04]);
                    }
                }
                catch { return null; }

            } set { SetColumnValue(this._clmn04, ((DataRowView)this.PrimaryBindSource.Current).Row, value); }
        }

        /// <summary>
        /// Same cleaning as in MySplitThisReportRowItem, except that every space is removed rather
        /// than only the ends trimmed.
        /// </summary>
        private void SetColumnValue(DataColumn cl, DataRow _srcrow, object val)
        {
            if ((_srcrow == null) || (cl == null))
                return;
            // Clear alien value
            if (val != null)
            {
                string _stringDecimalSeparator = Application.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
                char _decimalSeparatorChar = (_stringDecimalSeparator.Length > 0) ? _stringDecimalSeparator[0] : ',';

                // Removing all spaces lets grouped input pass. For example, "1 234,5" becomes
                // "1234,5", which splits into "1234," and "5".
                int sep_idx = val.ToString().Replace(" ", "").IndexOf(_decimalSeparatorChar);
                val = val.ToString().Replace(" ", "");
                string begs = (sep_idx >= 0) ? val.ToString().Substring(0, sep_idx + 1) : "";
                string ends = val.ToString().Substring(sep_idx + 1);
                ends = ends.Replace(_decimalSeparatorChar.ToString(), "");
                val = begs + ends;
            }
            // Original value changes
            try
            {
                // Empty text stores DBNull.
                if ((val == null) || ((string)val == string.Empty))
                    _srcrow[cl] = Convert.DBNull;
                else
                {
                    // For numeric columns, Convert.ToDecimal runs on the cleaned text. Text it
                    // cannot convert throws, and the catch below leaves the row unchanged.
                    if ((cl.DataType == typeof(decimal)) || (cl.DataType == typeof(double)) || (cl.DataType == typeof(int)) || (cl.DataType == typeof(long)) || (cl.DataType == typeof(short)))
                        if (Convert.ToDecimal(val) == 0)
                        {
                            _srcrow[cl] = val == Convert.DBNull ? Convert.DBNull : val;
                            return;
                        }
                    _srcrow[cl] = val == Convert.DBNull ? Convert.DBNull : val;
                }
            }
            catch { }
        }
    }
}
