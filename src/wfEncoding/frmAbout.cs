using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace wfEncoding
{
    public class frmAbout : Form
    {
        private bool _isAuthorize;
        private IContainer components;
        private Label lblAuthorize;
        private PictureBox pbxIcon;
        private CyveZo.wfWinCtrl.wfHoverLabel lblEmailContent;
        private CyveZo.wfWinCtrl.wfHoverLabel lblWebsiteContent;
        private Label lblProgramContent;
        private Label lblSoftwareContent;
        private Label lblEmailTitle;
        private Label lblWebsiteTitle;
        private Label lblProgramTitle;
        private Label lblSoftwareTitle;
        private Label lblFree;
        private Button btnClose;
        private Label lblBuildContent;
        private Label lblBuildTitle;
        private string _strAuthorizeName = "";

        public frmAbout(bool p_IsAuthorize, string p_strAuthorizeName, string p_strSoftware, string p_strBuild, string p_strAuthor, string p_strWebsite, string p_strEmail)
        {
            // Must run before the assignments below, since the labels are only created inside
            // InitializeComponent.
            this.InitializeComponent();
            this._isAuthorize = p_IsAuthorize;
            this._strAuthorizeName = p_strAuthorizeName;
            this.lblSoftwareContent.Text = p_strSoftware;
            this.lblBuildContent.Text = p_strBuild;
            this.lblProgramContent.Text = p_strAuthor;
            this.lblWebsiteContent.Text = p_strWebsite;
            this.lblEmailContent.Text = p_strEmail;

            if (p_IsAuthorize)
            {
                this.lblAuthorize.Text = "授权给：" + p_strAuthorizeName;
            }
            else
            {
                this.lblAuthorize.Text = "软件未注册";
            }
        }
        
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();                
        }

        private void lblWebsiteContent_Click(object sender, EventArgs e)
        {
            try
            {
                // Whatever the label currently shows becomes the target, so changing its text
                // changes the link. A failure to launch, such as no registered handler, is
                // swallowed and the dialog stays open.
                Process.Start("http://" + this.lblWebsiteContent.Text);
            }
            catch
            {
            }
        }

        private void lblEmailContent_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as the website link: a mailto: prefix is added and any failure to
                // launch is swallowed.
                Process.Start("mailto:" + this.lblEmailContent.Text);
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.lblProgramContent = new System.Windows.Forms.Label();
            this.lblSoftwareContent = new System.Windows.Forms.Label();
            this.lblEmailTitle = new System.Windows.Forms.Label();
            this.lblWebsiteTitle = new System.Windows.Forms.Label();
            this.lblProgramTitle = new System.Windows.Forms.Label();
            this.lblSoftwareTitle = new System.Windows.Forms.Label();
            this.lblFree = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblBuildContent = new System.Windows.Forms.Label();
            this.lblBuildTitle = new System.Windows.Forms.Label();
            this.lblAuthorize = new System.Windows.Forms.Label();
            this.lblEmailContent = new CyveZo.wfWinCtrl.wfHoverLabel();
            this.lblWebsiteContent = new CyveZo.wfWinCtrl.wfHoverLabel();
            this.pbxIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblProgramContent
            // 
            this.lblProgramContent.AutoSize = true;
            this.lblProgramContent.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblProgramContent.Location = new System.Drawing.Point(166, 83);
            this.lblProgramContent.Name = "lblProgramContent";
            this.lblProgramContent.Size = new System.Drawing.Size(41, 12);
            this.lblProgramContent.TabIndex = 17;
            this.lblProgramContent.Text = "示例作者";
            // 
            // lblSoftwareContent
            // 
            this.lblSoftwareContent.AutoSize = true;
            this.lblSoftwareContent.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSoftwareContent.Location = new System.Drawing.Point(166, 33);
            this.lblSoftwareContent.Name = "lblSoftwareContent";
            this.lblSoftwareContent.Size = new System.Drawing.Size(131, 12);
            this.lblSoftwareContent.TabIndex = 16;
            this.lblSoftwareContent.Text = "文本编码转换专家 v0.0";
            // 
            // lblEmailTitle
            // 
            this.lblEmailTitle.AutoSize = true;
            this.lblEmailTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblEmailTitle.Location = new System.Drawing.Point(121, 133);
            this.lblEmailTitle.Name = "lblEmailTitle";
            this.lblEmailTitle.Size = new System.Drawing.Size(41, 12);
            this.lblEmailTitle.TabIndex = 15;
            this.lblEmailTitle.Text = "邮件：";
            // 
            // lblWebsiteTitle
            // 
            this.lblWebsiteTitle.AutoSize = true;
            this.lblWebsiteTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblWebsiteTitle.Location = new System.Drawing.Point(121, 108);
            this.lblWebsiteTitle.Name = "lblWebsiteTitle";
            this.lblWebsiteTitle.Size = new System.Drawing.Size(41, 12);
            this.lblWebsiteTitle.TabIndex = 14;
            this.lblWebsiteTitle.Text = "网站：";
            // 
            // lblProgramTitle
            // 
            this.lblProgramTitle.AutoSize = true;
            this.lblProgramTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblProgramTitle.Location = new System.Drawing.Point(121, 83);
            this.lblProgramTitle.Name = "lblProgramTitle";
            this.lblProgramTitle.Size = new System.Drawing.Size(41, 12);
            this.lblProgramTitle.TabIndex = 13;
            this.lblProgramTitle.Text = "程序：";
            // 
            // lblSoftwareTitle
            // 
            this.lblSoftwareTitle.AutoSize = true;
            this.lblSoftwareTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSoftwareTitle.Location = new System.Drawing.Point(121, 33);
            this.lblSoftwareTitle.Name = "lblSoftwareTitle";
            this.lblSoftwareTitle.Size = new System.Drawing.Size(41, 12);
            this.lblSoftwareTitle.TabIndex = 12;
            this.lblSoftwareTitle.Text = "软件：";
            // 
            // lblFree
            // 
            this.lblFree.AutoSize = true;
            this.lblFree.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFree.Location = new System.Drawing.Point(49, 87);
            this.lblFree.Name = "lblFree";
            this.lblFree.Size = new System.Drawing.Size(53, 12);
            this.lblFree.TabIndex = 11;
            this.lblFree.Text = "共享软件";
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClose.Location = new System.Drawing.Point(159, 250);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 21;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblBuildContent
            // 
            this.lblBuildContent.AutoSize = true;
            this.lblBuildContent.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblBuildContent.Location = new System.Drawing.Point(166, 58);
            this.lblBuildContent.Name = "lblBuildContent";
            this.lblBuildContent.Size = new System.Drawing.Size(53, 12);
            this.lblBuildContent.TabIndex = 23;
            this.lblBuildContent.Text = "20131126";
            // 
            // lblBuildTitle
            // 
            this.lblBuildTitle.AutoSize = true;
            this.lblBuildTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblBuildTitle.Location = new System.Drawing.Point(121, 58);
            this.lblBuildTitle.Name = "lblBuildTitle";
            this.lblBuildTitle.Size = new System.Drawing.Size(41, 12);
            this.lblBuildTitle.TabIndex = 22;
            this.lblBuildTitle.Text = "日期：";
            // 
            // lblAuthorize
            // 
            this.lblAuthorize.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAuthorize.ForeColor = System.Drawing.Color.Red;
            this.lblAuthorize.Location = new System.Drawing.Point(12, 192);
            this.lblAuthorize.Name = "lblAuthorize";
            this.lblAuthorize.Size = new System.Drawing.Size(370, 15);
            this.lblAuthorize.TabIndex = 25;
            this.lblAuthorize.Text = "软件未注册";
            this.lblAuthorize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEmailContent
            // 
            this.lblEmailContent.AutoSize = true;
            this.lblEmailContent.BackColor = System.Drawing.Color.Transparent;
            this.lblEmailContent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblEmailContent.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblEmailContent.ForeColor = System.Drawing.Color.Blue;
            this.lblEmailContent.HoverBackColor = System.Drawing.Color.Transparent;
            this.lblEmailContent.HoverForeColor = System.Drawing.Color.Red;
            this.lblEmailContent.LeaveBackColor = System.Drawing.Color.Transparent;
            this.lblEmailContent.LeaveForeColor = System.Drawing.Color.Blue;
            this.lblEmailContent.Location = new System.Drawing.Point(166, 133);
            this.lblEmailContent.Name = "lblEmailContent";
            this.lblEmailContent.Size = new System.Drawing.Size(83, 12);
            this.lblEmailContent.TabIndex = 19;
            this.lblEmailContent.Text = "CyveZo@mail.example";
            this.lblEmailContent.Click += new System.EventHandler(this.lblEmailContent_Click);
            // 
            // lblWebsiteContent
            // 
            this.lblWebsiteContent.AutoSize = true;
            this.lblWebsiteContent.BackColor = System.Drawing.Color.Transparent;
            this.lblWebsiteContent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblWebsiteContent.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblWebsiteContent.ForeColor = System.Drawing.Color.Blue;
            this.lblWebsiteContent.HoverBackColor = System.Drawing.Color.Transparent;
            this.lblWebsiteContent.HoverForeColor = System.Drawing.Color.Red;
            this.lblWebsiteContent.LeaveBackColor = System.Drawing.Color.Transparent;
            this.lblWebsiteContent.LeaveForeColor = System.Drawing.Color.Blue;
            this.lblWebsiteContent.Location = new System.Drawing.Point(166, 108);
            this.lblWebsiteContent.Name = "lblWebsiteContent";
            this.lblWebsiteContent.Size = new System.Drawing.Size(89, 12);
            this.lblWebsiteContent.TabIndex = 18;
            this.lblWebsiteContent.Text = "www.CyveZo.example";
            this.lblWebsiteContent.Click += new System.EventHandler(this.lblWebsiteContent_Click);
            // 
            // pbxIcon
            // 
            this.pbxIcon.BackColor = System.Drawing.Color.Transparent;
            this.pbxIcon.Image = ((System.Drawing.Image)(resources.GetObject("pbxIcon.Image")));
            this.pbxIcon.Location = new System.Drawing.Point(50, 33);
            this.pbxIcon.Name = "pbxIcon";
            this.pbxIcon.Size = new System.Drawing.Size(48, 48);
            this.pbxIcon.TabIndex = 20;
            this.pbxIcon.TabStop = false;
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 335);
            this.Controls.Add(this.lblAuthorize);
            this.Controls.Add(this.lblBuildContent);
            this.Controls.Add(this.lblBuildTitle);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pbxIcon);
            this.Controls.Add(this.lblEmailContent);
            this.Controls.Add(this.lblWebsiteContent);
            this.Controls.Add(this.lblProgramContent);
            this.Controls.Add(this.lblSoftwareContent);
            this.Controls.Add(this.lblEmailTitle);
            this.Controls.Add(this.lblWebsiteTitle);
            this.Controls.Add(this.lblProgramTitle);
            this.Controls.Add(this.lblSoftwareTitle);
            this.Controls.Add(this.lblFree);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关于";
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
