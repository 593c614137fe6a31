using System;
using UnityEngine;

/// <summary>
/// The weapons' prefabs as the editor held them: the bullet pool, the effect pool and the pets.
/// Each bullet carries exactly the class its weapon fetches; its prefabId points at its explosion,
/// mark or effect.
/// </summary>
static class Weapons
{
    /// <summary>
    /// Pool index of the boss's shot (BossIori.prefabId).
    /// </summary>
    public const int EnemyBullet = 28;

    /// <summary>
    /// PetList index of the drone (Item_drone.prefabId).
    /// </summary>
    public const int Drone = 3;

    /// <summary>
    /// PetList index of the robot (Item_RobotAris.prefabId).
    /// </summary>
    public const int Robot = 7;

    // Pool indexes the pets fire (items.json names the cards' ones by number).
    const int Gun = 1, AruShot = 2, AruRound = 3, MutsukiShot = 5, MutsukiGrenade = 6, KayokoShot = 8,
        ShirokoShot = 11, ShirokoGrenade = 12, SericaShot = 16, SericaHeavy = 17, TankShell = 27;

    /// <summary>
    /// Builds every prefab and hands the arrays to the pools and the pet list.
    /// </summary>
    public static void Pools(PoolManager pool, EffectPool effects, PetList pets)
    {
        pool.prefabs = new[]
        {
            Shot<Bullet>("Shield Orb"),                                                           // 0
            Shot<Bullet>("BaseGun Bullet", set: b => b.id = 1),                                   // 1
            Shot<Bullet>("Aru Bullet", set: b => b.id = 1),                                       // 2
            Shot<Bullet_Aru>("Aru Round", set: b => b.prefabId = 4),                              // 3
            Boom("Aru Explosion"),                                                                // 4
            Shot<Bullet_Mutsuki>("Mutsuki Bullet"),                                               // 5
            Shot<Bullet_MutsukiSkill>("Mutsuki Grenade", set: b => b.prefabId = 7),               // 6
            Boom("Mutsuki Explosion"),                                                            // 7
            Shot<Bullet_Kayoko>("Kayoko Bullet", set: b => b.prefabId = 9),                       // 8
            Mark<Fear>("Kayoko Fear"),                                                            // 9
            Shot<Bullet_Haruka>("Haruka Pellet", set: b => b.id = 1),                             // 10
            Shot<Bullet_Shiroko>("Shiroko Bullet"),                                               // 11
            Shot<Bullet_ShirokoSkill>("Shiroko Grenade", set: b => b.prefabId = 13),              // 12
            Boom("Shiroko Explosion"),                                                            // 13
            Shot<Bullet_Hoshino>("Hoshino Pellet", set: b => b.id = 1),                           // 14
            Shot<Bullet_Nonomi>("Nonomi Bullet"),                                                 // 15
            Shot<Bullet>("Serica Bullet", set: b => b.id = 1),                                    // 16
            Shot<Bullet_Serica>("Serica Heavy Shot"),                                             // 17
            Shot<Bullet_Aris>("Aris Beam"),                                                       // 18
            Shot<Bullet_Aris>("Aris Charged Beam", 1f),                                           // 19
            Shot<Bullet_UZ>("UZ Shell", set: b => b.prefabId = 22),                               // 20
            // Not a Bullet, so not tagged "Bullet" (Enemy.OnTriggerEnter2D would read a null Bullet):
            // it hurts only through its explosion.
            Shot<Bullet_UZSkill>("UZ Strike", tag: "Untagged", set: b => b.prefabId = 22),        // 21
            Boom("UZ Explosion"),                                                                 // 22
            Shot<Bullet>("Momoi Bullet", set: b => b.id = 1),                                     // 23
            Shot<Bullet_MomoiSkill>("Momoi Skill Shot", set: b => b.prefabId = 0),                // 24
            Shot<Bullet>("Midori Bullet", set: b => b.id = 1),                                    // 25
            Shot<Bullet_MidoriSkill>("Midori Skill Shot", set: b => b.prefabId = 1),              // 26
            Shot<Bullet_IrohaTank>("Iroha Tank Shell", 1f),                                       // 27
            Shot<EnemyBullet>("Enemy Bullet", tag: "EnemyBullet"),                                // 28
            // 29: never Init'd, so damage and size stay as set; per -100 keeps the Area exit from
            // turning it off when its collider blinks.
            Shot<Bullet_MariAura>("Mari Aura", 2.5f, b => { b.per = -100; b.size = 1; }, "Untagged"),
        };

        // Effects: the skill hits (the prefabId of Bullet_MomoiSkill, Bullet_MidoriSkill), then the
        // indexes Item_Aris and Weapon_Aris fetch.
        effects.prefabs = new[]
        {
            Mark<Effect>("Momoi Hit"),                                                            // 0
            Mark<Effect>("Midori Hit"),                                                           // 1
            Mark<Effect>("Aris Max Level"),                                                       // 2
            Mark<Effect>("Aris Charge"),                                                          // 3
        };

        GameObject abydosGun = Pet<Weapon_BaseGun>("Abydos Gunner", w => Arm(w, 8, 1.5f, Gun));
        GameObject gehennaSniper = Pet<Weapon_Aru>("Gehenna Sniper", w => Arm(w, 12, 4, AruShot, AruRound));
        pets.prefabs = new[]
        {
            abydosGun,                                                                            // 0
            Pet<Weapon_Shiroko>("Abydos Rider", w => Arm(w, 6, 2.5f, ShirokoShot, ShirokoGrenade)), // 1
            Pet<Weapon_Serica>("Abydos Rookie", w => Arm(w, 5, 2.5f, SericaShot, SericaHeavy)),   // 2
            Follower<Special_drone>("Drone", d => d.objectLayer = 1 << Build.ItemLayer),          // 3
            gehennaSniper,                                                                        // 4
            Pet<Weapon_Kayoko>("Gehenna Enforcer", w => Arm(w, 8, 3, KayokoShot)),                // 5
            Pet<Weapon_Mutsuki>("Gehenna Bomber", w => Arm(w, 4, 3, MutsukiShot, MutsukiGrenade)), // 6
            Follower<Uniqe_RobotAris>("Robot Aris", r => r.objectLayer = 1 << Build.ItemLayer),   // 7
            abydosGun,                                                                            // 8, unused
            gehennaSniper,                                                                        // 9, unused
            // Pet makes the tank follow the player and scales its damage (it reads GetComponent<Weapon>()).
            Pet<Uniqe_IrohaTank>("Iroha Tank", t => { Arm(t, 20, 3, TankShell); t.critical = 10; }), // 10
        };
    }

