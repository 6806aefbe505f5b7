/*
 * Writes Galileo navigation files in RINEX format, producing either a 2.x or a 3.02 header
 * depending on the format version that was loaded. The constructor builds a table of header labels
 * indexed by recType. loadStatusInfo copies ionospheric and time-correction parameters from a file
 * status, derives leap seconds from the start time, and then loads the format version and run-by
 * name. writeHeaderImage builds the header records from those fields the first time it is called
 * and writes them to the output stream, after which writeEphemEpoch appends each epoch as text.
 * Status and conversion info must therefore be loaded before the header is first written.
 */
namespace brimeto.rinex
{
  using System;

  using brimeto.@file;
  using brimeto.datetime;

  public class CgalileoNavFile : CrinexFile
  {
    /// <summary> number of existing instances of CgalileoNavFile </summary>
    private static uint s_filesCount;
    /// <summary> number of existing instances of CgalileoNavFile </summary>
    public static uint filesCount
    {
      get { return s_filesCount; }
      set { s_filesCount = value; }
    }

    /// <summary>
    /// Three ionospheric coefficients, written only in the 3.x ION ALPHA record.
    /// </summary>
    double m_ai0;
    double m_ai1;
    double m_ai2;
    /// <summary>
    /// Time-correction terms written with m_tot and m_wnot in the 3.x TIME SYSTEM CORR record.
    /// </summary>
    double m_gala0;
    double m_gala1;
    CrecStruct[] m_recStructs;
    ushort m_leapSec;
    uint m_numberEpochs;
    ushort m_refTimeDay;
    ushort m_refTimeMonth;
    /// <summary>
    /// 9999 marks that no reference date has been set, and the 2.x header then omits its time
    /// correction record.
    /// </summary>
    ushort m_refTimeYear;
    double m_timeScaleCorr;
    long m_tot;
    long m_wnot;
   

    public CgalileoNavFile(string path, System.IO.FileMode mode) : base(path, mode)
    {
      // Slots are addressed by the recType values, 0 through 6.
      m_recStructs = new CrecStruct[constants.maxGalNavHeaderRecTypes];
      generateRecStructs();
      // no time conversion correction until one is given
      m_refTimeYear = 9999;
      // The finalizer decrements this again, so the count covers instances not yet finalized
      // rather than those still in use.
      filesCount++;
    }

    ~CgalileoNavFile() { filesCount--; }

    public ushort leapSec
    {
      get { return m_leapSec; }
      set { m_leapSec = value; }
    }

    public uint numberEpochs
    {
      get { return m_numberEpochs; }
      set { m_numberEpochs = value; }
    }

    public ushort refTimeDay
    {
      get { return m_refTimeDay; }
      set { m_refTimeDay = value; }
    }

    public ushort refTimeMonth
    {
      get { return m_refTimeMonth; }
      set { m_refTimeMonth = value; }
    }

    public ushort refTimeYear
    {
      get { return m_refTimeYear; }
      set { m_refTimeYear = value; }
    }

    public double timeScaleCorr
    {
      get { return m_timeScaleCorr; }
      set { m_timeScaleCorr = value; }
    }

    /// <summary>
    /// Each value equals the m_recStructs index used for that label by the header generators.
    /// </summary>
    public enum recType
    {
      versionRec = 0,
      pgmRunByRec = 1,
      commentRec = 2,
      ionRec = 3,
      timeCorrRec = 4,
      leapSecRec = 5,
      endHeaderRec = 6
    }

    /// <summary>
    /// Any earlier image is cleared first so records are not appended twice, then a single pass
    /// picks the layout: 3.02 or later gives the 3.x header, and 2.1 or 2.11 gives the 2.x header.
    /// </summary>
    protected void generateHeaderRecs()
    {
      if (rinexHeaderImage.count > 0)
      {
        rinexHeaderImage.clear();
      }
      // The break ends the loop after one pass, so exactly one generator runs.
      while (true)
      {
        if (m_formatVersion >= 3.02f)
        {
          generateHeaderRecs3x();
        }
        else
        {
          generateHeaderRecs2x();
        }
        break;
      }
    }

