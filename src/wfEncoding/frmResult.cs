using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using CyveZo.wfLibrary;
using System.IO;
using CyveZo.wfWinCtrl;
using System.Diagnostics;
using System.Collections.Generic;

namespace wfEncoding
{
    /// <summary>
    /// 结果处理窗体
    /// </summary>
    public class frmResult : System.Windows.Forms.Form
    {
        #region " Windows 窗体设计器生成的代码 "

        /// <summary>
        /// Used with Invoke so the worker threads update controls on the UI thread. Invoke blocks
        /// each worker until the update has run.
        /// </summary>
        private delegate void ProgressUpdateDelegate();

        private delegate void ShowCompleteDelegate();

        private delegate void TotalCountDelegate();

        private delegate void MatchedCountDelegate();

        private delegate void SuccessCountDelegate();

        private delegate void FailedCountDelegate();

        private delegate void DurationUpdateDelegate();

        private delegate void FailedLinkDelegate();

        private delegate void FinishCheckDelegate();


        public frmResult(frmMain p_frmMain, bool p_IsAuthorize, string p_strPath, string p_strExtension, bool p_IsIncSubDir, Encoding p_encImportEncoding, Encoding p_encOutputEncoding)
        {
            //该调用是 Windows 窗体设计器所必需的。
            InitializeComponent();

            //在 InitializeComponent() 调用之后添加任何初始化
            this._frmMain = p_frmMain;

            this._isAuthorize = p_IsAuthorize;
            this._strPath = p_strPath;
            this._strExtension = p_strExtension;
            this._isIncSubDir = p_IsIncSubDir;
            this._importEncoding = p_encImportEncoding;
            this._outputEncoding = p_encOutputEncoding;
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

        //Form 重写 dispose 以清理组件列表。
        #region " Windows 窗体设计器支持所必需的 "

        //注意: 以下过程是 Windows 窗体设计器所必需的
        //可以使用 Windows 窗体设计器修改此过程。  
        //不要使用代码编辑器修改它。
        private System.Windows.Forms.PictureBox pbxBackground;
        private System.Windows.Forms.Label lblDurationTime;
        private System.Windows.Forms.Label lblFoundFileCount;
        private System.Windows.Forms.Label lblSuccessFileCount;
        private System.Windows.Forms.Label lblAllFileCount;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblDurationTimeTitle;
        private System.Windows.Forms.Label lblSuccessFileTitle;
        private System.Windows.Forms.Label lblFoundFileTitle;
        private System.Windows.Forms.Label lblAllFileTitle;
        private System.Windows.Forms.Label lblProgressTitle;
        private System.Windows.Forms.ProgressBar pgrProgress;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Label lblFailFileCount;
        private System.Windows.Forms.Label lblFailFileTitle;
        private CyveZo.wfWinCtrl.wfHoverLabel lblFailFileList;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmResult));
            this.lblDurationTime = new System.Windows.Forms.Label();
            this.lblFoundFileCount = new System.Windows.Forms.Label();
            this.lblSuccessFileCount = new System.Windows.Forms.Label();
            this.lblAllFileCount = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblDurationTimeTitle = new System.Windows.Forms.Label();
            this.lblSuccessFileTitle = new System.Windows.Forms.Label();
            this.lblFoundFileTitle = new System.Windows.Forms.Label();
            this.lblAllFileTitle = new System.Windows.Forms.Label();
            this.lblProgressTitle = new System.Windows.Forms.Label();
            this.pgrProgress = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblFailFileCount = new System.Windows.Forms.Label();
            this.lblFailFileTitle = new System.Windows.Forms.Label();
            this.lblFailFileList = new CyveZo.wfWinCtrl.wfHoverLabel();
            this.pbxBackground = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDurationTime
            // 
            this.lblDurationTime.AutoSize = true;
            this.lblDurationTime.BackColor = System.Drawing.Color.White;
            this.lblDurationTime.Location = new System.Drawing.Point(285, 253);
            this.lblDurationTime.Name = "lblDurationTime";
            this.lblDurationTime.Size = new System.Drawing.Size(23, 12);
            this.lblDurationTime.TabIndex = 22;
            this.lblDurationTime.Text = "0秒";
            // 
            // lblFoundFileCount
            // 
            this.lblFoundFileCount.AutoSize = true;
            this.lblFoundFileCount.BackColor = System.Drawing.Color.White;
            this.lblFoundFileCount.Location = new System.Drawing.Point(285, 175);
            this.lblFoundFileCount.Name = "lblFoundFileCount";
            this.lblFoundFileCount.Size = new System.Drawing.Size(23, 12);
            this.lblFoundFileCount.TabIndex = 21;
            this.lblFoundFileCount.Text = "0个";
            // 
            // lblSuccessFileCount
            // 
            this.lblSuccessFileCount.AutoSize = true;
            this.lblSuccessFileCount.BackColor = System.Drawing.Color.White;
            this.lblSuccessFileCount.Location = new System.Drawing.Point(285, 203);
            this.lblSuccessFileCount.Name = "lblSuccessFileCount";
            this.lblSuccessFileCount.Size = new System.Drawing.Size(23, 12);
            this.lblSuccessFileCount.TabIndex = 20;
            this.lblSuccessFileCount.Text = "0个";
            // 
            // lblAllFileCount
            // 
            this.lblAllFileCount.AutoSize = true;
            this.lblAllFileCount.BackColor = System.Drawing.Color.White;
            this.lblAllFileCount.Location = new System.Drawing.Point(285, 148);
            this.lblAllFileCount.Name = "lblAllFileCount";
            this.lblAllFileCount.Size = new System.Drawing.Size(23, 12);
            this.lblAllFileCount.TabIndex = 19;
            this.lblAllFileCount.Text = "0个";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(291, 318);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 23);
            this.btnClose.TabIndex = 18;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblDurationTimeTitle
            // 
            this.lblDurationTimeTitle.AutoSize = true;
            this.lblDurationTimeTitle.BackColor = System.Drawing.Color.White;
            this.lblDurationTimeTitle.Location = new System.Drawing.Point(202, 253);
            this.lblDurationTimeTitle.Name = "lblDurationTimeTitle";
            this.lblDurationTimeTitle.Size = new System.Drawing.Size(77, 12);
            this.lblDurationTimeTitle.TabIndex = 17;
            this.lblDurationTimeTitle.Text = "  完成耗时：";
            // 
            // lblSuccessFileTitle
            // 
            this.lblSuccessFileTitle.AutoSize = true;
            this.lblSuccessFileTitle.BackColor = System.Drawing.Color.White;
            this.lblSuccessFileTitle.Location = new System.Drawing.Point(202, 203);
            this.lblSuccessFileTitle.Name = "lblSuccessFileTitle";
            this.lblSuccessFileTitle.Size = new System.Drawing.Size(77, 12);
            this.lblSuccessFileTitle.TabIndex = 16;
            this.lblSuccessFileTitle.Text = "完成文件数：";
            // 
            // lblFoundFileTitle
            // 
            this.lblFoundFileTitle.AutoSize = true;
            this.lblFoundFileTitle.BackColor = System.Drawing.Color.White;
            this.lblFoundFileTitle.Location = new System.Drawing.Point(202, 175);
            this.lblFoundFileTitle.Name = "lblFoundFileTitle";
            this.lblFoundFileTitle.Size = new System.Drawing.Size(77, 12);
            this.lblFoundFileTitle.TabIndex = 15;
            this.lblFoundFileTitle.Text = "匹配文件数：";
            // 
            // lblAllFileTitle
            // 
            this.lblAllFileTitle.AutoSize = true;
            this.lblAllFileTitle.BackColor = System.Drawing.Color.White;
            this.lblAllFileTitle.Location = new System.Drawing.Point(202, 148);
            this.lblAllFileTitle.Name = "lblAllFileTitle";
            this.lblAllFileTitle.Size = new System.Drawing.Size(77, 12);
            this.lblAllFileTitle.TabIndex = 14;
            this.lblAllFileTitle.Text = "搜索文件数：";
            // 
            // lblProgressTitle
            // 
            this.lblProgressTitle.AutoSize = true;
            this.lblProgressTitle.BackColor = System.Drawing.Color.White;
            this.lblProgressTitle.Location = new System.Drawing.Point(202, 63);
            this.lblProgressTitle.Name = "lblProgressTitle";
            this.lblProgressTitle.Size = new System.Drawing.Size(65, 12);
            this.lblProgressTitle.TabIndex = 13;
            this.lblProgressTitle.Text = "处理进度：";
            // 
            // pgrProgress
            // 
            this.pgrProgress.Location = new System.Drawing.Point(202, 83);
            this.pgrProgress.Name = "pgrProgress";
            this.pgrProgress.Size = new System.Drawing.Size(270, 17);
            this.pgrProgress.TabIndex = 12;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.BackColor = System.Drawing.Color.White;
            this.lblProgress.ForeColor = System.Drawing.Color.Red;
            this.lblProgress.Location = new System.Drawing.Point(267, 63);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(89, 12);
            this.lblProgress.TabIndex = 23;
            this.lblProgress.Text = "正在处理......";
            // 
            // lblFailFileCount
            // 
            this.lblFailFileCount.AutoSize = true;
            this.lblFailFileCount.BackColor = System.Drawing.Color.White;
            this.lblFailFileCount.Location = new System.Drawing.Point(285, 228);
            this.lblFailFileCount.Name = "lblFailFileCount";
            this.lblFailFileCount.Size = new System.Drawing.Size(23, 12);
            this.lblFailFileCount.TabIndex = 25;
            this.lblFailFileCount.Text = "0个";
            // 
            // lblFailFileTitle
            // 
            this.lblFailFileTitle.AutoSize = true;
            this.lblFailFileTitle.BackColor = System.Drawing.Color.White;
            this.lblFailFileTitle.Location = new System.Drawing.Point(202, 228);
            this.lblFailFileTitle.Name = "lblFailFileTitle";
            this.lblFailFileTitle.Size = new System.Drawing.Size(77, 12);
            this.lblFailFileTitle.TabIndex = 24;
            this.lblFailFileTitle.Text = "失败文件数：";
            // 
            // lblFailFileList
            // 
            this.lblFailFileList.AutoSize = true;
            this.lblFailFileList.BackColor = System.Drawing.Color.White;
            this.lblFailFileList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFailFileList.ForeColor = System.Drawing.Color.Blue;
            this.lblFailFileList.HoverBackColor = System.Drawing.Color.White;
            this.lblFailFileList.HoverForeColor = System.Drawing.Color.Red;
            this.lblFailFileList.LeaveBackColor = System.Drawing.Color.White;
            this.lblFailFileList.LeaveForeColor = System.Drawing.Color.Blue;
            this.lblFailFileList.Location = new System.Drawing.Point(314, 228);
            this.lblFailFileList.Name = "lblFailFileList";
            this.lblFailFileList.Size = new System.Drawing.Size(101, 12);
            this.lblFailFileList.TabIndex = 26;
            this.lblFailFileList.Text = "查看失败文件清单";
            this.lblFailFileList.Visible = false;
            this.lblFailFileList.Click += new System.EventHandler(this.lblFailFileList_Click);
            // 
            // pbxBackground
            // 
            this.pbxBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxBackground.Image = ((System.Drawing.Image)(wfEncoding.Properties.Resources.result_background));
            this.pbxBackground.Location = new System.Drawing.Point(0, 0);
            this.pbxBackground.Name = "pbxBackground";
            this.pbxBackground.Size = new System.Drawing.Size(499, 400);
            this.pbxBackground.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxBackground.TabIndex = 0;
            this.pbxBackground.TabStop = false;
            // 
            // frmResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 400);
            this.Controls.Add(this.lblFailFileList);
            this.Controls.Add(this.lblFailFileCount);
            this.Controls.Add(this.lblFailFileTitle);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblDurationTime);
            this.Controls.Add(this.lblFoundFileCount);
            this.Controls.Add(this.lblSuccessFileCount);
            this.Controls.Add(this.lblAllFileCount);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblDurationTimeTitle);
            this.Controls.Add(this.lblSuccessFileTitle);
            this.Controls.Add(this.lblFoundFileTitle);
            this.Controls.Add(this.lblAllFileTitle);
            this.Controls.Add(this.lblProgressTitle);
            this.Controls.Add(this.pgrProgress);
            this.Controls.Add(this.pbxBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmResult";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文本编码转换专家";
            this.Load += new System.EventHandler(this.frmResult_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmResult_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmResult_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pbxBackground)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #region " Declares... "

        private frmMain _frmMain = null; // 主窗体

        private bool _isAuthorize = false; // 授权标识

        private string _strPath = ""; // 处理路径
        private string _strExtension = ""; // 文件后缀名列表
        private bool _isIncSubDir = false; // 是否包含子目录
        /// <summary>
        /// Null means the source encoding is detected per file by DetectEncoding.
        /// </summary>
        private Encoding _importEncoding = null; // 源文件编码
        private Encoding _outputEncoding = null; // 目标文件编码

        private int _totalCount = 0; // 总任务量
        private int _progressCount = 0; // 总任务量进度指示
        private int _matchedCount = 0; // 匹配到的文件数
        private int _successCount = 0; // 已处理的文件数
        private int _failedCount = 0; // 已处理的失败文件数

        private string _strDuration = "0"; // 耗时(单位：秒)
        private List<string> _failedFileList = new List<string>(); // 失败文件列表

        /// <summary>
        /// Each flag is set only by its own thread, just before that thread's final CheckFinished
        /// call.
        /// </summary>
        private bool _isSearchDone = false; // 搜索线程完成的标识
        private bool _isProcessDone = false; // 文件处理线程完成的标识
        private Thread _searchThread; // 搜索文件线程
        private Thread _processThread; // 文件处理线程
        private Stopwatch _stopwatch = new Stopwatch(); // 耗时计算组件
        private wfCharTable500 _charTable = new wfCharTable500();

        #endregion

        #region " Functions... "

        private void UpdateProgress()
        {
            pgrProgress.Minimum = 0;
            pgrProgress.Maximum = _totalCount;
            // The processing thread counts files as it walks and can run ahead of the search
            // thread's total. Assigning a Value above Maximum would throw
            // ArgumentOutOfRangeException.
            if (_progressCount <= _totalCount)
            {
                pgrProgress.Value = _progressCount;
            }
        }

        private void ShowComplete()
        {
            lblProgress.Text = "处理完成！";
        }

        private void UpdateTotalCount()
        {
            lblAllFileCount.Text = _totalCount.ToString() + "个";
        }

        private void UpdateMatchedCount()
        {
            lblFoundFileCount.Text = _matchedCount.ToString() + "个";
        }

        private void UpdateSuccessCount()
        {
            lblSuccessFileCount.Text = _successCount.ToString() + "个";
        }

        private void UpdateFailedCount()
        {
            lblFailFileCount.Text = _failedCount.ToString() + "个";
        }

        private void UpdateDuration()
        {
            lblDurationTime.Text = _strDuration + "秒";
        }

        private void ShowFailedLink()
        {
            // The count label is AutoSize, so its width grows with the number. The link is placed
            // 3 pixels to its right after the final count is shown.
            lblFailFileList.Left = lblFailFileCount.Left + lblFailFileCount.Width + 3;
            lblFailFileList.Visible = true;
        }

        /// <summary>
        /// 检查后缀名是否符合条件。
        /// </summary>
        /// <param name="p_SearchExtensionList"></param>
        /// <param name="p_strExtension"></param>
        /// <returns></returns>
        private bool IsExtensionMatched(string[] p_SearchExtensionList, string p_strExtension)
        {
            // Exact, case-sensitive comparison. Callers lower-case both sides first.
            bool isMatched = false;

            for (int i = 0; i < p_SearchExtensionList.Length; i++)
            {
                if (p_SearchExtensionList[i] == p_strExtension)
                {
                    isMatched = true;
                    break;
                }
            }

            return (isMatched);
        }

        /// <summary>
        /// Ansi = Encoding.Default
        /// Unicode BigEndian = new UnicodeEncoding(true, true)
        /// Unicode Little Endian = new UnicodeEncoding(false, true)
        /// UTF-8 = new UTF8Encoding(true)
        /// UTF-7 = new UTF7Encoding()
        /// UTF-32 BigEndian = new UTF32Encoding(true, true)
        /// UTF-32 Little Endian = new UTF32Encoding(false, true)
        /// GBK = Encoding.GetEncoding("GBK")
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <returns></returns>
        private Encoding DetectEncoding(string p_strPath)
        {
            // Without a byte order mark, the whole file is read twice, once as GBK and once as
            // UTF-8. The decoding that yields more counted Chinese characters wins. On a tie, the
            // extension decides. A tie on any extension other than .php, .tpl or .txt keeps
            // Encoding.Default.
            Encoding encoding = Encoding.Default;

            bool bool_hasBom = false; // bom开关

            // 使用bom判断法
            FileStream fs = new FileStream(p_strPath, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs, Encoding.ASCII);
            byte[] bomBytes = br.ReadBytes(4);
            // The marks are only examined when at least 4 bytes were read. A file shorter than 4
            // bytes is never matched by its mark, even a 2- or 3-byte one, and goes to the content
            // check below.
            if ((bomBytes != null) && (bomBytes.Length >= 4))
            {
                // FF FE 00 00 must be tested before FF FE, or a UTF-32 little-endian file would be
                // taken as UTF-16 little-endian. The longer marks come first for that reason.
                if (bomBytes[0] == 0x00 && bomBytes[1] == 0x00 && bomBytes[2] == 0xFE && bomBytes[3] == 0xFF)
                {
                    encoding = new UTF32Encoding(true, true); // UTF-32 BigEndian
                    bool_hasBom = true;
                }
                else if (bomBytes[0] == 0xFF && bomBytes[1] == 0xFE && bomBytes[2] == 0x00 && bomBytes[3] == 0x00)
                {
                    encoding = new UTF32Encoding(false, true); // UTF-32 Little Endian
                    bool_hasBom = true;
                }
                else if (bomBytes[0] == 0xEF && bomBytes[1] == 0xBB && bomBytes[2] == 0xBF)
                {
                    encoding = new UTF8Encoding(true); // UTF-8
                    bool_hasBom = true;
                }
                else if (bomBytes[0] == 0x2B && bomBytes[1] == 0x2F && bomBytes[2] == 0x76)
                {
                    encoding = new UTF7Encoding(); // UTF-7
                    bool_hasBom = true;
                }
                else if (bomBytes[0] == 0xFE && bomBytes[1] == 0xFF)
                {
                    encoding = new UnicodeEncoding(/*bigEndian=*/true, /*byteOrderMark=*/true); // Unicode BigEndian
                    bool_hasBom = true;
                }
                else if (bomBytes[0] == 0xFF && bomBytes[1] == 0xFE)
                {
                    encoding = new UnicodeEncoding(/*bigEndian=*/false, /*byteOrderMark=*/true); // Unicode Little Endian
                    bool_hasBom = true;
                }
            }
            br.Close();
            fs.Close();
            fs.Dispose();

            // 如果没有检测出来bom，则应用汉字码区的语义来匹配
            if (!bool_hasBom)
            {
                int int_GbkChinese_Count = 0;
                int int_Utf8Chinese_Count = 0;

                // 用gbk方式读取内容
                StreamReader srGBK = new StreamReader(p_strPath, Encoding.GetEncoding("GBK"));
                String strContentGBK = srGBK.ReadToEnd();
                int_GbkChinese_Count = _charTable._getChineseCharacterCount(strContentGBK);
                srGBK.Close();
                srGBK.Dispose();

                // 用utf-8方式读取内容                
                StreamReader srUTF8 = new StreamReader(p_strPath, new UTF8Encoding(/*encoderShouldEmitUTF8Identifier=*/false));
                String strContentUTF8 = srUTF8.ReadToEnd();
                int_Utf8Chinese_Count = _charTable._getChineseCharacterCount(strContentUTF8);
                srUTF8.Close();
                srUTF8.Dispose();

                if (int_GbkChinese_Count > int_Utf8Chinese_Count)
                {
                    encoding = Encoding.GetEncoding("GBK");
                }
                if (int_GbkChinese_Count < int_Utf8Chinese_Count)
                {
                    encoding = new UTF8Encoding(/*encoderShouldEmitUTF8Identifier=*/false);
                }

                // 如果两种方式统计出的汉字数相同，则按后缀名应用规则：
                // 后缀为.php或.tpl的，用utf-8；后缀为.txt的，用utf-8带bom。
                if (int_GbkChinese_Count == int_Utf8Chinese_Count)
                {
                    String strExtUpper = Path.GetExtension(p_strPath).ToUpper();

                    if ((strExtUpper == ".PHP") || (strExtUpper == ".TPL"))
                    {
                        encoding = new UTF8Encoding(/*encoderShouldEmitUTF8Identifier=*/false); // utf-8编码
                    }
                    if ((strExtUpper == ".TXT"))
                    {
                        encoding = new UTF8Encoding(/*encoderShouldEmitUTF8Identifier=*/true); // utf-8带bom编码
                    }

                }
            }

            return (encoding);
        }

        /// <summary>
        /// 说明：如果文件反编码失败或编码保存失败，则返回false
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <param name="p_SourceEncoding"></param>
        /// <param name="p_TargetEncoding"></param>
        /// <returns></returns>
        private bool ConvertFileEncoding(string p_strPath, Encoding p_SourceEncoding, Encoding p_TargetEncoding)
        {
            // Any exception, from detection, reading, writing or replacing, ends in false, and the
            // caller counts the file as failed. A file that needs no rewrite returns true.
            bool isSuccess = false;

            try
            {
                // 1、判断要处理的源文件编码方式，未指定时自动检测。
                Encoding sourceEncoding = p_SourceEncoding;

                if (sourceEncoding == null)
                {
                    sourceEncoding = DetectEncoding(p_strPath);
                }

                // Encoding does not overload ==, so this is a reference comparison. The rewrite is
                // skipped only when both arguments are the same Encoding object.
                if (sourceEncoding != p_TargetEncoding)
                {
                    // 2、用String读取源文件。
                    StreamReader reader = new StreamReader(p_strPath, sourceEncoding);
                    String content = reader.ReadToEnd();
                    reader.Close();
                    reader.Dispose();

                    // 3、按目标编码写入临时文件，写入成功前源文件保持不变。
                    string strTempPath = p_strPath + "." + Path.GetRandomFileName();
                    // The original is only touched by File.Replace, after the new content is fully
                    // written. A failure in either step leaves the source file as it was.
                    try
                    {
                        File.WriteAllText(strTempPath, content, p_TargetEncoding);

                        // 4、用临时文件替换源文件。
                        File.Replace(strTempPath, p_strPath, null);
                    }
                    finally
                    {
                        // After a successful Replace the temporary file no longer exists, and
                        // File.Delete does not throw for a missing file. This line is therefore
                        // harmless on both paths. It also runs when a ThreadAbortException unwinds
                        // through here.
                        File.Delete(strTempPath); // 失败时不留下临时文件
                    }
                }

                isSuccess = true;
            }
            catch
            {
            }

            return (isSuccess);
        }

        /// <summary>
        /// 检查是否任务已完成
        /// </summary>
        private void CheckFinished()
        {
            // Both worker threads call this through Invoke, so it runs on the UI thread. Each
            // thread sets its own done flag before invoking it, so the second one to finish always
            // sees both flags true. If both finish close together it can run twice, and every step
            // here tolerates repeating.
            if (_isSearchDone && _isProcessDone)
            {
                _stopwatch.Stop();
                // Forces the bar to full, because the counted total and the processed count can
                // differ.
                _progressCount = _totalCount;
                this.Invoke(new ShowCompleteDelegate(this.ShowComplete));
                // Example: 1500 ms gives "1.50".
                _strDuration = string.Format("{0:F2}", Convert.ToDecimal(_stopwatch.ElapsedMilliseconds) / 1000m);
                this.Invoke(new DurationUpdateDelegate(this.UpdateDuration));

                if(_failedFileList.Count > 0)
                {
                    this.Invoke(new FailedLinkDelegate(this.ShowFailedLink));
                }
            }
        }

        /// <summary>
        /// 搜索文件
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <param name="p_IsIncSubDir"></param>
        private void SearchFiles(string p_strPath, bool p_IsIncSubDir)
        {
            CountFiles(p_strPath, p_IsIncSubDir);
            _isSearchDone = true;
            this.Invoke(new ProgressUpdateDelegate(this.UpdateProgress));
            this.Invoke(new TotalCountDelegate(this.UpdateTotalCount));
            this.Invoke(new FinishCheckDelegate(this.CheckFinished));
        }

        /// <summary>
        /// 搜索文件
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <param name="p_IsIncSubDir"></param>
        private void CountFiles(string p_strPath, bool p_IsIncSubDir)
        {
            DirectoryInfo directory = new DirectoryInfo(p_strPath);

            // 统计文件总数
            try
            {
                // Only the search thread writes _totalCount, so this plain addition is not made
                // atomic.
                _totalCount = _totalCount + directory.GetFiles().Length;
            }
            catch (UnauthorizedAccessException)
            {
                // The inaccessible directory and everything below it are left out of the total.
                // ProcessDirectory skips the same directories, so the two counts stay aligned.
                return; // 无权访问的目录跳过
            }
            this.Invoke(new ProgressUpdateDelegate(this.UpdateProgress));
            this.Invoke(new TotalCountDelegate(this.UpdateTotalCount));

            if (p_IsIncSubDir)
            {
                DirectoryInfo[] subDirectories = directory.GetDirectories();
                foreach (DirectoryInfo subDirectory in subDirectories)
                {
                    CountFiles(subDirectory.FullName, p_IsIncSubDir);
                }
            }
        }

        /// <summary>
        /// 处理文件编码转换
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <param name="p_strExtension"></param>
        /// <param name="p_IsIncSubDir"></param>
        /// <param name="p_SourceEncoding"></param>
        /// <param name="p_TargetEncoding"></param>
        private void ProcessFiles(string p_strPath, string p_strExtension, bool p_IsIncSubDir, Encoding p_SourceEncoding, Encoding p_TargetEncoding)
        {
            ProcessDirectory(p_strPath, p_strExtension, p_IsIncSubDir, p_SourceEncoding, p_TargetEncoding);
            _isProcessDone = true;
            this.Invoke(new ProgressUpdateDelegate(this.UpdateProgress));
            this.Invoke(new MatchedCountDelegate(this.UpdateMatchedCount));
            this.Invoke(new SuccessCountDelegate(this.UpdateSuccessCount));
            this.Invoke(new FailedCountDelegate(this.UpdateFailedCount));
            this.Invoke(new FinishCheckDelegate(this.CheckFinished));
        }

        /// <summary>
        /// 处理文件编码转换
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <param name="p_strExtension"></param>
        /// <param name="p_IsIncSubDir"></param>
        /// <param name="p_SourceEncoding"></param>
        /// <param name="p_TargetEncoding"></param>
        private void ProcessDirectory(string p_strPath, string p_strExtension, bool p_IsIncSubDir, Encoding p_SourceEncoding, Encoding p_TargetEncoding)
        {
            // Example: "*.txt,*.PHP" becomes ".txt" and ".php". Entries are not trimmed, so
            // "*.txt, *.php" yields " .php", which matches nothing. A bare "*" becomes an empty
            // entry, which matches only files with no extension.
            string[] extensionList = p_strExtension.Replace("*", "").ToLower().Split(new char[] { ',' });
            DirectoryInfo directory = new DirectoryInfo(p_strPath);
            FileInfo[] files;
            try
            {
                files = directory.GetFiles();
            }
            catch (UnauthorizedAccessException)
            {
                return; // 无权访问的目录跳过
            }
            foreach (FileInfo file in files)
            {
                // Incremented for every file, matched or not, so it advances toward the same total
                // the search thread counts.
                Interlocked.Increment(ref _progressCount);
                this.Invoke(new ProgressUpdateDelegate(this.UpdateProgress));

                // 逐个处理每个文件的编码转换
                if (IsExtensionMatched(extensionList, file.Extension.ToLower()))
                {
                    Interlocked.Increment(ref _matchedCount);
                    this.Invoke(new MatchedCountDelegate(this.UpdateMatchedCount));

                    if (ConvertFileEncoding(file.FullName, p_SourceEncoding, p_TargetEncoding))
                    {
                        Interlocked.Increment(ref _successCount);
                        this.Invoke(new SuccessCountDelegate(this.UpdateSuccessCount));
                    }
                    else
                    {
                        Interlocked.Increment(ref _failedCount);

                        _failedFileList.Add(file.FullName);

                        this.Invoke(new FailedCountDelegate(this.UpdateFailedCount));
                    }
                }

                _strDuration = string.Format("{0:F2}", Convert.ToDecimal(_stopwatch.ElapsedMilliseconds) / 1000m);
                this.Invoke(new DurationUpdateDelegate(this.UpdateDuration));
            }

            if (p_IsIncSubDir)
            {
                DirectoryInfo[] subDirectories = directory.GetDirectories();
                foreach (DirectoryInfo subDirectory in subDirectories)
                {
                    ProcessDirectory(subDirectory.FullName, p_strExtension, p_IsIncSubDir, p_SourceEncoding, p_TargetEncoding);
                }
            }
        }

        #endregion

        #region " Events... "

        private void frmResult_Load(object sender, System.EventArgs e)
        {

        }

        private void frmResult_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both threads are created only in _doProcessNow, which must have run before the form
            // can close.
            if (_searchThread.IsAlive || _processThread.IsAlive) // 只要有一个线程存活即为处理进行中。
            {
                if (MessageBox.Show("文件编码转换任务正在进行，是否立即停止，并关闭窗口？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    if (_searchThread.IsAlive)
                    {
                        // The threads are foreground threads, so without aborting them the process
                        // would keep running after the window closes.
                        _searchThread.Abort();
                    }
                    if (_processThread.IsAlive)
                    {
                        _processThread.Abort();
                    }
                }
                else
                {
                    // Answering No keeps the window open and lets the work continue.
                    e.Cancel = true;
                }
            }
        }

        private void frmResult_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Shows the main form again when this window is closed, whether the work finished or
            // was aborted.
            _frmMain.Show();
        }

        private void lblFailFileList_Click(object sender, EventArgs e)
        {
            frmFailFileList failFileListForm = new frmFailFileList(_failedFileList);
            failFileListForm.ShowDialog();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #endregion

        #region " Methodes... "

        /// <summary>
        /// 开始处理
        /// </summary>
        public void _doProcessNow()
        {
            // 状态初始化
            pgrProgress.Maximum = 100;
            // Maximum is set first, so the bar's range always includes the Value being assigned.
            pgrProgress.Value = 0;
            lblProgress.Text = "正在处理......";
            lblAllFileCount.Text = "0个";
            lblFoundFileCount.Text = "0个";
            lblSuccessFileCount.Text = "0个";
            lblFailFileCount.Text = "0个";
            lblDurationTime.Text = "0秒";

            _totalCount = 0;
            _progressCount = 0;
            _matchedCount = 0;
            _successCount = 0;
            _failedCount = 0;
            _strDuration = "0";
            // Every counter and flag is reset before the threads start, because the threads read
            // and write them from the first file.
            _failedFileList.Clear();

            _isSearchDone = false;
            _isProcessDone = false;

            _stopwatch.Reset();

            // 创建并开启工作线程
            _searchThread = new Thread(SearchThreadProc);
            _processThread = new Thread(ProcessThreadProc);

            // Search and processing run at the same time, each walking the directory tree on its
            // own.
            _searchThread.Start();
            _processThread.Start();

            // Started after the threads start, so early duration readings in ProcessDirectory can
            // be 0.
            _stopwatch.Start();
        }

        /// <summary>
        ///  执行文件搜索功能
        /// </summary>
        private void SearchThreadProc()
        {
            // 进行文件的搜索统计
            SearchFiles(_strPath, _isIncSubDir);
        }

        private void ProcessThreadProc()
        {
            // 进行文件的编码转换
            ProcessFiles(_strPath, _strExtension, _isIncSubDir, _importEncoding, _outputEncoding);
        }

        #endregion
    }
}
