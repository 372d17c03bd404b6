/*
 * Checks the inventory screen through UI paths of the form canvas/<panel>/main/row R/slot C, where
 * eqLeft is the player's grid and eqRight a second inventory such as a body's. SlotOf finds where
 * an item id lies, and Slot turns that place into an at command that callers follow with tap, down
 * or up lines. Number reads the slot's label.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests
{
    static (int, int) SlotOf(inventory inv, int id)
    {
        // Scans row by row and the first match wins, else (-1, -1). Emptied slots hold id 0, so
        // asking for id 0 finds a free slot.
        for (int i = 0; i < 6; i++) for (int j = 0; j < 3; j++) if (inv.slots[i, j].held.id == id) return (i, j);
        return (-1, -1);
    }

    static string Slot(string panel, (int, int) s) { return "at canvas/" + panel + "/main/row " + s.Item1 + "/slot " + s.Item2; }

    static string Number(string panel, (int, int) s)
    {
        return GameObject.Find("canvas/" + panel + "/main/row " + s.Item1 + "/slot " + s.Item2 + "/number").GetComponent<Text>().text;
    }

    const string Open = "button hud/inventoryButton Change\nbutton canvas/eqLeft setActive true\nbutton me setMode 0\nframes 3";

    [Fact]
    public void SlotsUseEquipDescribeAndMove()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20\n" + Open);
            var p = Game.Player;
            var inv = p.GetComponent<inventory>();
            var potion = SlotOf(inv, 2);
            var mana = SlotOf(inv, 3);
            var sword = SlotOf(inv, ((weapon)p.selectedWeapon.held).id);
            int potions = inv.slots[potion.Item1, potion.Item2].count;
            // A stack's label shows its count, while the equipped sword's label shows a lime +2
            // and its slot uses the second background.
            Assert.Equal(potions.ToString(), Number("eqLeft", potion));
            Assert.Equal("<color=lime>+2</color>", Number("eqLeft", sword));
            Assert.Same(globalVariables.slotBackgrounds[1], GameObject.Find("canvas/eqLeft/main/row " + sword.Item1 + "/slot " + sword.Item2).GetComponent<Image>().sprite);

            // HP 50 and MP 0 let the double taps on both potions show a refill to maximum, using
            // up one health potion.
            p.statistics.HP = 50;
            p.statistics.MP = 0;
            Game.Do(Slot("eqLeft", potion) + "\ntap\ntap\nframes 3\n" + Slot("eqLeft", mana) + "\ntap\ntap\nframes 3");
            Assert.Equal(p.statistics.maxHP, p.statistics.HP, 1);
            Assert.Equal(p.statistics.maxMP, p.statistics.MP, 1);
            Assert.Equal((potions - 1).ToString(), Number("eqLeft", potion));

            var wand = SlotOf(inv, 4);
            Game.Do(Slot("eqLeft", wand) + "\ntap\ntap\nframes 3");
            Assert.Equal(characterWalking.weaponType.ranged, p.wType);
            Game.Do(Slot("eqLeft", sword) + "\ntap\ntap\nframes 3");
            Assert.Equal(characterWalking.weaponType.melee, p.wType);
            // selectedWeapon must be the sword's very slot object, not a copy.
            Assert.Same(inv.slots[sword.Item1, sword.Item2], p.selectedWeapon);

            Game.Do("frames 15\n" + Slot("eqLeft", potion) + "\ntap\nframes 15");
            var desc = GameObject.Find("canvas/descBox/descText").GetComponent<Text>();
            // A single tap shows the name, the price to two decimals and the effect in lime; 100
            // frames later the text is empty.
            Assert.Equal("health potion\nPrice: 25.00\n<color=lime>+100HP</color>", desc.text);
            Game.Do("frames 100");
            Assert.Equal("", desc.text);

            // Held, the stack goes to the hand; released over the mana potions, the two swap.
            Game.Do(Slot("eqLeft", potion) + "\ndown\nframes 15\n" + Slot("eqLeft", mana) + "\nframes 2\nup\nframes 3");
            // Ids 2 and 3 trade places, and the health potion count moves with its potion.
            Assert.Equal(3, inv.slots[potion.Item1, potion.Item2].held.id);
            Assert.Equal(2, inv.slots[mana.Item1, mana.Item2].held.id);
            Assert.Equal(potions - 1, inv.slots[mana.Item1, mana.Item2].count);
        });
    }

    [Fact]
    public void ABodyIsLootedBesideThePlayersInventory()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            var bear = CombatTests.CalmBear();
            Game.Do("frames 40");
            bear.statistics.HP = 1;
            Game.Do("at bear\ntap\nframes 40\nbutton me setMode 2\nat bear\ntap\nframes 3");
            // Killing the one-HP bear and tapping it in mode 2 opens both panels, with eqRight on
            // the bear's own inventory.
            Assert.Equal(characterWalking.Mode.inventory, Game.Player.mode);
            Assert.True(GameObject.Find("canvas/eqRight"));
            Assert.True(GameObject.Find("canvas/eqLeft"));
            var loot = bear.GetComponent<inventory>();
            Assert.Same(loot, GameObject.Find("canvas/eqRight").GetComponent<vInvenory>().inv);
            var skin = SlotOf(loot, 12);
            var mine = Game.Player.GetComponent<inventory>();
            var empty = SlotOf(mine, 0);
            Game.Do(Slot("eqRight", skin) + "\ndown\nframes 15\n" + Slot("eqLeft", empty) + "\nframes 2\nup\nframes 3");
            // Item 12 moves to the player's free slot and leaves id 0 behind in the body's slot.
            Assert.Equal(12, mine.slots[empty.Item1, empty.Item2].held.id);
            Assert.Equal(0, loot.slots[skin.Item1, skin.Item2].held.id);
        });
    }

    [Fact]
    public void WeaponsOfHumansAndDemons()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20\nkey W 10\nframes 3");
            var sword = (weapon)Game.Player.selectedWeapon.held;
            Assert.Equal(2, sword.tier);
            Assert.Matches("^[A-Z][a-z]+ [a-z]+  <color=lime>\\+2</color>$", sword.name);
            // Damage is the type modifier × the material modifier × 1.1 to the power of the tier:
            // for tier 2, 1.1² = 1.21.
            Assert.Equal(weaponCreator.weapons[sword.id].dmgModifier * sword.material.dmgModifier * Mathf.Pow(1.1f, 2), sword.dmg, 3);
            Assert.StartsWith(sword.name + "\nDamage: ", sword.description());
            var model = GameObject.Find("me/m8/weapon3D/material").GetComponent<MeshRenderer>();
            // The 3D weapon under m8 takes the material's colour.
            Assert.Equal(sword.material.color, model.material.color);

            Game.Do("key X\nframes 15\n" + Open);
            var demon = GameObject.Find("demon").GetComponent<characterWalking>();
            var axe = (weapon)demon.selectedWeapon.held;
            Assert.Equal(6, axe.tier);
            // The demon's axe is tier 6, and its name carries " of flames" and a lime +6.
            Assert.Contains(" of flames <color=lime>+6</color>", axe.name);
            // Its body opened beside the player's inventory, as a tap in interact mode does.
            var er = Program.Find("canvas/eqRight");
            er.SetActive(true);
            er.GetComponent<vInvenory>().inv = demon.GetComponent<inventory>();
            er.GetComponent<vInvenory>().isActive = true;
            Game.Do("frames 3");
            var at = SlotOf(demon.GetComponent<inventory>(), axe.id);
            // In the body's grid, the axe's weapon_displayer shows the material colour, an active
            // aura with gtck 11 and a +6 label.
            var layers = er.transform.Find("main/row " + at.Item1 + "/slot " + at.Item2 + "/weapon_displayer");
            Assert.Equal(axe.material.color, layers.Find("material").GetComponent<Image>().color);
            Assert.True(layers.Find("aura").gameObject.activeSelf);
            Assert.Equal(11, layers.Find("aura").GetComponent<gradientPulse>().gtck);
            Assert.Equal("<color=lime>+6</color>", Number("eqRight", at));
        });
    }
}
