using System;
using System.Collections;

/// <summary>
/// GA user. Identifies a user
/// </summary>
public class GA_User
{
	/// <summary>
	/// User gender
	/// </summary>
	public enum Gender {
		/// <summary>
		/// Unknown is never sent; CreateNewUser adds a gender field only for Male or Female.
		/// </summary>
		Unknown,
		Male,
		Female
	}

	/// <summary>
	/// Create a new GA_User using the minimum of parameters. Use only if you do not have the other data availiable
	/// <param name='gender'>User Gender</param>
	/// <param name='birth_year'>User birth year</param>
	/// <param name='friend_count'>Number of friends a user in the app</param>
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count) {
		// Every device, install and social field is passed as null, so only gender, birth year and
		// friend count can reach the event.
		CreateNewUser(gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
	}

	/// <summary>
	/// Create new user on the existing game
	/// </summary>
	/// <param name='gender'>User gender</param>
	/// <param name='birth_year'>User birth year</param>
	/// <param name='friend_count'>Number of friends a user in the app</param>
	/// <param name='ios_id'>iPhone vendor ID</param>
	/// <param name='android_id'></param>
	/// <param name='platform'>Platform.Needs to be set through GA_Platform</param>
	/// <param name='device'>Device.Needs to be set through GA_Platform</param>
	/// <param name='os'>Operation System. Needs to be set through GA_Platform</param>
	/// <param name='osVersion'>Operation System Version. Needs to be set through GA_Platform</param>
	/// <param name='sdk'>SDK Version. How to be set through GA_Platform</param>
	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string android_adID) {
		// The install-source fields and facebookID are passed as null; android_adID keeps its last
		// position in the full argument list.
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null, null, null, null, null, null, null, android_adID);
	}
	
	/// <summary>
	/// Create new user on the existing game
	/// </summary>
	/// <param name='gender'>User gender</param>
	/// <param name='birth_year'>User birth year</param>
	/// <param name='friend_count'>Number of friends a user in the app</param>
	/// <param name='ios_id'>iPhone vendor ID</param>
	/// <param name='android_id'></param>
	/// <param name='platform'>Platform.Needs to be set through GA_Platform</param>
	/// <param name='device'>Device.Needs to be set through GA_Platform</param>
	/// <param name='os'>Operation System. Needs to be set through GA_Platform</param>
	/// <param name='osVersion'>Operation System Version. Needs to be set through GA_Platform</param>
	/// <param name='sdk'>SDK Version. How to be set through GA_Platform</param>
	/// <param name='installPublisher'>Install source identifier for publishing app</param>
	/// <param name='installSite'>Install source identifier for site or property</param>
	/// <param name='installCampaign'>Install source identifier for campaign</param>
	/// <param name='installAdgroup'>Install source identifier for optimization groups</param>
	/// <param name='installAd'>Install source identifier for message or creative</param>
	/// <param name='installKeyword'>Install source identifier for paid search term</param>
	/// <param name='facebookID'>Facebook ID of user</param>
	/// <param name='android_adID'>Google Play Services Advertising ID of user</param>
	public void NewUser(Gender gender, int? birth_year, int? friend_count,string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID) {
		// Forwards every argument unchanged; argument order must match CreateNewUser exactly,
		// because adjacent strings of the same type would not be caught by the compiler.
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device , os, osVersion, sdk, installPublisher, installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID);
	}
	
	/// <summary>
	/// Create new user on the existing game
	/// </summary>
	/// <param name='gender'>Gender users Gender</param>
	/// <param name='birth_year'>Users Birth Year</param>
	/// <param name='friend_count'>Number of friends user has in app</param>
	/// <param name='ios_id'>Apple iOS device vendor id</param>
	/// <param name='android_id'></param>
	/// <param name='platform'>User Platform.Needs to be set thought GA_Setting.cs</param>
	/// <param name='device'>User Device.Needs to be set thought GA_Setting.cs</param>
	/// <param name='os'>User Operation System.Needs to be set thought GA_Setting.cs</param>
	/// <param name='osVersion'>User Operation System Version.Needs to be set thought GA_Setting.cs</param>
	/// <param name='sdk'>Sdk.Needs to be set thought GA_Setting.cs</param>
	/// <param name='installPublisher'>Install source identifier for publishing app</param>
	/// <param name='installSite'>Install source identifier for site or property</param>
	/// <param name='installCampaign'>Install source identifier for campaign</param>
	/// <param name='installAdgroup'>Install source identifier for optimization groups</param>
	/// <param name='installAd'>Install source identifier for message or creative</param>
	/// <param name='installKeyword'>Install source identifier for paid search term</param>
	/// <param name='facebookID'>Facebook ID of user</param>
	/// <param name='android_adID'>Google Play Services Advertising ID of user</param>
	private void CreateNewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID) {
		// Collects only the fields that were supplied. Each key is added at most once, so
		// Hashtable.Add never meets a duplicate key here.
		Hashtable hash = new Hashtable();

		// Gender is sent as a single char, 'M' or 'F', and not as a string.
		if (gender == Gender.Male) {
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
		} else if (gender == Gender.Female) {
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
		}

		// A birth year of 0 counts as missing. Any other value is sent as text, for example 1990
		// becomes "1990".
		if( birth_year.HasValue && birth_year.Value != 0)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());

		// Unlike birth year, a friend count of 0 is still sent, as "0".
		if(friend_count.HasValue)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());

		// Only null skips a string field; any other string value is added as given.
		if(ios_id != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);

		if(android_id != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);

		if(platform != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform);

		if(device != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device);

		if(os != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os);

		if(osVersion != null)	
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion);

		if(sdk != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);

		if(installPublisher != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);

		if(installSite != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);

		if(installCampaign != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);

		if(installAdgroup != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);

		if(installAd != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);

		if(installKeyword != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);

		if(facebookID != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);
		
		if(android_adID != null)
			hash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);
		
		// This happens, for example, with Unknown gender, null birth year and friend count, and
		// all strings null. Nothing is queued, and only a warning is logged.
		if(hash.Count == 0) {
			GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
			return;
		}
		
		//add event to queue
		GA_Queue.AddItem(hash, GA_Submit.CategoryType.GA_User, false);
	}
}
