using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CyveZo.wfLibrary;
using CyveZo.wfWinCtrl;
using Xunit;

namespace wfEncoding.Tests
{
    /// <summary>
    /// The public calls of CyveZo.wfLibrary and CyveZo.wfWinCtrl, compiled into wfEncoding.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        readonly wfString _string = new wfString();
        readonly string _dir = Path.Combine(Path.GetTempPath(), "wfLibraryTest_" + Guid.NewGuid().ToString("N"));

        public LibraryTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void StringConvertsCharactersAndNumberBases()
        {
            Assert.Equal("A", _string.Chr(65));
            // 256 gives an empty string rather than a character.
            Assert.Equal("", _string.Chr(256));
            Assert.Equal(65, _string.Asc("AB"));
            Assert.Equal(-1, _string.Asc(""));
            // Asc gives the UTF-16 code of the first character: full-width "！" is 0xFF01, 65281.
            Assert.Equal(65281, _string.Asc("！"));
            Assert.Equal("101", _string.DecToBin(5));
            Assert.Equal("17", _string.DecToOtc(15));
            // Hex output is uppercase and padded to two digits: 10 gives "0A"; HexToDec accepts
            // lowercase.
            Assert.Equal("0A", _string.DecToHex(10));
            Assert.Equal("FF", _string.DecToHex(255));
            Assert.Equal(5, _string.BinToDec("101"));
            Assert.Equal(15, _string.OtcToDec("17"));
            Assert.Equal(255, _string.HexToDec("ff"));
        }

        [Fact]
        public void StringFindsAndCountsSigns()
        {
            // The third argument counts occurrences from 1: the second "bc" starts at index 4, and
            // there is no third, so -1.
            Assert.Equal(4, _string.GetSignPosition("abcabc", "bc", 2));
            Assert.Equal(-1, _string.GetSignPosition("abcabc", "bc", 3));
            List<int> positions = new List<int> { 9 };
            // The list is cleared before filling, so the 9 is gone; matches never overlap, so "aa"
            // in "aaaaa" is found at 0 and 2 only, not 1 or 3.
            _string.GetSignPositionList("aaaaa", "aa", ref positions);
            Assert.Equal(new[] { 0, 2 }, positions);
            Assert.Equal(2, _string.GetSignCount("aaaaa", "aa"));
            Assert.Equal(0, _string.GetSignCount("abc", "x"));
            Assert.Equal("中cba", _string.InverseString("abc中"));
        }

        [Fact]
        public void StringTakesAndRemovesPartsByLengthAndByMarker()
        {
            Assert.Equal("he", _string.LeftStr("hello", 2));
            Assert.Equal("key", _string.LeftStr("key=value", "="));
            Assert.Equal("text", _string.MidStr("<a>text</a>", "<a>", "</a>"));
            // An end marker before the start marker gives an empty string.
            Assert.Equal("", _string.MidStr("</a>text<a>", "<a>", "</a>"));
            Assert.Equal("llo", _string.RightStr("hello", 3));
            Assert.Equal("value", _string.RightStr("key=value", "="));
            // 找不到标记时为空
            Assert.Equal("", _string.LeftStr("key=value", ":"));
            Assert.Equal("", _string.MidStr("text</a>", "<a>", "</a>"));
            Assert.Equal("", _string.RightStr("key=value", ":"));
            Assert.Equal("llo", _string.RemoveLeftStr("hello", 2));
            Assert.Equal("", _string.RemoveLeftStr("hello", 5));
            Assert.Equal("llo", _string.RemoveLeftStr("hello", "he"));
            // A marker is removed only when the text starts with it; RemoveRightStr only when the
            // text ends with it.
            Assert.Equal("hello", _string.RemoveLeftStr("hello", "lo"));
            Assert.Equal("", _string.RemoveLeftStr("he", "he"));
            Assert.Equal("hel", _string.RemoveRightStr("hello", 2));
            // Removing more characters than the text holds (9 of 5) gives an empty string.
            Assert.Equal("", _string.RemoveRightStr("hello", 9));
            Assert.Equal("hel", _string.RemoveRightStr("hello", "lo"));
            Assert.Equal("hello", _string.RemoveRightStr("hello", "he"));
            Assert.Equal("", _string.RemoveRightStr("lo", "lo"));
        }

