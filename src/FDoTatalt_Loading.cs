using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using PluginInterface;

namespace Pos_Move
{
    /// <summary>
    /// Progress dialog of one tat-alt run. FDoTatalt has already written the run's
    /// Pos_Move_tatalt row and one Pos_Move_tatalt_detail row per ticked document, all stamped
    /// with tatalt_date; this dialog runs Pos_Move.dbo.sp_PosMove_tatalt once for each of those
    /// ticked rows, shows the progress and closes. IsDBChanged is true when at least one
    /// document was processed.
    /// </summary>
    public class FDoTatalt_Loading : FormPlugin
    {
        public FDoTatalt parent_form;
        public DateTime tatalt_date;

        private DevExpress.XtraEditors.LabelControl lblStatus;
        private ProgressBar progressBar;

        public FDoTatalt_Loading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Shown so the window is painted before the work starts. Each document is its own
        /// call outside any transaction: the first SQL error shows a message and stops, and the
        /// documents already processed stay processed.
        /// </summary>
        private void frm_Shown(object sender, EventArgs e)
        {
            DataRow[] rows = parent_form.dataSet.Tables[parent_form.tMainTable].Select("selected = 'true'");
            progressBar.Maximum = rows.Length;
            SqlCommand cmd = new SqlCommand("Pos_Move.dbo.sp_PosMove_tatalt", Conn);
            cmd.CommandType = CommandType.StoredProcedure;
            for (int i = 0; i < rows.Length; i++)
            {
                lblStatus.Text = (i + 1).ToString() + " / " + rows.Length.ToString();
                Refresh();
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@tatalt_date", SqlDbType.DateTime).Value = tatalt_date;
                cmd.Parameters.Add("@doc_date", SqlDbType.DateTime).Value = rows[i]["doc_date"];
                cmd.Parameters.Add("@doc_id", SqlDbType.Int).Value = rows[i]["doc_id"];
                cmd.Parameters.Add("@employee_id", SqlDbType.Int).Value = UserID;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SetOrShowErrMsg("Pos_Move.dbo.sp_PosMove_tatalt operation fail: " + ex.Message);
                    break;
                }
                IsDBChanged = true;
                progressBar.PerformStep();
            }
            cmd.Dispose();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(300, 13);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 34);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(376, 23);
            this.progressBar.Step = 1;
            // 
            // FDoTatalt_Loading
            // 
            this.ClientSize = new System.Drawing.Size(400, 70);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FDoTatalt_Loading";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Тат алт хийж байна...";
            this.Shown += new System.EventHandler(this.frm_Shown);
            this.ResumeLayout(false);
        }
    }
}
