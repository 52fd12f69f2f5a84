// Shared by the ad SDK stand-ins: one ad unit's content with no ad server behind it. A load while the
// device is online (Application.internetReachability) makes content ready a second later; it can be
// shown only while online, and showing it uses it up.
using System;

namespace UnityEngine
{
    internal sealed class AdContent
    {
        readonly string label;
        float readyAt = float.MaxValue;
        bool loading;

        public AdContent(string label) { this.label = label; }

        static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

        public bool Idle { get { return !loading && readyAt == float.MaxValue; } }

        public bool Ready { get { return Online && Time.realtimeSinceStartup >= readyAt; } }

        // Returns false when offline, as the SDK's load fails then.
        public bool Load(Action loaded = null)
        {
            if (!Online) return false;
            if (!Idle) return true;
            loading = true;
            Host.Later(1f, () =>
            {
                loading = false;
                readyAt = Time.realtimeSinceStartup;
                if (loaded != null) loaded();
            });
            return true;
        }

        public bool Show()
        {
            if (!Ready) return false;
            readyAt = float.MaxValue;
            Host.Log("Ad shown: " + label);
            return true;
        }
    }
}
