// Stand-in for the analytics SDK's other parts (GA, GA_Queue, GA_Submit, GA_ServerFieldTypes): no server; the queue keeps the events it is given.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}
}

public static class GA_Submit
{
	public enum CategoryType { GA_User, GA_Event, GA_Log, GA_Purchase, GA_Error }
}

public static class GA_Queue
{
	public class Item
	{
		public Hashtable Parameters;
		public GA_Submit.CategoryType Type;
		public bool Stack;
	}

	/// <summary>
	/// The events waiting to be sent, oldest first.
	/// </summary>
	public static readonly List<Item> Items = new List<Item>();

	public static void AddItem(Hashtable parameters, GA_Submit.CategoryType type, bool stack)
	{
		Items.Add(new Item { Parameters = parameters, Type = type, Stack = stack });
	}
}

public static class GA_ServerFieldTypes
{
	public enum FieldType
	{
		Gender, Birth_year, Friend_Count, Ios_id, Android_id, Platform, Device, Os, OsVersion, Sdk,
		InstallPublisher, InstallSite, InstallCampaign, InstallAdgroup, InstallAd, InstallKeyword, FacebookID, AndroidAdID
	}

	/// <summary>
	/// The name each field is sent under.
	/// </summary>
	public static readonly Dictionary<FieldType, string> Fields = new Dictionary<FieldType, string>
	{
		{ FieldType.Gender, "gender" },
		{ FieldType.Birth_year, "birth_year" },
		{ FieldType.Friend_Count, "friend_count" },
		{ FieldType.Ios_id, "ios_id" },
		{ FieldType.Android_id, "android_id" },
		{ FieldType.Platform, "platform" },
		{ FieldType.Device, "device" },
		{ FieldType.Os, "os" },
		{ FieldType.OsVersion, "os_version" },
		{ FieldType.Sdk, "sdk" },
		{ FieldType.InstallPublisher, "install_publisher" },
		{ FieldType.InstallSite, "install_site" },
		{ FieldType.InstallCampaign, "install_campaign" },
		{ FieldType.InstallAdgroup, "install_adgroup" },
		{ FieldType.InstallAd, "install_ad" },
		{ FieldType.InstallKeyword, "install_keyword" },
		{ FieldType.FacebookID, "facebook_id" },
		{ FieldType.AndroidAdID, "android_ad_id" },
	};
}
