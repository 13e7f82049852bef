/*
 * Data-only record holding three myVec points r1 to r3, a myVec n, an int pnr and four float
 * fields.
 */
namespace OfflineBrimeZaAssemblyCSharp
{
    public class BorderType
    {
        public int pnr;
        public myVec r1;
        public myVec r2;
        public myVec r3;
        public myVec n;
        public float mu;
        public float loss0;
        public float loss_max;
        public float loss_wspeed;
    }
}
