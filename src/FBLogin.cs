/*
 * Starts a Facebook login asking for a fixed read or publish permission list; the caller's
 * callback gets no login result, so success must be read from FB's state.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;

public class FBLogin
{
    private static readonly List<string> readPermissions = new List<string>() { "public_profile", "user_friends" };
    private static readonly List<string> publishPermissions = new List<string>() { "publish_actions" };

    // Each callback runs when the login ends, whatever its result.
    public static void PromptForLogin(Action callback)
    {
        FB.LogInWithReadPermissions(readPermissions, result => callback());
    }

    public static void PromptForPublish(Action callback)
    {
        FB.LogInWithPublishPermissions(publishPermissions, result => callback());
    }
}
