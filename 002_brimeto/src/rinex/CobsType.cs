/*
 * Models one carrier observation code as a type, band and attribute, and renders it as version 2
 * or version 3 text that also serves as its identity. The text is cached in type_attribute_name.
 * Every property setter and both set overloads clear attribute_name_valid, so the next ToString
 * rebuilds the text. Equality, hashing and ordering all compare this text, so objects that differ
 * only in version2 can compare unequal, as "C1" versus "C1C". obsTypeFactory turns numeric block
 * and track codes into a version 3 object, and ToV2 derives the version 2 form.
 */
using System;
using System.IO;

namespace brimeto.rinex
{
    // Carrier observable related enumerated types
    public class CobsType : IComparable<CobsType>
    {
        /// <summary>
        /// Cached result of ToString; it is meaningful only while attribute_name_valid is true.
        /// </summary>
        string  type_attribute_name;
        obsAttributeV3 attribute_field;
        obsBandV3 band_field;
        /// <summary>
        /// False means the cached text is stale and must be rebuilt on the next ToString.
        /// </summary>
        Boolean attribute_name_valid = false;
        obsTypeV3 type_field;
        /// <summary>
        /// Chooses between version 2 and version 3 text in ToString, and flips the attribute rule
        /// in isValid.
        /// </summary>
        Boolean version2_field;

    /// <summary>
    /// Type, band and attribute keep their enum default values and version2 stays false, so the
    /// first ToString builds version 3 text from those defaults.
    /// </summary>
    public CobsType()
    {
        type_attribute_name = "";
    }

    /// <summary>
    /// Builds a version 2 object with no attribute, through the two-argument set.
    /// </summary>
    public CobsType(obsTypeV3 _type, obsBandV3 _band)
    {
        type_attribute_name = "";
        this.set(_type, _band);
    }

    /// <summary>
    /// Builds a version 3 object through the three-argument set.
    /// </summary>
    public CobsType(obsTypeV3 _type, obsBandV3 _band, obsAttributeV3 _attribute)
    {
        type_attribute_name = "";
        this.set(_type, _band, _attribute);
    }

    /// <summary>
    /// Orders by the text code, using string's culture-sensitive CompareTo, so for example "C1C"
    /// sorts before "L1C".
    /// </summary>
    public int CompareTo(CobsType obsType)
	{	
		return this.ToString().CompareTo(obsType.ToString());
    }

    /// <summary>
    /// Equality uses the same text as GetHashCode, which keeps the two consistent for dictionaries
    /// and sets.
    /// </summary>
    public override bool Equals(Object obj)
    {
        if (obj == null)
            return false;
        CobsType typeObj = obj as CobsType;
        if (typeObj == null)
            return false;
        else
            return this.ToString().Equals(typeObj.ToString());
    }

    public bool Equals(CobsType p)
    {
        if (p == null)
            return false;
        return this.ToString().Equals(p.ToString());
    }

    /// <summary>
    /// The hash follows the mutable fields, so changing type, band, attribute or version2 after the
    /// object is stored in a hashed collection changes its hash there.
    /// </summary>
    public override int GetHashCode()
    {
        return this.ToString().GetHashCode();
    }

