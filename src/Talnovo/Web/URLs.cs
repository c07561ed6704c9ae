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
				string rootUrl = Debug.isDebugBuild ? STAGING_URL : LIVE_URL;
				return rootUrl;
			}
		}

		public static string CreatorApiUrl
		{
			get { return Path.Combine(TalnovoRootUrl, "creator-api"); }
		}

		public static string GamesUrl
		{
			get { return Path.Combine(CreatorApiUrl, "games"); }
		}

		public static string SearchGameElementsUrl
		{
			get { return Path.Combine(CreatorApiUrl, "search-game-elements"); }
		}

		public static string TemplatesUrl
		{
			get { return Path.Combine(CreatorApiUrl, "templates"); }
		}

		public static string UsersUrl
		{
			get { return Path.Combine(CreatorApiUrl, "users"); }
		}

		public static string HeroGalleryUrl
		{
			get { return Path.Combine(CreatorApiUrl, "hero-gallery"); }
		}

		public static string LoginUrl
		{
			get { return Path.Combine(CreatorApiUrl, "login"); }
		}

		public static string RegisterUrl
		{
			get { return Path.Combine(CreatorApiUrl, "register"); }
		}

		public static string LikeUrl
		{
			get { return Path.Combine(CreatorApiUrl, "like-game"); }
		}

		public static string CommentsUrl
		{
			get { return Path.Combine(CreatorApiUrl, "comments"); }
		}

		public static string SearchUrl
		{
			get { return Path.Combine(CreatorApiUrl, "search"); }
		}

		public static string ShareUrl
		{
			get { return Path.Combine(CreatorApiUrl, "share-game"); }
		}

		public static string CollectionUrl
		{
			get { return Path.Combine(CreatorApiUrl, "collection"); }
		}

		public static string CollectionCategoriesUrl
		{
			get { return Path.Combine(CreatorApiUrl, "collection-categories"); }
		}

		public static string CollectionLoadByCategoryUrl
		{
			get { return Path.Combine(CreatorApiUrl, "collection-by-category"); }
		}

		public static string ChannelsUrl
		{
			get { return Path.Combine(CreatorApiUrl, "channels"); }
		}

		public static string RegisterPlayUrl
		{
			get { return Path.Combine(CreatorApiUrl, "register-play"); }
		}
	}
}
