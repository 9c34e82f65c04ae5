/*
 * Forwards push-messaging lifecycle and notification-icon calls to the manager that the shared
 * native core returns for "fpush", which is looked up once. Every method is a direct call on the
 * caller's thread.
 */
using UnityEngine;

namespace Ubase
{
    public class FireBase
    {
        private AndroidJavaObject mFPushManager;

        public FireBase()
        {
            mFPushManager = UBase.getNativeCore().CallStatic<AndroidJavaObject>("fpush");
        }

        public void doTest()
        {
            mFPushManager.Call("doTest");
        }

        public void init()
        {
            mFPushManager.Call("init");
        }

        public void destroy()
        {
            mFPushManager.Call("destroy");
        }

        public void setNotificationIcon(int icon)
        {
            mFPushManager.Call("setNotificationIcon", icon);
        }
    }
}
