//--------------------------------------------------------------
//--------------------------------------------------------------
/// \file   CMetEpoch.cs
/// \date   2012-07-02
/// \brief  Contains a MET epoch.
//--------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO;
using brimeto.datetime;
using brimeto.@file;
using System.Runtime.CompilerServices;

namespace brimeto.rinex {
    public partial class CmetEpoch {
        static CdateTime maxTime;
        static CdateTime minTime;
        private static NumberFormatInfo numberFormat;
        private CdateTime epochTimeV;
        private List<CmetSet> metListV;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CmetEpoch() {
            initializeRuntime();
            // maxTime and minTime bound the times the epochTime setter accepts.
            maxTime = new CdateTime(2079, 12, 31, 23, 59, 59.999);
            minTime = new CdateTime(1980, 1, 1, 0, 0, 0);
            numberFormat = new NumberFormatInfo();
        }
        /// <summary>
        /// Return the MetSet at index position i.  If i exceeds the list length return an empty metSet.
        /// </summary>
        /// <param name="i">Index of the MetSet to return</param>
        /// <returns>If metList.Count>i a metSet instance.  Otherwise an empty metSet element.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CmetSet getMetListElement(int i) {
            // retrieve the observation at index i, but if the observation does not exist return a MetSet with an invalid observation.
            if (i < metListV.Count)
                return metListV[i];
            // A fresh empty set is returned for any index past the end and is not added to the
            // list.
            return new CmetSet();
        }
        /// <summary>
        /// Load data from a brimeto MET file (16-254) met epoch into an met epoch class.
        /// </summary>
        /// <param name="dat">MET file epoch to be loaded.</param>
        /// <returns>TRUE if a met record was found in the cdatType16_254 epoch</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool loadData(CdatType16_254 dat)
        {
            GPSTime observationTime = new GPSTime();
            CmetSet pressMet = new CmetSet();
            CmetSet tempMet = new CmetSet();
            CmetSet humidityMet = new CmetSet();
            CmetSet metDataTemp = new CmetSet();

            // The list is cleared before the check, so an epoch without met data ends up empty
            // while its previous time is kept.
            metListV.Clear();
            if (!dat.haveMet) {
                return false;
            }

            observationTime.gpsWeek = dat.gpsWeek;
            observationTime.secondsOfWeek = dat.timeOfWeek;
            // The time is set on the existing epochTimeV object, so it must not be null here; the
            // constructor assigns CdateTime.invalidTime to it.
            epochTimeV.setTime(observationTime);

            // Raw pressure is scaled by 0.1, so a stored value of 10132 becomes 1013.2.
            pressMet.observation = Convert.ToDouble(dat.pressure) * 0.1;
            pressMet.m_type = metTypeT.PR;
            pressMet.m_obsPresent = true;
            metDataTemp = pressMet;
            // Readings are always added in the order pressure, temperature, humidity, so the line
            // written by ToString lists values in that order.
            metListV.Add(metDataTemp);

            // Raw dry-bulb temperature is scaled by 0.01, so 2150 becomes 21.5.
            tempMet.observation = Convert.ToDouble(dat.tempDryBulb) * 0.01;
            tempMet.m_type = metTypeT.TD;
            tempMet.m_obsPresent = true;
            metDataTemp = tempMet;
            metListV.Add(metDataTemp);

            // Raw humidity is scaled by 0.1, so 655 becomes 65.5.
            humidityMet.observation = Convert.ToDouble(dat.humidity) * 0.1;
            humidityMet.m_type = metTypeT.HR;
            humidityMet.m_obsPresent = true;
            metDataTemp = humidityMet;
            metListV.Add(metDataTemp);

            return true;
        }
        /// <summary>
        /// Load data from a brimeto MET file (20-0) met epoch into an met epoch class.
        /// </summary>
        /// <param name="dat">MET file epoch to be loaded.</param>
        /// <returns>Always TRUE</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool loadData(CdatType20_0 dat) {
            GPSTime observationTime = new GPSTime();
            CmetSet pressMet = new CmetSet();
            CmetSet tempMet = new CmetSet();
            CmetSet humidityMet = new CmetSet();
            CmetSet metDataTemp = new CmetSet();

            // Unlike the 16-254 overload, this one has no presence flag to check and always loads
            // three readings.
            metListV.Clear();

            observationTime.gpsWeek = dat.gpsWeek;
            observationTime.secondsOfWeek = dat.timeOfWeek;
            epochTimeV.setTime(observationTime);

