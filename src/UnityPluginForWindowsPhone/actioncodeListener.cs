/*
 * Callback interface receiving eleven values after a shot, including two booleans and two bytes.
 */
namespace UnityPluginForWindowsPhone
{
    public interface actioncodeListener
    {

        void doneaftershot(int ac, int ac2, int sac, bool eg1, bool eg2, int dec, int ost, int h, int tn, byte tt1, byte tt2);

    }

}
