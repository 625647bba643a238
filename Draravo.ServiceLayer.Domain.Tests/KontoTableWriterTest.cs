/*
 * Unit tests for KontoTableWriter. One test checks that a single Konto in a
 * CompanyInformationContainer becomes exactly one row with the expected column values. The other
 * checks that an exception thrown by the table's Add is reported as fatal error 12024. Before each
 * test, OnSetup builds fresh fakes and a new writer that holds the fake reporter. The row test
 * records writes with a hand-written table, while the error test uses a FakeItEasy table set up to
 * throw.
 */
using Draravo.Repositories.Fendafen;
using Draravo.ServiceLayer.Domain.Implementations;
using FakeItEasy;
using CompanyInformationObjects;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Linq.Expressions;
using Draravo.Model;

namespace Draravo.ServiceLayer.Domain.Tests
{
    [TestClass]
  public  class KontoTableWriterTest
    {
        #region Members
        /// <summary>
        /// Writer under test, rebuilt with a new fake reporter before every test, so calls recorded
        /// on the reporter belong to one test only.
        /// </summary>
        KontoTableWriter kontoTableWriter;
     
        #endregion

        #region Test Context

        IWritingDraravoTable FakeKontoTable { get; set; }

        IKontoTableWriter FakeKontoTableWriter { get; set; }

        CompanyInformationContainer FakeCompanyInformationFromXml { get; set; }


        IFatalErrorReporter FakeFatalErrorReporter { get; set; }


        /// <summary>
        /// MSTest runs this before each test method, so behaviour set on a fake in one test never
        /// carries into another.
        /// </summary>
        [TestInitialize]
        public void OnSetup()
        {
            FakeKontoTable = A.Fake<IWritingDraravoTable>();
        
            FakeCompanyInformationFromXml = new CompanyInformationContainer();
            FakeFatalErrorReporter = A.Fake<IFatalErrorReporter>();
            FakeKontoTableWriter = A.Fake<IKontoTableWriter>();

            kontoTableWriter = new KontoTableWriter( FakeFatalErrorReporter);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Each field gets a distinct value, so a field written to the wrong column shows up as an
        /// assertion mismatch.
        /// </summary>
        Konto SingleProperKonto()
        {
            return new Konto
            {
                Kontonr = "123456",
                Namn = "Name",
                Typ = 10,
                NK = 100,
                Momsrad = 1000,
                Rekoll = 10000,
                Motkonto = "654321",
                Ikonto1 = "112233",
                Ikonto2 = "445566",
                Momskoll = 3,
                Normsaldo = 4,
                NKkont = false
            };
        }
        #endregion

        [TestMethod]
        public void WriteToKontoByRekar_CreatesProperDraravoRow()
        {
            var fakeKontoTable = new FakeKontoTableImpl();

            var konto = SingleProperKonto();
            var info = new CompanyInformationContainer();
            info.Kontoplan = new Kontoplan();
            info.Kontoplan.Konto = new System.Collections.Generic.List<Konto> { konto};

            // The writer reads the Kontoplan accounts from the container and adds rows to the
            // table it is given, which here keeps them in a list for the checks below.
            this.kontoTableWriter.WriteToKontoByRekar(fakeKontoTable, info);

            Assert.AreEqual(1, fakeKontoTable.rows.Count);

            DraravoRow row = fakeKontoTable.rows[0];

            // Keys are the column names the writer must use. Kontonr is expected in both Kontonr1
            // and Kontonr2, and Rekoll goes under "REkoll".
            Assert.AreEqual(konto.Kontonr, row["Kontonr1"]);
            Assert.AreEqual(konto.Namn, row["Namn"]);
            Assert.AreEqual(konto.Typ, row["Typ"]);
            Assert.AreEqual(konto.NK, row["NK"]);
            Assert.AreEqual(konto.Momsrad, row["Momsrad"]);
            Assert.AreEqual(konto.Rekoll, row["REkoll"]);
            Assert.AreEqual(konto.Motkonto, row["Motkonto"]);
            Assert.AreEqual(konto.Ikonto1, row["Ikonto1"]);
            Assert.AreEqual(konto.Ikonto2, row["Ikonto2"]);
            Assert.AreEqual(konto.Kontonr, row["Kontonr2"]);
            // Vilbort and Kvantkoll have no source field on Konto, so this input expects the fixed
            // values 0 and 1.
            Assert.AreEqual(0, row["Vilbort"]);
            Assert.AreEqual(konto.Momskoll, row["Momskoll"]);
            Assert.AreEqual(1, row["Kvantkoll"]);
            Assert.AreEqual(konto.Normsaldo, row["NormSaldo"]);
            Assert.AreEqual(konto.NKkont, row["NKkont"]);
        }

        [TestMethod]
        public void WriteToKontoByRekar_ReportsErrorOn_IWritingDraravoTable_Add_ThrowingException_12024()
        {
            var konto = SingleProperKonto();
            var info = new CompanyInformationContainer();
            info.Kontoplan = new Kontoplan();
            info.Kontoplan.Konto = new System.Collections.Generic.List<Konto> { konto };
            
           // Every Add call, whatever the row, throws. WriteToKontoByRekar must return normally
           // afterwards, or the test fails before the assertion.
           A.CallTo(() => FakeKontoTable.Add(A<DraravoRow>.Ignored)).Throws(new Exception());

            kontoTableWriter.WriteToKontoByRekar(FakeKontoTable, info);

            // With one account and one failing Add, the reporter must receive code 12024 exactly
            // once. The message and error type are not checked.
            A.CallTo(() => FakeFatalErrorReporter.FatalError(12024, A<string>.Ignored, A<FatalErrorType>.Ignored)).MustHaveHappenedOnceExactly();
        }

        /// <summary>
        /// In-memory table that only implements Add. Every other member throws
        /// NotImplementedException if the writer calls it.
        /// </summary>
        class FakeKontoTableImpl : IWritingDraravoTable
        {
            /// <summary>
            /// Rows are kept in the order they were added, so rows[0] is the first row written.
            /// </summary>
            public readonly System.Collections.Generic.List<DraravoRow> rows = new System.Collections.Generic.List<DraravoRow>();
      
            public void Add(DraravoRow row)
            {
                this.rows.Add(row);
            }

            public int Update(DraravoRow filter, UpdateAction updateAction, string accountId, DateTime period)
            {
                throw new NotImplementedException();
            }

            public void AddToTransaction(IDraravoTransactionAdapter transactionAdapter)
            {
                throw new NotImplementedException();
            }

            public void Dispose()
            {
                throw new NotImplementedException();
            }

            public void SetForetagStatusToCompleted(string kortnamn)
            {
                throw new NotImplementedException();
            }
        }
    }
}
