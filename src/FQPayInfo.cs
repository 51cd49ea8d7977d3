/*
 * Shows one record, selected by full_id, in read-only editors. When the form is shown it passes
 * GetData and DataBind to FormPlugin.ShowLoading. GetData fills the "Table" table of dsData from
 * DBRes, and DataBind copies the first row of that table into the controls. DataBind reads only
 * what GetData stored, so GetData must run first, and full_id must be set before the form is
 * shown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using PluginInterface;

namespace Pos_Move
{
    public class FQPayInfo : FormPlugin
    {
        private IContainer components = null;

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnExit;
        /// <summary>
        /// Shared between GetData, which fills its "Table" table, and DataBind, which reads it.
        /// </summary>
        private DataSet dsData = new DataSet();
        CalcEdit ceMoney;
        CalcEdit ceMatMoney;
        LabelControl label19;
        LabelControl label2;
        LabelControl label3;
        CalcEdit ceServiceMoney;
        TextEdit textEdit2;
        LabelControl label1;
        LabelControl label6;
        TextEdit textEdit1;
        LabelControl label5;
        TextEdit textEdit3;
        LabelControl label4;
        TextEdit textEdit4;
        LabelControl label7;
        TextEdit textEdit5;
        LabelControl label8;
        TextEdit textEdit6;
        LabelControl label9;
        TextEdit textEdit7;
        MemoEdit meRemark;
        LabelControl label10;
        LabelControl label11;
        TextEdit textEdit8;
        LabelControl label12;
        TextEdit textEdit9;
        public string full_id = string.Empty;

        public FQPayInfo()
        {
            InitializeComponent();
        }

        private void FQPayInfo_Load(object sender, EventArgs e)
        {
        }

        private void FQPayInfo_Shown(object sender, EventArgs e)
        {
            // Loading starts on Shown rather than Load, and FQPayInfo_Load does nothing.
            FormPlugin.ShowLoading(this.GetData, this.DataBind);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.ceMoney = new DevExpress.XtraEditors.CalcEdit();
            this.ceMatMoney = new DevExpress.XtraEditors.CalcEdit();
            this.label19 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.ceServiceMoney = new DevExpress.XtraEditors.CalcEdit();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label6 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.label5 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.label7 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
            this.label8 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
            this.label9 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit7 = new DevExpress.XtraEditors.TextEdit();
            this.meRemark = new DevExpress.XtraEditors.MemoEdit();
            this.label10 = new DevExpress.XtraEditors.LabelControl();
            this.label11 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit8 = new DevExpress.XtraEditors.TextEdit();
            this.label12 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit9 = new DevExpress.XtraEditors.TextEdit();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.ceMoney.Properties)).BeginInit();
            ((ISupportInitialize)(this.ceMatMoney.Properties)).BeginInit();
            ((ISupportInitialize)(this.ceServiceMoney.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit7.Properties)).BeginInit();
            ((ISupportInitialize)(this.meRemark.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit8.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit9.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnExit);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Location = new Point(0, 411);
            this.panelControl1.Name = StringDecoder.bx(529923612);
            this.panelControl1.Size = new Size(499, 46);
            this.panelControl1.TabIndex = 13;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.btnExit.Location = new Point(398, 11);
            this.btnExit.Name = StringDecoder.bx(529914897);
            this.btnExit.Size = new Size(91, 23);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = StringDecoder.bx(529914910);
            // 
            // ceMoney
            // 
            this.ceMoney.Location = new Point(156, 51);
            this.ceMoney.Name = StringDecoder.bx(529919743);
            this.ceMoney.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.ceMoney.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.ceMoney.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.ceMoney.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ceMoney.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.ceMoney.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ceMoney.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.ceMoney.Properties.NullText = StringDecoder.bx(529919727);
            this.ceMoney.Properties.ReadOnly = true;
            this.ceMoney.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.ceMoney.Size = new Size(161, 20);
            this.ceMoney.TabIndex = 1;
            // 
            // ceMatMoney
            // 
            this.ceMatMoney.Location = new Point(156, 117);
            this.ceMatMoney.Name = StringDecoder.bx(529919704);
            this.ceMatMoney.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.ceMatMoney.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.ceMatMoney.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.ceMatMoney.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ceMatMoney.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.ceMatMoney.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ceMatMoney.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.ceMatMoney.Properties.NullText = StringDecoder.bx(529919727);
            this.ceMatMoney.Properties.ReadOnly = true;
            this.ceMatMoney.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.ceMatMoney.Size = new Size(161, 20);
            this.ceMatMoney.TabIndex = 4;
            // 
            // label19
            // 
            this.label19.Location = new Point(60, 54);
            this.label19.Name = StringDecoder.bx(529919692);
            this.label19.Size = new Size(90, 13);
            this.label19.TabIndex = 52;
            this.label19.Text = StringDecoder.bx(529919520);
            // 
            // label2
            // 
            this.label2.Location = new Point(57, 120);
            this.label2.Name = StringDecoder.bx(529919497);
            this.label2.Size = new Size(93, 13);
            this.label2.TabIndex = 53;
            this.label2.Text = StringDecoder.bx(529919613);
            // 
            // label3
            // 
            this.label3.Location = new Point(99, 142);
            this.label3.Name = StringDecoder.bx(529919558);
            this.label3.Size = new Size(51, 13);
            this.label3.TabIndex = 55;
            this.label3.Text = StringDecoder.bx(529919930);
            // 
            // ceServiceMoney
            // 
            this.ceServiceMoney.Location = new Point(156, 139);
            this.ceServiceMoney.Name = StringDecoder.bx(529919893);
            this.ceServiceMoney.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.ceServiceMoney.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.ceServiceMoney.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.ceServiceMoney.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ceServiceMoney.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.ceServiceMoney.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ceServiceMoney.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.ceServiceMoney.Properties.NullText = StringDecoder.bx(529919727);
            this.ceServiceMoney.Properties.ReadOnly = true;
            this.ceServiceMoney.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.ceServiceMoney.Size = new Size(161, 20);
            this.ceServiceMoney.TabIndex = 5;
            // 
            // textEdit2
            // 
            this.textEdit2.Location = new Point(156, 73);
            this.textEdit2.Name = StringDecoder.bx(529919874);
            this.textEdit2.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.textEdit2.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.textEdit2.Properties.ReadOnly = true;
            this.textEdit2.Size = new Size(278, 20);
            this.textEdit2.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new Point(51, 76);
            this.label1.Name = StringDecoder.bx(529919993);
            this.label1.Size = new Size(99, 13);
            this.label1.TabIndex = 196;
            this.label1.Text = StringDecoder.bx(529919981);
            // 
            // label6
            // 
            this.label6.Location = new Point(54, 32);
            this.label6.Name = StringDecoder.bx(529919800);
            this.label6.Size = new Size(96, 13);
            this.label6.TabIndex = 198;
            this.label6.Text = StringDecoder.bx(529919788);
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new Point(156, 29);
            this.textEdit1.Name = StringDecoder.bx(529919863);
            this.textEdit1.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.textEdit1.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.textEdit1.Properties.ReadOnly = true;
            this.textEdit1.Size = new Size(278, 20);
            this.textEdit1.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.Location = new Point(50, 98);
            this.label5.Name = StringDecoder.bx(529919846);
            this.label5.Size = new Size(100, 13);
            this.label5.TabIndex = 200;
            this.label5.Text = StringDecoder.bx(529919837);
            // 
            // textEdit3
            // 
            this.textEdit3.Location = new Point(156, 95);
            this.textEdit3.Name = StringDecoder.bx(529919144);
            this.textEdit3.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.textEdit3.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.textEdit3.Properties.ReadOnly = true;
            this.textEdit3.Size = new Size(278, 20);
            this.textEdit3.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new Point(132, 183);
            this.label4.Name = StringDecoder.bx(529919104);
            this.label4.Size = new Size(18, 13);
            this.label4.TabIndex = 202;
            this.label4.Text = StringDecoder.bx(529919223);
            // 
            // textEdit4
            // 
            this.textEdit4.Location = new Point(156, 180);
            this.textEdit4.Name = StringDecoder.bx(529919200);
            this.textEdit4.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.textEdit4.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.textEdit4.Properties.ReadOnly = true;
            this.textEdit4.Size = new Size(278, 20);
            this.textEdit4.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.Location = new Point(84, 205);
            this.label7.Name = StringDecoder.bx(529919185);
            this.label7.Size = new Size(66, 13);
            this.label7.TabIndex = 204;
            this.label7.Text = StringDecoder.bx(529919172);
            // 
            // textEdit5
            // 
            this.textEdit5.Location = new Point(156, 202);
            this.textEdit5.Name = StringDecoder.bx(529919032);
            this.textEdit5.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.textEdit5.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.textEdit5.Properties.ReadOnly = true;
            this.textEdit5.Size = new Size(278, 20);
            this.textEdit5.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.Location = new Point(84, 227);
            this.label8.Name = StringDecoder.bx(529914972);
            this.label8.Size = new Size(66, 13);
            this.label8.TabIndex = 206;
            this.label8.Text = StringDecoder.bx(529919021);
            // 
            // textEdit6
            // 
            this.textEdit6.Location = new Point(156, 224);
            this.textEdit6.Name = StringDecoder.bx(529918977);
            this.textEdit6.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.textEdit6.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.textEdit6.Properties.ReadOnly = true;
            this.textEdit6.Size = new Size(278, 20);
            this.textEdit6.TabIndex = 8;
            // 
            // label9
            // 
            this.label9.Location = new Point(73, 249);
            this.label9.Name = StringDecoder.bx(529918874);
            this.label9.Size = new Size(77, 13);
            this.label9.TabIndex = 208;
            this.label9.Text = StringDecoder.bx(529919090);
            // 
            // textEdit7
            // 
            this.textEdit7.Location = new Point(156, 246);
            this.textEdit7.Name = StringDecoder.bx(529919083);
            this.textEdit7.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.textEdit7.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.textEdit7.Properties.ReadOnly = true;
            this.textEdit7.Size = new Size(278, 20);
            this.textEdit7.TabIndex = 9;
            // 
            // meRemark
            // 
            this.meRemark.Location = new Point(156, 268);
            this.meRemark.Name = StringDecoder.bx(529919041);
            this.meRemark.Size = new Size(278, 76);
            this.meRemark.TabIndex = 10;
            // 
            // label10
            // 
            this.label10.Location = new Point(62, 270);
            this.label10.Name = StringDecoder.bx(529918949);
            this.label10.Size = new Size(88, 13);
            this.label10.TabIndex = 210;
            this.label10.Text = StringDecoder.bx(529919417);
            // 
            // label11
            // 
            this.label11.Location = new Point(69, 349);
            this.label11.Name = StringDecoder.bx(529918747);
            this.label11.Size = new Size(81, 13);
            this.label11.TabIndex = 212;
            this.label11.Text = StringDecoder.bx(529919376);
            // 
            // textEdit8
            // 
            this.textEdit8.Location = new Point(156, 346);
            this.textEdit8.Name = StringDecoder.bx(529919481);
            this.textEdit8.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.textEdit8.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.textEdit8.Properties.ReadOnly = true;
            this.textEdit8.Size = new Size(161, 20);
            this.textEdit8.TabIndex = 11;
            // 
            // label12
            // 
            this.label12.Location = new Point(58, 371);
            this.label12.Name = StringDecoder.bx(529919469);
            this.label12.Size = new Size(92, 13);
            this.label12.TabIndex = 214;
            this.label12.Text = StringDecoder.bx(529919424);
            // 
            // textEdit9
            // 
            this.textEdit9.Location = new Point(156, 368);
            this.textEdit9.Name = StringDecoder.bx(529919275);
            this.textEdit9.Properties.AppearanceReadOnly.BackColor = Color.White;
            this.textEdit9.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.textEdit9.Properties.ReadOnly = true;
            this.textEdit9.Size = new Size(161, 20);
            this.textEdit9.TabIndex = 12;
            // 
            // FQPayInfo
            // 
            this.Appearance.BackColor = Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new Size(499, 457);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textEdit9);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textEdit8);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.meRemark);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.textEdit7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textEdit6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textEdit5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textEdit4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textEdit3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textEdit1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textEdit2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ceServiceMoney);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.ceMatMoney);
            this.Controls.Add(this.ceMoney);
            this.Controls.Add(this.panelControl1);
            this.Name = StringDecoder.bx(529919258);
            this.ShowIcon = false;
            this.Text = StringDecoder.bx(529919242);
            this.Load += new EventHandler(this.FQPayInfo_Load);
            this.Shown += new EventHandler(this.FQPayInfo_Shown);
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.ceMoney.Properties)).EndInit();
            ((ISupportInitialize)(this.ceMatMoney.Properties)).EndInit();
            ((ISupportInitialize)(this.ceServiceMoney.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit5.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit6.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit7.Properties)).EndInit();
            ((ISupportInitialize)(this.meRemark.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit8.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit9.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //加载数据
        private void GetData()
        { 
            // The parameter is added to DBRes before Fill, so the "R_GetUserInfo" call receives it
            // as an NVarChar of size 50.
            FormPlugin.DBRes.AddParam(new SqlParameter("@QueueID", SqlDbType.NVarChar, 50)).Value = full_id;

            FormPlugin.DBRes.Fill(dsData, "R_GetUserInfo", "Table");
        }
        //显示数据
        private void DataBind()
        {
            // With no rows the editors keep their defaults, and returning early avoids the
            // exception that indexing Rows[0] would throw.
            if ((dsData.Tables["Table"].Rows.Count == 0))
            {
                return;
            }
            DataRow dr = dsData.Tables["Table"].Rows[0];
            textEdit1.EditValue = dr["UserLastName"];
            ceMoney.EditValue = dr["Money"];
            textEdit2.EditValue = dr["CompanyName"];
            textEdit3.EditValue = dr["CompanyIRDAdd"];
            ceMatMoney.EditValue = dr["MatMoney"];
            textEdit4.EditValue = dr["RibtaName"];
            textEdit5.EditValue = dr["BankName"];
            textEdit6.EditValue = dr["BankAcccountNo"];
            textEdit7.EditValue = dr["BankKey"];
            ceServiceMoney.EditValue = dr["ServiceMoney"];
            meRemark.EditValue = dr["Remark"];
            // TermNo and KUserNow both pass through the same format string before display.
            textEdit8.EditValue = string.Format(StringDecoder.bx(529909908), dr["TermNo"]);
            textEdit9.EditValue = string.Format(StringDecoder.bx(529909908), dr["KUserNow"]);
        }
    }
}
