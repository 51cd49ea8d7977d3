/*
 * Fills the Manage form when it opens. OnFormLoad reads the caller's parameters, sets icons,
 * lookup SQL and grid events, and covers the form with a loading panel; PopulateForm then loads
 * data and fills the controls. full_id is the shared key: each loader passes it as @pos_id and
 * writes its result into a named table of the shared dataSet, and the grids and lookups are bound
 * to those tables. An empty full_id starts a new document and may first run one command per row of
 * a handed-over table. Otherwise the stored header row is copied into the controls and the detail,
 * lookup, header-field and summary tables are loaded. Both paths end by setting up the ArchiveNo
 * grid columns, hiding the cost bands when needed and removing the loading panel.
 */
using System;
using System.Windows.Forms;
using PluginInterface;
using DevExpress.XtraEditors;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using System.Data.SqlClient;
using DevExpress.XtraBars;

namespace Pos_Move
{ 
    public partial class Manage : FormPlugin
    {
        /// <summary>
        /// The item list is loaded by document id and stored in the dataset under the name held in
        /// itemsTableName.
        /// </summary>
        private void BindItemSource()
        {
            // Adds @pos_id to DBRes just before the Fill call, so the procedure runs for the
            // current full_id; itemsGrid is then bound to the table filled under itemsTableName.
            DBRes.AddParam(new SqlParameter("@pos_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(dataSet, "sp_pos_move_nd_surgalt_list", itemsTableName);
            itemsGrid.DataSource = dataSet.Tables[itemsTableName];
        }

        /// <summary>
        /// Commits any value still open in a gvNDJor cell editor before the table behind that grid
        /// is reloaded. It then fills ndJorTableName from sp_pos_move_head_grid_list and rebinds
        /// ndJorGrid. PopulateForm calls it only when a receipt number was loaded.
        /// </summary>
        private void BindDetailSource()
        {
            gvNDJor.PostEditor();
            DBRes.AddParam(new SqlParameter("@pos_id", SqlDbType.VarChar, 20)).Value = full_id;
            DBRes.Fill(dataSet, "sp_pos_move_head_grid_list", ndJorTableName, CommandType.StoredProcedure);
            ndJorGrid.DataSource = dataSet.Tables[ndJorTableName];
        }

        /// <summary>
        /// Loads the shop list for full_id into detailTableName and makes it the rows of the
        /// repoLookUpItem editor. On the edit path it runs just before BindDetailSource.
        /// </summary>
        private void BindLookUpSource()
        {
            DBRes.AddParam(new SqlParameter("@pos_id", SqlDbType.VarChar, 20)).Value = full_id;
            DBRes.Fill(dataSet, "sp_pos_move_shop_list", detailTableName, CommandType.StoredProcedure);
            repoLookUpItem.DataSource = dataSet.Tables[detailTableName];
        }

        /// <summary>
        /// Copies the first row of slt_pos_move_technic_head2 for full_id into header editors. When
        /// no row comes back, every editor keeps its current value.
        /// </summary>
        private void LoadHeaderFields()
        {
            DBRes.AddParam(new SqlParameter("@pos_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(dataSet, "slt_pos_move_technic_head2", "dt_technicheader");

            if (dataSet.Tables["dt_technicheader"].Rows.Count == 0)
            {
                return;
            }

            DataRow dr = dataSet.Tables["dt_technicheader"].Rows[0];
            tbJorNumber.EditValue = dr["JornalNumber"];
            // Each of these three editors shows a login and a full name, both trimmed and joined
            // with " - ". For example, "x1 " and " Name" give "x1 - Name".
            notesMemo.EditValue = dr["DEFUserLog"].ToString().Trim() + " - " + dr["DEFFullName"].ToString().Trim();
            faxEdit.EditValue = dr["SENDUserLog"].ToString().Trim() + " - " + dr["SENDFullName"].ToString().Trim();
            addressEdit.EditValue = dr["RESPUserLog"].ToString().Trim() + " - " + dr["RESPFullName"].ToString().Trim();
            // The remaining four values are shown as stored, without trimming or joining.
            contactEdit.EditValue = dr["PerDefUserLogin"];
            phoneEdit.EditValue = dr["PerSendUserLogin"];
            emailEdit.EditValue = dr["PerRespUserLogin"];
            cityEdit.EditValue = dr["PerRespUserLogin2"];
        }

        private void FillPosHeader(string commandText)
        {
            using (SqlDataAdapter sda = new SqlDataAdapter(commandText, Conn))
            {
                sda.SelectCommand.Parameters.Add("@pos_id", SqlDbType.NVarChar, 50).Value = full_id;
                sda.Fill(dataSet, "dt_posHeader");
            }
        }

        /// <summary>
        /// Loads sp_pos_move_nd_list_all for full_id into auditTableName and binds auditGrid. It is
        /// the last loader called on the edit path.
        /// </summary>
        private void BindSummarySource()
        {
            DBRes.AddParam(new SqlParameter("@pos_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(dataSet, "sp_pos_move_nd_list_all", auditTableName);
            auditGrid.DataSource = dataSet.Tables[auditTableName];
        }

        private void ConfigureGridColumns()
        {
            // First hides every column whose field name is longer than nine characters and starts
            // with ArchiveNo, such as ArchiveNo1 or ArchiveNo12. A column named exactly ArchiveNo
            // has nine characters and is left as it is. The length check keeps Substring(0, 9)
            // from throwing on shorter names.
            for (int i = 0; i < gvGrid.Columns.Count; i++)
            {
                if (gvGrid.Columns[i].FieldName.Length > 9)
                {
                    if (gvGrid.Columns[i].FieldName.Substring(0, 9) == "ArchiveNo")
                    {
                        gvGrid.Columns[i].Visible = false;
                    }
                }
            }

            // sp_pos_move_columns_get returns one row per archive column to show, with its caption
            // in name. An empty result hides the whole bandNotes band.
            DBRes.Fill(dataSet, "sp_pos_move_columns_get", "__sp.dt");

            if (dataSet.Tables["__sp.dt"].Rows.Count == 0)
            {
                bandNotes.Visible = false;
            }

            // Row i maps to column ArchiveNo(i+1). With three rows, ArchiveNo1 to ArchiveNo3 take
            // the three names as captions and visible indexes 0, 1 and 2, which shows them again
            // in that order. Higher-numbered columns stay hidden from the loop above.
            for (int i = 0; i < dataSet.Tables["__sp.dt"].Rows.Count; i++)
            {
                gvGrid.Columns["ArchiveNo" + (i + 1).ToString()].Caption = dataSet.Tables["__sp.dt"].Rows[i]["name"].ToString();
                gvGrid.Columns["ArchiveNo" + (i + 1).ToString()].VisibleIndex = i;
            }
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // baseDateTime is taken once here. PopulateForm later uses it as the default date and
            // as @EntryTime for every handed-over row, so all of them share one timestamp.
            baseDateTime = DateTime.Now;

            // resultList, the permission variables and full_id are set only when paramList has at
            // least one element. paramList[0] becomes full_id unless it is one of the values held
            // in NULL.
            if (paramList != null)
                if (paramList.Length > 0)
                {
                    resultList = new object[2] { -1, false };
                    SetPermissionVars();
                    if (!NULL.Contains(paramList[0]))
                    {
                        full_id = paramList[0].ToString();
                    }
                }

            // The loading panel is sized to the whole form and holds a centered label. For a
            // 400-pixel-high panel and a 23-pixel label, Top = (400 - 23) / 2 = 188 in integer
            // division. PopulateForm disposes the panel at its end.
            loadingPanel.BackColor = Color.LightGreen;
            loadingPanel.Left = 0;
            loadingPanel.Top = 0;
            loadingPanel.Width = this.Width;
            loadingPanel.Height = this.Height;
            Label label_2 = new Label();
            label_2.Text = "Ачааллаж байна. Түр хүлээнэ үү.";
            label_2.Parent = loadingPanel;
            label_2.Top = (loadingPanel.Height - label_2.Height) / 2;
            label_2.Left = (loadingPanel.Width - label_2.Width) / 2;
            loadingPanel.Parent = this;
            loadingPanel.BringToFront();

            // Images come from _static.rm by key and are cast to Image, so a key that yields an
            // object of another type throws InvalidCastException.
            createReceiptButton.Image = (Image)_static.rm.GetObject("next");
            printBillButton.Image = (Image)_static.rm.GetObject("delete");
            confirmButton.Image = (Image)_static.rm.GetObject("refresh");
            applyButton.Image = (Image)_static.rm.GetObject("save");

            linkReceiptLineItem.Glyph = (Image)_static.rm.GetObject("reMove");
            editLineItem.Glyph = (Image)_static.rm.GetObject("download2");
            importBatchItem.Glyph = (Image)_static.rm.GetObject("refresh");
            addLineItem.Glyph = (Image)_static.rm.GetObject("plussmall");
            deleteLineItem.Glyph = (Image)_static.rm.GetObject("deletesmall");

            barimtItem.Glyph = (Image)_static.rm.GetObject("sendbarimt");
            terminalVoidItem.Glyph = (Image)_static.rm.GetObject("refresh");

            slipPrintMenuItem.Image = (Image)_static.rm.GetObject("delete.gif");

            slipPrintItem.Glyph = (Image)_static.rm.GetObject("delete.gif");

            actionDropDown.Image = (Image)_static.rm.GetObject("delete.gif");
            invoiceA5Item.Glyph = (Image)_static.rm.GetObject("delete.gif");
            invoiceSmallItem.Glyph = (Image)_static.rm.GetObject("delete.gif");

            importExcelItem.Glyph = (Image)_static.rm.GetObject("delete.gif");

            paperSizeItem.Glyph = (Image)_static.rm.GetObject("delete.gif");

            bteFromWH._moduleName = "Order_Entary";
            // The source-warehouse picker lists the distinct warehouses of invoices whose lines
            // sit in warehouses linked to the current UserID. The name falls back to a fixed
            // placeholder when short_name is null, _sViewValue selects the name column for
            // display, and ClearTopMost handles the picker's _topmost event.
            bteFromWH._sSQL = @"select distinct h.WHID as id, isnull(wh.short_name,'[ Сонгоогүй ]') as name FROM link_user_warehouse AS role LEFT OUTER JOIN tbl_Order_Entary_Invoice_Line AS l ON role.WHID = l.WHID LEFT OUTER JOIN tbl_Order_Entary_Invoice  AS h ON l.InvoiceID = h.InvoiceID LEFT OUTER JOIN tbl_warehouse as wh on h.WHID = wh.id WHERE (role.userid = " + UserID.ToString() + ")  ";
            bteFromWH._sViewValue = "name";
            bteFromWH._topmost += new _btnEdit.topmost(ClearTopMost);

            // gvGrid and auditGridView share the same cell-style and copy-key handlers.
            gvGrid.RowCellStyle += new RowCellStyleEventHandler(HighlightSelectedCell);
            gvGrid.KeyDown += new KeyEventHandler(HandleCopyShortcut);

            auditGridView.RowCellStyle += new RowCellStyleEventHandler(HighlightSelectedCell);
            auditGridView.KeyDown += new KeyEventHandler(HandleCopyShortcut);
            tabPageItems.PageVisible = false;
        }

        private void PopulateForm(object sender, EventArgs e)
        {
            // Data is loaded through ShowLoading with LoadData_from_DB before three lookups are
            // bound to dataSet tables by name.
            ShowLoading(new FLoadingForm.TheProcess(LoadData_from_DB), "Ачааллаж байна. Түр хүлээнэ үү.");

            lookUpSupplier.Properties.DataSource = dataSet.Tables[supplierTableName];
            contactPersonLookUp.Properties.DataSource = dataSet.Tables[contactPersonTableName];
            lueCart.Properties.DataSource = dataSet.Tables[cartListTableName];

            // The period, cash, journal, bank, browse, credit and end-date controls are hidden
            // unless is_OF_DB is set. The edit path likewise fills CashLookup, CreditLookup and
            // deDateEndAU only in that case.
            if (!DefaultSettings.is_OF_DB)
            {
                periodLabel.Visible = false;
                CashLookup.Visible = false;
                jorLabel.Visible = false;
                BankLookup.Visible = false;
                browseLabel.Visible = false;
                CreditLookup.Visible = false;
                endDateLabel.Visible = false;
                deDateEndAU.Visible = false;
            }

            // An empty full_id takes the new-document path. Any other value loads the stored
            // document for editing.
            if (full_id == string.Empty)
            {
                this.Text = "Поз Шилжүүлэг";
                deDate.EditValue = baseDateTime;
                int fromWarehouseId = -1;

                if (paramList != null)
                    if (paramList.Length > 5 && !NULL.Contains(paramList[1]) && !NULL.Contains(paramList[2]) && !NULL.Contains(paramList[3]) && !NULL.Contains(paramList[4]) && !NULL.Contains(paramList[5]))
                    {
                        // A handed-over source warehouse and a last detail index of -1 or more mark the
                        // form as opened from another screen; both keep -1 when nothing is handed
                        // over.
                        fromWarehouseId = Convert.ToInt32(paramList[1]);
                        // paramList[1] and paramList[2] must convert to Int32 and paramList[5]
                        // must be a DataTable, or the conversion or cast throws.
                        lastDetailIndex = Convert.ToInt32(paramList[2]);
                        nameEdit.EditValue = paramList[3].ToString();
                        lookUpSupplier.EditValue = paramList[4];

                        var dataSource = (DataTable)paramList[5];

                        // One command object is reused for every handed-over row. Its parameters
                        // are cleared and rebuilt from the row each time, then it is executed.
                        SqlCommand cmd = new SqlCommand("select top 1 * from tbl_OF_invoice_head_Entry  head LEFT OUTER JOIN tbl_OF_Invoice_line_detail_Entry  line on head.ID = line.ParentID", Conn);

                        foreach (DataRow drCurrent in dataSource.Rows)
                        {
                            cmd.Parameters.Clear();

                            // @pos_id is always DBNull here, and @ModifyUser-style values come
                            // straight from each row's columns.
                            cmd.Parameters.Add("@pos_id", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                            cmd.Parameters.Add("@EntryTime", SqlDbType.DateTime).Value = baseDateTime;
                            cmd.Parameters.Add("@WHID", SqlDbType.NVarChar, 200).Value = drCurrent["WHID"];
                            cmd.Parameters.Add("@ProductID", SqlDbType.NVarChar, 200).Value = drCurrent["ProductID"];
                            cmd.Parameters.Add("@OneAmountPrice", SqlDbType.NVarChar, 200).Value = drCurrent["OneAmountPrice"];
                            cmd.Parameters.Add("@NetAmount", SqlDbType.Decimal).Value = drCurrent["NetAmount"];
                            cmd.Parameters.Add("@VATAmount", SqlDbType.Decimal).Value = drCurrent["VATAmount"];
                            cmd.Parameters.Add("@Amount", SqlDbType.Decimal).Value = drCurrent["Amount"];
                            cmd.Parameters.Add(StringDecoder.bx(529891723), SqlDbType.NVarChar, 200).Value = drCurrent["ModifyUser"];
                            cmd.Parameters.Add(StringDecoder.bx(529913774), SqlDbType.Int).Value = UserID;
                            // Optional columns go as DBNull when absent. ArchiveNo is absent when
                            // blank after trimming; RetailPrice, CountAccountUnitName,
                            // PackageBarCode and ConversionRatio when in NULL; ExpeireDate when in
                            // NULL or blank.
                            if (drCurrent["ArchiveNo"].ToString().Trim().Length > 0)
                            {
                                cmd.Parameters.Add("@ReportArchNo", SqlDbType.NVarChar, 100).Value = drCurrent["ArchiveNo"];
                            }
                            else
                            {
                                cmd.Parameters.Add("@ReportArchNo", SqlDbType.NVarChar, 100).Value = DBNull.Value;
                            }

                            if (!NULL.Contains(drCurrent["RetailPrice"]))
                            {
                                cmd.Parameters.Add("@RetailPrice", SqlDbType.Decimal).Value = drCurrent["RetailPrice"];
                            }
                            else
                            {
                                cmd.Parameters.Add("@RetailPrice", SqlDbType.Decimal).Value = DBNull.Value;
                            }

                            if (!NULL.Contains(drCurrent["ExpeireDate"]) && drCurrent["ExpeireDate"].ToString().Trim().Length > 0)
                            {
                                cmd.Parameters.Add("@ExpeireDate", SqlDbType.DateTime).Value = drCurrent["ExpeireDate"];
                            }
                            else
                            {
                                cmd.Parameters.Add("@ExpeireDate", SqlDbType.DateTime).Value = DBNull.Value;
                            }

                            if (!NULL.Contains(drCurrent["CountAccountUnitName"]))
                            {
                                cmd.Parameters.Add("@CountAccountUnitName", SqlDbType.NVarChar, 200).Value = drCurrent["CountAccountUnitName"];
                            }
                            else
                            {
                                cmd.Parameters.Add("@CountAccountUnitName", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                            }

                            if (!NULL.Contains(drCurrent["PackageBarCode"]))
                            {
                                cmd.Parameters.Add("@PackageBarCode", SqlDbType.NVarChar, 200).Value = drCurrent["PackageBarCode"];
                            }
                            else
                            {
                                cmd.Parameters.Add("@PackageBarCode", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                            }

                            if (!NULL.Contains(drCurrent["ConversionRatio"]))
                            {
                                cmd.Parameters.Add("@ConversionRatio", SqlDbType.Decimal).Value = drCurrent["ConversionRatio"];
                            }
                            else
                            {
                                cmd.Parameters.Add("@ConversionRatio", SqlDbType.Decimal).Value = DBNull.Value;
                            }

                            cmd.Parameters.Add("@is_no_hasah_strict", SqlDbType.Bit).Value = DefaultSettings.is_no_hasah_strict;

                            // Doubled braces in the interpolated string are literal braces. The
                            // value becomes a JSON object such as
                            // {"HostName":"PC1","HostCode":"<local_macAddress>","HostOption":"0"}.
                            cmd.Parameters.Add("@SourceHostComputerInfo", SqlDbType.NVarChar, 500).Value = $@"{{""HostName"":""{SystemInformation.ComputerName}"",""HostCode"":""{local_macAddress}"",""HostOption"":""0""}}";

                            // An SqlException on any row shows the message and returns from
                            // PopulateForm at once. Later rows are not sent, IsDBChanged is not
                            // set, and the remaining form setup does not run.
                            try
                            {
                                cmd.ExecuteNonQuery();
                            }
                            catch (SqlException sql_exc)
                            {
                                SetOrShowErrMsg("MainTable-рүү хадгалах үед алдаа гарлаа : " + sql_exc.Message);
                                return;
                            }
                        }

                        cmd.Parameters.Clear();
                        cmd.Dispose();

                        // IsDBChanged is set only after every handed-over row ran without an
                        // SqlException.
                        IsDBChanged = true;
                    }


                // LoadTable runs before the warehouse is chosen, and clearFullIdOnError is set
                // true for a new document.
                LoadTable();
                clearFullIdOnError = true;
                is_confirmed = false;
                // A handed-over source warehouse is chosen; otherwise the active default
                // warehouse is chosen, but only if it appears in the warehouse list the current
                // user may see.
                if (lastDetailIndex > -1 && fromWarehouseId > -1)
                    bteFromWH._choosed_id = fromWarehouseId;
                else if (bteFromWH.ds.Tables[0].Select("id=" + DefaultSettings.active_warehouse_id.ToString()).Length > 0)
                {
                    // Select builds its filter from the active id, for example "id=3". The
                    // matching row's id becomes the chosen warehouse.
                    bteFromWH._choosed_id = Convert.ToInt32(bteFromWH.ds.Tables[0].Select("id=" + DefaultSettings.active_warehouse_id.ToString())[0]["id"]);
                }

                // This block runs for a handed-over document. The due amount is copied into loan
                // payment. The supplier's RegNO fills the registration fields only when
                // fillsRegNoFromPartner is set and RegNO is non-empty and not 11111111.
                if (lastDetailIndex > -1)
                {
                    loanPayment.Value = dueAmount.Value;
                    if (fillsRegNoFromPartner && !NULL.Contains(lookUpSupplier.EditValue) && !NULL.Contains(lookUpSupplier.GetColumnValue("RegNO")) && lookUpSupplier.GetColumnValue("RegNO").ToString().Trim() != string.Empty && lookUpSupplier.GetColumnValue("RegNO").ToString().Trim() != "11111111")
                    {
                        regNumberEdit.EditValue = lookUpSupplier.GetColumnValue("RegNO");
                        lastSearchedRegNo = lookUpSupplier.GetColumnValue("RegNO").ToString();
                        companyNameCombo.Text = lookUpSupplier.GetColumnValue("Name").ToString();

                        // The tax-registry check runs only with VAT enabled or posapi_Version 1. A
                        // failed lookup changes nothing; a successful one with data fills
                        // fiscalCodeText. One with null data shows an error, sets DialogResult to
                        // Cancel and returns before the rest of PopulateForm.
                        if (DefaultSettings.is_enable_VAT || (int)DefaultSettings.posapi_Version == 1)
                        {
                            Common_Output get_merchant_info
                                = GetMerchantTIN_by_regno(lookUpSupplier.GetColumnValue("RegNO").ToString());
                            if (get_merchant_info.is_succeeded)
                            {
                                if (get_merchant_info.data != null)
                                {
                                    fiscalCodeText.Text = get_merchant_info.data.ToString().Trim();

                                }
                                else
                                {
                                    SetOrShowErrMsg(lookUpSupplier.GetColumnValue("RegNO").ToString()
                                        + @" байгууллагын ХААН Татвар Системд бүртгэлгүй байна. Бараа илгээгчийн регистерийг шалгана уу!!!");

                                    this.DialogResult = DialogResult.Cancel;
                                    return;
                                }
                            }
                        }
                    }

                    // Afterwards the warehouse picker is read-only and the add, delete, link,
                    // import and context-menu actions are disabled for the handed-over lines.
                    bteFromWH.Properties.ReadOnly = true;

                    linkReceiptLineItem.Enabled = false;
                    importBatchItem.Enabled = false;
                    addLineItem.Enabled = false;
                    deleteLineItem.Enabled = false;
                    contextMenuEdit.Enabled = false;

                }
            }
            else
            {
                this.Text = "Поз Шилжүүлэг Засварлах";
                bteFromWH.Properties.ReadOnly = true;
                // With an OF database the head row is also joined to its transfer-confirmation row
                // by TransferConfirmID. Both queries select the head by ID = @pos_id.
                if (DefaultSettings.is_OF_DB)
                {
                    FillPosHeader("SELECT * FROM  tbl_OF_invoice_head_Entry S left outer join tbl_wh_transferconfirm_OF H on S.TransferConfirmID=H.TransferConfirmID   WHERE s.ID =  @pos_id" + StringDecoder.bx(529901965));

                }
                else
                {
                    FillPosHeader("SELECT * FROM tbl_OF_invoice_head_Entry WHERE ID =  @pos_id" + StringDecoder.bx(529908561));
                }


                // The total quantity goes into locationEdit as trimmed text from the first row.
                // Any exception here is swallowed, leaving locationEdit unchanged.
                try
                {
                    SqlDataAdapter sda = new SqlDataAdapter("sp_get_pos_total_qnt @pos_id", Conn);
                    sda.SelectCommand.Parameters.Add("@pos_id", SqlDbType.NVarChar, 50).Value = full_id;
                    DataTable get_pos_info = new DataTable();
                    sda.Fill(get_pos_info);
                    sda.Dispose();

                    if (get_pos_info.Rows.Count > 0)
                    {
                        locationEdit.Text = get_pos_info.Rows[0]["Qnt"].ToString().Trim();
                    }
                }
                catch
                {
                }

                // Rows[0] requires FillPosHeader to have returned at least one row for full_id.
                DataRow drCurrent = dataSet.Tables["dt_posHeader"].Rows[0];

                if (!NULL.Contains(drCurrent["WHID"]))  
                {
                    // On this path lastDetailIndex takes the stored WHID instead of paramList[2].
                    lastDetailIndex = Convert.ToInt32(drCurrent["WHID"]);
                }
                if (!NULL.Contains(drCurrent["FinishInvoiceNumber"]))
                {
                    nameEdit.EditValue = drCurrent["FinishInvoiceNumber"];
                }
                // These fields are copied without a null check, so a DBNull reaches the editor as
                // is.
                deDate.EditValue = drCurrent["EntryTime"];
                memoNote.Text = drCurrent["ModifyUser"].ToString();
                commentMemo.Text = drCurrent["EntryUser"].ToString();
                tbNdReceiptNumber.EditValue = drCurrent["ReceiptNumber"];
                ndJorTotalEdit.EditValue = drCurrent["MainClassCode"];
                ndJorRemarkEdit.EditValue = drCurrent["ContractCode"];
                ndJorNumberEdit.EditValue = drCurrent["AddressDescription"];
                lotEdit.EditValue = drCurrent["ClassCodeName"];
                batchEdit.EditValue = drCurrent["TaxPayerTRNumber"];
                vendorEdit.EditValue = drCurrent["SupplierTIN"];

                ndJorStatusEdit.EditValue = drCurrent["isSendLaunchHeadNumber"];
                deNDReceiptDate.EditValue = drCurrent["ContractDate"];

                // NRTYPE is read only when ReceiptNumber is present. 1 and 2 set different
                // captions, and only 2 shows the remark controls, filled from BFNRN when it
                // exists.
                if (!NULL.Contains(drCurrent["ReceiptNumber"]))
                {
                    if (!NULL.Contains(drCurrent["NRTYPE"]) && Convert.ToInt32(drCurrent["NRTYPE"]) == 1)
                    {
                        jorCodeEdit.Text = "Нөхөж олгогдсон";
                    }
                    if (!NULL.Contains(drCurrent["NRTYPE"]) && Convert.ToInt32(drCurrent["NRTYPE"]) == 2)
                    {
                        jorCodeEdit.Text = "Анхны Хувилбар";
                        jorSupplierLabel.Visible = true;
                        jorRemarkEdit.Visible = true;
                        if (!NULL.Contains(drCurrent["BFNRN"]))
                        {
                            jorRemarkEdit.Text = drCurrent["BFNRN"].ToString();
                        }

                    }
                }

                if (!NULL.Contains(drCurrent["WHID"]))
                {
                    bteFromWH._choosed_id = Convert.ToInt32(drCurrent["WHID"]);
                }

                if (!NULL.Contains(drCurrent["OriginalInvoiceNumber"]))
                {
                    // The supplier and contact-person lookups take integer ids, so a stored value
                    // that is not numeric throws in Convert.ToInt32.
                    lookUpSupplier.EditValue = Convert.ToInt32(drCurrent["OriginalInvoiceNumber"]);
                }

                if (!NULL.Contains(drCurrent["FinishInvoiceNumber"]))
                {
                    contactPersonLookUp.EditValue = Convert.ToInt32(drCurrent["FinishInvoiceNumber"]);
                }

                if (!NULL.Contains(drCurrent["bsCurExchangeRate"]))
                {

                    lueCart.EditValue = Convert.ToInt32(drCurrent["bsCurExchangeRate"]);     
                    // loadedCartId keeps the cart id as it was loaded, read back from
                    // lueCart.EditValue.
                    loadedCartId = Convert.ToInt32(lueCart.EditValue);
                }
                        
                regNumberEdit.EditValue = drCurrent["BarCode"];
                lastSearchedRegNo = drCurrent["BarCode"].ToString();
                companyNameCombo.EditValue = drCurrent["BarCodeName"];
                fiscalCodeText.EditValue = drCurrent[StringDecoder.bx(529899555)];
                codeText.EditValue = drCurrent[StringDecoder.bx(529899544)];
                bonusAmount.EditValue = drCurrent[StringDecoder.bx(529899636)];
                amountEdit.EditValue = drCurrent[StringDecoder.bx(529907157)];
                cashPayment.EditValue = drCurrent[StringDecoder.bx(529899618)];
                cardPayment.EditValue = drCurrent[StringDecoder.bx(529899600)];
                bankPayment.EditValue = drCurrent[StringDecoder.bx(529899614)];
                loanPayment.EditValue = drCurrent[StringDecoder.bx(529899596)];
                changeDue.EditValue = drCurrent[StringDecoder.bx(529899962)];
                // The stored change is added back into the cash field, so cash 10000 with change
                // 500 shows 10500.
                cashPayment.Value = cashPayment.Value + changeDue.Value;
                if (DefaultSettings.is_OF_DB)
                {
                    if (!NULL.Contains(drCurrent["TransPortProviderID"]))
                        CashLookup._choosed_id = Convert.ToInt32(drCurrent["TransPortProviderID"]);
                    // CreditLookup uses PrimaryEntryWarehouseID and falls back to
                    // _PrimaryEntryWarehouseID only when the first is in NULL.
                    if (!NULL.Contains(drCurrent["PrimaryEntryWarehouseID"]))
                        CreditLookup._choosed_id = Convert.ToInt32(drCurrent["PrimaryEntryWarehouseID"]);
                    else if (!NULL.Contains(drCurrent["_PrimaryEntryWarehouseID"]))
                        CreditLookup._choosed_id = Convert.ToInt32(drCurrent["_PrimaryEntryWarehouseID"]);
                    deDateEndAU.EditValue = drCurrent["ExpeireDate"];
                }
                codeEdit.EditValue = drCurrent["bdDeliverWorkerID"];

                // ExtraField1 takes precedence over ExtraField2 when both are non-empty. With
                // neither, pendingText keeps whatever it held before.
                if (!NULL.Contains(drCurrent["ExtraField1"]) && drCurrent["ExtraField1"].ToString() != string.Empty)
                {
                    pendingText = drCurrent["ExtraField1"].ToString();
                }
                else if (!NULL.Contains(drCurrent["ExtraField2"]) && drCurrent["ExtraField2"].ToString() != string.Empty)
                {
                    pendingText = drCurrent["ExtraField2"].ToString();
                }

                // A non-empty pendingText locks the registration number, company name and code
                // fields.
                if (pendingText != string.Empty)
                {
                    regNumberEdit.Properties.ReadOnly = true;
                    companyNameCombo.Properties.ReadOnly = true;
                    codeText.Properties.ReadOnly = true;
                }

                barcodeEdit.EditValue = pendingText;
                if (!NULL.Contains(drCurrent["_ddUsedPartnersStatus"]))
                {
                    startDateEdit.EditValue = drCurrent["_ddUsedPartnersStatus"];
                }

                if (!NULL.Contains(drCurrent[StringDecoder.bx(529899819)]))
                {
                    // isEditLocked is only set here, never cleared.
                    isEditLocked = true;
                }

                // The comparison is exact and case-sensitive; any other InvoiceSign, including
                // null, leaves the document unconfirmed.
                if (drCurrent["InvoiceSign"].ToString() == "Confirm")
                {
                    is_confirmed = true;
                }
                else
                {
                    is_confirmed = false;
                }

                // The returned-tablet label appears only when both ReceiptNumber and _returnBillId
                // are non-blank.
                if (!NULL.Contains(drCurrent["ReceiptNumber"]) && drCurrent["ReceiptNumber"].ToString().Trim() != string.Empty && !NULL.Contains(drCurrent["_returnBillId"]) && drCurrent["_returnBillId"].ToString().Trim() != string.Empty)
                {
                    receiptDateLabel.Visible = true;
                    receiptDateLabel.Text = @"Буцаалтын зөвшөөрлөөр буцаагдсан ТАБЛЕТ";
                }

                
                // deDate is read-only unless both isEditable and canEditItems are true.
                deDate.Properties.ReadOnly = !(isEditable & canEditItems);

                LoadTable();
                // Receipt-related tables load only when tbNdReceiptNumber, filled from
                // ReceiptNumber above, has non-blank text. BindLookUpSource runs before
                // BindDetailSource.
                if (tbNdReceiptNumber.Text.Trim().Length > 0)
                {
                    BindLookUpSource();
                    BindDetailSource();
                }
                LoadHeaderFields();
                BindSummarySource();
            }

            // Both paths meet here unless an earlier return left PopulateForm.
            ConfigureGridColumns();

            // Users who may not see cost lose the tax and extra journal bands.
            if (!is_can_see_cost)
            {
                bandTax.Visible = false;
                bandJorExtras.Visible = false;
            }

            // The loading panel is disposed and the field set to null. isLoading is cleared only
            // after every step above has run.
            loadingPanel.Dispose();
            loadingPanel = null;

            isLoading = false;
        }
    }
}
