/*
 * Callback interface whose single method receives a Player object.
 */
namespace UnityPluginForWindowsPhone
{
    public interface jointableListener
    {

        void doneJoinTable(Player player);

    }

}
