namespace brimeto.convertToRinex {
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>The program's start: the command line, the parameter file, then the work</summary>
    public static class Cprogram {
        [STAThread]
        public static int Main(string[] args) {
            CcommandLine commandLine = new CcommandLine(args);
            if (commandLine.parameterFile != string.Empty) {
                try {
                    loadParameterFile(commandLine.parameterFile);
                } catch (Exception ex) {
                    Console.Error.WriteLine(ex.Message);
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>Sets the settings of this run from a parameter file; its legal names are the
        /// properties of the settings class, each typed as its property</summary>
        public static void loadParameterFile(string fileName) {
            Dictionary<string, Cparameter> legal = new Dictionary<string, Cparameter>();
            PropertyInfo[] settings = typeof(convertToRinex).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            foreach (PropertyInfo setting in settings) {
                Type type = setting.PropertyType;
                Cparameter.paramT paramType = type == typeof(bool) ? Cparameter.paramT.typeBool
                    : type == typeof(string) ? Cparameter.paramT.typeStr
                    : type == typeof(double) ? Cparameter.paramT.typeDbl : Cparameter.paramT.typeInt;
                legal.Add(setting.Name, new Cparameter(setting.Name, false, paramType, setting.Name));
            }
            CparameterFile parameterFile = new CparameterFile(fileName, legal);
            foreach (Cparameter parameter in parameterFile.parameters.Values) {
                Type type = typeof(convertToRinex).GetProperty(parameter.name).PropertyType;
                convertToRinex.Default[parameter.name] = Convert.ChangeType(parameter.value, type);
            }
        }
    }
}
