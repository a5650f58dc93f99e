using UnityEngine;
using Xunit;

public class MedalTests
{
    [Fact]
    public void CalculateTreatyPaysEachTierOnceAndCountsThePercent()
    {
        PlayerPrefs.Open(null);
        PlayerPrefs.SetInt("Rewards0", RewardsSystem.Rewards_Array[0, 1]);
        PlayerPrefs.SetInt("Rewards4", RewardsSystem.Rewards_Array[4, 3]);
        Reward_Element element = new GameObject("Element").AddComponent<Reward_Element>();

        element.CalculateTreaty();
        Assert.Equal(2000 + 10000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(2, PlayerPrefs.GetInt("Rewards_Flag0"));
        Assert.Equal(4, PlayerPrefs.GetInt("Rewards_Flag4"));
        Assert.Equal(6 * 100 / 28, PlayerPrefs.GetInt("Rewards_Finish_Percent"));

        element.CalculateTreaty();
        Assert.Equal(12000, PlayerPrefs.GetInt("Coin"));
    }
}
