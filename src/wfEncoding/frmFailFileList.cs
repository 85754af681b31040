using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace wfEncoding
{
    /// <summary>
    /// 失败文件清单窗体
    /// </summary>
    public class frmFailFileList : System.Windows.Forms.Form
    {
        #region " Windows 窗体设计器生成的代码 "

        public frmFailFileList(List<string> p_failedFileList)
        {
            //该调用是 Windows 窗体设计器所必需的。
            InitializeComponent();

            //在 InitializeComponent() 调用之后添加任何初始化
            this._failedFileList = p_failedFileList;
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

        private NoNotifyListView lvwFailFileList;
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.lvwFailFileList = new NoNotifyListView();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvwFailFileList
            // 
            this.lvwFailFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileName});
            this.lvwFailFileList.FullRowSelect = true;
            this.lvwFailFileList.Location = new System.Drawing.Point(12, 12);
            this.lvwFailFileList.Name = "lvwFailFileList";
            this.lvwFailFileList.Size = new System.Drawing.Size(475, 300);
            this.lvwFailFileList.TabIndex = 0;
            this.lvwFailFileList.UseCompatibleStateImageBehavior = false;
            this.lvwFailFileList.View = System.Windows.Forms.View.Details;
            // 
            // colFileName
            // 
            this.colFileName.Text = "文件路径";
            this.colFileName.Width = 450;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(387, 322);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmFailFileList
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(499, 357);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lvwFailFileList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFailFileList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "失败文件清单";
            this.Load += new System.EventHandler(this.frmFailFileList_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region " Declares... "

        private List<string> _failedFileList = null; // 失败文件列表

        #endregion

        #region " Events... "

        private void frmFailFileList_Load(object sender, EventArgs e)
        {
            _showFailFileList();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region " Methodes... "

        /// <summary>
        /// 显示失败文件清单
        /// </summary>
        private void _showFailFileList()
        {
            lvwFailFileList.BeginUpdate();
            lvwFailFileList.Items.Clear();
            foreach (string strFileName in _failedFileList)
            {
                lvwFailFileList.Items.Add(strFileName);
            }
            lvwFailFileList.EndUpdate();
        }

        #endregion
    }
}
