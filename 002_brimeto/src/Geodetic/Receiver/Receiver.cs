using System;

namespace Brimeto.Geodetic.Receiver
{
    /// <summary>
    /// This class provides for extraction and storage of Receiver 
    /// information available in an RT27 message.  The data includes 
    /// the name of the receiver, its ID, Manufacturer's name, and 
    /// manufacturer's ID.
    /// </summary>
    public class Receiver
    {
        // Receiver identification number (assigned by the RT27 Publish Librarian).
        private short										        nID;

        // Receiver identification number (assigned before the RT27 Publish Librarian took the role).  
        // -1 for nOldID indicates that the newer receiver does not have an old recevier ID.
        private short										        nOldID;

        // Extensions to the data recording format. Particular bits are associated with 
        // cofiguration enhancement that are supported by the receiver or coordinate or reference position
        // systems available.
        private uint											    mRecordingFormat;

        // The number of Receiver_ID_Information sub-records (not including the first one).
        private short										        mNumberOfAlias;

        private ReceiverList receiver;

        // Name of the receiver.
        private string									        receiverName;

        // Manufacturer's ID.
        private short        mManufacturerId;

        // Manufacturer string.
        private string						 	    manufacturer;

        // Other Receiver config parameters will be here. Only raw measurements supported.
        private double[]                        mObsParams;

        // Extended ObeserVR Parameters Structure
        private double[]                        dExtObsParams;

        // Extended observation parameters record of the receiver.
        private ReceiverList.ValueTable extObsParamsInfo;

        //passed serial number
        private string passedSerialNumber;

        /******************Public methods *****************/

         /// <summary>
        /// The constructor for Receiver class
        /// </summary>
        public Receiver()
        {			
            // The lookup object must exist before any Get or Store call, since both go through it.
            receiver = new ReceiverList();
            passedSerialNumber = string.Empty;
            GetReceiverInfo(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4892));
        }

        public Receiver(string receiverName)
        {
            receiver = new ReceiverList();
            passedSerialNumber = string.Empty;
            GetReceiverInfo(receiverName);
        }

        public Receiver(short receiverID)
        {
            receiver = new ReceiverList();
            passedSerialNumber = string.Empty;
            getReceiverInfo(receiverID);			
        }

        public Receiver(short receiverID, bool L2Available)
        {
            receiver = new ReceiverList();
            // If the lookup throws, the constructor fails before the serial number is initialised.
            GetReceiverInfo(receiverID, L2Available);			
            passedSerialNumber = string.Empty;
        }

        /// <summary>
        /// The named receiver with the serial number it was passed.
        /// </summary>
        public Receiver(string receiverName, string serialNumber)
        {
            receiver = new ReceiverList();
            passedSerialNumber = serialNumber;
            GetReceiverInfo(receiverName);
        }

        internal Receiver(ReceiverEntry recInfo)
        {
            passedSerialNumber = string.Empty;
            // The lookup object is still needed here even though the record is supplied, because
            // StoreReceiverInfo fetches extended parameters through it.
            receiver = new ReceiverList();
            //store data for the receiver
            StoreReceiverInfo(recInfo);
        }

        private void GetReceiverInfo(string name)
        {
            ReceiverEntry recInfo = receiver.GetReceiverEntryByName(name);
            StoreReceiverInfo(recInfo);
        }

