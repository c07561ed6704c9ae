/*
 * Builds the creator API endpoint addresses. The root is chosen by build type, a creator-api
 * segment is appended, and each property adds its own path, so every value is worked out again on
 * each read.
 */
namespace Talnovo.Web
{
	using System.IO;
	using UnityEngine;

	/// <summary>
	/// Collection of relative urls for this project.
	/// </summary>
	public static class URLs
	{
		public const string LIVE_URL = "https://live.example/";
		public const string STAGING_URL = "https://staging.example/";

		public static string TalnovoRootUrl
		{
			get
			{
				// Debug.isDebugBuild is true in the editor and in development builds, which
				// therefore use the staging root; release builds use the live root.
				string rootUrl = Debug.isDebugBuild ? STAGING_URL : LIVE_URL;
				return rootUrl;
			}
		}

		public static string CreatorApiUrl
		{
			// Both roots end in a slash, so Path.Combine appends the segment without adding
			// another separator.
			get { return Path.Combine(TalnovoRootUrl, "creator-api"); }
		}

		public static string GamesUrl
		{
			// The endpoint properties join with a leading slash by plain concatenation instead of
			// Path.Combine; for example, GamesUrl is the API URL followed by /games.
			get { return CreatorApiUrl + "/games"; }
		}

		public static string SearchGameElementsUrl
		{
			get { return CreatorApiUrl + "/search-game-elements"; }
		}

		public static string TemplatesUrl
		{
			get { return CreatorApiUrl + "/templates"; }
		}

		public static string UsersUrl
		{
			get { return CreatorApiUrl + "/users"; }
		}

		public static string HeroGalleryUrl
		{
			get { return CreatorApiUrl + "/hero-gallery"; }
		}

		public static string LoginUrl
		{
			get { return CreatorApiUrl + "/login"; }
		}

		public static string RegisterUrl
		{
			get { return CreatorApiUrl + "/register"; }
		}

		public static string LikeUrl
		{
			get { return CreatorApiUrl + "/like-game"; }
		}

		public static string CommentsUrl
		{
			get { return CreatorApiUrl + "/comments"; }
		}

		public static string SearchUrl
		{
			get { return CreatorApiUrl + "/search"; }
		}

		public static string ShareUrl
		{
			get { return CreatorApiUrl + "/share-game"; }
		}

		public static string CollectionUrl
		{
			get { return CreatorApiUrl + "/collection"; }
		}

		public static string CollectionCategoriesUrl
		{
			get { return CreatorApiUrl + "/collection-categories"; }
		}

		public static string CollectionLoadByCategoryUrl
		{
			get { return CreatorApiUrl + "/collection-by-category"; }
		}

		public static string ChannelsUrl
		{
			get { return CreatorApiUrl + "/channels"; }
		}

		public static string RegisterPlayUrl
		{
			get { return CreatorApiUrl + "/register-play"; }
		}
	}
}
