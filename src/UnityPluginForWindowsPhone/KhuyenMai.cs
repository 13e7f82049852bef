/*
 * Holds one entry of Player.vKhuyenMai: the ints id, hot and value, and the texts content, image
 * and details, all set once by the constructor.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    public class KhuyenMai
    {
        public int id;
        public int hot;
        public int value;
        public string content;
        public string image;
        public string details;

        /// <summary>
        /// String and string are the same type, so the mixed spellings change nothing.
        /// </summary>
        public KhuyenMai(int id, int hot, int value, string content, String image, String details)
        {
            this.id = id;
            this.hot = hot;
            this.value = value;
            this.content = content;
            this.image = image;
            this.details = details;
        }
    }
}
