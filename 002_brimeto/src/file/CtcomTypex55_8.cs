/*
 * Decodes a record body with this layout, in order: a 2-byte unsigned value, a one-byte signed
 * channel number, eight 8-byte floating-point values and a final health byte. Reading starts at
 * the offset that the base class returns from its own unpacking. unpackData advances a running
 * offset past each field and returns it, so the result already points one byte past health. The
 * properties only read and write the decoded fields in memory. packData always throws, so the type
 * supports decoding only.
 */
using System;
using SCG = global::System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
  public class CtcomTypex55_8 : CtcomTypex55
  {
    private double m_a0;
    
    private double m_argOfPerigee;
    
    private ushort m_dayNumber;
    
    private double m_eccentricity;
    
    private sbyte m_fdmaChannel;
    
    private byte m_health;
    
    private double m_inclination;
    
    private double m_lonOfAscendingNode;
    
    private double m_orbitPeriod;
    
    private double m_orbitPeriodCorr;
    
    private double m_timeOfAscendingNode;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override uint unpackData()
    {
      uint num = base.unpackData();
      // dayNumber is unsigned, so its two bytes cover 0 to 65535.
      this.m_dayNumber = u2tounsignedint(this.data, num);
      num += 2U;
      // The raw byte is reinterpreted as signed. A byte of 0x05 stays 5, while 0xF9 becomes -7,
      // because byte values 128 to 255 wrap to -128 to -1. The post-increment steps the offset by
      // exactly one.
      this.m_fdmaChannel = (sbyte)this.data[num++];
      // Eight doubles follow with no padding. With a base offset of 10, dayNumber is at 10,
      // fdmaChannel at 11, eccentricity at 13, argOfPerigee at 21 and inclination at 61, with a0
      // reading bytes 69 to 76.
      this.m_eccentricity = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_argOfPerigee = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_orbitPeriod = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_orbitPeriodCorr = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_lonOfAscendingNode = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_timeOfAscendingNode = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_inclination = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_a0 = fp8toIEEEfp(this.data, num);
      num += 8U;
      // The method ends on a post-incremented byte read, so num is already past health and is
      // returned unchanged. In the example, health is byte 77 and the result is 78, which is 68
      // bytes after the base offset.
      this.m_health = this.data[num++];
      return num;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override uint packData()
    {
      // The message is looked up in the base class's resource manager via GetResourceString, and
      // the throw is unconditional.
      throw new InvalidOperationException((string)CtcomTypex55_8.GetResourceString(CtcomTypex55.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14776)));
    }
    
    /// <summary>
    /// The properties are plain field pass-throughs. Assigning one leaves data untouched, and the
    /// next unpackData call replaces the value.
    /// </summary>
    public double a0
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_a0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_a0 = value;
      }
    }
    
    public double argOfPerigee
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_argOfPerigee;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_argOfPerigee = value;
      }
    }
    
    public ushort dayNumber
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_dayNumber;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_dayNumber = value;
      }
    }
    
    public double eccentricity
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_eccentricity;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_eccentricity = value;
      }
    }
    
    public sbyte fdmaChannel
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_fdmaChannel;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_fdmaChannel = value;
      }
    }
    
    public byte health
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_health;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_health = value;
      }
    }
    
    public double inclination
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_inclination;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_inclination = value;
      }
    }
    
    public double lonOfAscendingNode
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_lonOfAscendingNode;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_lonOfAscendingNode = value;
      }
    }
    
    public double orbitPeriod
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_orbitPeriod;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_orbitPeriod = value;
      }
    }
    
    public double orbitPeriodCorr
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_orbitPeriodCorr;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_orbitPeriodCorr = value;
      }
    }
    
    public double timeOfAscendingNode
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_timeOfAscendingNode;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_timeOfAscendingNode = value;
      }
    }
    
    /// <summary>
    /// Both arguments are cast, so passing a non-ResourceManager or a non-string throws
    /// InvalidCastException. If the name is not found, the result is null and the thrown exception
    /// then carries its default message.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetResourceString(object resourceManager, object name)
    {
      return ((ResourceManager)resourceManager).GetString((string)name);
    }
  }
}
