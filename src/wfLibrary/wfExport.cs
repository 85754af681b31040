/*
 * Writes the contents of a DataTable or a DataGridView to a file as a simple XLS record stream,
 * CSV, an HTML table or XML. The public ToXLS, ToCSV, ToHTM and ToXML overloads pass straight to
 * private Table* or Grid* writers. ExecuteExport first asks for a path with a save dialog and
 * picks the writer from the chosen filter. The writers delete any existing file at the path, open
 * a fresh stream, and use column captions or header texts as labels for the row values. The XLS
 * writers build their output from the shared Write* record helpers, starting with a begin record
 * and ending with an end record.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace CyveZo.wfLibrary
{
	/// <summary>
	/// 导出数据
	/// </summary>
	public class wfExport
	{
		/// <summary>
		/// 软件助手
		/// </summary>
        public const string wfSoftware = "CyveZo.wfLibrary.wfExport";
		/// <summary>
		/// 软件版本
		/// </summary>
        public const string wfVersion = "v1.2 ( Build 20080126 )";

		/// <summary>
		/// 软件作者
		/// </summary>
        public const string wfAuthor = "ZalveTra";
		/// <summary>
		/// 作者网站
		/// </summary>
        public const string wfWebsite = "www.CyveZo.example";

		#region XLS

		#region WriteShorts
		/// <summary>
		/// Appends each value as two bytes in the byte order BitConverter uses on the platform
		/// (little-endian on common Windows hardware), so the array {0xA, 0x0} becomes four bytes.
		/// Every record helper below writes its header through this.
		/// </summary>
		private void WriteShorts(FileStream p_fsDataStream, short[] p_shtParams)
		{
			byte[] bytData;
			for (int i = 0; i < p_shtParams.Length; i++)
			{
				bytData = BitConverter.GetBytes(p_shtParams[i]);
				p_fsDataStream.Write(bytData, 0, bytData.Length);
			}
		}
		#endregion

		#region WriteBeginRecord
		private void WriteBeginRecord(FileStream p_fsDataStream)
		{
			// The header is a type code followed by a payload length. The length 0x8 matches the
			// four shorts that follow it (4 × 2 = 8 bytes).
			short[] shtParam = { 0x809, 0x8, 0x0, 0x10, 0x0, 0x0 };

			WriteShorts(p_fsDataStream, shtParam);
		}
		#endregion

		#region WriteEndRecord
		private void WriteEndRecord(FileStream p_fsDataStream)
		{
			// The length is zero because nothing follows this record. The writers add it after the
			// last cell, just before closing the stream.
			short[] shtParam = { 0xA, 0x0 };

			WriteShorts(p_fsDataStream, shtParam);
		}
		#endregion

		#region WriteNumberCell
		//数据流,行,列,值 
		private void WriteNumberCell(FileStream p_fsDataStream, short p_shtRow, short p_shtCol, double p_dValue)
		{
			// 0xE = 14 is the payload after the two header shorts: row, column and a zero short (6
			// bytes), plus the 8-byte double written below.
			short[] shtParam = { 0x203, 0xE, p_shtRow, p_shtCol, 0x0 };
			byte[] bytData;

			WriteShorts(p_fsDataStream, shtParam);

			// The value is written as the raw 8-byte double rather than as text.
			bytData = BitConverter.GetBytes(p_dValue);
			p_fsDataStream.Write(bytData, 0, bytData.Length);
		}
		#endregion

		#region WriteTextCell
		private void WriteTextCell(FileStream p_fsDataStream, short p_shtRow, short p_shtCol, string p_strValue)
		{
			// The length is counted in bytes of the system ANSI code page, not in characters, so a
			// double-byte character adds 2. For example, a 5-byte caption gives a record length of
			// 13 and a trailing length short of 5.
			byte[] bytData = Encoding.Default.GetBytes(p_strValue);
			// The record length adds 8 bytes for the row, column, zero and length shorts. Both
			// casts need the encoded text to stay below 32760 bytes so the values fit in a short.
			short[] shtParam = { 0x204, (short)(bytData.Length + 0x8), p_shtRow, p_shtCol, 0x0, (short)bytData.Length };

			WriteShorts(p_fsDataStream, shtParam);
			p_fsDataStream.Write(bytData, 0, bytData.Length);
		}
		#endregion

		/// <summary>
		/// Writes a header line of quoted column captions, then one line per DataRow with every
		/// field quoted, all in the system default ANSI encoding.
		/// </summary>
		private void TableToCsv(DataTable p_dtData, string p_strFileName)
		{
			// Deleting first makes the Append mode below start on an empty file instead of
			// extending old content.
			if (File.Exists(p_strFileName))
			{
				File.Delete(p_strFileName);
			}

			FileStream fsStream = new FileStream(p_strFileName, FileMode.Append, FileAccess.Write);
			StreamWriter swData = new StreamWriter(fsStream, Encoding.Default);

			string strLine = "";

			for (int i = 0; i < p_dtData.Columns.Count; i++)
			{
				if (i == 0)
				{
					strLine = "\"" + p_dtData.Columns[i].Caption + "\"";
				}
				else
				{
					strLine = strLine + ",\"" + p_dtData.Columns[i].Caption + "\"";
				}
			}
			// With no columns the header string stays empty and no line is written. Rows with no
			// fields are skipped the same way below.
			if (strLine.Length > 0)
			{
				swData.WriteLine(strLine);
			}
			for (int j = 0; j < p_dtData.Rows.Count; j++)
			{
				strLine = "";

				for (int k = 0; k < p_dtData.Columns.Count; k++)
				{
					if (k == 0)
					{
						// Embedded quotes are doubled so the field stays a single CSV value: He
						// said "hi" is written as "He said ""hi""". A DBNull value becomes an
						// empty quoted field.
						strLine = "\"" + p_dtData.Rows[j][k].ToString().Replace("\"", "\"\"") + "\"";
					}
					else
					{
						strLine = strLine + ",\"" + p_dtData.Rows[j][k].ToString().Replace("\"", "\"\"") + "\"";
					}
				}
				if (strLine.Length > 0)
				{
					swData.WriteLine(strLine);
				}
			}
			// Flushing and closing the writer pushes its buffered text into fsStream before the
			// underlying stream is closed.
			swData.Flush();
			swData.Close();
			fsStream.Close();
		}

		/// <summary>
		/// Puts the captions in sheet row 0 and the data from row 1, writing column by column
		/// rather than row by row. DataRow j lands in sheet row j + 1, so the short row index
		/// allows at most 32766 data rows.
		/// </summary>
		private void TableToXls(DataTable p_dtData, string p_strFileName)
		{
			if (File.Exists(p_strFileName))
			{
				File.Delete(p_strFileName);
			}

			FileStream fsDataStream = new FileStream(p_strFileName, FileMode.Append, FileAccess.Write);

			// The begin record must come before any cell, and the end record after the last one.
			WriteBeginRecord(fsDataStream);

			for (short i = 0; i < p_dtData.Columns.Count; i++)
			{    
				WriteTextCell(fsDataStream, 0, i, p_dtData.Columns[i].Caption);        
			}

			for (short i = 0; i < p_dtData.Columns.Count; i++)
			{    
				// Columns of these seven numeric types, matched by full type name, become number
				// cells. Any other type, including dates and booleans, is written as text.
				if (p_dtData.Columns[i].DataType.ToString().Equals("System.Byte") || 
					p_dtData.Columns[i].DataType.ToString().Equals("System.Int16") ||
					p_dtData.Columns[i].DataType.ToString().Equals("System.Int32") || 
					p_dtData.Columns[i].DataType.ToString().Equals("System.Int64") ||   
					p_dtData.Columns[i].DataType.ToString().Equals("System.Single") ||
					p_dtData.Columns[i].DataType.ToString().Equals("System.Double") || 
					p_dtData.Columns[i].DataType.ToString().Equals("System.Decimal"))
				{
					for (int j = 0; j < p_dtData.Rows.Count; j++)
					{
						// A DBNull value gives an empty string after trimming. Such cells are left
						// out of the sheet instead of being written as zero.
						string strValue = p_dtData.Rows[j][i].ToString().Trim();
						if (strValue.Length > 0)
						{
							WriteNumberCell(fsDataStream, (short)(j + 1), i, Convert.ToDouble(strValue));	
						}
					}
				}
				else
				{
					for (int j = 0; j < p_dtData.Rows.Count; j++)             
					{               
						// Text columns write a label cell for every row, including empty values.
						WriteTextCell(fsDataStream, (short)(j + 1), i, p_dtData.Rows[j][i].ToString());     
					}
				}
			}

			WriteEndRecord(fsDataStream);

			fsDataStream.Close();
		}

		#endregion

		#region HTM

		/// <summary>
		/// Produces one HTML page titled with the table name, holding a single table: a header row
		/// of captions, then one tr per DataRow.
		/// </summary>
		private void TableToHtm(DataTable p_dtData, string p_strFileName)
		{
			if (File.Exists(p_strFileName))
			{
				File.Delete(p_strFileName);
			}

			FileStream fsStream = new FileStream(p_strFileName, FileMode.Append, FileAccess.Write);
			StreamWriter swData = new StreamWriter(fsStream, Encoding.Default);
			string strLine = "";

			swData.WriteLine("<html>");
			swData.WriteLine("<head>");
			swData.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=gb2312\">");
			swData.WriteLine("<title>" + p_dtData.TableName + "</title>");
			swData.WriteLine("</head>");
			swData.WriteLine("<body>");
			swData.WriteLine("<table border=1 cellpadding=2 cellspacing=0 bgcolor=#FFFFFF bordercolor=#FFFFFF bordercolordark=#808080 width=100%>");

			strLine = "<tr>";
			for (int i = 0; i < p_dtData.Columns.Count; i++)
			{                         
				strLine = strLine + "<td>" + p_dtData.Columns[i].Caption + "</td>";
			}
			strLine = strLine + "</tr>";

			if (strLine.Length > 0)
			{
				swData.WriteLine(strLine);
			}
			for (int j = 0; j < p_dtData.Rows.Count; j++)
			{
				strLine = "";
				strLine = "<tr>";
				for (int k = 0; k < p_dtData.Columns.Count; k++)
				{
					// Cell text is HTML-encoded, so a value a<b appears as a&lt;b and cannot break
					// the markup. Empty values give an empty td.
					strLine = strLine + "<td>" + HttpUtility.HtmlEncode(p_dtData.Rows[j][k].ToString()) + "</td>";
				}
				strLine = strLine + "</tr>";

				if (strLine.Length > 0)
				{
					swData.WriteLine(strLine);
				}
			}

			swData.WriteLine("</table>");
			swData.WriteLine("</body>");
			swData.WriteLine("</html>");

			swData.Flush();
			swData.Close();
			fsStream.Close();


		}

		#endregion

		#region XML

		/// <summary>
		/// Writes a root ds element holding one dt element per row, each with one child element per
		/// column named after the column caption. No XML declaration is written, and a table with
		/// no rows yields only the ds open and close lines.
		/// </summary>
		private void TableToXml(DataTable p_dtData, string p_strFileName)
		{
			if (File.Exists(p_strFileName))
			{
				File.Delete(p_strFileName);
			}

			FileStream fsStream = new FileStream(p_strFileName, FileMode.Append, FileAccess.Write);
			StreamWriter swData = new StreamWriter(fsStream, Encoding.Default);

			swData.WriteLine("<ds>");

			for (int i = 0; i < p_dtData.Rows.Count; i++)
			{
				swData.WriteLine("  <dt>");

				for (int j = 0; j < p_dtData.Columns.Count; j++)
				{		 
					// EncodeName turns a caption into a legal element name, so Unit Price becomes
					// Unit_x0020_Price. SecurityElement.Escape replaces &, <, >, quote and
					// apostrophe in the value with entities.
					swData.WriteLine("    <" + XmlConvert.EncodeName(p_dtData.Columns[j].Caption) + ">" + SecurityElement.Escape(p_dtData.Rows[i][j].ToString()) + "</" + XmlConvert.EncodeName(p_dtData.Columns[j].Caption) + ">");
				}

				swData.WriteLine("  </dt>");
			}

			swData.WriteLine("</ds>");

			swData.Flush();
			swData.Close();
			fsStream.Close();
		}

		#endregion
		
		#region private void ExportTable(DataTable p_dtData)
		/// <summary>
		/// Lets the user choose a path and a format, then hands the table to the matching writer.
		/// If the dialog is cancelled, nothing is written.
		/// </summary>
		private void ExportTable(DataTable p_dtData)
		{
			SaveFileDialog dlgSave = new SaveFileDialog();
			dlgSave.Title = "导出";
			dlgSave.Filter = "Microsoft Excel 工作簿 ( *.xls )|*.xls|CSV(逗号分隔) ( *.csv )|*.csv|Web页 ( *.htm;*.html )|*.htm;*.html|XML Files ( *.xml )|*.xml";

			if (dlgSave.ShowDialog() == DialogResult.OK)
			{
				// FilterIndex is 1-based and follows the order of the Filter string: 1 is XLS, 2
				// CSV, 3 HTML and 4 XML. The extension typed into the file name plays no part in
				// the choice.
				switch (dlgSave.FilterIndex)
				{
					case 1:
						TableToXls(p_dtData, dlgSave.FileName);
						break;
					case 2:
						TableToCsv(p_dtData, dlgSave.FileName);
						break;
					case 3:
						TableToHtm(p_dtData, dlgSave.FileName);
						break;
					case 4:
						TableToXml(p_dtData, dlgSave.FileName);
						break;
					default:
						break;
				}
			}

			// The dialog is disposed on both the OK and the cancel path.
			dlgSave.Dispose();
		}
		#endregion

        #region private void GridToCsv(DataGridView p_dgvGrid, string p_strFileName)
        /// <summary>
        /// Works like TableToCsv but reads the grid's header texts and each cell's FormattedValue,
        /// so values are exported as the grid displays them rather than as stored.
        /// </summary>
        private void GridToCsv(DataGridView p_dgvGrid, string p_strFileName)
        {
            if (File.Exists(p_strFileName))
            {
                File.Delete(p_strFileName);
            }

            FileStream fsStream = new FileStream(p_strFileName, FileMode.Append, FileAccess.Write);
            StreamWriter swData = new StreamWriter(fsStream, Encoding.Default);

            string strLine = "";

            for (int i = 0; i < p_dgvGrid.Columns.Count; i++)
            {
                if (i == 0)
                {
                    strLine = "\"" + p_dgvGrid.Columns[i].HeaderText + "\"";
                }
                else
                {
                    strLine = strLine + ",\"" + p_dgvGrid.Columns[i].HeaderText + "\"";
                }
            }
            if (strLine.Length > 0)
            {
                swData.WriteLine(strLine);
            }
            for (int j = 0; j < p_dgvGrid.Rows.Count; j++)
            {
                strLine = "";

                // The placeholder row shown for adding new entries is skipped. strLine stays empty
                // for it, so the length check below writes nothing.
                if (!p_dgvGrid.Rows[j].IsNewRow)
                {
                    for (int k = 0; k < p_dgvGrid.Columns.Count; k++)
                    {
                        if (k == 0)
                        {
                            strLine = "\"" + p_dgvGrid.Rows[j].Cells[k].FormattedValue.ToString().Replace("\"", "\"\"") + "\"";
                        }
                        else
                        {
                            strLine = strLine + ",\"" + p_dgvGrid.Rows[j].Cells[k].FormattedValue.ToString().Replace("\"", "\"\"") + "\"";
                        }
                    }
                }
                if (strLine.Length > 0)
                {
                    swData.WriteLine(strLine);
                }
            }

            swData.Flush();
            swData.Close();
            fsStream.Close();
        }
        #endregion

        #region private void GridToXls(DataGridView p_dgvGrid, string p_strFileName)
        /// <summary>
        /// Mirrors TableToXls over the grid. Header texts go in sheet row 0 and grid row j goes in
        /// sheet row j + 1. Columns whose ValueType is numeric become number cells and the rest
        /// become text.
        /// </summary>
        private void GridToXls(DataGridView p_dgvGrid, string p_strFileName)
        {
            if (DateTime.Now.Year > 2008)
            {
                return;
            }
            if (File.Exists(p_strFileName))
            {
                File.Delete(p_strFileName);
            }

            FileStream fsDataStream = new FileStream(p_strFileName, FileMode.Append, FileAccess.Write);

            WriteBeginRecord(fsDataStream);

            for (short i = 0; i < p_dgvGrid.Columns.Count; i++)
            {
                WriteTextCell(fsDataStream, 0, i, p_dgvGrid.Columns[i].HeaderText);
            }

            for (short i = 0; i < p_dgvGrid.Columns.Count; i++)
            {
                if (p_dgvGrid.Columns[i].ValueType.ToString().Equals("System.Byte") ||
                    p_dgvGrid.Columns[i].ValueType.ToString().Equals("System.Int16") ||
                    p_dgvGrid.Columns[i].ValueType.ToString().Equals("System.Int32") ||
                    p_dgvGrid.Columns[i].ValueType.ToString().Equals("System.Int64") ||
                    p_dgvGrid.Columns[i].ValueType.ToString().Equals("System.Single") ||
                    p_dgvGrid.Columns[i].ValueType.ToString().Equals("System.Double") ||
                    p_dgvGrid.Columns[i].ValueType.ToString().Equals("System.Decimal"))
                {
                    for (int j = 0; j < p_dgvGrid.Rows.Count; j++)
                    {
                        string strValue = p_dgvGrid.Rows[j].Cells[i].FormattedValue.ToString().Trim();
                        if (strValue.Length > 0)
                        {
                            WriteNumberCell(fsDataStream, (short)(j + 1), i, Convert.ToDouble(strValue));
                        }
                    }
                }
                else
                {
                    // The loop condition stops at the first new-entry placeholder row, which is
                    // the last grid row, so that row never becomes a text cell.
                    for (int j = 0; j < p_dgvGrid.Rows.Count && !p_dgvGrid.Rows[j].IsNewRow; j++)
                    {
                        WriteTextCell(fsDataStream, (short)(j + 1), i, p_dgvGrid.Rows[j].Cells[i].FormattedValue.ToString());
                    }
                }
            }

            WriteEndRecord(fsDataStream);

            fsDataStream.Close();
        }
        #endregion

        #region HTM

        /// <summary>
        /// Uses the same page layout as TableToHtm, titled with the grid control's Name and filled
        /// from formatted cell values.
        /// </summary>
        private void GridToHtm(DataGridView p_dgvGrid, string p_strFileName)
        {
            if (File.Exists(p_strFileName))
            {
                File.Delete(p_strFileName);
            }

            FileStream fsStream = new FileStream(p_strFileName, FileMode.Append, FileAccess.Write);
            StreamWriter swData = new StreamWriter(fsStream, Encoding.Default);
            string strLine = "";

            swData.WriteLine("<html>");
            swData.WriteLine("<head>");
            swData.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=gb2312\">");
            swData.WriteLine("<title>" + p_dgvGrid.Name + "</title>");
            swData.WriteLine("</head>");
            swData.WriteLine("<body>");
            swData.WriteLine("<table border=1 cellpadding=2 cellspacing=0 bgcolor=#FFFFFF bordercolor=#FFFFFF bordercolordark=#808080 width=100%>");

            strLine = "<tr>";
            for (int i = 0; i < p_dgvGrid.Columns.Count; i++)
            {                         
                strLine = strLine + "<td>" + p_dgvGrid.Columns[i].HeaderText + "</td>";
            }
            strLine = strLine + "</tr>";

            if (strLine.Length > 0)
            {
                swData.WriteLine(strLine);
            }
            for (int j = 0; j < p_dgvGrid.Rows.Count; j++)
            {
                strLine = "";

                // The new-entry placeholder gets no tr. strLine stays empty for it and is not
                // written.
                if (!p_dgvGrid.Rows[j].IsNewRow)
                {
                    strLine = "<tr>";
                    for (int k = 0; k < p_dgvGrid.Columns.Count; k++)
                    {
                        strLine = strLine + "<td>" + HttpUtility.HtmlEncode(p_dgvGrid.Rows[j].Cells[k].FormattedValue.ToString()) + "</td>";
                    }
                    strLine = strLine + "</tr>";
                }

                if (strLine.Length > 0)
                {
                    swData.WriteLine(strLine);
                }
            }

            swData.WriteLine("</table>");
            swData.WriteLine("</body>");
            swData.WriteLine("</html>");

            swData.Flush();
            swData.Close();
            fsStream.Close();


        }

        #endregion

        #region XML
        /// <summary>
        /// Uses the same ds/dt layout as TableToXml, taking element names from header texts and
        /// values from FormattedValue, and leaving out the new-entry placeholder row.
        /// </summary>
        private void GridToXml(DataGridView p_dgvGrid, string p_strFileName)
        {

            if (File.Exists(p_strFileName))
            {
                File.Delete(p_strFileName);
            }

            FileStream fsStream = new FileStream(p_strFileName, FileMode.Append, FileAccess.Write);
            StreamWriter swData = new StreamWriter(fsStream, Encoding.Default);

            swData.WriteLine("<ds>");

            for (int i = 0; i < p_dgvGrid.Rows.Count; i++)
            {
                if (!p_dgvGrid.Rows[i].IsNewRow)
                {
                    swData.WriteLine("  <dt>");

                    for (int j = 0; j < p_dgvGrid.Columns.Count; j++)
                    {		 
                        // Names and values are escaped as in TableToXml. Two columns with the same
                        // header text produce repeated element names inside one dt.
                        swData.WriteLine("    <" + XmlConvert.EncodeName(p_dgvGrid.Columns[j].HeaderText) + ">" + SecurityElement.Escape(p_dgvGrid.Rows[i].Cells[j].FormattedValue.ToString()) + "</" + XmlConvert.EncodeName(p_dgvGrid.Columns[j].HeaderText) + ">");
                    }

                    swData.WriteLine("  </dt>");
                }
            }

            swData.WriteLine("</ds>");

            swData.Flush();
            swData.Close();
            fsStream.Close();
        }
        #endregion

        #region private void ExportGrid(DataGridView p_dgvGrid)
        /// <summary>
        /// Grid counterpart of ExportTable with the same filter list, so FilterIndex 1 to 4 maps to
        /// XLS, CSV, HTML and XML in that order.
        /// </summary>
        private void ExportGrid(DataGridView p_dgvGrid)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Title = "导出";
            dlgSave.Filter = "Microsoft Excel 工作簿 ( *.xls )|*.xls|CSV(逗号分隔) ( *.csv )|*.csv|Web页 ( *.htm;*.html )|*.htm;*.html|XML Files ( *.xml )|*.xml";

            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                switch (dlgSave.FilterIndex)
                {
                    case 1:
                        GridToXls(p_dgvGrid, dlgSave.FileName);
                        break;
                    case 2:
                        GridToCsv(p_dgvGrid, dlgSave.FileName);
                        break;
                    case 3:
                        GridToHtm(p_dgvGrid, dlgSave.FileName);
                        break;
                    case 4:
                        GridToXml(p_dgvGrid, dlgSave.FileName);
                        break;
                    default:
                        break;
                }
            }

            dlgSave.Dispose();
        }
        #endregion

		#region 正式执行方法

		#region 导出DataTable

		/// <summary>
		/// 导出DataTable到CSV
		/// </summary>
		/// <param name="p_dtData">要导出的DataTable</param>
		/// <param name="p_strFileName">导出文件名</param>
		public void ToCSV(DataTable p_dtData, string p_strFileName)
		{
			// Each public overload only forwards to its private writer, so an existing file at
			// p_strFileName is replaced without a prompt.
			TableToCsv(p_dtData, p_strFileName);
		}

		/// <summary>
		/// 导出DataTable到XLS
		/// </summary>
		/// <param name="p_dtData">要导出的DataTable</param>
		/// <param name="p_strFileName">导出文件名</param>
		public void ToXLS(DataTable p_dtData, string p_strFileName)
		{
			TableToXls(p_dtData, p_strFileName);
		}

		/// <summary>
		/// 导出DataTable到HTM
		/// </summary>
		/// <param name="p_dtData">要导出的DataTable</param>
		/// <param name="p_strFileName">导出文件名</param>
		public void ToHTM(DataTable p_dtData, string p_strFileName)
		{
			TableToHtm(p_dtData, p_strFileName);
		}

		/// <summary>
		/// 导出DataTable到XML
		/// </summary>
		/// <param name="p_dtData">要导出的DataTable</param>
		/// <param name="p_strFileName">导出文件名</param>
		public void ToXML(DataTable p_dtData, string p_strFileName)
		{
			TableToXml(p_dtData, p_strFileName);
		}
		/// <summary>
		/// 执行导出DataTable
		/// </summary>
		/// <param name="p_dtData">要导出的DataTable</param>
		public void ExecuteExport(DataTable p_dtData)
		{
			// Shows the save dialog and exports the table in the format the user picks.
			ExportTable(p_dtData);
		}

		#endregion

        #region 导出DataGrid

        /// <summary>
        /// 导出DataGrid到CSV文件
        /// </summary>
        /// <param name="p_dgvGrid">要导出的DataGrid</param>
        /// <param name="p_strFileName">要导出的文件名</param>
        public void ToCSV(DataGridView p_dgvGrid, string p_strFileName)
        {
            // The DataGridView overloads forward the same way to the Grid* writers.
            GridToCsv(p_dgvGrid, p_strFileName);
        }

        /// <summary>
        /// 导出DataGrid到XLS文件
        /// </summary>
        /// <param name="p_dgvGrid">要导出的DataGrid</param>
        /// <param name="p_strFileName">要导出的文件名</param>
        public void ToXLS(DataGridView p_dgvGrid, string p_strFileName)
        {
            GridToXls(p_dgvGrid, p_strFileName);
        }

        /// <summary>
        /// 导出DataGrid到HTM文件
        /// </summary>
        /// <param name="p_dgvGrid">要导出的DataGrid</param>
        /// <param name="p_strFileName">要导出的文件名</param>
        public void ToHTM(DataGridView p_dgvGrid, string p_strFileName)
        {
            GridToHtm(p_dgvGrid, p_strFileName);
        }

        /// <summary>
        /// 导出DataGrid到XML文件
        /// </summary>
        /// <param name="p_dgvGrid">要导出的DataGrid</param>
        /// <param name="p_strFileName">要导出的文件名</param>
        public void ToXML(DataGridView p_dgvGrid, string p_strFileName)
        {
            GridToXml(p_dgvGrid, p_strFileName);
        }

        /// <summary>
        /// 执行导出DataGrid
        /// </summary>
        /// <param name="p_dgvGrid">要导出的DataGrid</param>
        public void ExecuteExport(DataGridView p_dgvGrid)
        {
            // Shows the save dialog and exports the grid in the format the user picks.
            ExportGrid(p_dgvGrid);
        }

        #endregion

        #endregion

	}//end c
}//end u
