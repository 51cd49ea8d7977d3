/*
 * Loads, filters and acts on a grid of move documents shown in TenthBandedView. OnFormLoad reads
 * permissions and settings, fills the store, employee and device lookups and sets the date ranges,
 * then clears isLoading so OnFocusedRowChanged_B starts reacting. ApplyParameters then applies the
 * values passed in paramList and the role rules, and loads the grids. When paramList is non-empty
 * the form acts as a picker: a double-click runs SelectAndClose, which stores the focused full_id
 * and IsDBChanged in resultList and closes with OK. Edits go through a modal Manage dialog, and
 * deletes run stored procedures in a transaction on Conn; after any change the grid is refreshed
 * through ReloadMainGrid, LoadDetailGrid and UpdateButtonStates.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using DevExpress.Data;

namespace Pos_Move
{
    public partial class PMain : PluginInterface.FormPlugin
    {
        /// <summary>
        /// Sets up filters and the permission-dependent layout. isLoading is cleared only at the
        /// very end, so focus changes raised while the lookups and grids are being filled do not
        /// trigger detail loads.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            SetPermissionVars();

            barimtCopyMenuItem.Visible = false;

            // Asks the procedure about this form's namespace and the current user. Only a
            // first-row, first-column value that is true switches to the read-only layout; an
            // empty result or a value matched by NULL.Contains keeps the full layout.
            DBRes.AddParam(new SqlParameter("@form_namespace", SqlDbType.NVarChar, 100)).Value = GetType().Namespace;
            DBRes.AddParam(new SqlParameter("@active_user_id", SqlDbType.Int)).Value = UserID;
            DBRes.Fill(dataSet, "details.get_move_permission_filter_by_namespace @form_namespace,@active_user_id", "perms");
            if (dataSet.Tables["perms"].Rows.Count > 0 && !NULL.Contains(dataSet.Tables["perms"].Rows[0][0])
                && Convert.ToBoolean(dataSet.Tables["perms"].Rows[0][0]))
            {
                // read only
                TenthBandedView.OptionsView.ShowFooter = false;
                TenthBandedView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
                TenthBandedView.OptionsSelection.MultiSelect = false;
                excelButton.Enabled = false;
                dayTotalsButton.Enabled = false;
                secondRefreshButton.Enabled = false;
                fourthRefreshButton.Enabled = false;
                fifthRefreshButton.Enabled = false;
                NinthCheckItem.Enabled = false;
                thirdRefreshButton.Enabled = false;
                panelRefreshButton.Enabled = false;
            }

            // is_locked stays hidden in the grid but is still read by EditItem to decide whether
            // the focused document is locked.
            TenthBandedView.Columns["is_locked"].Visible = false;

            // The main range defaults to today only, and the second pair copies it so both ranges
            // start equal.
            DateToEditItem.EditValue = DateTime.Now;
            DateFromEditItem.EditValue = DateTime.Now;
            SecondDateFromEditItem.EditValue = DateFromEditItem.EditValue;
            SecondDateToEditItem.EditValue = DateToEditItem.EditValue;

            SixthDateEditItem.EditValue = DateTime.Now;
            SixthDateToEditItem.EditValue = DateTime.Now;

            SeventhDateFromEditItem.EditValue = DateTime.Now.AddMonths(-3);
            SeventhDateToEditItem.EditValue = DateTime.Now;

            NinthDateFromEditItem.EditValue = DateTime.Now.AddMonths(-3);
            NinthDateToEditItem.EditValue = DateTime.Now;

            // Both filter panels start three months back and end today.
            StartDateEdit.EditValue = DateTime.Now.AddMonths(-3);
            EndDateEdit.EditValue = DateTime.Now;

            StartDateEdit2.EditValue = DateTime.Now.AddMonths(-3);
            EndDateEdit2.EditValue = DateTime.Now;

            // Both columns hold the same code, so the lookup shows and stores the same text.
            // "count" is the default, and ApplyParameters resets to it again.
            DataTable types = new DataTable();
            types.Columns.Add("type_id", typeof(string));
            types.Columns.Add("type_code", typeof(string));
            types.Rows.Add(new object[] { "count", "count" });//0
            types.Rows.Add(new object[] { "sale", "sale" });//1
            types.Rows.Add(new object[] { "sale_return", "sale_return" });//2
            FilterLookUpEdit3.DataSource = types;
            FilterLookUpEditItem3.EditValue = "count";

            // One DataTable instance feeds all four store lookups below, so they share the same
            // rows.
            DBRes.Fill(dataSet, "SELECT * FROM Store_INFO WHERE is_active='1'  ORDER BY is_warehouse DESC,[index] ASC,name", storeTableName);
            NinthLookUpEdit.DataSource = dataSet.Tables[storeTableName];
            // If the active warehouse is not among the active stores, the store filter falls back
            // to -1. For example, active_warehouse_id 5 with no row where store_id=5 gives -1.
            if (dataSet.Tables[storeTableName].Select("store_id=" + DefaultSettings.active_warehouse_id.ToString()).Length > 0)
            {
                NinthLookUpEditItem.EditValue = DefaultSettings.active_warehouse_id;
            }
            else
            {
                NinthLookUpEditItem.EditValue = -1;
            }

            TenthLookUpEdit.DataSource = dataSet.Tables[storeTableName];
            // TenthLookUpEditItem and FilterLookUp follow the Ninth choice, so they start on the
            // same store; SecondFilterLookUp starts at -1 instead.
            TenthLookUpEditItem.EditValue = NinthLookUpEditItem.EditValue;

            FilterLookUp.Properties.DataSource = dataSet.Tables[storeTableName];
            FilterLookUp.EditValue = NinthLookUpEditItem.EditValue;

            SecondFilterLookUp.Properties.DataSource = dataSet.Tables[storeTableName];
            SecondFilterLookUp.EditValue = -1;

            // Both employee filters share this table and start at -1.
            DBRes.Fill(dataSet, "SELECT emp,emp_id FROM DB_EMP_ID_VS_EMP_NAME WHERE is_active='1'  ORDER BY [order],[emp_ord],[emp_id]", employeeTableName);
            FilterLookUpEdit.DataSource = dataSet.Tables[employeeTableName];
            FilterLookUpEditItem.EditValue = -1;

            FilterLookUpEdit2.DataSource = dataSet.Tables[employeeTableName];
            FilterLookUpEditItem2.EditValue = -1;

            // The bill_number column is shown on both views only when the company_id=-1 row holds
            // a true value. A missing row or an empty value hides it.
            DBRes.Fill(dataSet, "select value from MAIN_SETTINGS where name='enable_bill_no' and company_id=-1", "ds");
            if (dataSet.Tables["ds"].Rows.Count > 0 && !NULL.Contains(dataSet.Tables["ds"].Rows[0][0])
                && Convert.ToBoolean(dataSet.Tables["ds"].Rows[0][0]))
            {
                TenthBandedView.Columns["bill_number"].Visible = true;
                FourthBandedView.Columns["bill_number"].Visible = true;
            }
            else
            {
                TenthBandedView.Columns["bill_number"].Visible = false;
                FourthBandedView.Columns["bill_number"].Visible = false;
            }

            EighthLookUpEditItem.EditValue = "ASC";

            DBRes.Fill(dataSet, "com.get_com_move_filter_device_id", "ds_device");
            SixthLookUpEdit.DataSource = dataSet.Tables["ds_device"];
            // With no device row for the active warehouse, the user is told and the device
            // filter is left empty; the rest of the load still runs.
            if (dataSet.Tables["ds_device"].Select("store_id=" + DefaultSettings.active_warehouse_id.ToString()).Length > 0)
            {
                SixthLookUpEditItem.EditValue = DefaultSettings.active_warehouse_id;
            }
            else
            {
                SetOrShowErrMsg("Идэвхтэй агуулахын тохиргоо олдсонгүй");
            }

            SixthComboBoxItem.EditValue = "100";

            // Picker mode: the select and close buttons are shown and the day totals and
            // SecondCheckItem are hidden. resultList starts as an empty id and false, and
            // SelectAndClose fills it in.
            if (paramList != null && paramList.Length != 0)
            {
                selectButton.Visibility = BarItemVisibility.Always;
                closeButton.Visibility = BarItemVisibility.Always;
                dayTotalsButton.Visibility = BarItemVisibility.Never;
                SecondCheckItem.Visibility = BarItemVisibility.Never;
                resultList = new object[2] { string.Empty, false };
            }

            // An empty ds_result table is added here. DataSet.Tables.Add throws on a duplicate
            // name, so this step relies on OnFormLoad running once per form.
            DataTable into_ds = new DataTable("ds_result");
            into_ds.Columns.Add("doc_date", typeof(DateTime));
            into_ds.Columns.Add("doc_no", typeof(string));
            into_ds.Columns.Add("doc_no_2", typeof(string));
            dataSet.Tables.Add(into_ds);

            // Without cost rights, every cost column and band listed here is hidden across the
            // views.
            if (!is_can_see_cost)
            {
                FilterGridBand11.Visible = false;

                SeventhGridView.Columns["value_debit"].Visible = false;
                SeventhGridView.Columns["value_credit"].Visible = false;
                SeventhGridView.Columns["value_diff"].Visible = false;

                NinthBandedView.Columns["value_debit"].Visible = false;
                NinthBandedView.Columns["value_credit"].Visible = false;
                NinthBandedView.Columns["value_diff"].Visible = false;

                FifthGridView.Columns["value_debit"].Visible = false;
                FifthGridView.Columns["value_credit"].Visible = false;

                TenthGridBand03.Visible = false;
                FilterGridBand19.Visible = false;
                TwelfthGridBand05.Visible = false;
            }

            // Outside an OF database, the OF id and document number columns, the module menu and
            // the VAT and EMD file menu items are hidden or disabled.
            if (!DefaultSettings.is_OF_DB)
            {
                FilterGridBand10.Visible = false;
                moduleMenuItem.Enabled = false;
                TenthBandedView.Columns["of_full_id"].Visible = false;
                vatFileMenuItem.Visible = false;
                emdFileMenuItem.Visible = false;
                TwelfthBandedView.Columns["of_doc_number"].Visible = false;
            }

            // These two bands are hidden in every case.
            FilterGridBand02.Visible = false;
            FilterGridBand04.Visible = false;

            // tataltButton is only ever switched to visible here; without is_no_hasah_strict it
            // keeps its designer visibility.
            if (DefaultSettings.is_no_hasah_strict)
            {
                tataltButton.Visibility = BarItemVisibility.Always;
            }

            isLoading = false;
        }

        /// <summary>
        /// Applies values from paramList, then the role rules, then loads the grids. paramList[0]
        /// is a document full_id: its doc_date narrows the range, and the row is focused after the
        /// reload. With more than four entries, items 1 to 4 set the employee filter, the from and
        /// to dates and the edit flags. Because they are applied later, those dates override the
        /// document's date.
        /// </summary>
        private void ApplyParameters(object sender, EventArgs e)
        {
            string sel_id_att_frst = string.Empty;
            if (paramList != null && paramList.Length != 0)
            {
                if (!NULL.Contains(paramList[0]))
                {
                    sel_id_att_frst = paramList[0].ToString();

                    DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 200)).Value = sel_id_att_frst;
                    // If no document matches, the dates keep the values set in OnFormLoad.
                    DBRes.Fill(dataSet, "SELECT doc_date FROM doc_move_into where full_id=@full_id", "perms");
                    if (dataSet.Tables["perms"].Rows.Count > 0)
                    {
                        DateFromEditItem.EditValue = dataSet.Tables["perms"].Rows[0]["doc_date"];
                        DateToEditItem.EditValue = dataSet.Tables["perms"].Rows[0]["doc_date"];
                    }

                }

                if (paramList.Length > 4)
                {
                    if (!NULL.Contains(paramList[1]))
                    {
                        FilterLookUpEditItem2.EditValue = paramList[1];
                    }
                    if (!NULL.Contains(paramList[2]))
                    {
                        DateFromEditItem.EditValue = paramList[2];
                    }
                    if (!NULL.Contains(paramList[3]))
                    {
                        DateToEditItem.EditValue = paramList[3];
                    }
                    if (!NULL.Contains(paramList[4]))
                    {
                        // One value sets both flags, so true both enables editing and turns on the
                        // insert-only mode that AddNewItem reads.
                        isEditable = Convert.ToBoolean(paramList[4]);
                        is_only_can_insert = Convert.ToBoolean(paramList[4]);
                    }
                }
            }

            // The type filter is reset to count and hidden. It reappears only when the active
            // store row is a warehouse and the user holds one of the three roles. A warehouse user
            // with another role gets "sale" instead, and a non-warehouse store keeps "count"
            // hidden.
            FilterLookUpEditItem3.EditValue = "count";

            if (FilterLookUpEditItem3.Visibility != BarItemVisibility.Never)
            {
                FilterLookUpEditItem3.Visibility = BarItemVisibility.Never;
            }

            DataRow[] fltrstrrws = dataSet.Tables[storeTableName].Select("store_id=" + DefaultSettings.active_warehouse_id.ToString());
            if (fltrstrrws.Length > 0 && !NULL.Contains(fltrstrrws[0]["is_warehouse"])
                && Convert.ToBoolean(fltrstrrws[0]["is_warehouse"]))
            {
                if (UserRole.Contains("storekeeper") || UserRole.Contains("developer") || UserRole.Contains("district_admin"))
                {
                    FilterLookUpEditItem3.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    FilterLookUpEditItem3.EditValue = "sale";
                }
            }

            // Salesman and sls_manager users see band 14 only when the form is editable.
            if (!isEditable)
            {
                if (UserRole.Contains("salesman") || UserRole.Contains("sls_manager"))
                {
                    FilterGridBand14.Visible = false;
                }
            }

            // The reload comes first so the row exists for SetFocusNewRow_OnGrid. Columns, details
            // and buttons then follow the focused row.
            ReloadMainGrid();
            if (sel_id_att_frst != string.Empty)
            {
                SetFocusNewRow_OnGrid(TenthBandedView, dataSet.Tables[firstProcedure], sel_id_att_frst, "full_id", true);
            }
            ConfigureGridColumns();
            LoadDetailGrid();
            UpdateButtonStates();
        }

        /// <summary>
        /// Only clicks that _MouseCheck accepts for TenthBandedView act. In picker mode a
        /// double-click selects and closes; otherwise it opens the editor.
        /// </summary>
        private void OnGridMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!PluginInterface._static._MouseCheck(e, TenthBandedView))
            {
                return;
            }

            if (paramList != null && paramList.Length != 0)
            {
                SelectAndClose(null, null);
                return;
            }

            EditItem(null, null);
        }

        /// <summary>
        /// Escape cancels the form. Ctrl+C or Ctrl+Insert copies the text of the selected cells
        /// when no cell is being edited, and marks the key handled so the grid's own copy does not
        /// run.
        /// </summary>
        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            GridView gridView = sender as GridView;
            if (e.Control)
            {
                if ((e.KeyCode == Keys.C) || (e.KeyCode == Keys.Insert))
                {
                    if (!gridView.IsEditing)
                    {
                        Clipboard.SetDataObject(GetSelectedCellsText(gridView));
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Focus changes during OnFormLoad are ignored; after it, each change reloads details and
        /// button states.
        /// </summary>
        private void OnFocusedRowChanged_B(object sender, FocusedRowChangedEventArgs e)
        {
            if (isLoading)
            {
                return;
            }

            LoadDetailGrid();
            UpdateButtonStates();
        }

        private void CalculateCustomSummary_B(object sender, CustomSummaryEventArgs e)
        {
            // The summary item's Tag chooses the summary, and only tag 0 is computed here.
            // ratioDebitTotal and ratioCreditTotal are fields reset at Start, and empty cells add
            // nothing to them.
            int t = Convert.ToInt32((e.Item as GridSummaryItem).Tag);
            GridView view = sender as GridView;

            if (e.SummaryProcess == CustomSummaryProcess.Start)
            {
                ratioDebitTotal = 0;
                ratioCreditTotal = 0;
            }
            if (e.SummaryProcess == CustomSummaryProcess.Calculate && t == 0)
            {
                if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, "value_debit")))
                {
                    ratioDebitTotal += Convert.ToDouble(view.GetRowCellValue(e.RowHandle, "value_debit"));
                }
                if (!NULL.Contains(view.GetRowCellValue(e.RowHandle, "value_credit")))
                {
                    ratioCreditTotal += Convert.ToDouble(view.GetRowCellValue(e.RowHandle, "value_credit"));
                }
            }
            // The Finalize step reports credit as a percentage of debit, using the totals gathered
            // in Calculate for summary items tagged 0. For example, debit 200 and credit 50 give
            // 25. When the debit total is 0, TotalValue is left unset.
            if (e.SummaryProcess == CustomSummaryProcess.Finalize && t == 0 && ratioDebitTotal != 0)
            {
                e.TotalValue = (ratioCreditTotal / ratioDebitTotal) * 100;
            }
        }

        /// <summary>
        /// new_device is shown only when the store chosen in NinthLookUpEditItem is a warehouse. A
        /// null choice, or -1 with no matching row, hides it.
        /// </summary>
        private void UpdateColumnVisibility_B(object sender, EventArgs e)
        {
            bool is_warehouse = false;
            if (!NULL.Contains(NinthLookUpEditItem.EditValue))
            {
                DataRow[] rws = dataSet.Tables[storeTableName].Select("store_id=" + NinthLookUpEditItem.EditValue.ToString());
                if (rws.Length > 0 && !NULL.Contains(rws[0]["is_warehouse"]))
                {
                    is_warehouse = Convert.ToBoolean(rws[0]["is_warehouse"]);
                }
            }
            TenthBandedView.Columns["new_device"].Visible = is_warehouse;
        }

        /// <summary>
        /// In insert-only mode the new document gets isBatlah, isEditable and isDeletable even when
        /// the form itself lacks them. After a change, the grid reloads and focuses editor.full_id,
        /// the document just saved.
        /// </summary>
        private void AddNewItem(object sender, ItemClickEventArgs e)
        {
            Manage editor = new Manage();

            editor.Conn = this.Conn;

            editor.isBatlah = this.isBatlah || is_only_can_insert;
            editor.isEditable = this.isEditable || is_only_can_insert;
            editor.isDeletable = this.isEditable || is_only_can_insert;
            editor.is_only_can_insert = is_only_can_insert;

            editor.is_can_see_cost = is_can_see_cost;

            editor.ShowDialog();

            if (editor.IsDBChanged)
            {
                IsDBChanged = true;

                ReloadMainGrid();
                SetFocusNewRow_OnGrid(TenthBandedView, dataSet.Tables[firstProcedure], editor.full_id, "full_id", true);
                LoadDetailGrid();
                UpdateButtonStates();
            }

            // Disposed only after full_id and IsDBChanged have been read.
            editor.Dispose();
        }

        private void EditItem(object sender, ItemClickEventArgs e)
        {
            // With no focused row, the indexer throws and the method returns silently; the same
            // pattern guards the other row actions.
            string sel_id = string.Empty;
            try
            {
                sel_id = TenthBandedView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }


            // Any non-empty is_locked text counts as locked, and a lock clears all three rights
            // passed to the editor.
            bool is_doc_locked = false;
            if (TenthBandedView.GetFocusedDataRow()["is_locked"].ToString().Length > 0)
            {
                is_doc_locked = true;
            }
            Manage editor = new Manage();

            editor.full_id = sel_id;

            editor.Conn = this.Conn;

            editor.isBatlah = this.isBatlah && !is_doc_locked;
            editor.isEditable = this.isEditable && !is_doc_locked;
            editor.isDeletable = this.isEditable && !is_doc_locked;

            editor.is_can_repair_others = is_can_repair_others;
            editor.is_can_see_cost = is_can_see_cost;

            // With this setting, a row that has an ebarimt_id becomes editable and deletable,
            // overriding both the lock and the form's rights.
            if (DefaultSettings.IsJorBarigchCanEditTsahim)
            {
                if (TenthBandedView.GetFocusedDataRow()["ebarimt_id"].ToString().Length > 0)
                {
                    editor.isEditable = true;
                    editor.isDeletable = true;
                }
            }

            editor.ShowDialog();

            if (editor.IsDBChanged)
            {
                IsDBChanged = true;

                ReloadMainGrid();
                LoadDetailGrid();
                UpdateButtonStates();
            }

            editor.Dispose();
        }

        private void DeleteItem(object sender, ItemClickEventArgs e)
        {
            // Steps in order: read the ids, refuse count rows, confirm, confirm again for sent
            // receipts, return the VAT receipt, then delete in a transaction, commit, update the
            // cart and reload.
            string id_in = string.Empty;
            try
            {
                id_in = TenthBandedView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }

            int cart_id = -1;
            try
            {
                // cart_id stays -1 when the column is empty or cannot be converted, and the cart
                // step is then skipped.
                cart_id = Convert.ToInt32(TenthBandedView.GetFocusedDataRow()["cart_id"]);
            }
            catch
            {
                cart_id = -1;
            }

            // The comparison is lower-cased, so "Count" or "COUNT" rows are refused as well.
            if (TenthBandedView.GetFocusedDataRow()["action_type"].ToString().ToLower() == "count")
            {
                SetOrShowErrMsg("Тооллогын бичилтийг устгах боломжгүй");
                return;
            }

            if (System.Windows.Forms.MessageBox.Show("Устгахдаа итгэлтэй байна уу", "Анхааруулга", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            // A second confirmation is asked only when all three ebarimt fields are filled and
            // nd_username is configured.
            if ((!NULL.Contains(TenthBandedView.GetFocusedDataRow()["ebarimt_msg"])) && (!NULL.Contains(TenthBandedView.GetFocusedDataRow()["ebarimt_id"])) && (!NULL.Contains(TenthBandedView.GetFocusedDataRow()["ebarimt_number"])) && DefaultSettings.nd_username.Length > 0 )
            {
                if (System.Windows.Forms.MessageBox.Show("Тухайн бичилт нэхэмжлэх дээр авагдсан баримт сүлжээ рүү илгээгдсэн байна. Устгах уу?", "Анхааруулга", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
            }

            // With VAT on, a row that has an ebarimt_msg but a null or blank ebarimt_id is
            // returned through ReturnBill first. A failure only shows the message, and the delete
            // still goes ahead.
            if (DefaultSettings.is_enable_VAT)
            {
                if ((!NULL.Contains(TenthBandedView.GetFocusedDataRow()["ebarimt_msg"])))
                {
                    if ((NULL.Contains(TenthBandedView.GetFocusedDataRow()["ebarimt_id"])) || (TenthBandedView.GetFocusedDataRow()["ebarimt_id"].ToString().Trim() == string.Empty))
                    {
                        EBarimt_Staffs.VAT_Common_Output action_1 = EBarimt_Staffs.Actions.ReturnBill(id_in, this.Conn, null);
                        if (!action_1.is_succeeded)
                        {
                            SetOrShowErrMsg("НӨАТ-ын баримт ХӨГДӨЛТ болгоход алдаа гарлаа.\r\n" + action_1.msg);
                        }
                    }
                }
            }

            // The verify step and delete_move share this transaction, so a failed delete also
            // undoes the verify. RunTransactionStatement rolls back on its own failure, so here
            // the method only returns.
            SqlTransaction transaction_in = Conn.BeginTransaction();


            if (DefaultSettings.is_OF_DB)
            {
                if (!RunTransactionStatement(transaction_in, id_in))
                {
                    return;
                }
            }

            SqlCommand cmd_ins = new SqlCommand("details.delete_move @f_id_det,@user_id,@comment", this.Conn);
            cmd_ins.Transaction = transaction_in;
            cmd_ins.Parameters.Add("@f_id_det", SqlDbType.NVarChar, 200).Value = id_in;
            cmd_ins.Parameters.Add("@user_id", SqlDbType.Int).Value = UserID;
            // The comment records the host name, local_macAddress and a fixed network id of -1.
            cmd_ins.Parameters.Add("@comment", SqlDbType.NVarChar, 500).Value = "HOST:" + SystemInformation.ComputerName + " ,LOCAL ID:" + local_macAddress + " ,NETWRK ID:-1";


            try
            {
                cmd_ins.ExecuteNonQuery();
            }
            catch (SqlException eu1)
            {
                try
                {
                    transaction_in.Rollback();
                }
                catch { }
                SetOrShowErrMsg("Устгалт хийхэд алдаа гарлаа." + eu1.Message);
                return;
            }
            cmd_ins.Dispose();

            // Commit happens only after delete_move succeeded. The cart update runs afterwards,
            // outside the transaction, so a cart failure does not undo the delete.
            transaction_in.Commit();
            IsDBChanged = true;

            if (cart_id != -1)
            {
                Common_Output action_1 = PluginForms.SharedActions.CheckAndUpdateCartBosgo(cart_id, this.Conn);

                if (!action_1.is_succeeded)
                {
                    // A failed cart update with an empty message stays silent.
                    if (action_1.msg != string.Empty)
                    {
                        SetOrShowErrMsg(action_1.msg);
                    }
                }
            }

            ReloadMainGrid();
            LoadDetailGrid();
            UpdateButtonStates();
        }

        /// <summary>
        /// Same flow as DeleteItem but through delete_move_or. It has no count check, no receipt or
        /// VAT steps and no OF verify step, and after the reload it refocuses the same full_id.
        /// </summary>
        private void CancelItem(object sender, ItemClickEventArgs e)
        {
            string id_in = string.Empty;
            try
            {
                id_in = TenthBandedView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }

            int cart_id = -1;
            try
            {
                cart_id = Convert.ToInt32(TenthBandedView.GetFocusedDataRow()["cart_id"]);
            }
            catch
            {
                cart_id = -1;
            }

            if (System.Windows.Forms.MessageBox.Show("Зөвхөн реплекэйтаар хамт явдаг ДБ-уудад ашиглана! \n\r Хөгдөлтгүй устгахдаа итгэлтэй байна уу?", "Анхааруулга", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            SqlTransaction transaction_in = Conn.BeginTransaction();
            SqlCommand cmd_ins = new SqlCommand("details.delete_move_or @f_id_det,@user_id,@comment", this.Conn);
            cmd_ins.Transaction = transaction_in;
            cmd_ins.Parameters.Add("@f_id_det", SqlDbType.NVarChar, 200).Value = id_in;
            cmd_ins.Parameters.Add("@user_id", SqlDbType.Int).Value = UserID;
            cmd_ins.Parameters.Add("@comment", SqlDbType.NVarChar, 500).Value = "HOST:" + SystemInformation.ComputerName + " ,LOCAL ID:" + local_macAddress + " ,NETWRK ID:-1";


            try
            {
                cmd_ins.ExecuteNonQuery();
            }
            catch (Exception eu1)
            {
                try
                {
                    transaction_in.Rollback();
                }
                catch { }
                SetOrShowErrMsg("Устгалт хийхэд алдаа гарлаа." + eu1.Message);
                return;
            }
            cmd_ins.Dispose();

            transaction_in.Commit();
            IsDBChanged = true;

            if (cart_id != -1)
            {
                Common_Output action_1 = PluginForms.SharedActions.CheckAndUpdateCartBosgo(cart_id, this.Conn);

                if (!action_1.is_succeeded)
                {
                    if (action_1.msg != string.Empty)
                    {
                        SetOrShowErrMsg(action_1.msg);
                    }
                }
            }

            ReloadMainGrid();
            SetFocusNewRow_OnGrid(TenthBandedView, dataSet.Tables[firstProcedure], id_in, "full_id", true);
            LoadDetailGrid();
            UpdateButtonStates();
        }

        /// <summary>
        /// Reached from OnGridMouseDoubleClick only when paramList is non-empty, which is when
        /// OnFormLoad creates resultList. With no focused row it returns without closing.
        /// </summary>
        private void SelectAndClose(object sender, ItemClickEventArgs e)
        {
            string sel_id = string.Empty;
            try
            {
                sel_id = TenthBandedView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }

            resultList[0] = sel_id;
            resultList[1] = IsDBChanged;

            // Setting DialogResult on a modal form closes it with this result.
            DialogResult = DialogResult.OK;
        }

        private void CloseWithCancel(object sender, ItemClickEventArgs e)//cancel
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs the verify procedure inside the caller's transaction. On SqlException it rolls that
        /// transaction back, shows the message and returns false, so the caller must stop without
        /// committing.
        /// </summary>
        private bool RunTransactionStatement(SqlTransaction t_in, string doc_id_in)
        {
            SqlCommand cmd_ins = new SqlCommand("phrase.delete_verify_bill_in @f_id_det,@user_id", Conn);

            cmd_ins.Parameters.Add("@f_id_det", SqlDbType.NVarChar, 50).Value = doc_id_in;
            cmd_ins.Parameters.Add("@user_id", SqlDbType.Int).Value = UserID;

            cmd_ins.Transaction = t_in;
            try
            {
                cmd_ins.ExecuteNonQuery();
            }
            catch (SqlException ex_1)
            {
                try
                {
                    t_in.Rollback();
                }
                catch { }
                SetOrShowErrMsg("Устгахад алдаа гарлаа." + ex_1.Message);
                return false;
            }
            cmd_ins.Dispose();
            return true;
        }

        /// <summary>
        /// Opens the editor directly, even in picker mode, unlike the double-click path.
        /// </summary>
        private void EditItemFromMenu(object sender, EventArgs e)
        {
            EditItem(null, null);
        }

        /// <summary>
        /// DeleteItem does not check isDeletable itself, so this handler is where the flag gates
        /// it.
        /// </summary>
        private void OnDeleteClick(object sender, EventArgs e)
        {
            if (isDeletable)
            {
                DeleteItem(null, null);
            }
        }

        private void ShowBarimt(object sender, EventArgs e)
        {
            string sel_id_in = string.Empty;
            try
            {
                sel_id_in = TenthBandedView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }
            DataRow sel_row = TenthBandedView.GetFocusedDataRow();
            bool no_mvat_in = false;
            // no_mvat_in becomes true when ebarimt_answer has non-blank text, and is passed as the
            // second argument.
            if (!(NULL.Contains(sel_row["ebarimt_answer"])) 
                && sel_row["ebarimt_answer"].ToString().Trim() != string.Empty )
            {
                no_mvat_in = true;
            }

            PluginForms.SharedActions.ShowPosMoveBarimt(sel_id_in, no_mvat_in, false, -1);
        }

        private void ShowBarimtCopy(object sender, EventArgs e)
        {
            string sel_id_in = string.Empty;
            try
            {
                sel_id_in = TenthBandedView.GetFocusedDataRow()["full_id"].ToString();
            }
            catch
            {
                return;
            }

            // The copy view always passes false for the second argument and true for the third,
            // whatever the row holds.
            PluginForms.SharedActions.ShowPosMoveBarimt(sel_id_in, false, true, -1);
        }
    }
}
