using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static ButtonLevelControl[] LevelButtons() { return All<ButtonLevelControl>().OrderBy(b => b.mLevel).ToArray(); }

    static bool Shown(ButtonLevelControl b, string child) { return b.transform.FindChild(child).gameObject.activeSelf; }

    [Theory]
    [InlineData(null, true, 1.0f)]
    [InlineData(0, false, 0.3f)]
    public void MenuStartFollowsTheSoundSetting(int? setting, bool on, float volume)
    {
        // No key means sound on at 1.0; 0 means off at 0.3, with the music stopped and not
        // looping.
        if (setting.HasValue) PlayerPrefs.SetInt("setting_sound", setting.Value);
        MenuControl menu = LoadMenu();
        Assert.Equal(on, menu.btSoundOn.gameObject.activeSelf);
        Assert.Equal(!on, menu.btSoundOff.gameObject.activeSelf);
        Assert.Equal(volume, menu.valueSound);
        Assert.Equal(on, SoundBgControl.Instance.soundbg.isPlaying);
        Assert.Equal(on, SoundBgControl.Instance.soundbg.loop);
    }

    [Fact]
    public void SoundToggleSavesAndSwitchesTheMusic()
    {
        MenuControl menu = LoadMenu();
        menu.onClickBtSetting();
        // Each default is the opposite of the expected value, which proves the key was written.
        Assert.Equal(0, PlayerPrefs.GetInt("setting_sound", 1));
        Assert.True(menu.btSoundOff.gameObject.activeSelf);
        Assert.False(menu.btSoundOn.gameObject.activeSelf);
        Assert.Equal(0.3f, menu.valueSound);
        Assert.False(SoundBgControl.Instance.soundbg.isPlaying);
        menu.onClickBtSetting();
        Assert.Equal(1, PlayerPrefs.GetInt("setting_sound", 0));
        Assert.True(menu.btSoundOn.gameObject.activeSelf);
        Assert.True(SoundBgControl.Instance.soundbg.isPlaying);
    }

    [Fact]
    public void PlayEnablesTheAnimatorsThenPlaysAndBackReturns()
    {
        MenuControl menu = LoadMenu();
        Animator select = SelectLevelControl.Instance.yourAnimator;
        menu.onClickBtPlay();
        Assert.True(menu.yourAnimator.enabled);
        Assert.True(select.enabled);
        // After the first Play the select animator has no state; the second Play sets
        // showSelectlevel.
        Assert.Null(select.state);
        SelectLevelControl.Instance.onClickBack();
        Assert.Equal("hideSelectLevel", select.state);
        Assert.Equal("ShowMenu", menu.yourAnimator.state);
        menu.onClickBtPlay();
        Assert.Equal("hideMenu", menu.yourAnimator.state);
        Assert.Equal("showSelectlevel", select.state);
    }

    [Fact]
    public void LevelGridPlacesSixNumberedButtons()
    {
        LoadMenu();
        ButtonLevelControl[] buttons = LevelButtons();
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, buttons.Select(b => b.mLevel));
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, buttons.Select(b => b.text.text));
        Assert.All(buttons, b => Assert.Same(SelectLevelControl.Instance.transform, b.transform.parent));
        // Five buttons to a row, 130 apart from -260; the sixth starts a row 165 lower.
        Assert.Equal(new float[] { -260, -130, 0, 130, 260, -260 }, buttons.Select(b => b.transform.localPosition.x));
        Assert.Equal(new float[] { -40, -40, -40, -40, -40, -205 }, buttons.Select(b => b.transform.localPosition.y));
    }

    [Fact]
    public void LevelButtonInitShowsLockAndStars()
    {
        ButtonLevelControl.UnLockLevel(2);
        ButtonLevelControl.SaveStart(3, 2);
        LoadMenu();
        ButtonLevelControl[] b = LevelButtons();
        // Level 1 with nothing saved and level 2 unlocked: open, no stars.
        foreach (ButtonLevelControl open in b.Take(2))
        {
            Assert.False(open.imglock.gameObject.activeSelf);
            Assert.DoesNotContain(new[] { "starte1", "starte3", "startd1", "startd3" }, c => Shown(open, c));
        }
        Assert.False(b[2].imglock.gameObject.activeSelf);
        // Level 3 was never unlocked, yet it shows open because stars were saved for it. Its 2
        // stars show starte1 and starte2 and the dim startd3.
        Assert.Equal(new[] { true, true, false }, new[] { "starte1", "starte2", "starte3" }.Select(c => Shown(b[2], c)));
        Assert.Equal(new[] { false, false, true }, new[] { "startd1", "startd2", "startd3" }.Select(c => Shown(b[2], c)));
        // Level 4 is locked and shows no star at all.
        Assert.True(b[3].imglock.gameObject.activeSelf);
        Assert.False(Shown(b[3], "startd1"));
    }

    [Fact]
    public void LevelButtonLoadsOnlyAnOpenLevel()
    {
        LoadMenu();
        // Level 3 is locked, so clicking it loads nothing and the menu stays at 0.
        LevelButtons()[2].OnClickBt();
        Engine.RunFrames(1);
        Assert.Equal(0, Application.loadedLevel);
        LevelButtons()[0].OnClickBt();
        Engine.RunFrames(1);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(All<Playercontrol>().Single());
    }

    [Fact]
    public void RankOpensTheLeaderboard()
    {
        LoadMenu().onClickBtRank();
        Assert.Equal(1, Social.leaderboardShown);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        LoadMenu().onClickBtRate();
        Assert.Equal("market://details?id=com.12345678", Application.lastURL);
    }

    [Fact]
    public void ProgressStoreKeepsStarsPointsAndLocks()
    {
        // A locked level reads -1 stars and 0 points, and unlocking writes 0 under MapStage3.
        Assert.False(ButtonLevelControl.IsUnLock(3));
        Assert.Equal(-1, ButtonLevelControl.getStart(3));
        Assert.Equal(0, ButtonLevelControl.getPoint(3));
        ButtonLevelControl.UnLockLevel(3);
        Assert.True(ButtonLevelControl.IsUnLock(3));
        Assert.Equal(0, PlayerPrefs.GetInt("MapStage3", -1));
        ButtonLevelControl.SaveStart(3, 2);
        ButtonLevelControl.SavePoint(3, 2505);
        Assert.Equal(2, ButtonLevelControl.getStart(3));
        // Points are kept under MapStagePoint plus the level number.
        Assert.Equal(2505, PlayerPrefs.GetInt("MapStagePoint3", 0));
        Assert.Equal(2505, ButtonLevelControl.getPoint(3));
    }
}
