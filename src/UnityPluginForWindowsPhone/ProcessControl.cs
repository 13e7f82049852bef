/*
 * Bundles an int id with a copy of its argument list.
 */
namespace UnityPluginForWindowsPhone
{
    public class ProcessControl
    {
        public int id;
        public object[] args;

        public ProcessControl(int id, params object[] args)
        {
            this.id = id;
            // The array is copied, but the objects in it are shared. An explicit null argument
            // list throws at args.Length.
            this.args = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                this.args[i] = args[i];
            }
        }
    }
}