        private void getReceiverInfo(short receiverID)
        {
            // IDs below 10 are not looked up by number. They fall back to the same default lookup
            // the parameterless constructor uses.
            if (receiverID < 10)
            {
                GetReceiverInfo(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4892));
            }
            else
            {
                ReceiverEntry recInfo = receiver.GetReceiverEntryById(receiverID);
                StoreReceiverInfo(recInfo);
            }
        }

        private void GetReceiverInfo(short receiverID, bool L2Available)
        {
            ReceiverEntry recInfo = receiver.GetReceiverEntryByOldTNLId(receiverID, L2Available);
            StoreReceiverInfo(recInfo);
        }

        private void StoreReceiverInfo(ReceiverEntry recInfo)
        {
            nID = recInfo.Id;
            nOldID = recInfo.TnlId;
            mRecordingFormat = recInfo.Flags;
            mNumberOfAlias = recInfo.NumberOfAlias;
            receiverName = recInfo.Name;
            mManufacturerId = recInfo.ManufacturerId;
            manufacturer = recInfo.Manufacturer;
            mObsParams = recInfo.Limits;
            // The extended parameter lookup is keyed by nID, so nID must be assigned above before
            // this call.
            extObsParamsInfo = (ReceiverList.ValueTable)receiver.GetExtendedObsParms(nID);		
            // The cast assumes the extended record returns a double array; any other type throws
            // InvalidCastException.
            dExtObsParams = (double[])extObsParamsInfo.Values;
        }

        
        /// <summary>
        /// Provides for the retrieving of an extended observation parameter 
        /// using row and column parameters.
        /// </summary>
        /// <param name="raw">The row from which the extended observation parameter 
        /// will be selected.</param>
        /// <param name="column">The column from which the extended observation 
        /// parameter will be selected.</param>
        /// <returns>gets an extended observation element</returns>
        public double GetExtObsElement( int raw, int column )
        {
            // Reads from the extended record stored at construction, so the values reflect the
            // receiver looked up then.
            return extObsParamsInfo.GetValue(raw, column);
        }

        
        /// <summary>
        /// Gets the name of the receiver
        /// </summary>
        public string Name
        {
            get
            {
                return receiverName;
            }
        }

        /// <summary>
        /// Get the manufacturer of the receiver
        /// </summary>
        public string Manufacturer
        {
            get
            {
                return manufacturer;
            }
        }

        /// <summary>
        /// Gets the ID of the receiver...this is not the serial number	
        /// </summary>
        public short Id
        {
            get
            {
                return nID;
            }
        }

        /// <summary>
        /// A value of -1 means the receiver has no old ID.
        /// </summary>
        public short OldId 
        {
            get
            {
                return nOldID;
            }
        }

        /// <summary>
        /// Recording format bits as read from the receiver record.
        /// </summary>
        public uint Flag
        {
            get
            {
                return mRecordingFormat;
            }
        }

        /// <summary>
        /// Counts the alias sub-records after the first one.
        /// </summary>
        public short NumberOfAlias
        {
            get
            {
                return mNumberOfAlias;
            }
        }

        public short ManufacturerId
        {
            get
            {
                return mManufacturerId;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so changes by a caller are seen by this instance.
        /// </summary>
        public double[] ObsParams
        {
            get
            {
                return mObsParams;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so changes by a caller are seen by this instance.
        /// </summary>
        public double[] ExtendedObsParams
        {
            get
            {
                return dExtObsParams;
            }
        }

        public string SerialNumber
        {
            get { return passedSerialNumber; }

            set 
            { 
                // The serial number can be assigned only once. A second assignment while a
                // non-empty value is held throws. Assigning null or an empty string leaves it open
                // to a later assignment.
                if (passedSerialNumber == null || passedSerialNumber == string.Empty)
                {
                    passedSerialNumber = value;
                }
                else
                {
                    throw new ApplicationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42520));
                }
            }
        }

        public override bool Equals(object obj)
        {            
            Receiver other = obj as Receiver;
            if (other == null)
                return false;
            else
            {
                // Receivers are equal only when serial number, ID and name all match, with strings
                // compared by value. Two receivers with no serial number assigned compare equal
                // when ID and name match.
                if (this.SerialNumber == other.SerialNumber)
                {
                    if (this.Id == other.Id)
                    {
                        if (this.Name == other.Name)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
        }
        
        public override int GetHashCode()
        {
            // Uses the same three fields as Equals, so equal receivers give equal hash codes.
            return this.Id.GetHashCode() + this.Name.GetHashCode() + this.SerialNumber.GetHashCode();
        }
    }
}
