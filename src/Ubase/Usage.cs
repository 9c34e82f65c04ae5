/*
 * Wraps one Java-side usage manager, fetched through the native core's static usage method when a
 * Usage is constructed. Each C# method then calls the Java method of the same name on that object,
 * with the same arguments, and returns nothing.
 */
using UnityEngine;

namespace Ubase
{
    /// <summary>
    /// Forwards usage statistics to the native manager; paths, values and ad ids are passed as given.
    /// </summary>
    public class Usage
    {
        private AndroidJavaObject mUsageManager;

        public Usage()
        {
            // Fetched once, so every later call on this instance goes to the same Java object; a
            // null result here would make each later call throw a NullReferenceException.
            mUsageManager = UBase.getNativeCore().CallStatic<AndroidJavaObject>("usage");
        }

        public void record(string path)
        {
            mUsageManager.Call("record", path);
        }

        public void record(string path, string value)
        {
            mUsageManager.Call("record", path, value);
        }

        public void recordADShown(int adId)
        {
            mUsageManager.Call("recordADShown", adId);
        }

        public void recordADClick(int adId)
        {
            mUsageManager.Call("recordADClick", adId);
        }

        public void recordADClose(int adId)
        {
            mUsageManager.Call("recordADClose", adId);
        }

        public void recordADLoadFail(int adId)
        {
            mUsageManager.Call("recordADLoadFail", adId);
        }

        public void send()
        {
            mUsageManager.Call("send");
        }
    }
}
