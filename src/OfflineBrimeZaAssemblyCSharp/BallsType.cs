/*
 * Groups an int, a gameType value and a BallType array that starts null.
 */
namespace OfflineBrimeZaAssemblyCSharp
{
    class BallsType
    {
        public int nr;
        public gameType gametype;
        public BallType[] ball;
    }
}
