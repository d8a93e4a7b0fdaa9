/*
 * Reads the Graph API's profile answer: the profile's own fields, and its friends' entries.
 */
using System.Collections.Generic;
using Facebook.MiniJSON;

public class Util
{
	/// <summary>
	/// Keeps only string-valued fields: for {"id":"1","first_name":"A","friends":{...}} the friends
	/// object is dropped, leaving id and first_name.
	/// </summary>
	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		Dictionary<string, object> responseObject = Json.Deserialize(response) as Dictionary<string, object>;
		Dictionary<string, string> profile = new Dictionary<string, string>();
		foreach (KeyValuePair<string, object> field in responseObject)
		{
			if (field.Value is string)
				profile[field.Key] = (string)field.Value;
		}
		return profile;
	}

	/// <summary>
	/// Returns the friends.data list of deserialized friend objects; an answer with no friends key
	/// gives an empty list.
	/// </summary>
	public static List<object> DeserializeJSONFriends(string response)
	{
		Dictionary<string, object> responseObject = Json.Deserialize(response) as Dictionary<string, object>;
		object friends;
		if (responseObject.TryGetValue("friends", out friends))
			return (List<object>)((Dictionary<string, object>)friends)["data"];
		return new List<object>();
	}
}
