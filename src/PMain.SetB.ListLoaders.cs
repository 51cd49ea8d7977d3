/*
 * Runs the stored procedures behind the form's list grids and binds each result table to its grid,
 * and also defines a generated per-user settings class that holds integer IDs. Each Load method
 * empties the parameter list on the static DBRes, adds the date range, the current user and filter
 * values read from the form's editors, then calls Fill to put the rows into a named table inside
 * dataSet. The matching Bind method points one grid's DataSource at that same table name, so a
 * Load must run before its Bind for the grid to show current rows. Most lookup filters that are
 * empty or negative are sent as DBNull.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using System.Linq;
using System.Data.SqlClient;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraReports.UI;
namespace Pos_Move
{
	public partial class PMain : PluginInterface.FormPlugin
	{
        void LoadMoveList()
        {
            // DBRes is static and shared by every Load method, so clearing Params keeps parameters
            // from an earlier query out of this call; when Params is null, nothing is cleared.
            if (PluginInterface.FormPlugin.DBRes.Params != null)
            {
                PluginInterface.FormPlugin.DBRes.Params.Clear();
            }
            // Date editor values are passed through as they are, with no conversion or range
            // check.
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateStart", SqlDbType.DateTime)).Value = DateFromEditItem.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateEnd", SqlDbType.DateTime)).Value = DateToEditItem.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@Abbrev", SqlDbType.Bit)).Value = SecondCheckItem.Checked;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@UserID", SqlDbType.Int)).Value = PluginInterface.FormPlugin.UserID;
            // A value in NULL, or one that converts to a negative number, sends DBNull; for
            // example, an EditValue of -1 sends DBNull and 7 sends 7. NULL.Contains is tested
            // first, so Convert.ToInt32 only runs on values that are not in NULL.
            if (!NULL.Contains(NinthLookUpEditItem.EditValue) && System.Convert.ToInt32(NinthLookUpEditItem.EditValue)>-1)
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = NinthLookUpEditItem.EditValue;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = DBNull.Value;
            }
            if (!NULL.Contains(FilterLookUpEditItem2.EditValue) && System.Convert.ToInt32(FilterLookUpEditItem2.EditValue)>-1)
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@CompID", SqlDbType.Int)).Value = FilterLookUpEditItem2.EditValue;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@CompID", SqlDbType.Int)).Value = DBNull.Value;
            }
            // "--Бүгд--" is the lookup's "all" entry; choosing it, or leaving the editor empty,
            // sends DBNull for @CloseFilter, and any other text is sent as a string of up to 50
            // characters.
            if (!NULL.Contains(FilterLookUpEditItem3.EditValue) && FilterLookUpEditItem3.EditValue.ToString() != "--Бүгд--")
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@CloseFilter", SqlDbType.VarChar, 50)).Value = FilterLookUpEditItem3.EditValue;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@CloseFilter", SqlDbType.VarChar, 50)).Value = DBNull.Value;
            }
            // CommandType.StoredProcedure makes the second argument a procedure name; the third
            // names the dataSet table that receives the rows.
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "acctrans_select_place_downloadjournal", firstProcedure, CommandType.StoredProcedure); //выполнить SQL запрос
        }

        /// <summary>
        /// Queries acctrans_detail_for_place_downloadjournal into the extraTableName table,
        /// filtered by the second date pair, the user and an optional warehouse; BindFirstGrid
        /// reads that table.
        /// </summary>
        void LoadSecondList()
        {
            if (PluginInterface.FormPlugin.DBRes.Params != null)
            {
                PluginInterface.FormPlugin.DBRes.Params.Clear();
            }
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateStart", SqlDbType.DateTime)).Value = SecondDateFromEditItem.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateEnd", SqlDbType.DateTime)).Value = SecondDateToEditItem.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@UserID", SqlDbType.Int)).Value = PluginInterface.FormPlugin.UserID;
            // Same rule as the other warehouse filters: a value in NULL, or below zero, sends
            // DBNull.
            if (!NULL.Contains(TenthLookUpEditItem.EditValue) && System.Convert.ToInt32(TenthLookUpEditItem.EditValue) > -1)
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = TenthLookUpEditItem.EditValue;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = DBNull.Value;
            }
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "acctrans_detail_for_place_downloadjournal", extraTableName, CommandType.StoredProcedure); //выполнить SQL запрос
        }

        /// <summary>
        /// Shows the extraTableName rows from LoadSecondList in SecondGridControl; if that table is
        /// not yet in dataSet, the DataTableCollection name indexer returns null and the grid is
        /// left with no source.
        /// </summary>
        void BindFirstGrid()
        {
            SecondGridControl.DataSource = dataSet.Tables[extraTableName];
        }

        /// <summary>
        /// Builds the stock-movement query: dates, warehouse, a numeric mode chosen from
        /// SixthComboBoxItem, the user and a company filter, then fills thirdListTableName.
        /// </summary>
        void LoadThirdList()
        {
            if (PluginInterface.FormPlugin.DBRes.Params != null)
            {
                PluginInterface.FormPlugin.DBRes.Params.Clear();
            }
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateStart", SqlDbType.DateTime)).Value = SixthDateEditItem.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateEnd", SqlDbType.DateTime)).Value = SixthDateToEditItem.EditValue; ;
            // This warehouse test checks only NULL, not the sign, so a value of -1 is passed to
            // the procedure as -1 rather than DBNull.
            if (!NULL.Contains(SixthLookUpEditItem.EditValue))
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = SixthLookUpEditItem.EditValue;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = DBNull.Value;
            }
            // Each of the three comparisons adds the same decoded parameter name with 1, 2 or 3
            // depending on the combo text; if the text matches none of them, that parameter is not
            // added at all.
            if (SixthComboBoxItem.EditValue.ToString() == StringDecoder.bx(529840357))
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529838769), SqlDbType.Int)).Value = 1;
            }
            if (SixthComboBoxItem.EditValue.ToString() == StringDecoder.bx(529840330))
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529838769), SqlDbType.Int)).Value = 2;
            }
            if (SixthComboBoxItem.EditValue.ToString() == StringDecoder.bx(529918086))
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529838769), SqlDbType.Int)).Value = 3;
            }
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@UserID", SqlDbType.Int)).Value = PluginInterface.FormPlugin.UserID;
            // The inverse test sends DBNull only for a value in NULL or exactly -1; any other
            // negative number, such as -2, is sent as is.
            if (NULL.Contains(FilterLookUpEditItem.EditValue) || System.Convert.ToInt32(FilterLookUpEditItem.EditValue) == -1)
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@CompID", SqlDbType.Int)).Value = DBNull.Value;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@CompID", SqlDbType.Int)).Value = FilterLookUpEditItem.EditValue;
            }
            // The result is stored under thirdListTableName, which BindThirdGrid reads.
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "acctrans_select_stockmovementresult", thirdListTableName);
        }

        /// <summary>
        /// Shows the stock-movement result in FifthGridControl.
        /// </summary>
        void BindThirdGrid()
        {
            FifthGridControl.DataSource = dataSet.Tables[thirdListTableName];
        }

        /// <summary>
        /// Queries acctrans_select_fromstock with dates, the user and an optional warehouse from
        /// FilterLookUp.
        /// </summary>
        void LoadFourthList()
        {
            if (PluginInterface.FormPlugin.DBRes.Params != null)
            {
                PluginInterface.FormPlugin.DBRes.Params.Clear();
            }
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateStart", SqlDbType.DateTime)).Value = StartDateEdit.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateEnd", SqlDbType.DateTime)).Value = EndDateEdit.EditValue; ;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@UserID", SqlDbType.Int)).Value = PluginInterface.FormPlugin.UserID;
            if (!NULL.Contains(FilterLookUp.EditValue) && System.Convert.ToInt32(FilterLookUp.EditValue) > -1)
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = FilterLookUp.EditValue;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = DBNull.Value;
            }
            // The target table name is decoded at run time from the same key that BindFourthGrid
            // uses, so both calls must keep the same argument or the grid will look up a different
            // table.
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "acctrans_select_fromstock", StringDecoder.bx(529836312), CommandType.StoredProcedure);
        }

        /// <summary>
        /// Binds EleventhGridControl to the table filled by LoadFourthList.
        /// </summary>
        void BindFourthGrid()
        {
            EleventhGridControl.DataSource = dataSet.Tables[StringDecoder.bx(529836312)];
        }

        /// <summary>
        /// Queries acctrans_select_queryorder with dates, the user and an order-state code mapped
        /// from EighthLookUpEditItem's text.
        /// </summary>
        void LoadFifthList()
        {
            if (PluginInterface.FormPlugin.DBRes.Params != null)
            {
                PluginInterface.FormPlugin.DBRes.Params.Clear();
            }
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateStart", SqlDbType.DateTime)).Value = SeventhDateFromEditItem.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateEnd", SqlDbType.DateTime)).Value = SeventhDateToEditItem.EditValue; ;
            // "Буцаагдсан" (returned) maps to BackState and "Баталгаажсан" (confirmed) to
            // CloseState; any other selection adds no @StockOrder parameter.
            if (EighthLookUpEditItem.EditValue.ToString() == "Буцаагдсан")
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@StockOrder", SqlDbType.NVarChar, 50)).Value = "BackState";
            }
            if (EighthLookUpEditItem.EditValue.ToString() == "Баталгаажсан")
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@StockOrder", SqlDbType.NVarChar, 50)).Value = "CloseState";
            } 
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@UserID", SqlDbType.Int)).Value = PluginInterface.FormPlugin.UserID;
            // The result table name comes from StringDecoder with the key that BindFifthGrid also
            // uses.
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "acctrans_select_queryorder", StringDecoder.bx(529836367), CommandType.StoredProcedure);
        }

        /// <summary>
        /// Binds EighthGridControl to the table filled by LoadFifthList.
        /// </summary>
        void BindFifthGrid()
        {
            EighthGridControl.DataSource = dataSet.Tables[StringDecoder.bx(529836367)];
        }

        /// <summary>
        /// Fills a table from a procedure whose name, table name and bit parameter name are all
        /// produced by StringDecoder at run time; the bit value comes from NinthCheckItem.
        /// </summary>
        void LoadSixthList()
        {
            if (PluginInterface.FormPlugin.DBRes.Params != null)
            {
                PluginInterface.FormPlugin.DBRes.Params.Clear();
            }
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateStart", SqlDbType.DateTime)).Value = NinthDateFromEditItem.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateEnd", SqlDbType.DateTime)).Value = NinthDateToEditItem.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529837759), SqlDbType.Bit)).Value = NinthCheckItem.Checked;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@UserID", SqlDbType.Int)).Value = PluginInterface.FormPlugin.UserID;
            // The third argument must match the key in BindSixthGrid, because both resolve to the
            // same dataSet table name.
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringDecoder.bx(529837720), StringDecoder.bx(529837820), CommandType.StoredProcedure);
        }

        /// <summary>
        /// Binds NinthGridControl to the table filled by LoadSixthList.
        /// </summary>
        void BindSixthGrid()
        {
            NinthGridControl.DataSource = dataSet.Tables[StringDecoder.bx(529837820)];
        }

        /// <summary>
        /// Queries acctrans_select_customerstock with the second start and end dates, the user and
        /// an optional warehouse from SecondFilterLookUp.
        /// </summary>
        void LoadSeventhList()
        {
            if (PluginInterface.FormPlugin.DBRes.Params != null)
            {
                PluginInterface.FormPlugin.DBRes.Params.Clear();
            }
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateStart", SqlDbType.DateTime)).Value = StartDateEdit2.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@DateEnd", SqlDbType.DateTime)).Value = EndDateEdit2.EditValue;
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@UserID", SqlDbType.Int)).Value = PluginInterface.FormPlugin.UserID;
            // A value in NULL, or a negative one, sends DBNull; a non-negative ID is sent
            // unchanged.
            if (!NULL.Contains(SecondFilterLookUp.EditValue) && System.Convert.ToInt32(SecondFilterLookUp.EditValue) > -1)
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = SecondFilterLookUp.EditValue;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@WarehouseID", SqlDbType.Int)).Value = DBNull.Value;
            }
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "acctrans_select_customerstock", StringDecoder.bx(529837775), CommandType.StoredProcedure);
        }

        /// <summary>
        /// Binds TwelfthGridControl to the table filled by LoadSeventhList, named by the same
        /// decoder key.
        /// </summary>
        void BindSeventhGrid()
        {
            TwelfthGridControl.DataSource = dataSet.Tables[StringDecoder.bx(529837775)];
        }
	}

    namespace Properties
    {

        /// <summary>
        /// Holds user-scoped integer settings through ApplicationSettingsBase; each property reads
        /// and writes the base indexer under a key that must equal the property name, because the
        /// base class registers settings by property name.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
        internal sealed class PMainSettings : global::System.Configuration.ApplicationSettingsBase
        {
            /// <summary>
            /// Used by the static field below to build the shared instance.
            /// </summary>
            public PMainSettings()
            {
            }

            /// <summary>
            /// Synchronized wraps the instance so that access to the settings from several threads
            /// is locked; the single shared instance is created when the type is first used.
            /// </summary>
            private static PMainSettings defaultInstance = ((PMainSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new PMainSettings())));

            /// <summary>
            /// Returns the shared synchronized instance; an object made with new is a separate
            /// instance without that wrapper.
            /// </summary>
            public static PMainSettings GetDefault()
            {
                return defaultInstance;
            }

            /// <summary>
            /// Defaults to -1 when the user has no stored value; the getter casts the indexer's
            /// object result to int, and a set changes only the in-memory value until Save is
            /// called on the settings object.
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("-1")]
            public int s_acc_id_belneer
            {
                get
                {
                    return ((int)(this["s_acc_id_belneer"]));
                }
                set
                {
                    this["s_acc_id_belneer"] = value;
                }
            }

            /// <summary>
            /// Same pattern as the previous setting, stored under the key s_acc_id_kartaar with a
            /// default of -1.
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("-1")]
            public int s_acc_id_kartaar
            {
                get
                {
                    return ((int)(this["s_acc_id_kartaar"]));
                }
                set
                {
                    this["s_acc_id_kartaar"] = value;
                }
            }

            /// <summary>
            /// Same pattern, stored under the key s_acc_id_shiljuulgeer; renaming the property
            /// without changing the string breaks the indexer lookup.
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("-1")]
            public int s_acc_id_shiljuulgeer
            {
                get
                {
                    return ((int)(this["s_acc_id_shiljuulgeer"]));
                }
                set
                {
                    this["s_acc_id_shiljuulgeer"] = value;
                }
            }

            /// <summary>
            /// Same pattern, stored under the key s_acc_id_zeeleer with a default of -1.
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("-1")]
            public int s_acc_id_zeeleer
            {
                get
                {
                    return ((int)(this["s_acc_id_zeeleer"]));
                }
                set
                {
                    this["s_acc_id_zeeleer"] = value;
                }
            }

            /// <summary>
            /// Same pattern, stored under the key s_acc_id_advance with a default of -1.
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("-1")]
            public int s_acc_id_advance
            {
                get
                {
                    return ((int)(this["s_acc_id_advance"]));
                }
                set
                {
                    this["s_acc_id_advance"] = value;
                }
            }

            /// <summary>
            /// Same pattern, stored under the key s_acc_id_pback with a default of -1.
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("-1")]
            public int s_acc_id_pback
            {
                get
                {
                    return ((int)(this["s_acc_id_pback"]));
                }
                set
                {
                    this["s_acc_id_pback"] = value;
                }
            }

            /// <summary>
            /// Same pattern, stored under the key s_journal_id; -1 is returned until a value is set
            /// and saved for the user.
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("-1")]
            public int s_journal_id
            {
                get
                {
                    return ((int)(this["s_journal_id"]));
                }
                set
                {
                    this["s_journal_id"] = value;
                }
            }

            /// <summary>
            /// Same pattern, stored under the key s_acc_id_hyamdral with a default of -1.
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("-1")]
            public int s_acc_id_hyamdral
            {
                get
                {
                    return ((int)(this["s_acc_id_hyamdral"]));
                }
                set
                {
                    this["s_acc_id_hyamdral"] = value;
                }
            }
        }
    }
}
