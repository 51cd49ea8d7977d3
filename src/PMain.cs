/*
 * Sets up a document list screen built from several DevExpress grid views that share one
 * cell-colouring handler and one key handler. The constructor must run first: it assigns images,
 * date formats and event subscriptions to controls the designer creates. Focus changes in mainView
 * drive UpdateButtonStates, which reads flags from the focused row together with user-right
 * fields. RefreshMainGrid, LoadDetailData and ConfigureBandColumns all fill the shared dataSet
 * through FormPlugin.DBRes and bind grids to the tables it holds. Each database call clears
 * DBRes.Params first, so no parameters carry over from the previous call.
 */
using System;
using System.Linq;
using PluginInterface;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.OleDb;
using System.Data.SqlClient;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using Newtonsoft.Json;
using EBarimt_Staffs;
using EMD_Staffs;

namespace Pos_Move
{
    public partial class PMain : FormPlugin
    {
        /// <summary>
        /// Holds every table filled by FormPlugin.DBRes. Tables are keyed by name, so a repeated
        /// Fill for the same name lands in the same table. RefreshMainGrid and LoadDetailData bind
        /// grids straight to these tables.
        /// </summary>
        DataSet dataSet = new DataSet();

        /// <summary>
        /// The procedure name is also the table name in dataSet: RefreshMainGrid looks the table up
        /// by firstProcedureName, and LoadDetailData binds detailGrid by detailProcedureName.
        /// </summary>
        string firstProcedureName = StringLookup.bz(-69710669);
        string detailProcedureName = StringLookup.bz(-69638763);
        string secondTableName = StringLookup.bz(-69638721);
        string thirdReportTableName = StringLookup.bz(-69638706);
        string representativeTableName = StringLookup.bz(-69638689);
        string warehouseTableName = StringLookup.bz(-69638676);

