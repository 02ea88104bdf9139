namespace DeviceManagement.UserAndPermission
{
    partial class FrmGenMessage
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label lblmsg;
        private System.Windows.Forms.Button BTNYes;
        private System.Windows.Forms.Button BTNNo;
        private System.Windows.Forms.Button BTNOk;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGenMessage));
            this.lblmsg = new System.Windows.Forms.Label();
            this.BTNYes = new System.Windows.Forms.Button();
            this.BTNNo = new System.Windows.Forms.Button();
            this.BTNOk = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblmsg
            // 
            this.lblmsg.AccessibleDescription = null;
            this.lblmsg.AccessibleName = null;
            resources.ApplyResources(this.lblmsg, "lblmsg");
            this.tableLayoutPanel1.SetColumnSpan(this.lblmsg, 3);
            this.lblmsg.Name = "lblmsg";
            // 
            // BTNYes
            // 
            this.BTNYes.AccessibleDescription = null;
            this.BTNYes.AccessibleName = null;
            resources.ApplyResources(this.BTNYes, "BTNYes");
            this.BTNYes.BackgroundImage = null;
            this.BTNYes.Image = global::DeviceManagement.Properties.Resources.accept36x361;
            this.BTNYes.Name = "BTNYes";
            this.BTNYes.UseVisualStyleBackColor = true;
            this.BTNYes.Click += new System.EventHandler(this.BTNYes_Click);
            // 
            // BTNNo
            // 
            this.BTNNo.AccessibleDescription = null;
            this.BTNNo.AccessibleName = null;
            resources.ApplyResources(this.BTNNo, "BTNNo");
            this.BTNNo.BackgroundImage = null;
            this.BTNNo.Image = global::DeviceManagement.Properties.Resources.close36x361;
            this.BTNNo.Name = "BTNNo";
            this.BTNNo.UseVisualStyleBackColor = true;
            this.BTNNo.Click += new System.EventHandler(this.BTNNo_Click);
            // 
            // BTNOk
            // 
            this.BTNOk.AccessibleDescription = null;
            this.BTNOk.AccessibleName = null;
            resources.ApplyResources(this.BTNOk, "BTNOk");
            this.BTNOk.BackgroundImage = null;
            this.BTNOk.Image = global::DeviceManagement.Properties.Resources.accept36x361;
            this.BTNOk.Name = "BTNOk";
            this.BTNOk.UseVisualStyleBackColor = true;
            this.BTNOk.Click += new System.EventHandler(this.BTNOk_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleDescription = null;
            this.tableLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackgroundImage = null;
            this.tableLayoutPanel1.Controls.Add(this.lblmsg, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.BTNNo, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.BTNYes, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.BTNOk, 2, 1);
            this.tableLayoutPanel1.Font = null;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // FrmGenMessage
            // 
            this.AcceptButton = this.BTNOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(213, 217, 227);
            this.BackgroundImage = null;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGenMessage";
            this.Load += new System.EventHandler(this.frmGenMessage_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
