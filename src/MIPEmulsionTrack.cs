/*
 * Plain data holders that LinkedZone fills; the fields have no checks, and Info stays null until
 * assigned.
 */
namespace SySal.Tracking
{
    public class MIPEmulsionTrackInfo
    {
        public (double X, double Y) Intercept;
        public (double X, double Y) Slope;
        public int Count;
        public double Sigma;
    }

    public class MIPEmulsionTrack
    {
        public MIPEmulsionTrackInfo Info;
    }
}
