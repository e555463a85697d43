/*
 * Moves text between the Windows clipboard and the program. Clipboard text can be read as a
 * comma-separated table, and plain text can be read or written on a separate STA thread.
 * CommentAttrib keeps a comment string as a list of tokens split on slashes, backslashes, commas
 * and spaces. It supports lookup, adding and removing tokens, and joins them back with
 * CommentDelimeter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace WeldeNorHelper
{
    static public class ClipBoardHelper 
    {
        #region Clipboard
           /// <summary>
           /// Line one gives the column names, split on every comma with no quote handling. Lines
           /// end at "\r\n" or "\n"; a closing line ending adds no row. With no clipboard text,
           /// the table has no columns.
           /// </summary>
           public static DataTable GetClipBoardDataAsTable()
        {
            DataTable myDt = new DataTable("CSV Table");

            // This runs on the caller's own thread, so that thread must be STA for the clipboard
            // to be read.
            if (System.Windows.Clipboard.ContainsText())
            {
                // Only one line break at the very end is removed before splitting, so a blank line
                // in the middle still becomes a row, with empty cells.
                string[] strClipboardRows = Regex.Split(Regex.Replace(System.Windows.Clipboard.GetText(), @"\r?\n\z", ""), @"\r?\n");

                int iRowCount = 0;
                int iColCount = 0;

                foreach (string strRow in strClipboardRows)
                {
                    iRowCount = iRowCount + 1;

                    if (iRowCount == 1) // add collumns to table
                    {
                        foreach (string strCol in strRow.Split(','))
                        {
                            // A repeated header name makes Columns.Add throw
                            // DuplicateNameException.
                            myDt.Columns.Add(strCol);
                            iColCount++;
                        }
                    }
                    else
                    {
                        // Splits only on commas followed by an even number of double quotes, so
                        // quoted commas stay inside a cell. For example, a,"b,c",d gives a, "b,c"
                        // and d, with the quotes kept.
                        string[] splitData = Regex.Split(strRow, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

                        DataRow drow = myDt.NewRow();

                        // Cells past the header's column count are dropped; a short row leaves its
                        // remaining columns DBNull.
                        for (int i = 0; i < iColCount && i < splitData.Length; i++)
                        {
                            drow[i] = splitData[i];
                        }

                        myDt.Rows.Add(drow);
                    }
                }
            }
            return myDt;
        }

        public static void CopyMessageToClipboard(string s)
        {
            // The clipboard needs an STA thread, and Join blocks until the copy is done. Any
            // failure is swallowed, so the clipboard may be left cleared but empty.
            var thread = new Thread(() =>
            {
                try
                {
                    System.Windows.Clipboard.Clear();
                    System.Windows.Clipboard.SetText(s);
                }
                catch (Exception)
                {
                }
            });
    
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
         }
        public static string GetTextFromClipboard()
        {
            string s = "";

            // The worker thread writes s, and it is read only after Join. It stays empty if there
            // is no text or the read fails.
            var thread = new Thread(() =>
            {
                try
                {
                    s = System.Windows.Clipboard.GetText();
                }
                catch (Exception)
                {
                }
            });

            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return s;
        }
        #endregion
    }
    public class CommentAttrib : IEnumerable<string>
    {
        /// <summary>
        /// Shared by every instance, so changing it changes the output of every ToString() call.
        /// </summary>
        public static string CommentDelimeter = "/";

        List<string> listComment;
        public CommentAttrib(string comment)
        {
            if (!string.IsNullOrEmpty(comment))
            {
                // Adjacent separators give empty tokens: "A, B" becomes A, an empty string and B,
                // which ToString joins back as A//B.
                listComment = comment.Split(new char[] { '/', '\\', ',', ' ' }).ToList();
            }
            else
            {
                listComment = new List<string>();
            }

        }
        public bool HasString(string find,bool bCaseSensitive=false)
        {
            // Both sides are uppercased when the match is case-insensitive, so a null find then
            // throws.
            string name = bCaseSensitive == true ? find : find.ToUpper();
            bool bFound = false;
            List<string> ret;
            if (bCaseSensitive)
                ret = listComment.Where(x => x == name).ToList();
            else
                ret = listComment.Where(x => x.ToUpper() == name).ToList();
            

            if (ret.Count > 0)
            { bFound = true;  }
            else
            {  bFound = false;  }
            
            return bFound;
        }

        public void Add(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                listComment.Add(s);
            }
        }

        public IEnumerator<string> GetEnumerator()
        {
            foreach (string item in listComment)
            {
                yield return item;
            }
        }

        public void Remove(string s)
        {
            if (!s.ISNullOrEmpty())
            {
                // List.Remove drops only the first equal token.
                listComment.Remove(s);
            }
        }

        public void ClearAll()
        {
            listComment.Clear();
        }

        public override string ToString()
        {
            return ToString(CommentDelimeter);
        }

        public string ToString(string seperator)
        {
            if (listComment.Count > 0)
            {
                return string.Join(seperator, listComment);
            }
            else
            {
                return "";
            }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (string item in listComment)
            {
                yield return item;
            }
        }
    }
}
