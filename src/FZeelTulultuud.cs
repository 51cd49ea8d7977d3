/*
 * Lists the rows that the stored procedure pro_Orlogo_zeel_tuluvluguu returns for full_id, and
 * lets the user add, edit or delete them. The Shown event calls ReloadGrid, which fills ds under
 * table_name and binds the grid to that table. Add and edit open an FZeelTuluh dialog with this
 * form's values. When that dialog returns OK, the form sets IsDBChanged, reloads the grid and
 * refocuses the row by acc_move_id. Delete runs pro_Orlogo_zeel_tuluvluguu_delete inside a
 * transaction on Conn. Edit and delete both pass the same amount-and-status check on the focused
 * row first.
 */
using PluginInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;


namespace Pos_Move
{
    public class FZeelTulultuud : FormPlugin
    {
        /// <summary>
        /// guilgee_date, full_id and dugaar are copied into every FZeelTuluh dialog. Of the three,
        /// only full_id feeds this form's own query, so it must be set before the form is shown.
        /// </summary>
        public DateTime guilgee_date;
        public string full_id = string.Empty;
        public string dugaar = string.Empty;
        /// <summary>
        /// This one DataSet lives as long as the form, and every reload fills into it. The grid and
        /// SetFocusNewRow_OnGrid both read ds.Tables[table_name].
        /// </summary>
        DataSet ds = new DataSet();
        /// <summary>
        /// Key of the grid's table inside ds. LoadGridData, ReloadGrid and both
        /// SetFocusNewRow_OnGrid calls must use the same key.
        /// </summary>
        string table_name = "table_name";

        private IContainer components;
        private Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItemEdit;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private DevExpress.XtraEditors.SimpleButton btnClose;

        public FZeelTulultuud()
        {
            InitializeComponent();

            btnAdd.Image = (Image)_static.rm.GetObject("add");
            btnEdit.Image = (Image)_static.rm.GetObject("edit");
            btnDelete.Image = (Image)_static.rm.GetObject("delete");

            toolStripMenuItemEdit.Image = (Image)_static.rm.GetObject("edit");
            toolStripMenuItemDelete.Image = (Image)_static.rm.GetObject("delete");

            // RowCellStyle paints the selected cells, and KeyDown handles Escape and copying;
            // neither handler is wired in InitializeComponent.
            gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(gridView1_RowCellStyle);
            gridView1.KeyDown += new KeyEventHandler(gridView1_KeyDown);
        }

        /// <summary>
        /// The returned text is built from the selected cells row by row. Cells within a row are
        /// joined with a tab and rows with "\r\n". If no cells are selected, an empty string is
        /// returned.
        /// </summary>
        private string copy_gridView(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            string temp;
            string temp1 = "\t", temp2 = "\r\n";
            temp = string.Empty;

            for (int i = 0; i < view.SelectedRowsCount; ++i)
            {
                int rowHandle = view.GetSelectedRows()[i];
                string line = string.Empty, separator = string.Empty;
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.GetSelectedCells(rowHandle))
                {
                    line += separator + view.GetRowCellDisplayText(rowHandle, column);
                    separator = temp1;
                }
                // The row separator goes before every row except the first, so the text has no
                // trailing newline. For example, selected rows [A, B] and [C] give "A\tB\r\nC".
                temp += (i > 0 ? temp2 : string.Empty) + line;
            }
            return temp;
        }

