using System;
using ReportsShared;

namespace Example
{
    public class Program
    {
        // Example.exe <template UID> <record UID> <dataset code>
        public static void Main(string[] args)
        {
            // Throws when fewer than three arguments are given or a UID is not a GUID.
            Console.WriteLine(new MergeHelper().GetRtfFromRecord(Guid.Parse(args[0]), Guid.Parse(args[1]), args[2], Guid.Empty));
        }
    }
}
