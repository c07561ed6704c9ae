/*
 * Keeps the signed-in user's ID, token and login flag on one scene component reached through
 * static methods; Awake stores that instance, so calling any static method before then throws
 * NullReferenceException.
 */
using UnityEngine;
using Talnovo.Web;



public class CurrentAccount : MonoBehaviour
{
    bool loggedIn = false;

    public string userID;
    public string userToken;

    private static CurrentAccount instance;

    public static bool isLoggedIn()
    {
        return instance.loggedIn;
    }

    public static void LogInUser(string _userID, string _userToken)
    {
        instance.userID = _userID;
        instance.userToken = _userToken;
        instance.loggedIn = true;
    }

    public static void LogOut()
    {
        // Logging out resets both values to empty strings rather than null.
        instance.userID = "";
        instance.userToken = "";
        instance.loggedIn = false;
    }





    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {

    }
}
