/*
 * Drives the running game through scripted input strings to check two flows end to end. One is a
 * conversation with the merchant whose answers branch and end with both characters in fight mode.
 * The other is the quest panel, whose objectives update as inventory, item use, kills and logged
 * events change. Each test wraps its steps in Game.Run and starts with Game.Play, giving the scene
 * 20 frames before any input. It then chains Game.Do calls and reads their effects back from UI
 * Text components found by hierarchy path.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TalkQuestTests
{
    /// <summary>
    /// Looks the object up by its full hierarchy path and returns its Text content, so a missing
    /// object or component throws inside the test instead of yielding a value.
    /// </summary>
    static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

    /// <summary>
    /// Prefix for a button command on the dialog's main text area; the trailing space lets a
    /// handler name such as mainClick or leftArrow be appended directly.
    /// </summary>
    const string Dialog = "button canvas/dialogUI/textArea/main ";

    [Fact]
    public void TheMerchantsDialogGraph()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20\nbutton me setMode 2\nat merchant\ntap\nframes 5");
            var merchant = GameObject.Find("merchant").GetComponent<characterWalking>();
            Assert.Equal(characterWalking.Mode.dialog, Game.Player.mode);
            Assert.Equal(characterWalking.Mode.dialog, merchant.mode);
            Assert.Equal("Merchant: Slema!", Text("canvas/dialogUI/textArea/main"));
            // mainClick moves past the greeting, and the arrows then change which answer is shown
            // in the main area before the next mainClick picks it.
            Game.Do(Dialog + "mainClick\n" + Dialog + "leftArrow");
            Assert.Equal("No slema", Text("canvas/dialogUI/textArea/main"));
            Game.Do(Dialog + "rightArrow");
            Assert.Equal("Bez odpowiedzi.", Text("canvas/dialogUI/textArea/main"));
            Game.Do(Dialog + "mainClick");
            Assert.Equal("Merchant: :c", Text("canvas/dialogUI/textArea/main"));
            // The extra frame lets the closed dialog UI go away before the find, and the refused
            // greeting leaves both characters in fight mode.
            Game.Do(Dialog + "mainClick\nframes 1");
            Assert.False(GameObject.Find("canvas/dialogUI"));
            Assert.Equal(characterWalking.Mode.fight, Game.Player.mode);
            Assert.Equal(characterWalking.Mode.fight, merchant.mode);

            // Starting the conversation again and picking the option reached with rightArrow
            // instead leads down the friendly branch, which also ends in fight mode.
            Game.Do("button me setMode 2\nat merchant\ntap\nframes 5\n" + Dialog + "mainClick\n" + Dialog + "rightArrow\n" + Dialog + "mainClick");
            Assert.Equal("Merchant: :D", Text("canvas/dialogUI/textArea/main"));
            Game.Do(Dialog + "mainClick");
            Assert.Equal("Merchant: Jestes fajny", Text("canvas/dialogUI/textArea/main"));
            Game.Do(Dialog + "mainClick");
            Assert.Equal(characterWalking.Mode.fight, Game.Player.mode);
        });
    }

    [Fact]
    public void QuestsListObjectivesAndAdvance()
    {
        Game.Run(() =>
        {
            const string panel = "canvas/characterUI/questUI/";
            Game.Play("frames 20\nbutton hud/questButton Change\nbutton me setMode 4\nframes 1");
            Assert.Equal(new[] { "Test Quest", "Getting full", "Rampage" },
                Program.Find("canvas/characterUI/questUI").transform.Cast<Transform>().Where(t => t.name == "questEntry(Clone)").Select(t => t.Find("quest").GetComponent<Text>().text));
            // #2 picks the second object with this name, so Set opens the second listed quest,
            // Getting full.
            Game.Do("button " + panel + "questEntry(Clone)#2 Set\nframes 1");
            Assert.Equal("Getting full", Text(panel + "questName"));
            // Only active objective rows are read, so objectives that are not yet shown stay out
            // of the result.
            string[] Shown() { return GameObject.Find(panel + "tasks").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<Text>().text).ToArray(); }
            Assert.Equal(new[] { "Hungry man" }, Shown());
            Game.Do("button " + panel + "tasks/objective(Clone)#5 set\nframes 1");
            Assert.Equal("Get some meat to your inventory.", Text(panel + "questLore"));

            var inv = Game.Player.GetComponent<inventory>();
            // Walks the 18 slots as a 6x3 grid, k = 7 mapping to [2, 1], and takes the first slot
            // whose held item id is 0.
            var free = Enumerable.Range(0, 18).Select(k => inv.slots[k / 3, k % 3]).First(s => s.held.id == 0);
            free.held = new item(14);
            free.count = 2;
            Game.Do("frames 1");
            // Placing the item opens a counter objective at 0/2 and marks Hungry man in lime as
            // completed.
            Assert.Equal(new[] { "Eat Meat <color=green>(0/2)</color>", "<color=lime>Hungry man </color>" }, Shown());
            // The panel is closed while the item is used twice, 15 frames apart, and reopened
            // before it is read.
            Game.Do("button hud/questButton Change");
            CombatTests.UseFromInventory(14);
            Game.Do("frames 15");
            CombatTests.UseFromInventory(14);
            Game.Do("button hud/questButton Change\nframes 1");
            Assert.Equal("<color=lime>Eat Meat <color=green>(2/2)</color> </color>", Shown()[0]);

            Game.Do("button " + panel + "questEntry(Clone)#3 Set\nframes 1");
            Assert.Equal(new[] { "First Kill <color=green>(0/1)</color>" }, Shown());
            var bear = CombatTests.CalmBear();
            bear.statistics.HP = 1;
            // With the bear at 1 HP one tap kills it, completing First Kill and opening Slayer at
            // 0/5.
            Game.Do("button me setMode 1\nframes 30\nat bear\ntap\nframes 40");
            Assert.Equal(new[] { "<color=lime>First Kill <color=green>(1/1)</color> </color>", "Slayer <color=green>(0/5)</color>" }, Shown());
            // Logging SL directly, with no kill, still moves Slayer to 1/5, so that objective
            // counts this event.
            Log.LogEvent("SL");
            Game.Do("frames 1");
            Assert.Equal("Slayer <color=green>(1/5)</color>", Shown()[1]);
        });
    }
}