        public PMain()
        {
            // Must come before everything below, because every control assigned here is created by
            // the designer code; without it each assignment would throw on a null reference.
            InitializeComponent();

            // Each image is fetched from _static.rm by a looked-up key and cast to Image. Buttons
            // that pass the same key get the same picture, so changing one key changes only that
            // button.
            addItem.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69720746));
            openButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69720724));
            deleteButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69720711));
            voidButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638669));
            selectButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638899));
            closeButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69719510));
            refreshButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638888));
            secondRefreshButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638888));
            IncludeClosedItem.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638888));
            excelButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69707823));
            secondExcelButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69707823));
            dayTotalsButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            tataltButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69718037));
            thirdRefreshButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638888));
            thirdExcelButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69707823));
            panelRefreshButton.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638888));
            panelExcelButton.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69707823));
            fourthRefreshButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            fourthExcelButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69707823));
            fifthRefreshButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            fifthExcelButton.Glyph = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69707823));
            panelRefreshButton2.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            panelExcelButton2.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69707823));

            openMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69720724));
            deleteMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69720711));
            barimtMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            barimtCopyMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            printBarimtMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            zarlagaA5MenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            vatFileMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638869));
            emdFileMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638869));
            moduleMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            bankTalonMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            zarlagaA5EbarimtMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            bandLeftMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            bandRightMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69702950));
            cancelMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638669));
            zeelTuluhMenuItem.Image = (System.Drawing.Image)_static.rm.GetObject(StringLookup.bz(-69638875));

            // All four date repositories get the same string for display and edit formats, so a
            // value reads the same while it is edited. The mask is RegEx, so typed input is
            // checked against a pattern, not against a date mask.
            dateFormatRepositoryA.DisplayFormat.FormatType = FormatType.DateTime;
            dateFormatRepositoryA.DisplayFormat.FormatString = StringLookup.bz(-69708440);
            dateFormatRepositoryA.EditFormat.FormatType = FormatType.DateTime;
            dateFormatRepositoryA.EditFormat.FormatString = StringLookup.bz(-69708440);
            dateFormatRepositoryA.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            dateFormatRepositoryA.Mask.EditMask = StringLookup.bz(-69699899);

            dateFormatRepositoryB.DisplayFormat.FormatType = FormatType.DateTime;
            dateFormatRepositoryB.DisplayFormat.FormatString = StringLookup.bz(-69708440);
            dateFormatRepositoryB.EditFormat.FormatType = FormatType.DateTime;
            dateFormatRepositoryB.EditFormat.FormatString = StringLookup.bz(-69708440);
            dateFormatRepositoryB.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            dateFormatRepositoryB.Mask.EditMask = StringLookup.bz(-69699899);

            dateFormatRepositoryC.DisplayFormat.FormatType = FormatType.DateTime;
            dateFormatRepositoryC.DisplayFormat.FormatString = StringLookup.bz(-69708440);
            dateFormatRepositoryC.EditFormat.FormatType = FormatType.DateTime;
            dateFormatRepositoryC.EditFormat.FormatString = StringLookup.bz(-69708440);
            dateFormatRepositoryC.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            dateFormatRepositoryC.Mask.EditMask = StringLookup.bz(-69699899);

            dateFormatRepositoryD.DisplayFormat.FormatType = FormatType.DateTime;
            dateFormatRepositoryD.DisplayFormat.FormatString = StringLookup.bz(-69708440);
            dateFormatRepositoryD.EditFormat.FormatType = FormatType.DateTime;
            dateFormatRepositoryD.EditFormat.FormatString = StringLookup.bz(-69708440);
            dateFormatRepositoryD.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            dateFormatRepositoryD.Mask.EditMask = StringLookup.bz(-69699899);

            // All views share OnRowCellStyle and HandleGridKeyDown, so colour rules and key
            // handling stay the same across grids. Only mainView subscribes to FocusedRowChanged.
            mainView.RowCellStyle += OnRowCellStyle;
            mainView.KeyDown += HandleGridKeyDown;
            mainView.FocusedRowChanged += OnFocusedRowChanged;
            bandedGridView1.RowCellStyle += OnRowCellStyle;
            bandedGridView1.KeyDown += HandleGridKeyDown;
            bandedGridView2.RowCellStyle += OnRowCellStyle;
            bandedGridView2.KeyDown += HandleGridKeyDown;
            bandedGridView7.RowCellStyle += OnRowCellStyle;
            bandedGridView7.KeyDown += HandleGridKeyDown;
            bandedGridView3.RowCellStyle += OnRowCellStyle;
            bandedGridView3.KeyDown += HandleGridKeyDown;
            gridView1.RowCellStyle += OnRowCellStyle;
            gridView1.KeyDown += HandleGridKeyDown;
            bandedGridView5.RowCellStyle += OnRowCellStyle;
            bandedGridView5.KeyDown += HandleGridKeyDown;
            bandedGridView6.RowCellStyle += OnRowCellStyle;
            bandedGridView6.KeyDown += HandleGridKeyDown;
        }

        /// <summary>
        /// Walks the rows in the order GetSelectedRows returns them and joins each row's selected
        /// cell display texts with cellSeparator. Rows are joined with rowSeparator. Example: row
        /// one with cells "A" and "B" and row two with "C" gives A, cellSeparator, B, rowSeparator,
        /// C. An empty selection returns an empty string.
        /// </summary>
        private string GetSelectedCellsText(DevExpress.XtraGrid.Views.Grid.GridView sender)
        {
            string cellSeparator = StringLookup.bz(-69708032);
            string rowSeparator = StringLookup.bz(-69708008);
            string returnValue = string.Empty; int i;
            for (i = 0; i < sender.SelectedRowsCount; i++)
            {
                var rowHandle = sender.GetSelectedRows()[i];
                string returnfield = string.Empty, separator = string.Empty;
                foreach (var colField in sender.GetSelectedCells(rowHandle))
                {
                    returnfield = returnfield + separator + sender.GetRowCellDisplayText(rowHandle, colField);
                    separator = cellSeparator;
                }
                // A separator goes in front of every cell and row after the first, even after
                // empty text, so the result has no leading separator and the columns keep their places.
                returnValue = returnValue + (i > 0 ? rowSeparator : string.Empty) + returnfield;
            }
            return returnValue;
        }

        /// <summary>
        /// Works out a cell's colours in order of priority. Selection wins over everything, the
        /// status column follows, then the two balance columns when is_OF_DB is set. Each early
        /// return keeps later rules from overwriting a colour.
        /// </summary>
        private void OnRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // Selected cells are coloured before the row-handle check, so a selected cell keeps
            // the selection colours whatever its data says.
            if (view.IsCellSelected(e.RowHandle, e.Column))
            {
                e.Appearance.BackColor = Color.Blue;
                e.Appearance.ForeColor = Color.White;
                return;
            }

            // Negative handles stand for group rows and the new-item row, which have no data row
            // to read values from.
            if (e.RowHandle < 0)
                return;

            // In the status column, a paid flag that is missing or in FormPlugin.NULL counts as
            // unpaid and turns the cell red. A paid row turns pale green only when the second
            // field equals the looked-up value. This comparison is case-sensitive, unlike the
            // lowercased one in UpdateButtonStates.
            if (e.Column.FieldName == StringLookup.bz(-69638857))
            {
                bool is_paid = false;

                if (!FormPlugin.NULL.Contains(view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69638841))))
                {
                    is_paid = Convert.ToBoolean(view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69638841)));
                }

                if (!is_paid)
                {
                    e.Appearance.BackColor = Color.Red;
                    e.Appearance.ForeColor = Color.White;
                }
                else if (!FormPlugin.NULL.Contains(view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69715408))))
                {
                    if (view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69715408)).ToString() == StringLookup.bz(-69715392))
                    {
                        e.Appearance.BackColor = Color.FromArgb(192, 255, 192);
                    }
                }
            }

            // The balance colours apply only when DefaultSettings.is_OF_DB is set. Each value is
            // checked against FormPlugin.NULL before Convert.ToDecimal runs on it.
            if (FormPlugin.DefaultSettings.is_OF_DB)
            {
                if (e.Column.FieldName == StringLookup.bz(-69638828)
                    && !FormPlugin.NULL.Contains(view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69638828)))
                    && Convert.ToDecimal(view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69638828))) != 0)
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                }

                // This column is coloured only when a second field is non-zero. Its own positive
                // value gives red with white text, and a zero, negative or missing value gives
                // light green. Example: second field 5, own 3 gives red; second field 5, own 0
                // gives light green; second field 0 leaves the cell unchanged.
                if (e.Column.FieldName == StringLookup.bz(-69638812)
                    && !FormPlugin.NULL.Contains(view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69715321)))
                    && Convert.ToDecimal(view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69715321))) != 0)
                {
                    if (!FormPlugin.NULL.Contains(view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69638812)))
                        && Convert.ToDecimal(view.GetRowCellValue(e.RowHandle, StringLookup.bz(-69638812))) > 0)
                    {
                        e.Appearance.BackColor = Color.Red;
                        e.Appearance.ForeColor = Color.White;
                        return;
                    }

                    e.Appearance.BackColor = Color.LightGreen;
                }
            }
        }

        /// <summary>
        /// Sets button and menu states from the focused row of mainView. No focus gives the most
        /// limited state. Otherwise an empty or filled field on the row picks the edit set or the
        /// cancel set.
        /// </summary>
        private void UpdateButtonStates()
        {
            // With no focused row, only adding stays possible, and only for users with isEditable
            // or is_only_can_insert. The edit button is shown and voidButton is hidden.
            if (mainView.FocusedRowHandle < 0)
            {
                addItem.Enabled = (isEditable || is_only_can_insert);
                openButton.Enabled = false;
                deleteButton.Enabled = false;
                openMenuItem.Enabled = false;
                deleteMenuItem.Enabled = false;
                barimtMenuItem.Enabled = false;

                deleteButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                voidButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

                cancelMenuItem.Visible = false;

                return;
            }

            // This per-row flag is combined with isEditable. A missing value counts as false, so
            // editing and cancelling stay off.
            bool is_Editabled = false;

            if (!FormPlugin.NULL.Contains(mainView.GetFocusedDataRow()[StringLookup.bz(-69665504)]))
            {
                is_Editabled = Convert.ToBoolean(mainView.GetFocusedDataRow()[StringLookup.bz(-69665504)]);
            }

            // An empty field shows deleteButton and hides voidButton. A filled field swaps
            // them and blocks add, edit and delete.
            if (mainView.GetFocusedDataRow()[StringLookup.bz(-69715422)].ToString().Length == 0)
            {
                deleteButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                voidButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                cancelMenuItem.Visible = false;

                addItem.Enabled = (isEditable || is_only_can_insert);
                openButton.Enabled = true;
                deleteButton.Enabled = (isEditable && is_Editabled);
                openMenuItem.Enabled = true;
                deleteMenuItem.Enabled = (isEditable && is_Editabled);

                // When this setting is on and the row has the other field filled, editing is
                // allowed whatever the user's rights and the row flag say.
                if (FormPlugin.DefaultSettings.IsJorBarigchCanEditTsahim && mainView.GetFocusedDataRow()[StringLookup.bz(-69715814)].ToString().Length > 0)
                {
                    deleteButton.Enabled = true;
                    deleteMenuItem.Enabled = true;
                }

                barimtMenuItem.Enabled = true;
                // This check comes after the override above, so a row whose lowercased field
                // equals the looked-up value can never be edited. Putting the check first would
                // let the override enable editing again.
                if (mainView.GetFocusedDataRow()[StringLookup.bz(-69715408)].ToString().ToLower() == StringLookup.bz(-69715392))
                {
                    deleteButton.Enabled = false;
                    deleteMenuItem.Enabled = false;
                    return;
                }
            }
            else
            {
                deleteButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                voidButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

                addItem.Enabled = false;
                openButton.Enabled = true;
                deleteButton.Enabled = false;
                openMenuItem.Enabled = true;
                deleteMenuItem.Enabled = false;
                barimtMenuItem.Enabled = false;

                // Cancelling needs both the user right and the row flag. Example: isEditable true
                // but row flag missing keeps cancel hidden and disabled.
                cancelMenuItem.Visible = (isEditable && is_Editabled);

                voidButton.Enabled = (isEditable && is_Editabled);
            }
        }

        /// <summary>
        /// Reloads the main table and keeps the user's place. isLoading stays true for the whole
        /// reload and is reset at the end.
        /// </summary>
        private void RefreshMainGrid()
        {
            isLoading = true;
            // The focused handle is saved before the grid is rebound, because a new data source
            // resets focus.
            int rowHandle = mainView.FocusedRowHandle;

            ShowLoading(LoadFirstReport);
            // If the reload produced no such table, the grid keeps its old data source and focus
            // is not restored.
            if (dataSet.Tables.IndexOf(firstProcedureName) >= 0)
            {
                mainGrid.DataSource = dataSet.Tables[firstProcedureName];
                // Focus is put back on the same position, or on the last row if the list got
                // shorter. Example: focus was 7, reload returns 5 rows, so focus moves to 4. A
                // previous handle of -1 leaves focus where the rebind put it.
                if (rowHandle > -1)
                {
                    if (mainView.RowCount > rowHandle)
                        mainView.FocusedRowHandle = rowHandle;
                    else
                        mainView.FocusedRowHandle = mainView.RowCount - 1;
                }
            }

            isLoading = false;
        }

        /// <summary>
        /// Fills and binds the detail grid for the focused main row, using a key read from that
        /// row.
        /// </summary>
        private void LoadDetailData()
        {
            string stk = string.Empty;
            // Any failure reading the key, such as having no focused row, leaves the key empty;
            // the procedure still runs and the detail grid is still rebound.
            try
            {
                stk = mainView.GetFocusedDataRow()[StringLookup.bz(-69708009)].ToString();
            }
            catch
            {
                stk = string.Empty;
            }

            if (FormPlugin.DBRes.Params != null)
            {
                // Parameters from earlier calls would otherwise be sent again together with the
                // new one.
                FormPlugin.DBRes.Params.Clear();
            }

            FormPlugin.DBRes.AddParam(new SqlParameter(StringLookup.bz(-69709106), SqlDbType.NVarChar)).Value = stk;
            FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69718237), detailProcedureName, CommandType.StoredProcedure);
            detailGrid.DataSource = dataSet.Tables[detailProcedureName];
        }

        private void RunWithLoading()
        {
            // Passes two callbacks to ShowLoading: the second report loader and BindFirstGrid.
            ShowLoading(LoadSecondReport, BindFirstGrid_A);
        }

        /// <summary>
        /// Shows the parameter columns that the database defines and hides the others. Column n on
        /// both banded views gets the caption from row n-1 of the parameter table.
        /// </summary>
        private void ConfigureBandColumns()
        {
            for (int i = 0; i < bandedGridView1.Columns.Count; i++)
            {
                // Hides every column whose field name is longer than nine characters and starts
                // with the nine-character prefix. The length check keeps Substring from throwing
                // on short names.
                if (bandedGridView1.Columns[i].FieldName.Length > 9 && bandedGridView1.Columns[i].FieldName.Substring(0, 9) == StringLookup.bz(-69719223))
                {
                    bandedGridView1.Columns[i].Visible = false;
                }
            }

            for (int i = 0; i < bandedGridView2.Columns.Count; i++)
            {
                if (bandedGridView2.Columns[i].FieldName.Length > 9 && bandedGridView2.Columns[i].FieldName.Substring(0, 9) == StringLookup.bz(-69719223))
                {
                    bandedGridView2.Columns[i].Visible = false;
                }
            }

            if (FormPlugin.DBRes.Params != null)
            {
                FormPlugin.DBRes.Params.Clear();
            }

            // Runs without parameters, so any left over are cleared first.
            FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69719207), StringLookup.bz(-69719349));

            // With no parameter rows both bands and their menu items are hidden, so the screen
            // shows no empty column groups.
            if (dataSet.Tables[StringLookup.bz(-69719349)].Rows.Count == 0)
            {
                bandLeft.Visible = false;
                bandRight.Visible = false;
                bandLeftMenuItem.Visible = false;
                bandRightMenuItem.Visible = false;
            }

            // Setting VisibleIndex shows a column hidden above again. Example: three rows show
            // prefix1 to prefix3 at positions 0 to 2. Both views need a column named prefix plus n
            // for every row; otherwise the indexer finds no column and the assignment throws.
            for (int i = 0; i < dataSet.Tables[StringLookup.bz(-69719349)].Rows.Count; i++)
            {
                bandedGridView1.Columns[StringLookup.bz(-69719223) + (i + 1).ToString()].Caption = dataSet.Tables[StringLookup.bz(-69719349)].Rows[i][StringLookup.bz(-69707940)].ToString();
                bandedGridView1.Columns[StringLookup.bz(-69719223) + (i + 1).ToString()].VisibleIndex = i;

                bandedGridView2.Columns[StringLookup.bz(-69719223) + (i + 1).ToString()].Caption = dataSet.Tables[StringLookup.bz(-69719349)].Rows[i][StringLookup.bz(-69707940)].ToString();
                bandedGridView2.Columns[StringLookup.bz(-69719223) + (i + 1).ToString()].VisibleIndex = i;
            }
        }
    }
}
