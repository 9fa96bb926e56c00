namespace Mars.inPhoto.PS.Gui
{
    partial class ParametersForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersForm));
            this.label1 = new System.Windows.Forms.Label();
            this.tbZoom = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.cbMetType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbResolution = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbImageQuality = new System.Windows.Forms.ComboBox();
            this.cbWhiteBalance = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbISO = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbFocusingZone = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbFlashMode = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblZoom = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cbTv = new System.Windows.Forms.ComboBox();
            this.cbAv = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cbExpComp = new System.Windows.Forms.ComboBox();
            this.cbFlashComp = new System.Windows.Forms.ComboBox();
            this.tbMode = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cbRedEyeCorr = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.tbZoom)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbZoom
            // 
            resources.ApplyResources(this.tbZoom, "tbZoom");
            this.tbZoom.LargeChange = 3;
            this.tbZoom.Maximum = 6;
            this.tbZoom.Name = "tbZoom";
            this.tbZoom.Scroll += new System.EventHandler(this.tbZoom_Scroll);
            this.tbZoom.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbZoom_KeyUp);
            this.tbZoom.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbZoom_MouseUp);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbMetType
            // 
            resources.ApplyResources(this.cbMetType, "cbMetType");
            this.cbMetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMetType.FormattingEnabled = true;
            this.cbMetType.Name = "cbMetType";
            this.cbMetType.SelectedIndexChanged += new System.EventHandler(this.cbMetType_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbResolution
            // 
            resources.ApplyResources(this.cbResolution, "cbResolution");
            this.cbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbResolution.FormattingEnabled = true;
            this.cbResolution.Name = "cbResolution";
            this.cbResolution.SelectedIndexChanged += new System.EventHandler(this.cbResolution_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbImageQuality
            // 
            resources.ApplyResources(this.cbImageQuality, "cbImageQuality");
            this.cbImageQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbImageQuality.FormattingEnabled = true;
            this.cbImageQuality.Items.AddRange(new object[] {
            resources.GetString("cbImageQuality.Items"),
            resources.GetString("cbImageQuality.Items1"),
            resources.GetString("cbImageQuality.Items2")});
            this.cbImageQuality.Name = "cbImageQuality";
            this.cbImageQuality.SelectedIndexChanged += new System.EventHandler(this.cbImageQuality_SelectedIndexChanged);
            // 
            // cbWhiteBalance
            // 
            resources.ApplyResources(this.cbWhiteBalance, "cbWhiteBalance");
            this.cbWhiteBalance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWhiteBalance.FormattingEnabled = true;
            this.cbWhiteBalance.Items.AddRange(new object[] {
            resources.GetString("cbWhiteBalance.Items"),
            resources.GetString("cbWhiteBalance.Items1"),
            resources.GetString("cbWhiteBalance.Items2"),
            resources.GetString("cbWhiteBalance.Items3"),
            resources.GetString("cbWhiteBalance.Items4"),
            resources.GetString("cbWhiteBalance.Items5"),
            resources.GetString("cbWhiteBalance.Items6")});
            this.cbWhiteBalance.Name = "cbWhiteBalance";
            this.cbWhiteBalance.SelectedIndexChanged += new System.EventHandler(this.cbWhiteBalance_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbISO
            // 
            resources.ApplyResources(this.cbISO, "cbISO");
            this.cbISO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbISO.FormattingEnabled = true;
            this.cbISO.Items.AddRange(new object[] {
            resources.GetString("cbISO.Items"),
            resources.GetString("cbISO.Items1"),
            resources.GetString("cbISO.Items2"),
            resources.GetString("cbISO.Items3"),
            resources.GetString("cbISO.Items4"),
            resources.GetString("cbISO.Items5"),
            resources.GetString("cbISO.Items6")});
            this.cbISO.Name = "cbISO";
            this.cbISO.SelectedIndexChanged += new System.EventHandler(this.cbISO_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbFocusingZone
            // 
            resources.ApplyResources(this.cbFocusingZone, "cbFocusingZone");
            this.cbFocusingZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFocusingZone.FormattingEnabled = true;
            this.cbFocusingZone.Items.AddRange(new object[] {
            resources.GetString("cbFocusingZone.Items"),
            resources.GetString("cbFocusingZone.Items1"),
            resources.GetString("cbFocusingZone.Items2"),
            resources.GetString("cbFocusingZone.Items3")});
            this.cbFocusingZone.Name = "cbFocusingZone";
            this.cbFocusingZone.SelectedIndexChanged += new System.EventHandler(this.cbFocusingZone_SelectedIndexChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cbFlashMode
            // 
            resources.ApplyResources(this.cbFlashMode, "cbFlashMode");
            this.cbFlashMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFlashMode.FormattingEnabled = true;
            this.cbFlashMode.Items.AddRange(new object[] {
            resources.GetString("cbFlashMode.Items"),
            resources.GetString("cbFlashMode.Items1"),
            resources.GetString("cbFlashMode.Items2")});
            this.cbFlashMode.Name = "cbFlashMode";
            this.cbFlashMode.SelectedIndexChanged += new System.EventHandler(this.cbFlashMode_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label9, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbFlashMode, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label8, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.cbFocusingZone, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.cbISO, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.label7, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbWhiteBalance, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbMetType, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label6, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cbImageQuality, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.cbResolution, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.cbTv, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.cbAv, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label11, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.label12, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.cbExpComp, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.cbFlashComp, 4, 5);
            this.tableLayoutPanel1.Controls.Add(this.tbMode, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.label14, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.cbRedEyeCorr, 4, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.lblZoom, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.tbZoom, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // lblZoom
            // 
            resources.ApplyResources(this.lblZoom, "lblZoom");
            this.lblZoom.Name = "lblZoom";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cbTv
            // 
            resources.ApplyResources(this.cbTv, "cbTv");
            this.cbTv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTv.FormattingEnabled = true;
            this.cbTv.Items.AddRange(new object[] {
            resources.GetString("cbTv.Items"),
            resources.GetString("cbTv.Items1"),
            resources.GetString("cbTv.Items2")});
            this.cbTv.Name = "cbTv";
            this.cbTv.SelectedIndexChanged += new System.EventHandler(this.cbTv_SelectedIndexChanged);
            // 
            // cbAv
            // 
            resources.ApplyResources(this.cbAv, "cbAv");
            this.cbAv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAv.FormattingEnabled = true;
            this.cbAv.Items.AddRange(new object[] {
            resources.GetString("cbAv.Items"),
            resources.GetString("cbAv.Items1"),
            resources.GetString("cbAv.Items2")});
            this.cbAv.Name = "cbAv";
            this.cbAv.SelectedIndexChanged += new System.EventHandler(this.cbAv_SelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // cbExpComp
            // 
            resources.ApplyResources(this.cbExpComp, "cbExpComp");
            this.cbExpComp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExpComp.FormattingEnabled = true;
            this.cbExpComp.Items.AddRange(new object[] {
            resources.GetString("cbExpComp.Items"),
            resources.GetString("cbExpComp.Items1"),
            resources.GetString("cbExpComp.Items2")});
            this.cbExpComp.Name = "cbExpComp";
            this.cbExpComp.SelectedIndexChanged += new System.EventHandler(this.cbExpComp_SelectedIndexChanged);
            // 
            // cbFlashComp
            // 
            resources.ApplyResources(this.cbFlashComp, "cbFlashComp");
            this.cbFlashComp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFlashComp.FormattingEnabled = true;
            this.cbFlashComp.Items.AddRange(new object[] {
            resources.GetString("cbFlashComp.Items"),
            resources.GetString("cbFlashComp.Items1"),
            resources.GetString("cbFlashComp.Items2")});
            this.cbFlashComp.Name = "cbFlashComp";
            this.cbFlashComp.SelectedIndexChanged += new System.EventHandler(this.cbFlashComp_SelectedIndexChanged);
            // 
            // tbMode
            // 
            resources.ApplyResources(this.tbMode, "tbMode");
            this.tbMode.Name = "tbMode";
            this.tbMode.ReadOnly = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // cbRedEyeCorr
            // 
            resources.ApplyResources(this.cbRedEyeCorr, "cbRedEyeCorr");
            this.cbRedEyeCorr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRedEyeCorr.FormattingEnabled = true;
            this.cbRedEyeCorr.Name = "cbRedEyeCorr";
            this.cbRedEyeCorr.SelectedIndexChanged += new System.EventHandler(this.cbRedEyeCorr_SelectedIndexChanged);
            // 
            // ParametersForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ParametersForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ParametersForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tbZoom)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar tbZoom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbMetType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbResolution;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbImageQuality;
        private System.Windows.Forms.ComboBox cbWhiteBalance;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbISO;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbFocusingZone;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbFlashMode;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblZoom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbTv;
        private System.Windows.Forms.ComboBox cbAv;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cbExpComp;
        private System.Windows.Forms.ComboBox cbFlashComp;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbMode;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cbRedEyeCorr;
    }
}
