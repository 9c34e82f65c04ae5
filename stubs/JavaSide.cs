// Stand-in for the Java side of the game's Android business SDK (ads, usage statistics, push,
// A/B test, rate dialog) and for Unity's UnityPlayer activity: no ad network, server or dialog is
// rebuilt. Each manager plainly does what the wrappers ask, keeps its state and prints what happens.
using System;
using System.Collections.Generic;
using UnityEngine;
using com.ixnemex.business.func.abtest;
using com.ixnemex.business.func.ads;
using com.ixnemex.business.func.fpush;
using com.ixnemex.business.func.rate;
using com.ixnemex.business.func.usage;

namespace android.app
{
    public class Activity
    {
        /// <summary>
        /// Always runs the action at once on the calling thread; Android's runOnUiThread posts it
        /// to the UI thread's queue unless called from that thread.
        /// </summary>
        public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        /// <summary>
        /// One fixed Activity made once; in Unity this field holds the activity that runs the
        /// player.
        /// </summary>
        public static readonly android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace com.ixnemex.business
{
    public class bbase
    {
        static readonly AdsManager adsManager = new AdsManager();
        static readonly UsageManager usageManager = new UsageManager();
        static readonly FPushManager fpushManager = new FPushManager();
        static readonly AbtestManager abtestManager = new AbtestManager();
        static readonly RateManger rateManager = new RateManger();

        public static AdsManager ads() { return adsManager; }
        public static UsageManager usage() { return usageManager; }
        public static FPushManager fpush() { return fpushManager; }
        public static AbtestManager abtest() { return abtestManager; }
        public static RateManger rate() { return rateManager; }
    }
}

namespace com.ixnemex.business.func.ads
{
    public class Ad
    {
        readonly AdsManager manager;
        public readonly int id;
        public readonly string kind;

        internal Ad(AdsManager manager, int id, string kind) { this.manager = manager; this.id = id; this.kind = kind; }

        public void showAsInterstitial() { manager.Show(id, "interstitial", null); }
    }

    public class AdsManager
    {
        readonly Dictionary<int, Ad> loaded = new Dictionary<int, Ad>();

        /// <summary>Stand-in only, for a test's own call or the example: the service has no ad to give.</summary>
        public bool noFill;

        Ad Load(int id, string kind)
        {
            if (noFill) { Console.WriteLine("[ads] no " + kind + " ad for " + id); return null; }
            var ad = loaded[id] = new Ad(this, id, kind);
            Console.WriteLine("[ads] " + kind + " ad " + id + " loaded");
            return ad;
        }

        void LoadByNet(int id, string kind, AndroidJavaProxy callback)
        {
            var ad = Load(id, kind);
            if (ad == null) callback.Invoke("onFailed");
            else callback.Invoke("onSuccess", ad);
        }

        Ad Loaded(int id) { return loaded.TryGetValue(id, out var ad) ? ad : null; }

        /// <summary>Shows the loaded ad, which is then used up; without one the fetch callback fails.</summary>
        internal bool Show(int id, string how, AndroidJavaProxy fetchCallback)
        {
            var ad = Loaded(id);
            if (ad == null)
            {
                Console.WriteLine("[ads] no ad " + id + " to show");
                fetchCallback?.Invoke("onFailed");
                return false;
            }
            loaded.Remove(id);
            Console.WriteLine("[ads] " + ad.kind + " ad " + id + " shown as " + how);
            fetchCallback?.Invoke("onSuccess", ad);
            return true;
        }

        void Close(int id, AndroidJavaProxy closeListener)
        {
            Console.WriteLine("[ads] ad " + id + " closed");
            closeListener?.Invoke("onAdsClose");
        }

        void Reward(int id, AndroidJavaProxy rewardListener, AndroidJavaProxy closeListener, AndroidJavaProxy fetchCallback)
        {
            if (!Show(id, "reward", fetchCallback)) return;
            rewardListener?.Invoke("onRewarded", 1f, "coin");
            rewardListener?.Invoke("onDismissed");
            Close(id, closeListener);
        }

        void Interstitial(int id, AndroidJavaProxy closeListener, AndroidJavaProxy fetchCallback)
        {
            if (Show(id, "interstitial", fetchCallback)) Close(id, closeListener);
        }

        public void requestAdBySourceName(int id) { Load(id, "requested"); }

