using System.Linq;
using UnityEngine;
using Xunit;

// medals, menus, level select, rating, ads and screen capture through the example's menu scenes,
// driven as the host drives them
public class MenuSceneTests
{
    [Fact]
    public void TheMedalScreenPaysNewTiersShowsADialogForEachAndOpensTheRewardRoom()
    {
        Play.Start("Reward", ("Language", 1), ("Coin", 100), ("Rewards0", 50), ("Rewards4", 1));
        Assert.Equal(3100, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(2, PlayerPrefs.GetInt("Rewards_Flag0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rewards_Flag4"));
        Assert.Contains("text Expain: 恭喜你！获得了银 / 奖牌的烈焰地狱奖章", Host.Show());
        Assert.Contains("MedalDialog(Clone): T_ring[0] T_Reward[0]", Host.Show());
        Assert.DoesNotContain("完美表现", Host.Show());
        Host.Wait(2);
        Assert.Contains("text Expain: 恭喜你！获得了铜 / 奖牌的完美表现奖章", Host.Show());

        Host.Click("Reward_Element");
        Assert.NotNull(GameObject.Find("Reward_Button_RewardRoom"));
        Assert.False(GameObject.Find("Back").GetComponent<UIButton>().controlIsEnabled);
        Host.Click("OK");
        Host.Wait(2);
        Assert.Null(GameObject.Find("Reward_Button_RewardRoom"));
        Assert.True(GameObject.Find("Back").GetComponent<UIButton>().controlIsEnabled);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(0, 25, 7000)]
    [InlineData(1, 50, 14000)]
    [InlineData(2, 75, 35000)]
    [InlineData(3, 100, 70000)]
    public void ThePercentCountsTheTierOfAllSevenMedals(int tier, int percent, int coins)
    {
        Play.Start("Reward", Enumerable.Range(0, 7).Select(i => ("Rewards" + i, RewardsSystem.Rewards_Array[i, tier])).ToArray());
        Assert.Equal(percent, PlayerPrefs.GetInt("Rewards_Finish_Percent"));
        Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void TheMenusLeadWhereTheirCodeSays()
    {
        Play.Start("GUI_1", ("Language", 1));
        Host.Wait(1.5f);
        Assert.NotNull(GameObject.Find("TitleMenu1(Clone)"));
        Assert.Null(GameObject.Find("TitleMenu0(Clone)"));
        Assert.StartsWith("使用道具后", Assert.Single(GUI.Labels));

        Host.Click("Collection");
        Host.Wait(1);
        Assert.Equal("Collection", Application.loadedLevelName);
        Host.Click("OnReward");
        Host.Wait(1);
        Assert.Equal("Reward", Application.loadedLevelName);
        Host.Click("Back");
        Host.Wait(1.5f);
        Assert.Equal("GUI_1", Application.loadedLevelName);
        Host.Click("Help");
        Host.Wait(1);
        Assert.Equal("Help", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("HelpAbount(Clone)"));
        Host.Click("SuperKill");
        Assert.NotNull(GameObject.Find("HelpSuperKill(Clone)"));
        Host.Click("Items");
        Assert.NotNull(GameObject.Find("HelpItems(Clone)"));
        Assert.Null(GameObject.Find("HelpSuperKill(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheLoadingCurtainLoadsItsSceneWhenClosedAndGoesWhenOpened()
    {
        Play.Start("Help");
        Host.Click("Back");
        Assert.NotNull(GameObject.Find("Loading0(Clone)"));
        Host.Wait(1);
        Assert.Equal("GUI_1", Application.loadedLevelName);

        Host.Wait(1.5f);
        Host.Click("OK");
        Host.Frames(2);
        UIManager ui = GameObject.Find("UIManager").GetComponent<UIManager>();
        Assert.NotNull(GameObject.Find("UnLoading0(Clone)"));
        Assert.False(ui.enabled);
        Host.Wait(1.5f);
        Assert.Null(GameObject.Find("UnLoading0(Clone)"));
        Assert.True(ui.enabled);
        Assert.Equal("GUI_1", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectShowsTheBackgroundAndLevelOrTheChallengeScore()
    {
        Play.Start("levelSelect", ("MaxLevel", 31), ("Level", 3), ("chip", 5));
        Assert.Contains("Main Camera: Background.Image[3]", Host.Show());
        Assert.Contains("LevelControl: Level_Image[3] Level_Image[5]", Host.Show());

        Play.Start("levelSelect", ("ChallengeMode", 1), ("GameScore", 4321));
        Assert.Null(GameObject.Find("LevelControl"));
        Assert.Equal("Score: 4321", GameObject.Find("Score(Clone)").GetComponent<TextMesh>().text);
    }

    [Theory]
    [InlineData(29, 2)]
    [InlineData(30, 3)]
    public void RelicsUpToMaxLevelOverTenAreOpen(int maxLevel, int open)
    {
        Play.Start("levelSelect", ("MaxLevel", maxLevel));
        for (int i = 1; i <= 7; i++)
            Assert.Equal(i <= open ? 0 : 1, GameObject.Find("Relic" + i).GetComponent<UIRadioBtn>().state);
    }

    [Theory]
    [InlineData("RateNow", 2, 1)]
    [InlineData("RateNo", 3, 0)]
    [InlineData("RateNext", 0, 0)]
    public void TheRatingButtonsSaveTheirChoiceAndFlyTheDialogOff(string button, int saved, int rateRequests)
    {
        Play.Start("GUI_1");
        Host.Wait(1.5f);
        int before = AndroidPlugin.Requests.Count;
        Host.Click(button);
        Host.Wait(0.5f);
        Assert.Equal(saved, PlayerPrefs.GetInt("EvaluationShow"));
        Assert.Equal(rateRequests, AndroidPlugin.Requests.Count - before);
        Assert.Null(GameObject.Find("RateDialog"));
    }

    [Fact]
    public void TheResultDialogShowsTheAdBannerUntilItGoes()
    {
        Play.Start("PlayScene", ("Level", 1), ("chip", 2));
        GameObject result = (GameObject)Object.Instantiate(GameObject.Find("BlackGroud").GetComponent<Bejeweled>().StageDialog.GetComponent<GameOver>().Stage[0]);
        Host.Wait(1);
        Assert.True(AndroidPlugin.AdBannerShown);
        Object.Destroy(result);
        Host.Frames(1);
        Assert.False(AndroidPlugin.AdBannerShown);
    }

    [Fact]
    public void CaptureScreenShowsTheScreenOnBothHalves()
    {
        Screen.pixels = new Color[Screen.width * Screen.height];
        Screen.pixels[10 * Screen.width + 20] = Color.white;
        try
        {
            Play.Start("GUI_1");
            var image = (Texture2D)GameObject.Find("Screen_left").renderer.material.mainTexture;
            Assert.Same(image, GameObject.Find("Screen_Right").renderer.material.mainTexture);
            Assert.Equal(Color.white, image.GetPixel(20, 10));
            Assert.Equal(new Color(), image.GetPixel(21, 10));
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            Screen.pixels = null;
        }
    }
}
