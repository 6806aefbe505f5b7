using System;
using System.Collections;
using Brimeto.DiskIO;

namespace Brimeto.Geodetic.Antenna
{
	public class AntennaModel
	{
        private readonly AntennaModelData m_model;

        /// <summary>
        /// The model whose phase correction table the antennas use; null until one is set.
        /// </summary>
        private static AntennaModel currentModel;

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

        /// <summary>
        /// Makes the named model the current one; false, and the current model kept, when no
        /// model has that name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool SetCurrentAntennaMethod(string modelName)
        {
            try
            {
                currentModel = CreateObject(modelName);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Name of the current model, empty while none is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetCurrentAntennaModel()
        {
            return (currentModel == null) ? String.Empty : currentModel.Name;
        }

        internal static AntennaModel Current
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return currentModel;
            }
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

        /// <summary>
        /// Number of the entry read last; keys are numbered from 1.
        /// </summary>
        private int entry;

        /// <summary>
        /// False while the standard antenna INI file is read, true for the custom one after it.
        /// </summary>
        private bool custom;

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
			if (this.reset)
			{
				this.reset = false;
				this.custom = false;
				this.entry = 0;
			}

			// The models are the entries "name, description, phase table file" of the default
			// group: those of the standard file, then those of the custom file. Each file's list
			// ends at its first missing entry.
			while (!this.ended)
			{
				try
				{
					string[] fields = new AntennaINI(this.custom).GetString(ProfileAPI.DEFAULTGROUP,
						string.Format(ProfileAPI.DEFAULTFIELD, this.entry + 1)).Split(',');
					this.entry++;
					this.data = new AntennaModelData(fields[0].Trim(),
						(fields.Length > 1) ? fields[1].Trim() : String.Empty,
						(fields.Length > 2) ? fields[2].Trim() : String.Empty);
					return true;
				}
				catch (InvalidOperationException)
				{
					this.ended = this.custom;
					this.custom = true;
					this.entry = 0;
				}
			}
			return false;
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
