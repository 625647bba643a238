/*
 * Creates an IWritingTable for a requested entity type by testing typeof(T) against each known
 * table class in turn and building the matching WritingTable. Both CreateInstance overloads hold
 * the same list of types in the same order. One passes only a directory to the WritingTable
 * constructor; the other passes a directory and a file name. Every call builds a new instance, and
 * nothing is cached. A type not in the list reaches the throw at the end, so support for a new
 * table class must be added to both overloads.
 */
using System;
using FendafenInterface;

namespace FendafenDatabase
{
    /// <summary>
    /// The class holds no fields, so one instance can serve any number of calls.
    /// </summary>
    public class TableFactory : ITableFactory
    {
        /// <summary>
        /// T is unconstrained, so any type compiles here; an unsupported type is found only at run
        /// time, when it falls through to NotImplementedException.
        /// </summary>
        public IWritingTable<T> CreateInstance<T>(string directory)
        {
            // Each test is an exact type match, so a class derived from a listed type does not
            // match its base and falls through to the exception.
            if(typeof(T) == typeof(AKRAD))
                return (IWritingTable<T>) new WritingTable<AKRAD>(directory);
            // The cast to IWritingTable<T> compiles for any T and is checked only at run time, so
            // the type in each typeof test must match the one in WritingTable<...> on the next
            // line, or the cast fails.
            if(typeof(T) == typeof(ARTIKEL))
                return (IWritingTable<T>) new WritingTable<ARTIKEL>(directory);
            if(typeof(T) == typeof(AUTOKONT))
                return (IWritingTable<T>) new WritingTable<AUTOKONT>(directory);
            if(typeof(T) == typeof(BSETT))
                return (IWritingTable<T>) new WritingTable<BSETT>(directory);
            if(typeof(T) == typeof(BUDGET))
	            return (IWritingTable<T>) new WritingTable<BUDGET>(directory);
            if(typeof(T) == typeof(DHUVUD))
	            return (IWritingTable<T>) new WritingTable<DHUVUD>(directory);
            if(typeof(T) == typeof(DRAD))
	            return (IWritingTable<T>) new WritingTable<DRAD>(directory);
            if(typeof(T) == typeof(FORTECKN))
                return (IWritingTable<T>) new WritingTable<FORTECKN>(directory);
            if(typeof(T) == typeof(FORTPOST))
	            return (IWritingTable<T>) new WritingTable<FORTPOST>(directory);
            if(typeof(T) == typeof(FOTRANS))
	            return (IWritingTable<T>) new WritingTable<FOTRANS>(directory);
            if(typeof(T) == typeof(GRUNDBOK))
                return (IWritingTable<T>) new WritingTable<GRUNDBOK>(directory);
            if(typeof(T) == typeof(KHUVUD))
                return (IWritingTable<T>) new WritingTable<KHUVUD>(directory);
            // For example CreateInstance<KONTER>(dir) fails the twelve earlier tests, matches
            // here, and returns new WritingTable<KONTER>(dir) as an IWritingTable<KONTER>.
            if(typeof(T) == typeof(KONTER))
	            return (IWritingTable<T>) new WritingTable<KONTER>(directory);
            if(typeof(T) == typeof(KONTO))
	            return (IWritingTable<T>) new WritingTable<KONTO>(directory);
            if(typeof(T) == typeof(KONTOGRUPP))
	            return (IWritingTable<T>) new WritingTable<KONTOGRUPP>(directory);
            if(typeof(T) == typeof(KRAD))
                return (IWritingTable<T>) new WritingTable<KRAD>(directory);
            if(typeof(T) == typeof(KST))
	            return (IWritingTable<T>) new WritingTable<KST>(directory);
            if(typeof(T) == typeof(KUND))
                return (IWritingTable<T>) new WritingTable<KUND>(directory);
            if(typeof(T) == typeof(KUNDFAKT))
                return (IWritingTable<T>) new WritingTable<KUNDFAKT>(directory);
            if(typeof(T) == typeof(KURVOR))
	            return (IWritingTable<T>) new WritingTable<KURVOR>(directory);
            if(typeof(T) == typeof(L2KONTER))
	            return (IWritingTable<T>) new WritingTable<L2KONTER>(directory);
            if(typeof(T) == typeof(LEV))
                return (IWritingTable<T>) new WritingTable<LEV>(directory);
            if(typeof(T) == typeof(LEVFAKT))
                return (IWritingTable<T>) new WritingTable<LEVFAKT>(directory);
            if(typeof(T) == typeof(PAK))
	            return (IWritingTable<T>) new WritingTable<PAK>(directory);
            if(typeof(T) == typeof(PERIOD))
	            return (IWritingTable<T>) new WritingTable<PERIOD>(directory);
            // Each type appears only once in the chain, so the order of tests changes only how
            // many comparisons run, not which table is built.
            if(typeof(T) == typeof(PERSALDO))
                return (IWritingTable<T>) new WritingTable<PERSALDO>(directory);
            if(typeof(T) == typeof(PROJEKT))
                return (IWritingTable<T>) new WritingTable<PROJEKT>(directory);
            if(typeof(T) == typeof(RADTEXT))
                return (IWritingTable<T>) new WritingTable<RADTEXT>(directory);
            if(typeof(T) == typeof(RATTELSER))
	            return (IWritingTable<T>) new WritingTable<RATTELSER>(directory);
            if(typeof(T) == typeof(SRUDEF))
                return (IWritingTable<T>) new WritingTable<SRUDEF>(directory);
            if(typeof(T) == typeof(UPAK))
	            return (IWritingTable<T>) new WritingTable<UPAK>(directory);
            if(typeof(T) == typeof(UPAKRAD))
	            return (IWritingTable<T>) new WritingTable<UPAKRAD>(directory);
            if(typeof(T) == typeof(UTKORG))
                return (IWritingTable<T>) new WritingTable<UTKORG>(directory);
            if(typeof(T) == typeof(VALUTA))
                return (IWritingTable<T>) new WritingTable<VALUTA>(directory);
            if(typeof(T) == typeof(VER))
                return (IWritingTable<T>) new WritingTable<VER>(directory);
            // FORETAG and REKAR come after VER at the end, so a request for them passes through
            // every other test first.
            if(typeof(T) == typeof(FORETAG))
                return (IWritingTable<T>) new WritingTable<FORETAG>(directory);
            if(typeof(T) == typeof(REKAR))
                return (IWritingTable<T>) new WritingTable<REKAR>(directory);
            // Reached for any T not matched above; the message holds the class name and
            // typeof(T).Name, for example "String" for CreateInstance<string>.
            throw new NotImplementedException($"'{nameof(TableFactory)}' implementerar inte tabeller av typen '{typeof(T).Name}'.");
        }

