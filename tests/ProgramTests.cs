/*
 * Runs the assembly's entry point through reflection with command-line arguments, then checks
 * return codes and output for a sample file and for broken inputs.
 */
using Xunit;

namespace tlg2txt.Tests
{
    public class ProgramTests
    {
        private static int Run(params string[] args)
        {
            System.Reflection.MethodInfo main = typeof(SySal.Scanning.Plate.IO.OPERA.LinkedZone).Assembly.EntryPoint;
            // Invoke passes args as the single string[] parameter and unboxes the int that main
            // returns.
            return (int)main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void ConvertsSample()
        {
            string outname = System.IO.Path.GetTempFileName();
            Assert.Equal(2, Run(System.IO.Path.Combine(System.AppContext.BaseDirectory, "sample.tlg"), outname));
            // Each expected line has an index and then 18 values, three groups of six that follow
            // the linked, top and bottom field order.
            Assert.Equal(new string[]
            {
                "0 1000.8 -2000.9 0.0123 -0.0455 11 0.123 2001.0 -4001.6 0.0246 -0.0911 12 0.247 3001.2 -6002.4 0.0369 -0.1367 13 0.370",
                "1 4001.5 -8003.1 0.0492 -0.1823 14 0.494 5001.8 -10003.9 0.0615 -0.2279 15 0.617 6002.0 -12004.6 0.0738 -0.2735 16 0.740"
            }, System.IO.File.ReadAllLines(outname));
        }

        [Fact]
        public void ErrorPaths()
        {
            string inname = System.IO.Path.GetTempFileName(), outname = inname + ".txt";
            // A single argument gives -1, and so does a missing input file.
            Assert.Equal(-1, Run(inname));
            Assert.Equal(-1, Run(inname + ".missing", outname));
            // Four zero bytes encode a count of 0, so the run succeeds and leaves an empty output
            // file.
            System.IO.File.WriteAllBytes(inname, new byte[4]);
            Assert.Equal(0, Run(inname, outname));
            Assert.Equal(0, new System.IO.FileInfo(outname).Length);
            // A count of 1 followed by only two bytes runs out of data, and the run returns -1.
            System.IO.File.WriteAllBytes(inname, new byte[] { 1, 0, 0, 0, 0, 0 });
            Assert.Equal(-1, Run(inname, outname));
        }
    }
}
