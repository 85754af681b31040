using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace wfEncoding
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public class frmMain : System.Windows.Forms.Form
    {
        #region " Windows 窗体设计器生成的代码 "

        public frmMain()
        {
            //该调用是 Windows 窗体设计器所必需的。
            InitializeComponent();

            //在 InitializeComponent() 调用之后添加任何初始化
            this.cboSourceEncoding.SelectedIndex = 0;
            this.cboTargetEncoding.SelectedItem = "UTF-8";
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region " Windows 窗体设计器支持所必需的 "

        private System.Windows.Forms.PictureBox pbxIcon;
        private System.Windows.Forms.Label lblPathTitle;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblExtensionTitle;
        private System.Windows.Forms.TextBox txtExtension;
        private System.Windows.Forms.CheckBox chkIncSubDir;
        private System.Windows.Forms.Label lblSourceEncodingTitle;
        private System.Windows.Forms.ComboBox cboSourceEncoding;
        private System.Windows.Forms.Label lblTargetEncodingTitle;
        private System.Windows.Forms.ComboBox cboTargetEncoding;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.FolderBrowserDialog fbdPath;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.pbxIcon = new System.Windows.Forms.PictureBox();
            this.lblPathTitle = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblExtensionTitle = new System.Windows.Forms.Label();
            this.txtExtension = new System.Windows.Forms.TextBox();
            this.chkIncSubDir = new System.Windows.Forms.CheckBox();
            this.lblSourceEncodingTitle = new System.Windows.Forms.Label();
            this.cboSourceEncoding = new System.Windows.Forms.ComboBox();
            this.lblTargetEncodingTitle = new System.Windows.Forms.Label();
            this.cboTargetEncoding = new System.Windows.Forms.ComboBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.fbdPath = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxIcon
            // 
            this.pbxIcon.Image = ((System.Drawing.Image)(wfEncoding.Properties.Resources.icon));
            this.pbxIcon.Location = new System.Drawing.Point(12, 12);
            this.pbxIcon.Name = "pbxIcon";
            this.pbxIcon.Size = new System.Drawing.Size(48, 48);
            this.pbxIcon.TabIndex = 0;
            this.pbxIcon.TabStop = false;
            // 
            // lblPathTitle
            // 
            this.lblPathTitle.AutoSize = true;
            this.lblPathTitle.Location = new System.Drawing.Point(72, 18);
            this.lblPathTitle.Name = "lblPathTitle";
            this.lblPathTitle.Size = new System.Drawing.Size(65, 12);
            this.lblPathTitle.TabIndex = 1;
            this.lblPathTitle.Text = "转换目录：";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(160, 15);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(220, 21);
            this.txtPath.TabIndex = 2;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(386, 13);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "浏览(&B)...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblExtensionTitle
            // 
            this.lblExtensionTitle.AutoSize = true;
            this.lblExtensionTitle.Location = new System.Drawing.Point(72, 48);
            this.lblExtensionTitle.Name = "lblExtensionTitle";
            this.lblExtensionTitle.Size = new System.Drawing.Size(65, 12);
            this.lblExtensionTitle.TabIndex = 4;
            this.lblExtensionTitle.Text = "文件类型：";
            // 
            // txtExtension
            // 
            this.txtExtension.Location = new System.Drawing.Point(160, 45);
            this.txtExtension.Name = "txtExtension";
            this.txtExtension.Size = new System.Drawing.Size(220, 21);
            this.txtExtension.TabIndex = 5;
            this.txtExtension.Text = "*.txt,*.php,*.tpl";
            // 
            // chkIncSubDir
            // 
            this.chkIncSubDir.AutoSize = true;
            this.chkIncSubDir.Checked = true;
            this.chkIncSubDir.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncSubDir.Location = new System.Drawing.Point(160, 75);
            this.chkIncSubDir.Name = "chkIncSubDir";
            this.chkIncSubDir.Size = new System.Drawing.Size(84, 16);
            this.chkIncSubDir.TabIndex = 6;
            this.chkIncSubDir.Text = "包含子目录";
            this.chkIncSubDir.UseVisualStyleBackColor = true;
            // 
            // lblSourceEncodingTitle
            // 
            this.lblSourceEncodingTitle.AutoSize = true;
            this.lblSourceEncodingTitle.Location = new System.Drawing.Point(72, 108);
            this.lblSourceEncodingTitle.Name = "lblSourceEncodingTitle";
            this.lblSourceEncodingTitle.Size = new System.Drawing.Size(77, 12);
            this.lblSourceEncodingTitle.TabIndex = 7;
            this.lblSourceEncodingTitle.Text = "源文件编码：";
            // 
            // cboSourceEncoding
            // 
            this.cboSourceEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSourceEncoding.Items.AddRange(new object[] {
            "自动检测",
            "Ansi",
            "Unicode BigEndian",
            "Unicode Little Endian",
            "UTF-8",
            "UTF-7",
            "UTF-32 BigEndian",
            "UTF-32 Little Endian",
            "GBK"});
            this.cboSourceEncoding.Location = new System.Drawing.Point(160, 105);
            this.cboSourceEncoding.Name = "cboSourceEncoding";
            this.cboSourceEncoding.Size = new System.Drawing.Size(220, 20);
            this.cboSourceEncoding.TabIndex = 8;
            // 
            // lblTargetEncodingTitle
            // 
            this.lblTargetEncodingTitle.AutoSize = true;
            this.lblTargetEncodingTitle.Location = new System.Drawing.Point(72, 138);
            this.lblTargetEncodingTitle.Name = "lblTargetEncodingTitle";
            this.lblTargetEncodingTitle.Size = new System.Drawing.Size(89, 12);
            this.lblTargetEncodingTitle.TabIndex = 9;
            this.lblTargetEncodingTitle.Text = "目标文件编码：";
            // 
            // cboTargetEncoding
            // 
            this.cboTargetEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTargetEncoding.Items.AddRange(new object[] {
            "Ansi",
            "Unicode BigEndian",
            "Unicode Little Endian",
            "UTF-8",
            "UTF-7",
            "UTF-32 BigEndian",
            "UTF-32 Little Endian",
            "GBK"});
            this.cboTargetEncoding.Location = new System.Drawing.Point(160, 135);
            this.cboTargetEncoding.Name = "cboTargetEncoding";
            this.cboTargetEncoding.Size = new System.Drawing.Size(220, 20);
            this.cboTargetEncoding.TabIndex = 10;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(160, 180);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(100, 23);
            this.btnStart.TabIndex = 11;
            this.btnStart.Text = "开始转换(&S)";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.Location = new System.Drawing.Point(280, 180);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(100, 23);
            this.btnAbout.TabIndex = 12;
            this.btnAbout.Text = "关于(&A)";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // fbdPath
            // 
            this.fbdPath.Description = "请选择要转换编码的目录";
            this.fbdPath.ShowNewFolderButton = false;
            // 
            // frmMain
            // 
            this.AcceptButton = this.btnStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 225);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.cboTargetEncoding);
            this.Controls.Add(this.lblTargetEncodingTitle);
            this.Controls.Add(this.cboSourceEncoding);
            this.Controls.Add(this.lblSourceEncodingTitle);
            this.Controls.Add(this.chkIncSubDir);
            this.Controls.Add(this.txtExtension);
            this.Controls.Add(this.lblExtensionTitle);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.lblPathTitle);
            this.Controls.Add(this.pbxIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文本编码转换专家";
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #region " Declares... "

        private bool _isAuthorize = false; // 授权标识
        private string _strAuthorizeName = ""; // 授权名称

        #endregion

        #region " Functions... "

        /// <summary>
        /// 按名称取得编码，"自动检测"时返回null，由frmResult.DetectEncoding判断。
        /// </summary>
        /// <param name="p_strEncodingName"></param>
        /// <returns></returns>
        private Encoding GetEncoding(string p_strEncodingName)
        {
            switch (p_strEncodingName)
            {
                case "Ansi":
                    return Encoding.Default;
                case "Unicode BigEndian":
                    return new UnicodeEncoding(true, true);
                case "Unicode Little Endian":
                    return new UnicodeEncoding(false, true);
                case "UTF-8":
                    return new UTF8Encoding(true);
                case "UTF-7":
                    return new UTF7Encoding();
                case "UTF-32 BigEndian":
                    return new UTF32Encoding(true, true);
                case "UTF-32 Little Endian":
                    return new UTF32Encoding(false, true);
                case "GBK":
                    return Encoding.GetEncoding("GBK");
                default:
                    return null;
            }
        }

        #endregion

        #region " Events... "

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            fbdPath.SelectedPath = txtPath.Text;
            if (fbdPath.ShowDialog(this) == DialogResult.OK)
            {
                txtPath.Text = fbdPath.SelectedPath;
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            string strPath = txtPath.Text.Trim();
            string strExtension = txtExtension.Text.Trim();

            if (strPath.Length == 0)
            {
                MessageBox.Show("请选择要转换的目录！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!Directory.Exists(strPath))
            {
                MessageBox.Show("要转换的目录不存在！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (strExtension.Length == 0)
            {
                MessageBox.Show("请输入要转换的文件类型！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            frmResult resultForm = new frmResult(this, _isAuthorize, strPath, strExtension, chkIncSubDir.Checked,
                GetEncoding(cboSourceEncoding.Text), GetEncoding(cboTargetEncoding.Text));
            this.Hide();
            resultForm.Show();
            resultForm._doProcessNow();
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            frmAbout aboutForm = new frmAbout(_isAuthorize, _strAuthorizeName, "文本编码转换专家 v2.5.0", "20131126", "示例作者", "www.CyveZo.example", "CyveZo@mail.example");
            aboutForm.ShowDialog(this);
            aboutForm.Dispose();
        }

        #endregion
    }
}
