/*
 * Checks static data helpers and small standalone components through the Play harness. It covers
 * tournament titles and team draws, saved world-map progress, level stars and star spawning, and a
 * UI gradient mesh effect. It also covers event-system and event-trigger extensions, a camera
 * follower and spinner, tween samples, a timed bullet, animator helpers and the demo scene. Most
 * tests build bare GameObjects with Boot.Make, attach one component, and advance frames with
 * Host.Step or the "wait" command before reading state. Tests that draw random values reseed
 * Unity's Random first so the draws repeat across runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DataTests : Play
{
    [Fact]
    public void Tournament()
    {
        // Titles are looked up by match index, so index 0 is the qualifying round and index 3 is
        // the final.
        Assert.Equal(new[] { "Qualifying", "First Round", "Semi Final", "Final" }, Enumerable.Range(0, 4).Select(GameModeManager.tournamentMatchTitle));
        // The skill percentage is random, so it is sampled 50 times; each draw for level 3 must
        // parse as an integer from 90 to 98 once its trailing percent sign is trimmed.
        for (int i = 0; i < 50; i++)
        {
            int percent = int.Parse(GameModeManager.tournamentTeamsSkillLevelPercentage(3).TrimEnd('%'));
            Assert.InRange(percent, 90, 98);
        }
        // Each of the 20 seeds gives a different but repeatable draw, so the draw rules are
        // checked across varied outcomes.
        for (int seed = 0; seed < 20; seed++)
        {
            Random.InitState(seed);
            GameModeManager.tournamentRandomTeamSelection();
            List<object> teams = GameModeManager.tornamentPlayingTeams.Cast<object>().ToList();
            // The draw yields four distinct teams, none equal to the player's own team1, and all
            // taken from the first nine entries of the team list.
            Assert.Equal(4, teams.Distinct().Count());
            Assert.DoesNotContain(ControllerScript.team1, teams);
            Assert.All(teams, t => Assert.Contains((string)t, ControllerScript.getArrayOfTeams().Take(9)));
            // Setting a nonzero match number first shows that the reset really clears it, rather
            // than finding it already at zero.
            GameModeManager.tournamentMatchNumber = 2;
            GameModeManager.tournamentQuitAndResetStaticVariables();
            Assert.Empty(GameModeManager.tornamentPlayingTeams);
            Assert.Equal(0, GameModeManager.tournamentMatchNumber);
        }
    }

    [Fact]
    public void WorldMapProgress()
    {
        LevelSelectionManager map = LevelSelectionManager.instance;
        // Continent 5 holds 13 teams, while continent 6 gives back a two-element array of empty
        // strings.
        Assert.Equal(13, map.teamsForContinent(5).Length);
        Assert.Equal(new[] { "", "" }, map.teamsForContinent(6));
        map.setSelectedOwnTeam("BRA");
        map.setHighestUnlockedMap(2);
        map.setHighestUnlockedCountryForMap(2, 4);
        map.setStarsForCountry("BRA", 2);
        // Saving the lower count of 1 after 2 does not overwrite it, so BRA keeps its best result
        // of two stars.
        map.setStarsForCountry("BRA", 1);
        Assert.Equal("BRA", map.selectedOwnTeam());
        Assert.Equal(2, map.highestUnlockedMap());
        Assert.Equal(4, map.highestUnlockedCountryForMap(2));
        Assert.Equal(2, map.getStarsForCountry("BRA"));
        // The reset clears the own team to an empty string and sets the map and star progress back
        // to zero.
        map.resetLevelData();
        Assert.Equal("", map.selectedOwnTeam());
        Assert.Equal(0, map.highestUnlockedMap());
        Assert.Equal(0, map.getStarsForCountry("BRA"));
        // Unlocking everything raises the highest map to 5 and map 1's highest country to 7, and
        // gives GRE three stars.
        map.unlockAllItems();
        Assert.Equal(5, map.highestUnlockedMap());
        Assert.Equal(7, map.highestUnlockedCountryForMap(1));
        Assert.Equal(3, map.getStarsForCountry("GRE"));

        // A second manager is added and scene 0 reloaded; after one step the duplicate object is
        // gone, the first instance remains the singleton, and the main menu is not shown.
        GameObject second = Boot.Make("LevelSelection 2");
        second.AddComponent<LevelSelectionManager>();
        SceneManager.LoadScene(0);
        Host.Step();
        Assert.True(second == null);
        Assert.Same(map, LevelSelectionManager.instance);
        Assert.True(map != null);
        Assert.False(Shown("MainMenu"));
    }

    [Fact]
    public void LevelStars()
    {
        GameConstants.SetStarsCount(3, 2);
        // The same best-result rule holds for levels: saving 1 after 2 leaves level 3 at two
        // stars.
        GameConstants.SetStarsCount(3, 1);
        // The parent is named "3", matching the level saved above, and after one step two of its
        // three star objects are active.
        GameObject level = Boot.Make("3");
        Stars stars = Boot.Make("Stars", level.transform).AddComponent<Stars>();
        stars.stars = Enumerable.Range(0, 3).Select(i => Boot.Make("Star " + i, stars.transform)).ToArray();
        Host.Step();
        Assert.Equal(new[] { true, true, false }, stars.stars.Select(s => s.activeSelf));

        // The spawner reveals stars one at a time: none by 0.1 s, the first by 0.6 s, the second
        // by 1.1 s, while the third stays hidden because StarsToSpawn is 2.
        StarSpawnManager spawner = Boot.Make("Spawner").AddComponent<StarSpawnManager>();
        spawner.Stars = Enumerable.Range(0, 3).Select(i => Boot.Make("Star " + i, spawner.transform)).ToArray();
        spawner.StarsToSpawn = 2;
        Do("wait 0.1");
        Assert.False(spawner.Stars[0].activeSelf);
        Do("wait 0.5");
        Assert.True(spawner.Stars[0].activeSelf);
        Assert.False(spawner.Stars[1].activeSelf);
        Do("wait 0.5");
        Assert.True(spawner.Stars[1].activeSelf);
        Assert.False(spawner.Stars[2].activeSelf);

        // With one star object but StarsToSpawn set to 2, the spawner logs an error about the
        // array size mismatch.
        spawner = Boot.Make("Spawner 2").AddComponent<StarSpawnManager>();
        spawner.Stars = new[] { Boot.Make("Star", spawner.transform) };
        spawner.StarsToSpawn = 2;
        Do("wait 0.6");
        Assert.Contains("error: Array Size Mismatch with StarsToSpawn", Host.Log);
    }

    [Fact]
    public void GradientBlendsAlongItsAxis()
    {
        Gradient gradient = Boot.Make("Title").AddComponent<Gradient>();
        VertexHelper mesh = new VertexHelper();
        // The four corners span x from 0 to 200 and y from 0 to 100, all starting red; vertex 3
        // sits a quarter of the way up at y 25.
        foreach (Vector3 corner in new[] { new Vector3(0, 0, 0), new Vector3(0, 100, 0), new Vector3(200, 100, 0), new Vector3(200, 25, 0) })
        {
            mesh.AddVert(corner, new Color32(200, 0, 0, 255), Vector2.zero);
        }
        mesh.AddTriangle(0, 1, 2);
        mesh.AddTriangle(2, 3, 0);
        // In the default vertical mode the bottom vertex turns black and the top one white; vertex
        // 3, at a quarter of the height, gets a red channel near 64, about a quarter of 255.
        gradient.ModifyMesh(mesh);
        Assert.Equal(new Color32(0, 0, 0, 255), Vertex(mesh, 0));
        Assert.Equal(new Color32(255, 255, 255, 255), Vertex(mesh, 1));
        Assert.InRange(Vertex(mesh, 3).r, 62, 65);

        // An Offset of 0.25 shifts the blend so that vertex 3, at quarter height, reads fully
        // black.
        gradient.Offset = 0.25f;
        gradient.ModifyMesh(mesh);
        Assert.Equal(new Color32(0, 0, 0, 255), Vertex(mesh, 3));

        gradient.Offset = 0;
        // Horizontal mode blends along x instead: vertex 1 at x 0 turns black and vertex 3 at x
        // 200 turns white.
        gradient.GradientType = Gradient.Type.Horizontal;
        gradient.ModifyMesh(mesh);
        Assert.Equal(new Color32(0, 0, 0, 255), Vertex(mesh, 1));
        Assert.Equal(new Color32(255, 255, 255, 255), Vertex(mesh, 3));
    }

    /// <summary>
    /// Reads one vertex back through PopulateUIVertex and returns only its color.
    /// </summary>
    static Color32 Vertex(VertexHelper mesh, int i)
    {
        UIVertex v = new UIVertex();
        mesh.PopulateUIVertex(ref v, i);
        return v.color;
    }

    [Fact]
    public void GUIExtensions()
    {
        EventSystem events = EventSystem.current;
        // SetSelected is passed a component here and a GameObject next; both forms select the
        // matching object.
        events.SetSelected(MainMenuListener.Share);
        Assert.Same(MainMenuListener.Share.gameObject, events.currentSelectedGameObject);
        events.SetSelected(HeaderMenuListener.Share.gameObject);
        Assert.Same(HeaderMenuListener.Share.gameObject, events.currentSelectedGameObject);

        EventTrigger trigger = Boot.Make("Trigger").AddComponent<EventTrigger>();
        int clicks = 0;
        // Both click listeners share one PointerClick entry, so the trigger holds two entries in
        // all; invoking the first runs 1 plus 10 for 11, while PointerDown's 100 is left out.
        trigger.AddListener(EventTriggerType.PointerClick, d => clicks++);
        trigger.AddListener(EventTriggerType.PointerClick, d => clicks += 10);
        trigger.AddListener(EventTriggerType.PointerDown, d => clicks += 100);
        Assert.Equal(2, trigger.triggers.Count);
        trigger.triggers[0].callback.Invoke(new BaseEventData(events));
        Assert.Equal(11, clicks);
    }

    [Fact]
    public void CameraFollowAndSpin()
    {
        GameObject target = Boot.Make("Target");
        target.transform.position = new Vector3(5, 2, 0);
        // After 3 s the follower sits at a height of about 7, above the target's y of 2. It lies
        // at the target's x, 10 units behind on z, and faces the target.
        SmoothFollow follow = Boot.Make("Follow").AddComponent<SmoothFollow>();
        follow.target = target.transform;
        Do("wait 3");
        Assert.InRange(follow.transform.position.y, 6.9f, 7.01f);
        Assert.InRange(Vector3.Distance(new Vector3(5, 0, -10), new Vector3(follow.transform.position.x, 0, follow.transform.position.z)), 0, 0.01f);
        Assert.InRange(Vector3.Distance(follow.transform.forward, (target.transform.position - follow.transform.position).normalized), 0, 0.01f);

        SimpleRotatorCS spin = Boot.Make("Spin").AddComponent<SimpleRotatorCS>();
        // Starting at 10 degrees of yaw, one second of spinning brings y to between 97 and 101,
        // roughly 90 degrees per second.
        spin.transform.localRotation = Quaternion.Euler(0, 10, 0);
        Do("wait 1");
        Assert.InRange(spin.transform.eulerAngles.y, 97f, 101f);
    }

    [Fact]
    public void TweenSamplesLinkAndBullet()
    {
        // The samples run on their own; at 1.2 s the mover nears x 2 and the turner has reached
        // its 90-degree yaw within its 0.5 s completion time.
        GameObject move = Boot.Make("Move");
        move.AddComponent<MoveSample>();
        GameObject rotate = Boot.Make("Rotate");
        rotate.AddComponent<RotateSample>();
        RotateSample1 turn = Boot.Make("Turn").AddComponent<RotateSample1>();
        turn.y = 90;
        turn.TimeCompletion = 0.5f;
        Do("wait 1.2");
        Assert.InRange(move.transform.position.x, 1.9f, 2.01f);
        Assert.InRange(turn.transform.eulerAngles.y, 89.9f, 90.1f);
        Do("wait 0.3");
        // By 1.5 s the rotator's x angle has passed 80, and a second later the mover has come back
        // below x 1.
        Assert.True(rotate.transform.eulerAngles.x > 80);
        Do("wait 1");
        Assert.True(move.transform.position.x < 1);

        Boot.Make("Info").AddComponent<SampleInfo>();
        // Setting Host.Clicked simulates a click on the info link; after one step that address is
        // the last one opened.
        Host.Clicked = "http://itween.pixelplacement.com";
        Host.Step();
        Assert.Equal("http://itween.pixelplacement.com", Host.Opened.Last());

        BulletCS bullet = Boot.Make("Bullet").AddComponent<BulletCS>();
        // With a maxLifetime of 0.5 the bullet still exists at 0.4 s and is destroyed by 0.6 s.
        bullet.maxLifetime = 0.5f;
        Do("wait 0.4");
        Assert.True(bullet != null);
        Do("wait 0.2");
        Assert.True(bullet == null);
        bullet = Boot.Make("Bullet").AddComponent<BulletCS>();
        // A trigger contact destroys a fresh bullet within one frame, long before its lifetime
        // runs out.
        bullet.gameObject.SendMessage("OnTriggerEnter", Boot.Make("Wall").AddComponent<Collider>());
        Host.Step();
        Assert.True(bullet == null);
    }

    [Fact]
    public void AnimatorHelpers()
    {
        GameObject fighter = Boot.Make("Fighter");
        Animator animator = fighter.AddComponent<Animator>();
        animator.enabled = false;
        // SetupMyPlayerValues enables the disabled animator at some point between 0.4 and 0.6 s.
        fighter.AddComponent<SetupMyPlayerValues>();
        Do("wait 0.4");
        Assert.False(animator.enabled);
        Do("wait 0.2");
        Assert.True(animator.enabled);

        fighter.transform.localPosition = new Vector3(1, 2, 3);
        fighter.transform.localRotation = Quaternion.Euler(0, 45, 0);
        animator.applyRootMotion = true;
        // Entering the idle state turns root motion off and snaps the local pose back to the
        // origin with no rotation; leaving the state turns root motion back on.
        PositionResetInIdeal idle = ScriptableObject.CreateInstance<PositionResetInIdeal>();
        idle.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        Assert.False(animator.applyRootMotion);
        Assert.Equal(Vector3.zero, fighter.transform.localPosition);
        Assert.Equal(Quaternion.identity, fighter.transform.localRotation);
        idle.OnStateExit(animator, new AnimatorStateInfo(), 0);
        Assert.True(animator.applyRootMotion);
    }

    [Fact]
    public void DemoScene()
    {
        Do("open Demo");
        DemoSceneRun demo = Live<DemoSceneRun>();
        // All four demo canvases start hidden, and tapping each menu button shows its own canvas.
        Assert.False(demo.MainMenuCan.activeSelf || demo.SideMenuCan.activeSelf || demo.VSMenuCan.activeSelf || demo.YouWonCan.activeSelf);
        Do("tap DemoSceneRun.MainMenu", "tap DemoSceneRun.SideMenu", "tap DemoSceneRun.VSMenu", "tap DemoSceneRun.YouWon");
        Assert.True(demo.MainMenuCan.activeSelf && demo.SideMenuCan.activeSelf && demo.VSMenuCan.activeSelf && demo.YouWonCan.activeSelf);
        // Reset loads scene 0, which also destroys the demo component.
        Do("tap DemoSceneRun.Reset");
        Assert.Equal("0", Host.ScenesLoaded.Last());
        Assert.True(demo == null);
    }
}
