/*
 * Callback interface whose single method receives a System.Exception.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    public interface sessionListener
    {


        void exception(Exception ex);
    }

}
