/*
 * Reads and writes one binary record of type t29 through BinaryReader and BinaryWriter, laid out
 * as a sequence of blocks that each begin with a length byte. The fixed header and position blocks
 * always appear. An RTK block, a GLONASS block and a multi-system block appear only when
 * augmentationType or bits of systemsFlags call for them. A per-satellite block whose entry count
 * comes from nSVsTracked ends the record. readFromStream and writeToStream walk the blocks in the
 * same order, so the flag tests in both must stay matched. writeToStream recomputes every length
 * byte it emits, and bufferedSize sums those stored lengths.
 */
using System;
using System.IO;

namespace brimeto.file
{
	public class CdatType29 : CdatRecord
	{
		/// <summary>
		/// Passes the t29 tag to the base record so the record identifies its own type.
		/// </summary>
		public CdatType29() : base(datType.t29)
		{
		}

		public float ageOfData { get; set; }
		public double altitude { get; set; }
		public byte augmentationType { get; set; }
		public byte blockLength { get; set; }
		public float clockDrift { get; set; }
		public float clockOffset { get; set; }
		public byte gloBlockLength { get; set; }
		public byte glonassFlags { get; set; }
		public float glonassTDOP { get; set; }
		public float gpsTau { get; set; }
		public float gpsTauDrift { get; set; }
		public ushort gpsWeek { get; set; }
		public float hdop { get; set; }
		public double latitude { get; set; }
		public double longitude { get; set; }
		public uint nStaticEpochs { get; set; }
		public byte nSVsTracked { get; set; }
		public byte nSVsUsed { get; set; }
		public byte numSystems { get; set; }
		public float pdop { get; set; }
		public byte posBlockLength { get; set; }
		public float posRMS { get; set; }
		public float posSigmaEast { get; set; }
		public float posSigmaNorth { get; set; }
		public float posSigmaUp { get; set; }
		public byte processingType { get; set; }
		public byte raimInfo { get; set; }
		public byte receiverMotion { get; set; }
		public byte referenceSystem { get; set; }
		public byte rtkBlockLength { get; set; }
		public byte rtkFlags { get; set; }
		public byte rtkMode { get; set; }
		public byte solutionMode { get; set; }
		public ushort stationID { get; set; }
		public byte svBlockLength { get; set; }
		/// <summary>
		/// svID, svType and svFlags are parallel arrays indexed by satellite; writeToStream needs
		/// each to hold at least nSVsTracked entries.
		/// </summary>
		public byte[] svFlags { get; set; }
		public byte[] svID { get; set; }
		public byte[] svType { get; set; }
		public byte sysBlockLength { get; set; }
		public byte systemsFlags { get; set; }
		public float tdop { get; set; }
		public uint tmeasRCVR { get; set; }
		public float unitVariance { get; set; }
		public float vdop { get; set; }
		public float vectorEast { get; set; }
		public float vectorNorth { get; set; }
		public float vectorUp { get; set; }
		public double velEast { get; set; }
		public double velNorth { get; set; }
		public double velUp { get; set; }

		/// <summary>
		/// systemTypes and systemOffsets are parallel, one entry per system, and are set only by
		/// readFromStream when systemsFlags bit 16 is present.
		/// </summary>
		private byte[] systemTypes;
		private double[] systemOffsets;


