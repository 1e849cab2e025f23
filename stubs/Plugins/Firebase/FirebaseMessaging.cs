// Stand-in for Firebase Cloud Messaging (Firebase.Messaging.FirebaseMessaging): no service behind
// it; topic subscriptions are recorded so a run or test can see them.
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        /// <summary>The topics subscribed to now (recorded by the stand-in).</summary>
        public static readonly HashSet<string> SubscribedTopics = new HashSet<string>();

        /// <summary>Raised when the service hands out a registration token: with no service, never.</summary>
        public static event System.EventHandler<TokenReceivedEventArgs> TokenReceived;

        public static void Subscribe(string topic)
        {
            SubscribedTopics.Add(topic);
        }

        public static void Unsubscribe(string topic)
        {
            SubscribedTopics.Remove(topic);
        }
    }

    public class TokenReceivedEventArgs : System.EventArgs
    {
        public string Token { get; set; }
    }
}
