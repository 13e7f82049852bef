/*
 * Callback interface receiving an integer i and a turn number.
 */
namespace UnityPluginForWindowsPhone
{
    public interface callholeListener
    {

        void donecallhole(int i, int turnnum);

    }

}
