/*
 * NUnit tests that walk a ReceiverEnumerator with foreach, checking receiver names at fixed
 * positions and a minimum total count.
 */
using System;
using NUnit.Framework;

namespace Brimeto.Geodetic.Receiver.UnitTests
{
	[TestFixture]
	public class UTReceiverEnumerator : UTRecBase
	{
		/// <summary>
		/// Setup
		/// </summary>
		[SetUp]
		public override void SetUp()
		{
			base.SetUp();
		}

		/// <summary>
		/// Test enumeration
		/// </summary>
		[Test]
		public void TestEnumerator()
		{
			int tempInt = 0;
			// Positions are zero-based because tempInt is raised after the switch, so the second
			// receiver meets case 1 and the fifth meets case 4.
			foreach (Receiver receiver in new ReceiverEnumerator())
			{
				switch (tempInt)
				{
					case 1:
						Assert.AreEqual("Ashtech", receiver.Name, " ### Fail - ReceiverEnumerator - receiver - ");
						break;
					case 4:
						Assert.AreEqual("Sokkia", receiver.Name, " ### Fail - ReceiverEnumerator - receiver - ");
						// Returning ends enumeration after the fifth receiver.
						return;
				}
				tempInt++;
			}
		}

		[Test]
		public void NumberOfReceivers()
		{
			int numOfUsedRecs = 0;
			int notUsedRecs = 0;
        
			foreach (Receiver rec in new ReceiverEnumerator())
			{
				if (rec.Manufacturer == "not_used")
					numOfUsedRecs++;
				else
					notUsedRecs++;
			}
			Console.WriteLine("ReceiverEnumerator - Number Of Receivers");
			Console.WriteLine("Number Of Used Receivers: {0} \nNumber Of Not Used Receivers: {1}", numOfUsedRecs, notUsedRecs);
			// Only the sum of both counters is checked, so the split between them does not change
			// the outcome.
			Assert.IsTrue(numOfUsedRecs + notUsedRecs >= 86, "Test Fail - Number Of Receivers (NumOfUsedReceivers + NumOfNotUsedReceivers) should be > 86");
		}
        
	}
}
