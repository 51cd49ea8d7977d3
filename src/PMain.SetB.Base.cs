/*
 * Sets up part of the PMain plugin form and then drives its grids. The setup attaches resource
 * images to buttons and menu items, gives four date editors a shared format and mask, and wires
 * style and key handlers onto the grid views. The other methods colour cells, copy the selected
 * cells as text, and switch toolbar and menu items on or off from the row focused in
 * TenthBandedView. They also reload data into the shared dataSet through the static DBRes helper
 * and rebind the grids, and they caption the dynamic columns of act and FourthBandedView from a
 * lookup table.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Pos_Move
{
    public partial class PMain : PluginInterface.FormPlugin
    {

        /// <summary>
        /// These names are resolved once for each form instance; firstProcedure is the table key
        /// ReloadMainGrid looks up in dataSet, and detailTableName is the table LoadDetailGrid
        /// fills and binds.
        /// </summary>
        private String firstProcedure = StringDecoder.Decode(529912713);
        private String detailTableName = StringDecoder.Decode(529843773);
        private String extraTableName = StringDecoder.Decode(529843731);
        private String reportProcedureName = StringDecoder.Decode(529843714);
        private String thirdListTableName = StringDecoder.Decode(529843727);
        private String employeeTableName = StringDecoder.Decode(529843836);
        private String storeTableName = StringDecoder.Decode(529843793);

        private void PMain_CtorB()
        {
            // Every later line sets properties on controls the designer code creates, so this call
            // has to come first or those fields are still null and the assignments throw.
            InitializeComponent();

            // Each image is looked up by key in the shared resource manager and cast to Image; a
            // null lookup result leaves the glyph empty, while an object of another type makes the
            // cast throw InvalidCastException.
            addItem.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529893341));
            openButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529893319));
            deleteButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529893168));
            voidButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529843776));
            selectButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529843790));
            closeButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529905209));
            refreshButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529844157));
            secondRefreshButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529844157));
            SecondCheckItem.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529844157));
            excelButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529909995));
            secondExcelButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529909995));
            dayTotalsButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            tataltButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529906769));
            thirdRefreshButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529844157));
            thirdExcelButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529909995));

            panelRefreshButton.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529844157));
            this.panelExcelButton.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529909995));

            this.fourthRefreshButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.fourthExcelButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529909995));

            this.fifthRefreshButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.fifthExcelButton.Glyph = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529909995));

            panelRefreshButton2.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            panelExcelButton2.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529909995));
            this.openMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529893319));
            this.deleteMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529893168));
            this.barimtMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.barimtCopyMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.printBarimtMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.zarlagaA5EbarimtMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.vatFileMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529844136));
            this.emdFileMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529844136));
            this.moduleMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.bankTalonMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.zarlagaA5EbarimtMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.bandLeftMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.bandRightMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529920326));
            this.cancelMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529843776));
            this.zeelTuluhMenuItem.Image = (Image)PluginInterface._static.rm.GetObject(StringDecoder.Decode(529844118));

            // All four date editors get the same display format, edit format and RegEx mask, so a
            // change to the pattern has to be made in all four blocks to keep the editors
            // consistent.
            this.DateFromEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.DateFromEdit.DisplayFormat.FormatString = StringDecoder.Decode(529910354);
            this.DateFromEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.DateFromEdit.EditFormat.FormatString = StringDecoder.Decode(529910354);
            this.DateFromEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.DateFromEdit.Mask.EditMask = StringDecoder.Decode(529921349);

            this.DateToEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.DateToEdit.DisplayFormat.FormatString = StringDecoder.Decode(529910354);
            this.DateToEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.DateToEdit.EditFormat.FormatString = StringDecoder.Decode(529910354);
            this.DateToEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.DateToEdit.Mask.EditMask = StringDecoder.Decode(529921349);

            this.SecondDateFromEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.SecondDateFromEdit.DisplayFormat.FormatString = StringDecoder.Decode(529910354);
            this.SecondDateFromEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.SecondDateFromEdit.EditFormat.FormatString = StringDecoder.Decode(529910354);
            this.SecondDateFromEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.SecondDateFromEdit.Mask.EditMask = StringDecoder.Decode(529921349);

            this.SecondDateToEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.SecondDateToEdit.DisplayFormat.FormatString = StringDecoder.Decode(529910354);
            this.SecondDateToEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.SecondDateToEdit.EditFormat.FormatString = StringDecoder.Decode(529910354);
            this.SecondDateToEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.SecondDateToEdit.Mask.EditMask = StringDecoder.Decode(529921349);

            // Each += adds another handler, so this method is meant to run once per form; calling
            // it again would make every handler fire twice. Only TenthBandedView also reacts to
            // focus changes.
            TenthBandedView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
            TenthBandedView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
            TenthBandedView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnFocusedRowChanged);

            act.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
            act.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);

            FourthBandedView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
            FourthBandedView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);

            FifthGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
            FifthGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);

            NinthBandedView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
            NinthBandedView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);

            age.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
            age.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);

            EleventhBandedView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
            EleventhBandedView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);

            TwelfthBandedView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
            TwelfthBandedView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
        }

        /// <summary>
        /// Joins the display text of the selected cells into one string. Rows follow the order of
        /// GetSelectedRows, cells follow the order of GetSelectedCells, and one separator goes
        /// between cells and another between rows. For rows holding cells A,B and C the result is
        /// A, cell separator, B, row separator, C. With nothing selected it returns an empty
        /// string.
        /// </summary>
        private String GetSelectedCellsText_B(GridView pView)
        {
            String RowCellStrSep = StringDecoder.Decode(529909818);
            // SelectedRowsCount bounds the loop and selectedRows2 is indexed with the same
            // counter, so the two are expected to agree in length.
            int SelectedRowCount = pView.SelectedRowsCount;
            int[] selectedRows2 = pView.GetSelectedRows();
            String CurrRowCells;
            String RowSep = StringDecoder.Decode(529909794);
            String strSep = String.Empty;
            for (int RowHandle = 0; RowHandle < SelectedRowCount; RowHandle++)
            {
                // The loop counter is a position in the selection array; r is the real row handle
                // that the grid calls use.
                int r = selectedRows2[RowHandle];
                CurrRowCells = String.Empty;
                String CellSep = String.Empty;
                // A separator goes in front of every cell and row after the first, even after
                // empty text, so the columns keep their places.
                foreach (GridColumn column in pView.GetSelectedCells(r))
                {
                    // Display text is used rather than the raw value, so the copied text carries
                    // the grid's formatting.
                    CurrRowCells = CurrRowCells + CellSep + pView.GetRowCellDisplayText(r, column);
                    CellSep = RowCellStrSep;
                }
                // strSep collects the whole result; the row separator is put in front of every row
                // except the first.
                strSep = strSep + (RowHandle > 0 ? RowSep : String.Empty) + CurrRowCells;
            }
            return strSep;
        }

        /// <summary>
        /// Styling happens in a fixed order. A selected cell always gets blue with white text and
        /// returns at once, which hides every other colouring. Rows with negative handles are
        /// skipped. One column is then coloured from a flag and a status field, and under is_OF_DB
        /// two numeric columns get their own colours.
        /// </summary>
        private void OnRowCellStyle_B(object sender, RowCellStyleEventArgs e)
        {
            // Banded views pass this cast because BandedGridView derives from GridView; a sender
            // of any other type would yield null, and the next line would throw.
            GridView view = sender as GridView;

            if (view.IsCellSelected(e.RowHandle, e.Column))
            {
                e.Appearance.BackColor = Color.Blue;
                e.Appearance.ForeColor = Color.White;
                return;
            }

            #region Тухайн багана өнгө өөрчлөх
            // Negative handles belong to grid rows that are not data rows, such as group rows, so
            // there is no row value to read for them.
            if (e.RowHandle < 0)
            {
                return;
            }

            // For this column, if the flag is true and the status text equals the given value, the
            // cell is light green; if the flag is true and the status differs, the cell keeps its
            // default look; if the flag is false or empty by NULL, the cell turns red with white
            // text.
            if (e.Column.FieldName == StringDecoder.Decode(529844100))
            {
                if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529844212))) && Convert.ToBoolean(view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529844212))))
                {
                    // This comparison is case-sensitive, unlike the status check in
                    // UpdateButtonStates_B, which lower-cases the value first.
                    if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529899805))) && view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529899805)).ToString() == StringDecoder.Decode(529899789))
                    {
                        e.Appearance.BackColor = Color.FromArgb(192, 255, 192);
                    }
                }
                else
                {
                    e.Appearance.BackColor = Color.Red;
                    e.Appearance.ForeColor = Color.White;
                }
            }

            if (DefaultSettings.is_OF_DB)
            {
                // This column turns pale yellow whenever its own value is present and not zero;
                // Convert.ToDecimal throws FormatException if the field holds non-numeric text.
                if (e.Column.FieldName == StringDecoder.Decode(529844201) && !NULL.Contains(view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529844201))) && Convert.ToDecimal(view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529844201))) != 0)
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                }

                // This column is coloured only when another field is non-zero, and then by its own
                // sign. For example, with the other field at 5, an own value of 2 gives red, while
                // 0, a negative value or an empty one gives light green.
                if (e.Column.FieldName == StringDecoder.Decode(529844185) && !NULL.Contains(view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529899596))) && Convert.ToDecimal(view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529899596))) != 0)
                {
                    if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529844185))) && Convert.ToDecimal(view.GetRowCellValue(e.RowHandle, StringDecoder.Decode(529844185))) > 0)
                    {
                        e.Appearance.BackColor = Color.Red;
                        e.Appearance.ForeColor = Color.White;
                    }
                    else
                    {
                        e.Appearance.BackColor = Color.LightGreen;
                    }
                }
            }

            #endregion

        }

        /// <summary>
        /// Recomputes which actions are available from the row focused in TenthBandedView, so it
        /// has to be called again whenever focus or row data change.
        /// </summary>
        private void UpdateButtonStates_B()
        {
            // A negative handle means no row is focused. Only addItem stays usable, as
            // an insert action gated by edit or insert-only permission.
            if (TenthBandedView.FocusedRowHandle < 0)
            {
                addItem.Enabled = this.isEditable || is_only_can_insert;
                openButton.Enabled = false;
                deleteButton.Enabled = false;
                openMenuItem.Enabled = false;
                deleteMenuItem.Enabled = false;
                barimtMenuItem.Enabled = false;

                deleteButton.Visibility = BarItemVisibility.Always;
                voidButton.Visibility = BarItemVisibility.Never;
                cancelMenuItem.Visible = false;
            }
            else
            {
                // The flag stays false when its field is empty according to NULL, so every action
                // gated on it stays disabled for such rows.
                var staus = false;
                if (!NULL.Contains(TenthBandedView.GetFocusedDataRow()[StringDecoder.Decode(529883818)]))
                {
                    staus = Convert.ToBoolean(TenthBandedView.GetFocusedDataRow()[StringDecoder.Decode(529883818)]);
                }

                // An empty value in this field selects the first action set. Any non-empty value
                // hides deleteButton and shows voidButton in its place.
                if (TenthBandedView.GetFocusedDataRow()[StringDecoder.Decode(529899819)].ToString().Length == 0)
                {
                    deleteButton.Visibility = BarItemVisibility.Always;
                    voidButton.Visibility = BarItemVisibility.Never;
                    cancelMenuItem.Visible = false;

                    // Adding stays possible for users with only insert rights, while opening is
                    // always allowed once a row is focused.
                    addItem.Enabled = this.isEditable || is_only_can_insert;
                    openButton.Enabled = true;
                    deleteButton.Enabled = this.isEditable && staus;
                    openMenuItem.Enabled = true;
                    deleteMenuItem.Enabled = this.isEditable && staus;

                    // This setting can re-enable deleteButton and deleteMenuItem
                    // regardless of isEditable and the flag, but only when the checked field is
                    // non-empty.
                    if (DefaultSettings.IsJorBarigchCanEditTsahim)
                    {
                        if (TenthBandedView.GetFocusedDataRow()[StringDecoder.Decode(529900467)].ToString().Length > 0)
                        {
                            deleteButton.Enabled = true;
                            deleteMenuItem.Enabled = true;
                        }
                    }

                    barimtMenuItem.Enabled = true;

                    // This check runs after the setting override, so a matching status disables
                    // delete even when the setting had re-enabled it. The field is lower-cased
                    // first, so the match ignores case.
                    if (TenthBandedView.GetFocusedDataRow()[StringDecoder.Decode(529899805)].ToString().ToLower() == StringDecoder.Decode(529899789))
                    {
                        deleteButton.Enabled = false;
                        deleteMenuItem.Enabled = false;
                    }
                }
                else
                {
                    // Here the row can only be opened or voided. The void button and the cancel
                    // menu item share the condition isEditable and the flag, while add, delete and
                    // the barimt menu item are switched off.
                    deleteButton.Visibility = BarItemVisibility.Never;
                    voidButton.Visibility = BarItemVisibility.Always;

                    addItem.Enabled = false;
                    openButton.Enabled = true;
                    deleteButton.Enabled = false;
                    openMenuItem.Enabled = true;
                    deleteMenuItem.Enabled = false;
                    barimtMenuItem.Enabled = false;
                    cancelMenuItem.Visible = this.isEditable && staus;

                    voidButton.Enabled = this.isEditable && staus;
                }
            }
        }

        private void ReloadMainGrid()
        {
            // isLoading is held true for the whole reload and set back to false only after the
            // grid is rebound and focus is restored.
            isLoading = true;

            // The focused handle is remembered so focus can return to the same position after
            // rebinding. If the row count shrinks, focus is clamped to the last row. With row 10
            // focused and 4 rows returned, focus goes to row 3. With 0 rows the value becomes -1,
            // which leaves no row focused.
            int _Row = this.TenthBandedView.FocusedRowHandle;

            PluginInterface.FormPlugin.ShowLoading(new PluginInterface.FLoadingForm.TheProcess(LoadMoveList));

            // The grid is rebound only if a table named firstProcedure exists in dataSet after
            // loading; otherwise the grid keeps its previous data source.
            if (dataSet.Tables.IndexOf(firstProcedure) >= 0)
            {
                MainGridControl.DataSource = dataSet.Tables[firstProcedure];
                if (_Row > -1)
                {
                    if (TenthBandedView.RowCount > _Row)
                    {
                        TenthBandedView.FocusedRowHandle = _Row;
                    }
                    else
                    {
                        TenthBandedView.FocusedRowHandle = TenthBandedView.RowCount - 1;
                    }
                }
            }

            isLoading = false;
        }

        /// <summary>
        /// Loads the detail rows for the focused main row into detailTableName and binds them to
        /// ThirdGridControl.
        /// </summary>
        private void LoadDetailGrid()
        {
            string CurrentProgNo = String.Empty;
            try
            {
                // GetFocusedDataRow gives null when no row is focused, and indexing it then
                // throws; the catch turns that failure, or a missing column, into an empty key, so
                // the procedure still runs with an empty parameter.
                CurrentProgNo = TenthBandedView.GetFocusedDataRow()[StringDecoder.Decode(529909805)].ToString();
            }
            catch
            {
                CurrentProgNo = String.Empty;
            }

            // DBRes and its parameter list are shared statically, so earlier parameters are
            // cleared before this call adds exactly one NVarChar parameter.
            if (PluginInterface.FormPlugin.DBRes.Params != null)
            {
                PluginInterface.FormPlugin.DBRes.Params.Clear();
            }
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.Decode(529911184), System.Data.SqlDbType.NVarChar)).Value = CurrentProgNo;
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringDecoder.Decode(529907097), detailTableName, System.Data.CommandType.StoredProcedure);
            ThirdGridControl.DataSource = dataSet.Tables[detailTableName];
        }

        private void LoadDataWithProgress()
        {
            // LoadSecondList runs behind the loading form, and BindFirstGrid is passed as the
            // callback for a successful run, so binding waits until the load has finished.
            PluginInterface.FormPlugin.ShowLoading(new PluginInterface.FLoadingForm.TheProcess(LoadSecondList), new PluginInterface.FLoadingForm.TheActionIfSucceed(BindFirstGrid));
        }

        /// <summary>
        /// Hides every column in act and FourthBandedView whose field name starts with a fixed
        /// nine-character prefix. It then fills a lookup table without parameters and, for each row
        /// i, captions and places the column named prefix plus (i+1) in both views. Three lookup
        /// rows, for example, show columns 1 to 3 at positions 0 to 2, and any higher-numbered
        /// column stays hidden.
        /// </summary>
        private void ConfigureGridColumns()
        {
            for (int i = 0; i < act.Columns.Count; i++)
            {
                // The length check keeps Substring from throwing on short names, and it also means
                // a field named exactly the prefix is never hidden.
                if (act.Columns[i].FieldName.Length > 9 && act.Columns[i].FieldName.Substring(0, 9) == StringDecoder.Decode(529903896))
                {
                    act.Columns[i].Visible = false;
                }
            }

            for (int i = 0; i < FourthBandedView.Columns.Count; i++)
            {
                if (FourthBandedView.Columns[i].FieldName.Length > 9 && FourthBandedView.Columns[i].FieldName.Substring(0, 9) == StringDecoder.Decode(529903896))
                {
                    FourthBandedView.Columns[i].Visible = false;
                }
            }

            // The shared parameter list is cleared so that no parameter left over from an earlier
            // call reaches this fill, which passes none.
            if (PluginInterface.FormPlugin.DBRes.Params != null)
            {
                PluginInterface.FormPlugin.DBRes.Params.Clear();
            }
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringDecoder.Decode(529903880), StringDecoder.Decode(529905302));

            // With no lookup rows there are no dynamic columns to show, so these two bands and the
            // menu items that act on them are hidden as well.
            if (dataSet.Tables[StringDecoder.Decode(529905302)].Rows.Count == 0)
            {
                TenthGridBand05.Visible = false;
                FilterGridBand22.Visible = false;
                bandLeftMenuItem.Visible = false;
                bandRightMenuItem.Visible = false;
            }

            for (int i = 0; i < dataSet.Tables[StringDecoder.Decode(529905302)].Rows.Count; i++)
            {
                // Setting a non-negative VisibleIndex makes a DevExpress column visible again,
                // which undoes the hiding above for each column that has a lookup row; every row
                // needs a matching column in both views.
                act.Columns[StringDecoder.Decode(529903896) + (i + 1).ToString()].Caption = dataSet.Tables[StringDecoder.Decode(529905302)].Rows[i][StringDecoder.Decode(529909862)].ToString();
                act.Columns[StringDecoder.Decode(529903896) + (i + 1).ToString()].VisibleIndex = i;

                FourthBandedView.Columns[StringDecoder.Decode(529903896) + (i + 1).ToString()].Caption = dataSet.Tables[StringDecoder.Decode(529905302)].Rows[i][StringDecoder.Decode(529909862)].ToString();
                FourthBandedView.Columns[StringDecoder.Decode(529903896) + (i + 1).ToString()].VisibleIndex = i;
            }
        }
    }
}
