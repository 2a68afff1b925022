/*
 * Defines the possible outcomes of a video ad and a serializable grouping of login, storage and
 * achievements platform references.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace FenbeTec
{
    public enum VideoAdsResult { Failed, Skipped, Finished }

    [Serializable]
    public struct PlatformServicesPacket
    {
        public PlatformLogin login;
        public PlatformStorage storage;
        public PlatformAchievements achievements;
    }
}
