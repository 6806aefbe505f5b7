using System;
using System.Collections;

namespace Brimeto.Geodetic.Antenna
{
	public partial class AntennaEnumerator : IEnumerator, IEnumerable
	{
        /// <summary>
        /// Shared by every enumerator instance and filled once on first use by LoadCollection, so
        /// all copies walk the same list.
        /// </summary>
        private static ArrayList obj;

        private int position;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AntennaEnumerator()
        {
            Reset();
        }

        private ArrayList collection
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (obj == null)
                {
                    LoadCollection();
                }
                return obj;
            }
        }

        public object Current
		{
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Hands out a clone so callers cannot alter the shared cached antenna.
                return ((Antenna)collection[position]).Clone();
            }
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool MoveNext()
        {
            // Stops when the next index would equal Count; with an empty list this holds at once,
            // since -1 + 1 == 0.
            if ((position + 1) == collection.Count)
            {
                return false;
            }
            position++;
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Reset() { position = -1; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            // A shallow copy keeps its own position but still points at the same shared static
            // list, so several loops can run at once.
            return (System.Collections.IEnumerator)this.MemberwiseClone();
        }
	}
}
