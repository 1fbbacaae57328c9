// Stand-in for the achievements platform's sign-in and posting: no user is signed in until a host
// or a test signs one in; posts are logged and kept, and nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Common.IKP.Scripts
{
    public class IKP
    {
        public static IKP Instance = new IKP();
        public static readonly List<KeyValuePair<string, int>> posted = new List<KeyValuePair<string, int>>();

        public string user;

        public bool UserIsValid()
        {
            return !string.IsNullOrEmpty(user);
        }

        public static void PostAchievements(string name, int value)
        {
            Debug.Log("Achievement posted: " + name + " " + value);
            posted.Add(new KeyValuePair<string, int>(name, value));
        }
    }
}