    // generate rinex 2.x header
    void generateHeaderRecs2x()
    {
      m_rinexFileType = "N";

      // Version and file type
      var versionRec = new CheaderRecord();
      versionRec.label = m_recStructs[0].recID;
      // For version 2.11 this gives "  2.11" right-aligned in 6 columns, a space, then "N" and a
      // blank each padded to 20, for 47 characters in all.
      versionRec.first60 = string.Format(CrinexFile.m_provider, "{0,6} {1,-20}{2,-20}", m_formatVersion, m_rinexFileType, ' ');
      rinexHeaderImage.appendRecord(versionRec);

      // Run by, file created
      var runByRec = new CheaderRecord();
      runByRec.label = m_recStructs[1].recID;
      runByRec.first60 = string.Format(CrinexFile.m_provider, "{0,-20}{1,-20}{2,-20}", m_rinexProgram, m_programRunBy, m_dateFileCreated);
      rinexHeaderImage.appendRecord(runByRec);

      // Comment
      var commentRec = new CheaderRecord();
      commentRec.label = m_recStructs[2].recID;
      // The comment record holds a row of 59 dashes.
      commentRec.first60 = new string('-', 59);
      rinexHeaderImage.appendRecord(commentRec);

      // Time conversion corrections
      if (m_refTimeYear != 9999)
      {
        var timeCorrRec = new CheaderRecord();
        timeCorrRec.label = m_recStructs[4].recID;
        // The stored correction is written with its sign reversed, 19 characters wide with 12
        // decimals.
        timeCorrRec.first60 = string.Format(CrinexFile.m_provider, "   {0}    {1}     {2}   {3}",
          m_refTimeYear, m_refTimeMonth, m_refTimeDay, fortranDFormat(-m_timeScaleCorr, 19, 12));
        rinexHeaderImage.appendRecord(timeCorrRec);
      }

      // Leap seconds
      if (m_leapSec != 9999)
      {
        var leapSecRec = new CheaderRecord();
        leapSecRec.label = m_recStructs[5].recID;
        leapSecRec.first60 = string.Format(CrinexFile.m_provider, "{0,6}", m_leapSec);
        rinexHeaderImage.appendRecord(leapSecRec);
      }

      // End of header
      var endRec = new CheaderRecord();
      endRec.label = m_recStructs[6].recID;
      // Formatting an empty string leaves the data columns blank, so only the label carries
      // content.
      endRec.first60 = string.Format(CrinexFile.m_provider, "{0}", "");
      rinexHeaderImage.appendRecord(endRec);
    }


    // generate rinex 3.x header
    void generateHeaderRecs3x()
    {
      // Version, file type and satellite system
      var versionRec = new CheaderRecord();
      m_rinexFileType = "N";
      // Also set by generateRecStructs, and set again here so the version line always names
      // Galileo.
      m_satSystem = svCode.GALILEO.ToString();
      versionRec.label = m_recStructs[0].recID;
      versionRec.first60 = string.Format(CrinexFile.m_provider, "{0,6} {1,-20}{2,-20}", m_formatVersion, m_rinexFileType, m_satSystem);
      rinexHeaderImage.appendRecord(versionRec);

      // Run by, file created
      var runByRec = new CheaderRecord();
      runByRec.label = m_recStructs[1].recID;
      runByRec.first60 = string.Format(CrinexFile.m_provider, "{0,-20}{1,-20}{2,-20}", m_rinexProgram, m_programRunBy, m_dateFileCreated);
      rinexHeaderImage.appendRecord(runByRec);

      // Comment
      var commentRec = new CheaderRecord();
      commentRec.label = m_recStructs[2].recID;
      commentRec.first60 = new string('-', 59);
      rinexHeaderImage.appendRecord(commentRec);

      // Iono corrections
      var ionRec = new CheaderRecord();
      ionRec.label = m_recStructs[3].recID;
      // Each coefficient takes 12 columns with 4 decimals, for 36 characters.
      ionRec.first60 = string.Format(CrinexFile.m_provider, "{0}{1}{2}",
          fortranDFormat(m_ai0, 12, 4), fortranDFormat(m_ai1, 12, 4), fortranDFormat(m_ai2, 12, 4));
      rinexHeaderImage.appendRecord(ionRec);

      // Time conversion corrections
      var timeCorrRec = new CheaderRecord();
      timeCorrRec.label = m_recStructs[4].recID;
      // Field widths add up to 1 + 17 + 16 = 34 characters before the time of transmission and
      // week, which take 7 and 5 columns.
      timeCorrRec.first60 = string.Format(CrinexFile.m_provider, " {0}{1}{2,7}{3,5}", fortranDFormat(m_gala0, 17, 10),
        fortranDFormat(m_gala1, 16, 9), m_tot, m_wnot);
      rinexHeaderImage.appendRecord(timeCorrRec);

      // End of header
      var endRec = new CheaderRecord();
      endRec.label = m_recStructs[6].recID;
      endRec.first60 = string.Format(CrinexFile.m_provider, "{0}", "");
      rinexHeaderImage.appendRecord(endRec);
    }

