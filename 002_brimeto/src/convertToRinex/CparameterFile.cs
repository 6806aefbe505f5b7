using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace brimeto.convertToRinex
{
    /// <summary>
    /// This class stores the paramter name, paramter type, description and a default value.
    /// </summary>
    public class Cparameter
    {
        /// <summary>
        /// All of the possible types of a particular parameter.
        /// </summary>
        public enum paramT { typeBool, typeInt, typeDbl, typeStr, typeIntVector, typeDblVector }
        private string _description;
        private string _name;
        private bool _required;
        private paramT _type;
        private object _value;

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public Cparameter(Cparameter _param)
        {
            _name = _param.name;
            _required = _param.required;
            _type = _param.type;
            _description = _param.description;
            // The value starts as a plain object, not null; the typed getters would fail to cast
            // it if it were never assigned.
            _value = new object();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// 
        /// <param name="_parameter"> parameter name </param> 
        /// <param name="_required"> whether or not the parameter is required </param> 
        /// <param name="_type"> type of acceptable values </param> 
        /// <param name="_description"> text description of parameter </param> 
        public Cparameter(string _parameter, bool _required, paramT _type, string _description)
        {
            _name = _parameter;
            this._required = _required;
            this._type = _type;
            this._description = _description;
            _value = new object();
        }

        /// <summary>
        /// Returns the ASCII description of a given parameter.
        /// </summary>
        public string description
        {
            get { return _description; }
        }

        /// <summary>
        /// Returns the name of the parameter.
        /// </summary>
        public string name
        {
            get { return _name; }
        }

        /// <summary>
        /// Returns whether or not the parameter is required.
        /// </summary>
        public bool required
        {
            get { return _required; }
        }

        /// <summary>
        /// Returns the type of the parameter.
        /// </summary>
        public paramT type
        {
            get { return _type; }
        }

        /// <summary>
        /// Returns the value of a given parameter.
        /// </summary>
        public object value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    /// <summary>
    /// This class loads in the parameter file.
    /// </summary>
    public class CparameterFile
    {
        /// <summary>
        /// Every error message is looked up through it.
        /// </summary>
        public static System.Resources.ResourceManager m_LocRM = new System.Resources.ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", System.Reflection.Assembly.GetExecutingAssembly()); // external data manager

        /// <summary>
        /// The beginning of a comment.
        /// </summary>
        public const char commentChar = '#';

        /// <summary>
        /// Assignment Delimeter.
        /// </summary>
        public const char delimeterChar = '=';

        /// <summary>
        /// A "dictionary" for valid parameters.
        /// </summary>
        private Dictionary<string, Cparameter> parameterDictionary;


        /// <summary>
        /// Vector elements may be separated by comma, tab or space.
        /// </summary>
        public readonly static char[] vecDelimeters = { ',', '\t', ' ' };

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// 
        /// <param name="paramFileName"> Parameter File Name </param> 
        /// <param name="paramDict">
        /// The "dictionary" of legal parameters to be used as a reference.
        /// </param>
        public CparameterFile(string paramFileName, Dictionary<string, Cparameter> paramDict)
        {
            // Holds only the parameters actually found in the file, keyed by name.
            parameterDictionary = new Dictionary<string, Cparameter>();
            int lineNumber = 0;

            try
            {
                using (StreamReader sr = new StreamReader(paramFileName))
                {
                    string line;

                    // main loop
                    while ((line = sr.ReadLine()) != null)
                    {
                        lineNumber++;
                        //comments are removed
                        int commentIndex = line.IndexOf(commentChar);
                        if (commentIndex != -1)
                        {
                            // Everything from the first '#' is dropped before looking for '=', so
                            // a '#' inside a value truncates that value.
                            line = line.Remove(commentIndex);
                        }
                        // Lines without '=' (blank lines, comment-only lines) are skipped without
                        // error; the name is everything before the first '=', and the value may
                        // itself contain further '=' characters.
                        int delimeterIndex = line.IndexOf(delimeterChar);
                        if (delimeterIndex != -1)
                        {
                            string paramName = line.Substring(0, delimeterIndex).Trim();
                            string paramValue = line.Substring(delimeterIndex + 1).Trim();

                            // Only names present in paramDict are kept, and only the first
                            // occurrence of a name counts; a later line with the same name is
                            // silently ignored rather than overwriting it.
                            if (paramDict.ContainsKey(paramName) &&
                                !(parameterDictionary.ContainsKey(paramName)))
                            {
                                // A copy is stored so the reference entry in paramDict keeps no
                                // value; each file object holds its own Cparameter instances.
                                Cparameter param = new Cparameter(paramDict[paramName]);
                                switch (param.type)
                                {
                                    case Cparameter.paramT.typeBool:
                                        // Only the single letter T (either case) gives true; every
                                        // other value, including "TRUE", "yes" or an empty value,
                                        // gives false without raising an error.
                                        paramValue = paramValue.ToUpper();
                                        param.value = (paramValue.Equals("T")) ? true : false;
                                        break;
                                    case Cparameter.paramT.typeInt:
                                        param.value = Convert.ToInt32(paramValue);
                                        break;
                                    case Cparameter.paramT.typeDbl:
                                        param.value = Convert.ToDouble(paramValue);
                                        break;
                                    case Cparameter.paramT.typeStr:
                                        param.value = paramValue;
                                        break;
                                    case Cparameter.paramT.typeIntVector:
                                        int[] pvArrI = new int[3];
                                        // Empty elements from consecutive delimiters are dropped,
                                        // so "1, 2, 3" splits into three pieces.
                                        string[] paramElementsI = paramValue.Split(vecDelimeters, StringSplitOptions.RemoveEmptyEntries);
                                        // Fewer than three pieces is rejected, but extra pieces
                                        // beyond the third are ignored, so "1,2,3,4" loads as
                                        // {1,2,3}.
                                        if (paramElementsI.Length < 3)
                                        {
                                            throw new Exception(m_LocRM.GetString("badVectorInput"));
                                        }
                                        pvArrI[0] = Convert.ToInt32(paramElementsI[0]);
                                        pvArrI[1] = Convert.ToInt32(paramElementsI[1]);
                                        pvArrI[2] = Convert.ToInt32(paramElementsI[2]);
                                        param.value = pvArrI;
                                        break;

                                    case Cparameter.paramT.typeDblVector:
                                        double[] pvArrD = new double[3];
                                        string[] paramElementsD = paramValue.Split(vecDelimeters, StringSplitOptions.RemoveEmptyEntries);
                                        if (paramElementsD.Length < 3)
                                        {
                                            throw new Exception(m_LocRM.GetString("badVectorInput"));
                                        }
                                        pvArrD[0] = Convert.ToDouble(paramElementsD[0]);
                                        pvArrD[1] = Convert.ToDouble(paramElementsD[1]);
                                        pvArrD[2] = Convert.ToDouble(paramElementsD[2]);
                                        param.value = pvArrD;
                                        break;
                                }
                                parameterDictionary.Add(param.name, param);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the read loop, including missing file, bad number format
                // and short vectors, is rewrapped here with the file name and the current line
                // count; the original exception is kept as the inner exception. lineNumber is 0 if
                // the file could not be opened.
                throw new Exception(m_LocRM.GetString("parameterFileError") + paramFileName +
                    m_LocRM.GetString("onLine") + lineNumber.ToString(), ex);
            }
        }

        /// <summary>
        /// Returns a specific bool parameter, if it is set.
        /// </summary>
        /// 
        /// <param name="param"> Parameter name </param> 
        /// 
        /// <returns>
        /// Possible exceptions:
        /// "Parameter (PARAM NAME) was not set."
        /// </returns>
        public bool getBool(string param)
        {
            if (!(parameterDictionary.ContainsKey(param)))
            {
                // Thrown only when the name was never loaded from the file; a loaded value of the
                // wrong type instead fails with an invalid cast below.
                throw new Exception("param" + param + m_LocRM.GetString("notSet"));
            }
            // The cast requires the parameter to have been declared typeBool in the reference
            // dictionary.
            return (bool)(parameterDictionary[param].value);
        }

        /// <summary>
        /// Returns a specific double parameter (of parameter name param), if it is set.
        /// </summary>
        /// 
        /// <param name="param"> Parameter name </param> 
        /// 
        /// <returns>
        /// Possible exceptions:
        /// "Parameter (PARAM NAME) was not set."
        /// </returns>
        public double getDbl(string param)
        {
            if (!(parameterDictionary.ContainsKey(param)))
            {
                throw new Exception("param" + param + m_LocRM.GetString("notSet"));
            }
            return (double)(parameterDictionary[param].value);
        }

        /// <summary>
        /// Returns a specific double-vector parameter, if it is set.
        /// </summary>
        /// 
        /// <param name="param"> Parameter name </param> 
        /// 
        /// <returns>
        /// Possible exceptions:
        /// "Parameter (PARAM NAME) was not set."
        /// </returns>
        public double[] getDblVector(string param)
        {
            if (!(parameterDictionary.ContainsKey(param)))
            {
                throw new Exception("param" + param + m_LocRM.GetString("notSet"));
            }
            return (double[])(parameterDictionary[param].value);
        }

        /// <summary>
        /// Returns a specific Int parameter, if it is set.
        /// </summary>
        /// 
        /// <param name="param"> Parameter name </param> 
        /// 
        /// <returns>
        /// Possible exceptions:
        /// "Parameter (PARAM NAME) was not set."
        /// </returns>
        public int getInt(string param)
        {
            if (!(parameterDictionary.ContainsKey(param)))
            {
                throw new Exception("param" + param + m_LocRM.GetString("notSet"));
            }
            return (int)(parameterDictionary[param].value);
        }

        /// <summary>
        /// Returns a specific Int-Vector Parameter, if it is set.
        /// </summary>
        /// 
        /// <param name="param"> Parameter name </param> 
        /// <returns>
        /// Possible exceptions:
        /// "Parameter (PARAM NAME) was not set."
        /// </returns>
        public int[] getIntVector(string param)
        {
            if (!(parameterDictionary.ContainsKey(param)))
            {
                throw new Exception("param" + param + m_LocRM.GetString("notSet"));
            }
            return (int[])(parameterDictionary[param].value);
        }

        /// <summary>
        /// Returns the represetantation of a parameter in memory.
        /// </summary>
        /// 
        /// <param name="param"> The Parameter's Name </param> 
        public Cparameter getParam(string param)
        {
            // Unlike the typed getters, a missing name returns null rather than throwing.
            if (!(parameterDictionary.ContainsKey(param)))
            {
                return null;
            }
            return parameterDictionary[param];
        }

        /// <summary>
        /// Returns a specific String parameter, if it is set.
        /// </summary>
        /// 
        /// <param name="param"> Parameter name </param> 
        /// 
        /// <returns>
        /// Possible exceptions:
        /// "Parameter (PARAM NAME) was not set."
        /// </returns>
        public string getStr(string param)
        {
            if (!(parameterDictionary.ContainsKey(param)))
            {
                throw new Exception("param" + param + m_LocRM.GetString("notSet"));
            }
            return (string)(parameterDictionary[param].value);
        }

        /// <summary>
        /// Reports if a parameter has been set.
        /// </summary>
        /// 
        /// <param name="param"> Name</param> 
        /// 
        /// <returns>
        /// If it is set or not.
        /// </returns>
        public bool haveParam(string param)
        {
            return parameterDictionary.ContainsKey(param);
        }

        /// <summary>
        /// Provides genric read-only access to the parameter 'dictionary'.
        /// </summary>
        public Dictionary<string, Cparameter> parameters
        {
            // This is the live internal dictionary, so callers can add or remove entries and
            // affect later lookups.
            get { return parameterDictionary; }
        }
    }
}
