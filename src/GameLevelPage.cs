using FruitGarden;

namespace PribeZa.UI
{
    /// <summary>
    /// Level select page. Its levels are not in this part.
    /// </summary>
    public class GameLevelPage : GamePage
    {
        public GameLevelPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None) { }

        public override void Active()
        {
            base.Active();
            LevelManager.Instance.GameState = GameState.GAME_LEVEL_PAGE;
        }
    }
}
