/*
 * Checks world loading, walking, chunk streaming, roofs and the camera in the running game, plus
 * standalone rules for chunk randomness, stat scaling and objective states. The game tests script
 * input through Game.Play and Game.Do inside Game.Run and inspect terrainMaker's static
 * dictionaries. In them loadedBlocks is keyed as x*1000+z and chunks as a*10000+b. Tests that
 * build objects outside a loaded scene first set the static fields those objects read.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    static GameObject Roof(int x, int z)
    {
        // Returns the roof child of the loaded block at (x, z), so (40, 42) uses key 40042; it
        // throws if that block is not loaded or has no roof.
        return terrainMaker.loadedBlocks[x * 1000 + z].transform.Cast<Transform>().First(t => t.gameObject.name == "roof(Clone)").gameObject;
    }

    [Fact]
    public void StartLoadsTheWorld()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            // After start all 16 chunks exist with built at -1, and each has been written as a .cq
            // file under a folder named with the same number RuleTests passes to its chunk.
            Assert.Equal(16, terrainMaker.chunks.Count);
            Assert.All(terrainMaker.chunks.Values, c => Assert.Equal(-1, c.built));
            string saves = Path.Combine(Application.persistentDataPath, "WorldSaves", "1420420421");
            Assert.Equal(16, Directory.GetFiles(saves, "*.cq").Length);
            // 41*41 = 1681 non-null blocks form the loaded window.
            Assert.Equal(41 * 41, terrainMaker.loadedBlocks.Values.Count(b => b != null));
            // Pixel (260, 230) of texture t2 must hold the palette entry picked for world cell
            // (10, -20).
            Assert.Equal(mainTerrain.colors2[terrainMaker.color(10, -20)], mainTerrain.t2.GetPixel(260, 230));
            Assert.False(GameObject.Find("canvas/loadingScreen"));
            Assert.False(globalVariables.paused);
            // An empty Game.Err means nothing was written there while loading.
            Assert.Equal("", Game.Err.ToString());
        });
    }

    [Fact]
    public void KeysWalkCellByCellAndWallsStop()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20\nkey W 10");
            // Ten frames of W move the player exactly one cell forward.
            Assert.Equal(Scene.StartZ + 1, Game.Player.characterZ);
            Game.Do("key W 200");
            // Through the house's door, then stopped by its back wall.
            Assert.Equal(43, Game.Player.characterZ);
            Assert.Equal(Scene.StartX, Game.Player.characterX);
            // Walking north also loads the block 20 cells beyond the stop, key 40*1000+63 = 40063.
            Assert.True(terrainMaker.loadedBlocks.ContainsKey(40 * 1000 + 43 + 20));
        });
    }

    [Fact]
    public void NearingTheWindowEdgeQueuesAndBuildsAChunkRow()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20\nkey W 10\nkey D 300\nframes 150");
            // Holding D carries the player past x 64, which moves the chunk origin to -1 on x but
            // creates no chunk at -2.
            Assert.True(Game.Player.characterX > 64);
            Assert.Equal(-1, characterWalking.tr.chunkX);
            Assert.False(terrainMaker.chunks.ContainsKey(-2 * 10000 + 0));
            // The new row is built one step at a time, in the order it was queued.
            Assert.Equal(-1, terrainMaker.chunks[2 * 10000 - 2].built);
            Assert.Equal(0, terrainMaker.chunks[2 * 10000 + 1].built);
            Assert.Equal("", Game.Err.ToString());
        });
    }

    [Fact]
    public void PointerWalksIntoAHouseAndHidesItsRoof()
    {
        Game.Run(() =>
        {
            // Holding the pointer down at screen point (400, 500) for 35 frames walks the player
            // to cell z 41.
            Game.Play("frames 20\nmouse 400 500\ndown\nframes 35\nup\nframes 10");
            Assert.Equal(41, Game.Player.characterZ);
            // Inside the house at (40, 42) its roof is hidden, while the roof at (43, 42) stays
            // shown.
            Assert.False(Roof(40, 42).activeSelf);
            Assert.True(Roof(43, 42).activeSelf);
        });
    }

    [Fact]
    public void CameraAndLevels()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20\nkey Q 30");
            // Thirty frames of Q turn the camera to roughly 15 degrees about y.
            Assert.InRange(GameObject.Find("cam").transform.rotation.eulerAngles.y, 14, 17);
            Game.Do("mouse 400 500\ndown\nframes 35\nup\nframes 10\nkey UpArrow 1");
            // UpArrow raises the player to level 1, where the roof shows again, and DownArrow
            // hides it once more.
            Assert.Equal(1, Game.Player.characterH);
            Assert.True(Roof(40, 42).activeSelf);
            Game.Do("key DownArrow 1");
            Assert.False(Roof(40, 42).activeSelf);
        });
    }
}

public class RuleTests
{
    [Fact]
    public void RandomrangeIsTheSameOnEveryCallAndStaysInRange()
    {
        // A chunk built outside the game needs terrainMaker.influence set before Randomrange is
        // called.
        terrainMaker.influence = new float[6];
        var c = new chunk(1, -1, 1420420421);
        float a = c.Randomrange(5, 7, 0, 10, 2345);
        Assert.Equal(a, c.Randomrange(5, 7, 0, 10, 2345));
        Assert.InRange(a, 0, 10);
        Assert.Equal(5, c.Randomrange(3, 3, 7, 3, 1));
    }
}

public class ObjectiveRuleTests
{
    static GameObject Click() { return new GameObject("objective", typeof(RectTransform), typeof(UnityEngine.UI.Text)); }

    [Fact]
    public void StatsKeepTheirShareOfANewMaximum()
    {
        var s = new characterWalking.CurrentStatistics();
        s.maxHP = 80;
        // Setting maxHP on fresh stats fills HP to it; later HP keeps its share, so 20 of 80 is
        // 25% and 160 then gives 40.
        Assert.Equal(80, s.HP);
        s.HP = 20;
        s.maxHP = 160;
        Assert.Equal(40, s.HP, 3);
    }

    [Fact]
    public void TasksFailBeforeTheyFinishAndStayDone()
    {
        Game.Run(() =>
        {
            // A Quest built outside the scene needs questHandler's static parents and text targets
            // to exist first.
            questHandler.taskListParent = new GameObject("tasks", typeof(RectTransform));
            questHandler.questUIParent = new GameObject("quests", typeof(RectTransform));
            questHandler.questName = questHandler.questLore = Click();
            var questUI = new GameObject("quest", typeof(RectTransform));
            new GameObject("quest", typeof(RectTransform), typeof(UnityEngine.UI.Text)).transform.SetParent(questUI.transform);
            var q = new Quest(questUI, "q");
            // Task 1 is given the event names F and W, and task 2 is given W and joined after task
            // 1 by addEdge.
            var both = new EventTask(Click(), q, 1, "both", "", "F", "W");
            var later = new EventTask(Click(), q, 2, "later", "", string.Empty, "W", 1, 2);
            q.addEdge(1, 2);
            q.OnActivate();
            q.UpdateQuest();
            // F is logged before W, so the next update fails task 1 rather than finishing it.
            Log.LogEvent("F");
            Log.LogEvent("W");
            q.UpdateQuest();
            Assert.Equal(Objective.ObjectiveState.Failed, both.state);
            // A failed input never opens the objective that waits for it.
            Assert.Equal(Objective.ObjectiveState.Inactive, later.state);
            // Clearing the events and updating again leaves the failed task failed.
            Log.ClearEvents();
            q.UpdateQuest();
            Assert.Equal(Objective.ObjectiveState.Failed, both.state);
        });
    }
}
