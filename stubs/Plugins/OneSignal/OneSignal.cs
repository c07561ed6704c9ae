// Stand-in for the OneSignal plugin: this player has no push service, so the device is not subscribed
// and has no user id.
public static class OneSignal
{
    public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
    {
        return new OSPermissionSubscriptionState();
    }
}

public class OSPermissionSubscriptionState
{
    public OSSubscriptionState subscriptionStatus = new OSSubscriptionState();
}

public class OSSubscriptionState
{
    public bool subscribed;
    public string userId = "";
}
