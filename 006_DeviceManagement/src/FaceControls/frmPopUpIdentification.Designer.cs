namespace FaceControls
{
    partial class frmPopUpIdentification
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLPidentification = new System.Windows.Forms.TableLayoutPanel();
            this.rbnIdentificationCard = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSetIdentification = new System.Windows.Forms.Button();
            this.btnCancelIdentification = new System.Windows.Forms.Button();
            this.rbnIdentificationCardOrFace = new System.Windows.Forms.RadioButton();
            this.rbnIdentificationFace = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLPidentification.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLPidentification
            // 
            this.tableLPidentification.ColumnCount = 1;
            this.tableLPidentification.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLPidentification.Controls.Add(this.rbnIdentificationCard, 0, 3);
            this.tableLPidentification.Controls.Add(this.tableLayoutPanel3, 0, 3);
            this.tableLPidentification.Controls.Add(this.rbnIdentificationCardOrFace, 0, 1);
            this.tableLPidentification.Controls.Add(this.rbnIdentificationFace, 0, 2);
            this.tableLPidentification.Controls.Add(this.label1, 0, 0);
            this.tableLPidentification.Location = new System.Drawing.Point(0, 3);
            this.tableLPidentification.Name = "tableLPidentification";
            this.tableLPidentification.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tableLPidentification.RowCount = 4;
            this.tableLPidentification.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.85635F));
            this.tableLPidentification.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.44199F));
            this.tableLPidentification.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.99447F));
            this.tableLPidentification.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.78539F));
            this.tableLPidentification.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLPidentification.Size = new System.Drawing.Size(301, 226);
            this.tableLPidentification.TabIndex = 40;
            // 
            // rbnIdentificationCard
            // 
            this.rbnIdentificationCard.AutoSize = true;
            this.rbnIdentificationCard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbnIdentificationCard.Location = new System.Drawing.Point(249, 175);
            this.rbnIdentificationCard.Name = "rbnIdentificationCard";
            this.rbnIdentificationCard.Size = new System.Drawing.Size(49, 17);
            this.rbnIdentificationCard.TabIndex = 3;
            this.rbnIdentificationCard.Text = "کارت";
            this.rbnIdentificationCard.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.btnSetIdentification, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnCancelIdentification, 1, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(131, 197);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(170, 29);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // btnSetIdentification
            // 
            this.btnSetIdentification.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSetIdentification.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSetIdentification.Location = new System.Drawing.Point(90, 3);
            this.btnSetIdentification.Name = "btnSetIdentification";
            this.btnSetIdentification.Size = new System.Drawing.Size(75, 23);
            this.btnSetIdentification.TabIndex = 0;
            this.btnSetIdentification.Text = "تایید";
            this.btnSetIdentification.UseVisualStyleBackColor = true;
            this.btnSetIdentification.Click += new System.EventHandler(this.btnSetIdentification_Click);
            // 
            // btnCancelIdentification
            // 
            this.btnCancelIdentification.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancelIdentification.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancelIdentification.Location = new System.Drawing.Point(5, 3);
            this.btnCancelIdentification.Name = "btnCancelIdentification";
            this.btnCancelIdentification.Size = new System.Drawing.Size(75, 23);
            this.btnCancelIdentification.TabIndex = 1;
            this.btnCancelIdentification.Text = "انصراف";
            this.btnCancelIdentification.UseVisualStyleBackColor = true;
            this.btnCancelIdentification.Click += new System.EventHandler(this.btnCancelIdentification_Click);
            // 
            // rbnIdentificationCardOrFace
            // 
            this.rbnIdentificationCardOrFace.AutoSize = true;
            this.rbnIdentificationCardOrFace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbnIdentificationCardOrFace.Location = new System.Drawing.Point(213, 94);
            this.rbnIdentificationCardOrFace.Name = "rbnIdentificationCardOrFace";
            this.rbnIdentificationCardOrFace.Size = new System.Drawing.Size(85, 17);
            this.rbnIdentificationCardOrFace.TabIndex = 0;
            this.rbnIdentificationCardOrFace.TabStop = true;
            this.rbnIdentificationCardOrFace.Text = "چهره و کارت";
            this.rbnIdentificationCardOrFace.UseVisualStyleBackColor = true;
            // 
            // rbnIdentificationFace
            // 
            this.rbnIdentificationFace.AutoSize = true;
            this.rbnIdentificationFace.Checked = true;
            this.rbnIdentificationFace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbnIdentificationFace.Location = new System.Drawing.Point(249, 134);
            this.rbnIdentificationFace.Name = "rbnIdentificationFace";
            this.rbnIdentificationFace.Size = new System.Drawing.Size(49, 17);
            this.rbnIdentificationFace.TabIndex = 1;
            this.rbnIdentificationFace.TabStop = true;
            this.rbnIdentificationFace.Text = "چهره";
            this.rbnIdentificationFace.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(290, 64);
            this.label1.TabIndex = 4;
            this.label1.Text = "\r\nاطلاعات فرد مورد نظر مربوط به دستگاه جدید تری می باشد و امکان ثبت \"کارت یا چهره" +
                "\" در دستگاه مقصد وجود ندارد. لطفا یکی از گزینه های زیر را انتخاب نمایید.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmPopUpIdentification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(302, 228);
            this.Controls.Add(this.tableLPidentification);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPopUpIdentification";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmPopUpIdentification";
            this.tableLPidentification.ResumeLayout(false);
            this.tableLPidentification.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLPidentification;
        private System.Windows.Forms.RadioButton rbnIdentificationCard;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button btnSetIdentification;
        private System.Windows.Forms.Button btnCancelIdentification;
        private System.Windows.Forms.RadioButton rbnIdentificationCardOrFace;
        private System.Windows.Forms.RadioButton rbnIdentificationFace;
        private System.Windows.Forms.Label label1;
    }
}
