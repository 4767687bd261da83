namespace Boundary.BRATANIA
{
    partial class FrmParameterFileDir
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmParameterFileDir));
            this.label1 = new System.Windows.Forms.Label();
            this.txtFileSendDir = new System.Windows.Forms.TextBox();
            this.btnFileSendDir = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFileSaveDir = new System.Windows.Forms.TextBox();
            this.btnFileSaveDir = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtFileSendDir
            // 
            resources.ApplyResources(this.txtFileSendDir, "txtFileSendDir");
            this.txtFileSendDir.Name = "txtFileSendDir";
            // 
            // btnFileSendDir
            // 
            resources.ApplyResources(this.btnFileSendDir, "btnFileSendDir");
            this.btnFileSendDir.Name = "btnFileSendDir";
            this.btnFileSendDir.UseVisualStyleBackColor = true;
            this.btnFileSendDir.Click += new System.EventHandler(this.btnFileSendDir_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtFileSaveDir
            // 
            resources.ApplyResources(this.txtFileSaveDir, "txtFileSaveDir");
            this.txtFileSaveDir.Name = "txtFileSaveDir";
            // 
            // btnFileSaveDir
            // 
            resources.ApplyResources(this.btnFileSaveDir, "btnFileSaveDir");
            this.btnFileSaveDir.Name = "btnFileSaveDir";
            this.btnFileSaveDir.UseVisualStyleBackColor = true;
            this.btnFileSaveDir.Click += new System.EventHandler(this.btnFileSaveDir_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // FrmParameterFileDir
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button3;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnFileSaveDir);
            this.Controls.Add(this.txtFileSaveDir);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnFileSendDir);
            this.Controls.Add(this.txtFileSendDir);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmParameterFileDir";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmParameterFileDir_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFileSendDir;
        private System.Windows.Forms.Button btnFileSendDir;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFileSaveDir;
        private System.Windows.Forms.Button btnFileSaveDir;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
