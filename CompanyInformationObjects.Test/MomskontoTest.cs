using Microsoft.VisualStudio.TestTools.UnitTesting;


namespace CompanyInformationObjects.Test
{
    /// <summary>
    ///This is a test class for MomskontoTest and is intended
    ///to contain all MomskontoTest Unit Tests
    ///</summary>
	[TestClass()]
	public class MomskontoTest
	{
        /// <summary>
        /// Filled in by MSTest before each test; the VAT account tests never read it.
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
		///A test for MomskontoConstructor
		///</summary>
		[TestMethod()]
		public void MomskontoConstructorTest()
		{
			// Passes when the default constructor runs without throwing; no field values are
			// checked.
			Momskonto target = new Momskonto();
		}

		/// <summary>
		///A test for Fordran
		///</summary>
		[TestMethod()]
		public void FordranTest()
		{
			Momskonto target = new Momskonto();
			// Every VAT account field is a string, so each test writes the empty string and reads
			// it back.
			string expected = string.Empty;
			string actual;
			target.Fordran = expected;
			actual = target.Fordran;
			// String AreEqual compares contents, so a getter that gives back a different but equal
			// empty string still passes.
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for IngMoms
		///</summary>
		[TestMethod()]
		public void IngMomsTest()
		{
			Momskonto target = new Momskonto();
			string expected = string.Empty;
			string actual;
			target.IngMoms = expected;
			actual = target.IngMoms;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Oresutj
		///</summary>
		[TestMethod()]
		public void OresutjTest()
		{
			Momskonto target = new Momskonto();
			string expected = string.Empty;
			string actual;
			target.Oresutj = expected;
			actual = target.Oresutj;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Skuld
		///</summary>
		[TestMethod()]
		public void SkuldTest()
		{
			Momskonto target = new Momskonto();
			string expected = string.Empty;
			string actual;
			target.Skuld = expected;
			actual = target.Skuld;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for UtgMoms1
		///</summary>
		[TestMethod()]
		public void UtgMoms1Test()
		{
			Momskonto target = new Momskonto();
			// UtgMoms1 through UtgMoms3 are separate properties, and each test checks only its own
			// one, so a setter writing to the wrong one of the three would not be caught.
			string expected = string.Empty;
			string actual;
			target.UtgMoms1 = expected;
			actual = target.UtgMoms1;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for UtgMoms2
		///</summary>
		[TestMethod()]
		public void UtgMoms2Test()
		{
			Momskonto target = new Momskonto();
			string expected = string.Empty;
			string actual;
			target.UtgMoms2 = expected;
			actual = target.UtgMoms2;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for UtgMoms3
		///</summary>
		[TestMethod()]
		public void UtgMoms3Test()
		{
			Momskonto target = new Momskonto();
			string expected = string.Empty;
			string actual;
			target.UtgMoms3 = expected;
			actual = target.UtgMoms3;
			Assert.AreEqual(expected, actual);
		}
	}
}
