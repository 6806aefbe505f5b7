/*
 * Decodes one record type from a shared byte buffer into typed fields, building on the base
 * record's decoding. unpackData lets the base class read its part first, then reads this record's
 * fields at fixed offsets right after it and returns the offset just past them. Encoding is
 * refused, so instances get their values only by decoding or through the property setters.
 */
using System;
using System.Resources;
using System.Windows.Forms;

namespace brimeto.file {
 public class CtcomTypex55_2 : CtcomTypex55 {


    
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

   /// <summary>
   /// Reads 67 bytes after the base part: a 4-byte unsigned value, a 2-byte signed value, another
   /// 4-byte unsigned value, seven 8-byte floating values and one byte. For example, if the base
   /// part ends at offset 10, this returns 77.
   /// </summary>
   internal override uint unpackData()
   {
    // The base call must come first, because its return value is the offset where this record's
    // own fields begin.
    uint result = base.unpackData();
    m_towCollect = u4tounsignedlong(data, result);
    result = (uint)(result + 4u);
    // Read as signed to match the short field.
    m_week = u2tosignedint(data, result);
    result = (uint)(result + 2u);
    m_toa = u4tounsignedlong(data, result);
    result = (uint)(result + 4u);
    m_sqrta = fp8toIEEEfp(data, result);
    result = (uint)(result + 8u);
    m_eccent = fp8toIEEEfp(data, result);
    result = (uint)(result + 8u);
    m_isub0 = fp8toIEEEfp(data, result);
    result = (uint)(result + 8u);
    m_bigomegaDot = fp8toIEEEfp(data, result);
    result = (uint)(result + 8u);
    m_bigomega0 = fp8toIEEEfp(data, result);
    result = (uint)(result + 8u);
    m_lilomega = fp8toIEEEfp(data, result);
    result = (uint)(result + 8u);
    m_msub0 = fp8toIEEEfp(data, result);
    result = (uint)(result + 8u);
    // The post-increment reads the last byte and moves result past it in one step.
    m_health = data[result++];
    return result;
   }

   internal override uint packData()
   {
    // This record cannot be packed; the exception message comes from the localized resources.
    throw new InvalidOperationException(((ResourceManager)m_LocRM).GetString((string)DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14776)));
   }

   
   public double bigomega0
   {
    get { return m_bigomega0; }
    set { m_bigomega0 = value; }
   }

   
   public double bigomegaDot
   {
    get { return m_bigomegaDot; }
    set { m_bigomegaDot = value; }
   }

   
   public double eccent
   {
    get { return m_eccent; }
    set { m_eccent = value; }
   }

   
   public byte health
   {
    get { return m_health; }
    set { m_health = value; }
   }

   
   public double isub0
   {
    get { return m_isub0; }
    set { m_isub0 = value; }
   }

   
   public double lilomega
   {
    get { return m_lilomega; }
    set { m_lilomega = value; }
   }


   
   public double msub0
   {
    get { return m_msub0; }
    set { m_msub0 = value; }
   }

   
   public double sqrta
   {
    get { return m_sqrta; }
    set { m_sqrta = value; }
   }

   
   public uint toa
   {
    get { return m_toa; }
    set { m_toa = value; }
   }

   
   public uint towCollect
   {
    get { return m_towCollect; }
    set { m_towCollect = value; }
   }

   
   public short week
   {
    get { return m_week; }
    set { m_week = value; }
   }
 }
}
