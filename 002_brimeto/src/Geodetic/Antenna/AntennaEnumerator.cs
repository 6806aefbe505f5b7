/*
 * Lists the antennas the native library knows. The list is fetched once into a static list that
 * every instance shares, and items are handed out through Clone. The first read of the collection
 * property fills the list, and each enumerator keeps only its own cursor. GetEnumerator copies the
 * enumerator, so each foreach walks the shared list with a position of its own.
 */
using System;
using System.Collections;
using System.Text;

namespace Brimeto.Geodetic.Antenna
{
	public partial class AntennaEnumerator : IEnumerator, IEnumerable
	{
        /// <summary>
        /// Shared by all instances. It stays null until a load completes, so a load that throws is
        /// tried again on the next access.
        /// </summary>
        private static ArrayList obj;

        /// <summary>
        /// Index of the current item; -1 means before the first item, where Current throws from the
        /// ArrayList indexer.
        /// </summary>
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
                return ((Antenna)collection[position]).Clone();
            }
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool MoveNext()
        {
            // Stops without moving at the last index. With 3 antennas, position goes -1, 0, 1, 2
            // and the fourth call returns false; with none, the first call returns false.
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
        private static void LoadCollection()
        {
            ArrayList antennas = new ArrayList();
            StringBuilder name = new StringBuilder(256);
            StringBuilder next = new StringBuilder(256);

            // The library hands out its antenna names in turn: asked for the name that follows a
            // name (the empty name for the first), it gives the next one, and false after the last.
            while (DradeRen.AntennaReceiverInterop.GetAntennaAttribute(name, (int)brimeto.convertToRinex.AntennaAttributeType.ANT_NAME, next))
            {
                antennas.Add(Antenna.ReadFromLibrary(next.ToString()));
                // Replaced by the name just read, so the next call asks for the name after it.
                name = new StringBuilder(next.ToString(), 256);
            }
            obj = antennas;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            // The copy carries this instance's position, so a new enumerator yields a copy that
            // starts before the first item.
            return (System.Collections.IEnumerator)this.MemberwiseClone();
        }
	}
}
