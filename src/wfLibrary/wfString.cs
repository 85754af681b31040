/*
 * String and number helpers are grouped in one stateless instance class, where each public method
 * at the bottom forwards to a private Core method that does the work. The substring searches share
 * one scan pattern: step one character on a mismatch and jump past the marker on a match, so
 * occurrences never overlap. GetSignPositionCore, built on that scan, backs the marker-based Left,
 * Mid and Right extractors. The random helpers draw characters from fresh GUID strings, keeping
 * only those that fit the wanted alphabet, until enough are collected.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CyveZo.wfLibrary
{
	/// <summary>
	/// 字符串处理
	///
	/// 使用说明：
	/// Chr()                            AscII码的字符
	/// Asc()                            某字符的AscII码
	/// DecToBin()                       十进制转为二进制
	/// DecToOtc()                       十进制转为八进制
	/// DecToHex()                       十进制转为十六进制
	/// BinToDec()                       二进制转为十进制
	/// OtcToDec()                       八进制转为十进制
	/// HexToDec()                       十六进制转为十进制
	/// GetSignPosition()                取得某字符在字符串中标签值
	/// GetSignPositionList()            取得某字符在字符串中位置列表
	/// GetSignCount()                   取得某字符在字符串中出现的次数
	/// InverseString()                  倒转字符串
	/// GetRandomInteger()               取得随机整数
	/// GetRandomNumericString()         取得指定位数的随机数字字符串
	/// GetRandomEnglishLetterString()   取得指定位数的随机英文字母
	/// GetRandomHtmlColorString()       取得随机的HTML颜色值
	/// GetRandomString()                取得指定位数的随机字符串
	/// LeftStr()                        从左向右取字符串
	/// MidStr()                         从中间查询字符串
	/// RightStr()                       从右向左取字符串
	/// RemoveLeftStr()                  从左向右移除字符串
	/// RemoveRightStr()                 从右向左移除字符串
	/// SplitString()                    按分隔符拆分字符串
	/// LeftStrDBCcase()                 按双字节字符截取字符串
	/// GetHtmlFromText()                文本值转化为HTML值
	/// GetSecureInputValue()            替换隐视危险字符
	/// 
	/// </summary>
	public class wfString
	{
		/// <summary>
		/// Identifying constants; no method in this class reads them.
		/// </summary>
		public const string wfSoftware = "CyveZo.wfLibrary.wfString";
		public const string wfVersion = "v1.8 ( Build 20110513 )";
		public const string wfAuthor = "ExampleAuthor";
		public const string wfWebsite = "www.CyveZo.example";

		//初始
		public wfString()
		{}

		/// <summary>
		/// AscII码的字符
		/// </summary>
		/// <param name="intAsciiNumber">AscII码</param>
		/// <returns>
		/// 所代表的字符
		/// </returns>
		private string ChrCore(int intAsciiNumber)
		{
			// Codes outside 0 to 255 give an empty string rather than a character; 65 gives "A".
			if(intAsciiNumber < 0 || intAsciiNumber > 255)
			{
				return "";
			}

			return Convert.ToChar(intAsciiNumber).ToString();
		}

		/// <summary>
		/// 某字符的AscII码
		/// </summary>
		/// <param name="strChar">待取得的字符</param>
		/// <returns></returns>
		private int AscCore(string strChar)
		{
			// An empty string yields -1, which no character code can be; otherwise only the first
			// character is read, so "AB" gives 65.
			if(strChar.Length == 0)
			{
				return -1;
			}

			return Convert.ToInt32(Convert.ToChar(strChar.Substring(0, 1)));
		}

		/// <summary>
		/// 十进制转为二进制
		/// </summary>
		/// <param name="intDec">十进制</param>
		/// <returns></returns>
		private string DecToBinCore(int intDec)
		{
			return Convert.ToString(intDec, 2);
		}

		/// <summary>
		/// 十进制转为八进制
		/// </summary>
		/// <param name="intDec">十进制</param>
		/// <returns></returns>
		private string DecToOtcCore(int intDec)
		{
			return Convert.ToString(intDec, 8);
		}

		/// <summary>
		/// 十进制转为十六进制
		/// </summary>
		/// <param name="intDec">十进制</param>
		/// <returns></returns>
		private string DecToHexCore(int intDec)
		{
			// Convert.ToString with base 16 gives lowercase digits, which ToUpper normalizes; 10
			// becomes "a" and then "A".
			string strResult = Convert.ToString(intDec, 16).ToUpper();

			// Single digits get a leading zero, so every value from 0 to 255 prints as two digits,
			// e.g. 10 gives "0A"; longer results such as 256 giving "100" are left as they are.
			if(strResult.Length == 1)
			{
				strResult = "0" + strResult;
			}

			return strResult;
		}

		/// <summary>
		/// 二进制转为十进制
		/// </summary>
		/// <param name="strBin"></param>
		/// <returns></returns>
		private int BinToDecCore(string strBin)
		{
			// Convert.ToInt32 with a base throws on characters outside that base, here and in the
			// octal and hex parsers below, so callers must pass valid digits.
			return Convert.ToInt32(strBin, 2);
		}

		/// <summary>
		/// 八进制转为十进制
		/// </summary>
		/// <param name="strOtc"></param>
		/// <returns></returns>
		private int OtcToDecCore(string strOtc)
		{
			return Convert.ToInt32(strOtc, 8);
		}

		/// <summary>
		/// 十六进制转为十进制
		/// </summary>
		/// <param name="strHex"></param>
		/// <returns></returns>
		private int HexToDecCore(string strHex)
		{
			return Convert.ToInt32(strHex, 16);
		}

		/// <summary>
		/// 取得某字符在字符串中标签值
		/// </summary>
		/// <param name="strSource">源字符串</param>
		/// <param name="strSign">特定的字符</param>
		/// <param name="intCountPosition">指定的位置标签值 ( 从 1 开始计数 )</param>
		/// <returns></returns>
		private int GetSignPositionCore(string strSource, string strSign, int intCountPosition)
		{
			// Stays -1 when fewer than intCountPosition occurrences exist; positions are counted
			// from 1.
			int intResultPosition = -1;

			int intSourceLength = strSource.Length;
			int intSignLength = strSign.Length;
			int intIndex = 0;
			int intCountNumber = 0;

			// The scan runs up to the last index where the marker still fits; a marker longer than
			// the source skips the loop and the result is -1.
			while(intIndex <= (intSourceLength - intSignLength))
			{
				if(strSource.Substring(intIndex, intSignLength) == strSign)
				{
					intCountNumber++;

					if(intCountNumber == intCountPosition)
					{
						intResultPosition = intIndex;

						break;
					}
					
					// After a match the scan jumps past the marker, so matches never overlap: in
					// "aaaa" with "aa", occurrence 2 is at index 2, not 1.
					intIndex = intIndex + intSignLength;
				}
				else
				{
					intIndex++;
				}
			}

			return intResultPosition;
		}

		/// <summary>
		/// 取得某字符在字符串中位置列表
		/// </summary>
		/// <param name="strSource">源字符串</param>
		/// <param name="strSign">特定的字符</param>
		/// <param name="arrResult">位置列表</param>
		private void GetSignPositionListCore(string strSource, string strSign, ref List<int> arrResult)
		{
			// The caller's list is emptied first, so afterwards it holds only this call's
			// positions.
			arrResult.Clear();

			int intSourceLength = strSource.Length;
			int intSignLength = strSign.Length;
			int intIndex = 0;

			while(intIndex <= (intSourceLength - intSignLength))
			{
				if(strSource.Substring(intIndex, intSignLength) == strSign)
				{
					// Same non-overlapping scan as GetSignPositionCore; "abab" with "ab" gives 0
					// and 2.
					arrResult.Add(intIndex);
					
					intIndex = intIndex + intSignLength;
				}
				else
				{
					intIndex++;
				}
			}
		}

		/// <summary>
		/// 取得某字符在字符串中出现的次数
		/// </summary>
		/// <param name="strSource">源字符串</param>
		/// <param name="strSign">特定的字符</param>
		/// <returns>指定字符在字符串中出现的次数</returns>
		private int GetSignCountCore(string strSource, string strSign)
		{
			int intCountNumber = 0;

			int intSourceLength = strSource.Length;
			int intSignLength = strSign.Length;
			int intIndex = 0;
			
			while(intIndex <= (intSourceLength - intSignLength))
			{
				if(strSource.Substring(intIndex, intSignLength) == strSign)
				{
					// Counting also skips past each match, so "aaa" holds "aa" once, not twice.
					intCountNumber++;
					
					intIndex = intIndex + intSignLength;
				}
				else
				{
					intIndex++;
				}
			}

			return intCountNumber;
		}
        
		/// <summary>
		/// 倒转字符串
		/// </summary>
		/// <param name="strSource">源字符串</param>
		/// <returns></returns>
		private string InverseStringCore(string strSource)
		{
			StringBuilder objBuilder = new StringBuilder();

			// Characters are appended from last to first, so "abc" becomes "cba"; an empty source
			// gives an empty string.
			for(int intIndex = strSource.Length - 1; intIndex >= 0; intIndex--)
			{
				objBuilder.Append(strSource.Substring(intIndex, 1));
			}
			
			return objBuilder.ToString();
		}

		/// <summary>
		/// 取得随机整数
		/// </summary>
		/// <param name="intMinInteger"></param>
		/// <param name="intMaxInteger"></param>
		/// <returns></returns>
		private int GetRandomIntegerCore(int intMinInteger, int intMaxInteger)
		{
			// A negative minimum or reversed bounds return 0 instead of a random value.
			if(intMinInteger < 0 || intMaxInteger < intMinInteger)
			{
				return 0;
			}

			// Equal bounds leave only one possible value, which is returned at once.
			if(intMaxInteger == intMinInteger)
			{
				return intMaxInteger;
			}

			int intResult = -1;
			int intNumber = 0;
			string strNumber = "";
            
			// Decimal digits taken from GUID text build a candidate with as many digits as the
			// width max minus min. A candidate larger than the width is dropped and building
			// restarts, so the result never leaves the range.
			while(intResult == -1)
			{
				string strTemp = Guid.NewGuid().ToString();

				int intIndex;
				for(intIndex = 0; intIndex < strTemp.Length; intIndex++)
				{
					if((strTemp[intIndex] >= '0') && (strTemp[intIndex] <= '9'))
					{
						// 逐位组成与 ( 最大值 - 最小值 ) 位数相同的数字，不超出该差值时取用
						strNumber = strNumber + strTemp[intIndex];

						// Example: min 10 and max 35 give a width of 25, two digits; digits 4 and
						// 7 make 47, too large, so it is discarded; 1 and 3 make 13, accepted,
						// giving 23.
						if(strNumber.Length == (intMaxInteger - intMinInteger).ToString().Length)
						{
							if(Convert.ToInt64(strNumber) <= intMaxInteger - intMinInteger)
							{
								intNumber = intMinInteger + Convert.ToInt32(strNumber);

								break;
							}

							strNumber = "";
						}
					}
				}

				// Reaching the end of the GUID without a break means nothing was accepted, so
				// another GUID is drawn; strNumber is not cleared here, so a partial candidate
				// carries into the next GUID.
				if(intIndex == strTemp.Length)
				{
					continue;
				}

				// intNumber is at least the non-negative minimum, never -1, so the loop ends after
				// this assignment.
				intResult = intNumber;
			}

			return intResult;
		}

		/// <summary>
		/// 取得随机数字字符串
		/// </summary>
		/// <returns></returns>
		private string GetRandomNumericStringCore(int intLength)
		{
			StringBuilder objBuilder = new StringBuilder();

			int intIndex = 0;

			// Only the decimal digits of each GUID are kept, and as many GUIDs are drawn as
			// needed; a length of zero or less returns an empty string.
			while(intIndex < intLength)
			{
				string strTemp = Guid.NewGuid().ToString();

				int intIndex1;
				for(intIndex1 = 0; intIndex1 < strTemp.Length; intIndex1++)
				{
					// Stops partway through a GUID once enough digits are collected.
					if(intIndex >= intLength)
					{
						break;
					}

					if((strTemp[intIndex1] >= '0') && (strTemp[intIndex1] <= '9'))
					{
						objBuilder.Append(strTemp[intIndex1]);
						intIndex++;
					}
				}
			}

			return objBuilder.ToString();
		}

		/// <summary>
		/// 取得随机英文字母字符串
		/// </summary>
		/// <param name="intLength"></param>
		/// <returns></returns>
		private string GetRandomEnglishLetterStringCore(int intLength)
		{
			StringBuilder objBuilder = new StringBuilder();

			int intIndex = 0;
			int intValue = 0;
			string strTemp = "";

			while(intIndex < intLength)
			{
				// A single digit left pending from the previous GUID is discarded here.
				strTemp = "";
				string strGuid = Guid.NewGuid().ToString();

				int intIndex1;
				for(intIndex1 = 0; intIndex1 < strGuid.Length; intIndex1++)
				{
					if(intIndex >= intLength)
					{
						break;
					}

					if((strGuid[intIndex1] >= '0') && (strGuid[intIndex1] <= '9'))
					{
						// Digits are used in pairs: the first is held in strTemp and the second
						// completes a two-digit number.
						switch(strTemp.Length)
						{
							case 0 :
							{
								strTemp = strGuid[intIndex1].ToString();

								break;
							}

							case 1 :
							{
								intValue = Convert.ToInt32(strTemp + strGuid[intIndex1]);

								// Only pairs from 65 to 90, the ASCII codes of A to Z, become
								// letters, so the output is uppercase only. For example, 7 then 2
								// gives 72, which is "H"; 3 then 1 gives 31 and both digits are
								// thrown away.
								if((intValue >= 65) && (intValue <= 90))
								{
									strTemp = Convert.ToChar(intValue).ToString();
									objBuilder.Append(strTemp);

									intIndex++;
								}

								// Cleared whether or not a letter was produced, so the next digit
								// starts a new pair.
								strTemp = "";
								
								break;
							}
						}
					}
				}
			}

			return objBuilder.ToString();
		}

		/// <summary>
		/// 取得随机的HTML颜色值
		/// </summary>
		/// <returns></returns>
		private string GetRandomHtmlColorStringCore()
		{
			StringBuilder objBuilder = new StringBuilder();

			int intIndex = 0;

			// Exactly six characters are gathered from the default GUID text, which uses lowercase
			// hex digits and hyphens, keeping 0 to 9 and a to f. The result is lowercase hex with
			// no leading '#'.
			while(intIndex < 6)
			{
				string strTemp = Guid.NewGuid().ToString();

				int intIndex1;
				for(intIndex1 = 0; intIndex1 < strTemp.Length; intIndex1++)
				{
					if(intIndex >= 6)
					{
						break;
					}

					if(((strTemp[intIndex1] >= '0') && (strTemp[intIndex1] <= '9')) || (strTemp[intIndex1] >= 'a') && (strTemp[intIndex1] <= 'f'))
					{
						objBuilder.Append(strTemp[intIndex1]);
						intIndex++;
					}
				}
			}

			return objBuilder.ToString();
		}

		/// <summary>
		/// 取得随机字符串
		/// </summary>
		/// <param name="intLength">字符个数</param>
		/// <returns></returns>
		private string GetRandomStringCore(int intLength)
		{
			StringBuilder objBuilder = new StringBuilder();

			int intIndex = 0;

			while(intIndex < intLength)
			{
				string strTemp = Guid.NewGuid().ToString();

				int intIndex1;
				for(intIndex1 = 0; intIndex1 < strTemp.Length; intIndex1++)
				{
					if(intIndex >= intLength)
					{
						break;
					}

					// Only hyphens are skipped, so the result is made of the lowercase hexadecimal
					// characters of GUID text.
					if(strTemp[intIndex1].Equals('-') == false)
					{
						objBuilder.Append(strTemp[intIndex1]);
						intIndex++;
					}
				}
			}

			return objBuilder.ToString();
		}

		/// <summary>
		/// 从左向右取字符串
		/// </summary>
		/// <param name="strSource">原字符串</param>
		/// <param name="intLength">长度</param>
		/// <returns>结果字符串</returns>
		private string LeftStrCore(string strSource, int intLength)
		{
			// Substring throws if intLength is negative or exceeds the source length; nothing is
			// clamped here.
			return strSource.Substring(0, intLength);
		}

		/// <summary>
		/// 从左向右取字符串
		/// </summary>
		/// <param name="strSource">原字符串</param>
		/// <param name="strSubStr">末尾标识字符串</param>
		/// <returns>结果字符串</returns>
		private string LeftStrCore(string strSource, string strSubStr)
		{
			// Takes the text before the first occurrence of the marker; a marker at index 0 also
			// gives an empty string, and "key=value" with "=" gives "key".
			return strSource.Substring(0, Math.Max(GetSignPositionCore(strSource, strSubStr, 1), 0)); // 找不到标记时为空
		}

		/// <summary>
		/// 按标记取中间的字符串
		/// </summary>
		/// <param name="strSource">原字符串</param>
		/// <param name="strBeginSubStr">前标记字符串 ( 不包括本身 )</param>
		/// <param name="strEndSubStr">后标记字符串（不包括本身）</param>
		/// <returns>结果字符串</returns>
		private string MidStrCore(string strSource, string strBeginSubStr, string strEndSubStr)
		{
			// Adding the marker length to -1 for a missing marker yields a value below
			// strBeginSubStr.Length, which the test below uses to detect absence.
			int intLocationOfBegin = GetSignPositionCore(strSource, strBeginSubStr, 1) + strBeginSubStr.Length;
			// The end marker is searched from the start of the source, not from after the begin
			// marker, so an end marker that first appears before the begin marker makes the result
			// empty.
			int intLocationOfEnd = GetSignPositionCore(strSource, strEndSubStr, 1);

			if(intLocationOfBegin >= strBeginSubStr.Length && intLocationOfEnd > intLocationOfBegin) // 找不到前标记时为空
			{
				// Example: "a[b]c" with "[" and "]" gives begin 1 + 1 = 2 and end 3, so the result
				// is "b".
				return strSource.Substring(intLocationOfBegin, intLocationOfEnd - intLocationOfBegin);
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// 从右向左取字符串
		/// </summary>
		/// <param name="strSource">原字符串</param>
		/// <param name="intLength">长度</param>
		/// <returns>结果字符串</returns>
		private string RightStrCore(string strSource, int intLength)
		{
			// Returns the last intLength characters; Substring throws when intLength exceeds the
			// source length.
			return strSource.Substring(strSource.Length - intLength, intLength);
		}

		/// <summary>
		/// 取得右截取的字符串
		/// </summary>
		/// <param name="strSource">原字符串</param>
		/// <param name="strSubStr">首端字符串</param>
		/// <returns></returns>
		private string RightStrCore(string strSource, string strSubStr)
		{
			int intPosition = 0;

			// Same -1-plus-length test as MidStrCore: a missing marker leaves intPosition below
			// the marker length.
			intPosition = GetSignPositionCore(strSource, strSubStr, 1) + strSubStr.Length;

			if(intPosition < strSubStr.Length)
			{
				return ""; // 找不到标记
			}

			// Returns everything after the first occurrence, so "a=b=c" with "=" gives "b=c".
			return strSource.Substring(intPosition, strSource.Length - intPosition);
		}

		/// <summary>
		/// 移除左边的字符串 ( 按长度计算 )
		/// </summary>
		/// <param name="strSource">待操作的字符串</param>
		/// <param name="intLength">移除字符长度</param>
		/// <returns>结果字符串</returns>
		private string RemoveLeftStrCore(string strSource, int intLength)
		{
			string strResult = strSource;

			// Removing as many characters as exist, or more, yields an empty string instead of
			// throwing.
			if(intLength >= strSource.Length)
			{
				strResult = "";
			}
			else
			{
				strResult = strSource.Substring(intLength, strSource.Length - intLength);
			}

			return strResult;
		}

		/// <summary>
		/// 移除左边的字符串 ( 按字符比较 )
		/// </summary>
		/// <param name="strSource">待操作的字符串</param>
		/// <param name="strSubStr">匹配字符</param>
		/// <returns>结果字符串</returns>
		private string RemoveLeftStrCore(string strSource, string strSubStr)
		{
			string strResult = strSource;

			if(strSource == strSubStr)
			{
				strResult = "";
			}
			else
			{
				int intSourceLength = strSource.Length;
				int intSubStrLength = strSubStr.Length;
				
				// The prefix is removed only once, and only when the source is strictly longer and
				// starts with it: "abcabc" with "abc" gives "abc", while a non-matching prefix
				// returns the source unchanged.
				if(intSourceLength > intSubStrLength)
				{
					if(LeftStrCore(strSource, intSubStrLength).Equals(strSubStr) == true)
					{
						strResult = RemoveLeftStrCore(strSource, intSubStrLength);
					}
				}
			}

			return strResult;
		}

		/// <summary>
		/// 移除右边的字符串 ( 按长度计算 )
		/// </summary>
		/// <param name="strSource">待操作的字符串</param>
		/// <param name="intLength">移除字符长度</param>
		/// <returns>结果字符串</returns>
		string RemoveRightStrCore(string strSource, int intLength)
		{
			string strResult = strSource;

			// Mirrors the left removal by count: too large a count gives an empty string.
			if(intLength >= strSource.Length)
			{
				strResult = "";
			}
			else
			{
				strResult = strSource.Substring(0, strSource.Length - intLength);
			}

			return strResult;
		}

		/// <summary>
		/// 移除右边的字符串 ( 按字符比较 )
		/// </summary>
		/// <param name="strSource">待操作的字符串</param>
		/// <param name="strSubStr">匹配字符</param>
		/// <returns>结果字符串</returns>
		private string RemoveRightStrCore(string strSource, string strSubStr)
		{
			string strResult = strSource;

			if(strSource == strSubStr)
			{
				strResult = "";
			}
			else
			{
				int intSourceLength = strSource.Length;
				int intSubStrLength = strSubStr.Length;
				
				// Removes one trailing copy only when the source is longer and ends with it, so
				// "a.txt.txt" with ".txt" gives "a.txt".
				if(intSourceLength > intSubStrLength && strSource.Substring(intSourceLength - intSubStrLength, intSubStrLength) == strSubStr)
				{
					strResult = strSource.Substring(0, intSourceLength - intSubStrLength);
				}
			}

			return strResult;
		}
        
		/// <summary>
		/// 按分隔符拆分字符串
		/// 
		/// 注： 只适用于单字符分隔符
		/// </summary>
		/// <param name="strSource">源字符串</param>
		/// <param name="strSeparator">分隔符</param>
		/// <param name="arrResult">保存拆分后的字符串数组 ( 单值列表 )</param>
		/// <returns></returns>
		private void SplitStringCore(string strSource, string strSeparator, ref List<string> arrResult)
		{
			arrResult.Clear();

			int intSourceLength = strSource.Length;
			int intSeparatorLength = strSeparator.Length;

			int intIndex = 0;
			int intCount = 0;

			int intStart = 0;

			while(intIndex <= (intSourceLength - intSeparatorLength))
			{
				if(strSource.Substring(intIndex, intSeparatorLength) == strSeparator)
				{
					// Each separator closes the segment that began at intStart; the scan then
					// jumps past the whole separator, whatever its length.
					arrResult.Add(strSource.Substring(intStart, intIndex - intStart));
					
					intCount++;

					intIndex = intIndex + intSeparatorLength;

					intStart = intIndex;
					
					continue;
				}
				else
				{
					intIndex++;
				}
			}

			// Text after the last separator is added as a final segment when it is non-empty.
			if(intStart < intSourceLength)
			{
				arrResult.Add(strSource.Substring(intStart, intSourceLength - intStart));
			}

            // Empty segments from leading, trailing or adjacent separators are removed, and i--
            // makes the loop recheck the element that shifted into the removed slot. For example,
            // "a,,b," with "," collects "a", "", "b" and keeps "a", "b".
            for (int i = 0; i < arrResult.Count; i++)
            {
                if (arrResult[i].Length == 0)
                {
                    arrResult.RemoveAt(i);
                    i--;
                }
            }
		}

		/// <summary>
		/// 按双字节字符截取字符串
		/// </summary>
		/// <param name="strString">待操作的字符串</param>
		/// <param name="intMaxLength">最大长度</param>
		/// <returns>结果字符串</returns>
		private string LeftStrDBCcaseCore(string strString, int intMaxLength)
		{
			//待截取的字符串长度
			int intCurrentLength = strString.Length;

			//循环变量
			int intIndex = 0;

			//根据最大值作循环
			for(; intIndex < intMaxLength; intIndex++)
			{
				//如果当前循环下标大于等于字符串长度
				if(intIndex >= intCurrentLength)
				{
					break;
				}

				// Each character above code 255 counts as double width by lowering the limit,
				// which also shortens the loop.
				if(strString[intIndex] > 255)
				{
					intMaxLength--;
				}
			}

			// The limit never drops below the characters already scanned. For example, "中文ab" with
			// 4 drops the limit to 2, the loop stops at 2, and the result is "中文"; "ab中d" with 3
			// drops the limit to 2 while the index is 3, so "ab中" is returned.
			if(intMaxLength < intIndex)
			{
				intMaxLength = intIndex;
			}
			else if(intMaxLength > intCurrentLength)
			{
				// A limit beyond the string's length is cut to that length, so "ab" with 5 returns
				// "ab".
				intMaxLength = intCurrentLength;
			}

			return strString.Substring(0, intMaxLength);
		}

		/// <summary>
		/// 文本值转化为HTML值
		/// </summary>
		/// <param name="strString">字符串</param>
		/// <returns></returns>
		private string GetHtmlFromTextCore(string strString)
		{
			string strReturn = strString;

			// '[[' and ']]' are turned into angle brackets first, so the later steps encode them
			// like any other '<' or '>'.
			strReturn = strReturn.Replace("[[", "<");
			strReturn = strReturn.Replace("]]", ">");
			// Ampersands are replaced before the quote and bracket steps so that the '&' those
			// steps insert is not encoded again.
			strReturn = strReturn.Replace("&", "&amp;");
			strReturn = strReturn.Replace("'", "''");
			strReturn = strReturn.Replace("\"", "&quot;");
			strReturn = strReturn.Replace("<", "&lt");
			strReturn = strReturn.Replace(">", "&gt");
			// The CR LF pair is handled before lone carriage returns and line feeds, so each such
			// line break becomes one <br> rather than two.
			strReturn = strReturn.Replace("\r\n", "<br>");
			strReturn = strReturn.Replace(ChrCore(13), "<br>");
			strReturn = strReturn.Replace("\n", "<br>");
			// ChrCore(32) is the space character, so spaces become &nbsp; and runs of spaces keep
			// their width in HTML.
			strReturn = strReturn.Replace(ChrCore(32), "&nbsp;");
			strReturn = strReturn.Replace(" ", "&nbsp;");

			return strReturn;
		}

		/// <summary>
		/// 替换隐视危险字符
		/// </summary>
		/// <param name="strValue"></param>
		/// <returns></returns>
		private string GetSecureInputValueCore(string strValue)
		{
			string strReturn = strValue;

			// Quote, comma and parentheses are swapped for full-width or typographic look-alikes,
			// so the text stays readable but no longer holds these ASCII characters.
			strReturn = strReturn.Replace("'", "’");
			strReturn = strReturn.Replace(",", "，");
			strReturn = strReturn.Replace("\"", "”");
			strReturn = strReturn.Replace("(", "（");
			strReturn = strReturn.Replace(")", "）");

			return strReturn;
		}

		/// <summary>
		/// Each public method below forwards its arguments unchanged to the matching private Core
		/// method and returns its result.
		/// </summary>
		public string Chr(int intAsciiNumber)
		{
			return this.ChrCore(intAsciiNumber);
		}

		public int Asc(string strChar)
		{
			return this.AscCore(strChar);
		}

		public string DecToBin(int intDec)
		{
			return this.DecToBinCore(intDec);
		}

		public string DecToOtc(int intDec)
		{
			return this.DecToOtcCore(intDec);
		}

		public string DecToHex(int intDec)
		{
			return this.DecToHexCore(intDec);
		}

		public int BinToDec(string strBin)
		{
			return this.BinToDecCore(strBin);
		}

		public int OtcToDec(string strOtc)
		{
			return this.OtcToDecCore(strOtc);
		}

		public int HexToDec(string strHex)
		{
			return this.HexToDecCore(strHex);
		}

		public int GetSignPosition(string strSource, string strSign, int intCountPosition)
		{
			return this.GetSignPositionCore(strSource, strSign, intCountPosition);
		}

		/// <summary>
		/// The list passed by reference is cleared and refilled in place, so it must already exist.
		/// </summary>
		public void GetSignPositionList(string strSource, string strSign, ref List<int> arrResult)
		{
			this.GetSignPositionListCore(strSource, strSign, ref arrResult);
		}

		public int GetSignCount(string strSource, string strSign)
		{
			return this.GetSignCountCore(strSource, strSign);
		}

		public string InverseString(string strSource)
		{
			return this.InverseStringCore(strSource);
		}

		public int GetRandomInteger(int intMinInteger, int intMaxInteger)
		{
			return this.GetRandomIntegerCore(intMinInteger, intMaxInteger);
		}

		public string GetRandomNumericString(int intLength)
		{
			return this.GetRandomNumericStringCore(intLength);
		}

		public string GetRandomEnglishLetterString(int intLength)
		{
			return this.GetRandomEnglishLetterStringCore(intLength);
		}

		public string GetRandomHtmlColorString()
		{
			return this.GetRandomHtmlColorStringCore();
		}

		public string GetRandomString(int intLength)
		{
			return this.GetRandomStringCore(intLength);
		}

		public string LeftStr(string strSource, int intLength)
		{
			return this.LeftStrCore(strSource, intLength);
		}

		public string LeftStr(string strSource, string strSubStr)
		{
			return this.LeftStrCore(strSource, strSubStr);
		}

		public string MidStr(string strSource, string strBeginSubStr, string strEndSubStr)
		{
			return this.MidStrCore(strSource, strBeginSubStr, strEndSubStr);
		}

		public string RightStr(string strSource, int intLength)
		{
			return this.RightStrCore(strSource, intLength);
		}

		public string RightStr(string strSource, string strSubStr)
		{
			return this.RightStrCore(strSource, strSubStr);
		}

		public string RemoveLeftStr(string strSource, int intLength)
		{
			return this.RemoveLeftStrCore(strSource, intLength);
		}

		public string RemoveLeftStr(string strSource, string strSubStr)
		{
			return this.RemoveLeftStrCore(strSource, strSubStr);
		}

		public string RemoveRightStr(string strSource, int intLength)
		{
			return this.RemoveRightStrCore(strSource, intLength);
		}

		public string RemoveRightStr(string strSource, string strSubStr)
		{
			return this.RemoveRightStrCore(strSource, strSubStr);
		}

		public void SplitString(string strSource, string strSeparator, ref List<string> arrResult)
		{
			this.SplitStringCore(strSource, strSeparator, ref arrResult);
		}

		public string LeftStrDBCcase(string strString, int intMaxLength)
		{
			return this.LeftStrDBCcaseCore(strString, intMaxLength);
		}

		public string GetHtmlFromText(string strString)
		{
			return this.GetHtmlFromTextCore(strString);
		}

		public string GetSecureInputValue(string strValue)
		{
			return this.GetSecureInputValueCore(strValue);
		}
	}
}
