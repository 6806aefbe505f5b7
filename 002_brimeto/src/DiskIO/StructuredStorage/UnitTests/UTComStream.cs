/*
 * NUnit tests that check a stream created inside a structured storage file behaves as a .NET
 * Stream once wrapped in ComStream. Before each test a fresh storage file is created, and after
 * each test it is released. Fidelity writes a double, an int and a string, rewinds, and reads them
 * back.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using NUnit.Framework;
using Brimeto.Base;

namespace Brimeto.DiskIO.StructuredStorage.UnitTests
{
	// Fixture
	[TestFixture]
	public class UTComStream
	{
		protected IStorage m_StructStorage;

		[SetUp]
		public void FixtureSetup()
		{
			// STGM_CREATE replaces any existing file of this name, so each test starts from an
			// empty storage.
			m_StructStorage = CreateStorage( "PlanExA.sos" );
		}

		[TearDown]
		public void FixtureTeardown()
		{
			if ( m_StructStorage != null )
			{
				// Releasing the COM reference lets the exclusively shared file be created again
				// before the next test.
				Marshal.ReleaseComObject( m_StructStorage );
				m_StructStorage = null;
			}
		}
		[Test]
		public void Creation()
		{
			ComStream cs = new ComStream( m_StructStorage.CreateStream( "TestStream", STGM.STGM_READWRITE |
				STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, 0, 0 ) );
			cs.Close();
		}
		[Test]
		public void Fidelity()
		{
			ComStream cs = new ComStream( m_StructStorage.CreateStream( "TestJunk",
				STGM.STGM_READWRITE | STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, 0, 0 ) );
			try
			{
				BinaryWriter bw = new BinaryWriter( cs );
				bw.Write( 12.3 );
				bw.Write( 80021 );
				bw.Write( "This is a test" );

				// Without rewinding, reads would start after the written data.
				cs.Position = 0;
				BinaryReader br = new BinaryReader( cs );
				double testd = br.ReadDouble();
				Assert.AreEqual( 12.3, testd, 0.000001 );
				int testi = br.ReadInt32();
				Assert.AreEqual( 80021, testi );
				string tests = br.ReadString();
				Assert.AreEqual( "This is a test", tests );
			}
			finally
			{
				if ( cs != null )
				{
					cs.Dispose();
				}
			}
		}
		public static IStorage CreateStorage( string FileName )
		{
			object o;
			// The interface GUID tells the API which interface to return in o.
			Guid g = typeof ( IStorage ).GUID;

			int retValue = UnsafeNativeMethods.StgCreateStorageEx( FileName,
				STGM.STGM_READWRITE | STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, STGFMT.STGFMT_STORAGE, 0,
				IntPtr.Zero, IntPtr.Zero, ref g, out o );
			// A non-negative HRESULT means success; a negative one becomes the COMException error
			// code.
			if ( retValue >= 0 )
				return ( IStorage )o;
			throw new COMException( "Could not open Structured Storage file.", retValue );
		}
	}
}