        public void requestAdBySourceName(int id, AndroidJavaProxy callback)
        {
            callback.Invoke(Load(id, "requested") == null ? "onFailed" : "onFinished");
        }

        public void fetchInterstitialAdByNet(int id, AndroidJavaProxy callback) { LoadByNet(id, "interstitial", callback); }
        public void fetchRewardAdByNet(int id, AndroidJavaProxy callback) { LoadByNet(id, "reward", callback); }
        public void fetchNativeAdByNet(int id, AndroidJavaProxy callback) { LoadByNet(id, "native", callback); }

        public Ad fetchInterstitialAd(int id) { return Loaded(id); }
        public Ad fetchRewardAd(int id) { return Loaded(id); }
        public Ad fetchNativeAd(int id) { return Loaded(id); }

        public void showAdByInterstitial(int id) { Interstitial(id, null, null); }
        public void showAdByInterstitial(int id, AndroidJavaProxy fetchCallback) { Interstitial(id, null, fetchCallback); }

        public void showAdByInterstitial(int id, AndroidJavaProxy clickListener, AndroidJavaProxy closeListener, AndroidJavaProxy fetchCallback)
        {
            Interstitial(id, closeListener, fetchCallback);
        }

        public void showAdByInterstitial(int id, AndroidJavaProxy clickListener, AndroidJavaProxy closeListener, AndroidJavaProxy fetchCallback, bool useRecord)
        {
            Interstitial(id, closeListener, fetchCallback);
        }

        public void showAdByReward(int id) { Reward(id, null, null, null); }
        public void showAdByReward(int id, AndroidJavaProxy rewardListener) { Reward(id, rewardListener, null, null); }

        public void showAdByReward(int id, AndroidJavaProxy rewardListener, AndroidJavaProxy fetchCallback)
        {
            Reward(id, rewardListener, null, fetchCallback);
        }

        public void showAdByReward(int id, AndroidJavaProxy rewardListener, AndroidJavaProxy clickListener, AndroidJavaProxy closeListener, AndroidJavaProxy fetchCallback)
        {
            Reward(id, rewardListener, closeListener, fetchCallback);
        }

        public void showAdByReward(int id, AndroidJavaProxy rewardListener, AndroidJavaProxy clickListener, AndroidJavaProxy closeListener, AndroidJavaProxy fetchCallback, bool useRecord)
        {
            Reward(id, rewardListener, closeListener, fetchCallback);
        }
    }
}

namespace com.ixnemex.ubase_full.bridge
{
    public class BbaseAdsHelper
    {
        static bool nativeShown;

        void Native(int height, int id, AndroidJavaProxy fetchCallback)
        {
            if (com.ixnemex.business.bbase.ads().Show(id, "native template " + height + " high", fetchCallback)) nativeShown = true;
        }

        public void showAdByNativeUseTemplate(int height, int id, android.app.Activity activity) { Native(height, id, null); }

        public void showAdByNativeUseTemplate(int height, int id, AndroidJavaProxy fetchCallback, android.app.Activity activity)
        {
            Native(height, id, fetchCallback);
        }

        public void showAdByNativeUseTemplate(int height, int id, AndroidJavaProxy fetchCallback, AndroidJavaProxy clickListener, android.app.Activity activity)
        {
            Native(height, id, fetchCallback);
        }

        public void showAdByNativeUseTemplate(int height, int id, AndroidJavaProxy fetchCallback, AndroidJavaProxy clickListener, bool useRecord, android.app.Activity activity)
        {
            Native(height, id, fetchCallback);
        }

        public void closeAdsLoaderActivity(android.app.Activity activity)
        {
            if (nativeShown) Console.WriteLine("[ads] native ad closed");
            nativeShown = false;
        }

        public void showRateDialog(android.app.Activity activity, string email, AndroidJavaProxy cancelListener)
        {
            com.ixnemex.business.bbase.rate().Show(email, cancelListener);
        }

        public void setOnCancelListener(AndroidJavaProxy listener) { com.ixnemex.business.bbase.rate().cancelListener = listener; }
    }
}

namespace com.ixnemex.business.func.usage
{
    public class UsageManager
    {
        /// <summary>Every record not yet sent, in order.</summary>
        public readonly List<string> records = new List<string>();

        void Keep(string record) { records.Add(record); Console.WriteLine("[usage] " + record); }

