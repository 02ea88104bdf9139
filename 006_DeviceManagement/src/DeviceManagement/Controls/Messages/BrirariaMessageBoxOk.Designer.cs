namespace DeviceManagement.Controls.Messages
{
    partial class BrirariaMessageBoxOk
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrirariaMessageBoxOk));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.MessageRichTextBox = new System.Windows.Forms.RichTextBox();
            this.OKmButton = new System.Windows.Forms.Button();
            this.listBoxMessages = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.MessageRichTextBox, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.OKmButton, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.listBoxMessages, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // MessageRichTextBox
            // 
            this.MessageRichTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.MessageRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.MessageRichTextBox, "MessageRichTextBox");
            this.MessageRichTextBox.Name = "MessageRichTextBox";
            this.MessageRichTextBox.ReadOnly = true;
            // 
            // OKmButton
            // 
            this.OKmButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            resources.ApplyResources(this.OKmButton, "OKmButton");
            this.OKmButton.Name = "OKmButton";
            this.OKmButton.UseVisualStyleBackColor = true;
            // 
            // listBoxMessages
            // 
            resources.ApplyResources(this.listBoxMessages, "listBoxMessages");
            this.listBoxMessages.FormattingEnabled = true;
            this.listBoxMessages.Name = "listBoxMessages";
            // 
            // BrirariaMessageBoxOk
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrirariaMessageBoxOk";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button OKmButton;
        private System.Windows.Forms.RichTextBox MessageRichTextBox;
        private System.Windows.Forms.ListBox listBoxMessages;
    }
}
