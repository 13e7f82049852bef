/*
 * Holds two myVec fields, pos and aim, and a float r, with no behavior.
 */
namespace OfflineBrimeZaAssemblyCSharp
{
    public class HoleType
    {
        public myVec pos;
        public myVec aim;
        public float r;
    }
}
