/*
 * Each Load method builds a parameter list in DBRes from the editor values on the form, then calls
 * DBRes.Fill to run a stored procedure into the shared dataSet. A Bind method then points one grid
 * at the table whose key matches the one given to that Fill call. The Bind methods are not
 * numbered like the loaders: BindFirstGrid shows LoadSecondReport's table, BindThirdGrid shows
 * LoadFourthReport's, and so on. Optional filters share one rule: an empty editor or -1 is sent as
 * DBNull, and any other value is sent as itself. A Bind method shows data only after its loader
 * has filled the table, so the load must run first.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Digipay_Staffs;
using PluginInterface;
using Newtonsoft.Json;

namespace Pos_Move
{
    public partial class PMain : FormPlugin
    {

        #region Салбар


        /// <summary>
        /// Builds the first report's parameters from the date range, the closed-items checkbox, the
        /// user and three optional filters. Fill then gets firstProcedureName in the position where
        /// the other loaders pass the table key their Bind methods read.
        /// </summary>
        private void LoadFirstReport()

        {
            // Clearing first keeps parameters from an earlier load out of this call, and the null
            // check skips the clear when no list exists yet.
            if (DBRes.Params != null) DBRes.Params.Clear();

            // The start date comes from ReportStartItem and the end date from ReportEndItem, and both are sent
            // as DateTime.
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652847), SqlDbType.DateTime)).Value =
                ReportStartItem.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69726638), SqlDbType.DateTime)).Value =
                ReportEndItem.EditValue;
            // Taken from the checkbox's Checked state, so this flag is always true or false and
            // never DBNull.
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652825), SqlDbType.Bit)).Value =
                IncludeClosedItem.Checked;
            // Every loader sends UserID under this same parameter name.
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711724), SqlDbType.Int)).Value =
                UserID;

            // Category filter: a value found in NULL, or -1, is sent as DBNull. For example, 7
            // goes out as 7 and -1 as DBNull. The && short-circuits, so Convert.ToInt32 runs only
            // on values not in NULL.
            if (!NULL.Contains(CategoryItem.EditValue) && Convert.ToInt32(CategoryItem.EditValue) > -1)
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    CategoryItem.EditValue;
            else
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    DBNull.Value;

            // The department filter follows the same rule under its own parameter name.
            if (!NULL.Contains(DepartmentItem.EditValue) && Convert.ToInt32(DepartmentItem.EditValue) > -1)
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69675292), SqlDbType.Int)).Value =
                    DepartmentItem.EditValue;
            else
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69675292), SqlDbType.Int)).Value =
                    DBNull.Value;

            // Status is compared as text. It is sent as VarChar of up to 50 unless it is in NULL
            // or equals one fixed lookup string, in which case DBNull goes out.
            if (!NULL.Contains(StatusNameItem.EditValue) &&
                StatusNameItem.EditValue.ToString() != StringLookup.bz(-69638304))
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652790), SqlDbType.VarChar, 50)).Value =
                    StatusNameItem.EditValue;
            else
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652790), SqlDbType.VarChar, 50)).Value =
                    DBNull.Value;

            DBRes.Fill(dataSet, StringLookup.bz(-69652771), firstProcedureName,
                CommandType.StoredProcedure);
        }

        /// <summary>
        /// Fills the table stored under secondTableName, using the Second date editors, the user
        /// and the optional category.
        /// </summary>
        private void LoadSecondReport()
        {
            if (DBRes.Params != null) DBRes.Params.Clear();

            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652847), SqlDbType.DateTime)).Value =
                SecondStartItem.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69726638), SqlDbType.DateTime)).Value =
                SecondEndItem.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711724), SqlDbType.Int)).Value =
                UserID;

            // Category follows the NULL/-1 rule, so -1 means no category filter.
            if (!NULL.Contains(SecondCategoryItem.EditValue) && Convert.ToInt32(SecondCategoryItem.EditValue) > -1)
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    SecondCategoryItem.EditValue;
            else
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    DBNull.Value;

            DBRes.Fill(dataSet, StringLookup.bz(-69652768), secondTableName,
                CommandType.StoredProcedure);
        }

        private void BindFirstGrid_A()
        {
            // Reads the table LoadSecondReport stored under secondTableName. If that table was
            // never filled, the DataTableCollection indexer returns null and the grid gets no
            // data.
            GridOne.DataSource = dataSet.Tables[secondTableName];
        }


        #endregion
        /// <summary>
        /// Fills the table keyed by thirdReportTableName, which BindSecondGrid shows. The option and
        /// department parameters depend on the conditions below.
        /// </summary>
        private void LoadThirdReport()
        {
            if (DBRes.Params != null) DBRes.Params.Clear();

            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652847), SqlDbType.DateTime)).Value =
                ThirdStartItem.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69726638), SqlDbType.DateTime)).Value =
                ThirdEndItem.EditValue;
            // ThirdLimitItem is sent when it is above -1, and as DBNull when empty or -1.
            if (!NULL.Contains(ThirdLimitItem.EditValue) && Convert.ToInt32(ThirdLimitItem.EditValue) > -1)
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    ThirdLimitItem.EditValue;
            else
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    DBNull.Value;
            // Each of three fixed choice strings sets the option parameter to 1, 2 or 3. A choice
            // that matches none of them adds no option parameter at all.
            if (ThirdChoiceItem.EditValue.ToString() == StringLookup.bz(-69655823))
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652977), SqlDbType.Int)).Value = 1;
            if (ThirdChoiceItem.EditValue.ToString() == StringLookup.bz(-69656022))
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652977), SqlDbType.Int)).Value = 2;

            if (ThirdChoiceItem.EditValue.ToString() == StringLookup.bz(-69701597))
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652977), SqlDbType.Int)).Value = 3;

            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711724), SqlDbType.Int)).Value =
                UserID;
            // Department comes from SixthLimitItem. A value in NULL, or exactly -1, becomes
            // DBNull, and any other number is sent as is. Checking NULL first keeps
            // Convert.ToInt32 from running on those values.
            if (NULL.Contains(SixthLimitItem.EditValue) || Convert.ToInt32(SixthLimitItem.EditValue) == -1)
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69675292), SqlDbType.Int)).Value =
                    DBNull.Value;

            else
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69675292), SqlDbType.Int)).Value =
                    SixthLimitItem.EditValue;

            DBRes.Fill(dataSet, StringLookup.bz(-69652965), thirdReportTableName);
        }

        private void BindSecondGrid()
        {
            // Shows the table filled by LoadThirdReport under the same key.
            GridTwo.DataSource = dataSet.Tables[thirdReportTableName];
        }

        /// <summary>
        /// Fills the table BindFourthGrid shows, using the Fourth date editors, an optional text
        /// parameter and the user.
        /// </summary>
        private void LoadFifthReport()

        {
            if (DBRes.Params != null) DBRes.Params.Clear();

            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652847), SqlDbType.DateTime)).Value =
                FourthStartItem.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69726638), SqlDbType.DateTime)).Value =
                FourthEndItem.EditValue;

            // Two fixed choices each send a different fixed NVarChar(50) value under one parameter
            // name. Any other choice sends no such parameter.
            if (FourthChoiceItem.EditValue.ToString() == StringLookup.bz(-69639626))
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69651719), SqlDbType.NVarChar, 50)).Value =
                    StringLookup.bz(-69651959);

            if (FourthChoiceItem.EditValue.ToString() == StringLookup.bz(-69653447))
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69651719), SqlDbType.NVarChar, 50)).Value =
                    StringLookup.bz(-69651963);
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711724), SqlDbType.Int)).Value =
                UserID;


            DBRes.Fill(dataSet, StringLookup.bz(-69651949), StringLookup.bz(-69651913),
                CommandType.StoredProcedure);
        }

        private void BindFourthGrid_A()
        {
            // Uses the same lookup key as the table argument in LoadFifthReport's Fill call, so
            // the two must stay in step.
            GridFour.DataSource = dataSet.Tables[StringLookup.bz(-69651913)];
        }

       

        /// <summary>
        /// Fills the table BindFifthGrid shows. Besides the dates and the user, it sends only the
        /// FifthFlagItem checkbox as a Bit, so it has no optional filters.
        /// </summary>
        private void LoadSixthReport()

        {
            if (DBRes.Params != null) DBRes.Params.Clear();

            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652847), SqlDbType.DateTime)).Value =
                FifthStartItem.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69726638), SqlDbType.DateTime)).Value =
                FifthEndItem.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69651897), SqlDbType.Bit)).Value =
                FifthFlagItem.Checked;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711724), SqlDbType.Int)).Value =
                UserID;
            DBRes.Fill(dataSet, StringLookup.bz(-69651860), StringLookup.bz(-69649024),
                CommandType.StoredProcedure);
        }

        private void BindFifthGrid_A()
        {
            GridFive.DataSource = dataSet.Tables[StringLookup.bz(-69649024)];
        }

        /// <summary>
        /// Fills the table BindThirdGrid shows from StartDateEdit, EndDateEdit, the user and the
        /// optional LookupOne category, after clearing earlier parameters.
        /// </summary>
        private void LoadFourthReport()
        {
            if (DBRes.Params != null) DBRes.Params.Clear();

            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652847), SqlDbType.DateTime)).Value =
                StartDateEdit.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69726638), SqlDbType.DateTime)).Value =
                EndDateEdit.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711724), SqlDbType.Int)).Value =
                UserID;
            // LookupOne follows the NULL/-1 rule, so -1 or an empty value sends DBNull.
            if (!NULL.Contains(LookupOne.EditValue) && Convert.ToInt32(LookupOne.EditValue) > -1)
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    LookupOne.EditValue;
            else
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    DBNull.Value;

            DBRes.Fill(dataSet, StringLookup.bz(-69651775), StringLookup.bz(-69651732),
                CommandType.StoredProcedure);
        }

        private void BindThirdGrid_A()
        {
            // Reads the table under the same key as LoadFourthReport's Fill call.
            GridThree.DataSource = dataSet.Tables[StringLookup.bz(-69651732)];
        }
        /// <summary>
        /// Fills the table BindSixthGrid shows. It uses the second pair of date editors and takes
        /// LookupTwo as the optional category under the NULL/-1 rule.
        /// </summary>
        private void LoadSeventhReport()

        {
            if (DBRes.Params != null) DBRes.Params.Clear();

            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69652847), SqlDbType.DateTime)).Value =
                StartDateEdit2.EditValue;
            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69726638), SqlDbType.DateTime)).Value =
                EndDateEdit2.EditValue;

            DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711724), SqlDbType.Int)).Value =
                UserID;
            if (!NULL.Contains(LookupTwo.EditValue) && Convert.ToInt32(LookupTwo.EditValue) > -1)
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    LookupTwo.EditValue;
            else
                DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102), SqlDbType.Int)).Value =
                    DBNull.Value;

            DBRes.Fill(dataSet, StringLookup.bz(-69649008), StringLookup.bz(-69648969),
                CommandType.StoredProcedure);
        }

        private void BindSixthGrid_A()
        {
            // Shows the table filled by LoadSeventhReport, so this key must match the one in its
            // Fill call.
            GridSix.DataSource = dataSet.Tables[StringLookup.bz(-69648969)];
        }
    }
}
