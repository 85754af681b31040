using System;
using System.Text;
using System.IO;
using System.Collections.Specialized;

namespace CyveZo.wfLibrary
{
    /// <summary>
    /// ini配置文件的读写类，内容以行的形式保存在StringCollection中。
    /// </summary>
    public class wfIniFile : System.Collections.Specialized.StringCollection
    {
        #region " Declares... "

        public const string wfSoftware = "CyveZo.wfLibrary.wfIniFile";
        public const string wfVersion = "v1.5 ( Build 20110513 )";
        public const string wfAuthor = "ZalveTra";
        public const string wfWebsite = "www.CyveZo.example";

        /// <summary>
        /// Set by every load, even when the file is missing, so a later SaveToFile() without a name
        /// creates that file.
        /// </summary>
        private string _strFileName = "";

        /// <summary>
        /// 构造类的实例。
        /// </summary>
        public wfIniFile()
        {

        }

        private void _loadFromFile(string strFileName)
        {
            this._loadFromFile(strFileName, Encoding.Unicode);
        }

        /// <summary>
        /// (内部函数,用来装载文件到StringCollection中)
        /// </summary>
        /// <param name="strFileName"></param>
        private void _loadFromFile(string strFileName, Encoding ecdType)
        {
            // Stored before the existence check. A missing file leaves the current lines untouched
            // and does not clear them.
            _strFileName = strFileName;

            if (File.Exists(strFileName))
            {
                FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs, ecdType);
                // A read error is swallowed, which leaves the lines read before it in the
                // collection.
                try
                {
                    this.Clear();
                    // Peek returns -1 at the end of the stream, which ends the loop.
                    while (sr.Peek() > 0)
                    {
                        this.Add(sr.ReadLine());
                    }
                }
                catch
                {

                }
                finally
                {
                    sr.Close();
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Always writes Encoding.Unicode, whatever encoding the file was loaded with.
        /// </summary>
        private void _saveToFile()
        {
            this._saveToFile(_strFileName, Encoding.Unicode);
        }

        private void _saveToFile(string strFileName)
        {
            this._saveToFile(strFileName, Encoding.Unicode);
        }

        private void _saveToFile(string strFileName, Encoding ecdType)
        {
            // The stream opens with FileMode.Append, so the delete keeps old content from staying
            // ahead of the new lines.
            if (File.Exists(strFileName))
            {
                File.Delete(strFileName);
            }

            FileStream fs = new FileStream(strFileName, FileMode.Append, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, ecdType);
            try
            {
                // Each element becomes one line. Write errors are swallowed, but the finally block
                // still flushes and closes.
                for (int i = 0; i <= this.Count - 1; i++)
                {
                    sw.WriteLine(this[i]);
                }
            }
            catch
            {

            }
            finally
            {
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// (内部函数,用来写配置字符串)
        /// (1、如果没有找到对应的strSection，则strSection、strIdent、strValue三个字符串将被附加到配置文件的最后，顺序为[strSection]、strIdent=strValue。
        ///  2、如果ini文件不为空，则在写section之前会先插入一个空行。
        ///  3、如果找到对应的strSection，但对应的strIdent没找到，则会创建strIdent=strValue,如果是新的section，则创建的ident被插入到该section的后面，紧邻[]行，
        ///     区别对待是为了避免每个section的第一个ident没有被写出来的bug。
        /// </summary>
        /// <param name="strSection"></param>
        /// <param name="strIdent"></param>
        /// <param name="strValue"></param>
        private void _writeValue(string strSection, string strIdent, string strValue)
        {
            string str_tempValue = "";
            int int_SectionLineNumber = -1;
            int int_SectionNextLineNumber = -1;
            int int_IdentLineNumber = -1;
            int int_InsertLineNumber = -1;

            // Section names compare case-sensitively with the trimmed line, and ident names are
            // trimmed on both sides. The scan stops at the section's first matching ident or at
            // the next header.
            for (int i = 0; i < this.Count; i++)
            {
                str_tempValue = this[i].Trim();
                if (str_tempValue.Length > 0)
                {
                    if (str_tempValue == "[" + strSection + "]")
                    {
                        int_SectionLineNumber = i;
                    }

                    if(int_SectionLineNumber > -1 && int_SectionNextLineNumber == -1)
                    {
                        // An '=' at index 0 means there is no ident name, so such a line never
                        // matches.
                        int int_signIndex = str_tempValue.IndexOf("=");
                        if(int_signIndex > 0)
                        {
                            string str_identName = str_tempValue.Substring(0, int_signIndex);
                            if (str_identName.Trim() == strIdent.Trim())
                            {
                                int_IdentLineNumber = i; // ident被找到了。
                                break;
                            }
                        }
                    }

                    // The Length > 0 guard above keeps Substring(0, 1) in range.
                    if (i > int_SectionLineNumber && int_SectionLineNumber > -1 && int_SectionNextLineNumber == -1
                        && str_tempValue.Substring(0, 1) == "[" && str_tempValue.Substring(str_tempValue.Length - 1, 1) == "]")
                    {
                        int_SectionNextLineNumber = i;
                        break;
                    }
                }
                else
                {
                    if (int_SectionLineNumber > -1 && int_SectionNextLineNumber == -1)
                    {
                        // Keeps the last blank line seen inside the section, and a new ident is
                        // inserted before it so the blank line stays ahead of the next header. For
                        // "[A]", "x=1", "", "[B]", writing A/y=2 inserts at index 2.
                        int_InsertLineNumber = i;
                    }
                }
            }

            // For a missing section, a blank separator (only if the collection is not empty) and
            // the header are appended, and the ident is added directly after them.
            if (int_SectionLineNumber == -1)
            {
                if (this.Count > 0)
                {
                    this.Add(""); // 换行
                }
                this.Add("[" + strSection + "]");
            }

            if (int_SectionNextLineNumber == -1)
            {
                int_SectionNextLineNumber = this.Count;
            }

            if (int_InsertLineNumber == -1)
            {
                int_InsertLineNumber = int_SectionNextLineNumber;
            }

            if (int_IdentLineNumber == -1)
            {
                if (int_InsertLineNumber == this.Count)
                {
                    this.Add(strIdent + "=" + strValue);
                }
                else
                {
                    this.Insert(int_InsertLineNumber, strIdent + "=" + strValue);
                }
            }
            else
            {
                // The whole line is rebuilt, so spaces around the old '=' are dropped.
                this[int_IdentLineNumber] = strIdent + "=" + strValue;
            }
        }

        /// <summary>
        /// (内部函数,用来读取ini配置)
        /// (读配置参数，找不到时GetIdentValue=""，即为空。)
        /// </summary>
        /// <param name="strSection"></param>
        /// <param name="strIdent"></param>
        /// <returns></returns>
        private string _readValue(string strSection, string strIdent)
        {
            string str_identValue = "";
            string str_GetValue = "";
            string str_tempValue = "";
            int int_SectionLineNumber = -1;
            int int_SectionNextLineNumber = -1;

            // Lines starting with ';' are skipped as comments here only; writing and deleting
            // still scan them.
            for (int i = 0; i < this.Count; i++)
            {
                str_tempValue = this[i].Trim();
                if (str_tempValue.Length > 0)
                {
                    if (str_tempValue[0] != ';')
                    {
                        if (str_tempValue == "[" + strSection + "]")
                        {
                            int_SectionLineNumber = i;
                        }

                        if (int_SectionLineNumber > -1 && int_SectionNextLineNumber == -1)
                        {
                            int int_signIndex = str_tempValue.IndexOf("=");
                            if(int_signIndex > 0)
                            {
                                string str_identName = str_tempValue.Substring(0, int_signIndex);
                                if (str_identName.Trim() == strIdent.Trim())
                                {
                                    // The line was trimmed as a whole, but the text after '=' is
                                    // not: "  Port = 80 " yields " 80".
                                    str_identValue = str_tempValue.Substring(int_signIndex + 1, str_tempValue.Length - int_signIndex - 1);
                                    break;
                                }
                            }
                        }
                    }

                    // Once the next header is seen, later lines can no longer match.
                    if (i > int_SectionLineNumber && int_SectionLineNumber > -1 && int_SectionNextLineNumber == -1
                        && str_tempValue.Substring(0, 1) == "[" && str_tempValue.Substring(str_tempValue.Length - 1, 1) == "]")
                    {
                        int_SectionNextLineNumber = i;
                    }

                }
            }

            str_GetValue = str_identValue;

            return str_GetValue;
        }

        /// <summary>
        /// (内部函数,用来删除配置参数,要指定节。)
        /// </summary>
        /// <param name="strSection"></param>
        /// <param name="strIdent"></param>
        private void _deleteIdent(string strSection, string strIdent)
        {
            string str_tempValue = "";
            int int_SectionLineNumber = -1;
            int int_SectionNextLineNumber = -1;

            for (int i = 0; i < this.Count; i++)
            {
                str_tempValue = this[i].Trim();
                if (str_tempValue.Length > 0)
                {
                    if (str_tempValue == "[" + strSection + "]")
                    {
                        int_SectionLineNumber = i;
                    }

                    if (int_SectionLineNumber > -1 && int_SectionNextLineNumber == -1)
                    {
                        int int_signIndex = str_tempValue.IndexOf("=");
                        if(int_signIndex > 0)
                        {
                            string str_identName = str_tempValue.Substring(0, int_signIndex);
                            if (str_identName.Trim() == strIdent.Trim())
                            {
                                // Removing inside the forward loop is only safe because the loop
                                // exits right after.
                                this.RemoveAt(i);
                                break; // 找到第一个，就退出。
                            }
                        }
                    }

                    if (i > int_SectionLineNumber && int_SectionLineNumber > -1 && int_SectionNextLineNumber == -1
                        && str_tempValue.Substring(0, 1) == "[" && str_tempValue.Substring(str_tempValue.Length - 1, 1) == "]")
                    {
                        int_SectionNextLineNumber = i;
                    }
                }
            }
        }

        /// <summary>
        /// (内部函数,用来删除整个节。)
        /// </summary>
        /// <param name="strSection"></param>
        private void _deleteSection(string strSection)
        {
            string str_tempValue = "";
            int int_SectionLineNumber = -1;
            int int_SectionNextLineNumber = -1;

            for (int i = 0; i < this.Count; i++)
            {
                str_tempValue = this[i].Trim();
                if (str_tempValue.Length > 0)
                {
                    if (str_tempValue == "[" + strSection + "]")
                    {
                        int_SectionLineNumber = i;
                    }

                    if (i > int_SectionLineNumber && int_SectionLineNumber > -1 && int_SectionNextLineNumber == -1
                        && str_tempValue.Substring(0, 1) == "[" && str_tempValue.Substring(str_tempValue.Length - 1, 1) == "]")
                    {
                        // The end is the line before the next header, so blank lines between
                        // sections go with the section. For "[A]", "x=1", "", "[B]", indexes 0 to
                        // 2 are removed.
                        int_SectionNextLineNumber = i - 1;
                    }
                }
            }

            if (int_SectionNextLineNumber == -1)
            {
                int_SectionNextLineNumber = this.Count - 1;
            }

            if (int_SectionLineNumber > -1)
            {
                // Removing from the end backwards keeps the lower indexes valid.
                for (int i = int_SectionNextLineNumber; i >= int_SectionLineNumber; i--)
                {
                    this.RemoveAt(i);
                }
            }
        }

        #endregion

        #region " Method Override(方法重载) "

        /// <summary>
        /// 从当前文本文件的第一个字符为起始位置，装载文件内容到StringCollection类中。
        /// </summary>
        /// <param name="strFileName"></param>
        public void LoadFromFile(string strFileName)
        {
            // Loads with Encoding.Default, while SaveToFile() without a name writes
            // Encoding.Unicode, so a load and save round trip changes the file's encoding.
            this._loadFromFile(strFileName, Encoding.Default);
        }

        /// <summary>
        /// 支持自定义编解码方式。
        /// </summary>
        /// <param name="strFileName"></param>
        public void LoadFromFile(string strFileName, Encoding ecdType)
        {
            this._loadFromFile(strFileName, ecdType);
        }

        /// <summary>
        /// 保存当前的StringCollection类的全部内容到原来的文件中覆盖掉该文本文件。
        /// 将自动保存为Unicode文本文件格式，并带有BOM。
        /// </summary>
        public void SaveToFile()
        {
            this._saveToFile();
        }

        /// <summary>
        /// 把当前的StringCollection类的全部内容保存为新的文本文件，
        /// 新的文本文件的保存格式由本方法自动完成，使用系统默认编码方式。
        /// </summary>
        /// <param name="strFileName"></param>
        public void SaveToFile(string strFileName)
        {
            // Unlike the parameterless overload, this one writes Encoding.Default.
            this._saveToFile(strFileName, Encoding.Default);
        }

        /// <summary>
        /// 支持自定义编解码方式。
        /// </summary>
        /// <param name="strFileName"></param>
        public void SaveToFile(string strFileName, Encoding ecdType)
        {
            this._saveToFile(strFileName, ecdType);
        }

        /// <summary>
        /// 写配置字符串
        /// </summary>
        /// <param name="strSection"></param>
        /// <param name="strIdent"></param>
        /// <param name="strValue"></param>
        public void WriteValue(string strSection, string strIdent, string strValue)
        {
            this._writeValue(strSection, strIdent, strValue);
        }

        /// <summary>
        /// (读配置参数，需要先指定要读的节。)
        /// (找不到时GetIdentValue=""，即为空。)
        /// </summary>
        /// <param name="strSection"></param>
        /// <param name="strIdent"></param>
        /// <returns></returns>
        public string ReadValue(string strSection, string strIdent)
        {
            // Returns "" both for a missing ident and for an ident whose value is empty.
            return this._readValue(strSection, strIdent);
        }

        /// <summary>
        /// (删除配置参数,要指定到节)
        /// </summary>
        /// <param name="strIdent"></param>
        public void DeleteIdent(string strSection, string strIdent)
        {
            this._deleteIdent(strSection, strIdent);
        }

        #endregion
    }
}