        [Fact]
        public void StringSplitsDropsEmptyPiecesAndCutsDoubleByteText()
        {
            List<string> pieces = new List<string> { "old" };
            // Empty pieces from leading, doubled and trailing separators are dropped, and the old
            // list content is replaced.
            _string.SplitString(",a,,bc,d,", ",", ref pieces);
            Assert.Equal(new[] { "a", "bc", "d" }, pieces);

            // A Chinese character counts as 2 toward the limit: 中2 + 文2 + a1 = 5; for "ab中文", a1 +
            // b1 + 中2 = 4.
            Assert.Equal("中文a", _string.LeftStrDBCcase("中文abc", 5));
            Assert.Equal("ab中", _string.LeftStrDBCcase("ab中文", 4));
            Assert.Equal("abc", _string.LeftStrDBCcase("abc", 10));
        }

        [Fact]
        public void StringMakesHtmlAndSecureInput()
        {
            // Each of \r\n, \n and a lone \r becomes <br>; a space becomes &nbsp;; "[[" and "]]"
            // turn into the same text as < and >.
            Assert.Equal("a&ltb&gt&nbsp;&amp;&nbsp;&quot;c&quot;<br>d<br>e<br>&lti&gt", _string.GetHtmlFromText("a<b> & \"c\"\r\nd\ne\r[[i]]"));
            // ASCII quotes, comma and brackets become their full-width or curly forms.
            Assert.Equal("a’b，c”（d）", _string.GetSecureInputValue("a'b,c\"(d)"));
        }

        [Fact]
        public void StringGivesRandomValuesOfTheAskedLengthFromTheirOwnCharacters()
        {
            Assert.Equal(3, _string.GetRandomInteger(3, 3));
            // A minimum above the maximum gives 0 instead of throwing.
            Assert.Equal(0, _string.GetRandomInteger(5, 2));
            Assert.InRange(_string.GetRandomInteger(2, 7), 2, 7);
            Assert.InRange(_string.GetRandomInteger(10, 20), 10, 20);
            // Out of 100 draws from 0 to 99, at least one must exceed 9, so results are not held
            // to one digit.
            Assert.Contains(Enumerable.Range(0, 100).Select(i => _string.GetRandomInteger(0, 99)), n => n > 9);
            Assert.Matches("^[0-9]{40}$", _string.GetRandomNumericString(40));
            Assert.Matches("^[A-Z]{20}$", _string.GetRandomEnglishLetterString(20));
            Assert.Matches("^[0-9a-f]{6}$", _string.GetRandomHtmlColorString());
            Assert.Matches("^[0-9a-f]{50}$", _string.GetRandomString(50));
        }

        [Fact]
        public void EncryptEncodesBase64BothWaysAndHashes()
        {
            wfEncrypt encrypt = new wfEncrypt();
            Assert.Equal("d2ZFbmNvZGluZw==", encrypt.EncryptBase64("wfEncoding"));
            Assert.Equal("wfEncoding", encrypt.DecryptBase64("d2ZFbmNvZGluZw=="));
            Assert.Equal("中文编码", encrypt.DecryptBase64(encrypt.EncryptBase64("中文编码")));
            Assert.Equal("", encrypt.EncryptBase64(""));
            // Null and text that is not Base64 both give an empty string rather than an exception.
            Assert.Equal("", encrypt.DecryptBase64(null));
            Assert.Equal("", encrypt.DecryptBase64("not base64!"));
            // These are the standard MD5 and SHA-1 digests of "abc", in uppercase hex.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", encrypt.HashMd5("abc"));
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", encrypt.HashSha1("abc"));
        }

