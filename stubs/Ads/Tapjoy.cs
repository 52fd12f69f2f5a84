// Stand-in for the Tapjoy SDK (TapjoyUnity): Connect succeeds on a later frame while online (else it
// fails), a placement's content loads on RequestContent once connected, and shown content is a video
// that raises OnVideoStart and OnVideoComplete.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        static bool connecting;

        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static event Action OnVideoStart;
        public static event Action<string> OnVideoError;
        public static event Action OnVideoComplete;

        public static bool IsConnected { get; private set; }

        public static void Connect(string sdkKey)
        {
            if (connecting) return;
            connecting = true;
            Host.Later(0f, () =>
            {
                connecting = false;
                IsConnected = Application.internetReachability != NetworkReachability.NotReachable;
                if (IsConnected) OnConnectSuccess?.Invoke();
                else OnConnectFailure?.Invoke();
            });
        }

        internal static void VideoShown()
        {
            OnVideoStart?.Invoke();
            OnVideoComplete?.Invoke();
        }
    }

    public class TJPlacement
    {
        readonly AdContent content;

        TJPlacement(string placementName) { content = new AdContent("Tapjoy " + placementName); }

        public static TJPlacement CreatePlacement(string placementName) { return new TJPlacement(placementName); }

        public void RequestContent()
        {
            if (Tapjoy.IsConnected) content.Load();
        }

        public bool IsContentReady() { return content.Ready; }

        public void ShowContent()
        {
            if (content.Show()) Tapjoy.VideoShown();
        }
    }
}
