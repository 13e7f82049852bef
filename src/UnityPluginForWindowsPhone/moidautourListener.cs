/*
 * Callback interface whose single method receives a tour id and a long money amount.
 */
namespace UnityPluginForWindowsPhone
{
    public interface moidautourListener
    {
        void donemoidautour(int tourid, long money);

    }

}