        [Fact]
        public void MachineCodeComesFromTheDiskModelAndTheBoardSerial()
        {
            string strFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wmi.txt");
            Assert.Equal("CyveZo.example", new wfMachineCode()._getMachineCode());
            try
            {
                File.WriteAllLines(strFileName, new[] { "Win32_DiskDrive.Model=WDC WD5000AAKS-00V1A0 ATA Device", "WIN32_BASEBOARD.SerialNumber=Base Board 123-45" });
                // The disk model loses spaces, hyphens and " ATA Device"; the board serial part
                // follows the same text returned without the file.
                Assert.Equal("WDCWD5000AAKS00V1A0CyveZo.exampleBASE123-45", new wfMachineCode()._getMachineCode());
            }
            finally
            {
                // Deleted even on failure, so other tests get the value without the file.
                File.Delete(strFileName);
            }
        }

        [Fact]
        public void IniFileWritesReadsAndDeletesValuesBySection()
        {
            wfIniFile ini = new wfIniFile();
            ini.WriteValue("A", "a", "1");
            ini.WriteValue("B", "b", "2");
            ini.WriteValue("A", "c", "3");
            ini.WriteValue("A", "a", "9");
            // Rewriting a key replaces it in place, a new key goes at the end of its section, and
            // sections are separated by a blank line.
            Assert.Equal(new[] { "[A]", "a=9", "c=3", "", "[B]", "b=2" }, ini.Cast<string>());
            Assert.Equal("3", ini.ReadValue("A", "c"));
            Assert.Equal("2", ini.ReadValue("B", "b"));
            Assert.Equal("", ini.ReadValue("B", "a"));

            // Deleting a key that its section lacks changes nothing.
            ini.DeleteIdent("B", "c");
            ini.DeleteIdent("A", "c");
            Assert.Equal(new[] { "[A]", "a=9", "", "[B]", "b=2" }, ini.Cast<string>());
        }

