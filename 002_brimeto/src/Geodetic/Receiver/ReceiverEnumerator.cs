using System;
using System.Collections;

namespace Brimeto.Geodetic.Receiver
{
    /// <summary>
    /// Lists receivers in the order the native library returns them, wrapping each entry in
    /// a Receiver.
    /// </summary>
    public class ReceiverEnumerator : IEnumerable
    {
        public IEnumerator GetEnumerator()
        {
            return new ReceiverEnum();
        }

        /// <summary>
        /// Holds the native walk handle; each enumeration starts its own walk from a zero handle.
        /// </summary>
        private class ReceiverEnum : IEnumerator
        {
            #region Private attributes

            bool m_bEnd = false;
            /// <summary>
            /// Zero means the walk has not started yet, so Current throws before the first
            /// MoveNext.
            /// </summary>
            IntPtr m_pReceiverHandle = IntPtr.Zero; // Handle on the receiver object.
            ReceiverEntry m_RxEntry = new ReceiverEntry(); // Current entry

            #endregion

            #region Default specific methods

            /// <summary>
            /// Constructor.
            /// </summary>
            public ReceiverEnum()
            {
                // Setting the handle to zero makes the next native call restart at the first
                // receiver.
                Reset();
            }

            /// <summary>
            /// Reset the enumerator to the beginning.
            /// </summary>
            public void Reset()
            {
                m_pReceiverHandle = IntPtr.Zero;
                m_bEnd = false;
            }

            /// <summary>
            /// Gets current receiver element.
            /// </summary>
            public object Current
            {
                get
                {
                    // Throws both before the first MoveNext and after the end is reached, as
                    // IEnumerator requires.
                    if (m_bEnd || m_pReceiverHandle == IntPtr.Zero)
                    {
                        throw new InvalidOperationException();
                    }
                    // A new Receiver is built on every read of Current, from the entry itself.
                    return new Receiver(m_RxEntry);
                }
            }

            /// <summary>
            /// Advances the enumerator to the next receiver.
            /// </summary>
            public bool MoveNext()
            {
                // Any nonzero code ends the enumeration, so a failure in the library looks like an
                // empty or shorter list. Once ended, calling MoveNext again still asks the library
                // with the last handle unless Reset is called first.
                int error = RxInfo.RxInfoNative.GetNextReceiverEntry(ref m_pReceiverHandle, out m_RxEntry, true);
                if (error != 0)
                {
                    m_bEnd = true;
                    return false;
                }
                return true;
            }

            #endregion
        }
    }
}
