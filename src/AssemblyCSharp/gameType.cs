/*
 * Declares an internal enum of four game kinds, valued 0 through 3.
 */
namespace AssemblyCSharp
{
    enum gameType
    {
        GAME_8BALL,
        GAME_9BALL,
        GAME_CARAMBOL,
        GAME_SNOOKER,
    }
}
