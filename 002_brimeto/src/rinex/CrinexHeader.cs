using System.IO;

namespace brimeto.rinex
{
	/// <summary>The CrinexHeader class manages reading an image of 80-character fixed-record with label,
	/// or more casually <em><quote>header</quote></em>. It is used as a component of any
	/// <see cref="CrnxFileSeries"/>.<remarks><para>This class is not completely functional, in that it will
	/// be used in a loser-tolerant way: a RINEX <term>header</term> with a few misspelling could easily be
	/// found to be unusable by this class. It is designed to work with the headers of the main RINEX types,
	/// 2, 3, and (BETA) 4. Version 1 is obsolescent, so minor glitches are not worth much effort.</para>
	/// </remarks></summary>
	public class CrinexHeader
	{
		#region Constructors
		/// <summary>Creates a new CrinexHeader object, initially empty. This is received data - do not overfill!
		/// The overhead is exceeding one obsolescent 80-char line is small, but approx 10k RINEX 3 <term>headers</term>
		/// is significant!</summary>
		public CrinexHeader()
		{
			JumpToHeaderImage = new System.Collections.Generic.List<CheaderRecord>(0);
		}
		
		/// <summary>Constructs a CrinexHeader object keeping an existing CrnxHeaderRecord image, may be a blank header made previously.</summary>
		/// <param name="inputImage">The list of CrinexHeaderRecord originating from the input file. The input record passed to
		/// this method will be retained. You can add to it, etc.</param>
		public CrinexHeader(System.Collections.Generic.List<CheaderRecord> inputImage)
		{
			JumpToHeaderImage = new System.Collections.Generic.List<CheaderRecord>(0);
			// The caller's list is kept, not copied: changes made through either reference show up
			// in both, and the empty list built just above is discarded.
			JumpToHeaderImage = inputImage;
		}
		#endregion
		#region Public methods
		/// <summary>Appends a comment record to the <term>headerfile</term>, typically version or ID.</summary>
		/// <param name="comment">The comment to append.</param>
		public void appendComment(string comment)
		{
			// The label is passed padded with spaces to a fixed width.
			JumpToHeaderImage.Add(new CheaderRecord("COMMENT    ", comment));
		}
		/// <summary>Appends a CRINEX header record given the complete CrinexHeaderRecord object.</summary>
		/// <param name="addedRec">The record to append. Effectively copied.</param>
		public void appendRecord(CheaderRecord addedRec)
		{
			// A copy is stored, so the caller may go on changing addedRec without altering the
			// header.
			JumpToHeaderImage.Add(new CheaderRecord(addedRec));
		}
		/// <summary>Appends an 80-character CRINEX header record given the label and contents.</summary>
		/// <param name="label">The column 60-80 label of the header record being created.</param>
		/// <param name="record">The body of the header record, 1-60.</param>
		public void appendRecord(string label, string record)
		{
			JumpToHeaderImage.Add(new CheaderRecord(label,record));
		}
		/// <summary>Erases the entire image forever. Start from a new object if you want a new one.</summary>
		public void clear()
		{
			JumpToHeaderImage.Clear();
		}
		/// <summary>Deletes the first header record found that starts with the given string in col 61-80.</summary>
		/// <param name="label">The distinctive start of the record you want to delete.</param>
		public void deleteRecord(string label)
		{
			int recInex;
			// Walks records in stored order and removes only the first match, then returns; later
			// records with the same label stay.
			for(recInex=0; recInex<count; recInex++)
			{
				// A stored label matches when it equals the start of the given label, so "COMMENT"
				// matches a given "COMMENT    x"; a given label shorter than a stored one does
				// not match.
				if(label.StartsWith(JumpToHeaderImage[recInex].label, System.StringComparison.Ordinal))
				{
					JumpToHeaderImage.RemoveAt(recInex);
					return;
				}
			}
		}
		/// <summary>Returns the record with the matching label.
		/// Does <emphasis>not</emphasis> destroy anything.</summary>
		/// <param name="label">The label of the record to get.</param>
		/// <returns><see cref="CheaderRecord"/> object if found, otherwise null.</returns>
		public CheaderRecord getRecord(string label)
		{
			int recInex = 0;
			while(recInex<count)
			{
				// Same prefix rule as deleteRecord: the first record whose whole label starts the
				// given one is returned, so when several records share a label, only the earliest
				// is ever found.
				if(label.StartsWith(JumpToHeaderImage[recInex].label, System.StringComparison.Ordinal))
					return JumpToHeaderImage[recInex];
				recInex++;
			}
			return null;
		}
		/// <summary>Insert a record in the header, immediately after record containing a designated label
		/// at the beginning of the first kvp following the given one.</summary>
		/// <param name="label">The lebel to be inserted after.</param>
		/// <param name="addedRec">Record to add.</param>
		public void insertRecAfterLabel(string label, CheaderRecord addedRec)
		{
			int recInex = 0;
			for(; recInex<count; recInex++)
			{
				// Stops at the first match; recInex equals count when nothing matched, which the
				// check below relies on.
				if(label.StartsWith(JumpToHeaderImage[recInex].label, System.StringComparison.Ordinal))
					break;
			}
			// With no matching label nothing is inserted and no error is raised, so the caller
			// cannot tell the record was dropped.
			if(recInex<count)
			{
				// A copy of addedRec is inserted, so later changes to the caller's object do not
				// reach the header.
				JumpToHeaderImage.Insert(recInex+1,new CheaderRecord(addedRec));
			}
		}
		/// <summary>Insert a record in the header, immediately before record containing a designated label.</summary>
		/// <param name="label">The lebel to be inserted before.</param>
		/// <param name="addedRec">Record to add.</param>
		public void insertRecBeforeLabel(string label, CheaderRecord addedRec)
		{
			int recInex = 0;
			for(; recInex<count; recInex++)
			{
				if(label.StartsWith(JumpToHeaderImage[recInex].label, System.StringComparison.Ordinal))
					break;
			}
			if(recInex<count)
			{
				// Inserting at the matched index pushes the matched record down by one, placing
				// the copy directly before it.
				JumpToHeaderImage.Insert(recInex,new CheaderRecord(addedRec));
			}
		}
		/// <summary>Once found (by label), rewrites a record in the header.</summary>
		/// <param name="label">The label of the line to be overwritten.</param>
		/// <param name="newFirst60">The record to replace the first sixty positions of the found kvp with.</param>
		public void overwriteRecord(string label, string newFirst60)
		{
			int recInex = 0;
			for(; recInex<count; recInex++)
			{
				if(label.StartsWith(JumpToHeaderImage[recInex].label, System.StringComparison.Ordinal))
				{
					// Changes the stored record in place; the label is kept and only the first
					// sixty positions are replaced.
					JumpToHeaderImage[recInex].first60 = newFirst60;
					return;
				}
			}
		}
		/// <summary>Show what we have, for debug.</summary>
		/// <returns>The contents, one line per record.</returns>
		public override string ToString()
		{
			System.IO.StringWriter recordHold;
			recordHold = new System.IO.StringWriter();
			foreach(CheaderRecord letter in JumpToHeaderImage)
			{
				// Body first, padded to 60 columns, then label, so each line reads in file order
				// with the label in columns 61-80.
				recordHold.WriteLine("{0,-60}{1}", letter.first60, letter.label);
			}
			return recordHold.ToString();
		}
		/// <summary>Make an 'rinex file' capable 80-char image of the header. This should be followed by
		/// reading the necessary data for the time epochs.</summary>
		/// <param name="outputStream">The output file to write to.</param>
		public void writeHeaderImage(StreamWriter outputStream)
		{
			foreach(CheaderRecord kvp in JumpToHeaderImage)
			{
				// Records are written in list order, so the order of appends and inserts is the
				// order of lines in the output file. The body is padded to 60 columns, so the
				// label starts in column 61.
				outputStream.WriteLine("{0,-60}{1}", kvp.first60, kvp.label);
			}
		}
		#endregion
		#region Properties
		/// <summary>Give the count of records in this CRINEX header.</summary>
		public int count
		{
			get { return JumpToHeaderImage.Count; }
		}
		/// <summary>Exposes the header image data member to outsiders.</summary>
		protected System.Collections.Generic.List<CheaderRecord> headerImage
		{
			get { return JumpToHeaderImage; }
			set {JumpToHeaderImage = value; }
		}
		#endregion
		#region Private Data Members
		/// <summary>The inner image of the header, same as in a RINEX file, but having an interface aimed at
		/// this application, with access to label and such, for updates.</summary>
		private System.Collections.Generic.List<CheaderRecord> JumpToHeaderImage;
		#endregion
	}
}
