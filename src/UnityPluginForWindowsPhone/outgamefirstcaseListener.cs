/*
 * Callback interface whose single method receives one boolean flag, og.
 */
namespace UnityPluginForWindowsPhone
{
    public interface outgamefirstcaseListener
    {


        void doneoutgamefirstcase(bool og);
    }

}
