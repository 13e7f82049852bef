/*
 * Callback interface whose single method receives one boolean flag, og.
 */
namespace UnityPluginForWindowsPhone
{
    public interface outhomeListener
    {


        void doneouthome(bool og);
    }

}
