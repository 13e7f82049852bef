/*
 * Callback interface whose single method receives one boolean flag, og.
 */
namespace UnityPluginForWindowsPhone
{
    public interface outgamefourthcaseListener
    {


        void doneoutgamefourthcase(bool og);
    }

}
