/*
 * Callback interface whose single method receives one boolean flag, og.
 */
namespace UnityPluginForWindowsPhone
{
    public interface outgamefivecaseListener
    {


        void doneoutgamefivecase(bool og);
    }

}
