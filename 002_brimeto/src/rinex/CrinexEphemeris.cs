using brimeto.file;
using System;
using System.Globalization;

namespace brimeto.rinex
{
  public abstract class CrinexEphemeris
  {
    public abstract bool loadRecord(CdatRecord datRecord);

    protected static NumberFormatInfo m_provider = new NumberFormatInfo();

    public static string fortranDFormat(double value, int fieldWidth, int decimalPlaces)
    {
      double absolute_value = 0;
      int exponent = 0;
      char postfix = '+';
      string format;

      // Keep room for the decimals plus seven more characters.
      if (fieldWidth < decimalPlaces + 7)
      {
        fieldWidth = decimalPlaces + 7;
      }

      // Determine exponent
      if (0 != value)
      {
        exponent = (int)Math.Log10(Math.Abs(value));
        absolute_value = value / Math.Pow(10, exponent);
        // Log10 truncates toward zero, so the quotient can still be 1 or more; raise the exponent
        // until the mantissa is below one. For example, 123 gives exponent 2 and 1.23, then 3 and
        // 0.123.
        while (Math.Abs(absolute_value) >= 1)
        {
          exponent++;
          absolute_value = value / Math.Pow(10, exponent);
        }
        // The exponent sign goes into the postfix and its magnitude is printed as two digits.
        if (exponent < 0)
        {
          exponent = -exponent;
          postfix = '-';
        }
      }

      // Format number
      format = string.Format(m_provider, "{{0,{0}:F{1}}}D{{1}}{{2:D2}}", fieldWidth - 4, decimalPlaces);

      return string.Format(m_provider, format, absolute_value, postfix, exponent);
    }

    /// <summary>
    /// The index of the first accuracy in metres of the table that covers the given metres; more
    /// than the table's last gives its last index.
    /// </summary>
    protected static double accuracyIndex(double[] table, double meters)
    {
      for (int i = 0; i < table.Length; i++)
        if (meters <= table[i])
          return i;
      return table.Length - 1;
    }
  }
}