        public void record(string path) { Keep(path); }
        public void record(string path, string value) { Keep(path + " = " + value); }
        public void recordADShown(int id) { Keep("ad " + id + " shown"); }
        public void recordADClick(int id) { Keep("ad " + id + " click"); }
        public void recordADClose(int id) { Keep("ad " + id + " close"); }
        public void recordADLoadFail(int id) { Keep("ad " + id + " load fail"); }

        public void send()
        {
            Console.WriteLine("[usage] sent " + records.Count + " records: " + string.Join("; ", records));
            records.Clear();
        }
    }
}

namespace com.ixnemex.business.func.fpush
{
    public class FPushManager
    {
        public string state = "new";
        public int icon;

        void Set(string value) { state = value; Console.WriteLine("[push] " + state); }

        public void init() { Set("initialised"); }
        public void destroy() { Set("destroyed"); }
        public void doTest() { Console.WriteLine("[push] test notification, icon " + icon + ", " + state); }
        public void setNotificationIcon(int icon) { this.icon = icon; Console.WriteLine("[push] icon " + icon); }
    }
}

namespace com.ixnemex.business.func.abtest
{
    public class AbtestBean
    {
        string name = "default";
        int widget;

        public string getName() { return name; }
        public void setName(string name) { this.name = name; }
        public int getWidget() { return widget; }

        public void setWidget(int widget) { this.widget = widget; }
    }

    public class AbtestManager
    {
        AbtestBean bean = new AbtestBean();
        public string state = "new";

        void Set(string value) { state = value; Console.WriteLine("[abtest] " + state); }

        public void init() { Set("initialised"); }
        public void create() { Set("created"); }
        public void destroy() { Set("destroyed"); }
        public void clearUserAttr() { bean = new AbtestBean(); Console.WriteLine("[abtest] user attributes cleared"); }
        public AbtestBean getAbtestAttr() { return bean; }

        public AbtestBean doTest()
        {
            Console.WriteLine("[abtest] test: " + bean.getName() + ", widget " + bean.getWidget());
            return bean;
        }
    }
}

namespace com.ixnemex.business.func.rate
{
    public class RateManger
    {
        public string titleText = "", shortTitle = "", descriptionText = "", versionName = "";
        public float titleTextSize, descriptionTextSize;
        public bool canShowStarDialog, showing;
        AndroidJavaProxy rateListener, starListener, dialogCancel;
        internal AndroidJavaProxy cancelListener;

        public void init() { Console.WriteLine("[rate] initialised"); }
        public void destroy() { Console.WriteLine("[rate] destroyed"); }
        public void doTest() { Console.WriteLine("[rate] test, version " + versionName); }

        public void showRateDialog(android.app.Activity activity, string email) { Show(email, cancelListener); }

        internal void Show(string email, AndroidJavaProxy cancel)
        {
            showing = true;
            dialogCancel = cancel;
            Console.WriteLine("[rate] dialog \"" + titleText + "\" (" + titleTextSize + "sp), short title \"" + shortTitle + "\", \""
                + descriptionText + "\" (" + descriptionTextSize + "sp), star dialog " + (canShowStarDialog ? "on" : "off")
                + ", version " + versionName + ", feedback to \"" + email + "\"");
        }

        public void setTitleText(string text) { titleText = text; }
        public void setShortTitle(string text) { shortTitle = text; }
        public void setTitleTextSize(float sp) { titleTextSize = sp; }
        public void setDescriptionText(string text) { descriptionText = text; }
        public void setDescriptionTextSize(float sp) { descriptionTextSize = sp; }
        public void setCanShowStarDialog(bool can) { canShowStarDialog = can; }
        public void setVersionName(string name) { versionName = name; }
        public void setOnRateClickListener(AndroidJavaProxy listener) { rateListener = listener; }
        public void setOnStarClickListener(AndroidJavaProxy listener) { starListener = listener; }

        /// <summary>Stand-in only: the player presses "rate", "later", "cancel" or a star (1 to 5); the dialog closes.</summary>
        public void Press(string button, int stars = 0)
        {
            if (!showing) { Console.WriteLine("[rate] no dialog open"); return; }
            showing = false;
            Console.WriteLine("[rate] " + button + (button == "star" ? " " + stars : "") + " pressed");
            if (button == "rate") rateListener?.Invoke("onRateClick", 0);
            else if (button == "later") rateListener?.Invoke("onRateClick", 1);
            else if (button == "cancel") dialogCancel?.Invoke("onCancel");
            else if (button == "star") starListener?.Invoke("onStarClick", stars);
        }
    }
}
