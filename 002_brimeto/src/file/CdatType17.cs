/*
 * Stores one type-17 record and converts it to and from a binary stream. The record is a fixed
 * header (receiver time, clock offset and a one-byte count) followed by that many per-satellite
 * measurement blocks. readFromStream fills the header and derives tmeasGPS and clockRolloverCount
 * from the two header doubles. It then sizes the array through svMeasResize and lets each measT
 * read its own block. writeToStream and bufferedSize walk the same layout, so the field order must
 * stay identical in all three paths.
 */
using System;
using System.IO;

namespace brimeto.@file
{
	public class CdatType17 : CdatRecord
	{
		private double clockOffsetField;

		private int clockRolloverCountField;

		private int gpsWeekField;

		private byte nMeasurementSetsField;

		/// <summary>
		/// Starts as an empty array rather than null, so svMeasResize can read its Length before
		/// the first read.
		/// </summary>
		private measT[] svMeasField = new measT[0];

		private double tmeasGPSField;

		private double tmeasRCVRField;

		/// <summary>
		/// Passes datType.t17 to the base constructor, which tags the record kind.
		/// </summary>
		public CdatType17() : base(datType.t17)
		{
		}

		public double clockOffset
		{
			get
			{
				return clockOffsetField;
			}
			set
			{
				clockOffsetField = value;
			}
		}

		public int clockRolloverCount
		{
			get
			{
				return clockRolloverCountField;
			}
			set
			{
				clockRolloverCountField = value;
			}
		}

		public int gpsWeek
		{
			get
			{
				return gpsWeekField;
			}
			set
			{
				gpsWeekField = value;
			}
		}

		public byte nMeasurementSets
		{
			get
			{
				return nMeasurementSetsField;
			}
			set
			{
				nMeasurementSetsField = value;
			}
		}

		public measT[] svMeas
		{
			get
			{
				return svMeasField;
			}
			set
			{
				svMeasField = value;
			}
		}

		public double tmeasGPS
		{
			get
			{
				return tmeasGPSField;
			}
			set
			{
				tmeasGPSField = value;
			}
		}

		public double tmeasRCVR
		{
			get
			{
				return tmeasRCVRField;
			}
			set
			{
				tmeasRCVRField = value;
			}
		}

