using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void JoystickClampsTheKnobAndGivesVelocityAndAngle()
    {
        PlayLevel(1);
        // (90, 120) is 150 from the centre and the knob stops at 75, so it sits at (45, 60).
        // Velocity is knob / 75 × 7 = (4.2, 5.6), and the angle is atan2(120, 90) = 53.13°.
        ButtonControl joystick = Push(90, 120);
        Assert.Equal(45, joystick.control.transform.localPosition.x, 3);
        Assert.Equal(60, joystick.control.transform.localPosition.y, 3);
        Assert.Equal(4.2f, joystick.velocityPlayer.x, 3);
        Assert.Equal(5.6f, joystick.velocityPlayer.y, 3);
        Assert.Equal(53.13f, joystick.anglePlayer, 2);
        joystick.onDrop();
        // Releasing centres the knob and zeroes the velocity and the angle.
        Assert.Equal(0, joystick.control.transform.localPosition.magnitude);
        Assert.Equal(0, joystick.velocityPlayer.magnitude);
        Assert.Equal(0, joystick.anglePlayer);
    }

    [Fact]
    public void JoystickMirrorsTheAngleOnTheLeftAndFollowsADrag()
    {
        PlayLevel(1);
        // (-45, 60) is exactly 75 out, and 126.87 is 180 − 53.13, the mirror of the right-hand
        // push.
        ButtonControl joystick = Push(-45, 60);
        Assert.Equal(126.87f, joystick.anglePlayer, 2);
        Assert.Equal(-4.2f, joystick.velocityPlayer.x, 3);
        // The pointer is now (0, 100) from the centre, clamped to (0, 75), which gives angle 90
        // and velocity y 7.
        Input.mousePosition += new Vector3(45, 40, 0);
        joystick.onDrag();
        Assert.Equal(0, joystick.control.transform.localPosition.x, 3);
        Assert.Equal(75, joystick.control.transform.localPosition.y, 3);
        Assert.Equal(90, joystick.anglePlayer, 2);
        Assert.Equal(7, joystick.velocityPlayer.y, 3);
        joystick.onPointExit();
        Assert.Equal(0, joystick.velocityPlayer.magnitude);
    }

    [Fact]
    public void CountdownShowsThreeTwoOneThenStartsTheLevel()
    {
        LoadMenu();
        Application.LoadLevel("Level3");
        Engine.RunFrames(1);
        Playercontrol pc = Playercontrol.Instance;
        Text digit = All<CountPlay>().Single().text;
        Assert.Equal(MatchState.Startng, pc.stateMatch);
        Assert.Equal("3", digit.text);
        // A digit lasts about one second at 60 frames per second.
        Engine.RunFrames(62);
        Assert.Equal("2", digit.text);
        Engine.RunFrames(62);
        Assert.Equal("1", digit.text);
        Assert.False(pc.clockTimePlay.gameObject.activeSelf);
        Assert.True(RunUntil(() => pc.stateMatch == MatchState.Playing, 70));
        Assert.Equal(140, pc.myBlood);
        // TotalBloodEnemy is each enemy's 160, not their sum.
        Assert.Equal(160, pc.TotalBloodEnemy);
        Assert.Equal(2, pc.countEnemy);
        Assert.All(Playercontrol.listEnemy, e => Assert.Equal(160, e.myBlood));
        Assert.True(pc.clockTimePlay.gameObject.activeSelf);
    }

    [Fact]
    public void PlayerMovesWithTheJoystickWhileTheClockAndCameraRun()
    {
        Playercontrol pc = PlayLevel(1);
        Vector3 start = pc.head.transform.position;
        Push(90, 120);
        // 120 frames are two seconds, so the head moves (4.2, 5.6) × 2, checked to whole units.
        Engine.RunFrames(120);
        Vector3 moved = pc.head.transform.position - start;
        Assert.Equal(4.2f * 2, moved.x, 0);
        Assert.Equal(5.6f * 2, moved.y, 0);
        Assert.Equal("00:02", pc.clockTimePlay.text);
        Assert.True(pc.myCamera.orthographicSize < 7);
    }

    [Fact]
    public void EnemyRegistersTakesItsHeadingAndReaimsWhenStuck()
    {
        PlayLevel(1);
        EnemyControl enemy = Assert.Single(Playercontrol.listEnemy);
        Engine.RunFrames(1);
        // Level 1's enemy heads (-5, 1), and its body takes that velocity at once.
        Assert.Equal(new Vector2(-5, 1), enemy.myVelocity);
        Assert.Equal(new Vector2(-5, 1), enemy.getbodyControlRigidbody().velocity);
        // Only leg_2 is steered, so the head stays put and counts as stuck after 1 s.
        Engine.RunFrames(62);
        Assert.Equal(8, enemy.myVelocity.magnitude, 3);
    }

    [Fact]
    public void EnemyTurnsOnAWallAndReversesWhenItsHeadIsTouched()
    {
        PlayLevel(1);
        EnemyControl enemy = Enemy(0);
        GameObject head = Part(enemy, "head");
        // The first wall found is expected to be wallLeft; hitting it sets speed 8 and the counter
        // to 24.
        head.SendMessage("OnCollisionEnter2D", Contact(All<Collider2D>().First(c => c.tag == "wall").gameObject));
        Assert.Equal("wallLeft", enemy.memnamewall);
        Assert.Equal(24, enemy.flagchangeVelocity);
        Assert.Equal(8, enemy.myVelocity.magnitude, 3);
        Vector2 before = enemy.myVelocity;
        // A player part entering the head trigger reverses the heading.
        head.SendMessage("OnTriggerEnter2D", Part(Playercontrol.Instance, "hand_r/hand_1").GetComponent<Collider2D>());
        Assert.Equal(-before, enemy.myVelocity);
    }

    [Fact]
    public void EnemiesThatMeetArePushedApart()
    {
        PlayLevel(3);
        EnemyControl first = Enemy(0), second = Enemy(1);
        Part(first, "body_2").SendMessage("OnCollisionEnter2D", Contact(Part(second, "hand_l/hand_1")));
        Vector3 apart = Part(second, "leg_r/leg_2").transform.position - Part(first, "leg_r/leg_2").transform.position;
        // The two are pushed apart at 6 each way, and the positive dot product shows the second
        // moves away from the first.
        Assert.Equal(6, second.myVelocity.magnitude, 3);
        Assert.Equal(-second.myVelocity, first.myVelocity);
        Assert.True(second.myVelocity.x * apart.x + second.myVelocity.y * apart.y > 0);
        Assert.Equal(24, first.flagchangeVelocity);
    }

    [Theory]
    [InlineData(-3, -2, 5, 1)]
    [InlineData(-3, 2, 5, -1)]
    [InlineData(3, -2, -5, 1)]
    public void FirstHeadingDependsOnTheSide(float x, float y, float vx, float vy)
    {
        PlayLevel(1);
        // Left of x = 0 the enemy heads right at 5, and right of it left at -5; below y = 0 it
        // heads up at 1, and above it down at -1.
        Enemy(0).transform.position = new Vector3(x, y, 0);
        Enemy(0).findDirectionMove(1);
        Assert.Equal(new Vector2(vx, vy), Enemy(0).myVelocity);
        Assert.Equal(1, Enemy(0).stateMove);
    }

    [Fact]
    public void RetreatAndChargeCountStayWithinBounds()
    {
        Playercontrol pc = PlayLevel(1);
        EnemyControl enemy = Enemy(0);
        // 4 sends the enemy straight away from the player's head at 8.
        enemy.findDirectionMove(4);
        Vector3 away = enemy.bodyControl.transform.position - pc.head.transform.position;
        Assert.Equal(8 * away.x / away.magnitude, enemy.myVelocity.x, 3);
        Assert.Equal(8 * away.y / away.magnitude, enemy.myVelocity.y, 3);
        Assert.Equal(1, enemy.stateMove);
        pc.countEnemyMoveFight = 0;
        // From 0, a 2 leaves the count at 0; from 5, a 1 brings it to 1.
        enemy.findDirectionMove(2);
        Assert.Equal(0, pc.countEnemyMoveFight);
        pc.countEnemyMoveFight = 5;
        enemy.findDirectionMove(1);
        Assert.Equal(1, pc.countEnemyMoveFight);
    }

    [Fact]
    public void PanelButtonsLoadScenesAndTheJoystickSurvivesAReplay()
    {
        Playercontrol pc = PlayLevel(1);
        pc.onReplay();
        // Replay clears listEnemy at once, before the new scene loads.
        Assert.Empty(Playercontrol.listEnemy);
        Engine.RunFrames(1);
        Assert.Equal(1, Application.loadedLevel);
        // The reload leaves one joystick, and it still drives the new player.
        Assert.Single(All<ButtonControl>());
        pc = Playercontrol.Instance;
        Assert.True(RunUntil(() => pc.stateMatch == MatchState.Playing));
        Push(90, 120);
        Engine.RunFrames(1);
        Assert.Equal(4.2f, pc.getHeadRigidbody().velocity.x, 3);
        Assert.Equal(5.6f, pc.getHeadRigidbody().velocity.y, 3);
        pc.onNextLevel();
        Engine.RunFrames(1);
        // In build order, Menu is 0 and LevelN is N.
        Assert.Equal(2, Application.loadedLevel);
        Playercontrol.Instance.onSelectlevel();
        Engine.RunFrames(1);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void NoLevelFollowsTheLast()
    {
        Playercontrol pc = PlayLevel(6);
        Assert.Equal(3, Playercontrol.listEnemy.Count);
        // No scene follows level 6, so nothing loads and the same player stays.
        pc.onNextLevel();
        Engine.RunFrames(1);
        Assert.Equal(6, Application.loadedLevel);
        Assert.Same(pc, Playercontrol.Instance);
    }
}
