using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scene that the start builds, afresh, frame by frame, with input set as the host sets it.
public class GameTests
{
    private readonly EnemyManager manager;
    private readonly PlayerMovement player;
    private readonly PlayerAgent agent;
    private readonly CameraControll cam;

    public GameTests()
    {
        Game.Load();
        manager = Find<EnemyManager>("EnemyManager");
        player = Find<PlayerMovement>("Player");
        agent = Find<PlayerAgent>("Player");
        cam = Find<CameraControll>("Main Camera");
    }

    private static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    private static Transform Bullet => GameObject.Find("BulletPool").transform.Find("Bullet");

    private static void Run(int frames, params KeyCode[] keys)
    {
        Input.keys.UnionWith(keys);
        for (int n = 0; n < frames; n++)
        {
            Engine.Frame();
        }
        Input.keys.Clear();
    }

    private static void RunUntil(Func<bool> done)
    {
        for (int n = 0; n < 3000 && !done(); n++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    private static void Click()
    {
        Input.mouseButtons.Add(0);
        Run(1);
        Input.mouseButtons.Clear();
    }

    private static void AimAt(Vector3 world)
    {
        var camera = Camera.main.transform.position;
        Input.mousePosition = new Vector3((world.x - camera.x) * 72 + 640, (world.y - camera.y) * 72 + 360);
    }

    private static void Near(Vector2 expected, Vector2 actual, float tolerance = 0.05f)
    {
        Assert.True(Vector2.Distance(expected, actual) < tolerance, $"expected ({expected.x}, {expected.y}), was ({actual.x}, {actual.y})");
    }

    private void Begin()
    {
        Run(1);
        Run(1, KeyCode.Space);
        Run(1);
    }

    private EnemyAgent WaitForEnemy()
    {
        RunUntil(() => manager.transform.childCount > 0);
        return manager.transform.GetChild(0).GetComponent<EnemyAgent>();
    }

    // Throws the sword wave at the enemy from two units away, and runs until it hits.
    private void Strike(EnemyAgent enemy)
    {
        int hp = enemy.hp;
        enemy.transform.position = player.transform.position + new Vector3(2, 0);
        AimAt(enemy.transform.position);
        Click();
        RunUntil(() => enemy.hp < hp);
    }

    [Fact]
    public void SpaceStartsTheGameAndRestartsItAfterDeath()
    {
        var hint = Find<Text>("Canvas/Hint");
        Run(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(hint.enabled);
        Begin();
        Assert.False(hint.enabled);
        Assert.Equal(1, Time.timeScale);
        WaitForEnemy();
        manager.score = 3000;
        agent.PlayerDie();
        Run(1);
        Assert.True(hint.enabled);
        Assert.Equal(0, Time.timeScale);
        Run(1, KeyCode.Space);
        Run(1);
        Assert.Equal(0, manager.transform.childCount);
        Assert.Equal(0, manager.level);
        Assert.Equal(0, manager.score);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EachWaveBringsLevelEnemiesNearTheSpawnSpotsAndShakesTheCamera()
    {
        var spots = new[] { new Vector2(0, 0), new Vector2(-7, 8), new Vector2(7, 8), new Vector2(7, -7),
            new Vector2(20, 0), new Vector2(-20, 0), new Vector2(20, 10), new Vector2(-20, 10) };
        Begin();
        Run(73);
        Assert.Equal(0, manager.transform.childCount);
        for (int level = 1; level <= 2; level++)
        {
            RunUntil(() => manager.transform.childCount > 0);
            Assert.Equal(level, manager.transform.childCount);
            Assert.Equal(level, manager.level);
            Assert.Equal(1, cam.shakeTime);
            foreach (Transform enemy in Enumerable.Range(0, level).Select(manager.transform.GetChild))
            {
                Assert.Contains(spots, s => Math.Abs(s.x - enemy.position.x) <= 1 && Math.Abs(s.y - enemy.position.y) <= 1);
                manager.RemoveEnemy(enemy.gameObject);
            }
            cam.shakeTime = 0;
            Run(1);
        }
    }

    [Fact]
    public void KeysWalkInEightDirectionsBetweenIdleAndRun()
    {
        var body = Find<Rigidbody2D>("Player");
        var animator = Find<Animator>("Player");
        const float d = 0.707107f;
        var walks = new (KeyCode[] keys, Vector2 direction)[]
        {
            (new[] { KeyCode.W }, new Vector2(0, 1)), (new[] { KeyCode.A }, new Vector2(-1, 0)),
            (new[] { KeyCode.S }, new Vector2(0, -1)), (new[] { KeyCode.D }, new Vector2(1, 0)),
            (new[] { KeyCode.W, KeyCode.A }, new Vector2(-d, d)), (new[] { KeyCode.W, KeyCode.D }, new Vector2(d, d)),
            (new[] { KeyCode.A, KeyCode.S }, new Vector2(-d, -d)), (new[] { KeyCode.D, KeyCode.S }, new Vector2(d, -d)),
        };
        Begin();
        foreach (var walk in walks)
        {
            body.velocity = new Vector2(0, 0);
            Run(1, walk.keys);
            Assert.IsType<PlayerRunState>(player.stateMachine.currentState);
            Assert.True(animator.parameters["isWalk"]);
            Near(walk.direction, body.velocity.normalized, 0.001f);
            Run(1);
            Assert.IsType<PlayerIdleState>(player.stateMachine.currentState);
            Assert.False(animator.parameters["isWalk"]);
        }
        Run(50, KeyCode.D);
        Near(new Vector2(4, 0), body.velocity);
    }

    [Fact]
    public void PlayerFacesTheMouseAndTheWeaponPointsAtIt()
    {
        var weaponMaster = GameObject.Find("Player/WeaponMaster").transform;
        Begin();
        AimAt(player.transform.position + new Vector3(3, 4));
        Run(1);
        Assert.Equal(1, player.transform.localScale.x);
        Near(new Vector2(0.6f, 0.8f), weaponMaster.right);
        AimAt(player.transform.position + new Vector3(-3, 4));
        Run(1);
        Assert.Equal(-1, player.transform.localScale.x);
        Near(new Vector2(-0.6f, 0.8f), -weaponMaster.right);
    }

    [Fact]
    public void ClickThrowsTheSwordWaveWhichTheClipsEndAndPoolAgain()
    {
        var wave = Bullet;
        Begin();
        var start = player.transform.position;
        AimAt(start + new Vector3(3, 4));
        Click();
        Assert.IsType<PlayerAttackState>(player.stateMachine.currentState);
        Assert.Equal(1000, player.walkspeed);
        Assert.True(wave.gameObject.activeSelf);
        Near(new Vector2(6, 8), wave.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0.1f, cam.shakeRange);
        Run(16);
        Assert.IsType<PlayerIdleState>(player.stateMachine.currentState);
        Assert.Equal(2000, player.walkspeed);
        Run(4);
        Assert.False(wave.GetComponent<Collider2D>().enabled);
        Run(5);
        Assert.False(wave.gameObject.activeSelf);
        Near(start + new Vector3(3, 4), wave.position, 0.2f);
        Click();
        Assert.True(wave.gameObject.activeSelf);
        Assert.True(wave.GetComponent<Collider2D>().enabled);
        Near(player.transform.position, wave.position, 0.3f);
    }

    [Fact]
    public void EnemiesFollowAPathToThePlayerFacingTheWay()
    {
        Begin();
        var enemy = WaitForEnemy().GetComponent<EnemyMovement>();
        foreach (var side in new[] { -4, 4 })
        {
            player.transform.position = enemy.transform.position + new Vector3(side, 0);
            float distance = Vector2.Distance(enemy.transform.position, player.transform.position);
            Run(40);
            Assert.True(Vector2.Distance(enemy.transform.position, player.transform.position) < distance - 0.3f);
            Assert.Equal(Math.Sign(side), Math.Sign(enemy.lookdirection.x));
            Assert.Equal(Math.Sign(side), enemy.transform.localScale.x);
        }
    }

    [Fact]
    public void ThreeSwordWavesKillAnEnemyForAThousandPoints()
    {
        Begin();
        var enemy = WaitForEnemy();
        var flash = enemy.transform.Find("Body").GetComponent<SpriteRenderer>().material.floats;
        for (int hit = 1; hit <= 3; hit++)
        {
            Strike(enemy);
            Assert.Equal(30 - 10 * hit, enemy.hp);
            Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.x > 4);
            Assert.Equal(1, flash["_FlashAmount"]);
            Assert.NotNull(GameObject.Find("HitEffect"));
            Run(25);
        }
        Assert.Equal(0, flash["_FlashAmount"]);
        Assert.Equal(0, manager.transform.childCount);
        Assert.NotNull(GameObject.Find("ExplodeEffect"));
        Assert.Equal(1000, manager.score);
    }

    [Fact]
    public void EnemyTouchesHurtThePlayerUntilTheGameIsOver()
    {
        var flash = GameObject.Find("Player/Body").GetComponent<SpriteRenderer>().material.floats;
        Begin();
        WaitForEnemy();
        RunUntil(() => agent.hp < 100);
        Assert.Equal(80, agent.hp);
        Assert.True(agent.invalid);
        Assert.Equal(1, flash["_FlashAmount"]);
        Assert.True(Find<Rigidbody2D>("Player").velocity.magnitude > 4);
        Run(21);
        Assert.False(agent.invalid);
        Assert.Equal(0, flash["_FlashAmount"]);
        RunUntil(() => manager.isgameover);
        Run(1);
        Assert.Equal(100, agent.hp);
        Assert.True(Find<Text>("Canvas/Hint").enabled);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CameraFollowsBetweenPlayerAndMouseShakesAndHoldsWhenOver()
    {
        Begin();
        Input.mousePosition = new Vector3(640 + 4 * 72, 360);
        Run(60);
        Vector2 rest = player.transform.position + new Vector3(1, 0);
        Near(rest, cam.transform.position);
        float ShakeOfAFrame()
        {
            Vector2 before = cam.transform.position;
            Run(1);
            return Vector2.Distance(before + 0.08f * (rest - before), cam.transform.position);
        }
        cam.CallShake(0.5f, 0.1f);
        Assert.True(Enumerable.Range(0, 3).Max(_ => ShakeOfAFrame()) > 0.001f);
        Run(3);
        Assert.True(ShakeOfAFrame() < 0.0001f);
        agent.PlayerDie();
        Run(1);
        var before = cam.transform.position;
        Input.mousePosition = new Vector3(0, 0);
        Run(10);
        Near(before, cam.transform.position, 0.0001f);
    }

    [Fact]
    public void HudShowsHpAndScore()
    {
        var bar = Find<Image>("Canvas/HpBar/Bar");
        Run(1);
        Assert.Equal("100 / 100", Find<Text>("Canvas/HpBar/TextHp").text);
        Assert.Equal(1, bar.fillAmount);
        Assert.Equal("Score: 0", Find<Text>("Canvas/Score").text);
        agent.hp = 80;
        manager.score = 1000;
        Run(1);
        Assert.Equal("80 / 100", Find<Text>("Canvas/HpBar/TextHp").text);
        Assert.Equal(0.8f, bar.fillAmount);
        Assert.Equal("Score: 1000", Find<Text>("Canvas/Score").text);
    }

    [Fact]
    public void AnEffectIsGoneItsVanishTimeAfterItAppears()
    {
        Begin();
        GameObject.Instantiate(Bullet.GetComponent<BulletController>().hiteffect, new Vector3(1, 1), Quaternion.identity);
        Run(14);
        Assert.NotNull(GameObject.Find("HitEffect"));
        Run(2);
        Assert.Null(GameObject.Find("HitEffect"));
    }

    [Fact]
    public void ChangingToNoStateThrowsAndKeepsTheState()
    {
        Run(1);
        var state = player.stateMachine.currentState;
        Assert.Throws<Exception>(() => player.stateMachine.ChangeState(null));
        Assert.Same(state, player.stateMachine.currentState);
    }

    [Fact]
    public void AHitWhileInvulnerableDoesNothing()
    {
        Begin();
        var enemy = WaitForEnemy();
        Strike(enemy);
        var position = enemy.transform.position;
        enemy.Hurt(Bullet.GetComponent<BulletController>());
        Assert.Equal(20, enemy.hp);
        Assert.Equal(position, enemy.transform.position);
        var hitbox = enemy.transform.Find("Hitbox").GetComponent<EnemyBulletController>();
        agent.Hurt(hitbox);
        position = player.transform.position;
        agent.Hurt(hitbox);
        Assert.Equal(80, agent.hp);
        Assert.Equal(position, player.transform.position);
    }

    [Fact]
    public void AWaveWhoseColliderIsOffHurtsNobody()
    {
        Begin();
        var enemy = WaitForEnemy();
        AimAt(player.transform.position - (enemy.transform.position - player.transform.position));
        Click();
        Run(20);
        Assert.False(Bullet.GetComponent<Collider2D>().enabled);
        enemy.transform.position = Bullet.position;
        Run(2);
        Assert.Equal(30, enemy.hp);
    }

    [Fact]
    public void ResetGameLeavesNoEnemyAndACountOfZero()
    {
        Begin();
        WaitForEnemy();
        manager.SpawnEnemy(2);
        manager.ResetGame();
        Run(1);
        Assert.Equal(0, manager.transform.childCount);
        WaitForEnemy();
        Run(100);
        Assert.Equal(1, manager.transform.childCount);
        Assert.Equal(1, manager.level);
    }
}
