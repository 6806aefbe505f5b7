/*
 * Holds one occupation record: a time span, a motion state, the marker's name and number, an
 * antenna height with its code, and an approximate XYZ position. updateTime is meant to be called
 * repeatedly with GPS week and seconds of week. The first call after construction or reset sets
 * the start, and every call moves the stop. valid checks whether the gathered fields form a usable
 * record, and asks more of static occupations than of others. reset returns the object to its
 * empty state so it can be reused for the next occupation.
 */
using System;
using brimeto.datetime;

namespace brimeto.file
{
	public class Coccupation
	{
		private double _antennaHt;
		private char _antennaHtCode;
		/// <summary>
		/// The approximate coordinates are compared with a 1E-06 tolerance in Equals, and valid
		/// tests them to see whether any position was set.
		/// </summary>
		private double _approxX;
		private double _approxY;
		private double _approxZ;
		private string _markerName;
		private string _markerNumber;
		private motionStateT _motionState;
		private CdateTime _timeStart;
		private CdateTime _timeStop;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			Coccupation lhs;
			if (obj == null)
			{
				return false;
			}
			lhs = (obj as Coccupation);
			if (lhs == null)
			{
				return false;
			}
			if (!(this.timeStart == lhs.timeStart))
			{
				return false;
			}
			if (!(this.timeStop == lhs.timeStop))
			{
				return false;
			}
			if (this.motionState != lhs.motionState)
			{
				return false;
			}
			if (this.markerNumber != lhs.markerNumber)
			{
				return false;
			}
			if (this.markerName != lhs.markerName)
			{
				return false;
			}
			if (this.antennaHtCode != lhs.antennaHtCode)
			{
				return false;
			}
			if (!(Math.Abs(this.antennaHt - lhs.antennaHt) <= 1E-06))
			{
				return false;
			}
			if (!(Math.Abs(this.approxX - lhs.approxX) <= 1E-06))
			{
				return false;
			}
			if (!(Math.Abs(this.approxY - lhs.approxY) <= 1E-06))
			{
				return false;
			}
			return Math.Abs(this.approxZ - lhs.approxZ) <= 1E-06;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			return this.timeStart.GetHashCode() ^ this.timeStop.GetHashCode() ^ this.markerName.GetHashCode() ^ this.markerNumber.GetHashCode() ^ this.antennaHtCode.GetHashCode() ^ this.antennaHt.GetHashCode() ^ this.approxX.GetHashCode() ^ this.approxY.GetHashCode() ^ this.approxZ.GetHashCode() ^ this.motionState.GetHashCode();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void reset()
		{
			this.timeStart = CdateTime.invalidTime;
			this.timeStop = CdateTime.invalidTime;
			this.markerName = "";
			this.markerNumber = "";
			this.antennaHtCode = '\0';
			this.antennaHt = 0.0;
			this.approxX = 0.0;
			this.approxY = 0.0;
			this.approxZ = 0.0;
			this.motionState = brimeto.file.motionStateT.motionUndefined;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void updateTime(int gpsTimeOfWeek, int gpsWeek)
		{
			GPSTime gpsTime = new GPSTime();
			if (gpsWeek <= 0 || gpsWeek >= 2560 || gpsTimeOfWeek < 0 || gpsTimeOfWeek >= 604800)
			{
				gpsWeek = 0;
				gpsTimeOfWeek = 0;
			}
			gpsTime.gpsWeek = gpsWeek;
			gpsTime.secondsOfWeek = (double)gpsTimeOfWeek;
			// Only the first update after reset sees an invalid start, so later updates leave
			// timeStart alone and only extend timeStop.
			if (this.timeStart == CdateTime.invalidTime)
			{
				this.timeStart.setTime(gpsTime);
			}
			this.timeStop.setTime(gpsTime);
		}

		public double antennaHt
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _antennaHt; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _antennaHt = value; }
		}

		public char antennaHtCode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _antennaHtCode; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _antennaHtCode = value; }
		}

		public double approxX
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _approxX; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _approxX = value; }
		}

		public double approxY
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _approxY; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _approxY = value; }
		}

		public double approxZ
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _approxZ; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _approxZ = value; }
		}

		public string markerName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _markerName; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _markerName = value; }
		}

		public string markerNumber
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _markerNumber; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _markerNumber = value; }
		}

		public motionStateT motionState
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _motionState; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _motionState = value; }
		}

		public CdateTime timeStart
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _timeStart; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _timeStart = value; }
		}

		public CdateTime timeStop
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _timeStop; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _timeStop = value; }
		}

		public bool valid
		{
			// Checks are ordered from cheapest rejection to the static-only requirements.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// A motion state whose integer value is 0 is rejected before any other test.
				if ((int)this.motionState == 0)
				{
					return false;
				}
				// Any non-zero state other than motionStatic is accepted without looking at times,
				// marker or position.
				if (this.motionState != motionStateT.motionStatic)
				{
					return true;
				}
				if (this.timeStart == CdateTime.invalidTime)
				{
					return false;
				}
				if (this.timeStop == CdateTime.invalidTime)
				{
					return false;
				}
				// Static occupations need a non-empty marker name and number and an antenna height
				// code other than '\0'.
				if (this.markerName.Length == 0 || this.markerNumber.Length == 0 || this.antennaHtCode == '\0')
				{
					return false;
				}
				// At least one coordinate must have a magnitude of 1E-06 or more. For example, (0,
				// 0, 5) passes and (0, 0, 0) fails.
				return !(Math.Abs(this.approxX) < 1E-06) || !(Math.Abs(this.approxY) < 1E-06) || !(Math.Abs(this.approxZ) < 1E-06);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Coccupation()
		{
			this.markerName = "";
			this.markerNumber = "";
			this.timeStart = CdateTime.invalidTime;
			this.timeStop = CdateTime.invalidTime;
			this.reset();
		}
	}
}
