namespace CydeRel
{
    partial class FormSetting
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetting));
            this.TabControlSetting = new System.Windows.Forms.TabControl();
            this.TabPageProxy = new System.Windows.Forms.TabPage();
            this.ButtonAddProxy = new System.Windows.Forms.Button();
            this.TextBoxProxyServer = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TextBoxProxyName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ListViewProxy = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.TabPageAlvafenProxy = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.ButtonAddAlvafenProxy = new System.Windows.Forms.Button();
            this.TextBoxAlvafenProxyServer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TextBoxAlvafenProxyName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ListViewAlvafenProxy = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.TabPageDownSetting = new System.Windows.Forms.TabPage();
            this.CheckBoxLoadJS = new System.Windows.Forms.CheckBox();
            this.CheckBoxLoadCSS = new System.Windows.Forms.CheckBox();
            this.CheckBoxLoadFlash = new System.Windows.Forms.CheckBox();
            this.CheckBoxLoadImage = new System.Windows.Forms.CheckBox();
            this.TabPageAdvanced = new System.Windows.Forms.TabPage();
            this.ComboBoxUserAgent = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.TabControlSetting.SuspendLayout();
            this.TabPageProxy.SuspendLayout();
            this.TabPageAlvafenProxy.SuspendLayout();
            this.TabPageDownSetting.SuspendLayout();
            this.TabPageAdvanced.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControlSetting
            // 
            this.TabControlSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControlSetting.Controls.Add(this.TabPageProxy);
            this.TabControlSetting.Controls.Add(this.TabPageAlvafenProxy);
            this.TabControlSetting.Controls.Add(this.TabPageDownSetting);
            this.TabControlSetting.Controls.Add(this.TabPageAdvanced);
            this.TabControlSetting.Location = new System.Drawing.Point(1, 3);
            this.TabControlSetting.Name = "TabControlSetting";
            this.TabControlSetting.SelectedIndex = 0;
            this.TabControlSetting.Size = new System.Drawing.Size(555, 211);
            this.TabControlSetting.TabIndex = 0;
            // 
            // TabPageProxy
            // 
            this.TabPageProxy.Controls.Add(this.ButtonAddProxy);
            this.TabPageProxy.Controls.Add(this.TextBoxProxyServer);
            this.TabPageProxy.Controls.Add(this.label2);
            this.TabPageProxy.Controls.Add(this.TextBoxProxyName);
            this.TabPageProxy.Controls.Add(this.label1);
            this.TabPageProxy.Controls.Add(this.ListViewProxy);
            this.TabPageProxy.Location = new System.Drawing.Point(4, 21);
            this.TabPageProxy.Name = "TabPageProxy";
            this.TabPageProxy.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageProxy.Size = new System.Drawing.Size(547, 186);
            this.TabPageProxy.TabIndex = 0;
            this.TabPageProxy.Text = "Proxy";
            this.TabPageProxy.UseVisualStyleBackColor = true;
            // 
            // ButtonAddProxy
            // 
            this.ButtonAddProxy.Location = new System.Drawing.Point(483, 140);
            this.ButtonAddProxy.Name = "ButtonAddProxy";
            this.ButtonAddProxy.Size = new System.Drawing.Size(58, 23);
            this.ButtonAddProxy.TabIndex = 5;
            this.ButtonAddProxy.Text = "Add";
            this.ButtonAddProxy.UseVisualStyleBackColor = true;
            this.ButtonAddProxy.Click += new System.EventHandler(this.ButtonAddProxy_Click);
            // 
            // TextBoxProxyServer
            // 
            this.TextBoxProxyServer.Location = new System.Drawing.Point(248, 141);
            this.TextBoxProxyServer.Name = "TextBoxProxyServer";
            this.TextBoxProxyServer.Size = new System.Drawing.Size(227, 21);
            this.TextBoxProxyServer.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(135, 145);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "Server(IP:Port):";
            // 
            // TextBoxProxyName
            // 
            this.TextBoxProxyName.Location = new System.Drawing.Point(38, 141);
            this.TextBoxProxyName.Name = "TextBoxProxyName";
            this.TextBoxProxyName.Size = new System.Drawing.Size(88, 21);
            this.TextBoxProxyName.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 144);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            // 
            // ListViewProxy
            // 
            this.ListViewProxy.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.ListViewProxy.FullRowSelect = true;
            this.ListViewProxy.LabelEdit = true;
            this.ListViewProxy.Location = new System.Drawing.Point(8, 6);
            this.ListViewProxy.MultiSelect = false;
            this.ListViewProxy.Name = "ListViewProxy";
            this.ListViewProxy.Size = new System.Drawing.Size(533, 129);
            this.ListViewProxy.TabIndex = 0;
            this.ListViewProxy.UseCompatibleStateImageBehavior = false;
            this.ListViewProxy.View = System.Windows.Forms.View.Details;
            this.ListViewProxy.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListViewProxy_MouseClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 115;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Proxy";
            this.columnHeader2.Width = 237;
            // 
            // TabPageAlvafenProxy
            // 
            this.TabPageAlvafenProxy.Controls.Add(this.label5);
            this.TabPageAlvafenProxy.Controls.Add(this.ButtonAddAlvafenProxy);
            this.TabPageAlvafenProxy.Controls.Add(this.TextBoxAlvafenProxyServer);
            this.TabPageAlvafenProxy.Controls.Add(this.label3);
            this.TabPageAlvafenProxy.Controls.Add(this.TextBoxAlvafenProxyName);
            this.TabPageAlvafenProxy.Controls.Add(this.label4);
            this.TabPageAlvafenProxy.Controls.Add(this.ListViewAlvafenProxy);
            this.TabPageAlvafenProxy.Location = new System.Drawing.Point(4, 21);
            this.TabPageAlvafenProxy.Name = "TabPageAlvafenProxy";
            this.TabPageAlvafenProxy.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageAlvafenProxy.Size = new System.Drawing.Size(547, 186);
            this.TabPageAlvafenProxy.TabIndex = 1;
            this.TabPageAlvafenProxy.Text = "Alvafen Proxy";
            this.TabPageAlvafenProxy.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 167);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(455, 12);
            this.label5.TabIndex = 11;
            this.label5.Text = "Build your own Alvafen proxy by upload alvafen.php to your PHP web hosting.";
            // 
            // ButtonAddAlvafenProxy
            // 
            this.ButtonAddAlvafenProxy.Location = new System.Drawing.Point(483, 140);
            this.ButtonAddAlvafenProxy.Name = "ButtonAddAlvafenProxy";
            this.ButtonAddAlvafenProxy.Size = new System.Drawing.Size(58, 23);
            this.ButtonAddAlvafenProxy.TabIndex = 10;
            this.ButtonAddAlvafenProxy.Text = "Add";
            this.ButtonAddAlvafenProxy.UseVisualStyleBackColor = true;
            this.ButtonAddAlvafenProxy.Click += new System.EventHandler(this.ButtonAddAlvafenProxy_Click);
            // 
            // TextBoxAlvafenProxyServer
            // 
            this.TextBoxAlvafenProxyServer.Location = new System.Drawing.Point(248, 141);
            this.TextBoxAlvafenProxyServer.Name = "TextBoxAlvafenProxyServer";
            this.TextBoxAlvafenProxyServer.Size = new System.Drawing.Size(227, 21);
            this.TextBoxAlvafenProxyServer.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(131, 145);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "Alvafen Proxy URL:";
            // 
            // TextBoxAlvafenProxyName
            // 
            this.TextBoxAlvafenProxyName.Location = new System.Drawing.Point(38, 141);
            this.TextBoxAlvafenProxyName.Name = "TextBoxAlvafenProxyName";
            this.TextBoxAlvafenProxyName.Size = new System.Drawing.Size(88, 21);
            this.TextBoxAlvafenProxyName.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 144);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "Name:";
            // 
            // ListViewAlvafenProxy
            // 
            this.ListViewAlvafenProxy.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.ListViewAlvafenProxy.FullRowSelect = true;
            this.ListViewAlvafenProxy.LabelEdit = true;
            this.ListViewAlvafenProxy.Location = new System.Drawing.Point(8, 6);
            this.ListViewAlvafenProxy.MultiSelect = false;
            this.ListViewAlvafenProxy.Name = "ListViewAlvafenProxy";
            this.ListViewAlvafenProxy.Size = new System.Drawing.Size(533, 129);
            this.ListViewAlvafenProxy.TabIndex = 1;
            this.ListViewAlvafenProxy.UseCompatibleStateImageBehavior = false;
            this.ListViewAlvafenProxy.View = System.Windows.Forms.View.Details;
            this.ListViewAlvafenProxy.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListViewAlvafenProxy_MouseClick);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Name";
            this.columnHeader3.Width = 115;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Proxy";
            this.columnHeader4.Width = 237;
            // 
            // TabPageDownSetting
            // 
            this.TabPageDownSetting.Controls.Add(this.CheckBoxLoadJS);
            this.TabPageDownSetting.Controls.Add(this.CheckBoxLoadCSS);
            this.TabPageDownSetting.Controls.Add(this.CheckBoxLoadFlash);
            this.TabPageDownSetting.Controls.Add(this.CheckBoxLoadImage);
            this.TabPageDownSetting.Location = new System.Drawing.Point(4, 21);
            this.TabPageDownSetting.Name = "TabPageDownSetting";
            this.TabPageDownSetting.Size = new System.Drawing.Size(547, 186);
            this.TabPageDownSetting.TabIndex = 2;
            this.TabPageDownSetting.Text = "Download Settings";
            this.TabPageDownSetting.UseVisualStyleBackColor = true;
            // 
            // CheckBoxLoadJS
            // 
            this.CheckBoxLoadJS.AutoSize = true;
            this.CheckBoxLoadJS.Location = new System.Drawing.Point(17, 73);
            this.CheckBoxLoadJS.Name = "CheckBoxLoadJS";
            this.CheckBoxLoadJS.Size = new System.Drawing.Size(126, 16);
            this.CheckBoxLoadJS.TabIndex = 3;
            this.CheckBoxLoadJS.Text = "Load JS File(.js)";
            this.CheckBoxLoadJS.UseVisualStyleBackColor = true;
            // 
            // CheckBoxLoadCSS
            // 
            this.CheckBoxLoadCSS.AutoSize = true;
            this.CheckBoxLoadCSS.Location = new System.Drawing.Point(17, 50);
            this.CheckBoxLoadCSS.Name = "CheckBoxLoadCSS";
            this.CheckBoxLoadCSS.Size = new System.Drawing.Size(138, 16);
            this.CheckBoxLoadCSS.TabIndex = 2;
            this.CheckBoxLoadCSS.Text = "Load CSS File(.css)";
            this.CheckBoxLoadCSS.UseVisualStyleBackColor = true;
            // 
            // CheckBoxLoadFlash
            // 
            this.CheckBoxLoadFlash.AutoSize = true;
            this.CheckBoxLoadFlash.Location = new System.Drawing.Point(17, 27);
            this.CheckBoxLoadFlash.Name = "CheckBoxLoadFlash";
            this.CheckBoxLoadFlash.Size = new System.Drawing.Size(180, 16);
            this.CheckBoxLoadFlash.TabIndex = 1;
            this.CheckBoxLoadFlash.Text = "Load Flash File(.swf .flv)";
            this.CheckBoxLoadFlash.UseVisualStyleBackColor = true;
            // 
            // CheckBoxLoadImage
            // 
            this.CheckBoxLoadImage.AutoSize = true;
            this.CheckBoxLoadImage.Location = new System.Drawing.Point(17, 4);
            this.CheckBoxLoadImage.Name = "CheckBoxLoadImage";
            this.CheckBoxLoadImage.Size = new System.Drawing.Size(186, 16);
            this.CheckBoxLoadImage.TabIndex = 0;
            this.CheckBoxLoadImage.Text = "Load Images(.jpg .gif .png)";
            this.CheckBoxLoadImage.UseVisualStyleBackColor = true;
            // 
            // TabPageAdvanced
            // 
            this.TabPageAdvanced.Controls.Add(this.ComboBoxUserAgent);
            this.TabPageAdvanced.Controls.Add(this.label6);
            this.TabPageAdvanced.Location = new System.Drawing.Point(4, 21);
            this.TabPageAdvanced.Name = "TabPageAdvanced";
            this.TabPageAdvanced.Size = new System.Drawing.Size(547, 186);
            this.TabPageAdvanced.TabIndex = 3;
            this.TabPageAdvanced.Text = "Advanced";
            this.TabPageAdvanced.UseVisualStyleBackColor = true;
            // 
            // ComboBoxUserAgent
            // 
            this.ComboBoxUserAgent.FormattingEnabled = true;
            this.ComboBoxUserAgent.Items.AddRange(new object[] {
            "Mozilla/4.0",
            "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)",
            "Mozilla/4.0 (compatible; MSIE 6.0; Windows CE; IEMobile 7.11)",
            "NokiaN95"});
            this.ComboBoxUserAgent.Location = new System.Drawing.Point(83, 5);
            this.ComboBoxUserAgent.Name = "ComboBoxUserAgent";
            this.ComboBoxUserAgent.Size = new System.Drawing.Size(461, 20);
            this.ComboBoxUserAgent.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "UserAgent:";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ButtonOK.Location = new System.Drawing.Point(128, 220);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 1;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ButtonCancel.Location = new System.Drawing.Point(330, 220);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // FormSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 249);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.TabControlSetting);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CydeRel Setting";
            this.TabControlSetting.ResumeLayout(false);
            this.TabPageProxy.ResumeLayout(false);
            this.TabPageProxy.PerformLayout();
            this.TabPageAlvafenProxy.ResumeLayout(false);
            this.TabPageAlvafenProxy.PerformLayout();
            this.TabPageDownSetting.ResumeLayout(false);
            this.TabPageDownSetting.PerformLayout();
            this.TabPageAdvanced.ResumeLayout(false);
            this.TabPageAdvanced.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl TabControlSetting;
        private System.Windows.Forms.TabPage TabPageProxy;
        private System.Windows.Forms.TabPage TabPageAlvafenProxy;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.ListView ListViewProxy;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ButtonAddProxy;
        private System.Windows.Forms.TextBox TextBoxProxyServer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TextBoxProxyName;
        private System.Windows.Forms.ListView ListViewAlvafenProxy;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button ButtonAddAlvafenProxy;
        private System.Windows.Forms.TextBox TextBoxAlvafenProxyServer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TextBoxAlvafenProxyName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage TabPageDownSetting;
        private System.Windows.Forms.CheckBox CheckBoxLoadImage;
        private System.Windows.Forms.CheckBox CheckBoxLoadFlash;
        private System.Windows.Forms.CheckBox CheckBoxLoadJS;
        private System.Windows.Forms.CheckBox CheckBoxLoadCSS;
        private System.Windows.Forms.TabPage TabPageAdvanced;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox ComboBoxUserAgent;
    }
}
