// Prefab assets: built once, they never wake; their clones do.
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using static Build;

static class Prefabs
{
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    static GameObject Make(string key, Func<GameObject> build)
    {
        if (!made.TryGetValue(key, out var go)) made[key] = go = Host.Asset(build);
        return go;
    }

    /// <summary>Placeholder skeletons key only the events the scripts handle.</summary>
    public static SkeletonData PlayerSkeleton
    {
        get
        {
            var data = new SkeletonData();
            for (int i = 1; i <= 13; i++) data.AddAnimation("run" + i, 0.8f, (0.2f, "run_smoke"), (0.6f, "run_smoke"));
            return data;
        }
    }

    public static SkeletonData EnemySkeleton
    {
        get
        {
            var data = new SkeletonData();
            data.AddAnimation("attack1", 0.8f, (0.4f, "hit"));
            data.AddAnimation("run1", 0.8f, (0.2f, "run_smoke"), (0.6f, "run_smoke"));
            return data;
        }
    }

    static GameObject Effect(string name, bool bullet)
    {
        var go = new GameObject(name);
        if (bullet) go.AddComponent<scrpit_poolBullet>().timeoff = 0.3f;
        else go.AddComponent<scrpit_poolAll>().timeoff = 0.5f;
        Obj("particle", go.transform).AddComponent<ParticleSystem>();
        return go;
    }

    public static GameObject HitEffect { get { return Make("HitEffect", () => Effect("HitEffect", false)); } }
    public static GameObject Dust { get { return Make("Dust", () => Effect("Dust", false)); } }
    public static GameObject Impact { get { return Make("Impact", () => Effect("Impact", true)); } }

    public static GameObject Enemy(int idAI)
    {
        return Make("Enemy" + idAI, () =>
        {
            var enemy = new GameObject("Enemy" + idAI) { tag = "StickAI", layer = LayerEnemy };
            Body(enemy);
            Box(enemy, 0.8f, 2, 0, 1);
            var move = enemy.AddComponent<MoveAI>();
            var ai = enemy.AddComponent<StickmanAI>();
            var spine = Obj("Spine", enemy.transform);
            var anim = spine.AddComponent<SkeletonAnimation>();
            anim.skeletonData = EnemySkeleton;
            var ctrl = spine.AddComponent<SkeletonAnimationController>();
            ctrl.animPlayer = anim;
            ctrl.idAnim = 1;
            move.speedx = idAI == 0 ? 2 : 2.5f;
            move.ground = 1 << LayerGround;
            move.boder = 1 << LayerBorder;
            move.idAI = idAI;
            move.effectRunjump = new[] { HitEffect, Dust, Dust };
            Set(move, "SpineChar", ctrl);
            Set(move, "circleHead", Circle(Obj("head", enemy.transform, 0, 2), 0.3f, true));
            ai.ScrMoveAI = move;
            ai.anim_char = anim;
            ai.khoangcach = 2;
            ai.HP = idAI == 0 ? 30 : 45;
            ai.bulletPref = new GameObject[0];
            Set(ai, "idAI", idAI);
            Set(ai, "dameAI", idAI == 0 ? 5f : 8f);
            Set(ai, "expAI", idAI == 0 ? 20 : 30);
            Set(ai, "Moveai", move);
            Set(ai, "SpineChar", ctrl);
            Set(ai, "effectdame", HitEffect);
            Set(ai, "effecColor", new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) });
            return enemy;
        });
    }

    /// <summary>The bullet for each gun index: flame (3) burns, the others fly straight.</summary>
    public static GameObject Bullet(int gun)
    {
        return Make("Bullet" + gun, () =>
        {
            var b = new GameObject("Bullet" + gun);
            Body(b, RigidbodyType2D.Dynamic, 0);
            Circle(b, 0.15f, true);
            if (gun == 3)
            {
                var fire = b.AddComponent<scrpit_danFire>();
                fire.speed = 12;
                Set(fire, "effectbullet", HitEffect);
            }
            else
            {
                var shot = b.AddComponent<scrpit_viendan>();
                shot.speed = 20;
                Set(shot, "effectbullet", Impact);
            }
            return b;
        });
    }

    public static GameObject TurretBullet
    {
        get
        {
            return Make("TurretBullet", () =>
            {
                var b = new GameObject("TurretBullet");
                Body(b, RigidbodyType2D.Kinematic, 0);
                Circle(b, 0.15f, true);
                b.AddComponent<danPlay>().speed = 10;
                return b;
            });
        }
    }

    public static GameObject Coin
    {
        get
        {
            return Make("Coin", () =>
            {
                var c = new GameObject("Coin") { tag = "box_coin" };
                var body = Body(c);
                Circle(c, 0.3f, false);
                var mesh = c.AddComponent<TextMesh>();
                c.AddComponent<MeshRenderer>();
                var text = c.AddComponent<Scrpit_Text>();
                text.objText = body;
                text.txtMesh = mesh;
                return c;
            });
        }
    }

    public static GameObject DamageText
    {
        get
        {
            return Make("DamageText", () =>
            {
                var t = new GameObject("textDame");
                var mesh = t.AddComponent<TextMesh>();
                t.AddComponent<MeshRenderer>();
                t.AddComponent<Scrpit_TextHp>().txtMesh = mesh;
                return t;
            });
        }
    }

    public static GameObject Explosion
    {
        get
        {
            return Make("Explosion", () =>
            {
                var e = new GameObject("explosion");
                Body(e, RigidbodyType2D.Kinematic, 0);
                Circle(e, 3, true);
                e.AddComponent<scrpit_TNTTrigger>();
                e.AddComponent<scrpit_poolBullet>().timeoff = 0.5f;
                return e;
            });
        }
    }

    /// <summary>The bomb power-up: a body that drops, its blast (child 0) and the bomb (child 1).</summary>
    public static GameObject Bomb
    {
        get
        {
            return Make("Bomb", () =>
            {
                var root = new GameObject("Bomb");
                Body(root);
                Box(root, 0.5f, 0.5f);
                var pool = root.AddComponent<RePoolObject>();
                Obj("blast", root.transform, 0, 0, false);
                var bomb = Obj("bomb", root.transform);
                Circle(bomb, 0.6f, true);
                var boom = bomb.AddComponent<scrpit_Boom>();
                boom.obj = pool;
                boom.explosion = Make("BombBlast", () => Effect("BombBlast", true));
                return root;
            });
        }
    }
}
