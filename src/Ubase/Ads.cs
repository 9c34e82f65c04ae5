/*
 * Connects C# callers to a native ad mediation manager, which requests, shows and fetches
 * interstitial, rewarded and native-template ads identified by an integer id. Each public show
 * method posts a closure to the Android UI thread through the current activity. A private static
 * Do... overload with the same parameters then wraps the C# listeners in AndroidJavaProxy adapters
 * and makes the Java call. Request and fetch methods call straight through on the caller's thread.
 * Native-template shows and closing the loader activity go through a newly created helper object
 * instead of the manager. The proxies forward Java callbacks to the C# interfaces, and the
 * interstitial fetch proxy converts its result to InterstitialAds first.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace Ubase
{
    public class Ads
    {
        public interface ILoadAdsCallBack
        {
            void onFinished();
            void onFailed();
        }

        public interface IRewardedAdListener
        {
            void onRewarded(float rewardAmount, string rewardType);
            void onDismissed();
        }

        public interface IOnInterstitialAdFetchCallback
        {
            void onFailed();
            void onSuccess(InterstitialAds interstitialAds);
        }

        public interface IOnRewardAdFetchCallback
        {
            void onFailed();
            void onSuccess(AndroidJavaObject rewardAds);
        }

        public interface IOnNativeAdFetchCallback
        {
            void onFailed();
            void onSuccess(AndroidJavaObject nativeAds);
        }

        public interface IOnAdsClickListener
        {
            void onAdsClick();
        }

        public interface IOnAdsCloseListener
        {
            void onAdsClose();
        }

        /// <summary>
        /// Static so that the private static Do... methods, which run inside UI-thread runnables,
        /// can reach it. It is assigned by the instance constructor, so those methods need an Ads
        /// to exist first, and building another Ads replaces the manager that all of them use.
        /// </summary>
        static AndroidJavaObject mAdsManager;
        AndroidJavaClass unityPlayer;
        /// <summary>
        /// Captured once at construction. runInUiThread and every native-template and loader helper
        /// call use this same reference for the object's lifetime.
        /// </summary>
        AndroidJavaObject activity;

        public Ads()
        {
            mAdsManager = UBase.getNativeCore().CallStatic<AndroidJavaObject>("ads");
            unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        /// <summary>
        /// Calls straight through on the caller's thread with no callback, so the caller gets no
        /// signal when loading finishes or fails.
        /// </summary>
        public void requestAdBySourceName(int davinciId)
        {
            mAdsManager.Call("requestAdBySourceName", davinciId);
        }

        /// <summary>
        /// Each call builds a new proxy, which the Java side holds and uses to report the outcome
        /// through onFinished or onFailed.
        /// </summary>
        public void requestAdBySourceName(int davinciId, ILoadAdsCallBack iLoadAdsCallBack)
        {
            LoadAdsCallBack cb = new LoadAdsCallBack(iLoadAdsCallBack);
            mAdsManager.Call("requestAdBySourceName", davinciId, cb);
        }

        /// <summary>
        /// When Java invokes an interface method, Unity finds the C# method of the same name by
        /// reflection. These methods can therefore stay private, but their names and parameter
        /// lists must match the Java interface exactly.
        /// </summary>
        class LoadAdsCallBack : AndroidJavaProxy
        {
            private ILoadAdsCallBack cb;

            public LoadAdsCallBack(ILoadAdsCallBack cb) : base("com.mobutils.android.mediation.sdk.AdsSource$LoadAdsCallBack")
            {
                this.cb = cb;
            }

            void onFinished()
            {
                cb.onFinished();
            }

            void onFailed()
            {
                cb.onFailed();
            }
        }

        /// <summary>
        /// Returns as soon as the runnable is queued, and the ad is shown later. In every show
        /// overload the Java manager call itself happens on the UI thread, not the Unity thread.
        /// </summary>
        public void showAdByInterstitial(int davinciId)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByInterstitial(davinciId);
            }));
        }

        private static void DoShowAdByInterstitial(int davinciId)
        {
            mAdsManager.Call("showAdByInterstitial", davinciId);
        }

        public void showAdByInterstitial(int davinciId, IOnInterstitialAdFetchCallback interstitialAdCB)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByInterstitial(davinciId, interstitialAdCB);
            }));
        }

        /// <summary>
        /// The proxy hands the fetch callback an InterstitialAds wrapper, not the raw Java object.
        /// </summary>
        private static void DoShowAdByInterstitial(int davinciId, IOnInterstitialAdFetchCallback interstitialAdCB)
        {
            OnInterstitialAdFetchCallback callback = new OnInterstitialAdFetchCallback(interstitialAdCB);
            mAdsManager.Call("showAdByInterstitial", davinciId, callback);
        }

        public void showAdByInterstitial(int davinciId, IOnAdsClickListener clickListener,
            IOnAdsCloseListener closeListener, IOnInterstitialAdFetchCallback fetchCB)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByInterstitial(davinciId, clickListener, closeListener, fetchCB);
            }));
        }

        private static void DoShowAdByInterstitial(int davinciId, IOnAdsClickListener clickListener,
            IOnAdsCloseListener closeListener, IOnInterstitialAdFetchCallback fetchCB)
        {
            OnInterstitialAdFetchCallback callback = new OnInterstitialAdFetchCallback(fetchCB);
            OnAdsClickListener adsClickListener = new OnAdsClickListener(clickListener);
            OnAdsCloseListener adsCloseListener = new OnAdsCloseListener(closeListener);
            // The Java overload takes the click and close listeners before the fetch callback,
            // which is a different order from this method's parameters.
            mAdsManager.Call("showAdByInterstitial", davinciId, adsClickListener, adsCloseListener, callback);
        }

        public void showAdByInterstitial(int davinciId, IOnAdsClickListener clickListener,
            IOnAdsCloseListener closeListener, IOnInterstitialAdFetchCallback fetchCB, bool useRecord)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByInterstitial(davinciId, clickListener, closeListener, fetchCB, useRecord);
            }));
        }

        private static void DoShowAdByInterstitial(int davinciId, IOnAdsClickListener clickListener,
            IOnAdsCloseListener closeListener, IOnInterstitialAdFetchCallback fetchCB,
            bool useRecord)
        {
            // Proxies are created on the UI thread inside the runnable, just as in every other
            // show path. useRecord is appended as a trailing Java boolean whose effect is decided
            // entirely on the Java side.
            OnInterstitialAdFetchCallback callback = new OnInterstitialAdFetchCallback(fetchCB);
            OnAdsClickListener adsClickListener = new OnAdsClickListener(clickListener);
            OnAdsCloseListener adsCloseListener = new OnAdsCloseListener(closeListener);
            mAdsManager.Call("showAdByInterstitial", davinciId, adsClickListener, adsCloseListener,
                callback, useRecord);
        }

        public void showAdByReward(int davinciId)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByReward(davinciId);
            }));
        }

        private static void DoShowAdByReward(int davinciId)
        {
            mAdsManager.Call("showAdByReward", davinciId);
        }

        public void showAdByReward(int davinciId, IRewardedAdListener rewardAdListener)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByReward(davinciId, rewardAdListener);
            }));
        }

        /// <summary>
        /// With only a reward listener, no fetch callback is registered, so a failed fetch produces
        /// no C# callback from this path.
        /// </summary>
        private static void DoShowAdByReward(int davinciId, IRewardedAdListener rewardAdListener)
        {
            RewardedAdListener rewardedAdListener = new RewardedAdListener(rewardAdListener);
            mAdsManager.Call("showAdByReward", davinciId, rewardedAdListener);
        }

        public void showAdByReward(int davinciId, IRewardedAdListener rewardAdListener,
            IOnRewardAdFetchCallback fetchCallback)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByReward(davinciId, rewardAdListener, fetchCallback);
            }));
        }

        private static void DoShowAdByReward(int davinciId, IRewardedAdListener rewardAdListener,
            IOnRewardAdFetchCallback fetchCallback)
        {
            RewardedAdListener rewardedAdListener = new RewardedAdListener(rewardAdListener);
            OnRewardAdFetchCallback callback = new OnRewardAdFetchCallback(fetchCallback);
            // Argument order here is the reward listener, then the fetch callback.
            mAdsManager.Call("showAdByReward", davinciId, rewardedAdListener, callback);
        }

        public void showAdByReward(int davinciId, IRewardedAdListener rewardAdListener,
            IOnRewardAdFetchCallback fetchCallback, IOnAdsClickListener clickListener, IOnAdsCloseListener closeListener)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByReward(davinciId, rewardAdListener, fetchCallback, clickListener, closeListener);
            }));
        }

        private static void DoShowAdByReward(int davinciId, IRewardedAdListener rewardAdListener,
            IOnRewardAdFetchCallback fetchCallback, IOnAdsClickListener clickListener, IOnAdsCloseListener closeListener)
        {
            RewardedAdListener rewardedAdListener = new RewardedAdListener(rewardAdListener);
            OnRewardAdFetchCallback callback = new OnRewardAdFetchCallback(fetchCallback);
            OnAdsClickListener adsClickListener = new OnAdsClickListener(clickListener);
            OnAdsCloseListener adsCloseListener = new OnAdsCloseListener(closeListener);
            // Once click and close listeners are added, the fetch callback moves to the end, after
            // the reward, click and close listeners.
            mAdsManager.Call("showAdByReward", davinciId, rewardedAdListener, adsClickListener, adsCloseListener,
                callback);
        }

        public void showAdByReward(int davinciId, IRewardedAdListener rewardAdListener,
            IOnRewardAdFetchCallback fetchCallback, IOnAdsClickListener clickListener, IOnAdsCloseListener closeListener,
            bool useRecord)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByReward(davinciId, rewardAdListener, fetchCallback, clickListener, closeListener, useRecord);
            }));
        }

        private static void DoShowAdByReward(int davinciId, IRewardedAdListener rewardAdListener,
            IOnRewardAdFetchCallback fetchCallback, IOnAdsClickListener clickListener, IOnAdsCloseListener closeListener,
            bool useRecord)
        {
            RewardedAdListener rewardedAdListener = new RewardedAdListener(rewardAdListener);
            OnRewardAdFetchCallback callback = new OnRewardAdFetchCallback(fetchCallback);
            OnAdsClickListener adsClickListener = new OnAdsClickListener(clickListener);
            OnAdsCloseListener adsCloseListener = new OnAdsCloseListener(closeListener);
            mAdsManager.Call("showAdByReward", davinciId, rewardedAdListener, adsClickListener, adsCloseListener,
                callback, useRecord);
        }

        public void showAdByNativeUseTemplate(int height, int davinciId)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByNativeUseTemplate(height, davinciId, activity);
            }));
        }

        /// <summary>
        /// A fresh helper is created on every call. It receives the template height unchanged and
        /// the activity captured at construction as the last argument.
        /// </summary>
        private static void DoShowAdByNativeUseTemplate(int height, int davinciId, AndroidJavaObject activity)
        {
            AndroidJavaObject helper = new AndroidJavaObject("com.ixnemex.ubase_full.bridge.BbaseAdsHelper");
            helper.Call("showAdByNativeUseTemplate", height, davinciId, activity);
        }

        public void showAdByNativeUseTemplate(int height, int davinciId, IOnNativeAdFetchCallback fetchCallback)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByNativeUseTemplate(height, davinciId, fetchCallback, activity);
            }));
        }

        private static void DoShowAdByNativeUseTemplate(int height, int davinciId,
            IOnNativeAdFetchCallback fetchCallback, AndroidJavaObject activity)
        {
            AndroidJavaObject helper = new AndroidJavaObject("com.ixnemex.ubase_full.bridge.BbaseAdsHelper");
            OnNativeAdFetchCallback callback = new OnNativeAdFetchCallback(fetchCallback);
            // In every helper overload the activity comes last, after any callbacks and the
            // useRecord flag.
            helper.Call("showAdByNativeUseTemplate", height, davinciId, callback, activity);
        }

        public void showAdByNativeUseTemplate(int height, int davinciId, IOnNativeAdFetchCallback fetchCallback,
            IOnAdsClickListener clickListener)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByNativeUseTemplate(height, davinciId, fetchCallback, clickListener, activity);
            }));
        }

        private static void DoShowAdByNativeUseTemplate(int height, int davinciId,
            IOnNativeAdFetchCallback fetchCallback, IOnAdsClickListener clickListener, AndroidJavaObject activity)
        {
            AndroidJavaObject helper = new AndroidJavaObject("com.ixnemex.ubase_full.bridge.BbaseAdsHelper");
            OnNativeAdFetchCallback callback = new OnNativeAdFetchCallback(fetchCallback);
            OnAdsClickListener adsClickListener = new OnAdsClickListener(clickListener);
            helper.Call("showAdByNativeUseTemplate", height, davinciId, callback, adsClickListener, activity);
        }

        public void showAdByNativeUseTemplate(int height, int davinciId, IOnNativeAdFetchCallback fetchCallback,
            IOnAdsClickListener clickListener, bool useRecord)
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                DoShowAdByNativeUseTemplate(height, davinciId, fetchCallback, clickListener, useRecord, activity);
            }));
        }

        private static void DoShowAdByNativeUseTemplate(int height, int davinciId,
            IOnNativeAdFetchCallback fetchCallback, IOnAdsClickListener clickListener, bool useRecord,
            AndroidJavaObject activity)
        {
            AndroidJavaObject helper = new AndroidJavaObject("com.ixnemex.ubase_full.bridge.BbaseAdsHelper");
            OnNativeAdFetchCallback callback = new OnNativeAdFetchCallback(fetchCallback);
            OnAdsClickListener adsClickListener = new OnAdsClickListener(clickListener);
            helper.Call("showAdByNativeUseTemplate", height, davinciId, callback, adsClickListener, useRecord,
                activity);
        }

        /// <summary>
        /// Runs on the caller's thread and returns the Java result as is, which may be null.
        /// Rewarded ads get no wrapper.
        /// </summary>
        public AndroidJavaObject fetchRewardAd(int davinciId)
        {
            return mAdsManager.Call<AndroidJavaObject>("fetchRewardAd", davinciId);
        }

        /// <summary>
        /// Unlike the show methods, this is not posted to the UI thread. The result arrives later
        /// through the proxy's onSuccess or onFailed.
        /// </summary>
        public void fetchRewardAdByNet(int davinciId, IOnRewardAdFetchCallback fetchCallback)
        {
            OnRewardAdFetchCallback callback = new OnRewardAdFetchCallback(fetchCallback);
            mAdsManager.Call("fetchRewardAdByNet", davinciId, callback);
        }

        /// <summary>
        /// Performs the same native fetch as fetchRewardAd and discards the object after checking
        /// it, so a caller who wants the ad must fetch again.
        /// </summary>
        public bool shouldShowRewardAds(int davinciId)
        {
            AndroidJavaObject rewardedAds = mAdsManager.Call<AndroidJavaObject>("fetchRewardAd", davinciId);
            return rewardedAds != null;
        }

        /// <summary>
        /// Wraps the result even when it is null. shouldShowInterstitialAds runs the same fetch and
        /// reports null as false.
        /// </summary>
        public InterstitialAds fetchInterstitialAd(int davinciId)
        {
            AndroidJavaObject interstitialAds = mAdsManager.Call<AndroidJavaObject>("fetchInterstitialAd", davinciId);
            return new InterstitialAds(interstitialAds);
        }

        public void fetchInterstitialAdByNet(int davinciId, IOnInterstitialAdFetchCallback fetchCallback)
        {
            OnInterstitialAdFetchCallback callback = new OnInterstitialAdFetchCallback(fetchCallback);
            mAdsManager.Call("fetchInterstitialAdByNet", davinciId, callback);
        }

        /// <summary>
        /// True only when the native fetch returns a non-null object.
        /// </summary>
        public bool shouldShowInterstitialAds(int davinciId)
        {
            AndroidJavaObject interstitialAds = mAdsManager.Call<AndroidJavaObject>("fetchInterstitialAd", davinciId);
            return interstitialAds != null;
        }

        public AndroidJavaObject fetchNativeAd(int davinciId)
        {
            return mAdsManager.Call<AndroidJavaObject>("fetchNativeAd", davinciId);
        }

        public void fetchNativeAdByNet(int davinciId, IOnNativeAdFetchCallback fetchCallback)
        {
            OnNativeAdFetchCallback callback = new OnNativeAdFetchCallback(fetchCallback);
            mAdsManager.Call("fetchNativeAdByNet", davinciId, callback);
        }

        /// <summary>
        /// The helper is both created and called inside the runnable, so all of this runs on the UI
        /// thread.
        /// </summary>
        public void closeAdsLoaderActivity()
        {
            runInUiThread(new AndroidJavaRunnable(() =>
            {
                AndroidJavaObject helper = new AndroidJavaObject("com.ixnemex.ubase_full.bridge.BbaseAdsHelper");
                helper.Call("closeAdsLoaderActivity", activity);
            }));
        }

        class RewardedAdListener : AndroidJavaProxy
        {
            private IRewardedAdListener cb;

            public RewardedAdListener(IRewardedAdListener cb) : base(
                "com.mobutils.android.mediation.core.RewardedAdListener")
            {
                this.cb = cb;
            }

            /// <summary>
            /// Forwards the reward amount and type unchanged; the listener gets no validation or
            /// thread switch.
            /// </summary>
            void onRewarded(float rewardAmount, string rewardType)
            {
                cb.onRewarded(rewardAmount, rewardType);
            }

            void onDismissed()
            {
                cb.onDismissed();
            }
        }

        /// <summary>
        /// Three fetch proxies follow, one per ad kind, each bound to its own nested Java interface
        /// name. A mismatch between those names and the Java side would break the proxy.
        /// </summary>
        class OnInterstitialAdFetchCallback : AndroidJavaProxy
        {
            private IOnInterstitialAdFetchCallback cb;

            public OnInterstitialAdFetchCallback(IOnInterstitialAdFetchCallback cb) : base(
                "com.ixnemex.business.func.ads.AdsManager$OnInterstitialAdFetchCallback")
            {
                this.cb = cb;
            }

            void onFailed()
            {
                cb.onFailed();
            }

            /// <summary>
            /// Converts the Java ad to InterstitialAds before forwarding, so C# code can show it
            /// without touching the bridge.
            /// </summary>
            void onSuccess(AndroidJavaObject ads)
            {
                cb.onSuccess(new InterstitialAds(ads));
            }
        }

        class OnRewardAdFetchCallback : AndroidJavaProxy
        {
            private IOnRewardAdFetchCallback cb;

            public OnRewardAdFetchCallback(IOnRewardAdFetchCallback cb) : base(
                "com.ixnemex.business.func.ads.AdsManager$OnRewardAdFetchCallback")
            {
                this.cb = cb;
            }

            void onFailed()
            {
                cb.onFailed();
            }

            /// <summary>
            /// Rewarded and native fetch results reach the C# callback as raw AndroidJavaObject.
            /// </summary>
            void onSuccess(AndroidJavaObject ads)
            {
                cb.onSuccess(ads);
            }
        }

        class OnNativeAdFetchCallback : AndroidJavaProxy
        {
            private IOnNativeAdFetchCallback cb;

            public OnNativeAdFetchCallback(IOnNativeAdFetchCallback cb) : base(
                "com.ixnemex.business.func.ads.AdsManager$OnNativeAdFetchCallback")
            {
                this.cb = cb;
            }

            void onFailed()
            {
                cb.onFailed();
            }

            void onSuccess(AndroidJavaObject ads)
            {
                cb.onSuccess(ads);
            }
        }

        /// <summary>
        /// The click and close proxies are separate single-method adapters that the interstitial,
        /// rewarded and native show paths reuse.
        /// </summary>
        class OnAdsClickListener : AndroidJavaProxy
        {
            private IOnAdsClickListener cb;

            public OnAdsClickListener(IOnAdsClickListener cb) : base(
                "com.mobutils.android.mediation.core.Ads$OnAdsClickListener")
            {
                this.cb = cb;
            }

            void onAdsClick()
            {
                cb.onAdsClick();
            }
        }

        class OnAdsCloseListener : AndroidJavaProxy
        {
            private IOnAdsCloseListener cb;

            public OnAdsCloseListener(IOnAdsCloseListener cb) : base(
                "com.mobutils.android.mediation.core.Ads$OnAdsCloseListener")
            {
                this.cb = cb;
            }

            void onAdsClose()
            {
                cb.onAdsClose();
            }
        }

        /// <summary>
        /// Holds one Java ad object. showAsInterstitial calls it directly on the current thread,
        /// not through runInUiThread.
        /// </summary>
        public class InterstitialAds
        {
            private AndroidJavaObject mAds;

            public InterstitialAds(AndroidJavaObject interstitialAds)
            {
                this.mAds = interstitialAds;
            }

            public void showAsInterstitial()
            {
                mAds.Call("showAsInterstitial");
            }
        }

        /// <summary>
        /// Activity.runOnUiThread runs the runnable at once when already on the UI thread, and
        /// otherwise queues it.
        /// </summary>
        void runInUiThread(AndroidJavaRunnable r)
        {
            activity.Call("runOnUiThread", r);
        }
    }
}
