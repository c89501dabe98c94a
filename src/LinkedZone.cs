/*
 * Parses a binary linked-zone stream into an array of linked tracks. Each linked track holds its
 * own track info plus a top and a bottom track built from the same block layout. The constructor
 * reads everything at once through ReadInfo, and afterwards Length and the indexer only read that
 * array.
 */
using SySal.Tracking;

namespace SySal.Scanning.Plate.IO.OPERA
{
    public class LinkedTrack
    {
        public MIPEmulsionTrackInfo Info;
        public MIPEmulsionTrack Top, Bottom;
    }

    public class LinkedZone
    {
        private LinkedTrack[] m_Tracks;

        // Reads the whole zone: a 32-bit track count, then for each linked track its own,
        // its top and its bottom track blocks.
        public LinkedZone(System.IO.Stream str)
        {
            System.IO.BinaryReader r = new System.IO.BinaryReader(str);
            // A negative count makes array creation throw, and a count larger than the data makes
            // ReadInfo throw partway through the loop.
            m_Tracks = new LinkedTrack[r.ReadInt32()];
            for (int i = 0; i < m_Tracks.Length; i++)
            {
                m_Tracks[i] = new LinkedTrack();
                // Record order is fixed as linked info, then top, then bottom, so reordering these
                // lines would assign the blocks to the wrong fields.
                m_Tracks[i].Info = ReadInfo(r);
                m_Tracks[i].Top = new MIPEmulsionTrack { Info = ReadInfo(r) };
                m_Tracks[i].Bottom = new MIPEmulsionTrack { Info = ReadInfo(r) };
            }
        }

        /// <summary>
        /// BinaryReader reads little-endian, so each block is 44 bytes (four doubles, an int, then
        /// a double), and one linked track takes 132 bytes.
        /// </summary>
        private static MIPEmulsionTrackInfo ReadInfo(System.IO.BinaryReader r)
        {
            MIPEmulsionTrackInfo info = new MIPEmulsionTrackInfo();
            // C# evaluates tuple elements left to right, so X is read before Y.
            info.Intercept = (r.ReadDouble(), r.ReadDouble());
            info.Slope = (r.ReadDouble(), r.ReadDouble());
            info.Count = r.ReadInt32();
            info.Sigma = r.ReadDouble();
            return info;
        }

        public int Length
        {
            get { return m_Tracks.Length; }
        }

        public LinkedTrack this[int i]
        {
            get { return m_Tracks[i]; }
        }
    }
}
