using Microsoft.VisualStudio.TestTools.UnitTesting;


namespace CompanyInformationObjects.Test
{
    /// <summary>
    ///This is a test class for KontoTest and is intended
    ///to contain all KontoTest Unit Tests
    ///</summary>
	[TestClass()]
	public class KontoTest
	{
        /// <summary>
        /// MSTest sets this before each test through the TestContext property, and no test in this
        /// class reads it.
        /// </summary>
        private TestContext testContextInstance;

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get { return testContextInstance; }
            set { testContextInstance = value; }
        }

		/// <summary>
		///A test for KontoConstructor
		///</summary>
		[TestMethod()]
		public void KontoConstructorTest()
		{
			// Passes as long as the constructor does not throw, since nothing is asserted.
			Konto target = new Konto();
		}

		/// <summary>
		///A test for Ikonto1
		///</summary>
		[TestMethod()]
		public void Ikonto1Test()
		{
			Konto target = new Konto();
			// The empty string checks only that the setter stores the value; a getter that trims
			// or normalizes would still pass here, so other values need their own cases.
			string expected = string.Empty;
			string actual;
			target.Ikonto1 = expected;
			actual = target.Ikonto1;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Ikonto2
		///</summary>
		[TestMethod()]
		public void Ikonto2Test()
		{
			Konto target = new Konto();
			string expected = string.Empty;
			string actual;
			target.Ikonto2 = expected;
			actual = target.Ikonto2;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Kontonr
		///</summary>
		[TestMethod()]
		public void KontonrTest()
		{
			Konto target = new Konto();
			string expected = string.Empty;
			string actual;
			target.Kontonr = expected;
			actual = target.Kontonr;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Momskoll
		///</summary>
		[TestMethod()]
		public void MomskollTest()
		{
			Konto target = new Konto();
			// Momskoll is nullable, so this checks that a present zero comes back as zero and not
			// as null.
			short? expected = new short?(0);
			short? actual;
			target.Momskoll = expected;
			actual = target.Momskoll;
			// Assert.AreEqual on two boxed short? values compares by value, so a zero read back as
			// null fails.
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Momsrad
		///</summary>
		[TestMethod()]
		public void MomsradTest()
		{
			Konto target = new Konto();
			short expected = 0;
			short actual;
			target.Momsrad = expected;
			actual = target.Momsrad;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Motkonto
		///</summary>
		[TestMethod()]
		public void MotkontoTest()
		{
			Konto target = new Konto();
			string expected = string.Empty;
			string actual;
			target.Motkonto = expected;
			actual = target.Motkonto;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for NK
		///</summary>
		[TestMethod()]
		public void NKTest()
		{
			Konto target = new Konto();
			short expected = 0;
			short actual;
			target.NK = expected;
			actual = target.NK;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for NKkont
		///</summary>
		[TestMethod()]
		public void NKkontTest()
		{
			Konto target = new Konto();
			// False is wrapped in bool? so the test can tell a stored false apart from an unset
			// null.
			bool? expected = new bool?(false);
			bool? actual;
			target.NKkont = expected;
			actual = target.NKkont;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Namn
		///</summary>
		[TestMethod()]
		public void NamnTest()
		{
			Konto target = new Konto();
			string expected = string.Empty;
			string actual;
			target.Namn = expected;
			actual = target.Namn;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Normsaldo
		///</summary>
		[TestMethod()]
		public void NormsaldoTest()
		{
			Konto target = new Konto();
			// Keeping the raw short apart lets the assertion build a fresh short? and compare by
			// value, not by the same instance.
			short expectedVal = 0;
			short? expected = new short?(expectedVal);
			short? actual;
			target.Normsaldo = expected;
			actual = target.Normsaldo;
			// A freshly wrapped value makes the check fail if the getter hands back null or a
			// changed number.
			Assert.AreEqual(new short?(expectedVal), actual);
		}

		/// <summary>
		///A test for Rekoll
		///</summary>
		[TestMethod()]
		public void RekollTest()
		{
			Konto target = new Konto();
			short expected = 0;
			short actual;
			target.Rekoll = expected;
			actual = target.Rekoll;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Typ
		///</summary>
		[TestMethod()]
		public void TypTest()
		{
			Konto target = new Konto();
			short expected = 0;
			short actual;
			target.Typ = expected;
			actual = target.Typ;
			Assert.AreEqual(expected, actual);
		}
	}
}
