using System.Linq;
using System.Reflection;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds in code the scene that shared/scene.md lays out, and reads what its screen shows.
public static class Game
{
    public static void Load()
    {
        Engine.Clear();
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        var hitEffect = Make("HitEffect", prefabs);
        hitEffect.AddComponent<SwordHitEffect>().vanishtime = 0.3f;
        var explodeEffect = Make("ExplodeEffect", prefabs);
        explodeEffect.AddComponent<EnemyDieEffect>().vanishtime = 1;
        var enemy = Make("Enemy", prefabs);
        enemy.AddComponent<Rigidbody2D>().drag = 10;
        enemy.AddComponent<Seeker>();
        var enemyAgent = enemy.AddComponent<EnemyAgent>();
        enemyAgent.maxhp = 30;
        enemyAgent.damage = 20;
        enemyAgent.pushdist = 0.5f;
        enemyAgent.pushforce = 5;
        enemyAgent.invalidtime = 0.2f;
        typeof(EnemyAgent).GetField("explodeeffect", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(enemyAgent, explodeEffect);
        var enemyMovement = enemy.AddComponent<EnemyMovement>();
        enemyMovement.speed = 1000;
        enemyMovement.nextwaypointDistance = 0.5f;
        var enemyBody = Make("Body", enemy);
        enemyBody.AddComponent<SpriteRenderer>();
        enemyBody.AddComponent<CapsuleCollider2D>();
        var enemyHurtbox = Make("Hurtbox", enemy, "HurtBoxEnemy");
        enemyHurtbox.AddComponent<Collider2D>();
        enemyHurtbox.AddComponent<EnemyHurtbox>();
        var enemyHitbox = Make("Hitbox", enemy, "HitBoxEnemy");
        enemyHitbox.AddComponent<Collider2D>();
        enemyHitbox.AddComponent<EnemyBulletController>().enemy = enemyAgent;

        var camera = Make("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        var cameraControll = camera.AddComponent<CameraControll>();
        cameraControll.focusdist = 0.8f;
        cameraControll.focusspeed = 0.1f;

        var enemyManager = Make("EnemyManager").AddComponent<EnemyManager>();
        enemyManager.enemy = enemy;

        var player = Make("Player");
        player.transform.position = new Vector3(0, -4);
        cameraControll.Player = player.transform;
        player.AddComponent<Rigidbody2D>().drag = 10;
        var attackClip = player.AddComponent<Animator>();
        attackClip.events.Add(("isAttack", 0.15f, "AttackReleaseBullet"));
        attackClip.events.Add(("isAttack", 0.3f, "AttackEnd"));
        var playerMovement = player.AddComponent<PlayerMovement>();
        playerMovement.walkspeed = 2000;
        player.AddComponent<PlayerAgent>().maxhp = 100;
        Make("Body", player).AddComponent<SpriteRenderer>();
        var playerHurtbox = Make("Hurtbox", player);
        playerHurtbox.AddComponent<Collider2D>();
        playerHurtbox.AddComponent<PlayerHurtbox>();
        var sword = Make("Weapon", Make("WeaponMaster", player)).AddComponent<Sword>();
        sword.damage = 10;
        sword.pushdist = 0.5f;
        sword.pushforce = 5;

        var bullet = Make("Bullet", Make("BulletPool"), "Hitbox");
        bullet.SetActive(false);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Collider2D>();
        var bulletController = bullet.AddComponent<BulletController>();
        bulletController.playermovement = playerMovement;
        bulletController.hiteffect = hitEffect;
        bulletController.flyspeed = 10;
        var bulletClip = bullet.AddComponent<Animator>();
        bulletClip.events.Add((null, 0.4f, "BuletStartDie"));
        bulletClip.events.Add((null, 0.5f, "BulletDie"));

        var canvas = Make("Canvas");
        var hpBar = Make("HpBar", canvas);
        hpBar.AddComponent<HpBar>();
        Make("Bar", hpBar).AddComponent<Image>();
        Make("TextHp", hpBar).AddComponent<Text>();
        var score = Make("Score", canvas);
        score.AddComponent<Text>();
        score.AddComponent<Score>();
        enemyManager.texthint = Make("Hint", canvas).AddComponent<Text>();
        enemyManager.texthint.text = "Press Space to start";

        Engine.Start();
    }

    private static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform, false);
        return made;
    }

    // One line in place of the renderer: score, hp, the hint while it shows, the player and each living enemy.
    public static string Screen()
    {
        var hint = GameObject.Find("Canvas/Hint").GetComponent<Text>();
        var enemies = GameObject.Find("EnemyManager").transform;
        return GameObject.Find("Canvas/Score").GetComponent<Text>().text + " | " + GameObject.Find("Canvas/HpBar/TextHp").GetComponent<Text>().text
            + (hint.enabled ? " | " + hint.text : "") + " | player " + Point(GameObject.Find("Player").transform.position) + " | enemies"
            + string.Concat(Enumerable.Range(0, enemies.childCount).Select(n => " " + Point(enemies.GetChild(n).position)));
    }

    private static string Point(Vector3 p) => $"({p.x:F2}, {p.y:F2})";
}
