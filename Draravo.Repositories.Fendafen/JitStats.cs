/*
 * Keeps per-type-name counters in two static dictionaries, one for Jit instances created and one
 * for factories actually run, and prints both to the console on Report.
 */
namespace Draravo.Repositories.Fendafen
{
    public class JitStats
    {
        private static System.Collections.Generic.Dictionary<string, int> objectCounter = new System.Collections.Generic.Dictionary<string, int>();
        private static System.Collections.Generic.Dictionary<string, int> loadedCounter = new System.Collections.Generic.Dictionary<string, int>();

        public static void Report()
        {
            // Only names in the created set are printed. Any name counted as loaded is also
            // counted as created, because each Jit registers in its constructor before Get can
            // load.
            foreach (var x in objectCounter)
            {
                System.Console.WriteLine("Created " + x.Key + ":" + x.Value.ToString());
            
                if (loadedCounter.ContainsKey(x.Key))
                {            
                    System.Console.WriteLine("Loaded " + loadedCounter[x.Key].ToString());
                }
                else
                {
                    System.Console.WriteLine("Loaded none! Great success!");
                }

                System.Console.WriteLine();
            }
        }

        public static void AddObjectCreated(string typeName)
        {
            // A first sighting starts the count at zero, so the increment below yields 1.
            if (!objectCounter.ContainsKey(typeName))
            {
                objectCounter[typeName] = 0;
            }

            objectCounter[typeName]++;
        }

        public static void AddObjectLoaded(string typeName)
        {
            if (!loadedCounter.ContainsKey(typeName))
            {
                loadedCounter[typeName] = 0;
            }

            loadedCounter[typeName]++;
        }
    }
}
