// Stand-in for the Firebase SDK: the game imports these namespaces and uses none of their members;
// a namespace only exists with a type in it, hence the empty markers.
namespace Firebase { public static class FirebaseStandIn { } }
namespace Firebase.Analytics { public static class AnalyticsStandIn { } }
