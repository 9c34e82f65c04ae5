/*
 * Drives a native rating dialog. The manager from the shared core receives text, size, version,
 * flag and listener settings, and showRateDialog opens the dialog on the Android UI thread using
 * the activity captured at construction. Both cancel-listener paths, the showRateDialog overload
 * and setOnCancelListener, go through a newly created helper object instead of the manager.
 * Cancel, rate-click and star-click callbacks come back from Java through AndroidJavaProxy
 * adapters that forward to the C# interfaces. Setters are direct calls on the caller's thread, and
 * only the show methods switch threads.
 */
using UnityEngine;

namespace Ubase
{
    public class Rate
    {
        public const int RATE_CLICK = 0;
        public const int LATER_CLICK = 1;

        public interface IOnCancelListener
        {
            void onCancel();
        }

        public interface IOnRateClickListener
        {
            void onRateClick(int clickType);
        }

        public interface IOnStarClickListener
        {
            void onStarClick(int starCount);
        }

        AndroidJavaObject mRateManager;

        AndroidJavaClass unityPlayer;
        AndroidJavaObject activity;

        public Rate()
        {
            mRateManager = UBase.getNativeCore().CallStatic<AndroidJavaObject>("rate");
            unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Captured once; both show overloads and runInUiThread reuse this reference.
            activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        public void doTest()
        {
            mRateManager.Call("doTest");
        }

        public void init()
        {
            mRateManager.Call("init");
        }

        public void destroy()
        {
            mRateManager.Call("destroy");
        }

        public void showRateDialog(string email)
        {
            // Returns once the runnable is queued, and the dialog opens later on the UI thread.
            runInUiThread(new AndroidJavaRunnable(() => { DoShowRateDialog(email); }));
        }

        void DoShowRateDialog(string email)
        {
            // Passes the activity first, then the email unchanged.
            mRateManager.Call("showRateDialog", activity, email);
        }

        public void showRateDialog(string email, IOnCancelListener onCancelListener)
        {
            runInUiThread(new AndroidJavaRunnable(() => { DoShowRateDialog(email, onCancelListener); }));
        }

        /// <summary>
        /// Unlike the plain overload, this one opens the dialog through a fresh helper object, not
        /// the rate manager, and passes the cancel proxy as the third argument.
        /// </summary>
        void DoShowRateDialog(string email, IOnCancelListener onCancelListener)
        {
            OnCancelListener cancelListener = new OnCancelListener(onCancelListener);
            AndroidJavaObject helper = new AndroidJavaObject("com.ixnemex.ubase_full.bridge.BbaseAdsHelper");
            helper.Call("showRateDialog", activity, email, cancelListener);
        }

        /// <summary>
        /// When Java invokes the interface, Unity calls onCancel by name through reflection, so
        /// that method name must match the Java interface.
        /// </summary>
        class OnCancelListener : AndroidJavaProxy
        {
            private IOnCancelListener cb;

            public OnCancelListener(IOnCancelListener cb) : base("com.ixnemex.ubase_full.bridge.OnCancelListener")
            {
                this.cb = cb;
            }

            void onCancel()
            {
                cb.onCancel();
            }
        }

        public void setTitleText(string text)
        {
            mRateManager.Call("setTitleText", text);
        }

        public void setShortTitle(string shortTitle)
        {
            mRateManager.Call("setShortTitle", shortTitle);
        }

        /// <summary>
        /// The float size is passed through without conversion, and setDescriptionTextSize does the
        /// same.
        /// </summary>
        public void setTitleTextSize(float sp)
        {
            mRateManager.Call("setTitleTextSize", sp);
        }

        public void setDescriptionText(string text)
        {
            mRateManager.Call("setDescriptionText", text);
        }

        public void setDescriptionTextSize(float sp)
        {
            mRateManager.Call("setDescriptionTextSize", sp);
        }

        public void setCanShowStarDialog(bool can)
        {
            mRateManager.Call("setCanShowStarDialog", can);
        }

        public void setOnRateClickListener(IOnRateClickListener onRateClickListener)
        {
            OnRateClickListener rateClickListener = new OnRateClickListener(onRateClickListener);
            mRateManager.Call("setOnRateClickListener", rateClickListener);
        }

        /// <summary>
        /// Registers the listener through a new helper on the caller's thread, not through the
        /// manager. Each call creates a new helper and a new proxy.
        /// </summary>
        public void setOnCancelListener(IOnCancelListener onCancelListener)
        {
            OnCancelListener cancelListener = new OnCancelListener(onCancelListener);
            AndroidJavaObject helper = new AndroidJavaObject("com.ixnemex.ubase_full.bridge.BbaseAdsHelper");
            helper.Call("setOnCancelListener", cancelListener);
        }

        public void setOnStarClickListener(IOnStarClickListener onStarClickListener)
        {
            OnStarClickListener starClickListener = new OnStarClickListener(onStarClickListener);
            mRateManager.Call("setOnStarClickListener", starClickListener);
        }

        public void setVersionName(string versionName)
        {
            mRateManager.Call("setVersionName", versionName);
        }

        class OnStarClickListener : AndroidJavaProxy
        {
            private IOnStarClickListener cb;

            public OnStarClickListener(IOnStarClickListener cb) : base(
                "com.ixnemex.business.func.rate.RateManger$OnStarClickListener")
            {
                this.cb = cb;
            }

            /// <summary>
            /// starCount is forwarded unchanged, with no range check on this side.
            /// </summary>
            void onStarClick(int starCount)
            {
                cb.onStarClick(starCount);
            }
        }

        class OnRateClickListener : AndroidJavaProxy
        {
            private IOnRateClickListener cb;

            public OnRateClickListener(IOnRateClickListener cb) : base(
                "com.ixnemex.business.func.rate.RateManger$onRateClickListener")
            {
                this.cb = cb;
            }

            void onRateClick(int clickType)
            {
                // clickType is forwarded as the raw int the Java side sends.
                cb.onRateClick(clickType);
            }
        }

        void runInUiThread(AndroidJavaRunnable r)
        {
            activity.Call("runOnUiThread", r);
        }
    }
}
