/*
 * Callback interface whose single method receives one boolean flag, og.
 */
namespace UnityPluginForWindowsPhone
{
    public interface outgamethirdcaseListener
    {


        void doneoutgamethirdcase(bool og);
    }

}
