/*
 * Drives the pages through the engine classes and checks what they show, the messages they send
 * and the SDK and audio lines they log. The constructor resets saved prefs, sends console output
 * into m_Log, marks purchases as unpaid and registers the SDK manager again. Other static state
 * persists between tests: loaded Resources, cached pages, controller registrations and
 * LevelManager state. The helpers reach a page's view through Resources.Load, click a button at a
 * path, and record the messages sent under a name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using FruitGarden;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The pages as the game uses them. They share static state, so they stay in one class.
/// </summary>
public class PageTests
{
    /// <summary>
    /// Collects each message it is sent, in order, for later assertions.
    /// </summary>
    private class Recorder : IView
    {
        public List<IMessage> messages = new List<IMessage>();

        public void OnMessage(IMessage message)
        {
            messages.Add(message);
        }
    }

    private StringWriter m_Log = new StringWriter();

    public PageTests()
    {
        PlayerPrefs.DeleteAll();
        // Debug.Log writes to Console, so from here on each SDK and audio line lands in m_Log.
        System.Console.SetOut(m_Log);
        PlatformSDK.paid = false;
        Application.bundleIdentifier = "com.Company.ProductName";
        // Added again for each test, and AddManager replaces the earlier instance.
        AppFacade.Instance.AddManager("SDKManager", new SDKManager());
    }

    private static Transform View(string page)
    {
        // Returns the same cached object that ShowPage gave the page, since both load UI/ plus the
        // class name.
        return Resources.Load<GameObject>("UI/" + page).transform;
    }

    private static void Click(Transform root, string path)
    {
        // Find creates missing children and GetComponent adds a missing Button, so clicking a
        // button the page never wired just invokes an empty event.
        root.Find(path).GetComponent<Button>().onClick.Invoke();
    }

    private static Recorder Record(string name)
    {
        Recorder recorder = new Recorder();
        // Registrations outlive the test, so a Recorder sees only messages sent after it was made.
        Controller.Instance.RegisterViewCommand(recorder, new[] { name });
        return recorder;
    }

    /// <summary>
    /// hasMore or isEditor on its own is expected to show the more-games button.
    /// </summary>
    [Theory]
    [InlineData(false, false, false)]
    [InlineData(true, false, true)]
    [InlineData(false, true, true)]
    public void StartLoadsTheHomeScreen(bool hasMore, bool isEditor, bool moreShown)
    {
        ADState.hasMore = hasMore;
        Application.isEditor = isEditor;
        // Sound effects are off before start, so the home screen is expected to come up showing
        // the sound-mute button.
        SoundManager.SetSoundEffect(false);
        new GameObject("GameMain").AddComponent<GameMain>();
        // Reset at once, because these statics are shared with later tests.
        ADState.hasMore = Application.isEditor = false;
        // Last() picks the LoginPage this GameMain just made, since earlier tests may leave other
        // active ones behind.
        Transform home = Object.FindObjectsOfType<LoginPage>().Last().transform;

        Assert.False(home.Find("LoadingBar").gameObject.activeSelf);
        // Expects the last PreloadProgress value on the slider: after 5 of 5 items, that is 1.
        Assert.Equal(1f, home.Find("LoadingBar/slider").GetComponent<Slider>().value);
        Assert.True(home.Find("Buttons").gameObject.activeSelf);
        Assert.Equal(moreShown, home.Find("Buttons/Button-More").gameObject.activeSelf);
        Assert.False(home.Find("Buttons/Button-Sound").gameObject.activeSelf);
        Assert.True(home.Find("Buttons/Button-Sound-mute").gameObject.activeSelf);
        Assert.True(home.Find("Buttons/Button-Music").gameObject.activeSelf);
        Assert.False(home.Find("Buttons/Button-Music-mute").gameObject.activeSelf);
    }

    [Fact]
    public void ShowHomePageHidesAndShowsTheHomeScreen()
    {
        GameObject home = new GameObject("LoginPage").AddComponent<LoginPage>().gameObject;
        // A body of false is expected to hide the home screen; true shows it and sets the state
        // back to HOME_PAGE.
        AppFacade.Instance.SendMessageCommand("ShowHomePage", false);
        Assert.False(home.activeSelf);

        LevelManager.Instance.GameState = GameState.GAME_LEVEL_PAGE;
        AppFacade.Instance.SendMessageCommand("ShowHomePage", true);
        Assert.True(home.activeSelf);
        Assert.Equal(GameState.HOME_PAGE, LevelManager.Instance.GameState);
    }

    [Fact]
    public void PlayStartsLevelOneTheFirstTimeThenOpensTheLevelPage()
    {
        Transform home = new GameObject("LoginPage").AddComponent<LoginPage>().transform;
        Recorder startGame = Record("StartGame");

        Click(home, "Buttons/Button-Play");
        // On first play CheckFirstPlay returns true, so the click is expected to send StartGame
        // with level 1, the default of GetCurrentLevel.
        Assert.Equal(1, (int)Assert.Single(startGame.messages).Body);
        Assert.False(home.gameObject.activeSelf);

        home.gameObject.SetActive(true);
        // The first-play flag is now cleared, so this click should open GameLevelPage and send no
        // second StartGame.
        Click(home, "Buttons/Button-Play");
        Assert.Single(startGame.messages);
        Assert.False(home.gameObject.activeSelf);
        Assert.True(View("GameLevelPage").gameObject.activeSelf);
        Assert.Equal(GameState.GAME_LEVEL_PAGE, LevelManager.Instance.GameState);
    }

    [Fact]
    public void MoreGamesAsksTheSdkAndHidesTheBadge()
    {
        Transform home = new GameObject("LoginPage").AddComponent<LoginPage>().transform;
        Click(home, "Buttons/Button-More");
        // Request 12 with no data logs intValue 0 and an empty stringValue, which leaves the space
        // before the colon.
        Assert.Contains("SDK 12 0 : done", m_Log.ToString());
        Assert.False(home.Find("Buttons/Button-More/Image").gameObject.activeSelf);
    }

    [Theory]
    [InlineData("Sound", "", "SoundEffects plays Sounds/click")]
    [InlineData("Music", "Music stops", "Music plays Sounds/music_menu in a loop\nSoundEffects plays Sounds/click")]
    public void TogglesAreSavedAndSwapTheButtons(string toggle, string offLog, string onLog)
    {
        Transform buttons = new GameObject("LoginPage").AddComponent<LoginPage>().transform.Find("Buttons");
        // Music must be playing so that switching it off has something to stop.
        SoundManager.PlayBacksound("Sounds/music_menu", true, false);
        m_Log.GetStringBuilder().Clear();
        Click(buttons, "Button-" + toggle);
        Assert.Equal(offLog, m_Log.ToString().Trim());
        Assert.False(buttons.Find("Button-" + toggle).gameObject.activeSelf);
        Assert.True(buttons.Find("Button-" + toggle + "-mute").gameObject.activeSelf);
        // A new home screen reads the saved setting, so its mute button should be shown too.
        Transform later = new GameObject("LoginPage").AddComponent<LoginPage>().transform.Find("Buttons");
        Assert.True(later.Find("Button-" + toggle + "-mute").gameObject.activeSelf);

        m_Log.GetStringBuilder().Clear();
        Click(buttons, "Button-" + toggle + "-mute");
        Assert.Equal(onLog, m_Log.ToString().Trim());
        Assert.True(buttons.Find("Button-" + toggle).gameObject.activeSelf);
        Assert.False(buttons.Find("Button-" + toggle + "-mute").gameObject.activeSelf);
    }

    [Fact]
    public void LeaderboardSendsTheLevelThenOpens()
    {
        Transform home = new GameObject("LoginPage").AddComponent<LoginPage>().transform;
        Click(home, "Buttons/Button-Rank");
        // Expects request 41 to carry the current level, 1 by default, before request 38 opens the
        // leaderboard.
        Assert.Contains("SDK 41 1 : done\nSDK 38 0 : done", m_Log.ToString());
    }

    [Fact]
    public void CoinShopBuysEachPackAndGrantsOnlyPaidOnes()
    {
        TTUIPage.ShowPage<IAPPage>();
        Transform shop = View("IAPPage");
        string[] prices = { "0.99", "4.99", "9.99", "19.99", "49.99", "99.99" };
        // The expected product ID is the bundle ID with everything after its last dot replaced by
        // the key: com.Company.ProductName with coin100 gives com.Company.coin100.
        string[] keys = { "coin100", "coin525", "coin1100", "coin2300", "coin6000", "coin12500" };
        for (int i = 0; i < prices.Length; i++)
        {
            Click(shop, "Frame/Buttons/Button-buy" + prices[i]);
            Assert.Contains("SDK 39 0 com.Company." + keys[i] + ": unpaid", m_Log.ToString());
        }
        // Unpaid purchases make PlatformSDK.Call return false, so SDKManager grants no coins.
        Assert.Equal(0, InitScript.GetCoinsCount());
        Assert.Equal("0", shop.Find("Button-coin/Text").GetComponent<Text>().text);

        PlatformSDK.paid = true;
        // When paid, SDKManager takes coin525 after the last dot, parses 525 from after coin and
        // adds it. The coin label is expected to follow through COINS_CHANGE.
        Click(shop, "Frame/Buttons/Button-buy4.99");
        Assert.Equal(525, InitScript.GetCoinsCount());
        Assert.Equal("525", shop.Find("Button-coin/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void ABundleIdWithNoDotSendsTheBareKey()
    {
        // With no dot in the bundle ID, only the bare key is expected as the product ID.
        Application.bundleIdentifier = "fruits";
        TTUIPage.ShowPage<IAPPage>();
        Click(View("IAPPage"), "Frame/Buttons/Button-buy0.99");
        Assert.Contains("SDK 39 0 coin100: unpaid", m_Log.ToString());
    }

    [Theory]
    [InlineData("IAPPage")]
    [InlineData("NewComerPackagePage")]
    public void ClosingAPageHidesItOnceTheTransitionEnds(string name)
    {
        Recorder focus = Record("GAME_LEVEL_PAGE_ONFOCUS");
        if (name == "IAPPage")
        {
            TTUIPage.ShowPage<IAPPage>();
        }
        else
        {
            TTUIPage.ShowPage<NewComerPackagePage>();
        }
        // The game is put in the level page state before the close, and the close is expected to
        // send exactly one GAME_LEVEL_PAGE_ONFOCUS, checked at the end.
        LevelManager.Instance.GameState = GameState.GAME_LEVEL_PAGE;
        Transform page = View(name);
        Click(page, "Frame/Buttons/Button-close");
        // The page is still active because the shrink tween holds back the hide until CompleteAll.
        Assert.True(page.gameObject.activeSelf);
        DOTween.CompleteAll();
        Assert.False(page.gameObject.activeSelf);
        // onHide puts the scale back to 1 after shrinking to 0, so a reopened page shows at full
        // size.
        Assert.Equal(1f, page.localScale.x);
        Assert.Single(focus.messages);
    }

    [Fact]
    public void StarterGiftClosesOnlyWhenPaid()
    {
        TTUIPage.ShowPage<NewComerPackagePage>();
        Transform gift = View("NewComerPackagePage");
        Click(gift, "Frame/Buttons/Button-buy");
        DOTween.CompleteAll();
        Assert.Contains("SDK 39 0 com.Company.gift: unpaid", m_Log.ToString());
        // An unpaid gift sends no BUY_HOTSALE_COMPLETE, so the page stays open even after the
        // tweens finish.
        Assert.True(gift.gameObject.activeSelf);

        PlatformSDK.paid = true;
        Click(gift, "Frame/Buttons/Button-buy");
        // When paid, the close is expected to start, but it ends only at CompleteAll.
        Assert.True(gift.gameObject.activeSelf);
        DOTween.CompleteAll();
        Assert.False(gift.gameObject.activeSelf);

        Click(gift, "Button-coin");
        // The coin button is expected to send request 11 with no data.
        Assert.Contains("SDK 11 0 : done", m_Log.ToString());
    }

    [Fact]
    public void MenuTrackRestartsOnlyWhenAsked()
    {
        SoundManager.PlayBacksound("Sounds/music_menu", true, true);
        SoundManager.PlayBacksound("Sounds/music_menu", true, false);
        // The second call finds the same clip playing with no restart asked for and returns early,
        // so only one plays line is logged.
        Assert.Single(m_Log.ToString().Trim().Split('\n'));

        SoundManager.PlayBacksound("Sounds/music_menu", true, true);
        // With restart set, the clip plays again even though it is already playing.
        Assert.Equal(2, m_Log.ToString().Trim().Split('\n').Length);
    }
}
