/*
 * Stand-in for the Facebook SDK and its Graph API (not Facebook's code). There is no network:
 * the players come from users.json beside the build (or the file FACEBOOK_USERS names). Init
 * completes on the next frame, as the SDK's does later; login signs in as "me" (a file with no
 * "me" stands for a cancelled login); /me, /app/scores and POST /me/scores answer from that data,
 * and a posted score is written back to that file; an app request is logged. The other callbacks
 * run at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Facebook;

namespace Facebook
{
    public enum HttpMethod { GET, POST }
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
    public FBResult(string text, string error) { Text = text; Error = error; }
    public string Text { get; private set; }
    public string Error { get; private set; }
}

public static class FB
{
    static JsonNode data;

    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; } = "";

    static string UsersFile { get { return Environment.GetEnvironmentVariable("FACEBOOK_USERS") ?? Path.Combine(AppContext.BaseDirectory, "users.json"); } }

    static JsonNode Data { get { return data ?? (data = JsonNode.Parse(File.ReadAllText(UsersFile))); } }

    static IEnumerable<JsonNode> Users { get { return Data["users"].AsArray(); } }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
    {
        new UnityEngine.GameObject("FacebookInit").AddComponent<Initialiser>().onInitComplete = onInitComplete;
    }

    // Calls back in its first Update, the frame after Init.
    class Initialiser : UnityEngine.MonoBehaviour
    {
        public InitDelegate onInitComplete;

        void Update()
        {
            Destroy(gameObject);
            onInitComplete();
        }
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        UserId = (string)Data["me"] ?? "";
        IsLoggedIn = UserId != "";
        callback(IsLoggedIn ? new FBResult("{\"user_id\":\"" + UserId + "\",\"scope\":\"" + scope + "\"}", null) : new FBResult("", "login cancelled"));
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
    {
        JsonNode me = Users.FirstOrDefault(u => (string)u["id"] == UserId);
        JsonObject answer = null;
        if (!IsLoggedIn || me == null) { }
        else if (method == HttpMethod.GET && query.StartsWith("/me?"))
        {
            JsonArray friends = new JsonArray(Users.Where(u => u != me).Select(u => (JsonNode)new JsonObject
            {
                ["id"] = (string)u["id"], ["first_name"] = (string)u["first_name"], ["picture"] = ""
            }).ToArray());
            answer = new JsonObject { ["id"] = UserId, ["first_name"] = (string)me["first_name"], ["friends"] = new JsonObject { ["data"] = friends } };
        }
        else if (method == HttpMethod.GET && query == "/app/scores")
        {
            answer = new JsonObject { ["data"] = new JsonArray(Users.Where(u => u["score"] != null).OrderByDescending(u => (long)u["score"])
                .Select(u => (JsonNode)new JsonObject
                {
                    ["user"] = new JsonObject { ["id"] = (string)u["id"], ["name"] = (string)u["name"] }, ["score"] = (long)u["score"]
                }).ToArray()) };
        }
        else if (method == HttpMethod.POST && query == "/me/scores")
        {
            me["score"] = (long)float.Parse(formData["score"], System.Globalization.CultureInfo.InvariantCulture);
            File.WriteAllText(UsersFile, Data.ToJsonString());
            answer = new JsonObject { ["success"] = true };
        }
        callback(answer == null ? new FBResult("", "cannot answer " + method + " " + query) : new FBResult(answer.ToJsonString(), null));
    }

    public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients,
        string data, string title, FacebookDelegate callback)
    {
        UnityEngine.Debug.Log("app request: " + title + ": " + message + " to " + string.Join(",", to));
        callback(new FBResult("{\"to\":\"" + string.Join(",", to) + "\"}", null));
    }
}
