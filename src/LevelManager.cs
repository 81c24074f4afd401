namespace FruitGarden
{
    public enum GameState { HOME_PAGE, GAME_LEVEL_PAGE }

    public class LevelManager
    {
        public static readonly LevelManager Instance = new LevelManager();

        public GameState GameState;
    }

    public static class ADState
    {
        /// <summary>
        /// False until the ad SDK says that it has more games to show.
        /// </summary>
        public static bool hasMore = false;
    }
}