            pressMet.observation = Convert.ToDouble(dat.pressure) * 0.1;
            pressMet.m_type = metTypeT.PR;
            pressMet.m_obsPresent = true;
            metDataTemp = pressMet;
            metListV.Add(metDataTemp);

            tempMet.observation = Convert.ToDouble(dat.tempDryBulb) * 0.01;
            tempMet.m_type = metTypeT.TD;
            tempMet.m_obsPresent = true;
            metDataTemp = tempMet;
            metListV.Add(metDataTemp);

            humidityMet.observation = Convert.ToDouble(dat.humidity) * 0.1;
            humidityMet.m_type = metTypeT.HR;
            humidityMet.m_obsPresent = true;
            metDataTemp = humidityMet;
            metListV.Add(metDataTemp);

            return true;
        }
        /// <summary>
        /// Modifies a MetSet element at position i.
        /// Adds a metset to the end of the list if i is not smaller than the number of MetSets contained.
        /// If the met type is not supported, the element at position i is removed.
        /// </summary>
        /// <param name="input">metSet data to be placed at position i</param>
        /// <param name="i">the position at which to place the data</param>
        /// <returns>TRUE if the met type of the input is supported</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool setMetListElement(CmetSet input, int i) {
            // Only these six met types are accepted; any other type is never stored.
            if (input.type == metTypeT.PR || input.type == metTypeT.TD ||
                input.type == metTypeT.HR || input.type == metTypeT.ZW ||
                input.type == metTypeT.ZD || input.type == metTypeT.ZT) {
                //store observation at location i if it exists
                //otherwise add an element and store the observation
                if (i < metListV.Count) {
                    // The existing element is updated in place rather than replaced, so any other
                    // holder of a reference to metListV[i] sees the new values; input itself is
                    // not stored here.
                    metListV[i].obsPresent = input.obsPresent;
                    metListV[i].observation = input.observation;
                    metListV[i].type = input.type;
                }
                else {
                    // Any index at or past the end appends, so the element lands at position
                    // Count, not at i; an index of 10 on a list of 3 still yields index 3.
                    metListV.Add(input);
                }
                return true;
            }

            // An unsupported type at an existing position deletes that element, shifting every
            // later element down by one; past the end nothing changes.
            if (i < metListV.Count) {
                metListV.RemoveAt(i);
            }
            return false;
        }
        /// <summary>
        /// Return a string with the epoch time followed by the values of the observations present in this epoch.
        /// </summary>
        /// <returns>A string with the epoch time and the present observation values.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            // The writer uses the static number format so values are written the same way whatever
            // the thread culture.
            var str = new StringWriter(numberFormat);

            YMDHMS ymd = epochTimeV.getYMDHMS();
            // Only the last two digits of the year are written, so 2012 is written as 12.
            str.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(18566), ymd.year % 100);
            str.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(18566), ymd.month);
            str.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(18566), ymd.day);
            str.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(18566), ymd.hour);
            str.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(18566), ymd.min);
            // Seconds are truncated, not rounded, so 59.999 is written as 59.
            str.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(18566), (int)ymd.sec);

            foreach (CmetSet item in metListV) {
                // Readings with obsPresent false are skipped, so the number of values on the line
                // varies with the readings present.
                if (item.obsPresent) {
                    str.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(18588), item.observation);
                }
            }

            str.WriteLine();

            return str.ToString();
        }
        /// <summary>
        /// Provides access to the observation time of this epoch.  If assigned a time outside the supported range the value is set to the invalid time.
        /// </summary>
        /// <value>CdateTime containing the observation time</value>
        public CdateTime epochTime {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.epochTimeV;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Both bounds are inclusive; a time before minTime or after maxTime is replaced by
                // CdateTime.invalidTime rather than rejected.
                if (value >= minTime && value <= maxTime) {
                    this.epochTimeV = value;
                }
                else {
                    this.epochTimeV = CdateTime.invalidTime;
                }
            }
        }
        /// <summary>
        /// Provides access to the vector of met observations this epoch.
        /// </summary>
        /// <value>Vector of CMetSet data in use.</value>
        public List<CmetSet> metList {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return metListV;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // The list is stored by reference with no null check; a null here makes later
                // calls on the list throw.
                metListV = value;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CmetEpoch() {
            initializeRuntime();
            // The epoch starts with the invalid time and an empty list until data is loaded or
            // assigned.
            epochTimeV = CdateTime.invalidTime;
            metListV = new List<CmetSet>();
            VjMavP2CZmotwkJaytk(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void initializeRuntime() {
            xWbfRQdvYmjg8KV2MP0.EtV4J2deGAfcat7Bk0I.EHlcBsLzuPKBB();
        }
    }
}
