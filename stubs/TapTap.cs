// Stand-in for TapTap's login SDK: with no TapTap client or server here, Login signs in this machine's user.
using System;
using System.Text.Json;
using System.Threading.Tasks;
using TapTap.Common;

namespace TapTap.Common
{
    public class TapException : Exception
    {
        public int code;
        public string message;

        public TapException(int code, string message) : base(message)
        {
            this.code = code;
            this.message = message;
        }
    }
}

namespace TapTap.Login
{
    public class Profile
    {
        public string name;

        public string ToJson()
        {
            return JsonSerializer.Serialize(this, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class TapLogin
    {
        static Profile profile;

        public static void Init(string clientId)
        {
            // Nothing to set up: there is no TapTap server to register this client with.
        }

        // TAPTAP_LOGIN=cancel stands for the user cancelling the sign-in.
        public static Task Login()
        {
            profile = null;
            if (Environment.GetEnvironmentVariable("TAPTAP_LOGIN") == "cancel")
            {
                return Task.FromException(new TapException(80002, "login cancelled"));
            }
            profile = new Profile { name = Environment.UserName };
            return Task.CompletedTask;
        }

        public static Task<Profile> FetchProfile()
        {
            if (profile == null)
            {
                return Task.FromException<Profile>(new TapException(401, "nobody is signed in"));
            }
            return Task.FromResult(profile);
        }
    }
}
