/*
 * Wraps a Message together with an int ID and two timestamps.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    public class Ack
    {
        public DateTime timemain;
        public DateTime time;
        public int ID;
        public Message message;
        public Ack(Message message, DateTime time, int id)
        {
            this.message = message;
            // Both timestamps start equal to the given time.
            this.time = timemain = time;
            ID = id;
        }
    }
}
