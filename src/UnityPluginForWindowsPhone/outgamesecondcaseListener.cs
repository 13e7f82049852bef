/*
 * Callback interface whose single method receives one boolean flag, og.
 */
namespace UnityPluginForWindowsPhone
{
    public interface outgamesecondcaseListener
    {


        void doneoutgamesecondcase(bool og);
    }

}
