// Stands in for the game engine: the social platform entry point (Social, UnityEngine.SocialPlatforms).
// Unless the client sets Social.Active, no user is signed in and nothing is reported.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private sealed class NoUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			/// <summary>
			/// Sign-in always fails here; Unity's default local platform signs the user in and
			/// reports success.
			/// </summary>
			public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
		}

		private sealed class NoPlatform : ISocialPlatform
		{
			private readonly ILocalUser m_user = new NoUser();
			public ILocalUser localUser { get { return m_user; } }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
			public void ShowAchievementsUI() { }
		}

		private static ISocialPlatform s_active;

		public static ISocialPlatform Active
		{
			get { return s_active ?? (s_active = new NoPlatform()); }
			set { s_active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}
	}
}
