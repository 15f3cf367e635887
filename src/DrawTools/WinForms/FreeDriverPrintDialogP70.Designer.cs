namespace DrawTools.WinForms
{
    partial class FreeDriverPrintDialogP70
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox dropName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton rdSelect;
        private System.Windows.Forms.RadioButton rdAll;
        private System.Windows.Forms.NumericUpDown numAgain;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numEnd;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numStart;
        private System.Windows.Forms.NumericUpDown dr_heidu;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rb_m1;
        private System.Windows.Forms.RadioButton rb_m0;
        private System.Windows.Forms.RadioButton rb_m4;
        private System.Windows.Forms.RadioButton rb_m3;
        private System.Windows.Forms.RadioButton rb_m2;
        private System.Windows.Forms.DomainUpDown cutterDeviation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FreeDriverPrintDialogP70));
            groupBox1 = new System.Windows.Forms.GroupBox();
            dropName = new System.Windows.Forms.ComboBox();
            label1 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            numEnd = new System.Windows.Forms.NumericUpDown();
            label10 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            numStart = new System.Windows.Forms.NumericUpDown();
            label8 = new System.Windows.Forms.Label();
            rdSelect = new System.Windows.Forms.RadioButton();
            rdAll = new System.Windows.Forms.RadioButton();
            groupBox3 = new System.Windows.Forms.GroupBox();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            cutterDeviation = new System.Windows.Forms.DomainUpDown();
            rb_m4 = new System.Windows.Forms.RadioButton();
            rb_m3 = new System.Windows.Forms.RadioButton();
            rb_m2 = new System.Windows.Forms.RadioButton();
            rb_m1 = new System.Windows.Forms.RadioButton();
            rb_m0 = new System.Windows.Forms.RadioButton();
            dr_heidu = new System.Windows.Forms.NumericUpDown();
            label2 = new System.Windows.Forms.Label();
            numAgain = new System.Windows.Forms.NumericUpDown();
            label6 = new System.Windows.Forms.Label();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            groupBox4 = new System.Windows.Forms.GroupBox();
            radioButton2 = new System.Windows.Forms.RadioButton();
            radioButton1 = new System.Windows.Forms.RadioButton();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numEnd).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numStart).BeginInit();
            groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dr_heidu).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numAgain).BeginInit();
            groupBox4.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(dropName);
            groupBox1.Controls.Add(label1);
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(256, 51);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "打印机";
            // 
            // dropName
            // 
            dropName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            dropName.FormattingEnabled = true;
            dropName.Location = new System.Drawing.Point(70, 20);
            dropName.Name = "dropName";
            dropName.Size = new System.Drawing.Size(163, 20);
            dropName.TabIndex = 4;
            dropName.SelectedIndexChanged += dropName_SelectedIndexChanged;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(10, 25);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(53, 12);
            label1.TabIndex = 0;
            label1.Text = "名称(N):";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(numEnd);
            groupBox2.Controls.Add(label10);
            groupBox2.Controls.Add(label9);
            groupBox2.Controls.Add(numStart);
            groupBox2.Controls.Add(label8);
            groupBox2.Controls.Add(rdSelect);
            groupBox2.Controls.Add(rdAll);
            groupBox2.Location = new System.Drawing.Point(12, 69);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(256, 110);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "打印范围";
            // 
            // numEnd
            // 
            numEnd.Enabled = false;
            numEnd.Location = new System.Drawing.Point(172, 81);
            numEnd.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numEnd.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numEnd.Name = "numEnd";
            numEnd.Size = new System.Drawing.Size(60, 21);
            numEnd.TabIndex = 6;
            numEnd.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(125, 85);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(41, 12);
            label10.TabIndex = 5;
            label10.Text = "到(T):";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(12, 85);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(41, 12);
            label9.TabIndex = 4;
            label9.Text = "从(F):";
            // 
            // numStart
            // 
            numStart.Enabled = false;
            numStart.Location = new System.Drawing.Point(59, 81);
            numStart.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numStart.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numStart.Name = "numStart";
            numStart.Size = new System.Drawing.Size(60, 21);
            numStart.TabIndex = 3;
            numStart.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(110, 58);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(95, 12);
            label8.TabIndex = 2;
            label8.Text = "共有 %N% 条记录";
            label8.Visible = false;
            // 
            // rdSelect
            // 
            rdSelect.AutoSize = true;
            rdSelect.Enabled = false;
            rdSelect.Location = new System.Drawing.Point(12, 56);
            rdSelect.Name = "rdSelect";
            rdSelect.Size = new System.Drawing.Size(89, 16);
            rdSelect.TabIndex = 1;
            rdSelect.Text = "指定范围(G)";
            rdSelect.UseVisualStyleBackColor = true;
            rdSelect.CheckedChanged += rdSelect_CheckedChanged;
            // 
            // rdAll
            // 
            rdAll.AutoSize = true;
            rdAll.Location = new System.Drawing.Point(12, 26);
            rdAll.Name = "rdAll";
            rdAll.Size = new System.Drawing.Size(89, 16);
            rdAll.TabIndex = 0;
            rdAll.Text = "默认打印(A)";
            rdAll.UseVisualStyleBackColor = true;
            rdAll.CheckedChanged += rdAll_CheckedChanged;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(label5);
            groupBox3.Controls.Add(label4);
            groupBox3.Controls.Add(label3);
            groupBox3.Controls.Add(cutterDeviation);
            groupBox3.Controls.Add(rb_m4);
            groupBox3.Controls.Add(rb_m3);
            groupBox3.Controls.Add(rb_m2);
            groupBox3.Controls.Add(rb_m1);
            groupBox3.Controls.Add(rb_m0);
            groupBox3.Controls.Add(dr_heidu);
            groupBox3.Controls.Add(label2);
            groupBox3.Controls.Add(numAgain);
            groupBox3.Controls.Add(label6);
            groupBox3.Location = new System.Drawing.Point(275, 12);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(275, 215);
            groupBox3.TabIndex = 2;
            groupBox3.TabStop = false;
            groupBox3.Text = "打印份数";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(150, 175);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(29, 12);
            label5.TabIndex = 16;
            label5.Text = "毫米";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Enabled = false;
            label4.Location = new System.Drawing.Point(16, 194);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(161, 12);
            label4.TabIndex = 15;
            label4.Text = "（正值：下偏，负值：上偏）";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.Location = new System.Drawing.Point(15, 175);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(77, 12);
            label3.TabIndex = 14;
            label3.Text = "切刀偏移(C):";
            // 
            // cutterDeviation
            // 
            cutterDeviation.Location = new System.Drawing.Point(95, 170);
            cutterDeviation.Name = "cutterDeviation";
            cutterDeviation.Size = new System.Drawing.Size(50, 21);
            cutterDeviation.TabIndex = 13;
            cutterDeviation.Text = "0";
            cutterDeviation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // rb_m4
            // 
            rb_m4.AutoSize = true;
            rb_m4.Location = new System.Drawing.Point(15, 145);
            rb_m4.Margin = new System.Windows.Forms.Padding(2);
            rb_m4.Name = "rb_m4";
            rb_m4.Size = new System.Drawing.Size(95, 16);
            rb_m4.TabIndex = 12;
            rb_m4.Text = "连续手动切纸";
            rb_m4.UseVisualStyleBackColor = true;
            // 
            // rb_m3
            // 
            rb_m3.AutoSize = true;
            rb_m3.Location = new System.Drawing.Point(15, 120);
            rb_m3.Margin = new System.Windows.Forms.Padding(2);
            rb_m3.Name = "rb_m3";
            rb_m3.Size = new System.Drawing.Size(131, 16);
            rb_m3.TabIndex = 11;
            rb_m3.Text = "当前任务结束后切纸";
            rb_m3.UseVisualStyleBackColor = true;
            // 
            // rb_m2
            // 
            rb_m2.AutoSize = true;
            rb_m2.Location = new System.Drawing.Point(15, 95);
            rb_m2.Margin = new System.Windows.Forms.Padding(2);
            rb_m2.Name = "rb_m2";
            rb_m2.Size = new System.Drawing.Size(95, 16);
            rb_m2.TabIndex = 10;
            rb_m2.Text = "连续自动切纸";
            rb_m2.UseVisualStyleBackColor = true;
            // 
            // rb_m1
            // 
            rb_m1.AutoSize = true;
            rb_m1.Location = new System.Drawing.Point(15, 70);
            rb_m1.Margin = new System.Windows.Forms.Padding(2);
            rb_m1.Name = "rb_m1";
            rb_m1.Size = new System.Drawing.Size(155, 16);
            rb_m1.TabIndex = 9;
            rb_m1.Text = "打印结束后走至切纸口处";
            rb_m1.UseVisualStyleBackColor = true;
            // 
            // rb_m0
            // 
            rb_m0.AutoSize = true;
            rb_m0.Location = new System.Drawing.Point(15, 45);
            rb_m0.Margin = new System.Windows.Forms.Padding(2);
            rb_m0.Name = "rb_m0";
            rb_m0.Size = new System.Drawing.Size(155, 16);
            rb_m0.TabIndex = 8;
            rb_m0.Text = "打印结束后走至撕纸口处";
            rb_m0.UseVisualStyleBackColor = true;
            // 
            // dr_heidu
            // 
            dr_heidu.Location = new System.Drawing.Point(197, 13);
            dr_heidu.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            dr_heidu.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            dr_heidu.Name = "dr_heidu";
            dr_heidu.Size = new System.Drawing.Size(60, 21);
            dr_heidu.TabIndex = 7;
            dr_heidu.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(142, 19);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(53, 12);
            label2.TabIndex = 6;
            label2.Text = "黑度(H):";
            // 
            // numAgain
            // 
            numAgain.Location = new System.Drawing.Point(72, 13);
            numAgain.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numAgain.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numAgain.Name = "numAgain";
            numAgain.Size = new System.Drawing.Size(60, 21);
            numAgain.TabIndex = 5;
            numAgain.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numAgain.ValueChanged += numAgain_ValueChanged;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(15, 19);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(53, 12);
            label6.TabIndex = 1;
            label6.Text = "份数(D):";
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(370, 235);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 3;
            btnOK.Text = "确定(O)";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(450, 235);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "取消(C)";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // groupBox4
            // 
            groupBox4.BackColor = System.Drawing.Color.Transparent;
            groupBox4.Controls.Add(radioButton2);
            groupBox4.Controls.Add(radioButton1);
            groupBox4.Location = new System.Drawing.Point(12, 186);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(256, 41);
            groupBox4.TabIndex = 9;
            groupBox4.TabStop = false;
            groupBox4.Text = "标签分隔类型";
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Location = new System.Drawing.Point(70, 17);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new System.Drawing.Size(47, 16);
            radioButton2.TabIndex = 10;
            radioButton2.Tag = "1";
            radioButton2.Text = "黑标";
            radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Checked = true;
            radioButton1.Location = new System.Drawing.Point(12, 17);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new System.Drawing.Size(47, 16);
            radioButton1.TabIndex = 9;
            radioButton1.TabStop = true;
            radioButton1.Tag = "0";
            radioButton1.Text = "间隙";
            radioButton1.UseVisualStyleBackColor = true;
            // 
            // FreeDriverPrintDialogP70
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(564, 267);
            Controls.Add(groupBox4);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FreeDriverPrintDialogP70";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Load += PrintDialogNew_Load;
            KeyDown += PrintDialogNew_KeyDown;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numEnd).EndInit();
            ((System.ComponentModel.ISupportInitialize)numStart).EndInit();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dr_heidu).EndInit();
            ((System.ComponentModel.ISupportInitialize)numAgain).EndInit();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        #endregion
    }
}
