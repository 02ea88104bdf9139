namespace DeviceManagement
{
    partial class FingerPrintsDetailForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FingerPrintsDetailForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.CancelmButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.PersonNameLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SensorImagePictureBox = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.RightFinger5pictureBox = new System.Windows.Forms.PictureBox();
            this.RightFinger4pictureBox = new System.Windows.Forms.PictureBox();
            this.RightFinger3pictureBox = new System.Windows.Forms.PictureBox();
            this.RightFinger2pictureBox = new System.Windows.Forms.PictureBox();
            this.RightFinger1pictureBox = new System.Windows.Forms.PictureBox();
            this.LeftFinger5pictureBox = new System.Windows.Forms.PictureBox();
            this.LeftFinger4pictureBox = new System.Windows.Forms.PictureBox();
            this.LeftFinger3pictureBox = new System.Windows.Forms.PictureBox();
            this.LeftFinger2pictureBox = new System.Windows.Forms.PictureBox();
            this.LeftFinger1pictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.FingerNoLabel = new System.Windows.Forms.Label();
            this.QualityLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SensorImagePictureBox)).BeginInit();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger5pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger4pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger3pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger2pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger1pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger5pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger4pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger3pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger2pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger1pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.CancelmButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // CancelmButton
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.CancelmButton, 3);
            this.CancelmButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelmButton, "CancelmButton");
            this.CancelmButton.Image = global::DeviceManagement.Properties.Resources.close36x361;
            this.CancelmButton.Name = "CancelmButton";
            this.CancelmButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 5);
            this.tableLayoutPanel2.Controls.Add(this.groupBox3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.SensorImagePictureBox, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupBox9, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.FingerNoLabel, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.QualityLabel, 0, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox3
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox3, 3);
            this.groupBox3.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.PersonNameLabel, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // PersonNameLabel
            // 
            this.PersonNameLabel.BackColor = System.Drawing.Color.FromArgb(179, 187, 202);
            this.PersonNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.PersonNameLabel, "PersonNameLabel");
            this.PersonNameLabel.ForeColor = System.Drawing.Color.White;
            this.PersonNameLabel.Name = "PersonNameLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            // 
            // SensorImagePictureBox
            // 
            this.SensorImagePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.SensorImagePictureBox, "SensorImagePictureBox");
            this.SensorImagePictureBox.Name = "SensorImagePictureBox";
            this.tableLayoutPanel2.SetRowSpan(this.SensorImagePictureBox, 3);
            this.SensorImagePictureBox.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox9
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox9, 2);
            this.groupBox9.Controls.Add(this.RightFinger5pictureBox);
            this.groupBox9.Controls.Add(this.RightFinger4pictureBox);
            this.groupBox9.Controls.Add(this.RightFinger3pictureBox);
            this.groupBox9.Controls.Add(this.RightFinger2pictureBox);
            this.groupBox9.Controls.Add(this.RightFinger1pictureBox);
            this.groupBox9.Controls.Add(this.LeftFinger5pictureBox);
            this.groupBox9.Controls.Add(this.LeftFinger4pictureBox);
            this.groupBox9.Controls.Add(this.LeftFinger3pictureBox);
            this.groupBox9.Controls.Add(this.LeftFinger2pictureBox);
            this.groupBox9.Controls.Add(this.LeftFinger1pictureBox);
            this.groupBox9.Controls.Add(this.pictureBox3);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.ForeColor = System.Drawing.Color.Black;
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            // 
            // RightFinger5pictureBox
            // 
            this.RightFinger5pictureBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.RightFinger5pictureBox, "RightFinger5pictureBox");
            this.RightFinger5pictureBox.Name = "RightFinger5pictureBox";
            this.RightFinger5pictureBox.TabStop = false;
            // 
            // RightFinger4pictureBox
            // 
            resources.ApplyResources(this.RightFinger4pictureBox, "RightFinger4pictureBox");
            this.RightFinger4pictureBox.Name = "RightFinger4pictureBox";
            this.RightFinger4pictureBox.TabStop = false;
            // 
            // RightFinger3pictureBox
            // 
            resources.ApplyResources(this.RightFinger3pictureBox, "RightFinger3pictureBox");
            this.RightFinger3pictureBox.Name = "RightFinger3pictureBox";
            this.RightFinger3pictureBox.TabStop = false;
            // 
            // RightFinger2pictureBox
            // 
            resources.ApplyResources(this.RightFinger2pictureBox, "RightFinger2pictureBox");
            this.RightFinger2pictureBox.Name = "RightFinger2pictureBox";
            this.RightFinger2pictureBox.TabStop = false;
            // 
            // RightFinger1pictureBox
            // 
            resources.ApplyResources(this.RightFinger1pictureBox, "RightFinger1pictureBox");
            this.RightFinger1pictureBox.Name = "RightFinger1pictureBox";
            this.RightFinger1pictureBox.TabStop = false;
            // 
            // LeftFinger5pictureBox
            // 
            this.LeftFinger5pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.LeftFinger5pictureBox.BackgroundImage = global::DeviceManagement.Properties.Resources.circle;
            resources.ApplyResources(this.LeftFinger5pictureBox, "LeftFinger5pictureBox");
            this.LeftFinger5pictureBox.Name = "LeftFinger5pictureBox";
            this.LeftFinger5pictureBox.TabStop = false;
            // 
            // LeftFinger4pictureBox
            // 
            resources.ApplyResources(this.LeftFinger4pictureBox, "LeftFinger4pictureBox");
            this.LeftFinger4pictureBox.Name = "LeftFinger4pictureBox";
            this.LeftFinger4pictureBox.TabStop = false;
            // 
            // LeftFinger3pictureBox
            // 
            resources.ApplyResources(this.LeftFinger3pictureBox, "LeftFinger3pictureBox");
            this.LeftFinger3pictureBox.Name = "LeftFinger3pictureBox";
            this.LeftFinger3pictureBox.TabStop = false;
            // 
            // LeftFinger2pictureBox
            // 
            resources.ApplyResources(this.LeftFinger2pictureBox, "LeftFinger2pictureBox");
            this.LeftFinger2pictureBox.Name = "LeftFinger2pictureBox";
            this.LeftFinger2pictureBox.TabStop = false;
            // 
            // LeftFinger1pictureBox
            // 
            resources.ApplyResources(this.LeftFinger1pictureBox, "LeftFinger1pictureBox");
            this.LeftFinger1pictureBox.Name = "LeftFinger1pictureBox";
            this.LeftFinger1pictureBox.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::DeviceManagement.Properties.Resources.hands;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // FingerNoLabel
            // 
            this.FingerNoLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.FingerNoLabel, "FingerNoLabel");
            this.FingerNoLabel.Name = "FingerNoLabel";
            // 
            // QualityLabel
            // 
            this.QualityLabel.BackColor = System.Drawing.Color.FromArgb(105, 122, 143);
            this.QualityLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel2.SetColumnSpan(this.QualityLabel, 2);
            resources.ApplyResources(this.QualityLabel, "QualityLabel");
            this.QualityLabel.ForeColor = System.Drawing.Color.White;
            this.QualityLabel.Name = "QualityLabel";
            // 
            // FingerPrintsDetailForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(213, 217, 227);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FingerPrintsDetailForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ClockFingerPrintsDetailForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FingerPrintsDetailForm_KeyUp);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SensorImagePictureBox)).EndInit();
            this.groupBox9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger5pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger4pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger3pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger2pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightFinger1pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger5pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger4pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger3pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger2pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftFinger1pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button CancelmButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox SensorImagePictureBox;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label PersonNameLabel;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.PictureBox RightFinger5pictureBox;
        private System.Windows.Forms.PictureBox RightFinger4pictureBox;
        private System.Windows.Forms.PictureBox RightFinger3pictureBox;
        private System.Windows.Forms.PictureBox RightFinger2pictureBox;
        private System.Windows.Forms.PictureBox RightFinger1pictureBox;
        private System.Windows.Forms.PictureBox LeftFinger5pictureBox;
        private System.Windows.Forms.PictureBox LeftFinger4pictureBox;
        private System.Windows.Forms.PictureBox LeftFinger3pictureBox;
        private System.Windows.Forms.PictureBox LeftFinger2pictureBox;
        private System.Windows.Forms.PictureBox LeftFinger1pictureBox;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label FingerNoLabel;
        private System.Windows.Forms.Label QualityLabel;
    }
}
