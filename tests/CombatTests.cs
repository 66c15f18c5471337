using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class CombatTests : GameTest
{
    [Fact]
    public void HitDealsDamageBothWaysAndSlowsTime()
    {
        Playercontrol pc = PlayLevel(1);
        EnemyControl enemy = Enemy(0);
        Hit("hand_r/hand_1", enemy, "body_1");
        // Each side loses by its own part: hand_1 costs the player 5 of 140, and body_1 costs the
        // enemy 10.
        Assert.Equal(135, pc.myBlood);
        Assert.Equal(130, enemy.myBlood);
        Assert.Equal(PlayState.Fight, pc.playerStateFight);
        Assert.Equal(PlayState.Fight, enemy.enemyStateFight);
        // The head is thrown at 120, and the enemy body takes the opposite velocity.
        Assert.Equal(120, pc.getHeadRigidbody().velocity.magnitude, 2);
        Assert.Equal(-pc.getHeadRigidbody().velocity, enemy.getbodyControlRigidbody().velocity);
        // The overlay alpha is the loss over 140, so 5/140 and 10/140.
        Assert.Equal(5 / 140f, pc.blood1.color.a, 4);
        Assert.Equal(10 / 140f, enemy.blood2.color.a, 4);
        Assert.Same(pc.soundFighting, pc.audiosource.lastOneShot);
        Assert.Equal(1, pc.audiosource.lastOneShotVolume);
        Assert.Single(pc.listEffect);
        // Slow motion starts at 0.025.
        Assert.Equal(0.025f, Time.timeScale);
    }

    [Theory]
    [InlineData("leg_l/leg_1", "head", 5, 20)]
    [InlineData("body_2", "leg_r/leg_1", 10, 5)]
    [InlineData("head", "hand_l/hand_1", 20, 5)]
    [InlineData("hand_r/hand_2", "body_2", 0, 10)]
    [InlineData("body_1", "leg_l/leg_2", 10, 0)]
    public void DamageDependsOnThePartsThatMeet(string playerPart, string enemyPart, int playerLoss, int enemyLoss)
    {
        Playercontrol pc = PlayLevel(2);
        Hit(playerPart, Enemy(0), enemyPart);
        // The cost per part is 20 for the head, 10 for the body, 5 for a limb's _1 segment and 0
        // for its _2 segment.
        Assert.Equal(140 - playerLoss, pc.myBlood);
        Assert.Equal(140 - enemyLoss, Enemy(0).myBlood);
        // The states cross over: the enemy goes into Fight only when the player lost blood, and
        // the player only when the enemy did.
        Assert.Equal(playerLoss > 0 ? PlayState.Fight : PlayState.Free, Enemy(0).enemyStateFight);
        Assert.Equal(enemyLoss > 0 ? PlayState.Fight : PlayState.Free, pc.playerStateFight);
    }

    [Fact]
    public void LimbClashKnocksBothBackWithoutDamage()
    {
        Playercontrol pc = PlayLevel(1);
        EnemyControl enemy = Enemy(0);
        // Two _2 segments cost nothing, so this is a clash: no damage, speed 8 each way, and time
        // stays at 1.
        Hit("leg_r/leg_2", enemy, "hand_l/hand_2");
        Assert.Equal(140, pc.myBlood);
        Assert.Equal(140, enemy.myBlood);
        Assert.Equal(PlayState.Collison, pc.playerStateFight);
        Assert.Equal(PlayState.Collison, enemy.enemyStateFight);
        Assert.Equal(24, pc.count4Collision);
        Assert.Equal(8, pc.getHeadRigidbody().velocity.magnitude, 3);
        Assert.Equal(-pc.getHeadRigidbody().velocity, enemy.getbodyControlRigidbody().velocity);
        Assert.Same(pc.soundCollision, pc.audiosource.lastOneShot);
        Assert.Single(pc.listEffect);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NothingHappensWhileBothAreInFight()
    {
        Playercontrol pc = PlayLevel(1);
        // With both already in Fight, the contact is ignored: no damage, no push, no effect.
        pc.playerStateFight = PlayState.Fight;
        Enemy(0).enemyStateFight = PlayState.Fight;
        Vector2 velocity = pc.getHeadRigidbody().velocity;
        Hit("hand_r/hand_1", Enemy(0), "head");
        Assert.Equal(140, pc.myBlood);
        Assert.Equal(140, Enemy(0).myBlood);
        Assert.Equal(velocity, pc.getHeadRigidbody().velocity);
        Assert.Empty(pc.listEffect);
    }

    [Fact]
    public void TimeClimbsBackAndFightersRecover()
    {
        Playercontrol pc = PlayLevel(3);
        pc.playerStateFight = PlayState.Fight;
        Enemy(0).enemyStateFight = PlayState.Fight;
        // Enemy(1) is dead and has to stay so while the others recover.
        Enemy(1).enemyStateFight = PlayState.Die;
        pc.doSlowmotion();
        int frames = 0;
        // frames++ < 100 ends the loop even if time never climbs.
        while (Time.timeScale < 0.2f && frames++ < 100)
        {
            Assert.Equal(PlayState.Fight, pc.playerStateFight);
            Engine.RunFrames(1);
        }
        // 0.025 to 0.2 at a third per real second takes 0.525 s.
        Assert.InRange(frames, 31, 33);
        // At 0.2 both move on to Fighting, and at 0.9 they are back to Free.
        Assert.Equal(PlayState.Fighting, pc.playerStateFight);
        Assert.Equal(PlayState.Fighting, Enemy(0).enemyStateFight);
        Assert.True(RunUntil(() => Time.timeScale >= 0.9f));
        Assert.Equal(PlayState.Free, pc.playerStateFight);
        Assert.Equal(PlayState.Free, Enemy(0).enemyStateFight);
        Assert.Equal(PlayState.Die, Enemy(1).enemyStateFight);
    }

    [Fact]
    public void EffectsAreRemovedOnceSpent()
    {
        Playercontrol pc = PlayLevel(1);
        Hit("hand_r/hand_2", Enemy(0), "head");
        // One hit leaves one particle system, and it is destroyed once spent, not only dropped
        // from listEffect.
        Assert.Single(All<ParticleSystem>());
        Assert.True(RunUntil(() => pc.listEffect.Count == 0));
        Assert.Empty(All<ParticleSystem>());
    }

    [Fact]
    public void WinningSavesStarsAndPointsThenShowsThePanelAndAnAd()
    {
        Playercontrol pc = PlayLevel(1);
        // 20 is exactly what a head hit costs, so the enemy ends at 0.
        Enemy(0).myBlood = 20;
        Hit("hand_r/hand_2", Enemy(0), "head");
        Assert.Equal(MatchState.Win, pc.stateMatch);
        Assert.Equal(PlayState.Die, Enemy(0).enemyStateFight);
        // This saves three stars and 3000 + 600 minus the whole seconds played, and unlocks level
        // 2 with 0 stars.
        Assert.Equal(3, ButtonLevelControl.getStart(1));
        Assert.Equal(3600 - (int)pc.countTimePlaying, ButtonLevelControl.getPoint(1));
        Assert.Equal(0, ButtonLevelControl.getStart(2));
        Assert.Equal("Win", pc.textEndGame.text);
        Engine.RunFrames(1);
        // One frame after the win, the end text is at scale 0.205.
        Assert.Equal(0.205f, pc.textEndGame.transform.localScale.x, 3);
        Assert.True(RunUntil(() => Time.timeScale >= 0.99f));
        // The panel waits until time is back to full speed.
        Assert.False(pc.PannelWin.activeSelf);
        Assert.True(RunUntil(() => pc.PannelWin.activeSelf));
        Assert.Equal(1, Time.timeScale);
        Assert.False(pc.textEndGame.gameObject.activeSelf);
        // Unity Ads is first in turn and shows the ad, because AdClock.Clear emptied the gap.
        Assert.Equal(1, Advertisement.shown);
        // A second end of match within a minute asks for no ad.
        pc.onReplay();
        Engine.RunFrames(1);
        // The replay builds a new Playercontrol.
        pc = Playercontrol.Instance;
        Assert.True(RunUntil(() => pc.stateMatch == MatchState.Playing));
        Enemy(0).myBlood = 20;
        Hit("hand_r/hand_2", Enemy(0), "head");
        Assert.True(RunUntil(() => pc.PannelWin.activeSelf));
        Assert.Equal(1, Advertisement.shown + ChartboostSDK.Chartboost.shown + GoogleMobileAds.Api.InterstitialAd.shown);
    }

    [Fact]
    public void LosingWhenBothFallInOneContact()
    {
        Playercontrol pc = PlayLevel(1);
        // hand_1 costs 5 and the head 20, so both fighters reach 0 in one contact; the loss wins
        // and the enemy is not marked dead.
        pc.myBlood = 5;
        Enemy(0).myBlood = 20;
        Hit("hand_r/hand_1", Enemy(0), "head");
        Assert.Equal(0, Enemy(0).myBlood);
        Assert.Equal(MatchState.Lose, pc.stateMatch);
        Assert.NotEqual(PlayState.Die, Enemy(0).enemyStateFight);
        Assert.Equal("die", pc.head.tag);
        Assert.Equal("Lose", pc.textEndGame.text);
        Assert.True(RunUntil(() => pc.PannelLose.activeSelf));
        Assert.False(pc.PannelWin.activeSelf);
        // Losing unlocks nothing, so level 2 still reads -1.
        Assert.Equal(-1, ButtonLevelControl.getStart(2));
    }

    [Fact]
    public void WinNeedsEveryEnemyAndUnlocksTheNextLevel()
    {
        Playercontrol pc = PlayLevel(3);
        EnemyControl first = Enemy(0), second = Enemy(1);
        first.myBlood = 20;
        Hit("hand_r/hand_2", first, "head");
        Assert.Equal(PlayState.Die, first.enemyStateFight);
        Assert.Equal(MatchState.Playing, pc.stateMatch);
        // One enemy is dead, and the match goes on with the other.
        Assert.Equal(1, pc.countEnemy);
        Assert.Equal(1, pc.countEnemyMoveFight);
        // After about one second the dead enemy is still shown; it is hidden later.
        Engine.RunFrames(60);
        Assert.True(first.gameObject.activeSelf);
        Assert.True(RunUntil(() => !first.gameObject.activeSelf));
        Assert.True(RunUntil(() => pc.playerStateFight == PlayState.Free));
        second.myBlood = 20;
        Hit("hand_r/hand_2", second, "head");
        Assert.Equal(MatchState.Win, pc.stateMatch);
        // Level 4 is unlocked, with no stars.
        Assert.Equal(0, ButtonLevelControl.getStart(4));
    }

    [Theory]
    [InlineData(110.68f, 3)]
    [InlineData(63.1f, 2)]
    [InlineData(63f, 1)]
    public void StarsFollowTheBloodLeft(float blood, int stars)
    {
        Playercontrol pc = PlayLevel(1);
        // Of 140, 110.68 gives 3 stars, 63.1 gives 2 and 63 gives 1. The 95.5 s are cut to 95, so
        // points are stars × 1000 + 600 − 95 = stars × 1000 + 505.
        pc.myBlood = blood;
        pc.countTimePlaying = 95.5f;
        pc.calculateRank();
        Assert.Equal(stars, ButtonLevelControl.getStart(1));
        Assert.Equal(stars * 1000 + 505, ButtonLevelControl.getPoint(1));
    }

    [Fact]
    public void RankSavesOnlyWhatIsBetterAndPointsStopAt600Seconds()
    {
        Playercontrol pc = PlayLevel(1);
        // The saved record is 3 stars and 2000 points. 70 blood gives 2 stars, and 700 s gives no
        // time points, so the score is 2000.
        MenuControl.Instance.arrStart[0] = 3;
        MenuControl.Instance.arrPoint[0] = 2000;
        pc.myBlood = 70;
        pc.countTimePlaying = 700;
        pc.calculateRank();
        // Neither value beats the saved one, so nothing is written; -1 and 0 are what an unsaved
        // level reads.
        Assert.Equal(-1, ButtonLevelControl.getStart(1));
        Assert.Equal(0, ButtonLevelControl.getPoint(1));
        // Points are saved only when strictly higher, and arrPoint follows the saved value.
        MenuControl.Instance.arrPoint[0] = 1999;
        pc.calculateRank();
        Assert.Equal(-1, ButtonLevelControl.getStart(1));
        Assert.Equal(2000, ButtonLevelControl.getPoint(1));
        Assert.Equal(2000, MenuControl.Instance.arrPoint[0]);
    }
}
