/*
 * Tests JitMaker.CreateJitWrapperFor, which returns an object implementing the given interface
 * that runs the factory delegate only when a member is first used. It also tests JitStats, whose
 * console report counts wrappers created and loaded per interface. Stats reads those counts before
 * and after the test, so the check holds whatever earlier tests have already added.
 */
namespace Draravo.Database.Database.Tests
{
    using System;
    using System.IO;
    using System.Linq;

    using global::Draravo.Model;
    using global::Draravo.Repositories.Fendafen;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class JitMakerTest
    {
        private static readonly IAccount Account = new Account { Id = "4010", Name = "Inköp" };

        [TestMethod]
        public void CreateJitWrapperFor_BuildsTheObjectOnceOnFirstUse_AndJitStatsCounts()
        {
            var before = Stats();
            var builds = 0;

            var coding = new JitMaker().CreateJitWrapperFor<IAccountCoding>(() =>
            {
                builds++;
                return new AccountCoding(Account, 1200m, 1200m, new DateTime(2024, 3, 5));
            });

            // Creating the wrapper does not run the factory. Reading SEKAmount does, and reading
            // Account afterwards reuses the built coding, so builds stays at 1.
            Assert.AreEqual(0, builds);
            Assert.AreEqual(1200m, coding.SEKAmount);
            Assert.AreEqual("4010", coding.Account.Id);
            Assert.AreEqual(1, builds);
            // Equal codings are equal, through the wrapper from either side.
            Assert.IsTrue(coding.Equals(new AccountCoding(Account, 1200m, 0m, new DateTime(2024, 3, 5))));
            Assert.IsTrue(new AccountCoding(Account, 1200m, 0m, new DateTime(2024, 3, 5)).Equals(coding));
            // A coding with 1300 is not equal. The equal codings above differ only in their second
            // amount, 0 against 1200.
            Assert.IsFalse(coding.Equals(new AccountCoding(Account, 1300m, 0m, new DateTime(2024, 3, 5))));

            var after = Stats();
            // This test created one wrapper and loaded it once, so each count rose by exactly one.
            Assert.AreEqual(before.Created + 1, after.Created);
            Assert.AreEqual(before.Loaded + 1, after.Loaded);
        }

        [TestMethod]
        public void CreateJitWrapperFor_AClass_Throws()
        {
            // The type argument is inferred as AccountCoding, a class rather than an interface,
            // and CreateJitWrapperFor rejects it with ArgumentException.
            Assert.ThrowsException<ArgumentException>(() =>
                new JitMaker().CreateJitWrapperFor(() => new AccountCoding(Account, 1m, 1m, DateTime.Today)));
        }

        /// <summary>
        /// JitStats' counts for IAccountCoding, read from its report.
        /// </summary>
        private static (int Created, int Loaded) Stats()
        {
            // Console.Out is swapped for a StringWriter only while JitStats.Report runs.
            var standardOut = Console.Out;
            var report = new StringWriter();
            Console.SetOut(report);
            JitStats.Report();
            Console.SetOut(standardOut);

            // Each line is trimmed so that carriage returns and indentation do not break the
            // StartsWith checks.
            var lines = report.ToString().Split('\n').Select(x => x.Trim()).ToList();
            // If there is no IAccountCoding line yet, FirstOrDefault yields null and IndexOf gives
            // -1, so both counts are taken as 0.
            var index = lines.IndexOf(lines.FirstOrDefault(x => x.StartsWith("Created IAccountCoding:")));
            if (index < 0)
            {
                return (0, 0);
            }
            // The loaded count sits on the line after the created count. "Loaded none" means 0;
            // otherwise the text after "Loaded " is parsed, so "Loaded 3" gives 3.
            var loaded = lines[index + 1].StartsWith("Loaded none") ? 0 : int.Parse(lines[index + 1].Substring("Loaded ".Length));
            return (int.Parse(lines[index].Substring("Created IAccountCoding:".Length)), loaded);
        }
    }
}
