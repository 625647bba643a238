namespace Draravo.Database.Database.Tests
{
    using System.Linq;

    using FakeItEasy;

    using global::Draravo.Model;
    using global::Draravo.Repositories.Fendafen;

    /// <summary>
    /// A real FiscalYearRepository over REKAR rows made here: the table engine behind
    /// IDraravoTableFactory is not part of Draravo.Repositories.Fendafen, so only the table is faked.
    /// </summary>
    internal static class RekarTestData
    {
        public static DraravoRow Year(int startMan, int slutMan, FiscalYearStatus status)
        {
            return new DraravoRow { ["Start_man"] = startMan, ["Slut_man"] = slutMan, ["Status"] = (int) status, ["Kptyp"] = 0 };
        }

        public static FiscalYearRepository Repository(string databasePath, params DraravoRow[] rekarRows)
        {
            var rekar = A.Fake<IReadingDraravoTable>();
            A.CallTo(() => rekar.Rows()).Returns(rekarRows.ToList());
            var factory = A.Fake<IDraravoTableFactory>();
            A.CallTo(() => factory.CreateDraravoTable(A<string>.That.EndsWith("REKAR.EXD"), true)).Returns(rekar);
            return new FiscalYearRepository(databasePath, factory, A.Fake<IDraravoTransactionAdapterFactory>(), log4net.LogManager.GetLogger(typeof(RekarTestData)));
        }
    }
}
