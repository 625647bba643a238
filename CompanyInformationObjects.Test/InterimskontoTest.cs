using Microsoft.VisualStudio.TestTools.UnitTesting;


namespace CompanyInformationObjects.Test
{
    /// <summary>
    ///This is a test class for InterimskontoTest and is intended
    ///to contain all InterimskontoTest Unit Tests
    ///</summary>
	[TestClass()]
	public class InterimskontoTest
	{
        /// <summary>
        /// Set by MSTest before each test run; kept only so the class meets the framework's context
        /// convention.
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
		///A test for InterimskontoConstructor
		///</summary>
		[TestMethod()]
		public void InterimskontoConstructorTest()
		{
			// Only checks that a default Interimskonto can be built without an exception.
			Interimskonto target = new Interimskonto();
		}

		/// <summary>
		///A test for Fbet_Int
		///</summary>
		[TestMethod()]
		public void Fbet_IntTest()
		{
			Interimskonto target = new Interimskonto();
			// Each accrual account field is a string, and the empty value tests storage only, not
			// any checking of the account number format.
			string expected = string.Empty;
			string actual;
			target.Fbet_Int = expected;
			actual = target.Fbet_Int;
			// Fails if the setter turns an empty string into null or the getter gives a default in
			// its place.
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Fbet_kost
		///</summary>
		[TestMethod()]
		public void Fbet_kostTest()
		{
			Interimskonto target = new Interimskonto();
			string expected = string.Empty;
			string actual;
			target.Fbet_kost = expected;
			actual = target.Fbet_kost;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Uppl_Int
		///</summary>
		[TestMethod()]
		public void Uppl_IntTest()
		{
			Interimskonto target = new Interimskonto();
			string expected = string.Empty;
			string actual;
			target.Uppl_Int = expected;
			actual = target.Uppl_Int;
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Uppl_kost
		///</summary>
		[TestMethod()]
		public void Uppl_kostTest()
		{
			Interimskonto target = new Interimskonto();
			string expected = string.Empty;
			string actual;
			target.Uppl_kost = expected;
			actual = target.Uppl_kost;
			Assert.AreEqual(expected, actual);
		}
	}
}
