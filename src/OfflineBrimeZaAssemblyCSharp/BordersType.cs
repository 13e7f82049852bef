/*
 * Pairs a BorderType array and a HoleType array, each with an int beside it; both arrays start
 * null.
 */
namespace OfflineBrimeZaAssemblyCSharp
{
    public class BordersType
    {
        public int nr;
        public BorderType[] border;
        public int holenr;
        public HoleType[] hole;
    }
}
