/*
 * Callback interface delivering dx, dy, dz, a hit point, power, cue coordinates, a float timeline
 * value and a turn number.
 */
namespace UnityPluginForWindowsPhone
{
    public interface shootballListener
    {

        void doneshootball(double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, float xtimeline, int tn);

    }

}
