/*
 * Holds string key/value settings read from and written back to a single text of the form
 * "key:value | key:value". The typed Add overloads store their values as text through
 * UpdateParameter, which inserts or overwrites. The typed getters read that text back and return 0
 * or false when the key is absent or the text does not parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GCE = WeldeNor;
namespace WeldeNorHelper
{
    public class PartMachineParameters
    {
        protected Dictionary<string, string> paramms = new Dictionary<string, string>();

        public PartMachineParameters() {}

        public PartMachineParameters(string Parameterslist)
            :this()
        {
            paramms = ParseParameters(Parameterslist);
        }

        /// <summary>
        /// Takes the other instance's dictionary itself, so both objects share one set of entries
        /// and an update through either one is seen by the other.
        /// </summary>
        public PartMachineParameters(PartMachineParameters pm)
        {
            paramms = pm.paramms;
        }

        /// <summary>
        /// Splits on '|', then each piece on ':'. Only pieces with exactly one colon are kept, and
        /// they are trimmed, so " Speed : 3 | Mode:A | x:y:z" yields Speed=3 and Mode=A. A repeated
        /// key makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, string> ParseParameters(string s)
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            string[] parameters = s.Split(new char[] { '|' });
            if (parameters.Count() > 0)
            {
                foreach (string p in parameters)
                {
                    string[] kv = p.Trim().Split(new char[] { ':' });
                    if (kv.Count() == 2)
                    {
                        results.Add(kv[0].Trim(), kv[1].Trim());
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Produces the text that ParseParameters reads back; keys or values that contain ':' or
        /// '|' would not survive that round trip.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (var pair in paramms)
            {
                if (first) { first = false; } else { sb.Append(" | "); }
                sb.AppendFormat("{0}:{1}", pair.Key.Trim(), pair.Value.Trim());
            }
            return sb.ToString();
        }

        public void AddParameter(string key, string value)
        {
            UpdateParameter(key, value);
        }

        /// <summary>
        /// Both ToString here and the later Double.TryParse use the current culture, so the text
        /// reads back correctly on the same culture.
        /// </summary>
        public void AddParameter(string key, double value)
        {
            UpdateParameter(key, value.ToString());
        }

        public void AddParameter(string key, int value)
        {
            UpdateParameter(key, value.ToString());
        }

        public void AddParameter(string key, bool value)
        {
            UpdateParameter(key, value.ToString());
        }

        public void RemoveParameter(string key)
        {
            paramms.Remove(key);
        }

        public void UpdateParameter(string key, string value)
        {
            if (paramms.ContainsKey(key))
            {
                paramms[key] = value;
            }
            else
            {
                paramms.Add(key, value);
            }
        }

        /// <summary>
        /// A missing key returns an empty string, which every typed getter below turns into its
        /// zero value.
        /// </summary>
        public string GetParameter(string key)
        {
            if (!paramms.ContainsKey(key)) return "";
            return paramms[key];
        }

        public double GetParameterAsDouble(string key)
        {
            string val = GetParameter(key);
            double v = 0.0;
            if (!Double.TryParse(val, out v))
            {
                return 0.0;
            }
            return v;
        }

        public int GetParameterAsInt(string key)
        {
            string val = GetParameter(key);
            int v = 0;
            if (!int.TryParse(val, out v))
            {
                return 0;
            }
            return v;
        }

        /// <summary>
        /// bool.TryParse ignores case, so the "True" or "False" written by the bool overload reads
        /// back, and so does "true".
        /// </summary>
        public bool GetParameterAsBool(string key)
        {
            string val = GetParameter(key);
            bool v = false;
            if (!bool.TryParse(val, out v))
            {
                return false;
            }
            return v;
        }

    }
}
