/*
 * Decodes one fixed-layout record body into twelve 32-bit unsigned values. unpackData lets the
 * base class consume its part of data first, then reads four bytes at a time from the returned
 * offset and returns the offset just past the last value. The properties read and overwrite those
 * values in memory only. packData always throws, so this type can unpack a record but never pack
 * one.
 */
using System;
using SCG = global::System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
  public class CtcomTypex55_6 : CtcomTypex55
  {
    private uint m_flagsAlmanac;
    
    private uint m_flagsEphemeris;
    
    private uint m_flagsSVsDisabled;
    
    private uint m_flagsSVsUnhealthy;
    
    private uint m_flagsYCode;
    
    private uint m_reserved1;
    
    private uint m_reserved2;
    
    private uint m_reserved3;
    
    private uint m_stateBit0TrackingL1;
    
    private uint m_stateBit0TrackingL2;
    
    private uint m_stateBit1TrackingL1;
    
    private uint m_stateBit1TrackingL2;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override uint unpackData()
    {
      // The base class reads the shared leading part of data and returns where it ends. Every read
      // below starts from that offset, so this call must come first.
      uint num = base.unpackData();
      // Values are read in wire order, not in the order the fields are declared: ephemeris,
      // almanac, disabled, unhealthy, bit-0 L1 and L2, YCode, bit-1 L1 and L2, then three reserved
      // words. If the base returns 20, ephemeris comes from bytes 20 to 23 and YCode from 44 to
      // 47.
      this.m_flagsEphemeris = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_flagsAlmanac = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_flagsSVsDisabled = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_flagsSVsUnhealthy = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_stateBit0TrackingL1 = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_stateBit0TrackingL2 = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_flagsYCode = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_stateBit1TrackingL1 = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_stateBit1TrackingL2 = u4tounsignedlong(this.data, num);
      num += 4U;
      // The reserved words are stored only so that the offset moves past them.
      this.m_reserved1 = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_reserved2 = u4tounsignedlong(this.data, num);
      num += 4U;
      this.m_reserved3 = u4tounsignedlong(this.data, num);
      // The last four-byte step is added only in the return value. With a base offset of 20 the
      // result is 68, which is 48 bytes later.
      return num + 4U;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override uint packData()
    {
      // The message is looked up through GetResourceString in the base class's resource manager,
      // and the throw happens on every call.
      throw new InvalidOperationException((string)CtcomTypex55_6.GetResourceString(CtcomTypex55.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14776)));
    }
    
    /// <summary>
    /// Each property is a plain pass-through to its field. A set value stays in memory only and is
    /// replaced by the next unpackData.
    /// </summary>
    public uint flagsAlmanac
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_flagsAlmanac;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_flagsAlmanac = value;
      }
    }
    
    public uint flagsEphemeris
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_flagsEphemeris;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_flagsEphemeris = value;
      }
    }
    
    public uint flagsSVsDisabled
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_flagsSVsDisabled;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_flagsSVsDisabled = value;
      }
    }
    
    public uint flagsSVsUnhealthy
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_flagsSVsUnhealthy;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_flagsSVsUnhealthy = value;
      }
    }
    
    public uint flagsYCode
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_flagsYCode;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_flagsYCode = value;
      }
    }
    
    public uint stateBit0TrackingL1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_stateBit0TrackingL1;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_stateBit0TrackingL1 = value;
      }
    }
    
    public uint stateBit0TrackingL2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_stateBit0TrackingL2;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_stateBit0TrackingL2 = value;
      }
    }
    
    public uint stateBit1TrackingL1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_stateBit1TrackingL1;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_stateBit1TrackingL1 = value;
      }
    }
    
    public uint stateBit1TrackingL2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_stateBit1TrackingL2;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      
      set
      {
        this.m_stateBit1TrackingL2 = value;
      }
    }
    
    /// <summary>
    /// Casts both arguments, so passing anything other than a ResourceManager and a string throws
    /// InvalidCastException. A name absent from the resources yields null, and the caller's
    /// exception then uses its default message.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetResourceString(object resourceManager, object name)
    {
      return ((ResourceManager)resourceManager).GetString((string)name);
    }
  }
}
