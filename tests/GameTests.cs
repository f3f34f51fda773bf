/*
 * Xunit tests that drive the game scene frame by frame. Each test starts a run, rearranges state
 * by writing fields, PlayerPrefs and positions directly, then advances time with Seconds, Frames
 * or Until and checks the game's fields, animator flags and spawned objects. Begin waits out the
 * walk-in so input counts. Stand moves the player and takes one step so pickups, graves and
 * monsters react. Fire fills the gauges before tapping a skill. Animation events such as At,
 * DeadEnd or Dead_end are sent by name where the game waits for them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene 3: the game, reached through the menu; after the 2 s walk-in the player is free.
public class GameTests : Play
{
    /// <summary>
    /// The static field is read on every use, so after a fresh Begin inside a loop this gives
    /// whatever instance the new run stored.
    /// </summary>
    static GamePlay Gp { get { return GamePlay.m_GamePlay; } }

    /// <summary>
    /// Setup is handed to Game; the tests use it to write PlayerPrefs or Money. The 2 s wait is the
    /// walk-in that J13_Levels checks: start is true right after Game and false after Seconds(2).
    /// </summary>
    static void Begin(System.Action setup = null)
    {
        Game(setup);
        Seconds(2);
    }

    static void Stand(Vector3 p)
    {
        // Y is forced to 0 so the player stays on the floor whatever height the target has. The
        // one Engine.Step lets the move take effect before the caller asserts, as J16 checks the
        // pickup right after Stand.
        ch.player.transform.position = new Vector3(p.x, 0, p.z);
        Engine.Step();
    }

    // A tap on the skill button with every gauge full (key pad 3).
    static void Fire(int skill)
    {
        // The key is held for exactly one step and then cleared, so only that step sees it.
        Input.keys.Add(KeyCode.Keypad3);
        Engine.Step();
        Input.keys.Clear();
        // The skill index is set after the gauge fill and before the touch. Touch_down and
        // touch_up with no frames between make a tap, unlike the held drag of the skill ring test.
        ch.player.skill = skill;
        Send("player", "touch_down");
        Send("player", "touch_up");
    }

    // The wind attack, with its animation events.
    static void Wind()
    {
        // At and AtEnd are the attack's animation events, sent by hand; three frames pass between
        // them while the player stands where the caller put it.
        Fire(0);
        Send("ch_ani", "At");
        Frames(3);
        Send("ch_ani", "AtEnd");
    }

    static item[] Wave()
    {
        // Pickups dropped by monsters carry the monster flag and are left out, so only the level's
        // own wave counts; J13 expects 5 of them at level 2.
        return Obj("Item_manager").GetComponentsInChildren<item>().Where(i => !i.monster).ToArray();
    }

    static void Collect()
    {
        // Each pickup costs one engine step. Collecting the whole wave starts the rest and opens
        // the door in J13.
        foreach (item i in Wave()) Stand(i.transform.position);
    }

    [Fact]
    public void J13_Levels()
    {
        // Game and Seconds are called directly instead of Begin so that start can be checked on
        // both sides of the walk-in.
        Game();
        Assert.True(ch.player.start);
        Seconds(2);
        Assert.False(ch.player.start);
        Assert.False(Get<Animator>("ldoor").GetBool("Open"));
        Assert.True(Obj("level_manager").activeSelf);
        Assert.Equal("game/result/num/1", Get<Image>("level_manager").sprite.name);
        Assert.True(Obj("Alarm").activeSelf);

        // Clearing the first wave sets rest and opens ldoor. The 5 s wait then moves to level 2
        // with a fresh wave of 5 and the level sprite updated.
        Collect();
        Assert.True(Gp.rest);
        Assert.True(Get<Animator>("ldoor").GetBool("Open"));
        Seconds(5);
        Assert.Equal(2, Gp.level);
        Assert.False(Gp.rest);
        Assert.Equal(5, Wave().Length);
        Assert.Equal("game/result/num/2", Get<Image>("level_manager").sprite.name);

        // Walking out of the open doors ends the run.
        Collect();
        // z 10.5 lies past the open doors. After the run ends, another 5 s leave the level at 2,
        // so a finished run no longer advances.
        Stand(new Vector3(0, 0, 10.5f));
        Seconds(1);
        Assert.True(Gp.GameOver);
        Assert.True(Gp.Result.activeSelf);
        Seconds(5);
        Assert.Equal(2, Gp.level);
    }

    [Fact]
    public void Levels_5_and_10_end_with_no_wave()
    {
        // level takes 4, then 9. After each rest the game is at level 5 or 10, where collecting
        // the new wave leaves rest false; J19 and J20 end those levels by defeating a boss.
        for (int level = 4; level < 10; level += 5)
        {
            Begin();
            Gp.level = level;
            Collect();
            Seconds(5);
            Assert.Equal(level + 1, Gp.level);
            // The new wave is awaited with Until rather than assumed at the moment the level
            // changes.
            Until(() => Wave().Length == 5);
            Collect();
            Assert.False(Gp.rest);
        }
    }

    [Fact]
    public void J14_Moving()
    {
        Begin();
        Vector3 start = ch.player.transform.position;
        // Down, then a mouse 300 px right of Pad1, holds the stick fully right. Over 60 frames the
        // player moves 2.9 to 3.1 units. After Up, jdir is zero and Pad2 is back on Pad1.
        Send("Pad1", "Down");
        Input.mousePosition = Obj("Pad1").transform.position + new Vector3(300, 0, 0);
        Frames(60);
        Send("Pad1", "Up");
        Assert.InRange(ch.player.transform.position.x - start.x, 2.9f, 3.1f);
        Assert.Equal(1, ch.player.chani.GetFloat("X"));
        Assert.Equal(Vector3.zero, ch.player.jdir);
        Assert.Equal(Obj("Pad1").transform.position, Obj("Pad2").transform.position);
    }

    static float Walk(int frames)
    {
        // The result is start x minus end x, so the full-left stick gives a positive distance and
        // a blocked player gives 0.
        float x = ch.player.transform.position.x;
        Send("Pad1", "Down");
        Input.mousePosition = Obj("Pad1").transform.position + new Vector3(-300, 0, 0);
        Frames(frames);
        Send("Pad1", "Up");
        return x - ch.player.transform.position.x;
    }

    [Fact]
    public void Speed_follows_upgrades_potion_slowing_and_holds()
    {
        // Upgrade10 at 2 and Use_Item0 together give 2.5 units in 30 frames, against 1.5 per 30
        // frames (3 per 60) with neither in J14. On_SlowMove brings this down to 2.
        Begin(() => { PlayerPrefs.SetInt("Upgrade10", 2); PlayerPrefs.SetInt("Use_Item0", 1); });
        Assert.InRange(Walk(30), 2.45f, 2.55f);
        ch.player.On_SlowMove();
        Assert.InRange(Walk(30), 1.95f, 2.05f);
        ch.player.Dontmove(0, 0);
        Assert.Equal(0, Walk(30), 3);
        // CanMove lifts the Dontmove hold first, so the second 0 is caused by On_hit alone.
        ch.player.CanMove();
        ch.player.On_hit();
        Assert.Equal(0, Walk(30), 3);
    }

    [Fact]
    public void J15_Skills()
    {
        Begin();
        // Firing empties gauge 0 and sets Attack. The At event then spawns 1 + 2 + 3 + 4 = 10
        // ch0ef effects under efs within 0.3 s.
        Fire(0);
        Assert.True(ch.player.chani.GetBool("Attack"));
        Assert.Equal(0, ch.player.gauge[0]);
        Send("ch_ani", "At");
        Seconds(0.3f);
        Assert.Equal(1 + 2 + 3 + 4, Obj("efs").GetComponentsInChildren<ch0ef>().Length);

        // Gauges fill with time: gauge 0 in 20 s at level 0.
        Seconds(10);
        // 10 s of a 20 s fill gives 0.5; the 0.3 s already waited adds 0.015, which the 0.52 bound
        // allows.
        Assert.InRange(ch.player.gauge[0], 0.49f, 0.52f);
    }

    [Fact]
    public void Skill_ring_turns_to_unlocked_skills_only()
    {
        // Upgrade12 takes 0, then 1. A touch held at screen centre for 0.3 s, then dragged 140 px
        // left, picks a skill. The chosen skill equals that level, and UI_Skill1 is enabled only
        // at level 1. UI_Skill2 stays locked at both levels.
        for (int level = 0; level < 2; level++)
        {
            Begin(() => PlayerPrefs.SetInt("Upgrade12", level));
            Input.mousePosition = new Vector3(640, 360, 0);
            Send("player", "touch_down");
            Seconds(0.3f);
            Input.mousePosition = new Vector3(500, 360, 0);
            Frames(2);
            Send("player", "touch_up");
            Frames(1);
            Assert.Equal(level, ch.player.skill);
            Assert.Equal(level == 1, Get<UI_Skill>("UI_Skill1").ableskill);
        }
        Assert.False(Get<UI_Skill>("UI_Skill2").ableskill);
    }

    [Fact]
    public void J16_Pickups()
    {
        Begin();
        // A state 0 pickup is counted in item_num[0] and Item_count[0]. Standing on it adds one to
        // the run, takes one from the wave, hides the pickup, adds a little to gauge 0 and spawns
        // Item_Effect.
        item it = Wave().First(i => i.state == 0);
        int left = Item_manager.Im.Item_count[0];
        Stand(it.transform.position);
        Assert.Equal(1, Gp.item_num[0]);
        Assert.Equal(left - 1, Item_manager.Im.Item_count[0]);
        Assert.False(it.gameObject.activeSelf);
        Assert.InRange(ch.player.gauge[0], 0.05f, 0.1f);
        Assert.NotNull(GameObject.Find("Item_Effect(Clone)"));
        // The counter sprite shows left - 1 only one frame later, so Frames(1) comes before that
        // check.
        Frames(1);
        Assert.Equal("game/num/" + (left - 1), Obj("Item_num0").GetComponentInChildren<Image>().sprite.name);
    }

    static string Counter(string name)
    {
        // The child images are reversed so the digits read most significant first, and the last
        // character of each sprite name is the digit. For example, sprites ending 5, 0, 1 in child
        // order give "105".
        return string.Concat(Obj(name).GetComponentsInChildren<Image>().Reverse().Select(i => i.sprite.name.Last()));
    }

    [Fact]
    public void Item_counter_digits_follow_the_count()
    {
        Begin();
        foreach (int n in new[] { 12, 105, 7 })
        {
            // The count is written directly, and one frame later the digits show it, for two-,
            // three- and one-digit values.
            Item_manager.Im.Item_count[0] = n;
            Frames(1);
            Assert.Equal(n.ToString(), Counter("Item_num0"));
        }
        // While resting the counters show the run's totals.
        Gp.item_num[0] = 31;
        // Rest switches the counter to the run's total; the test polls with Until instead of
        // expecting the switch on the next frame.
        Gp.rest = true;
        Until(() => Counter("Item_num0") == "31");
    }

    [Fact]
    public void Bonus_and_double_pickups_follow_upgrades()
    {
        Begin(() => { PlayerPrefs.SetInt("Upgrade11", 3); PlayerPrefs.SetInt("Upgrade12", 2); });
        // With getitem0count at 4 and Upgrade11 at 3, this one kind-0 pickup also adds one to
        // item_num[1]. Skill 1, open at Upgrade12 2, then makes the next pickup add 2, taking
        // item_num[0] from 1 to 3.
        ch.player.getitem0count = 4;
        Stand(Wave().First(i => i.state == 0).transform.position);
        Assert.Equal(new[] { 1, 1, 0 }, Gp.item_num);
        Fire(1);
        Assert.True(ch.player.chani.GetBool("Skill1"));
        Stand(Wave().First(i => i.state == 0).transform.position);
        Assert.Equal(3, Gp.item_num[0]);
    }

    static monster Spawn(int grave)
    {
        // Standing on a grave makes it spawn. The newest monster is the last one under monsters,
        // and LastOrDefault gives null when there is none.
        Stand(graves.grave_s[grave].transform.position);
        return Obj("monsters").GetComponentsInChildren<monster>().LastOrDefault();
    }

    static void Dead_event(monster m)
    {
        // The monster's kind is not checked, so all three death event names are sent to its
        // animator object. J17 then sees the monster destroyed two frames later.
        GameObject ani = m.GetComponentInChildren<Animator>().gameObject;
        foreach (string e in new[] { "Skull_Dead", "Jumbo_Dead", "Metal_Dead" }) ani.SendMessage(e);
    }

    [Fact]
    public void J17_Graves_and_monsters()
    {
        Begin();
        monster m = Spawn(0);
        Assert.NotNull(m);
        Assert.Equal(1, monsters.m_monsters.monster_count);
        Assert.True(graves.grave_s[0].ani.GetBool("open"));

        // Skill 2 shows Skill2Box. Standing on the monster with the box active kills it within a
        // frame, and monster_count drops to 0 before the death event is sent.
        Fire(2);
        Assert.True(Obj("Skill2Box").activeSelf);
        Stand(m.transform.position);
        Frames(1);
        Assert.True(m.Ani.GetBool("Dead"));
        Assert.Equal(0, monsters.m_monsters.monster_count);
        Dead_event(m);
        Frames(2);
        // Unity's overloaded == makes a destroyed object equal null.
        Assert.True(m == null);
    }

    [Fact]
    public void Monsters_hurt_and_heal_and_drop_outside_the_wave()
    {
        // Upgrade21 at 3 is the heal level used below. Full hp is 6 (three hearts of 2 each, as
        // J21 shows), so one hit leaves 5.
        Begin(() => PlayerPrefs.SetInt("Upgrade21", 3));
        // A skull or jumbo at grave 1; after 0.5 s its touch or bite hurts.
        monster m = Spawn(1);
        // 0.6 s passes the monster's 0.5 s delay; endat is its attack's end event, sent by hand.
        Seconds(0.6f);
        Stand(m.transform.position);
        m.GetComponentInChildren<Animator>().gameObject.SendMessage("endat");
        Frames(2);
        Assert.Equal(5, ch.player.hp);
        Assert.True(ch.player.hit);

        // The fourth kill at heal level 3 heals one hp; its drop, picked up where it fell, counts
        // but is not part of the wave.
        ch.player.killcount = 3;
        // The wave counts are copied before the kill so the test can show the drop leaves them
        // unchanged.
        int[] wave = (int[])Item_manager.Im.Item_count.Clone();
        Seconds(2.6f);
        Fire(2);
        // This is kill 4, which heals 5 to 6. The drop falls where the player stands, so it is
        // picked up in the same step and no Drop(Clone) remains.
        Stand(m.transform.position);
        Frames(1);
        Assert.Equal(6, ch.player.hp);
        Assert.Equal(1, Gp.item_num[0]);
        Assert.Equal(wave, Item_manager.Im.Item_count);
        Assert.Null(GameObject.Find("Drop(Clone)"));
        Dead_event(m);

        // A rest kills the rest with no drop.
        Seconds(3.5f);
        Spawn(4);
        // Rest is called directly, so the kill-without-drop path runs while grave 4's monster is
        // alive.
        Gp.Rest();
        Assert.Equal(0, monsters.m_monsters.monster_count);
        Assert.Null(GameObject.Find("Drop(Clone)"));
    }

    [Fact]
    public void Graves_keep_cap_and_cooldown()
    {
        Begin();
        // Stand(Vector3.zero) leaves the grave between calls, so each Spawn enters it anew. The
        // second Spawn(0) comes too soon after the first, so the count stays 1.
        Spawn(0);
        Stand(Vector3.zero);
        Spawn(0);
        Assert.Equal(1, monsters.m_monsters.monster_count);
        Stand(Vector3.zero);
        // After 3 s the same grave spawns again, giving 2.
        Seconds(3);
        Spawn(0);
        Assert.Equal(2, monsters.m_monsters.monster_count);

        // At 15 monsters a grave adds none. At 2 monsters, neither a rest nor level 5 lets graves
        // 4 and 6 spawn, so the count stays 2.
        monsters.m_monsters.monster_count = 15;
        Spawn(2);
        Assert.Equal(15, monsters.m_monsters.monster_count);
        monsters.m_monsters.monster_count = 2;
        Gp.rest = true;
        Spawn(4);
        Gp.rest = false;
        Gp.level = 5;
        Spawn(6);
        Assert.Equal(2, monsters.m_monsters.monster_count);
    }

    [Fact]
    public void J18_Coil_thunder()
    {
        Begin();
        // Standing at the origin arms the coil: its state becomes 1 and a thunderSD marker
        // appears. Within 8 s the thunder lands, and the player, still there, drops to 5 hp.
        Stand(Vector3.zero);
        Frames(1);
        Coil coil = Get<Coil>("Coil");
        Assert.Equal(1, coil.state);
        Assert.NotNull(GameObject.Find("thunderSD(Clone)"));
        Seconds(8);
        Assert.NotNull(GameObject.Find("thunder(Clone)"));
        Assert.Equal(5, ch.player.hp);

        // A rest stops the coil and removes its marker.
        Until(() => coil.state == 1);
        Gp.Rest();
        Frames(2);
        Assert.Equal(0, coil.state);
        Assert.Null(GameObject.Find("thunderSD(Clone)"));
    }

    [Fact]
    public void J19_Middle_boss()
    {
        Begin();
        // Level 4 plus Rest reaches level 5 after 5 s, which summons the middle boss. Sommon_end,
        // sent by hand, ends the summon.
        Gp.level = 4;
        Gp.Rest();
        Seconds(5);
        GameObject mb = GameObject.Find("middle_boss(Clone)");
        Assert.NotNull(mb);
        Assert.True(Gp.B_sommon);
        GameObject ani = Obj("middle_boss_ani");
        ani.SendMessage("Sommon_end");
        Frames(2);
        Assert.False(Gp.B_sommon);
        // Distance is measured from (3,0,3) before and after 1 s, and the boss must close by more
        // than 1 unit.
        Stand(new Vector3(3, 0, 3));
        float far = Vector3.Distance(mb.transform.position, ch.player.transform.position);
        Seconds(1);
        Assert.True(Vector3.Distance(mb.transform.position, ch.player.transform.position) < far - 1);

        // Three wind hits, each followed by its Hit_end event and 1 s, set Dead.
        for (int i = 0; i < 3; i++)
        {
            Stand(mb.transform.position);
            Wind();
            Seconds(1);
            ani.SendMessage("Hit_end");
        }
        Assert.True(ani.GetComponent<Animator>().GetBool("Dead"));
        // At1_at, even after Dead, spawns one niddles group of 3 niddle parts. Dead_end then
        // counts one kind-2 item, starts the rest and destroys the boss.
        ani.SendMessage("At1_at");
        Frames(1);
        Assert.Equal(3, GameObject.Find("niddles(Clone)").GetComponentsInChildren<niddle>().Length);
        ani.SendMessage("Dead_end");
        Frames(1);
        Assert.Equal(1, Gp.item_num[2]);
        Assert.True(Gp.rest);
        Assert.True(mb == null);

        // The rest clears level 5's pickups: level 6's wave alone leads to level 7.
        Assert.Empty(Wave());
        Seconds(5);
        Collect();
        Seconds(5);
        Assert.Equal(7, Gp.level);
    }

    [Fact]
    public void J20_Boss()
    {
        Begin();
        // Level 9 plus Rest reaches level 10 and starts the boss summon. Boss(Clone) is awaited
        // with Until although B_sommon is already true, and Coil2 is active in place of Coil.
        Gp.level = 9;
        Gp.Rest();
        Seconds(5);
        Assert.True(Gp.B_sommon);
        Until(() => GameObject.Find("Boss(Clone)") != null);
        Assert.False(Obj("Coil").activeSelf);
        Assert.True(Obj("Coil2").activeSelf);
        GameObject boss = GameObject.Find("Boss(Clone)");
        GameObject ani = boss.GetComponentInChildren<Boss_ani>().gameObject;
        ani.SendMessage("End_Come");
        Frames(2);
        Assert.False(Gp.B_sommon);

        // Here only 2 frames pass between hits, where J19 waits 1 s; three hits still set Dead.
        for (int i = 0; i < 3; i++)
        {
            Stand(boss.transform.position);
            Wind();
            ani.SendMessage("Hit_end");
            Frames(2);
        }
        Assert.True(ani.GetComponent<Animator>().GetBool("Dead"));
        // Dead_end after the boss ends the whole run: the kind-2 item is counted and the result
        // opens within 1 s.
        ani.SendMessage("Dead_end");
        Seconds(1);
        Assert.Equal(1, Gp.item_num[2]);
        Assert.True(Gp.GameOver);
        Assert.True(Gp.Result.activeSelf);
    }

    [Fact]
    public void J21_Hearts_death_and_revive()
    {
        Begin();
        // Each heart holds 2 hp, so hp 3 fills the first heart, half of the second and none of the
        // third.
        Image[] hearts = Obj("UIhp").GetComponentsInChildren<Image>();
        Assert.Equal(new[] { 1f, 1f, 1f }, hearts.Select(h => h.fillAmount));
        ch.player.hp = 3;
        Frames(1);
        Assert.Equal(new[] { 1f, 0.5f, 0f }, hearts.Select(h => h.fillAmount));
        // hp 0 sets dead on the next frame. DeadEnd is sent by hand, and the result follows within
        // 2 s.
        ch.player.hp = 0;
        Frames(1);
        Assert.True(ch.player.dead);
        Send("ch_ani", "DeadEnd");
        Seconds(2);
        Assert.True(Gp.GameOver);
        Assert.True(Gp.Result.activeSelf);
    }

    [Fact]
    public void Candle_revives_once()
    {
        // Use_Item2 is the candle that J04 buys. The first death starts Revival and uses up the
        // item, and Revival_End brings back 3 hp. The second death, with the item gone, shows the
        // result.
        Begin(() => PlayerPrefs.SetInt("Use_Item2", 1));
        ch.player.hp = 0;
        Frames(1);
        Send("ch_ani", "DeadEnd");
        Seconds(1);
        Assert.True(ch.player.chani.GetBool("Revival"));
        Assert.False(Game_Save.Gs.Use_Item[2]);
        Send("ch_ani", "Revival_End");
        Assert.Equal(3, ch.player.hp);
        Assert.False(ch.player.dead);
        Frames(1);
        Assert.False(Gp.Result.activeSelf);

        ch.player.hp = 0;
        Frames(1);
        Send("ch_ani", "DeadEnd");
        Seconds(2);
        Assert.True(Gp.Result.activeSelf);
    }

    [Fact]
    public void J22_Pause()
    {
        Begin();
        // The pause sets timeScale to 0, and gauge 0 does not change over 30 frames. While the
        // Go_Out question is open, Off_Pause leaves the pause in place; after No it resumes at 1.
        Send("Pause_B", "On_Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Gp.Pause);
        float g = ch.player.gauge[0];
        Frames(30);
        Assert.Equal(g, ch.player.gauge[0]);
        Send("Pause", "Go_Out", 0);
        Send("Pause", "Off_Pause");
        Assert.Equal(0, Time.timeScale);
        Send("Pause", "No");
        Send("Pause", "Off_Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Gp.Pause);

        // Go_Out 0 followed by Yes leaves for scene 1, and timeScale is back to 1 there.
        Send("Pause_B", "On_Pause");
        Send("Pause", "Go_Out", 0);
        Send("Pause", "Yes");
        Until(() => Engine.scene == 1);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Pause_quits_only_on_Android()
    {
        // Go_Out 1 followed by Yes asks to quit. Off Android nothing happens, and the scene is
        // still 3 after 30 frames. Once the platform reads Android, the quit follows on the next
        // frame.
        Begin();
        Send("Pause_B", "On_Pause");
        Send("Pause", "Go_Out", 1);
        Send("Pause", "Yes");
        Frames(30);
        Assert.False(Engine.quit);
        Assert.Equal(3, Engine.scene);
        Application.platform = RuntimePlatform.Android;
        Frames(1);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void J23_Results()
    {
        // Money starts at 100. Walking out after the wave ends the run without death, paying 10,
        // 100 and 1000 per item of kinds 0, 1 and 2: 70 + 200 + 1000 = 1270 added, 1370 in all.
        Begin(() => Money = 100);
        Collect();
        Gp.item_num[0] = 7; Gp.item_num[1] = 2; Gp.item_num[2] = 1;
        Stand(new Vector3(0, 0, 10.5f));
        Seconds(1);
        Assert.True(Gp.Result.activeSelf);
        Assert.Equal(100 + 70 + 200 + 1000, Money);
        // The money is paid by the time the result opens. The gold pieces shown afterwards add
        // nothing, since 1370 still holds 5 s later.
        Until(() => Obj("Golds").GetComponentsInChildren<gold>().Length > 0);
        Seconds(5);
        Assert.Equal(1370, Money);
        Send("Result", "go_home");
        Until(() => Engine.scene == 1);
    }

    [Fact]
    public void Results_are_halved_after_death_and_retry_replays()
    {
        Begin();
        // A death halves each count, rounding down: 7 gives 3 and 3 gives 1, so the pay is 3*10 +
        // 1*100 = 130. The single kind-2 item halves to 0.
        Gp.item_num[0] = 7; Gp.item_num[1] = 3; Gp.item_num[2] = 1;
        ch.player.hp = 0;
        Frames(1);
        Send("ch_ani", "DeadEnd");
        Seconds(2);
        Assert.Equal(3 * 10 + 1 * 100, Money);
        // Retry goes through the loading scene 2 and back to scene 3.
        Send("Result", "Retry");
        Until(() => Engine.scene == 2);
        Until(() => Engine.scene == 3);
    }

    [Fact]
    public void J24_Camera()
    {
        // After 3 s the camera sits at the player plus (0,16.8,-30). On_B_Sommon moves that offset
        // onto the given point, so (3,0,3) gives (3,16.8,-27).
        Begin();
        Seconds(3);
        Transform cam = Obj("camera_manager").transform;
        Assert.True(Vector3.Distance(cam.position, ch.player.transform.position + new Vector3(0, 16.8f, -30)) < 0.5f);
        camera_manager.m_Camera.On_B_Sommon(new Vector3(3, 0, 3));
        Seconds(3);
        Assert.True(Vector3.Distance(cam.position, new Vector3(3, 16.8f, -27)) < 0.5f);
        // Shake counts as seen if, in any of 20 frames, x lies more than 0.2 from 3.
        camera_manager.m_Camera.On_Shake(0.5f, 0.01f);
        bool shook = false;
        for (int i = 0; i < 20; i++) { Frames(1); shook |= Mathf.Abs(cam.position.x - 3) > 0.2f; }
        Assert.True(shook);
    }

    [Fact]
    public void J25_Effects()
    {
        Begin();
        c_items.instance.create_c_item(2, 0, 0, 5);
        Until(() => Gp.item_num[0] == 10);
        effect_manager.em.Hit_Effect_Sommon(Vector3.zero);
        Assert.NotNull(GameObject.Find("Hit_Ef(Clone)"));

        // The thunder sound is instantiated directly and must be gone 40 frames later: the 20
        // sampled frames plus 20 more.
        GameObject sound = Object.Instantiate(Get<Coil>("Coil").thunder.GetComponent<thunderSD>().thundersound);
        Light candle = Get<Light>("Candle_light");
        Transform lamp = Obj("Lampfire").transform, flame = Obj("light").transform;
        // Twenty frames are sampled. The candle's intensity must flicker within 0.7 to 1, the
        // lamp's x scale must take exactly two values, the flame's y scale must vary and the alpha
        // image must fade.
        float[] intensity = new float[20], lampx = new float[20], flamey = new float[20], alpha = new float[20];
        for (int i = 0; i < 20; i++)
        {
            Frames(1);
            intensity[i] = candle.intensity; lampx[i] = lamp.localScale.x; flamey[i] = flame.localScale.y;
            alpha[i] = Get<Image>("alpha").color.a;
        }
        Assert.All(intensity, v => Assert.InRange(v, 0.7f, 1f));
        Assert.True(intensity.Distinct().Count() > 1 && lampx.Distinct().Count() == 2 && flamey.Distinct().Count() > 1);
        Assert.True(alpha[19] < alpha[0]);
        Assert.Equal(1, Obj("shadow").transform.localScale.x, 3);
        Frames(20);
        Assert.True(sound == null);
    }
}
