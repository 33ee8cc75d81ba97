namespace CydeRel
{
    partial class FormViewSource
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
            this.TextBoxSource = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // TextBoxSource
            // 
            this.TextBoxSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxSource.Location = new System.Drawing.Point(0, 0);
            this.TextBoxSource.MaxLength = 0;
            this.TextBoxSource.Multiline = true;
            this.TextBoxSource.Name = "TextBoxSource";
            this.TextBoxSource.ReadOnly = true;
            this.TextBoxSource.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TextBoxSource.Size = new System.Drawing.Size(640, 480);
            this.TextBoxSource.TabIndex = 0;
            this.TextBoxSource.WordWrap = false;
            // 
            // FormViewSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.TextBoxSource);
            this.Name = "FormViewSource";
            this.Text = "View Source";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TextBoxSource;
    }
}
