/*
 * Reassembles a multi-page binary reply into one buffer and writes its four-byte header back out.
 * Each unpackData call reads a header of subtype, one byte packing page number and total, reply
 * number and flags. It then appends the rest of the record's data to m_ba at m_LookAhead. Reply
 * number, page count and the open-set flag carry over between calls, so the pages of one reply are
 * fed one after another.
 */
using System;


namespace brimeto.file
{
	public abstract class CtcomTypex57 : CtcomRecord
	{
		/// <summary>
		/// The pages of a set collected: at most 15 pages of at most 251 bytes after the common part.
		/// </summary>
		private byte[] m_ba = new byte[15 * 251];
 
		private byte m_bFlags;

		private uint m_uReserved;
 
		private byte m_bPageCount;
 
		private byte m_bPageTotal;
 
		private bool m_bPartialSet;
 
		private byte m_bReplyNumber;
 
		private byte m_bSubType;
 
		public static System.Resources.ResourceManager m_LocRM = new System.Resources.ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", typeof(CtcomTypex57).Assembly);
 
		private uint m_LookAhead;

		internal override uint unpackData()
		{
			byte pageNumber;
			byte replyNum;
			uint wOffset;
			uint cCount;
 
			wOffset = 0;
			// Four bytes is the header size; shorter data is rejected before any state changes.
			if (base.data.Length < 4)
			{
				throw new CbrimetoReadingException(m_LocRM.GetString("brimeto_badbinaryreply"));
			}
			m_bSubType = base.data[wOffset++];
			// The high nibble is this page's number and the low nibble the total, e.g. 0x23 is
			// page 2 of 3.
			pageNumber = System.Convert.ToByte((base.data[wOffset] >> 4)  &  15);
			m_bPageTotal = System.Convert.ToByte(base.data[wOffset++] & 15);
			replyNum = base.data[wOffset++];
			m_bFlags = base.data[wOffset++];
			// A new reply starts when no set is open or page 1 arrives; any other page must repeat
			// the stored reply number.
			if (!m_bPartialSet || pageNumber == 1)
			{
				replyNumber = replyNum;
				m_LookAhead = 0;
				m_bPageCount = 0;
				m_ba.Initialize();
			}
			else if (replyNumber != replyNum)
			{
				throw new CbrimetoReadingException(m_LocRM.GetString("brimeto_badbinaryreply"));
			}
			// The set stays open until the page whose number equals the total, so pages 1 and 2 of
			// 3 leave it open.
			m_bPartialSet = (m_bPageTotal != pageNumber);
			// Append the extra data to the collected pages.
			cCount = System.Convert.ToUInt32(base.data.Length - wOffset);
			// The sum is taken as ulong so it cannot wrap, and it must fit 15 * 251 = 3765 bytes.
			if ((ulong)m_LookAhead + cCount > (ulong)m_ba.Length)
			{
				throw new CbrimetoReadingException(m_LocRM.GetString("brimeto_badbinaryreply"));
			}
			for (uint i = 0; i < cCount; ++i)
			{
				m_ba[i + m_LookAhead] = base.data[i + wOffset];
			}
			m_LookAhead += cCount;
			m_bPageCount++;
			wOffset = 0;
			// When a set closes, the pages received must equal the total; a total of 0 skips this
			// check.
			if (!m_bPartialSet && m_bPageTotal != 0 && m_bPageCount != m_bPageTotal)
			{
				throw new CbrimetoReadingException(m_LocRM.GetString("brimeto_badbinaryreply"));
			}
			return wOffset;
		}
 
		internal override uint packData()
		{
			uint wOffset;
 
			wOffset = 0;
			base.data[wOffset++] = subType;
			// The page count goes where unpackData reads the page number, in the high nibble.
			base.data[wOffset] = System.Convert.ToByte((m_bPageCount << 4)  &  240);
			base.data[wOffset++] |= System.Convert.ToByte(m_bPageTotal & 15);
			base.data[wOffset++] = replyNumber;
			base.data[wOffset++] = flags;
			return wOffset;
		}
 
		public byte[] data
		{
			get
			{
				return this.m_ba;
			}
			set
			{
				this.m_ba = value;
			}
		}
 
		public byte flags
		{
			get
			{
				return this.m_bFlags;
			}
			set
			{
				this.m_bFlags = value;
			}
		}
 
		public byte pageCount
		{
			get
			{
				return this.m_bPageCount;
			}
			set
			{
				// Only the low four bits are kept so the value fits a nibble, e.g. 17 is stored as
				// 1.
				this.m_bPageCount = System.Convert.ToByte(value & 15);
			}
		}
 
		public byte pageTotal
		{
			get
			{
				return this.m_bPageTotal;
			}
			set
			{
				this.m_bPageTotal = System.Convert.ToByte(value & 15);
			}
		}
 
		public bool partialSet
		{
			get
			{
				return m_bPartialSet;
			}
		}
 
		public byte replyNumber
		{
			get
			{
				return this.m_bReplyNumber;
			}
			set
			{
				this.m_bReplyNumber = value;
			}
		}
 
		public byte subType
		{
			get
			{
				return this.m_bSubType;
			}
			set
			{
				this.m_bSubType = value;
			}
		}
	}
}
