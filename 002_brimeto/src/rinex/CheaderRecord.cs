/*
 * Holds one RINEX header line split into a 60-character data part and a 20-character label. The
 * string constructor and setRecord pad short input with spaces to 80 characters before slicing it.
 * The two-string constructor and the property setters instead cut values down to their limits and
 * keep shorter values as given, so stored strings may be shorter than their maximum.
 */
namespace brimeto.rinex {
    using System.Runtime.CompilerServices;

	public class CheaderRecord {

		public const int maxFirst60Len = 60;

		public const int maxLabelLen = 20;

		public const int maxRecordLen = 80;

        [MethodImpl(MethodImplOptions.NoInlining)]
		public CheaderRecord() {
			_first60 = "";
			_label = "";
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public CheaderRecord(string input) {
			// parse from input string
			if (input.Length < CheaderRecord.maxRecordLen)
				input = FillWithSpaces(input, CheaderRecord.maxRecordLen);
			// Padding first keeps both Substring calls in range; a longer input keeps only its
			// first 80 characters.
			_first60 = input.Substring(0, CheaderRecord.maxFirst60Len);
			_label = input.Substring(CheaderRecord.maxFirst60Len,
				CheaderRecord.maxLabelLen);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheaderRecord(CheaderRecord header) {
			_first60 = header._first60;
			_label = header._label;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public CheaderRecord(string _label, string _first60) {
			if (_label.Length > CheaderRecord.maxLabelLen)
				this._label = _label.Substring(0, CheaderRecord.maxLabelLen);
			else
				this._label = _label;
			if (_first60.Length > CheaderRecord.maxFirst60Len) {
				this._first60 = _first60.Substring(0, CheaderRecord.maxFirst60Len);
				return;
			}
			this._first60 = _first60;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		private string FillWithSpaces(string text, int length) {
            string padding;

            if (text.Length < length) {
				padding = new string(' ', length - text.Length);
				text += padding; // append spaces
			}
			return text;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void setRecord(string input) {
			if (input != null && input.Length < CheaderRecord.maxRecordLen)
				input = FillWithSpaces(input, CheaderRecord.maxRecordLen);
			_first60 = input.Substring(0, CheaderRecord.maxFirst60Len);
			_label = input.Substring(CheaderRecord.maxFirst60Len,
				CheaderRecord.maxLabelLen);
		}

		public string first60 {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get { return _first60; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				// Truncation keeps the data part within columns 1 to 60 so it never runs into the
				// label.
				if (value.Length > CheaderRecord.maxFirst60Len) {
					_first60 = value.Substring(0, CheaderRecord.maxFirst60Len);
					return;
				}
				_first60 = value;
			}
		}

		public string label {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _label; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
				if (value.Length > CheaderRecord.maxLabelLen) {
					_label = value.Substring(0, CheaderRecord.maxLabelLen);
					return;
				}
				_label = value;
			}
		}

		//#######################################
		// private fields
		//#######################################

        private string _first60;
        private string _label;

	}

}