    /// <summary>
    /// The outer switch on blockType picks the band and an inner switch on trackType picks the
    /// attribute. svType matters only for block 0 with track 0. The result is always version 3,
    /// because it uses the three-argument constructor. For example, blockType 1 with trackType 3
    /// gives band E2 and attribute S. An unknown block gives band X, which isValid rejects.
    /// </summary>
    static public CobsType obsTypeFactory(byte svType, obsTypeV3 obsType, byte blockType, byte trackType)
	{
		// These defaults survive for block 10 and for any path that sets nothing.
		obsBandV3 obsBand = obsBandV3.X;
		obsAttributeV3 obsAttribute = obsAttributeV3.none;

		switch(blockType)
		{
            case 0:
                obsBand = obsBandV3.B1;
                switch (trackType)
                {
                    case 0:
                        // For this one track, svType 3 yields attribute X and any other svType
                        // yields C.
                        if (svType != 3)
                            obsAttribute = obsAttributeV3.C;
                        else
                            obsAttribute = obsAttributeV3.X;
                        break;
                    case 1:
                        obsAttribute = obsAttributeV3.P;
                        break;
                    case 9:
                        obsAttribute = obsAttributeV3.Y;
                        break;
                    case 10:
                        obsAttribute = obsAttributeV3.M;
                        break;
                    case 19:
                        obsAttribute = obsAttributeV3.W;
                        break;
                    case 20:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 21:
                        obsAttribute = obsAttributeV3.C;
                        break;
                    case 22:
                        obsAttribute = obsAttributeV3.B;
                        break;
                    case 23:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 24:
                        obsAttribute = obsAttributeV3.C;
                        break;
                    case 25:
                        obsAttribute = obsAttributeV3.B;
                        break;
                    case 30:
                        obsAttribute = obsAttributeV3.Z;
                        break;
                    // Unlisted track codes leave the attribute as none, which makes a version 3
                    // result fail isValid.
                    default:
                        obsAttribute = obsAttributeV3.none;
                        break;
                }
                break;

            case 1:
                obsBand = obsBandV3.E2;
                switch (trackType)
                {
                    case 0:
                        obsAttribute = obsAttributeV3.C;
                        break;
                    case 1:
                        obsAttribute = obsAttributeV3.P;
                        break;
                    case 2:
                        obsAttribute = obsAttributeV3.W;
                        break;
                    case 3:
                        obsAttribute = obsAttributeV3.S;
                        break;
                    case 4:
                        obsAttribute = obsAttributeV3.L;
                        break;
                    case 5:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 6:
                    case 7:
                    case 8:
                        obsAttribute = obsAttributeV3.none;
                        break;
                    case 9:
                        obsAttribute = obsAttributeV3.Y;
                        break;
                    case 10:
                        obsAttribute = obsAttributeV3.M;
                        break;
                    case 18:
                        obsAttribute = obsAttributeV3.W;
                        break;
                    default:
                        obsAttribute = obsAttributeV3.none;
                        break;
                }
                break;

            case 2:
                obsBand = obsBandV3.E5a;
                switch (trackType)
                {
                    case 6:
                        obsAttribute = obsAttributeV3.I;
                        break;
                    case 7:
                        obsAttribute = obsAttributeV3.Q;
                        break;
                    case 8:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 9:
                    case 10:
                        obsAttribute = obsAttributeV3.none;
                        break;
                    case 11:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 12:
                        obsAttribute = obsAttributeV3.Q;
                        break;
                    case 13:
                        obsAttribute = obsAttributeV3.I;
                        break;
                    default:
                        obsAttribute = obsAttributeV3.none;
                        break;
                }
                break;

            case 3:
                obsBand = obsBandV3.E5b;
                switch (trackType)
                {
                    case 11:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 12:
                        obsAttribute = obsAttributeV3.Q;
                        break;
                    case 13:
                        obsAttribute = obsAttributeV3.I;
                        break;
                    case 28:
                        obsAttribute = obsAttributeV3.I;
                        break;
                    default:
                        obsAttribute = obsAttributeV3.none;
                        break;
                }
                break;

            case 4:
                obsBand = obsBandV3.E5ab;
                switch (trackType)
                {
                    case 14:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 15:
                        obsAttribute = obsAttributeV3.Q;
                        break;
                    case 16:
                        obsAttribute = obsAttributeV3.I;
                        break;
                    case 17:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    default:
                        obsAttribute = obsAttributeV3.none;
                        break;
                }
                break;

            case 5:
                obsBand = obsBandV3.E6;
                switch (trackType)
                {
                    case 31:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 36:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 37:
                        obsAttribute = obsAttributeV3.C;
                        break;
                    case 38:
                        obsAttribute = obsAttributeV3.B;
                        break;
                    default:
                        obsAttribute = obsAttributeV3.none;
                        break;
                }
                break;

            case 6:
                obsBand = obsBandV3.B1;
                switch (trackType)
                {
                    case 26:
                        obsAttribute = obsAttributeV3.I;
                        break;
                    default:
                        obsAttribute = obsAttributeV3.none;
                        break;
                }
                break;

            case 7:
                obsBand = obsBandV3.B3;
                switch (trackType)
                {
                    case 29:
                        obsAttribute = obsAttributeV3.I;
                        break;
                    default:
                        obsAttribute = obsAttributeV3.none;
                        break;
                }
                break;

            // Block 8 sets only the band, so the attribute stays none and the version 3 result is
            // never valid.
            case 8:
                obsBand = obsBandV3.E1;
                break;

            case 9:
                obsBand = obsBandV3.G3;
                switch (trackType)
                {
                    case 32:
                        obsAttribute = obsAttributeV3.X;
                        break;
                    case 33:
                        obsAttribute = obsAttributeV3.Q;
                        break;
                    case 34:
                        obsAttribute = obsAttributeV3.I;
                        break;
                    default:
                        obsAttribute = obsAttributeV3.none;
                        break;
                }
                break;

            // Block 10 keeps band X and attribute none, the same result as an unknown block.
            case 10:
                break;

			default:
				obsBand = obsBandV3.X;
				obsAttribute = obsAttributeV3.none;
				break;
		}

        return (new CobsType(obsType, obsBand, obsAttribute));
	}

