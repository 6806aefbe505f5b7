/*
 * Supplies a fixed, sorted set of receiver names as the only allowed values for a property edited
 * through this StringConverter. The constructor walks CrinexFile.receiverList once and keeps the
 * Name of each receiver whose Manufacturer equals either of two strings returned by BZXpPqfLm2. It
 * then sorts those names, and the standard-values overrides hand the list out unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using Brimeto.Geodetic.Receiver;
using System.Collections;
using brimeto.rinex;
using System.ComponentModel;
namespace DradeRen.Converters {
    internal class ReceiverNameConverter : System.ComponentModel.StringConverter {
        private ArrayList receiverNames = new ArrayList();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReceiverNameConverter() {
            // The list is built here, so receivers registered later appear only in converters
            // constructed afterwards.
            foreach (int receiverId in CrinexFile.receiverList) {
                Receiver receiver = (Receiver)CrinexFile.getReceiver(receiverId);
                if (receiver.Manufacturer == DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29158)
                    || receiver.Manufacturer == DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29176)) {
                    receiverNames.Add(receiver.Name);
                }
            }
            receiverNames.Sort();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(receiverNames);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
            // True marks the list as exclusive, so editors offer only these names rather than free
            // text.
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return true;
        }
    }
}