		/// <summary>
		/// Each stored length counts its own length byte, so the sum is the full record body size
		/// as last read or written. For example, 15 + 93 + 0 + 0 + 0 + 16 = 124 for five satellites
		/// and no optional blocks.
		/// </summary>
		public override int bufferedSize() {
		   return blockLength + posBlockLength + rtkBlockLength + gloBlockLength + sysBlockLength + svBlockLength;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void readFromStream(BinaryReader inStream) {
			// The header carries nSVsTracked, augmentationType and systemsFlags, which later
			// decide which blocks follow and how long the satellite block is.
			blockLength = inStream.ReadByte();
			gpsWeek = inStream.ReadUInt16();
			tmeasRCVR = inStream.ReadUInt32();
			receiverMotion = inStream.ReadByte();
			nSVsTracked = inStream.ReadByte();
			nSVsUsed = inStream.ReadByte();
			raimInfo = inStream.ReadByte();
			systemsFlags = inStream.ReadByte();
			solutionMode = inStream.ReadByte();
			augmentationType = inStream.ReadByte();
			processingType = inStream.ReadByte();

			posBlockLength = inStream.ReadByte();
			latitude = inStream.ReadDouble();
			longitude = inStream.ReadDouble();
			altitude = inStream.ReadDouble();
			velNorth = inStream.ReadDouble();
			velEast = inStream.ReadDouble();
			velUp = inStream.ReadDouble();
			clockOffset = inStream.ReadSingle();
			clockDrift = inStream.ReadSingle();
			pdop = inStream.ReadSingle();
			hdop = inStream.ReadSingle();
			vdop = inStream.ReadSingle();
			tdop = inStream.ReadSingle();
			posSigmaNorth = inStream.ReadSingle();
			posSigmaEast = inStream.ReadSingle();
			posSigmaUp = inStream.ReadSingle();
			posRMS = inStream.ReadSingle();
			unitVariance = inStream.ReadSingle();

			// Only augmentation types 3 through 6 carry an RTK block, so a value of 2 or 7 goes
			// straight to the GLONASS test.
			if (augmentationType > 2 && augmentationType < 7) {
				rtkBlockLength = inStream.ReadByte();
				rtkMode = inStream.ReadByte();
				ageOfData = inStream.ReadSingle();
				rtkFlags = inStream.ReadByte();
				// The optional RTK fields follow in bit order 1, 2, 4, and each is present only
				// when its bit is set, so this order must not change.
				if ((rtkFlags & 1) != 0) {
					stationID = inStream.ReadUInt16();
				}
				if ((rtkFlags & 2) != 0) {
					vectorNorth = inStream.ReadSingle();
					vectorEast = inStream.ReadSingle();
					vectorUp = inStream.ReadSingle();
				}
				if ((rtkFlags & 4) != 0) {
					nStaticEpochs = inStream.ReadUInt32();
				}
			} else {
				// Zeroing clears values from an earlier read when the same object is reused for a
				// record without RTK data.
				rtkBlockLength = 0;
				rtkMode = 0;
				ageOfData = 0;
				rtkFlags = 0;
				stationID = 0;
				vectorNorth = 0;
				vectorEast = 0;
				vectorUp = 0;
				nStaticEpochs = 0;
			}

			if ((systemsFlags & 2) != 0) {
				gloBlockLength = inStream.ReadByte();
				gpsTau = inStream.ReadSingle();
				gpsTauDrift = inStream.ReadSingle();
				glonassFlags = inStream.ReadByte();
				if ((glonassFlags & 1) != 0) {
					glonassTDOP = inStream.ReadSingle();
				}
			} else {
				gloBlockLength = 0;
				gpsTau = 0;
				gpsTauDrift = 0;
				glonassFlags = 0;
				glonassTDOP = 0;
			}

			// Array.Resize allocates the array when it is null and keeps existing entries up to
			// the new size.
			if ((systemsFlags & 16) != 0) {
				sysBlockLength = inStream.ReadByte();
				referenceSystem = inStream.ReadByte();
				numSystems = inStream.ReadByte();
				Array.Resize<byte>(ref systemTypes, numSystems);
				for (int i = 0; i < numSystems; i++) {
					systemTypes[i] = inStream.ReadByte();
				}
				Array.Resize<double>(ref systemOffsets, numSystems);
				for (int j = 0; j < numSystems; j++) {
					systemOffsets[j] = inStream.ReadDouble();
				}
			} else {
				sysBlockLength = 0;
				referenceSystem = 0;
				// The system arrays keep their previous contents here, but numSystems 0 stops
				// writeToStream from touching them.
				numSystems = 0;
			}

			// The satellite count comes from the header's nSVsTracked, not from svBlockLength.
			// Each satellite takes three bytes, read as ID, type and flags.
			svBlockLength = inStream.ReadByte();
			svID = new byte[nSVsTracked];
			svType = new byte[nSVsTracked];
			svFlags = new byte[nSVsTracked];
			for (int k = 0; k < nSVsTracked; k++) {
				svID[k] = inStream.ReadByte();
				svType[k] = inStream.ReadByte();
				svFlags[k] = inStream.ReadByte();
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void writeToStream(BinaryWriter outStream) {
			// The value 15 is the length byte plus 2 bytes of week, 4 bytes of time and 8
			// single-byte fields.
			blockLength = 15;
			outStream.Write(blockLength);
			outStream.Write(gpsWeek);
			outStream.Write(tmeasRCVR);
			outStream.Write(receiverMotion);
			outStream.Write(nSVsTracked);
			outStream.Write(nSVsUsed);
			outStream.Write(raimInfo);
			outStream.Write(systemsFlags);
			outStream.Write(solutionMode);
			outStream.Write(augmentationType);
			outStream.Write(processingType);

			// The value 93 is the length byte plus six 8-byte doubles and eleven 4-byte floats,
			// that is 1 + 48 + 44.
			posBlockLength = 93;
			outStream.Write(posBlockLength);
			outStream.Write(latitude);
			outStream.Write(longitude);
			outStream.Write(altitude);
			outStream.Write(velNorth);
			outStream.Write(velEast);
			outStream.Write(velUp);
			outStream.Write(clockOffset);
			outStream.Write(clockDrift);
			outStream.Write(pdop);
			outStream.Write(hdop);
			outStream.Write(vdop);
			outStream.Write(tdop);
			outStream.Write(posSigmaNorth);
			outStream.Write(posSigmaEast);
			outStream.Write(posSigmaUp);
			outStream.Write(posRMS);
			outStream.Write(unitVariance);

			if (augmentationType > 2 && augmentationType < 7) {
				// The base of 7 is the length byte, mode, 4-byte age and flags byte. For example,
				// rtkFlags of 3 gives 7 + 2 + 12 = 21.
				rtkBlockLength = 7;
				if ((rtkFlags & 1) != 0) {
					rtkBlockLength += 2;
				}
				if ((rtkFlags & 2) != 0) {
					rtkBlockLength += 12;
				}
				if ((rtkFlags & 4) != 0) {
					rtkBlockLength += 4;
				}
				outStream.Write(rtkBlockLength);
				outStream.Write(rtkMode);
				outStream.Write(ageOfData);
				outStream.Write(rtkFlags);
				if ((rtkFlags & 1) != 0) {
					outStream.Write(stationID);
				}
				if ((rtkFlags & 2) != 0) {
					outStream.Write(vectorNorth);
					outStream.Write(vectorEast);
					outStream.Write(vectorUp);
				}
				if ((rtkFlags & 4) != 0) {
					outStream.Write(nStaticEpochs);
				}
			}

			if ((systemsFlags & 2) != 0) {
				// The base of 10 is the length byte, two 4-byte floats and the flags byte; GLONASS
				// flag bit 1 adds the 4-byte TDOP.
				gloBlockLength = 10;
				if ((glonassFlags & 1) != 0) {
					gloBlockLength += 4;
				}
				outStream.Write(gloBlockLength);
				outStream.Write(gpsTau);
				outStream.Write(gpsTauDrift);
				outStream.Write(glonassFlags);
				if ((glonassFlags & 1) != 0) {
					outStream.Write(glonassTDOP);
				}
			}

			if ((systemsFlags & 16) != 0) {
				// The length is 3 bytes of length, reference and count, plus one type byte and one
				// 8-byte offset per system. For example, two systems give 3 + 2 + 16 = 21.
				sysBlockLength = (byte)(3 + numSystems + numSystems * 8);
				outStream.Write(sysBlockLength);
				outStream.Write(referenceSystem);
				outStream.Write(numSystems);
				for (int i = 0; i < numSystems; i++) {
					outStream.Write(systemTypes[i]);
				}
				for (int j = 0; j < numSystems; j++) {
					outStream.Write(systemOffsets[j]);
				}
			}

			// One length byte plus three bytes per satellite, so five tracked satellites give 16.
			svBlockLength = (byte)(1 + 3 * nSVsTracked);
			outStream.Write(svBlockLength);
			for (int k = 0; k < nSVsTracked; k++) {
				outStream.Write(svID[k]);
				outStream.Write(svType[k]);
				outStream.Write(svFlags[k]);
			}
		}
	}
}
