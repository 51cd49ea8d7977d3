/*
 * Edits one loan repayment row in acc_move for a document. Load fills the editors from the stored
 * row when acc_move_id is set, or with today's date for a new one. Save validates the date and
 * amount, then inserts or updates that row and closes with OK. The caller sets full_id, dugaar,
 * guilgee_date and acc_move_id before showing the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using PluginInterface;

namespace Pos_Move
{
    /// <summary>
    /// Adds (acc_move_id -1) or edits one loan repayment of document full_id, the rows that
    /// pro_Orlogo_zeel_tuluvluguu lists and pro_Orlogo_zeel_tuluvluguu_delete removes. On OK,
    /// acc_move_id holds the saved repayment's id.
    /// </summary>
    public class FZeelTuluh : FormPlugin
    {
        public string full_id = string.Empty;
        public string dugaar = string.Empty;
        /// <summary>
        /// Shown in the header and used as the earliest allowed payment date.
        /// </summary>
        public DateTime guilgee_date;
        public int acc_move_id = -1;
        DataSet ds = new DataSet();

        private DevExpress.XtraEditors.LabelControl lblDoc;
        private DevExpress.XtraEditors.LabelControl lblDate;
        private DevExpress.XtraEditors.LabelControl lblAmount;
        private DevExpress.XtraEditors.LabelControl lblNote;
        private DevExpress.XtraEditors.DateEdit deDate;
        private DevExpress.XtraEditors.CalcEdit calcAmount;
        private DevExpress.XtraEditors.MemoEdit memoNote;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        public FZeelTuluh()
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            lblDoc.Text = "Баримт: " + dugaar + "   " + string.Format("{0:yyyy-MM-dd}", guilgee_date);
            // When the form is not editable the values can be viewed but not saved; Cancel still
            // closes the dialog.
            btnSave.Enabled = isEditable;
            deDate.EditValue = DateTime.Today;
            if (acc_move_id == -1)
                return;
            DBRes.AddParam(new SqlParameter("@acc_move_id", SqlDbType.Int)).Value = acc_move_id;
            DBRes.Fill(ds, "SELECT move_date, amount, note FROM acc_move WHERE acc_move_id = @acc_move_id", "acc_move");
            DataRow row = ds.Tables["acc_move"].Rows[0];
            deDate.EditValue = row["move_date"];
            calcAmount.EditValue = row["amount"];
            // A DBNull note becomes an empty string through ToString.
            memoNote.Text = row["note"].ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (NULL.Contains(deDate.EditValue))
            {
                SetOrShowErrMsg("Төлөх огноогоо оруулна уу!");
                return;
            }
            // Only the date parts are compared, so a payment on the document's own day passes
            // whatever the two times are.
            if (deDate.DateTime.Date < guilgee_date.Date)
            {
                SetOrShowErrMsg("Төлөх огноо баримтын огнооноос өмнө байж болохгүй!");
                return;
            }
            // Zero and negative amounts are both rejected.
            if (calcAmount.Value <= 0)
            {
                SetOrShowErrMsg("Төлөх дүнгээ оруулна уу!");
                return;
            }
            // In insert mode, the SELECT @@IDENTITY after the INSERT returns the new row's
            // identity as the scalar result.
            SqlCommand cmd = new SqlCommand(acc_move_id == -1
                ? "INSERT INTO acc_move (main_id, move_date, amount, note, user_id) VALUES (@main_id, @move_date, @amount, @note, @user_id) SELECT @@IDENTITY"
                : "UPDATE acc_move SET move_date = @move_date, amount = @amount, note = @note, user_id = @user_id WHERE acc_move_id = @acc_move_id", Conn);
            // All parameters are added in both modes. The UPDATE never uses @main_id, so an edited
            // repayment stays on its document, and the INSERT does not use @acc_move_id.
            cmd.Parameters.Add("@main_id", SqlDbType.NVarChar, 50).Value = full_id;
            cmd.Parameters.Add("@move_date", SqlDbType.DateTime).Value = deDate.DateTime;
            cmd.Parameters.Add("@amount", SqlDbType.Decimal).Value = calcAmount.Value;
            cmd.Parameters.Add("@note", SqlDbType.NVarChar, 500).Value = memoNote.Text.Trim();
            cmd.Parameters.Add("@user_id", SqlDbType.Int).Value = UserID;
            cmd.Parameters.Add("@acc_move_id", SqlDbType.Int).Value = acc_move_id;
            try
            {
                // acc_move_id is replaced only after the insert succeeds, so on OK the caller
                // reads the new id.
                if (acc_move_id == -1)
                    acc_move_id = Convert.ToInt32(cmd.ExecuteScalar());
                else
                    cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // A failed save keeps the dialog open with the entered values, and acc_move_id
                // keeps its old value.
                SetOrShowErrMsg("үйлдэл амжилтгүй боллоо: " + ex.Message);
                return;
            }
            finally
            {
                // Runs on every path, including the return in the catch block.
                cmd.Dispose();
            }
            IsDBChanged = true;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblDoc = new DevExpress.XtraEditors.LabelControl();
            this.lblDate = new DevExpress.XtraEditors.LabelControl();
            this.lblAmount = new DevExpress.XtraEditors.LabelControl();
            this.lblNote = new DevExpress.XtraEditors.LabelControl();
            this.deDate = new DevExpress.XtraEditors.DateEdit();
            this.calcAmount = new DevExpress.XtraEditors.CalcEdit();
            this.memoNote = new DevExpress.XtraEditors.MemoEdit();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lblDoc
            // 
            this.lblDoc.Location = new System.Drawing.Point(12, 12);
            this.lblDoc.Name = "lblDoc";
            this.lblDoc.Size = new System.Drawing.Size(300, 13);
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(12, 41);
            this.lblDate.Name = "lblDate";
            this.lblDate.Text = "Огноо:";
            // 
            // deDate
            // 
            this.deDate.Location = new System.Drawing.Point(100, 38);
            this.deDate.Name = "deDate";
            this.deDate.Size = new System.Drawing.Size(120, 20);
            this.deDate.TabIndex = 0;
            // 
            // lblAmount
            // 
            this.lblAmount.Location = new System.Drawing.Point(12, 67);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Text = "Төлөх дүн:";
            // 
            // calcAmount
            // 
            this.calcAmount.Location = new System.Drawing.Point(100, 64);
            this.calcAmount.Name = "calcAmount";
            this.calcAmount.Properties.DisplayFormat.FormatString = "n2";
            this.calcAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcAmount.Size = new System.Drawing.Size(120, 20);
            this.calcAmount.TabIndex = 1;
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(12, 93);
            this.lblNote.Name = "lblNote";
            this.lblNote.Text = "Тайлбар:";
            // 
            // memoNote
            // 
            this.memoNote.Location = new System.Drawing.Point(100, 90);
            this.memoNote.Name = "memoNote";
            this.memoNote.Size = new System.Drawing.Size(232, 60);
            this.memoNote.TabIndex = 2;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(144, 162);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(91, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Хадгалах";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(241, 162);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Болих";
            // 
            // FZeelTuluh
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 197);
            this.Controls.Add(this.lblDoc);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.deDate);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.calcAmount);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.memoNote);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FZeelTuluh";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Зээлийн төлөлт";
            this.Load += new System.EventHandler(this.frm_Load);
            this.ResumeLayout(false);
        }
    }
}
