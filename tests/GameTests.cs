/*
 * Each test starts from a freshly built FirstLevel with Time.timeScale put back to 1, because
 * Engine and Time are static and carry state from one test to the next. Tests act mostly through
 * Program.Command, so waits become whole 1/30 s frames and each click, press or move runs one
 * frame. Until runs bare frames instead.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Plays the levels that the example program builds, through its typed commands.</summary>
public class GameTests
{
    public GameTests()
    {
        Program.RegisterLevels();
        // Engine.Load leaves timeScale alone, and a test ending in game over leaves it at 0.
        Time.timeScale = 1;
        Engine.Load("FirstLevel");
    }

    static GameObject Player => GameObject.FindWithTag("Player");

    static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Command(line);
        }
    }

    static void Until(System.Func<bool> done)
    {
        // At most 600 frames, 20 s at scale 1; if done never holds the loop just stops and the
        // next assertion reports it.
        for (int i = 0; i < 600 && !done(); i++)
        {
            Engine.Frame(1f / 30);
        }
    }

    static GameObject Enemy => GameObject.Find("EnemyRenamed");

    static void WinRound()
    {
        for (int kills = 0; kills < 5; kills++)
        {
            // Each pass waits 153 frames for an enemy, checks the count, kills it with 50 damage
            // and waits 63 frames for its removal.
            Do("wait 5.1");
            Assert.Contains("Enemies remaining: " + (5 - kills), Engine.drawn);
            Assert.DoesNotContain("GAME OVER", Engine.drawn);
            Enemy.SendMessage("ApplyDamage", 50);
            Do("wait 2.1");
        }
    }

    static GameObject[] Enemies() => Engine.scene.Where(o => o.GetComponent<EnemyInfo>() != null).ToArray();

    [Fact]
    public void PlayGameLoadsFirstLevel()
    {
        Engine.Load("TitleScreen");
        // No button has the text Play, and GUILayout.Button matches the whole text, so this click
        // changes nothing.
        Do("click Play");
        Assert.Null(GameObject.Find("GameManager"));
        Do("click Play Game");
        Assert.NotNull(GameObject.Find("GameManager"));
    }

    [Fact]
    public void OneEnemyAppearsInFrontOfThePlayerFiveSecondsIn()
    {
        // The move and wait run 1 + 144 frames, about 4.83 s; the next 6 frames pass 5 s, and the
        // enemy appears at z 35 in line with the player at x 3.
        Do("move 3 0", "wait 4.8");
        Assert.Empty(Enemies());
        Do("wait 0.2");
        Assert.Equal(new Vector3(3, 0, 35), Assert.Single(Enemies()).transform.position);
        Assert.NotNull(GameObject.Find("Particles(Clone)"));
        Do("wait 2.1");
        Assert.Null(GameObject.Find("Particles(Clone)"));
        Do("wait 10");
        Assert.Single(Enemies());
    }

    [Fact]
    public void AnEnemyInVisionRangeWalksToThePlayerAndStopsInAttackRange()
    {
        Do("wait 5.1", "wait 1");
        GameObject enemy = Assert.Single(Enemies());
        EnemyInfo info = enemy.GetComponent<EnemyInfo>();
        Assert.Equal(35, enemy.transform.position.z);
        Do("move 0 26", "wait 1");
        Assert.Equal(2.2f, info.MoveSpeed());
        Do("wait 5");
        Assert.InRange(Vector3.Distance(enemy.transform.position, Player.transform.position), 1.2f, 1.4f);
        Assert.True(enemy.transform.forward.z < -0.9f);
        Assert.Equal(0, info.MoveSpeed());
    }

    [Fact]
    public void TheEnemyWalksIdlesAndPunchesWithACooldown()
    {
        Do("wait 5.1", "move 0 26", "wait 1");
        GameObject enemy = Assert.Single(Enemies());
        Animation animation = enemy.GetComponent<Animation>();
        Assert.True(animation.IsPlaying("walk"));
        Until(() => animation.IsPlaying("attack"));
        Do("wait 0.3");
        Assert.False(animation.IsPlaying("walk"));
        Assert.True(animation.IsPlaying("idle"));
        // 1.2 s after the attack began it is over, and by 1.6 s the next one has begun.
        Do("wait 0.9");
        Assert.False(animation.IsPlaying("attack"));
        Do("wait 0.4");
        Assert.True(animation.IsPlaying("attack"));
        enemy.SendMessage("DidLand");
        Assert.True(animation.IsPlaying("land"));
    }

    [Fact]
    public void TheHudShowsHealthAndEnemiesRemaining()
    {
        Do("wait 0.1");
        Assert.Equal(new[] { "200", "Enemies remaining: 5" }, Engine.drawn);
    }

    [Fact]
    public void AHitEnemyDiesAtZeroAndIsRemovedAndCountedBeforeTheNextComes()
    {
        Do("wait 5.1");
        GameObject enemy = Enemy;
        Animation animation = enemy.GetComponent<Animation>();
        enemy.SendMessage("ApplyDamage", 10);
        Assert.Equal(40, enemy.GetComponent<EnemyInfo>().Health());
        Assert.True(animation.IsPlaying("hit"));
        enemy.SendMessage("ApplyDamage", 45);
        Assert.Equal(0, enemy.GetComponent<EnemyInfo>().Health());
        Assert.True(animation.IsPlaying("death"));
        Do("wait 1.9");
        Assert.NotNull(Enemy);
        Do("wait 0.2");
        Assert.Null(Enemy);
        Assert.Equal(1, GameObject.Find("GameManager").GetComponent<GameManager>().EnemiesKilled());
        // The next enemy is still absent 6.9 s after the kill and present at 7.2 s.
        Do("wait 4.8");
        Assert.Null(Enemy);
        Do("wait 0.3");
        Assert.NotNull(Enemy);
    }

    [Fact]
    public void TheFifthKillStopsTimeAndShowsGameOver()
    {
        WinRound();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "200", "Enemies remaining: 0", "GAME OVER", "PlayAgain", "Title Screen" }, Engine.drawn);
    }

    [Fact]
    public void TheGameOverMenuReplaysOrGoesBackToTheTitle()
    {
        WinRound();
        // At timeScale 0 frames still run with deltaTime 0, so the GUI keeps drawing and takes the
        // click.
        Do("click Title Screen", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "Play Game" }, Engine.drawn);
        Do("click Play Game");
        WinRound();
        GameObject manager = GameObject.Find("GameManager");
        Do("click PlayAgain", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(manager, GameObject.Find("GameManager"));
        Assert.Contains("Enemies remaining: 5", Engine.drawn);
        Do("wait 5.1");
        Assert.NotNull(Enemy);
    }

    [Fact]
    public void TheEnemysFistHurtsThePlayerOnlyDuringItsAttack()
    {
        // Stepping to z 36 puts the player about 1 unit from the enemy, yet no damage is done
        // while it is not attacking.
        Do("wait 5.1", "move 0 36");
        Assert.Equal(200, Player.GetComponent<PlayerInfo>().Health());
        Do("move 0 -10", "wait 6", "move 0 0.3");
        Assert.Equal(195, Player.GetComponent<PlayerInfo>().Health());
        Assert.Equal("195", Engine.drawn[0]);
        Enemy.SendMessage("ApplyDamage", 50);
        // Moving apart clears the pair in Engine.Touch, so moving back sends OnTriggerEnter again;
        // the dying enemy deals nothing.
        Do("move 0 -0.3", "move 0 0.3", "wait 1.6");
        Assert.Equal(195, Player.GetComponent<PlayerInfo>().Health());
        Assert.False(Enemy.GetComponent<Animation>().IsPlaying("attack"));
    }

    [Fact]
    public void ThePlayerDyingShowsGameOverAndStopsTimeTwoSecondsLater()
    {
        Do("wait 0.1");
        Player.BroadcastMessage("ApplyDamage", 200);
        Do("wait 0.1");
        // Game over shows within 0.1 s of the player's death, but time stops only between 1.9 and
        // 2.2 s after it.
        Assert.Equal(new[] { "0", "Enemies remaining: 5", "GAME OVER", "PlayAgain", "Title Screen" }, Engine.drawn);
        Do("wait 1.8");
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.3");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ThePlayersPunchHurtsTheEnemyOnContactAndWaitsOneSecond()
    {
        Do("wait 5.1", "move 0 26", "wait 6", "press Fire1", "wait 0.5", "press Fire1", "wait 0.6");
        Assert.False(Player.GetComponent<ThirdPersonCharacterAttack>().isAttacking());
        // Moving 0.3 closer brings the fist into contact, but no punch is under way, so the enemy
        // keeps 50.
        Do("move 0 0.3");
        Assert.Equal(50, Enemy.GetComponent<EnemyInfo>().Health());
        Do("move 0 -0.3", "press Fire1", "move 0 0.3");
        // Pressing and then closing in lands one punch, taking 10 from the enemy's 50.
        Assert.Equal(40, Enemy.GetComponent<EnemyInfo>().Health());
        Assert.True(Enemy.GetComponent<Animation>().IsPlaying("hit"));
    }
}
