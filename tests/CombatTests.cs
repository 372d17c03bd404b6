/*
 * Plays the game through command scripts and checks fighting: melee and ranged hits, blocking,
 * death, looting a kill, creature movement, spawning and timed effects. Each test hands its body
 * to Game.Run, which loads a fresh copy of the assembly so static game state starts anew. The body
 * calls Game.Play first to build the scene, and only then Game.Do. Effects show as children named
 * effect_N(Clone) under a character's m8 transform.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// If Find gives null, the GetComponent call on it throws, so the test fails at once.
    /// </summary>
    static characterWalking Char(string name) { return GameObject.Find(name).GetComponent<characterWalking>(); }

    /// <summary>The bear near the start, slowed so that its blows don't cut short the player's own.</summary>
    public static characterWalking CalmBear()
    {
        var bear = Char("bear");
        bear.statistics.attackTicks = 1000;
        return bear;
    }

    static System.Collections.Generic.List<characterWalking> Characters()
    {
        // Only root objects count, since Engine.roots holds parentless non-prefab objects. Entries
        // that test false or are switched off are skipped, then those without a characterWalking.
        return Engine.roots.Where(g => g && g.activeSelf).Select(g => g.GetComponent<characterWalking>()).Where(c => c != null).ToList();
    }

    /// <summary>
    /// Transform.Find skips destroyed children, so a destroyed effect reads as gone even while it
    /// is still listed.
    /// </summary>
    static bool HasEffect(characterWalking c, int n) { return c.m8.transform.Find("effect_" + n + "(Clone)") != null; }

    /// <summary>Double taps the player's slot that holds the item, through the inventory screen.</summary>
    internal static void UseFromInventory(int id)
    {
        inventory inv = GameObject.Find("me").GetComponent<inventory>();
        int row = -1, col = -1;
        // The loop has no break, so with the id in several slots the last one in row-major order
        // is used; with none, row and col stay -1.
        for (int i = 0; i < 6; i++) for (int j = 0; j < 3; j++) if (inv.slots[i, j].held.id == id) { row = i; col = j; }
        Game.Do("button hud/inventoryButton Change\nbutton canvas/eqLeft setActive true\nbutton me setMode 0\nframes 3");
        Game.Do("at canvas/eqLeft/main/row " + row + "/slot " + col + "\ntap\ntap\nframes 3");
        Game.Do("button hud/inventoryButton Change\nbutton me setMode 1\nframes 1");
    }

    [Fact]
    public void ModesAndTheirIcons()
    {
        Game.Run(() =>
        {
            // Mode index 2 is Mode.interact, and only the HUD icon carrying that index shows.
            Game.Play("frames 20\nbutton me setMode 2\nframes 1");
            Assert.Equal(characterWalking.Mode.interact, Game.Player.mode);
            Assert.True(GameObject.Find("hud/modeIcon_2").GetComponent<Image>().enabled);
            Assert.False(GameObject.Find("hud/modeIcon_1").GetComponent<Image>().enabled);
        });
    }

    [Fact]
    public void MeleeHitsAnAdjacentMobAndMissesOutOfRange()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            var bear = CalmBear();
            Game.Do("frames 40\nat chick\ntap\nframes 30");
            Assert.Equal(Char("chick").statistics.maxHP, Char("chick").statistics.HP);
            var sword = (weapon)Game.Player.selectedWeapon.held;
            sword.enchant = new iceAura(3);
            float before = bear.statistics.HP;
            Game.Do("at bear\ntap\nframes 30");
            // Armor scales damage as dmg·100/(100 + armor): a sword of 10 against armor 25 gives
            // 10·100/125 = 8. The label shows the truncated value, so 8.7 dealt reads -8.
            float dealt = sword.dmg * 100 / (100 + bear.statistics.armor);
            // What it regenerates since the hit is all that may differ.
            Assert.InRange(before - bear.statistics.HP, dealt - 0.5f, dealt);
            Assert.Contains(bear.transform.Cast<Transform>(), t => t.GetComponent<TextMesh>() != null && t.GetComponent<TextMesh>().text == "-" + (int)dealt);
            Assert.True(HasEffect(bear, 2));
        });
    }

    [Fact]
    public void ABlockedCutStunsTheAttacker()
    {
        Game.Run(() =>
        {
            Game.Play("frames 60\nbutton me block");
            var bear = Char("bear");
            // From the north, so the defender turns to face +z.
            terrainMaker.setEntity(bear.characterX, bear.characterZ, null);
            bear.characterX = bear.pcX = Scene.StartX;
            bear.characterZ = bear.pcZ = Scene.StartZ + 1;
            bear.setAttack(Game.Player.gameObject);
            Game.Do("frames 25");
            Assert.Equal(Game.Player.statistics.maxHP, Game.Player.statistics.HP);
            // Blocked: HP is untouched, the player's m8 is at y 270 to one decimal, effect 1 is on
            // the bear and effect 0 on the player.
            Assert.Equal(270, Game.Player.m8.transform.rotation.eulerAngles.y, 1);
            Assert.True(HasEffect(bear, 1));
            Assert.True(HasEffect(Game.Player, 0));
            Game.Do("frames 40");
            Assert.False(HasEffect(bear, 1));
        });
    }

    [Fact]
    public void TheWandShootsAHomingProjectileThatIgnites()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            var bear = CalmBear();
            Game.Do("frames 40");
            UseFromInventory(4);
            Assert.Equal(characterWalking.weaponType.ranged, Game.Player.wType);
            float hp = bear.statistics.HP;
            Game.Do("at bear\ntap\nframes 40");
            // A shot costs one MP and must hurt the bear and leave effect 3. HP must keep falling
            // over the next 61 frames with no further tap.
            Assert.Equal(Game.Player.statistics.maxMP - 1, Game.Player.statistics.MP, 3);
            Assert.True(bear.statistics.HP < hp);
            Assert.True(HasEffect(bear, 3));
            hp = bear.statistics.HP;
            Game.Do("frames 61");
            Assert.True(bear.statistics.HP < hp);

            // A target removed in flight ends the projectile.
            Game.Do("at bear\ntap");
            // Runs single frames, at most 30, until a homing projectile exists; a missing object
            // tests false.
            for (int i = 0; i < 30 && !GameObject.Find("homing(Clone)"); i++) Game.Do("frames 1");
            // Sent far off with isMoving cleared, the bear is expected to be removed within five
            // frames, and its projectile with it.
            bear.transform.position = new Vector3(5000, 0, 5000);
            bear.isMoving = 0;
            Game.Do("frames 5");
            Assert.False(GameObject.Find("bear"));
            Assert.False(GameObject.Find("homing(Clone)"));
            // Err has held standard error since Game.Play, so any error text fails the test.
            Assert.Equal("", Game.Err.ToString());
        });
    }

    [Fact]
    public void AKilledMobBecomesAContainerAndPaysItsBountyOnce()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            var bear = CalmBear();
            Game.Do("frames 40");
            // With 90 XP, the one-HP kill crosses level 1: 90 + 30 bounty − 100 = 20 left. XP is
            // still 20 fifty frames on, so the bounty is paid once.
            bear.statistics.HP = 1;
            Game.Player.statistics.XP = 90;
            Game.Do("at bear\ntap\nframes 50");
            Assert.Equal("container", bear.tag);
            Assert.Equal(1, Game.Player.baseStatistics.level);
            Assert.Equal(90 + 30 - 100, Game.Player.statistics.XP);
            Assert.Equal("<color=lime>You are now level 1.</color>", GameObject.Find("canvas/messanger/text").GetComponent<Text>().text);
            Game.Do("frames 50");
            Assert.Equal(20, Game.Player.statistics.XP);

            // The body's cell stays free for whoever steps onto it.
            int x = bear.characterX, z = bear.characterZ, px = Game.Player.characterX, pz = Game.Player.characterZ;
            // The key is D when the body lies at larger x, A at smaller x, else W at larger z and
            // S otherwise. This reaches the body only when the two cells are neighbours.
            Game.Do("key " + (x > px ? "D" : x < px ? "A" : z > pz ? "W" : "S") + " 1\nframes 20");
            Assert.Equal((x, z), (Game.Player.characterX, Game.Player.characterZ));
            // The entity grid must then hold the player on that cell, not the body.
            Assert.Same(Game.Player.gameObject, terrainMaker.entity(x, z));
        });
    }

    [Fact]
    public void ThePlayersDeathLocksThePause()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            Game.Player.statistics.HP = 0;
            // Neither the B key nor an explicit unpause may lift the pause once the player is
            // dead.
            Game.Do("frames 105\nkey B\nbutton globalVariables SetPaused false");
            Assert.True(globalVariables.rekt);
            Assert.True(globalVariables.paused);
        });
    }

    [Fact]
    public void CreaturesChaseWanderAndFlee()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            var sheep = Char("sheep");
            var chick = Char("chick");
            int sx = sheep.characterX, sz = sheep.characterZ;
            // The chick is placed 2 + 2 = 4 cells (Manhattan) from the start and must end farther
            // than 4 away. Meanwhile the player must be hurt and the sheep must have left its
            // cell.
            chick.characterX = Scene.StartX + 2;
            chick.characterZ = Scene.StartZ - 2;
            Game.Do("frames 200");
            Assert.True(Game.Player.statistics.HP < Game.Player.statistics.maxHP);
            Assert.NotEqual((sx, sz), (sheep.characterX, sheep.characterZ));
            Assert.True(System.Math.Abs(chick.characterX - Scene.StartX) + System.Math.Abs(chick.characterZ - Scene.StartZ) > 4);
            sheep.transform.position = new Vector3(5000, 0, 5000);
            sheep.isMoving = 0;
            Game.Do("frames 2");
            Assert.False(GameObject.Find("sheep"));
        });
    }

    [Fact]
    public void MobsSpawnOnNewGroundUpToTheCap()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            Assert.InRange(enemySpawner.mobNumber, 1, 20);
            var before = Characters();
            // New ground to the south must bring at least one clone not in the first list
            // (compared by reference). No character may stand on biome 6, and the count stays
            // within 20.
            Game.Do("key S 400");
            var now = Characters();
            Assert.Contains(now, c => c.name.EndsWith("(Clone)") && !before.Contains(c));
            Assert.All(now, c => Assert.NotEqual(6, terrainMaker.biom(c.characterX, c.characterZ)));
            Assert.InRange(enemySpawner.mobNumber, 0, 20);
        });
    }

    [Fact]
    public void EffectsApplyAndUndo()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            var p = Game.Player;
            int move = p.statistics.moveTicks, attack = p.statistics.attackTicks;
            // Effect 2 adds 10 to moveTicks, and a second call while it runs adds nothing more. By
            // 37 frames after the first call the base value is back.
            p.addEffect(2, 30, 0);
            Game.Do("frames 2");
            Assert.Equal(move + 10, p.statistics.moveTicks);
            p.addEffect(2, 30, 0);
            Game.Do("frames 25");
            Assert.Equal(move + 10, p.statistics.moveTicks);
            Game.Do("frames 10");
            Assert.Equal(move, p.statistics.moveTicks);
            // This aura sets both tick counts to 2, and both originals return within 100 frames.
            new fuckUAura(1).inflict(p.gameObject);
            Game.Do("frames 2");
            Assert.Equal(2, p.statistics.moveTicks);
            Assert.Equal(2, p.statistics.attackTicks);
            Game.Do("frames 100");
            Assert.Equal(move, p.statistics.moveTicks);
            Assert.Equal(attack, p.statistics.attackTicks);
        });
    }

    [Fact]
    public void DebugKeysAndTheCannon()
    {
        Game.Run(() =>
        {
            // U and T together leave HP and MP one below maximum. Y and X then restore MP and
            // leave the demon tagged container.
            Game.Play("frames 20\nkey U\nkey T");
            Assert.Equal(Game.Player.statistics.maxHP - 1, Game.Player.statistics.HP, 1);
            Assert.Equal(Game.Player.statistics.maxMP - 1, Game.Player.statistics.MP, 3);
            Game.Do("key Y\nkey X\nframes 15");
            Assert.Equal(Game.Player.statistics.maxMP, Game.Player.statistics.MP, 3);
            Assert.Equal("container", GameObject.Find("demon").tag);
            var bear = Char("bear");
            float hp = bear.statistics.HP;
            // Within 60 frames the cannon hurts the bear and leaves no shell(Clone) behind.
            Game.Do("key LeftShift\nframes 60");
            Assert.True(bear.statistics.HP < hp);
            Assert.False(GameObject.Find("shell(Clone)"));
        });
    }
}
