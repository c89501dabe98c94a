/*
 * Converts a linked-zone file into a space-separated text table with one line per track. The file
 * is loaded into a LinkedZone, and each track's own parameters and those of its Top and Bottom
 * parts are printed to the console and written to the output file. The exit code is the number of
 * tracks, or -1 on bad arguments or any exception.
 */
using System;
using SySal;
using SySal.Scanning;
using SySal.Scanning.Plate.IO.OPERA;

namespace tlg2txt
{
    class Program
    {
        static int Main(string[] args)
        {
            // Exactly two arguments are required: the input path and the output path.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: tlg2txt <input.tlg> <output.txt>");
                return -1;
            }
            string inname = args[0], outname = args[1];

            System.Threading.Thread mythread = System.Threading.Thread.CurrentThread;
            System.Globalization.CultureInfo oldculture = mythread.CurrentCulture;
            // Forces the en-US culture so the formatted numbers below always use a dot as the
            // decimal separator, whatever the machine's locale.
            mythread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            System.IO.FileStream inzone = null;
            System.IO.StreamWriter wr = null;

            try
            {
                Console.WriteLine("open : " + inname);
                inzone = new System.IO.FileStream(inname, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                LinkedZone z = new LinkedZone(inzone);
                inzone.Close();

                Console.WriteLine("number of tracks: " + z.Length.ToString());

                Console.WriteLine("write to : " + outname);
                wr = new System.IO.StreamWriter(outname);
                for (int i = 0; i < z.Length; i++)
                {
                    // Each output line holds 19 fields: the track index, then six fields each for
                    // the track itself, its Top part and its Bottom part.
                    SySal.Tracking.MIPEmulsionTrackInfo tki = z[i].Info;
                    SySal.Tracking.MIPEmulsionTrackInfo tkit = z[i].Top.Info;
                    SySal.Tracking.MIPEmulsionTrackInfo tkib = z[i].Bottom.Info;
                    // Intercepts get 1 decimal, slopes 4 and sigma 3, so a slope of 0.012345 is
                    // written as 0.0123.
                    string s = i.ToString() + " " +
                        tki.Intercept.X.ToString("F1") + " " +
                        tki.Intercept.Y.ToString("F1") + " " +
                        tki.Slope.X.ToString("F4") + " " +
                        tki.Slope.Y.ToString("F4") + " " +
                        tki.Count.ToString() + " " +
                        tki.Sigma.ToString("F3") + " " +
                        tkit.Intercept.X.ToString("F1") + " " +
                        tkit.Intercept.Y.ToString("F1") + " " +
                        tkit.Slope.X.ToString("F4") + " " +
                        tkit.Slope.Y.ToString("F4") + " " +
                        tkit.Count.ToString() + " " +
                        tkit.Sigma.ToString("F3") + " " +
                        tkib.Intercept.X.ToString("F1") + " " +
                        tkib.Intercept.Y.ToString("F1") + " " +
                        tkib.Slope.X.ToString("F4") + " " +
                        tkib.Slope.Y.ToString("F4") + " " +
                        tkib.Count.ToString() + " " +
                        tkib.Sigma.ToString("F3");
                    Console.WriteLine(s);
                    wr.WriteLine(s);
                }
                wr.Close();
                // A zone with no tracks returns 0 and leaves an empty output file.
                return z.Length;
            }
            catch(Exception x)
            {
                // Either stream may still be null here, depending on where the failure happened.
                if (inzone != null) inzone.Close();
                if (wr != null) wr.Close();
                Console.WriteLine(x.Message);
                return -1;
            }
        }
    }
}
