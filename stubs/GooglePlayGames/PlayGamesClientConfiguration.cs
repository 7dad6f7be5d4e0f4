// Stands in for Google Play Games' client configuration (GooglePlayGames.BasicApi); it holds no settings here.
namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
