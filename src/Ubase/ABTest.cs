/*
 * Wraps the native A/B test manager that the shared native core returns for "abtest", and forwards
 * lifecycle and attribute calls to it by method name over the Unity Java bridge. The manager is
 * looked up once, at construction, and every later call goes to that same Java object on the
 * caller's thread. Results come back as AbtestBean wrappers, and each getter or setter on a
 * wrapper is a separate call into the Java object that the native method returned.
 */
using UnityEngine;

namespace Ubase
{
    public class ABTest
    {
        AndroidJavaObject mABTestManager;

        public ABTest()
        {
            mABTestManager = UBase.getNativeCore().CallStatic<AndroidJavaObject>("abtest");
        }

        public void Init()
        {
            mABTestManager.Call("init");
        }

        public void Create()
        {
            mABTestManager.Call("create");
        }

        public void Destroy()
        {
            mABTestManager.Call("destroy");
        }

        public void ClearUserAttr()
        {
            mABTestManager.Call("clearUserAttr");
        }

        /// <summary>
        /// Wraps the returned Java object without a null check; DoTest returns its result the same
        /// way.
        /// </summary>
        public AbtestBean GetAbtestAttr()
        {
            AndroidJavaObject abtestBean = mABTestManager.Call<AndroidJavaObject>("getAbtestAttr");
            return new AbtestBean(abtestBean);
        }

        public AbtestBean DoTest()
        {
            AndroidJavaObject result = mABTestManager.Call<AndroidJavaObject>("doTest");
            return new AbtestBean(result);
        }

        /// <summary>
        /// A thin holder for one Java bean that keeps no C# state of its own. Every read and write
        /// crosses the bridge.
        /// </summary>
        public class AbtestBean
        {
            AndroidJavaObject mAbtestBean;

            public AbtestBean(AndroidJavaObject abtestBean)
            {
                this.mAbtestBean = abtestBean;
            }

            public string GetName()
            {
                return mAbtestBean.Call<string>("getName");
            }

            public void SetName(string name)
            {
                mAbtestBean.Call("setName", name);
            }

            public int GetWidget()
            {
                return mAbtestBean.Call<int>("getWidget");
            }

            public void SetWidget(int widget)
            {
                mAbtestBean.Call("setWidget", widget);
            }
        }
    }
}
