namespace FingerPrint
{
    partial class SectionDefineForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SectionDefineForm));
            this.TablelayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.CancelmButton = new System.Windows.Forms.Button();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.AddNewButton = new System.Windows.Forms.Button();
            this.sectionCollectionViewer1 = new BRIRARIA.Information.Controls.SectionCollectionViewer();
            this.sectionInformationEditor1 = new BRIRARIA.Information.Controls.SectionInformationEditor();
            this.TablelayoutPanelMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TablelayoutPanelMain
            // 
            resources.ApplyResources(this.TablelayoutPanelMain, "TablelayoutPanelMain");
            this.TablelayoutPanelMain.Controls.Add(this.sectionCollectionViewer1, 0, 0);
            this.TablelayoutPanelMain.Controls.Add(this.sectionInformationEditor1, 0, 1);
            this.TablelayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.TablelayoutPanelMain.Name = "TablelayoutPanelMain";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.CancelmButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.DeleteButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.SaveButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.AddNewButton, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // CancelmButton
            // 
            resources.ApplyResources(this.CancelmButton, "CancelmButton");
            this.CancelmButton.ForeColor = System.Drawing.Color.Black;
            this.CancelmButton.Image = global::FingerPrint.Properties.Resources.close36x361;
            this.CancelmButton.Name = "CancelmButton";
            this.CancelmButton.UseVisualStyleBackColor = true;
            this.CancelmButton.Click += new System.EventHandler(this.CancelmButton_Click);
            // 
            // DeleteButton
            // 
            resources.ApplyResources(this.DeleteButton, "DeleteButton");
            this.DeleteButton.ForeColor = System.Drawing.Color.Black;
            this.DeleteButton.Image = global::FingerPrint.Properties.Resources.remove36x361;
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "SaveButton");
            this.SaveButton.ForeColor = System.Drawing.Color.Black;
            this.SaveButton.Image = global::FingerPrint.Properties.Resources.save36x361;
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButtonClick);
            // 
            // AddNewButton
            // 
            resources.ApplyResources(this.AddNewButton, "AddNewButton");
            this.AddNewButton.ForeColor = System.Drawing.Color.Black;
            this.AddNewButton.Image = global::FingerPrint.Properties.Resources.add36x361;
            this.AddNewButton.Name = "AddNewButton";
            this.AddNewButton.UseVisualStyleBackColor = true;
            this.AddNewButton.Click += new System.EventHandler(this.AddNewButtonClick);
            // 
            // sectionCollectionViewer1
            // 
            resources.ApplyResources(this.sectionCollectionViewer1, "sectionCollectionViewer1");
            this.sectionCollectionViewer1.DaraSource = null;
            this.sectionCollectionViewer1.Name = "sectionCollectionViewer1";
            this.sectionCollectionViewer1.SelectionChanged += new System.EventHandler(this.SectionCollectionViewer1SelectionChanged);
            this.sectionCollectionViewer1.Load += new System.EventHandler(this.sectionCollectionViewer1_Load);
            // 
            // sectionInformationEditor1
            // 
            resources.ApplyResources(this.sectionInformationEditor1, "sectionInformationEditor1");
            this.sectionInformationEditor1.FocusSection = false;
            this.sectionInformationEditor1.Name = "sectionInformationEditor1";
            this.sectionInformationEditor1.ReadOnlySection = true;
            // 
            // SectionDefineForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.TablelayoutPanelMain);
            this.Name = "SectionDefineForm";
            this.Load += new System.EventHandler(this.SectionDefineFormLoad);
            this.TablelayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel TablelayoutPanelMain;
        private BRIRARIA.Information.Controls.SectionCollectionViewer sectionCollectionViewer1;
        private BRIRARIA.Information.Controls.SectionInformationEditor sectionInformationEditor1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button AddNewButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button DeleteButton;
        private System.Windows.Forms.Button CancelmButton;
    }
}
