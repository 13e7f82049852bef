/*
 * Callback interface whose single method receives one integer id.
 */
namespace UnityPluginForWindowsPhone
{
    public interface ackListener
    {

        void doneack(int id);

    }

}
