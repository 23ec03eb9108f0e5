// Stand-in for the social network plug-in (sign-in and wall posts); the sign-in service is not
// rebuilt. Login is refused unless a test's own call to FacebookAndroid.AcceptNextLogin allows the
// next one; a post is printed and its completion handler called.
using System;

public static class FacebookManager
{
    public static event Action loginSucceededEvent;

    public static event Action<string> loginFailedEvent;

    internal static void AnswerLogin(bool accepted)
    {
        if (accepted)
        {
            if (loginSucceededEvent != null) loginSucceededEvent();
        }
        else if (loginFailedEvent != null) loginFailedEvent("login refused: the sign-in stand-in signs no one in");
    }
}

public static class FacebookAndroid
{
    private static bool acceptNextLogin;

    public static void init(string appId)
    {
        Console.WriteLine("facebook: init " + appId);
    }

    public static void loginWithRequestedPermissions(string[] permissions)
    {
        bool accepted = acceptNextLogin;
        acceptNextLogin = false;
        Console.WriteLine("facebook: login asking " + string.Join(", ", permissions) + (accepted ? ", accepted" : ", refused"));
        FacebookManager.AnswerLogin(accepted);
    }

    /// <summary>
    /// Test hook: the next login succeeds. Neither the game nor the host calls it.
    /// </summary>
    public static void AcceptNextLogin()
    {
        acceptNextLogin = true;
    }
}

public class Facebook
{
    public static readonly Facebook instance = new Facebook();

    private int posts;

    public void postImage(byte[] image, string message, Action<string, object> completionHandler)
    {
        Console.WriteLine("facebook: image of " + image.Length + " bytes posted: " + message);
        completionHandler(null, "post " + ++posts);
    }

    public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
    {
        Console.WriteLine("facebook: posted: " + message + " [" + linkName + " " + link + ", " + linkToImage + "]");
        completionHandler(null, "post " + ++posts);
    }
}

public static class ResultLogger
{
    public static void logObject(object result)
    {
        Console.WriteLine("facebook: result " + result);
    }
}