    /// <summary>
    /// Marks the object as version 2 and clears the attribute. It returns this so calls can be
    /// chained.
    /// </summary>
    public CobsType set(obsTypeV3 _type, obsBandV3 _band)
	{
		type = _type;
		band = _band;
		version2 = true;
		attribute = obsAttributeV3.none;
	    attribute_name_valid = false;

        return this;
	}

	/// <summary>
	/// Marks the object as version 3 with an explicit attribute. It returns this for chaining.
	/// </summary>
	public CobsType set(obsTypeV3 _type, obsBandV3 _band, obsAttributeV3 _attribute)
	{
		type = _type;
		band = _band;
		attribute = _attribute;
        attribute_name_valid = false;

        version2 = false;
		return this;
	}


	/// <summary>
	/// The text is rebuilt only when a setter has cleared the cache since the last call. Otherwise
	/// the stored string is returned without formatting.
	/// </summary>
	public override string ToString()
	{
        if (!attribute_name_valid)
        {
            if (version2_field)
                type_attribute_name = ToStringV2();
            else
                type_attribute_name = ToStringV3();
        }

        attribute_name_valid = true;
		return type_attribute_name;
	}

    /// <summary>
    /// Version 2 text is a type letter followed by the band's integer value. Objects built by set
    /// or ToV2 start with attribute none, so the "P" branch applies only after the attribute
    /// property is assigned afterwards.
    /// </summary>
    private string ToStringV2()
    {
        StringWriter aWriter = new StringWriter();
        // In version 2, a C observation with attribute D, P, W, Y or M is a P code observation,
        // written P and the band number.
        if ((type == obsTypeV3.C)
            && ((attribute == obsAttributeV3.D)
             || (attribute == obsAttributeV3.P)
             || (attribute == obsAttributeV3.W)
             || (attribute == obsAttributeV3.Y)
             || (attribute == obsAttributeV3.M)))
        {
            aWriter.Write("P");
        }
        else if (type == obsTypeV3.none)
        {
            // With type none the text is just the band number.
            aWriter.Write("");
        }
        else
        {
            aWriter.Write("{0}", type);
        }
        // The band is written as its numeric enum value, not its name.
        aWriter.Write("{0}", (int)band);
        return aWriter.ToString();

    }

    /// <summary>
    /// This is public and uncached, so callers can get version 3 text whatever the version2 flag
    /// is.
    /// </summary>
    public string ToStringV3()
    {
        StringWriter aWriter = new StringWriter();
        if (type == obsTypeV3.none)
            aWriter.Write("");
        else
            aWriter.Write("{0}", type);

        // For example, type L on band value n with attribute C gives "L", then n, then "C".
        aWriter.Write("{0}", (int)band);

        // When the attribute is none, nothing is appended, so the text has the same shape as the
        // version 2 form.
        if (attribute == obsAttributeV3.none)
            aWriter.Write("");
        else
            aWriter.Write("{0}", attribute);

        return aWriter.ToString();
    }

	/// <summary>
	/// A version 2 input is returned as the same object, not a copy. Otherwise a new version 2
	/// object is built that keeps only the type and band.
	/// </summary>
	public static CobsType ToV2(CobsType obsTypeIn)
	{
		if(obsTypeIn.version2)
			return(obsTypeIn);
		
		// Each assignment below goes through a property setter, so the new object's cache is stale
		// and its text is built on first use.
		CobsType v2 = new CobsType();
		v2.type = obsTypeIn.type;
		v2.band = obsTypeIn.band;
        v2.attribute = obsAttributeV3.none;
        v2.version2 = true;
		return(v2);
	}

    /// <summary>
    /// Each of the four property setters clears attribute_name_valid, because each field feeds the
    /// cached text.
    /// </summary>
    public obsAttributeV3 attribute
    {
        get { return attribute_field; }
        set { attribute_field = value; attribute_name_valid = false; }
    }

    public obsBandV3 band
    {
        get { return band_field; }
        set { band_field = value; attribute_name_valid = false; }
    }

    /// <summary>
    /// Band X or type none is never valid. Beyond that, a version 2 object must have no attribute
    /// and a version 3 object must have one. For example, a factory result for block 8 has
    /// attribute none and is version 3, so it is invalid.
    /// </summary>
    public Boolean isValid
    {
        get {
            if (
                (band == obsBandV3.X)
            || (type == obsTypeV3.none)
             )
                return (false); 
            if (version2_field)
                return (attribute == obsAttributeV3.none);
            return (attribute != obsAttributeV3.none);
       }
    }

    public obsTypeV3 type
    {
        get { return type_field ; }
        set { type_field = value; attribute_name_valid = false; }
    }

    /// <summary>
    /// Toggling this alone changes both the text that ToString returns and the rule isValid
    /// applies.
    /// </summary>
    public Boolean version2
    {
        get { return version2_field; }
        set { version2_field = value; attribute_name_valid = false; }
    }
	}
}
