namespace brimeto.convertToRinex {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>A class to parse command line switches and parameters</summary>
    public class CcommandLine {
        /// <summary>A list of parameters (non-switches)</summary>
        private List<string> m_parameters = new List<string>();

        /// <summary>The parameter file specified by the "@" character</summary>
        private string m_parameterFile = string.Empty;

        /// <summary>A list of switches</summary>
        private Dictionary<string, string> m_switches = new Dictionary<string, string>();

        /// <summary>Characters identifying a switch ('-') or the parameter file ('@')</summary>
        private static readonly char[] m_trim = new char[] { '-', '@' };

        /// <summary>Parses the command line switches and parameters</summary>
        /// <param name="args">The command line</param>
        public CcommandLine(string[] args)
            : base() {
            //// identify the parameter file, switches and parameters
            for (int i = 0; i < args.Length; i++) {
                string sFirst = args[i][0].ToString();
                if (sFirst.IndexOfAny(m_trim) == -1) {
                    this.m_parameters.Add(args[i]);
                } else if (sFirst.IndexOf('@') != -1) {
                    this.m_parameterFile = args[i].Substring(1);
                } else {
                    // The switch name is the argument minus its first character, cut to at most
                    // two characters; for example "-ver" becomes "ve".
                    string sSw = args[i].Substring(1);
                    if (sSw.Length > 2) {
                        sSw = sSw.Remove(2);
                    }
                    // Dictionary.Add throws if the same two-character name appears twice, so
                    // "-ver" and "-verbose" cannot both be given.
                    this.m_switches.Add(sSw, string.Empty);
                    if (i + 1 < args.Length) {
                        // The next argument becomes this switch's value only if it would otherwise
                        // count as a parameter; it is then consumed so it is not added to the file
                        // names.
                        if (args[i + 1][0].ToString().IndexOfAny(m_trim) == -1) {
                            this.m_switches[sSw] = args[i + 1];
                            i++;
                        }
                    }
                }
            }
        }

        public double getSwitchDouble(string switchChar) {
            if (m_switches.ContainsKey(switchChar)) {
                return Convert.ToDouble(m_switches[switchChar]);
            }
            // double.MinValue marks a switch that was not given.
            return double.MinValue;
        }

        public int getSwitchInt(string switchChar) {
            if (m_switches.ContainsKey(switchChar)) {
                return Convert.ToInt32(m_switches[switchChar]);
            }
            // int.MinValue marks a switch that was not given.
            return int.MinValue;
        }

        public List<string> fileNames {
            get {
                // Returns the internal list itself, so callers' changes affect this object.
                return this.m_parameters;
            }
        }

        public string parameterFile {
            get {
                return this.m_parameterFile;
            }
        }

        public string getSwitchString(string switchChar) {
            if (this.m_switches.ContainsKey(switchChar)) {
                return this.m_switches[switchChar];
            }
            return string.Empty;
        }

        public bool switchExists(string switchChar) {
            return this.m_switches.ContainsKey(switchChar);
        }
    }
}
