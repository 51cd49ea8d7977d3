/*
 * Lists goods movement documents in a DevExpress grid, lets the user act on the focused row, and
 * can return a chosen document to the caller. InitializeForm runs first: it fills the lookup
 * tables, sets the default filters and applies permission and settings flags.
 * ApplyInitialParameters then reads paramList, loads the grid and focuses a row. Each action (add,
 * edit, delete, void, print, confirm) reads full_id from the focused row and, after any database
 * change, calls RefreshMainGrid, LoadDetailData and UpdateButtonStates. All queries share the
 * form's dataSet, Conn and DBRes, and the flags isEditable, is_only_can_insert and IsDBChanged
 * carry state between handlers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using EBarimt_Staffs;
using PluginInterface;
using PluginForms;

namespace Pos_Move
{
    public partial class PMain : PluginInterface.FormPlugin
    {
        /// <summary>
        /// Prepares the form before any data is loaded. It ends by clearing isLoading, so focus
        /// changes raised while controls are set up do not reload the detail grids.
        /// </summary>
        void InitializeForm(object sender, EventArgs e)
        {
            // Permission flags such as is_can_see_cost and isEditable are set here and read
            // further down, so this call must stay first.
            SetPermissionVars();
            barimtCopyMenuItem.Visible = false;

            // харах эрхийг цэсний эрхээр шалгана
            DBRes.AddParam(new System.Data.SqlClient.SqlParameter("@ClassNamespace", System.Data.SqlDbType.NVarChar, 100)).Value = this.GetType().Namespace;
            DBRes.Fill(dataSet, "SELECT dbo.fn_Mebarimt_user_lock(@MacAddress, @ClassNamespace, " + UserID.ToString() + ")", "tbl_Mebarimt_user_lock");
            // A true first cell from the lock function puts the form into a view-only mode. It
            // allows one selected row, hides the footer and disables the editing and action
            // buttons. A missing row or null cell leaves every button enabled.
            if (dataSet.Tables["tbl_Mebarimt_user_lock"].Rows.Count > 0 && !NULL.Contains(dataSet.Tables["tbl_Mebarimt_user_lock"].Rows[0][0]) && Convert.ToBoolean(dataSet.Tables["tbl_Mebarimt_user_lock"].Rows[0][0]) == true)
            {
                this.mainView.OptionsView.ShowFooter = false;
                this.mainView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.RowSelect;
                this.mainView.OptionsSelection.MultiSelect = false;


                this.excelButton.Enabled = false;
                this.dayTotalsButton.Enabled = false;
                this.secondRefreshButton.Enabled = false;
                this.fourthRefreshButton.Enabled = false;
                this.fifthRefreshButton.Enabled = false;
                this.FifthFlagItem.Enabled = false;
                this.thirdRefreshButton.Enabled = false;
                this.panelRefreshButton.Enabled = false;
            }
            this.mainView.Columns["request_transfer_id"].Visible = false;

            //setup the default
            ReportEndItem.EditValue = DateTime.Now;
            // Both ends of the report range start at today, and the second range copies them, so
            // the first load shows only today's documents.
            ReportStartItem.EditValue = DateTime.Now;
            SecondStartItem.EditValue = ReportStartItem.EditValue;
            SecondEndItem.EditValue = ReportEndItem.EditValue;

            ThirdStartItem.EditValue = DateTime.Now;
            ThirdEndItem.EditValue = DateTime.Now;
            FourthStartItem.EditValue = DateTime.Now.AddMonths(-3);
            FourthEndItem.EditValue = DateTime.Now;
            FifthStartItem.EditValue = DateTime.Now.AddMonths(-3);
            FifthEndItem.EditValue = DateTime.Now;
            StartDateEdit.EditValue = DateTime.Now.AddMonths(-3);
            EndDateEdit.EditValue = DateTime.Now;
            StartDateEdit2.EditValue = DateTime.Now.AddMonths(-3);
            EndDateEdit2.EditValue = DateTime.Now;

            // Builds the status choices in memory, with the state codes all, pending and approved
            // as values. StatusNameItem defaults to all; ApplyInitialParameters may later force it
            // to pending.
            DataTable dt_status = new DataTable();
            dt_status.Columns.Add("state", typeof(string));
            dt_status.Columns.Add("description_eng", typeof(string));
            dt_status.Rows.Add(new object[] { "all", "Show all" });
            dt_status.Rows.Add(new object[] { "pending", "Show pending" });
            dt_status.Rows.Add(new object[] { "approved", "Show approved" });
            repositoryLookUpEdit6.DataSource = dt_status;
            StatusNameItem.EditValue = "all";

            DBRes.Fill(dataSet, "SELECT * FROM dbo.fn_get_recasier_and_warehouse_info_for_cons()", warehouseTableName);

            repositoryLookUpEdit2.DataSource = dataSet.Tables[warehouseTableName];
            // Selects the active warehouse only if it appears in the warehouse list, using a
            // filter built from the bz value and the active warehouse id. Otherwise -1 is used,
            // which acts as the "no warehouse chosen" value for every lookup that copies
            // CategoryItem below.
            if (dataSet.Tables[warehouseTableName].Select(StringLookup.bz(-69699740) + DefaultSettings.active_warehouse_id.ToString()).Length > 0)
            {
                CategoryItem.EditValue = DefaultSettings.active_warehouse_id;
            }
            else
            {
                CategoryItem.EditValue = -1;
            }

            // The same warehouse table feeds several lookups, so every warehouse filter starts
            // from the value chosen above.
            repositoryLookUpEdit3.DataSource = dataSet.Tables[warehouseTableName];
            SecondCategoryItem.EditValue = CategoryItem.EditValue;

            LookupOne.Properties.DataSource = dataSet.Tables[warehouseTableName];
            LookupOne.EditValue = CategoryItem.EditValue;

            LookupTwo.Properties.DataSource = dataSet.Tables[warehouseTableName];
            LookupTwo.EditValue = -1;

            //Төлөөлөгч 
            DBRes.Fill(dataSet, "SELECT emd_id, fullname FROM dbo.fn_get_emd_info_from_staffs()", representativeTableName);

            // Both representative lookups start at -1, meaning that no representative is selected.
            repositoryLookUpEdit4.DataSource = dataSet.Tables[representativeTableName];
            SixthLimitItem.EditValue = -1;

            repositoryLookUpEdit5.DataSource = dataSet.Tables[representativeTableName];
            DepartmentItem.EditValue = -1;

            DBRes.Fill(dataSet, StringLookup.bz(-69639438), "tbl_Mebarimt_user");
            // The is_paid_show column appears in both mainView and bandedGridView2 only when the
            // bz query returns a true first cell. Null, false or no rows hide it in both.
            if (
                dataSet.Tables["tbl_Mebarimt_user"].Rows.Count > 0 && !NULL.Contains(dataSet.Tables["tbl_Mebarimt_user"].Rows[0][0]) && Convert.ToBoolean(dataSet.Tables["tbl_Mebarimt_user"].Rows[0][0]))
            {
                this.mainView.Columns["is_paid_show"].Visible = true;
                this.bandedGridView2.Columns["is_paid_show"].Visible = true;
            }
            else
            {
                this.mainView.Columns["is_paid_show"].Visible = false;
                this.bandedGridView2.Columns["is_paid_show"].Visible = false;
            }


            // Fixed caption values for the choice items; nothing else is set for them here.
            FourthChoiceItem.EditValue = "Хүсэлт шилжүүлэг хяналт";

            //авалт тооллого
            repositoryLookUpEdit1.DataSource = dataSet.Tables[warehouseTableName];
            ThirdLimitItem.EditValue = -1;
            ThirdChoiceItem.EditValue = "Тооллого хийгдсэн эсэх шалгах";

            // A non-empty paramList opens the form as a picker. It shows selectButton and
            // closeButton and hides dayTotalsButton and IncludeClosedItem. It also creates
            // resultList as { empty id, false }, the two slots that ConfirmSelection fills in.
            if (paramList != null && paramList.Length > 0)
            {
                selectButton.Visibility = BarItemVisibility.Always;
                closeButton.Visibility = BarItemVisibility.Always;
                dayTotalsButton.Visibility = BarItemVisibility.Never;
                IncludeClosedItem.Visibility = BarItemVisibility.Never;
                resultList = new object[] { string.Empty, false };
            }

            // Adds an empty table with the operation_date, car_nums and full_id columns to the
            // shared dataSet.
            DataTable ds = new DataTable("tbl_Mebarimt_multi_car_id");
            ds.Columns.Add("operation_date", typeof(DateTime));
            ds.Columns.Add("car_nums", typeof(string));
            ds.Columns.Add("full_id", typeof(string));
            dataSet.Tables.Add(ds);

            // Users who cannot see cost lose the amount columns and cost bands in every detail
            // view.
            if (is_can_see_cost == false)
            {
                gridBand19.Visible = false;

                gridView1.Columns["amount2"].Visible = false;
                gridView1.Columns["amount"].Visible = false;
                gridView1.Columns["barimt_amount2"].Visible = false;

                bandedGridView3.Columns["amount2"].Visible = false;
                bandedGridView3.Columns["amount"].Visible = false;
                bandedGridView3.Columns["barimt_amount2"].Visible = false;

                bandedGridView7.Columns["amount2"].Visible = false;
                bandedGridView7.Columns["barimt_amount"].Visible = false;

                gridBand36.Visible = false;
                gridBand9.Visible = false;
                gridBand33.Visible = false;


            }

            // Outside the OF database the perished-movement column, the of_id column, the module
            // item and the VAT and EMD file menu items are all turned off.
            if (DefaultSettings.is_OF_DB == false)
            {
                gridBand18.Visible = false;
                moduleMenuItem.Enabled = false;
                mainView.Columns["request_perished_movement_id"].Visible = false;
                vatFileMenuItem.Visible = false;

                emdFileMenuItem.Visible = false;
                bandedGridView6.Columns["of_id"].Visible = false;

            }
            gridBand25.Visible = false;

            gridBand27.Visible = false;

            if (DefaultSettings.is_no_hasah_strict)
            {
                tataltButton.Visibility = BarItemVisibility.Always;
            }
            isLoading = false;
        }
        /// <summary>
        /// Runs after InitializeForm and applies the caller's paramList before the first grid load.
        /// Layout is configured, details are loaded and the buttons are updated only after
        /// RefreshMainGrid has filled the main table.
        /// </summary>
        void ApplyInitialParameters(object sender, EventArgs e)
        {
            string focused_id = string.Empty;
            //expand хийж өгөөд тухайн id-г focused болгож өгнө
            if (paramList != null && paramList.Length > 0)
            {
                // paramList[0] is a full_id to focus. Its operation_date sets both report dates,
                // so the document falls inside the loaded range. If the id is not found, the dates
                // stay at today.
                if (!NULL.Contains(paramList[0]))
                {
                    focused_id = paramList[0].ToString();
                    DBRes.AddParam(new System.Data.SqlClient.SqlParameter("@full_id", System.Data.SqlDbType.NVarChar)).Value = focused_id;
                    DBRes.Fill(dataSet, "SELECT operation_date FROM dbo.tbl_Mebarimt_Movement WHERE full_id = @full_id", "tbl_Mebarimt_user_lock");
                    if (dataSet.Tables["tbl_Mebarimt_user_lock"].Rows.Count > 0)
                    {
                        ReportStartItem.EditValue = dataSet.Tables["tbl_Mebarimt_user_lock"].Rows[0]["operation_date"];
                        ReportEndItem.EditValue = dataSet.Tables["tbl_Mebarimt_user_lock"].Rows[0]["operation_date"];
                    }
                }
                // With more than four entries, slot 1 sets the representative, slots 2 and 3 can
                // override the dates taken from slot 0, and slot 4 sets both isEditable and
                // is_only_can_insert to the same value. A null slot keeps the current value.
                if (paramList.Length > 4)
                {
                    if (!NULL.Contains(paramList[1]))
                    {
                        DepartmentItem.EditValue = paramList[1];
                    }
                    if (!NULL.Contains(paramList[2]))
                    {
                        ReportStartItem.EditValue = paramList[2];
                    }
                    if (!NULL.Contains(paramList[3]))
                    {
                        ReportEndItem.EditValue = paramList[3];
                    }
                    if (!NULL.Contains(paramList[4]))
                    {
                        isEditable = Convert.ToBoolean(paramList[4]);
                        is_only_can_insert = Convert.ToBoolean(paramList[4]);
                    }
                }
            }

            StatusNameItem.EditValue = "all";

            if (StatusNameItem.Visibility != BarItemVisibility.Never)
            {
                StatusNameItem.Visibility = BarItemVisibility.Never;
            }

            // StatusNameItem is hidden by default. For a consignment warehouse (is_for_cons true)
            // it is shown to the CONS_SELF, DOT_CONS_ADMIN and RETAIL_ADMIN roles. Every other
            // user stays on pending with no way to change it.
            DataRow[] rows = dataSet.Tables[warehouseTableName].Select("warehouse_id = " + DefaultSettings.active_warehouse_id.ToString());
            if (rows.Length > 0 && !NULL.Contains(rows[0]["is_for_cons"]) && Convert.ToBoolean(rows[0]["is_for_cons"]))
            {
                if (UserRole.Contains("CONS_SELF") || UserRole.Contains("DOT_CONS_ADMIN") || UserRole.Contains("RETAIL_ADMIN"))
                {
                    StatusNameItem.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    StatusNameItem.EditValue = "pending";
                }
            }

            // In a read-only session, the dr_for_cons and for_dr_view roles also lose gridBand22.
            if (isEditable == false)
            {
                if (UserRole.Contains("dr_for_cons") || UserRole.Contains("for_dr_view"))
                {
                    gridBand22.Visible = false;
                }
            }

            RefreshMainGrid();

            // The focus step runs after the refresh because the row must already exist in the
            // firstProcedureName table before it can be found.
            if (focused_id != string.Empty)
            {
                SetFocusNewRow_OnGrid(mainView, dataSet.Tables[firstProcedureName], focused_id, "full_id", true);
            }

            ConfigureBandColumns();
            LoadDetailData();
            UpdateButtonStates();
        }

        /// <summary>
        /// A row click confirms the row in picker mode and opens the edit dialog otherwise. Clicks
        /// that fail _MouseCheck are ignored.
        /// </summary>
        void HandleGridMouseClick(object sender, MouseEventArgs e)
        {
            if (!_static._MouseCheck(e, mainView))
                return;

            if (paramList != null && paramList.Length > 0)
            {
                ConfirmSelection(null, null);
                return;
            }
            OpenEditDialog(null, null);
        }

        /// <summary>
        /// Esc closes the form as cancelled. Ctrl+C and Ctrl+Insert copy the text of the selected
        /// cells, but only while no cell editor is open, so normal copying inside an editor keeps
        /// working.
        /// </summary>
        private void HandleGridKeyDown(object sender, KeyEventArgs e)
        {
            //Esc товчоор хаах
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            GridView active_grid = sender as GridView;
            if (e.Control)
            {
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert)
                {
                    if (!active_grid.IsEditing)
                    {
                        Clipboard.SetDataObject(GetSelectedCellsText(active_grid));
                        e.Handled = true;
                    }
                }
            }
        }


        /// <summary>
        /// Skipped while isLoading is true, so detail loading starts only after InitializeForm has
        /// finished.
        /// </summary>
        void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (isLoading)
                return;

            LoadDetailData();
            UpdateButtonStates();

        }

        /// <summary>
        /// Builds a percentage summary for summary items tagged 0. Start resets both totals. Each
        /// row adds its bz column value to ratioBaseTotal and its amount to ratioAmountTotal,
        /// and null cells are skipped. Finalize sets amount / bz total × 100. Example: bz values
        /// 120 and 80 give 200, amounts 30 and 20 give 50, and the result is 50 / 200 × 100 = 25.
        /// </summary>
        void CalculateCustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            int tag = Convert.ToInt32((e.Item as GridSummaryItem).Tag);
            GridView View = sender as GridView;
            if (e.SummaryProcess == CustomSummaryProcess.Start)
            {
                ratioBaseTotal = 0;
                ratioAmountTotal = 0;
            }

            if (e.SummaryProcess == CustomSummaryProcess.Calculate)
            {
                if (tag == 0)
                {
                    if (!NULL.Contains(View.GetRowCellValue(e.RowHandle, StringLookup.bz(-69636988))))
                    {
                        ratioBaseTotal += Convert.ToDouble(View.GetRowCellValue(e.RowHandle, StringLookup.bz(-69636988)));
                    }
                    if (!NULL.Contains(View.GetRowCellValue(e.RowHandle, "amount")))
                    {
                        ratioAmountTotal += Convert.ToDouble(View.GetRowCellValue(e.RowHandle, "amount"));
                    }

                }
            }

            if (e.SummaryProcess == CustomSummaryProcess.Finalize)
            {
                // When the divisor column adds up to zero, TotalValue is left unset.
                if (tag == 0 && ratioBaseTotal != 0)
                {
                    e.TotalValue = (ratioAmountTotal / ratioBaseTotal) * 100;
                }
            }
        }

        /// <summary>
        /// Shows the bz memo column only when the selected warehouse has is_memo set to true. A
        /// null selection, -1, a warehouse missing from the list or a null is_memo all hide it.
        /// </summary>
        void UpdateColumnVisibility(object sender, EventArgs e)
        {
            bool is_memo = false;
            if (!NULL.Contains(CategoryItem.EditValue))
            {
                DataRow[] rows_warehouse = dataSet.Tables[warehouseTableName].Select("warehouse_id = " + CategoryItem.EditValue.ToString());
                if (rows_warehouse.Length > 0 && !NULL.Contains(rows_warehouse[0]["is_memo"]))
                {
                    is_memo = Convert.ToBoolean(rows_warehouse[0]["is_memo"]);

                }
            }
            mainView.Columns[StringLookup.bz(-69636951)].Visible = is_memo;
        }

        /// <summary>
        /// Opens Manage for a new document. is_only_can_insert alone grants approving, editing and
        /// deleting inside the dialog. After a save, the new document is focused through the
        /// full_id that the dialog returns.
        /// </summary>
        void OpenNewRecordDialog(object sender, ItemClickEventArgs e)
        {
            Manage editor = new Manage();
            editor.Conn = this.Conn;
            editor.isBatlah = isBatlah || is_only_can_insert;
            editor.isEditable = isEditable || is_only_can_insert;
            editor.isDeletable = isEditable || is_only_can_insert;
            editor.is_only_can_insert = is_only_can_insert;
            editor.is_can_see_cost = is_can_see_cost;
            editor.ShowDialog();
            if (editor.IsDBChanged)
            {
                IsDBChanged = true;

                RefreshMainGrid();
                SetFocusNewRow_OnGrid(mainView, dataSet.Tables[firstProcedureName], editor.full_id, "full_id", true);
                LoadDetailData();
                UpdateButtonStates();


            }
            editor.Dispose();
        }
        /// <summary>
        /// Opens Manage for the focused document. Without a focused row, the lookup throws and the
        /// method returns without showing anything.
        /// </summary>
        void OpenEditDialog(object sender, ItemClickEventArgs e)
        {
            string guid = string.Empty;
            try
            {
                guid = mainView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch { return; }

            // Any non-empty request_transfer_id links the document to a barter, and that turns off
            // approving, editing and deleting in the dialog.
            bool is_related_to_barter = false;
            if (mainView.GetFocusedDataRow()["request_transfer_id"].ToString().Length > 0)
            {
                is_related_to_barter = true;
            }



            Manage editor = new Manage();
            editor.full_id = guid;
            editor.Conn = this.Conn;
            editor.isBatlah = isBatlah && (!is_related_to_barter);
            editor.isEditable = isEditable && (!is_related_to_barter);
            editor.isDeletable = isEditable && (!is_related_to_barter);
            editor.is_can_repair_others = is_can_repair_others;
            editor.is_can_see_cost = is_can_see_cost;
            // A setting can grant editing and deleting even to barter-linked documents, when the
            // bz column of the row is not empty.
            if (DefaultSettings.IsJorBarigchCanEditTsahim && mainView.GetFocusedDataRow()[StringLookup.bz(-69715814)].ToString().Length > 0)
            {
                editor.isEditable = true;
                editor.isDeletable = true;
            }
            editor.ShowDialog();
            if (editor.IsDBChanged)
            {
                IsDBChanged = true;

                RefreshMainGrid();
                LoadDetailData();
                UpdateButtonStates();
            }
            editor.Dispose();
        }

        /// <summary>
        /// Deletes the focused document after the checks and confirmations below. The database
        /// delete runs in one transaction, and the cart update comes after the commit. A missing or
        /// non-numeric cart_id becomes -1, which skips the cart step.
        /// </summary>
        void DeleteSelectedRecord(object sender, ItemClickEventArgs e)
        {
            string ashtai_gereeniiId = string.Empty;

            try
            {
                ashtai_gereeniiId = mainView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch { return; }

            int cartID = -1;
            try
            {
                cartID = Convert.ToInt32(mainView.GetFocusedDataRow()["cart_id"]);
            }
            catch
            {
                cartID = -1;
            }

            // Documents in the received state are refused before any prompt is shown.
            if (mainView.GetFocusedDataRow()["state"].ToString().ToLower() == "received")
            {
                SetOrShowErrMsg(StringLookup.bz(-69636942));
                return;
            }

            if (MessageBox.Show(StringLookup.bz(-69672200), StringLookup.bz(-69729112), System.Windows.Forms.MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            // A second confirmation is needed when the three bz columns all hold values and
            // nd_username is set.
            if ((!NULL.Contains(mainView.GetFocusedDataRow()[StringLookup.bz(-69715455)])) && (!NULL.Contains(mainView.GetFocusedDataRow()[StringLookup.bz(-69715814)])) && (!NULL.Contains(mainView.GetFocusedDataRow()[StringLookup.bz(-69715376)])) && (DefaultSettings.nd_username.Length > 0))
            {

                if (MessageBox.Show(StringLookup.bz(-69637115), StringLookup.bz(-69729112), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            // With VAT enabled, a row whose first bz column is filled but whose second is empty
            // has its receipt returned first. A failed return shows the message and the method
            // continues to the delete.
            if (DefaultSettings.is_enable_VAT && (!NULL.Contains(mainView.GetFocusedDataRow()[StringLookup.bz(-69715455)])))
            {
                if (NULL.Contains(mainView.GetFocusedDataRow()[StringLookup.bz(-69715814)]) || mainView.GetFocusedDataRow()[StringLookup.bz(-69715814)].ToString().Trim() == string.Empty)
                {
                    VAT_Common_Output output = Actions.ReturnBill(ashtai_gereeniiId, Conn, null);

                    if (!output.is_succeeded)
                    {
                        SetOrShowErrMsg(StringLookup.bz(-69636224) + output.msg);
                    }
                }
            }


            // The OF perished log and the delete call share this transaction, so both commit
            // together or not at all.
            SqlTransaction Trans = Conn.BeginTransaction();

            if (DefaultSettings.is_OF_DB)
            {
                // ExecuteOfDbDelete rolls back and reports the error itself, so this method only
                // returns when it fails.
                if (!ExecuteOfDbDelete(Trans, ashtai_gereeniiId)) { return; }
            }


            // action_type -1 with remove_movement 1 makes the save procedure remove the movement.
            // treasury_opr records the computer name and local MAC address next to the bz text
            // parts.
            SqlCommand cm = new SqlCommand("exec [consumer_opr].[dbo].[sp_Mebarimt_Movement_save]" +
                                                        "@full_id = @full_id," +
                                                        "@user_id = @user_id," +
                                                        "@treasury_opr = @treasury_opr, " +
                                                        "@action_type = -1," +
                                                        "@remove_movement = 1", Conn);
            cm.Transaction = Trans;
            cm.Parameters.Add("@full_id", System.Data.SqlDbType.NVarChar, 200).Value = ashtai_gereeniiId;
            cm.Parameters.Add("@user_id", System.Data.SqlDbType.Int).Value = UserID;
            cm.Parameters.Add("@treasury_opr", System.Data.SqlDbType.NVarChar, 500).Value = StringLookup.bz(-69709088) + SystemInformation.ComputerName + StringLookup.bz(-69709302) + local_macAddress + StringLookup.bz(-69709293);

            try
            {
                cm.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                try
                {
                    Trans.Rollback();
                }
                catch { }
                SetOrShowErrMsg(StringLookup.bz(-69636574) + ex.Message);
                return;
            }
            cm.Dispose();

            // The cart update below runs on Conn outside this transaction, so it sees the
            // committed delete.
            Trans.Commit();
            IsDBChanged = true;

            //----cart->bosgo хүслэт update хийнэ
            if (cartID != -1)
            {
                FormPlugin.Common_Output output = PluginForms.SharedActions.CheckAndUpdateCartBosgo(cartID, Conn);
                if (!output.is_succeeded && output.msg != string.Empty)
                {
                    SetOrShowErrMsg(output.msg);
                }
            }

            RefreshMainGrid();
            LoadDetailData();
            UpdateButtonStates();
        }
        /// <summary>
        /// Uses the same transaction steps as the delete, but calls the save procedure with
        /// action_type 2 and remove_movement 0. The document stays in the list and is focused again
        /// after the refresh. Any exception, not only an SqlException, rolls back.
        /// </summary>
        void VoidSelectedRecord(object sender, ItemClickEventArgs e)
        {
            string ashtai_gereeniiId = string.Empty;

            try
            {
                ashtai_gereeniiId = mainView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch { return; }
            int cartID = -1;
            try
            {
                cartID = Convert.ToInt32(mainView.GetFocusedDataRow()["cart_id"]);
            }
            catch
            {
                cartID = -1;
            }
            if (MessageBox.Show(StringLookup.bz(-69669847), StringLookup.bz(-69729112), MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            SqlTransaction Trans = Conn.BeginTransaction();

            SqlCommand cm = new SqlCommand("exec [consumer_opr].[dbo].[sp_Mebarimt_Movement_save]" +
                                                        "@full_id = @full_id," +
                                                        "@user_id = @user_id," +
                                                        "@treasury_opr = @treasury_opr, " +
                                                        "@action_type = 2," +
                                                        "@remove_movement = 0", Conn);
            cm.Transaction = Trans;
            cm.Parameters.Add("@full_id", System.Data.SqlDbType.NVarChar, 200).Value = ashtai_gereeniiId;
            cm.Parameters.Add("@user_id", System.Data.SqlDbType.Int).Value = UserID;
            cm.Parameters.Add("@treasury_opr", System.Data.SqlDbType.NVarChar, 500).Value = StringLookup.bz(-69709088) + SystemInformation.ComputerName + StringLookup.bz(-69709302) + local_macAddress + StringLookup.bz(-69709293);
            try
            {
                cm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                try
                {
                    Trans.Rollback();
                }
                catch { }
                SetOrShowErrMsg(StringLookup.bz(-69637835) + ex.Message);
                return;
            }
            cm.Dispose();

            Trans.Commit();
            IsDBChanged = true;

            //----cart->bosgo хүслэт update хийнэ
            if (cartID != -1)
            {
                FormPlugin.Common_Output output = PluginForms.SharedActions.CheckAndUpdateCartBosgo(cartID, Conn);
                if (!output.is_succeeded && output.msg != string.Empty)
                {
                    SetOrShowErrMsg(output.msg);
                }
            }

            RefreshMainGrid();
            SetFocusNewRow_OnGrid(mainView, dataSet.Tables[firstProcedureName], ashtai_gereeniiId, "full_id", true);
            LoadDetailData();
            UpdateButtonStates();
        }



        /// <summary>
        /// Used only in picker mode, because resultList exists only when paramList was given. It
        /// stores the focused full_id and whether anything was saved, then setting DialogResult to
        /// OK closes the modal form.
        /// </summary>
        void ConfirmSelection(object sender, ItemClickEventArgs e)
        {
            string guid = string.Empty;
            try
            {
                guid = mainView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch { return; }

            resultList[0] = guid;
            resultList[1] = IsDBChanged;
            this.DialogResult = DialogResult.OK;
        }

        void CancelDialog(object sender, ItemClickEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Writes the perished log for the document inside the caller's transaction. On an
        /// SqlException it rolls back the transaction and returns false, so the caller must not
        /// commit afterwards.
        /// </summary>
        bool ExecuteOfDbDelete(SqlTransaction Trans, string ashtai_gereeniiId)
        {
            SqlCommand cm = new SqlCommand("exec [dbo].[sp_Mebarimt_Movement_perished_log]" +
                                                        "@full_id = @full_id," +
                                                        "@user_id = @user_id", Conn);
            cm.Parameters.Add("@full_id", System.Data.SqlDbType.NVarChar, 50).Value = ashtai_gereeniiId;
            cm.Parameters.Add("@user_id", System.Data.SqlDbType.Int).Value = UserID;
            cm.Transaction = Trans;
            try
            {
                cm.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                try
                {
                    Trans.Rollback();
                }
                catch { }
                SetOrShowErrMsg(StringLookup.bz(-69721397) + ex.Message);
                return false;
            }
            cm.Dispose();

            return true;
        }

        void EditRecordFromMenu(object sender, EventArgs e)
        {
            OpenEditDialog(null, null);
        }

        /// <summary>
        /// The menu delete does nothing unless isDeletable is true.
        /// </summary>
        void DeleteIfAllowed(object sender, EventArgs e)
        {
            if ((!isDeletable))
                return;

            DeleteSelectedRecord(null, null);
        }

        /// <summary>
        /// Shows the receipt for the focused document. A non-empty is_paid_show value sends true as
        /// the second argument to ShowPosMoveBarimt.
        /// </summary>
        void ShowBarimtReceipt(object sender, EventArgs e)
        {
            string ashtai_gereeniiId = string.Empty;

            try
            {
                ashtai_gereeniiId = mainView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch { return; }

            DataRow dr = mainView.GetFocusedDataRow();
            bool is_balance_changed = false;
            if (!NULL.Contains(dr["is_paid_show"]) && dr["is_paid_show"].ToString().Trim() != string.Empty)
            {
                is_balance_changed = true;
            }

            SharedActions.ShowPosMoveBarimt(ashtai_gereeniiId, is_balance_changed, false, -1);

        }
        /// <summary>
        /// Shows the receipt with the third argument set to true, leaving is_paid_show unchecked.
        /// </summary>
        void ShowCopyBarimtReceipt(object sender, EventArgs e)
        {
            string ashtai_gereeniiId = string.Empty;

            try
            {
                ashtai_gereeniiId = mainView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch { return; }

            SharedActions.ShowPosMoveBarimt(ashtai_gereeniiId, false, true, -1);
        }

        /// <summary>
        /// Prints one bank slip for each row that sp_get_rec_prefix_data returns for the document,
        /// using that row's epos_id. Paper width 76 uses repBankTalon75 and 56 uses repBankTalon56;
        /// any other width prints nothing.
        /// </summary>
        void PrintBankTalon(object sender, EventArgs e)
        {
            string ashtai_gereeniiId = string.Empty;

            try
            {
                ashtai_gereeniiId = mainView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch { return; }

            DBRes.AddParam(new System.Data.SqlClient.SqlParameter("@full_id", System.Data.SqlDbType.NVarChar)).Value = ashtai_gereeniiId;
            DBRes.Fill(dataSet, "exec [dbo].[sp_get_rec_prefix_data]" +
                                                        "@full_id = @full_id", "tbl_Mebarimt_rec_prefix");
            foreach (DataRow row in dataSet.Tables["tbl_Mebarimt_rec_prefix"].Rows)
            {
                // Each if has no braces, so it controls only the single ShowPrint call that
                // follows it.
                if(DefaultSettings.PrinterPaperWidth == 76)
                ShowPrint(new PluginForms.repBankTalon75()
                {
                    Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight },
                    epos_id = Convert.ToInt32(row["epos_id"])
                });

                if (DefaultSettings.PrinterPaperWidth == 56)
                ShowPrint(new PluginForms.repBankTalon56()
                {
                    Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight },
                    epos_id = Convert.ToInt32(row["epos_id"])
                });
            }

        }
    }
}
