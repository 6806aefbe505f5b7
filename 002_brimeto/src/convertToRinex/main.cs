namespace brimeto.convertToRinex {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using brimeto.file;
    using brimeto.rinex;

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
            if (commandLine.fileNames.Count > 0) {
                applySettings();
                return convertFiles(commandLine.fileNames);
            }
            System.Windows.Forms.Application.Run(new convert2Rinex());
            return 0;
        }

        /// <summary>Puts the settings of this run onto the conversion defaults where these have
        /// the same option</summary>
        public static void applySettings() {
            CfileConversionInfo defaults = CrinexConverter.fileConversionDefaults;
            convertToRinex settings = convertToRinex.Default;
            defaults.agency = settings.Agency;
            defaults.observer = settings.Observer;
            defaults.runBy = settings.RunBy;
            defaults.logSNR = settings.LogSNR;
            defaults.logDoppler = settings.LogL1Doppler;
            defaults.logClockOffset = settings.LogClockOffset;
            defaults.antInitiallyMoving = settings.AntennaInMotion;
            defaults.truncateMarkerNames = settings.TruncateMarkerNames;
            defaults.suppressMarkerNumberRecs = settings.SuppressMarkerNumberRecs;
            defaults.suppressKinematicRecs = settings.SuppressKinematicRecs;
            defaults.outFileVersion = (CfileConversionInfo.verTypeT)settings.OutFileVersion;
        }

        /// <summary>Converts each file as the window does: its settings from the defaults, the
        /// scan, then the conversion. Messages go to the console; a file that fails is reported
        /// and the others still convert. Returns 0 when every file converted, else 1</summary>
        public static int convertFiles(List<string> fileNames) {
            int failed = 0;
            CrinexConverter.warningReport = delegate(string text, string caption) {
                Console.Error.WriteLine(caption + ": " + text);
            };
            CrinexConverter converter = new CrinexConverter(Console.Write, null);
            foreach (string fileName in fileNames) {
                try {
                    CfileConversionInfo info = CrinexConverter.fileConversionInfo(Path.GetFullPath(fileName));
                    CfileStatus status = converter.scanFile(info);
                    if (status == null) {
                        failed++;
                        continue;
                    }
                    converter.convert(info, status);
                } catch (Exception ex) {
                    Console.Error.WriteLine(fileName + ": " + ex.Message);
                    failed++;
                }
            }
            return failed == 0 ? 0 : 1;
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