        void gridView1_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // The view uses CellSelect multi-select, so this check runs per cell and colours only
            // the selected cells white on blue.
            if ((sender as DevExpress.XtraGrid.Views.Grid.GridView).IsCellSelected(e.RowHandle, e.Column))
            {
                e.Appearance.BackColor = Color.Blue;
                e.Appearance.ForeColor = Color.White;
            }
        }

        void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape is tested before the Ctrl branch. Setting DialogResult closes the form when
            // it was opened with ShowDialog.
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }

            DevExpress.XtraGrid.Views.Grid.GridView thisGrid = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            if (e.Control)
            {
                // Ctrl+C and Ctrl+Insert both copy. While a cell editor is open, the key is left
                // to the editor, and e.Handled is set only when this code has copied.
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert)
                {
                    if (!thisGrid.IsEditing)
                    {
                        Clipboard.SetDataObject(copy_gridView(thisGrid));
                        e.Handled = true;
                    }
                }
            }
        }

        private void FZeelTulultuud_Load(object sender, EventArgs e)
        {
            // With isEditable false, add and both delete paths are disabled. Edit stays reachable,
            // but the same flag is passed to FZeelTuluh.
            if (!isEditable)
            {
                btnAdd.Enabled = false;
                btnDelete.Enabled = false;
                toolStripMenuItemDelete.Enabled = false;
            }
        }

        private void FZeelTulultuud_Shown(object sender, EventArgs e)
        {
            // Data is loaded in Shown rather than Load, so the form is already on screen while the
            // fetch runs.
            ReloadGrid();
        }

        void LoadGridData()
        {

            // @main_id takes full_id as NVarChar(50) before Fill names the stored procedure that
            // consumes it.
            DBRes.AddParam(new SqlParameter("@main_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(ds, "pro_Orlogo_zeel_tuluvluguu", table_name);
        }

        void ReloadGrid()
        {
            ShowLoading(LoadGridData);

            // The grid is rebound only after ShowLoading returns, so it shows the table that
            // LoadGridData filled.
            gridControl1.DataSource = ds.Tables[table_name];
        }

        private void gridControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only when _static._MouseCheck accepts the click does it open the edit path, the same
            // one the context menu uses.
            if (!_static._MouseCheck(e, gridView1))
                return;

            btnEdit_Click(null, null);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {

            FZeelTuluh f1 = new FZeelTuluh();
            f1.Conn = Conn;
            f1.full_id = full_id;
            f1.dugaar = dugaar;
            f1.guilgee_date = guilgee_date;
            f1.isEditable = isEditable;

            if (f1.ShowDialog() == DialogResult.OK)
            {
                IsDBChanged = true;
                ReloadGrid();

                // After the reload, focus moves to the row whose acc_move_id matches the one the
                // dialog reports.
                SetFocusNewRow_OnGrid(gridView1, ds.Tables[table_name], f1.acc_move_id, "acc_move_id");
            }
            f1.Dispose();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // A negative handle means no data row is focused, for example in an empty grid, so
            // nothing happens.
            if (gridView1.FocusedRowHandle < 0)
                return;
            DataRow row = gridView1.GetFocusedDataRow();
            // A value that NULL.Contains matches keeps its default here. Two such amounts compare
            // equal as 0, while a null status stays 0 and fails. Example: too_dun_api 500, other
            // amount 500 and status 2 opens the dialog; 500 against 450 shows the message instead.
            decimal too_dun_api = 0;
            decimal compare_dun = 0;
            int status = 0;
            if (!NULL.Contains(row["too_dun_api"]))
            {
                too_dun_api = Convert.ToDecimal(row["too_dun_api"]);
            }
            if (!NULL.Contains(row[StringDecoder.bx(529906223)]))
            {
                compare_dun = Convert.ToDecimal(row[StringDecoder.bx(529906223)]);
            }
            if (!NULL.Contains(row[StringDecoder.bx(529906177)]))
            {
                status = Convert.ToInt32(row[StringDecoder.bx(529906177)]);
            }
            if (too_dun_api != compare_dun || status != 2)
            {
                MessageBox.Show(StringDecoder.bx(529906288));
                return;
            }

            FZeelTuluh f1 = new FZeelTuluh();
            f1.Conn = Conn;
            f1.full_id = full_id;
            f1.dugaar = dugaar;
            f1.guilgee_date = guilgee_date;
            // Setting acc_move_id tells the dialog which existing row to open; btnAdd_Click leaves
            // it unset. Convert.ToInt32 throws if the cell holds DBNull.
            f1.acc_move_id = Convert.ToInt32(row["acc_move_id"]);
            f1.isEditable = isEditable;

            if (f1.ShowDialog() == DialogResult.OK)
            {
                IsDBChanged = true;
                ReloadGrid();

                SetFocusNewRow_OnGrid(gridView1, ds.Tables[table_name], f1.acc_move_id, "acc_move_id");
            }
            f1.Dispose();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (gridView1.FocusedRowHandle < 0)
                return;

            DataRow drow = gridView1.GetFocusedDataRow();

            SqlCommand comm;
            SqlTransaction transaction;

            decimal too_dun_api = 0;
            decimal compare_dun = 0;
            int status = 0;
            // This is the same gate as in btnEdit_Click, but a refusal is reported through
            // SetOrShowErrMsg instead of a MessageBox.
            if (!NULL.Contains(drow["too_dun_api"]))
            {
                too_dun_api = Convert.ToDecimal(drow["too_dun_api"]);
            }
            if (!NULL.Contains(drow[StringDecoder.bx(529906223)]))
            {
                compare_dun = Convert.ToDecimal(drow[StringDecoder.bx(529906223)]);
            }
            if (!NULL.Contains(drow[StringDecoder.bx(529906177)]))
            {
                status = Convert.ToInt32(drow[StringDecoder.bx(529906177)]);
            }
            if (too_dun_api != compare_dun || status != 2)
            {
                SetOrShowErrMsg(StringDecoder.bx(529906457));
                return;
            }

            // The confirmation is asked only after the gate passes, so a refused row never
            // prompts.
            if (MessageBox.Show(StringDecoder.bx(529905714), StringDecoder.bx(529917699), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            comm = new SqlCommand("pro_Orlogo_zeel_tuluvluguu_delete", Conn);
            comm.CommandType = CommandType.StoredProcedure;
            // The cell object is passed as is, so a DBNull cell would be sent as SQL NULL.
            comm.Parameters.Add("@acc_move_id", SqlDbType.Int).Value = drow["acc_move_id"];

            // SqlConnection.BeginTransaction throws if Conn is not open, so the connection must
            // already be open here.
            transaction = Conn.BeginTransaction();
            comm.Transaction = transaction;
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (SqlException ee)
            {
                // A failure during Rollback is swallowed so that the original SQL error message
                // still reaches the user.
                try { transaction.Rollback(); }
                catch { }
                transaction.Dispose();
                comm.Dispose();
                SetOrShowErrMsg("үйлдэл амжилтгүй боллоо: " + ee.Message);
                return;
            }

            // Commit runs only on the success path, because the catch block returns. Only a
            // SqlException is caught here; any other exception leaves the method without a
            // rollback.
            transaction.Commit();
            transaction.Dispose();
            comm.Dispose();

            // IsDBChanged is set even though this form reloads its own grid, so other code that
            // reads the flag can react to the change.
            IsDBChanged = true;
            ReloadGrid();
        }

        private void toolStripMenuItemEdit_Click(object sender, EventArgs e)
        {
            btnEdit_Click(null, null);
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            btnDelete_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components owns contextMenuStrip1, which was created with it, so the menu is
                // disposed here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. gridColumn4 binds too_dun_api with a sum footer, and gridColumn1 has a
        /// count footer. Cells are read-only and use cell multi-select, which copy_gridView and
        /// RowCellStyle depend on. btnClose is hidden but acts as CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panel1 = new Panel();
            btnDelete = new DevExpress.XtraEditors.SimpleButton();
            btnAdd = new DevExpress.XtraEditors.SimpleButton();
            btnEdit = new DevExpress.XtraEditors.SimpleButton();
            btnClose = new DevExpress.XtraEditors.SimpleButton();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            contextMenuStrip1 = new ContextMenuStrip(components);
            toolStripMenuItemEdit = new ToolStripMenuItem();
            toolStripMenuItemDelete = new ToolStripMenuItem();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            panel1.SuspendLayout();
            ((ISupportInitialize)gridControl1).BeginInit();
            contextMenuStrip1.SuspendLayout();
            ((ISupportInitialize)gridView1).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(btnDelete);
            panel1.Controls.Add(btnAdd);
            panel1.Controls.Add(btnEdit);
            panel1.Controls.Add(btnClose);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = StringDecoder.bx(529914914);
            panel1.Size = new Size(673, 49);
            panel1.TabIndex = 5;
            // 
            // btnDelete
            // 
            btnDelete.Appearance.BackColor = Color.FromArgb(192, 255, 255);
            btnDelete.Appearance.BackColor2 = Color.FromArgb(192, 255, 255);
            btnDelete.Appearance.BorderColor = Color.Transparent;
            btnDelete.Appearance.Font = new Font(StringDecoder.bx(529891630), 10f);
            btnDelete.Appearance.ForeColor = Color.Black;
            btnDelete.Appearance.Options.UseBackColor = true;
            btnDelete.Appearance.Options.UseBorderColor = true;
            btnDelete.Appearance.Options.UseFont = true;
            btnDelete.Appearance.Options.UseForeColor = true;
            btnDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            btnDelete.Location = new Point(266, 14);
            btnDelete.Name = StringDecoder.bx(529907353);
            btnDelete.Size = new Size(84, 23);
            btnDelete.TabIndex = 3;
            btnDelete.Text = StringDecoder.bx(529907334);
            btnDelete.Click += new EventHandler(btnDelete_Click);
            // 
            // btnAdd
            // 
            btnAdd.Appearance.BackColor = Color.FromArgb(192, 255, 255);
            btnAdd.Appearance.BackColor2 = Color.FromArgb(192, 255, 255);
            btnAdd.Appearance.BorderColor = Color.Transparent;
            btnAdd.Appearance.Font = new Font(StringDecoder.bx(529891630), 10f);
            btnAdd.Appearance.ForeColor = Color.Black;
            btnAdd.Appearance.Options.UseBackColor = true;
            btnAdd.Appearance.Options.UseBorderColor = true;
            btnAdd.Appearance.Options.UseFont = true;
            btnAdd.Appearance.Options.UseForeColor = true;
            btnAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            btnAdd.Location = new Point(12, 13);
            btnAdd.Name = StringDecoder.bx(529907451);
            btnAdd.Size = new Size(158, 23);
            btnAdd.TabIndex = 2;
            btnAdd.Text = StringDecoder.bx(529907431);
            btnAdd.Click += new EventHandler(btnAdd_Click);
            // 
            // btnEdit
            // 
            btnEdit.Appearance.BackColor = Color.FromArgb(192, 255, 255);
            btnEdit.Appearance.BackColor2 = Color.FromArgb(192, 255, 255);
            btnEdit.Appearance.BorderColor = Color.Transparent;
            btnEdit.Appearance.Font = new Font(StringDecoder.bx(529891630), 10f);
            btnEdit.Appearance.ForeColor = Color.Black;
            btnEdit.Appearance.Options.UseBackColor = true;
            btnEdit.Appearance.Options.UseBorderColor = true;
            btnEdit.Appearance.Options.UseFont = true;
            btnEdit.Appearance.Options.UseForeColor = true;
            btnEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            btnEdit.Location = new Point(176, 13);
            btnEdit.Name = StringDecoder.bx(529907250);
            btnEdit.Size = new Size(84, 23);
            btnEdit.TabIndex = 0;
            btnEdit.Text = StringDecoder.bx(529907233);
            btnEdit.Click += new EventHandler(btnEdit_Click);
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClose.Appearance.BackColor = Color.FromArgb(192, 255, 255);
            btnClose.Appearance.BackColor2 = Color.FromArgb(192, 255, 255);
            btnClose.Appearance.BorderColor = Color.Transparent;
            btnClose.Appearance.Font = new Font(StringDecoder.bx(529891630), 10f);
            btnClose.Appearance.ForeColor = Color.Black;
            btnClose.Appearance.Options.UseBackColor = true;
            btnClose.Appearance.Options.UseBorderColor = true;
            btnClose.Appearance.Options.UseFont = true;
            btnClose.Appearance.Options.UseForeColor = true;
            btnClose.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(586, 13);
            btnClose.Name = StringDecoder.bx(529914897);
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 1;
            btnClose.Text = StringDecoder.bx(529915232);
            btnClose.Visible = false;
            // 
            // gridControl1
            // 
            gridControl1.ContextMenuStrip = contextMenuStrip1;
            gridControl1.Dock = DockStyle.Fill;
            gridControl1.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridControl1.Location = new Point(0, 49);
            gridControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            gridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            gridControl1.MainView = gridView1;
            gridControl1.Name = StringDecoder.bx(529915219);
            gridControl1.Size = new Size(673, 178);
            gridControl1.TabIndex = 65;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            gridControl1.MouseDoubleClick += new MouseEventHandler(gridControl1_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItemEdit, toolStripMenuItemDelete });
            contextMenuStrip1.Name = StringDecoder.bx(529907216);
            contextMenuStrip1.Size = new Size(110, 48);
            // 
            // toolStripMenuItemEdit
            // 
            toolStripMenuItemEdit.Name = StringDecoder.bx(529907208);
            toolStripMenuItemEdit.Size = new Size(109, 22);
            toolStripMenuItemEdit.Text = StringDecoder.bx(529907233);
            toolStripMenuItemEdit.Click += new EventHandler(toolStripMenuItemEdit_Click);
            // 
            // toolStripMenuItemDelete
            // 
            toolStripMenuItemDelete.Name = StringDecoder.bx(529907318);
            toolStripMenuItemDelete.Size = new Size(109, 22);
            toolStripMenuItemDelete.Text = StringDecoder.bx(529907334);
            toolStripMenuItemDelete.Click += new EventHandler(toolStripMenuItemDelete_Click);
            // 
            // gridView1
            // 
            gridView1.Appearance.FooterPanel.BackColor = Color.FromArgb(192, 255, 192);
            gridView1.Appearance.FooterPanel.BackColor2 = Color.FromArgb(192, 255, 192);
            gridView1.Appearance.FooterPanel.BorderColor = Color.FromArgb(192, 255, 192);
            gridView1.Appearance.FooterPanel.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridView1.Appearance.FooterPanel.ForeColor = Color.Black;
            gridView1.Appearance.FooterPanel.Options.UseBackColor = true;
            gridView1.Appearance.FooterPanel.Options.UseBorderColor = true;
            gridView1.Appearance.FooterPanel.Options.UseFont = true;
            gridView1.Appearance.FooterPanel.Options.UseForeColor = true;
            gridView1.Appearance.OddRow.BackColor = Color.AliceBlue;
            gridView1.Appearance.OddRow.Options.UseBackColor = true;
            gridView1.ColumnPanelRowHeight = 35;
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumn1, gridColumn2, gridColumn3, gridColumn4, gridColumn5 });
            gridView1.GridControl = gridControl1;
            gridView1.Name = StringDecoder.bx(529915230);
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsLayout.Columns.StoreAllOptions = true;
            gridView1.OptionsLayout.Columns.StoreAppearance = true;
            gridView1.OptionsLayout.StoreAllOptions = true;
            gridView1.OptionsLayout.StoreAppearance = true;
            gridView1.OptionsMenu.EnableColumnMenu = false;
            gridView1.OptionsMenu.EnableFooterMenu = false;
            gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            gridView1.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.NeverAnimate;
            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsView.EnableAppearanceOddRow = true;
            gridView1.OptionsView.ShowFooter = true;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            gridColumn1.AppearanceCell.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn1.AppearanceCell.Options.UseFont = true;
            gridColumn1.AppearanceHeader.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn1.AppearanceHeader.Options.UseFont = true;
            gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
            gridColumn1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridColumn1.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            gridColumn1.Caption = StringDecoder.bx(529907302);
            gridColumn1.FieldName = StringDecoder.bx(529895151);
            gridColumn1.Name = StringDecoder.bx(529907295);
            gridColumn1.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            gridColumn1.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
                new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, StringDecoder.bx(529895151), StringDecoder.bx(529910728), string.Empty) });
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            gridColumn1.Width = 60;
            // 
            // gridColumn2
            // 
            gridColumn2.AppearanceCell.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn2.AppearanceCell.Options.UseFont = true;
            gridColumn2.AppearanceHeader.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn2.AppearanceHeader.Options.UseFont = true;
            gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            gridColumn2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridColumn2.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            gridColumn2.Caption = StringDecoder.bx(529907277);
            gridColumn2.DisplayFormat.FormatString = StringDecoder.bx(529909060);
            gridColumn2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            gridColumn2.FieldName = StringDecoder.bx(529913039);
            gridColumn2.Name = StringDecoder.bx(529912510);
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 1;
            gridColumn2.Width = 110;
            // 
            // gridColumn3
            // 
            gridColumn3.AppearanceCell.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn3.AppearanceCell.Options.UseFont = true;
            gridColumn3.AppearanceHeader.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn3.AppearanceHeader.Options.UseFont = true;
            gridColumn3.AppearanceHeader.Options.UseTextOptions = true;
            gridColumn3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridColumn3.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            gridColumn3.Caption = StringDecoder.bx(529907626);
            gridColumn3.FieldName = StringDecoder.bx(529907683);
            gridColumn3.Name = StringDecoder.bx(529907668);
            gridColumn3.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            gridColumn3.Visible = true;
            gridColumn3.VisibleIndex = 2;
            gridColumn3.Width = 200;
            // 
            // gridColumn4
            // 
            gridColumn4.AppearanceCell.BackColor = Color.FromArgb(255, 255, 192);
            gridColumn4.AppearanceCell.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn4.AppearanceCell.Options.UseBackColor = true;
            gridColumn4.AppearanceCell.Options.UseFont = true;
            gridColumn4.AppearanceHeader.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn4.AppearanceHeader.Options.UseFont = true;
            gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
            gridColumn4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridColumn4.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            gridColumn4.Caption = StringDecoder.bx(529907659);
            gridColumn4.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            gridColumn4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            gridColumn4.FieldName = "too_dun_api";
            gridColumn4.Name = StringDecoder.bx(529907472);
            gridColumn4.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            gridColumn4.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
                new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "too_dun_api", StringDecoder.bx(529910634), string.Empty) });
            gridColumn4.Visible = true;
            gridColumn4.VisibleIndex = 3;
            gridColumn4.Width = 100;
            // 
            // gridColumn5
            // 
            gridColumn5.AppearanceCell.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn5.AppearanceCell.Options.UseFont = true;
            gridColumn5.AppearanceHeader.Font = new Font(StringDecoder.bx(529891630), 10f);
            gridColumn5.AppearanceHeader.Options.UseFont = true;
            gridColumn5.AppearanceHeader.Options.UseTextOptions = true;
            gridColumn5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridColumn5.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            gridColumn5.Caption = StringDecoder.bx(529907457);
            gridColumn5.FieldName = StringDecoder.bx(529895138);
            gridColumn5.Name = StringDecoder.bx(529922617);
            gridColumn5.Visible = true;
            gridColumn5.VisibleIndex = 4;
            gridColumn5.Width = 150;
            // 
            // FZeelTulultuud
            // 
            Appearance.BackColor = Color.FromArgb(192, 255, 192);
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(673, 227);
            Controls.Add(gridControl1);
            Controls.Add(panel1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringDecoder.bx(529907556);
            ShowIcon = false;
            Text = StringDecoder.bx(529907547);
            Load += new EventHandler(FZeelTulultuud_Load);
            Shown += new EventHandler(FZeelTulultuud_Shown);
            panel1.ResumeLayout(false);
            ((ISupportInitialize)gridControl1).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            ((ISupportInitialize)gridView1).EndInit();
            ResumeLayout(false);
        }
    }
}
