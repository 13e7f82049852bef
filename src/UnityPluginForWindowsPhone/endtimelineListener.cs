/*
 * Callback interface receiving integers ac and turnnum and two bytes, tt1 and tt2.
 */
namespace UnityPluginForWindowsPhone
{
    public interface endtimelineListener
    {


        void doneendtimeline(int ac, int turnnum, byte tt1, byte tt2);



    }

}