        [Fact]
        public void IniFileSavesAndLoadsWithAnEncodingAndSavesBackAsUnicode()
        {
            string strFileName = Path.Combine(_dir, "设置.ini");
            wfIniFile ini = new wfIniFile();
            ini.WriteValue("选项", "名称", "文本编码");
            ini.SaveToFile(strFileName, Encoding.GetEncoding("GBK"));
            // Carriage returns are stripped so the check holds for either line ending.
            Assert.Equal("[选项]\n名称=文本编码\n", File.ReadAllText(strFileName, Encoding.GetEncoding("GBK")).Replace("\r", ""));

            wfIniFile loaded = new wfIniFile();
            loaded.LoadFromFile(strFileName, Encoding.GetEncoding("GBK"));
            Assert.Equal("文本编码", loaded.ReadValue("选项", "名称"));

            loaded.WriteValue("选项", "版本", "2.5");
            // With no arguments it saves to the last loaded path, but as UTF-16 LE with a BOM (FF
            // FE) whatever the load encoding was.
            loaded.SaveToFile();
            byte[] bytes = File.ReadAllBytes(strFileName);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2));
            Assert.Equal("[选项]\n名称=文本编码\n版本=2.5\n", Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2).Replace("\r", ""));

            // 别的程序只读打开着的文件照样能装载
            using (new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                wfIniFile shared = new wfIniFile();
                shared.LoadFromFile(strFileName, Encoding.Unicode);
                Assert.Equal("2.5", shared.ReadValue("选项", "版本"));
            }
        }

        static DataTable NewTable()
        {
            DataTable table = new DataTable("水果");
            table.Columns.Add("名称", typeof(string));
            table.Columns.Add("数量", typeof(int));
            table.Rows.Add("苹果", 3);
            return table;
        }

        static byte[] Shorts(params int[] p_values)
        {
            // Each value becomes two bytes in BitConverter's order, little-endian on the usual
            // hosts.
            return p_values.SelectMany(v => BitConverter.GetBytes((short)v)).ToArray();
        }

        static byte[] TextCell(int p_row, int p_col, string p_strValue)
        {
            byte[] bytes = Encoding.Default.GetBytes(p_strValue);
            // The second value is the byte count after it: four shorts (8 bytes) plus the text
            // bytes.
            return Shorts(0x204, bytes.Length + 8, p_row, p_col, 0, bytes.Length).Concat(bytes).ToArray();
        }

        [Fact]
        public void ExportWritesADataTableToCsvXlsHtmAndXml()
        {
            wfExport export = new wfExport();
            string csv = Path.Combine(_dir, "t.csv"), xls = Path.Combine(_dir, "t.xls"), htm = Path.Combine(_dir, "t.htm"), xml = Path.Combine(_dir, "t.xml");
            File.WriteAllText(csv, "old content that is replaced");
            export.ToCSV(NewTable(), csv);
            export.ToXLS(NewTable(), xls);
            export.ToHTM(NewTable(), htm);
            export.ToXML(NewTable(), xml);

            // Every field is quoted, numbers too, and the header row comes first.
            Assert.Equal(new[] { "\"名称\",\"数量\"", "\"苹果\",\"3\"" }, File.ReadAllLines(csv, Encoding.Default));
            byte[] expected = Shorts(0x809, 8, 0, 0x10, 0, 0)
                .Concat(TextCell(0, 0, "名称")).Concat(TextCell(0, 1, "数量"))
                .Concat(TextCell(1, 0, "苹果"))
                .Concat(Shorts(0x203, 0xE, 1, 1, 0)).Concat(BitConverter.GetBytes(3.0))
                .Concat(Shorts(0xA, 0)).ToArray();
            Assert.Equal(expected, File.ReadAllBytes(xls));
            string strHtm = File.ReadAllText(htm, Encoding.Default);
            Assert.Contains("<title>水果</title>", strHtm);
            Assert.Contains("<tr><td>名称</td><td>数量</td></tr>\n<tr><td>苹果</td><td>3</td></tr>", strHtm.Replace("\r", ""));
            // Elements are named ds and dt rather than after the table; each row becomes one dt.
            Assert.Equal(new[] { "<ds>", "  <dt>", "    <名称>苹果</名称>", "    <数量>3</数量>", "  </dt>", "</ds>" }, File.ReadAllLines(xml, Encoding.Default));

            // 引号、& 与尖括号，以及带空格的列名
            DataTable odd = new DataTable("odd");
            odd.Columns.Add("名 称");
            odd.Rows.Add("\"甲\" & <乙>");
            export.ToCSV(odd, csv);
            export.ToHTM(odd, htm);
            export.ToXML(odd, xml);
            // Quotes inside a field are doubled.
            Assert.Equal(new[] { "\"名 称\"", "\"\"\"甲\"\" & <乙>\"" }, File.ReadAllLines(csv, Encoding.Default));
            Assert.Contains("<tr><td>&quot;甲&quot; &amp; &lt;乙&gt;</td></tr>", File.ReadAllText(htm, Encoding.Default));
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            // The space in the column name is encoded in the element name, as _x0020_ in the grid
            // test below.
            Assert.Equal("名 称", XmlConvert.DecodeName(doc.SelectSingleNode("/ds/dt/*").Name));
            Assert.Equal("\"甲\" & <乙>", doc.SelectSingleNode("/ds/dt/*").InnerText);
        }

        [Fact]
        public void ExportWritesADataGridViewToCsvHtmAndXmlButNotXlsAfterItsExpiry()
        {
            wfExport export = new wfExport();
            DataGridView grid = new DataGridView();
            grid.Name = "dgvFruit";
            grid.Columns.Add("colName", "名称");
            grid.Columns.Add("colCount", "数量");
            grid.Rows.Add("梨", "5");
            // The grid keeps an empty new row at the end; no export includes it.
            Assert.True(grid.Rows[grid.Rows.Count - 1].IsNewRow);
            string csv = Path.Combine(_dir, "g.csv"), xls = Path.Combine(_dir, "g.xls"), htm = Path.Combine(_dir, "g.htm"), xml = Path.Combine(_dir, "g.xml");
            export.ToCSV(grid, csv);
            export.ToXLS(grid, xls);
            export.ToHTM(grid, htm);
            export.ToXML(grid, xml);

            Assert.Equal(new[] { "\"名称\",\"数量\"", "\"梨\",\"5\"" }, File.ReadAllLines(csv, Encoding.Default));
            // For a grid, ToXLS writes no file at all.
            Assert.False(File.Exists(xls));
            string strHtm = File.ReadAllText(htm, Encoding.Default).Replace("\r", "");
            // The HTML title comes from the grid's Name; the column headings come from HeaderText.
            Assert.Contains("<title>dgvFruit</title>", strHtm);
            Assert.Contains("<tr><td>名称</td><td>数量</td></tr>\n<tr><td>梨</td><td>5</td></tr>\n</table>", strHtm);
            Assert.Equal(new[] { "<ds>", "  <dt>", "    <名称>梨</名称>", "    <数量>5</数量>", "  </dt>", "</ds>" }, File.ReadAllLines(xml, Encoding.Default));

            grid.Columns[0].HeaderText = "名 称";
            grid.Rows[0].Cells[0].Value = "\"梨\" & <桃>";
            export.ToCSV(grid, csv);
            export.ToXML(grid, xml);
            Assert.Equal("\"\"\"梨\"\" & <桃>\",\"5\"", File.ReadAllLines(csv, Encoding.Default)[1]);
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            Assert.Equal("\"梨\" & <桃>", doc.SelectSingleNode("/ds/dt/名_x0020_称").InnerText);
        }

        [Fact]
        public void CharTableCountsEachTableCharacterOnce()
        {
            // Each table character counts once however often it appears: 中, 国 and 人 give 3; ASCII
            // and 龘 add nothing.
            Assert.Equal(3, new wfCharTable500()._getChineseCharacterCount("中中国abc国人龘"));
            Assert.Equal(0, new wfCharTable500()._getChineseCharacterCount("abc龘"));
        }

        [Fact]
        public void HoverPictureBoxTakesTheHoverAndLeaveColoursAndImages()
        {
            Bitmap hover = new Bitmap(1, 1), hoverBg = new Bitmap(1, 1), leave = new Bitmap(1, 1), leaveBg = new Bitmap(1, 1);
            wfHoverPictureBox box = new wfHoverPictureBox();
            box.HoverBackColor = Color.Red;
            box.HoverImage = hover;
            box.HoverBgImage = hoverBg;
            box.LeaveBackColor = Color.Blue;
            box.LeaveImage = leave;
            box.LeaveBgImage = leaveBg;

            // No real mouse is available, so the protected handlers are called directly.
            FormTests.Raise(box, "OnMouseHover");
            Assert.Equal(Color.Red, box.BackColor);
            Assert.Same(hover, box.Image);
            Assert.Same(hoverBg, box.BackgroundImage);

            FormTests.Raise(box, "OnMouseLeave");
            Assert.Equal(Color.Blue, box.BackColor);
            Assert.Same(leave, box.Image);
            Assert.Same(leaveBg, box.BackgroundImage);
        }

        [Fact]
        public void HoverLabelTakesTheHoverAndLeaveColours()
        {
            // This label comes from the about window with its red hover and blue leave foregrounds
            // and a transparent leave background; only the hover back colour is set here.
            using (frmAbout about = new frmAbout(false, "", "", "", "", "www.CyveZo.example", ""))
            {
                wfHoverLabel label = (wfHoverLabel)about.Controls.Find("lblWebsiteContent", true).Single();
                label.HoverBackColor = Color.Yellow;

                FormTests.Raise(label, "OnMouseHover");
                Assert.Equal(Color.Red, label.ForeColor);
                Assert.Equal(Color.Yellow, label.BackColor);

                FormTests.Raise(label, "OnMouseLeave");
                Assert.Equal(Color.Blue, label.ForeColor);
                Assert.Equal(Color.Transparent, label.BackColor);
            }
        }
    }
}