		/// <summary>
		/// Size is 17 header bytes (two 8-byte doubles plus the count byte) plus each measurement's
		/// own size. It indexes the first nMeasurementSets entries, so the array must hold at least
		/// that many non-null elements.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int bufferedSize()
		{
			int num = 17;
			for (int i = 0; i < nMeasurementSetsField; i++)
			{
				num += svMeasField[i].bufferedSize();
			}
			return num;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void readFromStream(BinaryReader inStream)
		{
			tmeasRCVR = inStream.ReadDouble();
			clockOffset = inStream.ReadDouble();
			// Derived values are recomputed on each read and never written; writeToStream emits
			// only tmeasRCVR and clockOffset. Example: tmeasRCVR 5000 and clockOffset 200 give
			// tmeasGPS 4.8.
			tmeasGPS = (tmeasRCVR - clockOffset) / 1000.0;
			// Rounds tmeasRCVR to the nearest multiple of 100, with halves going up, so the
			// difference on the next line lies in [-50, 50). Example: 1234.6 gives base 1200 and
			// difference 34.6, which Convert.ToInt32 rounds to 35; a difference of exactly 0.5
			// rounds to 0 under banker's rounding.
			double rolloverBase = Math.Floor((tmeasRCVR + 50.0) / 100.0) * 100.0;
			clockRolloverCount = Convert.ToInt32(tmeasRCVR - rolloverBase);
			nMeasurementSets = inStream.ReadByte();
			// Resizes before the loop so every index below the count holds a measT; entries
			// already present are kept and read over.
			svMeasResize(nMeasurementSets);
			for (int i = 0; i < nMeasurementSets; i++)
			{
				if (svMeas[i] == null)
				{
					svMeas[i] = new measT();
				}
				svMeas[i].readFromStream(inStream);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void svMeasResize(int newSize)
		{
			// Array.Resize keeps existing elements up to the new length and drops the rest; an
			// unchanged size leaves the array as is.
			if (newSize != svMeasField.Length)
			{
				Array.Resize(ref svMeasField, newSize);
				svMeasField.Initialize();
			}
			// Slots added by growing the array are null, so this pass makes every element usable
			// for reading or writing.
			for (int i = 0; i < svMeasField.Length; i++)
			{
				if (svMeasField[i] == null)
				{
					svMeasField[i] = new measT();
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void writeToStream(BinaryWriter outStream)
		{
			outStream.Write(tmeasRCVR);
			outStream.Write(clockOffset);
			outStream.Write(nMeasurementSets);
			// Writes every array element, while the count byte comes from nMeasurementSets.
			// readFromStream reads exactly that count, so the two must match for the output to
			// read back into the same record.
			measT[] measurements = svMeas;
			for (int i = 0; i < measurements.Length; i++)
			{
				measurements[i].writeToStream(outStream);
			}
		}

		/// <summary>
		/// Per-satellite block whose layout depends on flags1 bit 0 and flags2 bit 0x20. These bits
		/// are read before any optional field, and they drive size, read and write alike.
		/// </summary>
		public class measT
		{
			private double auxPseudorangeField;

			private short azimuthDegField;

			private double dopplerField;

			private short elevationDegField;

			private byte flags1Field;

			private byte flags2Field;

			private byte flagStatusField;

			private double lidcprField;

			private double pCodeL2minusCcodeL1Field;

			private double phaseL1Field;

			private double phaseL2Field;

			private byte prnField;

			private double pseudorangeField;

			private double snCountsL1Field;

			private double snCountsL2Field;

			public double auxPseudorange
			{
				get
				{
					return auxPseudorangeField;
				}
				set
				{
					auxPseudorangeField = value;
				}
			}

			public short azimuthDeg
			{
				get
				{
					return azimuthDegField;
				}
				set
				{
					azimuthDegField = value;
				}
			}

			public double doppler
			{
				get
				{
					return dopplerField;
				}
				set
				{
					dopplerField = value;
				}
			}

			public short elevationDeg
			{
				get
				{
					return elevationDegField;
				}
				set
				{
					elevationDegField = value;
				}
			}

			public byte flags1
			{
				get
				{
					return flags1Field;
				}
				set
				{
					flags1Field = value;
				}
			}

			public byte flags2
			{
				get
				{
					return flags2Field;
				}
				set
				{
					flags2Field = value;
				}
			}

			public byte flagStatus
			{
				get
				{
					return flagStatusField;
				}
				set
				{
					flagStatusField = value;
				}
			}

			public double lidcpr
			{
				get
				{
					return lidcprField;
				}
				set
				{
					lidcprField = value;
				}
			}

			public double pCodeL2minusCcodeL1
			{
				get
				{
					return pCodeL2minusCcodeL1Field;
				}
				set
				{
					pCodeL2minusCcodeL1Field = value;
				}
			}

			public double phaseBiasL1
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return 0.0;
				}
			}

			public double phaseBiasL2
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					if ((flags2Field & 2u) != 0 && (flags2Field & 4) != 0)
					{
						return 0.0;
					}
					return 0.0;
				}
			}

			public double phaseL1
			{
				get
				{
					return phaseL1Field;
				}
				set
				{
					phaseL1Field = value;
				}
			}

			public double phaseL2
			{
				get
				{
					return phaseL2Field;
				}
				set
				{
					phaseL2Field = value;
				}
			}

			public byte prn
			{
				get
				{
					return prnField;
				}
				set
				{
					prnField = value;
				}
			}

			public double pseudorange
			{
				get
				{
					return pseudorangeField;
				}
				set
				{
					pseudorangeField = value;
				}
			}

			public double snCountsL1
			{
				get
				{
					return snCountsL1Field;
				}
				set
				{
					snCountsL1Field = value;
				}
			}

			public double snCountsL2
			{
				get
				{
					return snCountsL2Field;
				}
				set
				{
					snCountsL2Field = value;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public int bufferedSize()
			{
				// Fixed part is four bytes (prn and three flag bytes), two shorts and five
				// doubles: 4 + 4 + 40 = 48.
				int num = 48;
				// Bit 0 of flags1 adds snCountsL2, phaseL2 and pCodeL2minusCcodeL1 (24 bytes), and
				// only then can 0x20 in flags2 add auxPseudorange. Example: flags1 1 with flags2
				// 0x20 gives 80 bytes, while flags1 0 gives 48 whatever flags2 holds.
				if ((flags1Field & 1) != 0)
				{
					num += 24;
					if ((flags2Field & 0x20) != 0)
					{
						num += 8;
					}
				}
				return num;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void readFromStream(BinaryReader inStream)
			{
				prn = inStream.ReadByte();
				flags1 = inStream.ReadByte();
				flags2 = inStream.ReadByte();
				flagStatus = inStream.ReadByte();
				elevationDeg = inStream.ReadInt16();
				azimuthDeg = inStream.ReadInt16();
				snCountsL1 = inStream.ReadDouble();
				pseudorange = inStream.ReadDouble();
				phaseL1 = inStream.ReadDouble();
				doppler = inStream.ReadDouble();
				lidcpr = inStream.ReadDouble();
				// The flag bytes just read decide how much follows. Without bit 0 of flags1 the
				// block ends here, and the optional fields keep the values the object already
				// held.
				if ((flags1Field & 1) == 0)
				{
					return;
				}
				snCountsL2 = inStream.ReadDouble();
				phaseL2 = inStream.ReadDouble();
				pCodeL2minusCcodeL1 = inStream.ReadDouble();
				// Reached only past the early return, so auxPseudorange is present only when
				// flags1 bit 0 and flags2 bit 0x20 are both set.
				if ((flags2Field & 0x20) != 0)
				{
					auxPseudorange = inStream.ReadDouble();
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void writeToStream(BinaryWriter outStream)
			{
				outStream.Write(prnField);
				outStream.Write(flags1Field);
				outStream.Write(flags2Field);
				outStream.Write(flagStatusField);
				outStream.Write(elevationDegField);
				outStream.Write(azimuthDegField);
				outStream.Write(snCountsL1Field);
				outStream.Write(pseudorangeField);
				outStream.Write(phaseL1Field);
				outStream.Write(dopplerField);
				outStream.Write(lidcprField);
				// Mirrors the early return in readFromStream, so unflagged optional fields are
				// left out; changing a flag changes how many bytes are emitted.
				if ((flags1Field & 1) == 0)
				{
					return;
				}
				outStream.Write(snCountsL2Field);
				outStream.Write(phaseL2Field);
				outStream.Write(pCodeL2minusCcodeL1Field);
				if ((flags2Field & 0x20) != 0)
				{
					outStream.Write(auxPseudorangeField);
				}
			}
		}
	}
}
