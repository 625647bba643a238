using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Collections.Generic;


namespace CompanyInformationObjects.Test
{
    /// <summary>
    ///This is a test class for KontoplanTest and is intended
    ///to contain all KontoplanTest Unit Tests
    ///</summary>
	[TestClass()]
	public class KontoplanTest
	{
        /// <summary>
        /// Filled in by MSTest before each test; none of the tests here use it.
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
		///A test for KontoplanConstructor
		///</summary>
		[TestMethod()]
		public void KontoplanConstructorTest()
		{
			Kontoplan target = new Kontoplan();
		}

		/// <summary>
		///A test for Konto
		///</summary>
		[TestMethod()]
		public void Konton()
		{
			Kontoplan target = new Kontoplan();
			// Null tests that the Konto list property takes and returns a missing list without
			// creating an empty one.
			List<Konto> expected = null;
			List<Konto> actual;
			target.Konto = expected;
			actual = target.Konto;
			// With null on both sides AreEqual passes; any list the getter creates by itself would
			// fail this.
			Assert.AreEqual(expected, actual);
		}

		/// <summary>
		///A test for Kptyp
		///</summary>
		[TestMethod()]
		public void Kptyp()
		{
			Kontoplan target = new Kontoplan();
			short expected = 0;
			short actual;
			target.Kptyp = expected;
			actual = target.Kptyp;
			Assert.AreEqual(expected, actual);
		}
	}
}