        /// <summary>
        /// Does the same dispatch as the overload above, with filename passed as the second
        /// constructor argument.
        /// </summary>
        public IWritingTable<T> CreateInstance<T>(string directory, string filename)
        {
            // Keep this chain in step with the one in the other overload, so that both accept the
            // same types.
            if(typeof(T) == typeof(AKRAD))
                return (IWritingTable<T>) new WritingTable<AKRAD>(directory, filename);
            if(typeof(T) == typeof(ARTIKEL))
                return (IWritingTable<T>) new WritingTable<ARTIKEL>(directory, filename);
            if(typeof(T) == typeof(AUTOKONT))
                return (IWritingTable<T>) new WritingTable<AUTOKONT>(directory, filename);
            if(typeof(T) == typeof(BSETT))
                return (IWritingTable<T>) new WritingTable<BSETT>(directory, filename);
            if(typeof(T) == typeof(BUDGET))
	            return (IWritingTable<T>) new WritingTable<BUDGET>(directory, filename);
            if(typeof(T) == typeof(DHUVUD))
	            return (IWritingTable<T>) new WritingTable<DHUVUD>(directory, filename);
            if(typeof(T) == typeof(DRAD))
	            return (IWritingTable<T>) new WritingTable<DRAD>(directory, filename);
            if(typeof(T) == typeof(FORTECKN))
                return (IWritingTable<T>) new WritingTable<FORTECKN>(directory, filename);
            if(typeof(T) == typeof(FORTPOST))
	            return (IWritingTable<T>) new WritingTable<FORTPOST>(directory, filename);
            if(typeof(T) == typeof(FOTRANS))
	            return (IWritingTable<T>) new WritingTable<FOTRANS>(directory, filename);
            if(typeof(T) == typeof(GRUNDBOK))
                return (IWritingTable<T>) new WritingTable<GRUNDBOK>(directory, filename);
            if(typeof(T) == typeof(KHUVUD))
                return (IWritingTable<T>) new WritingTable<KHUVUD>(directory, filename);
            // As in the other overload, a request for KONTER reaches this test after the twelve
            // before it and gets new WritingTable<KONTER>(directory, filename).
            if(typeof(T) == typeof(KONTER))
	            return (IWritingTable<T>) new WritingTable<KONTER>(directory, filename);
            if(typeof(T) == typeof(KONTO))
	            return (IWritingTable<T>) new WritingTable<KONTO>(directory, filename);
            if(typeof(T) == typeof(KONTOGRUPP))
	            return (IWritingTable<T>) new WritingTable<KONTOGRUPP>(directory, filename);
            if(typeof(T) == typeof(KRAD))
                return (IWritingTable<T>) new WritingTable<KRAD>(directory, filename);
            if(typeof(T) == typeof(KST))
	            return (IWritingTable<T>) new WritingTable<KST>(directory, filename);
            if(typeof(T) == typeof(KUND))
                return (IWritingTable<T>) new WritingTable<KUND>(directory, filename);
            if(typeof(T) == typeof(KUNDFAKT))
                return (IWritingTable<T>) new WritingTable<KUNDFAKT>(directory, filename);
            if(typeof(T) == typeof(KURVOR))
	            return (IWritingTable<T>) new WritingTable<KURVOR>(directory, filename);
            if(typeof(T) == typeof(L2KONTER))
	            return (IWritingTable<T>) new WritingTable<L2KONTER>(directory, filename);
            if(typeof(T) == typeof(LEV))
                return (IWritingTable<T>) new WritingTable<LEV>(directory, filename);
            if(typeof(T) == typeof(LEVFAKT))
                return (IWritingTable<T>) new WritingTable<LEVFAKT>(directory, filename);
            if(typeof(T) == typeof(PAK))
	            return (IWritingTable<T>) new WritingTable<PAK>(directory, filename);
            if(typeof(T) == typeof(PERIOD))
	            return (IWritingTable<T>) new WritingTable<PERIOD>(directory, filename);
            if(typeof(T) == typeof(PERSALDO))
                return (IWritingTable<T>) new WritingTable<PERSALDO>(directory, filename);
            if(typeof(T) == typeof(PROJEKT))
                return (IWritingTable<T>) new WritingTable<PROJEKT>(directory, filename);
            if(typeof(T) == typeof(RADTEXT))
                return (IWritingTable<T>) new WritingTable<RADTEXT>(directory, filename);
            if(typeof(T) == typeof(RATTELSER))
	            return (IWritingTable<T>) new WritingTable<RATTELSER>(directory, filename);
            if(typeof(T) == typeof(SRUDEF))
                return (IWritingTable<T>) new WritingTable<SRUDEF>(directory, filename);
            if(typeof(T) == typeof(UPAK))
	            return (IWritingTable<T>) new WritingTable<UPAK>(directory, filename);
            if(typeof(T) == typeof(UPAKRAD))
	            return (IWritingTable<T>) new WritingTable<UPAKRAD>(directory, filename);
            if(typeof(T) == typeof(UTKORG))
                return (IWritingTable<T>) new WritingTable<UTKORG>(directory, filename);
            if(typeof(T) == typeof(VALUTA))
                return (IWritingTable<T>) new WritingTable<VALUTA>(directory, filename);
            if(typeof(T) == typeof(VER))
                return (IWritingTable<T>) new WritingTable<VER>(directory, filename);
            if(typeof(T) == typeof(FORETAG))
                return (IWritingTable<T>) new WritingTable<FORETAG>(directory, filename);
            // REKAR is the last supported type; a table class added after it must still come
            // before the throw below.
            if(typeof(T) == typeof(REKAR))
                return (IWritingTable<T>) new WritingTable<REKAR>(directory, filename);
            // Throws the same exception as the directory-only overload, so callers see the same
            // result for an unsupported type whichever overload they use.
            throw new NotImplementedException($"'{nameof(TableFactory)}' implementerar inte tabeller av typen '{typeof(T).Name}'.");
        }
    }
}
