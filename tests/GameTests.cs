/*
 * Checks the game's scripts on scenes built by Program.Title and Program.Game, moving time only
 * through Engine.Frame, Program.Run and Program.Swipe. Each test starts from the constructor's
 * reset, and parallel runs are off because that engine state is static. Started runs one frame so
 * every script has had Start; Fight also begins the boss fight and runs six seconds, past the
 * intro, so both guns are empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's behaviour, run on the start's scenes.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // Reset empties GameObject.all and sets time, input and level back; statics such as
        // scr_deathScene.Instance are not cleared and point at the new scene's object only after
        // its first frame.
        Engine.Reset();
    }

    static scr_bossManager Started()
    {
        scr_bossManager boss = Program.Game();
        Engine.Frame(Program.Step);
        return boss;
    }

    /// <summary>
    /// The fight begun and its intro run to the end.
    /// </summary>
    static scr_bossManager Fight()
    {
        scr_bossManager boss = Started();
        boss.InitializeFight();
        Program.Run(6f);
        return boss;
    }

    [Fact]
    public void TitleAnimatesAndLoadsTheGame()
    {
        screenmanager title = Program.Title();
        Engine.Frame(Program.Step);
        title.gameObject.SendMessage("StartTrans");
        Assert.NotNull(title.joe.animation.playing);
        Assert.NotNull(title.billy.animation.playing);
        title.gameObject.SendMessage("StartGame");
        Assert.Equal("01-Game", Application.loadedLevelName);
    }

    [Fact]
    public void TheFirstGameInfoOutlivesItsCopyAndEscapeQuits()
    {
        Program.Title();
        Engine.Frame(Program.Step);
        // Read after a frame, once the title's scripts have started; LoadLevel then destroys every
        // unkept root object before the game scene is built beside what remains.
        gameInfo first = gameInfo.Instance;
        Application.LoadLevel("01-Game");
        Started();
        Assert.Same(first, Program.Found<gameInfo>().Single());
        Assert.False(Application.quitCalled);
        // Frame clears keyDown at its end, so only the next frame sees Escape.
        Input.keyDown = KeyCode.Escape;
        Engine.Frame(Program.Step);
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void TheFirstHorseComesAtOnceWithTheSpawnersSettings()
    {
        Started();
        scr_horseSpawner spawner = scr_horseSpawner.Instance;
        scr_horse horse = Program.Found<scr_horse>().Single();
        Assert.Equal(spawner.spawnPoint.position.x, horse.transform.position.x);
        // With spawn point y 150 and yVariation 40, the first horse's y must fall between 110 and
        // 190.
        Assert.InRange(horse.transform.position.y, spawner.spawnPoint.position.y - spawner.yVariation, spawner.spawnPoint.position.y + spawner.yVariation);
        Assert.Same(spawner.horseParent, horse.transform.parent);
        Assert.Same(spawner.spurtLimit, horse.spurtLimit);
        Assert.Equal(spawner.speedVariation, horse.speedVariation);
        Assert.Same(spawner.playerCamera, horse.GetComponentInChildren<scr_enemy_base>().playerCamera);
    }

    [Fact]
    public void HorsesStopAtMaxHorsesAndDuringTheBossFight()
    {
        scr_bossManager boss = Started();
        int max = scr_horseSpawner.Instance.maxHorses;
        Program.Run(10f);
        Assert.Equal(max, Program.Found<scr_horse>().Length);
        // Ten seconds, 80 frames, fill the spawner to maxHorses; after RemoveHorse one more horse
        // is expected, and after InitializeFight none, though a place was freed again.
        scr_horseSpawner.Instance.RemoveHorse();
        Program.Run(1.5f);
        Assert.Equal(max + 1, Program.Found<scr_horse>().Length);
        boss.InitializeFight();
        scr_horseSpawner.Instance.RemoveHorse();
        Program.Run(1.5f);
        Assert.Equal(max + 1, Program.Found<scr_horse>().Length);
    }

    [Fact]
    public void ASwipeInThePlayersHalfRefillsItsGun()
    {
        scr_bossManager boss = Fight();
        Program.Swipe(new Vector2(300, 100), new Vector2(250, 100));
        Assert.Equal(boss.P1gun.maxBullets, boss.P1gun.bullets);
        Assert.False(boss.P1gun.GetReloader().IsActive());
        Assert.Equal(0, boss.P2gun.bullets);
    }

    [Theory]
    [InlineData(300, 100, 280, 100)] // too short
    [InlineData(300, 500, 200, 500)] // in player 2's half
    [InlineData(300, 100, 400, 100)] // the other way
    public void OtherSwipesDoNotReloadPlayer1(float fromX, float fromY, float toX, float toY)
    {
        scr_bossManager boss = Fight();
        // Player one's rect covers y 0 to 360, so y 500 is player two's half; a 20-unit move and a
        // rightward move in player one's half must not refill either.
        Program.Swipe(new Vector2(fromX, fromY), new Vector2(toX, toY));
        Assert.Equal(0, boss.P1gun.bullets);
    }

    [Fact]
    public void NoReloadWhileTheReloaderIsInactiveOrAfterGameOver()
    {
        scr_bossManager boss = Started();
        boss.P1gun.TakeAllBullets();
        Program.Swipe(new Vector2(300, 100), new Vector2(200, 100));
        Assert.Equal(0, boss.P1gun.bullets);
        boss.P1gun.GetReloader().Activate(boss.P1gun);
        // A 100-point hit takes player two to 0, which IsGameOver already counts, so even an
        // active reloader gives no refill.
        boss.player2Camera.GetComponent<scr_playerStats>().TakeDamage(100f);
        Program.Swipe(new Vector2(300, 100), new Vector2(200, 100));
        Assert.Equal(0, boss.P1gun.bullets);
    }

    [Fact]
    public void TheFightTakesTheGunsAndPlacesTheBosses()
    {
        scr_bossManager boss = Started();
        boss.P1gun.GetReloader().Activate(boss.P1gun);
        boss.InitializeFight();
        Assert.Equal(0, boss.P1gun.bullets + boss.P2gun.bullets);
        Assert.False(boss.P1gun.GetReloader().IsActive());
        Assert.Equal(boss.horseSpawn, Program.Horse().transform.position);
        Program.Run(2f);
        // MoveTowards returns the target itself once within one step, so exact floats hold: the
        // train needs 155 units and the horse 211 from -400, both under the 400 that keepSpeed 200
        // allows in two seconds.
        Assert.Equal(-845f, boss.trainObject.transform.position.x);
        Assert.Equal(-189f, Program.Horse().transform.position.x);
    }

    [Fact]
    public void NoFightAfterGameOver()
    {
        scr_bossManager boss = Started();
        // Health reaches exactly 0, enough for IsGameOver, so InitializeFight leaves the fight
        // off, the gun full and no horse boss copy.
        boss.player1Camera.GetComponent<scr_playerStats>().TakeDamage(100f);
        boss.InitializeFight();
        Assert.False(boss.BossFightActive());
        Assert.Equal(boss.P1gun.maxBullets, boss.P1gun.bullets);
        Assert.Null(Program.Horse());
    }

    [Fact]
    public void TheIntroCountsDownThenGivesBackTheReloaders()
    {
        scr_bossManager boss = Started();
        boss.InitializeFight();
        // 0.75 seconds, 6 frames, bring no clip yet; half a second more, 1.25 seconds in, brings
        // the count clip and lowered music.
        Program.Run(0.75f);
        Assert.Equal("", Program.Clips());
        Program.Run(0.5f);
        Assert.Equal("count", Program.Clips());
        Assert.True(boss.music.volume < 1f);
        tk2dBaseSprite[] sprites = Program.Countdowns();
        Assert.Equal(new[] { 0f, 400f }, sprites.Select(s => s.transform.position.y));
        foreach (string shown in new[] { "2", "1", "Draw" })
        {
            Program.Run(1f);
            Assert.All(sprites, s => Assert.Equal(shown, s.Collection.spriteNames[s.spriteId]));
        }
        Assert.EndsWith("count whip whip", Program.Clips());
        Assert.True(boss.ImmunityOn());
        // At 1.25 + 3 + 1 = 5.25 seconds after InitializeFight, only the second countdown copy
        // remains, immunity is off and both reloaders are active.
        Program.Run(1f);
        Assert.True(boss.music.volume > 0.5f);
        Assert.Equal(new[] { sprites[1] }, Program.Countdowns());
        Assert.False(boss.ImmunityOn());
        Assert.True(boss.P1gun.GetReloader().IsActive() && boss.P2gun.GetReloader().IsActive());
    }

    [Fact]
    public void SpeedChangesMoveBothBossesByOneOffset()
    {
        scr_bossManager boss = Fight();
        Program.Run(2.5f);
        // The offset is measured from -845, where the train stood after two seconds; 2.5 seconds
        // past Fight both bosses must have moved by one nonzero offset within 50, the horse from
        // -189.
        float offset = boss.trainObject.transform.position.x + 845f;
        Assert.NotEqual(0f, offset);
        Assert.InRange(offset, -50f, 50f);
        Assert.Equal(offset, Program.Horse().transform.position.x + 189f, 0.01f);
    }

    [Fact]
    public void FireAndDamagePlayOnTheAvatarsUntilGameOver()
    {
        scr_bossManager boss = Fight();
        tk2dAnimatedSprite bandit = Program.Sprite(Program.Horse().gameObject, "horse sprite/bandit/bandit sprite");
        tk2dAnimatedSprite driver = Program.Sprite(boss.trainBoss, "sprite");
        boss.Player1Fire();
        boss.Player2Fire();
        Assert.Equal("Fire", bandit.playing);
        Assert.Equal("Fire", driver.playing);
        boss.Player2Damage(60f);
        Assert.Equal(40f, boss.player2Camera.GetComponent<scr_playerStats>().currentHealth);
        Assert.Equal("Fire", driver.playing);
        Assert.False(scr_deathScene.Instance.IsGameOver());
        boss.Player2Damage(40f);
        // 40 minus 40 leaves 0: player two's damage shows on the train driver, which switches to
        // Death, and player one's on the bandit.
        Assert.Equal("Death", driver.playing);
        Assert.NotNull(driver.animation.playing);
        Assert.True(scr_deathScene.Instance.IsGameOver());
        boss.Player1Damage(100f);
        Assert.Equal("Death", bandit.playing);
        Assert.NotNull(bandit.animation.playing);
    }
}
