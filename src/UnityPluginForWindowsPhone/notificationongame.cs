/*
 * One item of Player.vNotificationOnGame, holding a content text and an int numscroll, both set by
 * the constructor.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    public class notificationongame
    {
        public notificationongame(String content,int numscroll)
        {
            this.content = content;
            this.numscroll = numscroll;
        }
        public string content;
        public int numscroll;
    }
}
