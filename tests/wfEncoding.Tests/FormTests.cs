using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using wfEncoding;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace wfEncoding.Tests
{
    /// <summary>
    /// The program's jobs, driven through frmMain's controls as a user drives them.
    /// </summary>
    public class FormTests : IDisposable
    {
        static readonly Encoding Gbk = Encoding.GetEncoding("GBK");
        /// <summary>
        /// A fresh folder per test instance; xUnit builds a new instance for every test, so no test
        /// sees another's files.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "wfEncodingTest_" + Guid.NewGuid().ToString("N"));
        readonly frmMain _main = new frmMain();

        public FormTests()
        {
            Directory.CreateDirectory(_dir);
            // Showing the form runs its Load handler and fills the lists; DoEvents lets that
            // finish before a test reads any control.
            _main.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The list is copied first, because closing a form removes it from OpenForms during
            // the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form is frmResult) form.Close();
            }
            _main.Close();
            _main.Dispose();
            Directory.Delete(_dir, true);
        }

        static T Find<T>(Control p_parent, string p_strName) where T : Control
        {
            // Searches all nested controls; Single throws if the name is missing or appears twice.
            return (T)p_parent.Controls.Find(p_strName, true).Single();
        }

        /// <summary>
        /// Work finishing on another thread reaches the labels only through the message loop, so
        /// this pumps it; after 30 seconds it fails instead of hanging.
        /// </summary>
        static void PumpUntil(Func<bool> p_condition)
        {
            DateTime deadline = DateTime.Now.AddSeconds(30);
            while (!p_condition())
            {
                Assert.True(DateTime.Now < deadline, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs p_action on the first visible form that p_match takes while p_open runs, then closes that form.</summary>
        internal static void OnModal(Action p_open, Func<Form, bool> p_match, Action<Form> p_action)
        {
            // A modal window blocks p_open until it closes; a WinForms timer still ticks inside
            // that window's own loop, so the tick finds the window and acts on it.
            Form seen = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                seen = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && p_match(f));
                if (seen != null)
                {
                    // Stopped before p_action, so a nested loop started by the action cannot
                    // trigger a second match.
                    timer.Stop();
                    p_action(seen);
                    // Setting DialogResult on a modal window already closes it; Close is only
                    // needed when the action left it at None, which ends a dialog as Cancel.
                    if (seen.DialogResult == DialogResult.None)
                    {
                        seen.Close();
                    }
                }
            };
            timer.Start();
            p_open();
            timer.Dispose();
            // Fails when no matching window ever appeared.
            Assert.NotNull(seen);
        }

        /// <summary>Raises a control's event through its protected On... method, as the window system does.</summary>
        internal static void Raise(Control p_control, string p_strMethod)
        {
            // The method is looked up on Control and must take a single EventArgs, as OnClick,
            // OnMouseHover and OnMouseLeave do.
            typeof(Control).GetMethod(p_strMethod, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(p_control, new object[] { EventArgs.Empty });
        }

        frmResult Convert(string p_strSource, string p_strTarget, bool p_IsIncSubDir)
        {
            Find<TextBox>(_main, "txtPath").Text = _dir;
            Find<CheckBox>(_main, "chkIncSubDir").Checked = p_IsIncSubDir;
            Find<ComboBox>(_main, "cboSourceEncoding").SelectedItem = p_strSource;
            Find<ComboBox>(_main, "cboTargetEncoding").SelectedItem = p_strTarget;
            // The result window opens during the click, so it can be taken right after with
            // Single.
            Find<Button>(_main, "btnStart").PerformClick();

            frmResult result = Application.OpenForms.OfType<frmResult>().Single();
            PumpUntil(() => Find<Label>(result, "lblProgress").Text == "处理完成！");
            Assert.False(_main.Visible);
            return result;
        }

        static string Count(frmResult p_result, string p_strName)
        {
            return Find<Label>(p_result, p_strName).Text;
        }

        string WriteFile(string p_strName, string p_strText, Encoding p_encoding)
        {
            string strPath = Path.Combine(_dir, p_strName);
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            // The preamble goes first: nothing for GBK or UTF8Encoding(false), FF FE for
            // little-endian UTF-16 with a BOM.
            File.WriteAllBytes(strPath, p_encoding.GetPreamble().Concat(p_encoding.GetBytes(p_strText)).ToArray());
            return strPath;
        }

        [Fact]
        public void MainWindowOpensWithBothEncodingLists()
        {
            Assert.Equal("文本编码转换专家", _main.Text);
            ComboBox source = Find<ComboBox>(_main, "cboSourceEncoding");
            ComboBox target = Find<ComboBox>(_main, "cboTargetEncoding");
            // The source list has one entry more than the target list, the "自动检测" entry it starts
            // on.
            Assert.Equal(9, source.Items.Count);
            Assert.Equal("自动检测", source.Text);
            Assert.Equal(8, target.Items.Count);
            Assert.Equal("UTF-8", target.Text);
        }

        [Fact]
        public void ConvertsMatchingFilesFromGbkToUtf8AndShowsTheMainWindowAgain()
        {
            string a = WriteFile("a.txt", "中文测试", Gbk);
            string b = WriteFile(Path.Combine("sub", "b.txt"), "子目录文件", Gbk);
            // c.dat is outside the extension filter, so it must stay byte for byte.
            string dat = WriteFile("c.dat", "不是文本", Gbk);
            byte[] datBytes = File.ReadAllBytes(dat);

            frmResult result = Convert("GBK", "UTF-8", true);

            // The UTF-8 output carries a BOM.
            Assert.Equal(new UTF8Encoding(true).GetPreamble().Concat(Encoding.UTF8.GetBytes("中文测试")), File.ReadAllBytes(a));
            Assert.Equal("子目录文件", File.ReadAllText(b, Encoding.UTF8));
            Assert.Equal(datBytes, File.ReadAllBytes(dat));
            // All files counts every file seen (3, c.dat included); found counts only those
            // matching the filter (2).
            Assert.Equal("3个", Count(result, "lblAllFileCount"));
            Assert.Equal("2个", Count(result, "lblFoundFileCount"));
            Assert.Equal("2个", Count(result, "lblSuccessFileCount"));
            Assert.Equal("0个", Count(result, "lblFailFileCount"));
            ProgressBar progress = Find<ProgressBar>(result, "pgrProgress");
            Assert.Equal(progress.Maximum, progress.Value);
            Assert.False(Find<Label>(result, "lblFailFileList").Visible);

            result.Close();
            Assert.True(_main.Visible);

            // 不包含子目录时，子目录中的文件保持原样
            File.WriteAllBytes(b, Gbk.GetBytes("子目录文件"));
            result = Convert("UTF-8", "GBK", false);
            Assert.Equal("中文测试", File.ReadAllText(a, Gbk));
            Assert.Equal(Gbk.GetBytes("子目录文件"), File.ReadAllBytes(b));
            // Without subfolders only a.txt and c.dat are seen, and only a.txt converts.
            Assert.Equal("2个", Count(result, "lblAllFileCount"));
            Assert.Equal("1个", Count(result, "lblSuccessFileCount"));
        }

        [DllImport("libc")]
        static extern int geteuid();

        [DllImport("libc")]
        static extern int seteuid(int p_euid);

        [Fact]
        public void SkipsAFolderThatCannotBeReadAndConvertsTheRest()
        {
            string a = WriteFile("a.txt", "中文测试", Gbk);
            WriteFile(Path.Combine("locked", "b.txt"), "锁住的目录", Gbk);
            // Everyone gets access to the rest of the tree first, so the unprivileged user below
            // can still convert a.txt.
            System.Diagnostics.Process.Start("chmod", "-R a+rwX " + _dir).WaitForExit();
            System.Diagnostics.Process.Start("chmod", "000 " + Path.Combine(_dir, "locked")).WaitForExit();

            // root 不受目录权限的限制：转换时以 nobody 的身份进行
            bool isRoot = geteuid() == 0;
            frmResult result;
            // seteuid is called only when running as root; the finally gives root back so Dispose
            // can delete the folder.
            Assert.True(!isRoot || seteuid(65534) == 0);
            try
            {
                result = Convert("GBK", "UTF-8", true);
            }
            finally
            {
                if (isRoot) seteuid(0);
            }

            Assert.Equal("中文测试", File.ReadAllText(a, Encoding.UTF8));
            // The unreadable folder's file is not counted at all, so the totals stay at 1.
            Assert.Equal("1个", Count(result, "lblAllFileCount"));
            Assert.Equal("1个", Count(result, "lblSuccessFileCount"));
        }

        [Fact]
        public void AFileThatFailsToBeWrittenKeepsItsContent()
        {
            string a = WriteFile("a.txt", "中文测试", Gbk);
            byte[] bytes = File.ReadAllBytes(a);

            // 汉字写不进只有 ASCII 的目标编码，写入因此失败
            Encoding ascii = Encoding.GetEncoding("us-ascii", EncoderFallback.ExceptionFallback, DecoderFallback.ReplacementFallback);
            // Built directly because the main window's lists offer no encoding with an exception
            // fallback.
            frmResult result = new frmResult(_main, false, _dir, "*.txt", false, Gbk, ascii);
            result.Show();
            result._doProcessNow();
            PumpUntil(() => Find<Label>(result, "lblProgress").Text == "处理完成！");

            Assert.Equal("1个", Count(result, "lblFailFileCount"));
            Assert.Equal(bytes, File.ReadAllBytes(a));
            // Only the original file remains; a failed write leaves no other file in the folder.
            Assert.Equal(new[] { a }, Directory.GetFiles(_dir));
        }

        [Fact]
        public void DetectsTheSourceEncodingOfEachFile()
        {
            string utf16 = WriteFile("utf16.txt", "我们的中国", new UnicodeEncoding(false, true));
            string gbk = WriteFile("gbk.php", "这是一个中文文件", Gbk);
            string utf8 = WriteFile("utf8.tpl", "他们在学习中文", new UTF8Encoding(false));

            frmResult result = Convert("自动检测", "Unicode BigEndian", true);

            // Big-endian UTF-16 with a BOM, so every output starts with FE FF.
            Encoding target = new UnicodeEncoding(true, true);
            Assert.Equal(target.GetPreamble().Concat(target.GetBytes("我们的中国")), File.ReadAllBytes(utf16));
            Assert.Equal("这是一个中文文件", File.ReadAllText(gbk, target));
            Assert.Equal("他们在学习中文", File.ReadAllText(utf8, target));
            Assert.Equal("3个", Count(result, "lblSuccessFileCount"));
        }

        [Fact]
        public void ListsTheFilesThatFailed()
        {
            WriteFile("ok.txt", "中文", Gbk);
            string link = Path.Combine(_dir, "x.txt");
            // A link to a path that does not exist: it matches *.txt, but opening it fails.
            System.Diagnostics.Process.Start("ln", "-s " + Path.Combine(_dir, "missing") + " " + link).WaitForExit();

            frmResult result = Convert("GBK", "UTF-8", true);

            Assert.Equal("1个", Count(result, "lblFailFileCount"));
            Assert.Equal("1个", Count(result, "lblSuccessFileCount"));
            Label failLink = Find<Label>(result, "lblFailFileList");
            Assert.True(failLink.Visible);

            List<string> listed = null;
            OnModal(() => Raise(failLink, "OnClick"), f => f is frmFailFileList, form =>
            {
                ListView list = Find<ListView>(form, "lvwFailFileList");
                Assert.Equal("NoNotifyListView", list.GetType().Name);
                listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
            });
            Assert.Equal(new[] { link }, listed);
        }

        [Fact]
        public void ClosingTheResultWindowWhileItWorksAsksWhetherToStop()
        {
            // 读取一个命名管道的线程会一直等待写入方，任务因此一直在进行中
            string fifo = Path.Combine(_dir, "wait.txt");
            System.Diagnostics.Process.Start("mkfifo", fifo).WaitForExit();
            Find<TextBox>(_main, "txtPath").Text = _dir;
            Find<ComboBox>(_main, "cboSourceEncoding").SelectedItem = "GBK";
            Find<Button>(_main, "btnStart").PerformClick();
            frmResult result = Application.OpenForms.OfType<frmResult>().Single();

            // Closing the prompt without an answer keeps the job running and the result window
            // open.
            OnModal(() => result.Close(), f => f.Text == "提示", form => { });
            Assert.True(result.Visible);
            Assert.False(_main.Visible);

            // Answering Yes stops the job, closes the result window and brings the main window
            // back.
            OnModal(() => result.Close(), f => f.Text == "提示", form => form.DialogResult = DialogResult.Yes);
            Assert.False(result.Visible);
            Assert.True(_main.Visible);
            // Opening the pipe for reading and writing gives the blocked reader a writer, so its
            // open returns and the worker thread can end.
            new FileStream(fifo, FileMode.Open, FileAccess.ReadWrite).Dispose();
        }

        [Theory]
        [InlineData("", "*.txt")]
        [InlineData("missing", "*.txt")]
        [InlineData(".", "")]
        public void AMistakeInTheMainWindowIsSaidAndNothingRuns(string p_strPath, string p_strExtension)
        {
            // Three mistakes: an empty path, a folder that does not exist, and an empty extension;
            // "." is the test folder itself, which exists.
            Find<TextBox>(_main, "txtPath").Text = p_strPath.Length == 0 ? "" : Path.Combine(_dir, p_strPath);
            Find<TextBox>(_main, "txtExtension").Text = p_strExtension;

            OnModal(() => Find<Button>(_main, "btnStart").PerformClick(), f => f.Text == "提示", form => { });

            Assert.Empty(Application.OpenForms.OfType<frmResult>());
            Assert.True(_main.Visible);
        }

        [Fact]
        public void AboutSaysTheSoftwareIsNotRegistered()
        {
            OnModal(() => Find<Button>(_main, "btnAbout").PerformClick(), f => f is frmAbout, form =>
            {
                Assert.Equal("软件未注册", Find<Label>(form, "lblAuthorize").Text);
                Assert.Equal("文本编码转换专家 v2.5.0", Find<Label>(form, "lblSoftwareContent").Text);
                Assert.Equal("www.CyveZo.example", Find<Label>(form, "lblWebsiteContent").Text);
            });
        }
    }
}