    /// <summary> generate schema, but don't fill anything in </summary>
    void generateRecStructs()
    {
      // Each slot gets a fresh CrecStruct before labels and required flags are assigned to slots 0
      // to 6.
      for (var i = 0; i < 9; i++)
        m_recStructs[i] = new CrecStruct();

      // add labels to CrecStructs below
      m_recStructs[0].recID = "RINEX VERSION / TYPE";
      m_recStructs[1].recID = "PGM / RUN BY / DATE";
      m_recStructs[2].recID = "COMMENT";
      m_recStructs[3].recID = "ION ALPHA";
      m_recStructs[4].recID = "TIME SYSTEM CORR";
      m_recStructs[5].recID = "LEAP SECONDS";
      m_recStructs[6].recID = "END OF HEADER";
      m_satSystem = svCode.GALILEO.ToString();
      
        // declare which fields are required (can't be blank)
      m_recStructs[0].required = true;
      m_recStructs[1].required = true;
      m_recStructs[2].required = false;
      m_recStructs[3].required = false;
      m_recStructs[4].required = false;
      m_recStructs[5].required = false;
      m_recStructs[6].required = true;
     }

    protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
    {
      // ver210 maps to 2.1 and ver302 to 3.02, and any other value falls back to 2.11, so only
      // ver302 produces the 3.x header.
      if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver210)
        m_formatVersion = 2.1f;
      else if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver302)
        m_formatVersion = 3.02f;
      else
        m_formatVersion = 2.11f;
      m_programRunBy = conversionInfo.runBy;
    }

    public override void loadStatusInfo(brimeto.file.CfileStatus fileStatus, CfileConversionInfo conversionInfo)
    {
      // convert time of transition to nav file type
      GPSTime gpsTime = new GPSTime();
      gpsTime.gpsWeek = fileStatus.startWeek;
      gpsTime.secondsOfWeek = fileStatus.startTimeOfWeek;
      {
        CdateTime t1 = new CdateTime(gpsTime);
        // Convert.ToUInt16 throws OverflowException if the value falls outside the ushort range.
        leapSec = Convert.ToUInt16(t1.leapSeconds);
      }
      m_ai0 = fileStatus.ai0;
      m_ai1 = fileStatus.ai1;
      m_ai2 = fileStatus.ai2;
      m_gala0 = fileStatus.gala0;
      m_gala1 = fileStatus.gala1;
      m_tot = fileStatus.tot;
      m_wnot = fileStatus.wnot;
      // Called last, so the version and run-by name are in place before any header is generated.
      loadConversionInfo(conversionInfo);
    }

    public void writeEphemEpoch(CgalEphemerisEpoch navEpoch)
    {
      // The epoch text is written as is, with no separator added.
      m_outputStream.Write(navEpoch.ToString());
    } // end of writeEphemEpoch

    public void writeHeaderImage()
    {
      // The header is generated only while the image is empty, so later changes to the fields do
      // not appear in a header that has already been built.
      while (m_rinexHeaderImage.count == 0)
      {
        generateHeaderRecs();
        break;
      }
      // The image writes itself, whether it was just generated or built earlier.
      m_rinexHeaderImage.writeHeaderImage(m_outputStream);
    }

  }
}