    /// <summary>
    /// A projectile: a body, a sprite, a trigger circle and its class, tagged "Bullet" unless told.
    /// </summary>
    static GameObject Shot<T>(string name, float radius = 0.5f, Action<T> set = null, string tag = "Bullet")
        where T : Component
    {
        GameObject go = Build.Obj(name, null, tag);
        Build.Add<Rigidbody2D>(go);
        Build.Add<SpriteRenderer>(go, s => s.sprite = Build.Sprite());
        Build.Collider<CircleCollider2D>(go, true, c => c.radius = radius);
        Build.Add(go, set);
        return Build.Prefab(go);
    }

    /// <summary>
    /// An explosion: a Bullet that hurts whatever its circle covers, then turns itself off.
    /// </summary>
    static GameObject Boom(string name) => Shot<Explosion>(name, 1f);

    /// <summary>
    /// A sprite that turns itself off (Effect, Fear).
    /// </summary>
    static GameObject Mark<T>(string name) where T : Component
    {
        GameObject go = Build.Obj(name);
        Build.Add<SpriteRenderer>(go, s => s.sprite = Build.Sprite());
        Build.Add<T>(go);
        return Build.Prefab(go);
    }

    /// <summary>
    /// Something that walks after the player on its own: a body, a sprite and its class.
    /// </summary>
    static GameObject Follower<T>(string name, Action<T> set) where T : Component
    {
        GameObject go = Build.Obj(name);
        Build.Add<Rigidbody2D>(go);
        Build.Add<SpriteRenderer>(go, s => s.sprite = Build.Sprite());
        Build.Add(go, set);
        return Build.Prefab(go);
    }

    /// <summary>
    /// A pet: Pet follows the player and drives the weapon beside it, which is never Init'd.
    /// </summary>
    static GameObject Pet<T>(string name, Action<T> set) where T : Weapon
    {
        GameObject go = Build.Obj(name);
        Build.Add<Rigidbody2D>(go);
        Build.Add<SpriteRenderer>(go, s => s.sprite = Build.Sprite());
        Build.Add<Animator>(go, a => a.runtimeAnimatorController = Build.Controller(name));
        Build.Add<Pet>(go);
        Build.Add(go, set);
        return Build.Prefab(go);
    }

    /// <summary>
    /// A pet weapon's Inspector values.
    /// </summary>
    static void Arm(Weapon w, float damage, float rate, int prefabId, int skillPrefabId = 0)
    {
        w.damage = damage;
        w.weaponRate = rate;
        w.prefabId = prefabId;
        w.skillPrefabId = skillPrefabId;
        w.critical = 5;
    }
}
