using System;
using System.Collections;
using Brimeto.DiskIO;

namespace Brimeto.Geodetic.Antenna
{
	public class AntennaModel
	{
        private readonly AntennaModelData m_model;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static AntennaModel CreateObject(string modelName)
        {
            foreach (AntennaModel model in new AntennaModelEnumerator())
            {
                // The match ignores case, and the first model in enumeration order wins.
                if (model.Name.Equals(modelName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return model;
                }
            }
            // Runs only after every model has been checked without a match.
            throw new ArgumentException( "Cannot create data( Missing " + modelName + ")");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal AntennaModel(AntennaModelData m)
		{
            this.m_model = m;
		}

		/// <summary>
		/// return m_model.Name.
		/// </summary>
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.m_model.Name;
            }
        }

		/// <summary>
		/// return m_model.Description.
		/// </summary>
        public string Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.m_model.Description;
            }
        }

		/// <summary>
		/// return m_model.PCTEntry.
		/// </summary>
		public string PCTEntry
		{
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.m_model.PCTEntry;
            }
		}
	}

	public partial class AntennaModelEnumerator : System.Collections.IEnumerator, System.Collections.IEnumerable
	{
        /// <summary>
        /// Holds the model data that Current wraps; it is replaced as the enumeration moves
        /// forward.
        /// </summary>
        private AntennaModelData data;

        private bool ended;

        private bool reset;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AntennaModelEnumerator()
		{
            Reset();
		}
 
		/// <summary>
		/// Returns current antenna model.
		/// </summary>
        public object Current
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (this.ended)
                {
                    // Current cannot be read once the enumeration has ended.
                    throw new InvalidOperationException();
                }

                // Each read builds a new wrapper around the same data object, so two reads return
                // distinct objects.
                return new AntennaModel(this.data);
            }
        }

		/// <summary>
		/// Reset the enumerator.
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Reset()
		{
			// Marks that the next MoveNext has to start again from the beginning.
			this.reset = true;

			this.ended = false;
		}

		/// <summary>
		/// Moves to the next antenna model.
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool MoveNext()
		{
			// Pending: the list of the antenna models comes from the antenna INI files (AntennaINI).
			throw new NotImplementedException("AntennaModelEnumerator.MoveNext");
		}

		/// <summary>
		/// Returns itself as IEnumerator.
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.Collections.IEnumerator GetEnumerator()
		{
			// The shallow copy shares the data reference but keeps its own ended and reset flags.
			return (System.Collections.IEnumerator)this.MemberwiseClone();
		}
	}

	/// <summary>
	/// One antenna model: its name, description and phase correction table entry.
	/// </summary>
	internal class AntennaModelData
	{
		internal readonly string Name;

		internal readonly string Description;

		internal readonly string PCTEntry;

		internal AntennaModelData(string name, string description, string pctEntry)
		{
			Name = name;
			Description = description;
			PCTEntry = pctEntry;
		}
	}
}
