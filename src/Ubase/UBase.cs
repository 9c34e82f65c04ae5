/*
 * Provides the single entry point to the native business layer. The static constructor loads the
 * Java class and then builds the one UBase, whose private constructor creates each feature
 * wrapper. Each wrapper's constructor looks up its manager through getNativeCore, so the class
 * must be loaded before the instance is built.
 */
using UnityEngine;

namespace Ubase
{
    public class UBase
    {
        static readonly AndroidJavaClass bbase;
        private static readonly UBase instance;

        private Usage usage;
        private Ads ads;
        private FireBase fireBase;
        private ABTest abTest;
        private Rate rate;

        static UBase()
        {
            bbase = new AndroidJavaClass("com.ixnemex.business.bbase");
            // Must come after the bbase assignment. The wrappers built here call getNativeCore
            // inside this static constructor and would get null if instance were created first.
            instance = new UBase();
        }

        private UBase()
        {
            usage = new Usage();
            ads = new Ads();
            fireBase = new FireBase();
            abTest = new ABTest();
            rate = new Rate();
        }

        /// <summary>
        /// Returns the class itself; callers use only its static methods.
        /// </summary>
        public static AndroidJavaObject getNativeCore()
        {
            return bbase;
        }

        public static UBase Instance
        {
            get { return instance; }
        }

        public Usage Usage
        {
            get { return usage; }
        }

        public Ads Ads
        {
            get { return ads; }
        }

        public FireBase FireBase
        {
            get { return fireBase; }
        }

        public ABTest ABTest
        {
            get { return abTest; }
        }

        public Rate Rate
        {
            get { return rate; }
        }
    }
}
