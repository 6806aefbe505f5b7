/*
 * Decodes one record body that mixes integers and floating-point values. After the base class
 * consumes its part of data, unpackData reads a 4-byte unsigned value, a 2-byte value into a short
 * and another 4-byte unsigned value. It then reads seven 8-byte floating-point values, a single
 * raw byte and two more floating-point values, moving a running offset past each one. The returned
 * offset tells a caller where the following data starts. The properties give in-memory access to
 * the decoded values, while packData always throws, so the record is read-only as far as encoding
 * goes.
 */
using System;
using SCG = global::System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
  public class CtcomTypex55_7 : CtcomTypex55
  {
    private double m_asubf0;
    
    private double m_asubf1;
    
    private double m_bigomega0;
    
    private double m_bigomegaDot;
    
    private double m_eccent;
    
    private byte m_health;
    
    private double m_isub0;
    
    private double m_lilomega;
    
    private double m_msub0;
    
    private double m_sqrta;
    
    private uint m_toa;
    
    private uint m_towCollect;
    
    private short m_week;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override uint unpackData()
    {
      // Every later read is positioned relative to the offset returned by the base class, so the
      // base must finish its own reads first.
      uint num = base.unpackData();
      this.m_towCollect = u4tounsignedlong(this.data, num);
      num += 4U;
      // The value is kept in a short, so the week field holds -32768 to 32767.
      this.m_week = u2tosignedint(this.data, num);
      num += 2U;
      this.m_toa = u4tounsignedlong(this.data, num);
      num += 4U;
      // Seven 8-byte values follow back to back with no padding. With a base offset of 10,
      // towCollect sits at 10, week at 14, toa at 16, sqrta at 20, eccent at 28 and msub0 at 68.
      this.m_sqrta = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_eccent = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_isub0 = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_bigomegaDot = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_bigomega0 = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_lilomega = fp8toIEEEfp(this.data, num);
      num += 8U;
      this.m_msub0 = fp8toIEEEfp(this.data, num);
      num += 8U;
      // The health byte is copied raw, and the post-increment moves the offset by one. In the
      // example above, health is byte 76 and the next read starts at 77.
      this.m_health = this.data[num++];
      this.m_asubf0 = fp4toIEEEfp(this.data, num);
      num += 8U;
      this.m_asubf1 = fp4toIEEEfp(this.data, num);
      return num + 8U;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override uint packData()
    {
      // The message comes from the base class's resource manager through GetResourceString, and
      // every call throws.
      throw new InvalidOperationException((string)CtcomTypex55_7.GetResourceString(CtcomTypex55.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14776)));
    }
    
    /// <summary>
    /// Each property is a plain pass-through to its field. Setting one does not change data, and a
    /// later unpackData overwrites it.
    /// </summary>
    public double asubf0
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_asubf0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_asubf0 = value;
      }
    }
    
    public double asubf1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_asubf1;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_asubf1 = value;
      }
    }
    
    public double bigomega0
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_bigomega0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_bigomega0 = value;
      }
    }
    
    public double bigomegaDot
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_bigomegaDot;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_bigomegaDot = value;
      }
    }
    
    public double eccent
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_eccent;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_eccent = value;
      }
    }
    
    /// <summary>
    /// health is a byte rather than a double because unpackData copies it straight from data
    /// without any conversion.
    /// </summary>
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
    
    public double isub0
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_isub0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_isub0 = value;
      }
    }
    
    public double lilomega
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_lilomega;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_lilomega = value;
      }
    }
    
    public double msub0
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_msub0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_msub0 = value;
      }
    }
    
    public double sqrta
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_sqrta;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_sqrta = value;
      }
    }
    
    public uint toa
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_toa;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_toa = value;
      }
    }
    
    public uint towCollect
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_towCollect;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_towCollect = value;
      }
    }
    
    public short week
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_week;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_week = value;
      }
    }
    
    /// <summary>
    /// Both arguments are cast, so any other types throw InvalidCastException. An unknown name
    /// gives null, and InvalidOperationException then falls back to its default message.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetResourceString(object resourceManager, object name)
    {
      return ((ResourceManager)resourceManager).GetString((string)name);
    }
  }
}
