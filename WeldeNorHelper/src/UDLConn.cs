/*
 * Reads a connection string out of a UDL-style text file when the given path exists. Otherwise
 * ConnectionString stays null and HasConnectionString is false.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace WeldeNorHelper
{
    public class UDLConn
    {

        public UDLConn(string path)
        {
            if (File.Exists(path))
            {
                ExtractConnectionString(new FileInfo(path));
            }
        }

        public string ConnectionString { get; private set; }

        /// <summary>
        /// Skips blank lines and lines starting with "[" or ";". A line that mentions PROVIDER or
        /// DATA SOURCE in any case is split on ";", and every segment containing PROVIDER is
        /// dropped. "Provider=P;Data Source=S;User ID=U" becomes "Data Source=S;User ID=U". A later
        /// matching line replaces an earlier result.
        /// </summary>
        private void ExtractConnectionString(FileInfo udlFile)
        {

            using (StreamReader sr = new StreamReader(udlFile.FullName))
            if (sr != null)
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    if (!string.IsNullOrEmpty(line))
                    {
                        if ((line.StartsWith("[") || line.StartsWith(";"))) // this is a description of the file or the uldfile data type
                            continue;

                        if (line.ToUpper().Contains("PROVIDER") || line.ToUpper().Contains("DATA SOURCE"))
                        {
                            var cs = line.Trim().Split(new char[] { ';' });
                            var csList = new List<string>();
                            foreach (var s in cs)
                            {
                                if (!s.ToUpper().Contains("PROVIDER"))
                                {
                                    csList.Add(s);
                                }
                            }
                            // A line that holds only a provider segment leaves any earlier result
                            // unchanged.
                            if (csList.Count > 0)
                            {
                                ConnectionString = string.Join(";", csList);
                            }
                        }
                    }
                }
            }
        }

        public bool HasConnectionString { get { return !string.IsNullOrEmpty(ConnectionString); } }


    }
}
