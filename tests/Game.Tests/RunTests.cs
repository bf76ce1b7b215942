/*
 * Plays endless runs through the host to check the hero and the world around it: ground built
 * ahead, tile pooling, keys and touches, rope attacks, pickups, drops and equipment. Most tests
 * start with Play.Run, often followed by Calm. They then use Spawn to place tiles, enemies or
 * pickups near the hero and advance frames with wait, key and touch commands. Body finds the
 * Player object again on each read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    static Rigidbody2D Body => Play.Player.GetComponent<Rigidbody2D>();

    [Fact]
    public void TheHeroRunsOnOverGroundBuiltAhead_ScoringDistance_WithCoinsOverGapsAndTheCameraFollowing()
    {
        using var play = Play.Run();
        var overseer = PrimaryOverseer.instance;
        var builder = Play.Get<EnvironmentBuilder>();
        var camera = Play.Get<CameraFollow>().transform;
        // After 3 seconds the hero is expected to be 15 to 30 units along and near ground height.
        // The score should be 10 per unit run plus kill points, to 2 decimals, shown rounded to a
        // whole number.
        string screen = play.Do("wait 3");
        Assert.InRange(Play.Player.transform.position.x, 15, 30);
        Assert.InRange(Play.Player.transform.position.y, -0.1f, 3);
        Assert.Equal(overseer.distanceRan * 10 + overseer.killPoints, overseer.score, 2);
        Assert.Contains("Score: " + overseer.score.ToString("0"), screen);
        Assert.Contains("Time: 0:03", screen);
        // Ground must already be built past the tracker.
        Assert.True(builder.lastSpawnX > builder.trackerPosition.position.x);
        var tiles = Engine.Components<WorldTile>().Select(t => t.transform.position.x).ToList();
        var coins = Engine.Components<CreditPickup>().Where(c => c.transform.parent == builder.environmentTransform).ToList();
        Assert.NotEmpty(coins);
        // No coin in the environment may sit more than 0.01 and less than 11.99 units to the right
        // of any tile's x. So coins lie only over gaps or at tile edges.
        Assert.All(coins, c => Assert.DoesNotContain(tiles, x => c.transform.position.x > x + 0.01f && c.transform.position.x < x + 11.99f));
        var seen = new List<float>();
        for (int i = 0; i < 20; i++)
        {
            // Holding A slows the hero, yet the camera's x must never go back and must end further
            // right than it started.
            play.Do("key A 0.1");
            seen.Add(camera.position.x);
        }
        Assert.Equal(seen.OrderBy(x => x), seen);
        Assert.True(seen.Last() > seen.First());
    }

    [Fact]
    public void EachPooledTileIsDrawnOnceACycle_AndTheSpecialBlockJoinsOnceAfterItsDelay()
    {
        using var play = Play.Run();
        var builder = Play.Get<EnvironmentBuilder>();
        // Pushing lastSpawnX far ahead and emptying the pool stops the builder's own spawning.
        // Only the six SpawnTile calls below then make tiles, at x -100 to -600. Their sorted
        // names show that the six draws used each of the six pooled entries once: two enemy, two
        // flat, one pickup and one platform.
        builder.lastSpawnX = 1e6f;
        builder.spawningPool.Clear();
        var drawn = Enumerable.Range(0, 6).Select(i =>
        {
            builder.SpawnTile(new Vector2(-100 * (i + 1), -50));
            return Engine.Components<WorldTile>().Last().name;
        }).ToList();
        Assert.Equal(new[] { "Enemy tile(Clone)", "Enemy tile(Clone)", "Flat tile(Clone)", "Flat tile(Clone)", "Pickup tile(Clone)", "Platform tile(Clone)" }, drawn.OrderBy(n => n));
        // With spawnDelay 0.5 after Reset, the special block must be absent at 0.4 seconds,
        // present once at 0.6, and still present only once a second later.
        TileSpawnInfo special = builder.specialBlocks[0];
        special.spawnDelay = 0.5f;
        special.Reset();
        play.Do("wait 0.4");
        Assert.DoesNotContain(special, builder.spawningPool);
        play.Do("wait 0.2");
        Assert.Single(builder.spawningPool, special);
        play.Do("wait 1");
        Assert.Single(builder.spawningPool, special);
    }

    [Fact]
    public void KeysJumpDropAndPush_AndTouchesThrowTheTwoRopesInTurn()
    {
        using var play = Play.Run().Calm();
        play.Do("wait 1");
        // Traced: W sets vertical speed to 7. An immediate second W does not. A W 0.5 seconds
        // later does again, the next one 0.5 seconds after that does not, and one after 2 more
        // seconds does.
        play.Do("key W");
        Assert.Equal(7, Body.velocity.y, 2);
        play.Do("key W");
        Assert.True(Body.velocity.y < 7);
        play.Do("wait 0.5", "key W");
        Assert.Equal(7, Body.velocity.y, 2);
        play.Do("wait 0.5", "key W");
        Assert.True(Body.velocity.y < 7);
        play.Do("wait 2", "key W");
        Assert.Equal(7, Body.velocity.y, 2);

        play.Do("wait 2");
        float x = Play.Player.transform.position.x;
        // A platform tile is placed 3 units behind the hero, and the hero is lifted to y 2.1 to
        // land on it. S then drops the hero through, with its collider a trigger for a while and
        // solid again 0.2 seconds later.
        Spawn.Tile(1, x - 3);
        Play.Player.transform.position = new Vector3(x, 2.1f);
        play.Do("wait 0.3");
        Assert.True(Play.Get<GroundChecker>("Feet").onPlatform);
        play.Do("key S", "wait 0.3");
        Assert.True(Play.Player.transform.position.y < 1);
        Assert.True(Play.Player.GetComponent<BoxCollider2D>().isTrigger);
        play.Do("wait 0.2");
        Assert.False(Play.Player.GetComponent<BoxCollider2D>().isTrigger);

        play.Do("wait 1");
        float cruising = Body.velocity.x;
        // Holding D for a second is expected to push the speed more than 0.5 above cruising, and
        // holding A to bring it more than 0.5 below.
        play.Do("key D 1");
        Assert.True(Body.velocity.x > cruising + 0.5f);
        play.Do("key A 1");
        Assert.True(Body.velocity.x < cruising - 0.5f);

        var energy = Play.Get<UnitResource>();
        var ropes = new[] { Play.Get<Ability>("Rope 1"), Play.Get<Ability>("Rope 2") };
        // After one touch, energy reads 40 and the second rope cannot be used but the first can.
        // After another touch, energy reads 30, which matches the ropes being thrown in turn.
        play.Do("touch 0 0");
        Assert.Equal(40, energy.amount, 0);
        Assert.False(ropes[1].Use());
        Assert.True(ropes[0].Use());
        play.Do("touch 0 0");
        Assert.Equal(30, energy.amount, 0);
    }

    [Fact]
    public void RopesStrikeEnemiesForTheRopesDamage_TheDeadDropItemsAndGo_AndEnemiesInRangeHitBack()
    {
        using var play = Play.Run().Calm();
        play.Do("wait 1");
        var hero = Play.Player.GetComponent<BasicUnit>();
        // An enemy one unit ahead is expected to leap up and forward and hit back once, taking the
        // hero from 50 to 40 hp with no second hit within 0.5 seconds. The bar's fill images read
        // 1 and 0.6, rounded to two places.
        BasicUnit attacker = Spawn.Enemy(hero.transform.position.x + 1);
        play.Do("wait 0.1");
        Assert.Equal(40, hero.hp);
        Assert.True(attacker.GetComponent<Rigidbody2D>().velocity.x > 0 && attacker.GetComponent<Rigidbody2D>().velocity.y > 0);
        play.Do("wait 0.5");
        Assert.Equal(40, hero.hp);
        var bar = Play.Get<ObjectBarDisplay>("HP bar").GetComponentsInChildren<TargetImage>().Select(t => t.target.fillAmount);
        Assert.Equal(new[] { 1, 0.6f }, bar.Select(f => (float)System.Math.Round(f, 2)));
        // A touch at an enemy 12 units ahead leaves it at 10 hp. With only 5 energy, a touch does
        // nothing. With 50 energy, the next touch kills it.
        BasicUnit enemy = Spawn.Enemy(hero.transform.position.x + 12);
        play.Touch(enemy);
        Assert.Equal(10, enemy.hp);
        Play.Get<UnitResource>().amount = 5;
        play.Do("wait 0.4");
        play.Touch(enemy);
        Assert.Equal(10, enemy.hp);
        Play.Get<UnitResource>().amount = 50;
        play.Touch(enemy);
        Assert.True(enemy.isDead);
        // The kill counts once and adds 50 kill points. Three pickups land at the enemy's x, and
        // 0.6 seconds later the enemy is gone and a Shockwave copy exists.
        Assert.Equal(1, PrimaryOverseer.instance.kills);
        Assert.Equal(50, PrimaryOverseer.instance.killPoints);
        Assert.Equal(3, Engine.Components<Collider2D>().Count(c => c.isTrigger && c.name.Contains("pickup(Clone)") && (c.transform.position - enemy.transform.position).x == 0));
        play.Do("wait 0.6");
        Assert.True(enemy == null);
        Assert.Contains(Engine.Components<Shockwave>(), s => s.name == "Shockwave(Clone)");
    }

    [Fact]
    public void PickupsAreTakenOnlyByTheHerosSide_HealthNotPastMaxNorWhenInvulnerable_AndEnergyRegenerates()
    {
        using var play = Play.Run().Calm();
        play.Do("wait 1");
        var hero = Play.Player.GetComponent<BasicUnit>();
        var energy = Play.Get<UnitResource>();
        Vector3 ahead = hero.transform.position + new Vector3(1, 0);
        // A credit pickup one unit ahead is taken within 0.2 seconds for 10 credits. Its floating
        // +10 rises and is gone a second later.
        Spawn.Pickup(0, ahead);
        string screen = play.Do("wait 0.2");
        Assert.Equal(10, PrimaryOverseer.instance.credits);
        Assert.Contains("Floating text(Clone): +10", screen);
        Assert.Contains("Credits: 10", screen);
        float rise = Play.Get<MessageRemover>().transform.position.y;
        play.Do("wait 0.2");
        Assert.True(Play.Get<MessageRemover>().transform.position.y > rise);
        Assert.DoesNotContain("Floating text", play.Do("wait 1"));

        // With hp at 40 and the hero invulnerable, a health pickup is neither used nor removed.
        // Once the hero is vulnerable again, another pickup raises hp to 50.
        hero.hp = 40;
        hero.isInvulnerable = true;
        GameObject health = Spawn.Pickup(1, hero.transform.position + new Vector3(1, 0));
        play.Do("wait 0.2");
        Assert.Equal(40, hero.hp);
        Assert.True(health != null);
        hero.isInvulnerable = false;
        Spawn.Pickup(1, hero.transform.position + new Vector3(1, 0));
        play.Do("wait 0.2");
        Assert.Equal(50, hero.hp);

        // A credit pickup placed on an enemy 40 units away stays in place, since only the hero's
        // side may take pickups.
        BasicUnit enemy = Spawn.Enemy(hero.transform.position.x + 40);
        GameObject credit = Spawn.Pickup(0, enemy.transform.position);
        play.Do("wait 0.1");
        Assert.True(credit != null);

        // Starting from 10 energy, the pickup and regeneration give 30 to 31.1 after 0.2 seconds
        // and 35 to 36.1 a second later, about 5 a second. Five seconds after that, energy is at
        // the full 50.
        energy.amount = 10;
        Spawn.Pickup(2, hero.transform.position + new Vector3(1, 0));
        play.Do("wait 0.2");
        Assert.InRange(energy.amount, 30, 31.1f);
        play.Do("wait 1");
        Assert.InRange(energy.amount, 35, 36.1f);
        play.Do("wait 5");
        Assert.Equal(50, energy.amount);
    }

    [Fact]
    public void DropsRollEachEntryOrPickOneByWeight()
    {
        using var play = Play.Run();
        BasicUnit enemy = Spawn.Enemy(Play.Player.transform.position.x + 30);
        var drops = enemy.GetComponent<DropItemOnDeath>();
        // With the first entry's chance at 0 and dropCount 2, each remaining entry is expected to
        // drop twice. That gives two energy and two health pickups among the unparented copies.
        drops.droppableItems[0].chance = 0;
        drops.dropCount = 2;
        play.Do("wait 0.02");
        enemy.Die();
        Assert.Equal(new[] { "Energy pickup(Clone)", "Energy pickup(Clone)", "Health pickup(Clone)", "Health pickup(Clone)" },
            Engine.Components<Collider2D>().Where(c => c.name.EndsWith("pickup(Clone)") && c.transform.parent == null).Select(c => c.name).OrderBy(n => n));

        BasicUnit second = Spawn.Enemy(Play.Player.transform.position.x + 30);
        var weighted = second.GetComponent<DropItemOnDeath>();
        // With allDrop off, three weighted picks are made, where health has weight 100 and the
        // first entry 0. They are expected to give three health pickups, and no energy pickup
        // joins the two from the first enemy.
        weighted.allDrop = false;
        weighted.dropCount = 3;
        weighted.droppableItems[0].chance = 0;
        weighted.droppableItems[1].chance = 100;
        play.Do("wait 0.02");
        int before = Engine.Components<HealthPickup>().Count();
        second.Die();
        Assert.Equal(before + 3, Engine.Components<HealthPickup>().Count());
        Assert.Equal(2, Engine.Components<ResourcePickup>().Count(p => p.transform.parent == null));
    }

    [Fact]
    public void TheEquippedArmourSetsMaxHpByLevel_AndTheEquippedRopeSetsColourAndDamage()
    {
        // Saved armour level 3 for dead2 is expected to give 130 max hp. Red rope damage level 5
        // is expected to give 25 damage and a red line on every rope, and the hp bar then holds
        // six fill images.
        using var play = Play.Run("Endless", "armor", "dead2", "dead2hp", "3", "weapon", "redrope", "redropedmg", "5");
        var hero = Play.Player.GetComponent<BasicUnit>();
        Assert.Equal(130, hero.maxHp);
        Assert.Equal(130, hero.hp);
        Assert.All(Play.Player.GetComponentsInChildren<RopeAction>(), r => Assert.Equal(25, r.damage.damage));
        Assert.All(Play.Player.GetComponentsInChildren<LineRenderer>(), l => Assert.Equal(Color.red, l.startColor));
        Assert.Equal(6, Play.Get<ObjectBarDisplay>("HP bar").GetComponentsInChildren<TargetImage>().Length);
        BasicUnit enemy = Spawn.Enemy(hero.transform.position.x + 12);
        play.Touch(enemy);
        // With 25 damage, a single touch kills a fresh enemy, where the default rope earlier left
        // 10 hp.
        Assert.True(enemy.isDead);
    }
}
