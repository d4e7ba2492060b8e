namespace sudokuplus
{
    partial class frmAbout
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (BackgroundImage != null))
            {
                BackgroundImage.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            btnClose = new System.Windows.Forms.Button();
            lblExecutablePath = new System.Windows.Forms.Label();
            lblCompanyName = new System.Windows.Forms.Label();
            lblProductVersion = new System.Windows.Forms.Label();
            lblProductName = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(500, 255);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 1;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // lblExecutablePath
            // 
            lblExecutablePath.BackColor = System.Drawing.Color.Transparent;
            lblExecutablePath.Font = new System.Drawing.Font("Lucida Bright", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblExecutablePath.ForeColor = System.Drawing.Color.White;
            lblExecutablePath.Location = new System.Drawing.Point(12, 54);
            lblExecutablePath.Name = "lblExecutablePath";
            lblExecutablePath.Size = new System.Drawing.Size(563, 53);
            lblExecutablePath.TabIndex = 8;
            lblExecutablePath.Text = "lblExecutablePath";
            // 
            // lblCompanyName
            // 
            lblCompanyName.AutoSize = true;
            lblCompanyName.BackColor = System.Drawing.Color.Transparent;
            lblCompanyName.Font = new System.Drawing.Font("Lucida Bright", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblCompanyName.ForeColor = System.Drawing.Color.White;
            lblCompanyName.Location = new System.Drawing.Point(12, 39);
            lblCompanyName.Name = "lblCompanyName";
            lblCompanyName.Size = new System.Drawing.Size(116, 15);
            lblCompanyName.TabIndex = 7;
            lblCompanyName.Text = "lblCompanyName";
            // 
            // lblProductVersion
            // 
            lblProductVersion.AutoSize = true;
            lblProductVersion.BackColor = System.Drawing.Color.Transparent;
            lblProductVersion.Font = new System.Drawing.Font("Lucida Bright", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblProductVersion.ForeColor = System.Drawing.Color.White;
            lblProductVersion.Location = new System.Drawing.Point(12, 24);
            lblProductVersion.Name = "lblProductVersion";
            lblProductVersion.Size = new System.Drawing.Size(118, 15);
            lblProductVersion.TabIndex = 6;
            lblProductVersion.Text = "lblProductVersion";
            // 
            // lblProductName
            // 
            lblProductName.AutoSize = true;
            lblProductName.BackColor = System.Drawing.Color.Transparent;
            lblProductName.Font = new System.Drawing.Font("Lucida Bright", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblProductName.ForeColor = System.Drawing.Color.White;
            lblProductName.Location = new System.Drawing.Point(12, 9);
            lblProductName.Name = "lblProductName";
            lblProductName.Size = new System.Drawing.Size(105, 15);
            lblProductName.TabIndex = 5;
            lblProductName.Text = "lblProductName";
            // 
            // frmAbout
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Black;
            ClientSize = new System.Drawing.Size(587, 290);
            Controls.Add(lblExecutablePath);
            Controls.Add(lblCompanyName);
            Controls.Add(lblProductVersion);
            Controls.Add(lblProductName);
            Controls.Add(btnClose);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAbout";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "About Sudoku+";
            TopMost = true;
            Load += new System.EventHandler(frmAbout_Load);
            ResumeLayout(false);
            PerformLayout();

        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblExecutablePath;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.Label lblProductVersion;
        private System.Windows.Forms.Label lblProductName;

        #endregion
    }
}
