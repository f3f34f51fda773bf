/*
 * Xunit tests for the title, room menu and loading scenes. Each test loads a scene, often after
 * setting Money or PlayerPrefs, then clicks room objects at fixed screen points or sends UI
 * messages by name. It checks the menu camera's state, which panels are shown and what was saved.
 * Panel changes that follow animations are awaited with Until. ToGame carries saved settings into
 * the game scene, where their effect is checked.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Scenes 0 to 2: title, main menu, loading. The room's clickable objects sit at these screen points.
public class MenuTests : Play
{
    /// <summary>
    /// Pixel points on the 1280x720 screen the test camera assumes, for the start, upgrade, quit
    /// and credit objects.
    /// </summary>
    const float StartX = 320, StartY = 400, UpX = 640, UpY = 400, QuitX = 960, QuitY = 400, CreditX = 640, CreditY = 600;

    static mainmenu_camera Cam { get { return mainmenu_camera.instance; } }

    static string Digits(string container)
    {
        // Unlike GameTests' Counter, the child order is not reversed, so the images already run
        // from the most significant digit; 1000 reads 1, 0, 0, 0.
        return string.Concat(Obj(container).GetComponentsInChildren<Image>().Select(i => i.sprite.name.Last()));
    }

    static void OpenShop()
    {
        // Map appears only after the start object's animation, so it is polled for.
        Click(StartX, StartY);
        Until(() => Obj("Map").activeSelf);
    }

    // Back in the room, the camera rests at its saved pose and the icon shows again.
    static void BackInRoom()
    {
        Until(() => Obj("Main_Icon").activeSelf);
    }

    [Fact]
    public void J01_Title()
    {
        Load(0);
        Transform cam = Obj("MainM_camera").transform;
        Assert.Equal(-7.3f, cam.position.x, 2);
        Frames(200);
        Assert.InRange(cam.position.x, -8.3f, -8f);
        Send("MainM_camera", "go_main");
        Until(() => Engine.scene == 1);
        Assert.NotNull(Obj("mainmenu_camera"));
    }

    [Fact]
    public void J02_Room_menu()
    {
        Load(1);
        // A click on the start object sets Selectmenu and the GAMESTART state and opens the window
        // at once; the GameStart_UI panel comes later.
        Click(StartX, StartY);
        Assert.True(Cam.Selectmenu);
        Assert.Equal(STATE.STATE_GAMESTART, Cam.state);
        Assert.True(Main_Window.Ani.GetBool("Open"));
        Until(() => Obj("GameStart_UI").activeSelf);
        Assert.True(Cam.menuOn);
    }

    [Fact]
    public void Room_objects_open_their_panels()
    {
        Load(1);
        // (640,150) hits the basket, which plays its animation and selects no menu.
        Click(640, 150);
        Assert.Equal("Play", Get<Animator>("basket").playing);
        Assert.False(Cam.Selectmenu);

        Click(UpX, UpY);
        Until(() => Obj("Upgrade_Sel_UI").activeSelf);
        Assert.True(Obj("Start_Money").activeSelf);
        // Set_Off hides Start_Money at once. BackInRoom then waits for Main_Icon before the next
        // click.
        Send("Upgrade_Sel_UI", "Set_Off");
        Assert.False(Obj("Start_Money").activeSelf);
        BackInRoom();

        Click(QuitX, QuitY);
        Until(() => Obj("Quit_UI").activeSelf);
        Assert.True(Main_Door.Ani.GetBool("Open"));
        Send("Quit_UI", "Set_off");
        Assert.False(Main_Door.Ani.GetBool("Open"));
        Assert.False(Obj("Quit_UI").activeSelf);
        BackInRoom();

        Click(CreditX, CreditY);
        Assert.False(Obj("Menu_button").activeSelf);
        Until(() => Obj("Credit_UI").activeSelf);
        Send("Credit_UI", "Set_off");
        BackInRoom();

        // The menu button opens the menu and no room panel.
        Send("Main_UI", "menu_On");
        Frames(5);
        Assert.Equal(STATE.STATE_ADD, Cam.state);
        Assert.True(Obj("Menu_UI").activeSelf);
        Assert.False(Obj("GameStart_UI").activeSelf || Obj("Upgrade_Sel_UI").activeSelf || Obj("Quit_UI").activeSelf || Obj("Credit_UI").activeSelf);
        // With the menu open, a click on the quit object opens no quit panel.
        Click(QuitX, QuitY);
        Assert.False(Obj("Quit_UI").activeSelf);
    }

    [Fact]
    public void J03_Start_panel()
    {
        Load(1);
        OpenShop();
        Assert.True(Obj("Start_Money").activeSelf);
        // Goto_Game stores nextScene 3 and goes through the loading scene 2, which then loads the
        // game.
        Send("GameStart_UI", "Goto_Game");
        Until(() => Engine.scene == 2);
        Assert.Equal(3, Game_Save.Gs.nextScene);
        Until(() => Engine.scene == 3);
    }

    [Fact]
    public void Start_panel_goes_back()
    {
        Load(1);
        OpenShop();
        // Cancel closes Map and clears Selectmenu. Goto_ch instead keeps Selectmenu, switches to
        // the upgrade state and opens Upgrade_Sel_UI.
        Send("GameStart_UI", "Cancel");
        Until(() => !Obj("Map").activeSelf);
        Assert.False(Cam.Selectmenu);
        Assert.False(Obj("Start_Money").activeSelf);
        Until(() => !Obj("GameStart_UI").activeSelf);
        BackInRoom();

        OpenShop();
        Send("GameStart_UI", "Goto_ch");
        Until(() => !Obj("Map").activeSelf);
        Assert.True(Cam.Selectmenu);
        Assert.Equal(STATE.STATE_UPGRADE, Cam.state);
        Until(() => Obj("Upgrade_Sel_UI").activeSelf);
    }

    [Fact]
    public void J04_Shop()
    {
        // Item 2 costs 1000, so 2000 leaves 1000. Buying saves Use_Item2, marks the item sold out
        // and redraws the gold digits, and the Buy button turns off on the next frame.
        Load(1, () => Money = 2000);
        OpenShop();
        Start_In_UI shop = Get<Start_In_UI>("Map");
        Send("Map", "Set_state", 2);
        Assert.Equal("An Old Candle", shop.t_Name.text);
        Send("Map", "Buy_Item");
        Assert.Equal(1000, Money);
        Assert.True(Game_Save.Gs.Use_Item[2]);
        Assert.Equal(1, PlayerPrefs.GetInt(Game_Save.Gs.S_Use_Item[2]));
        Assert.NotNull(GameObject.Find("Soldout(Clone)"));
        Assert.Equal("1000", Digits("nums"));
        Frames(1);
        Assert.False(shop.Buy.interactable);
    }

    [Fact]
    public void Shop_price_language_and_saved_items()
    {
        // Language 1 gives the Korean texts checked below. Use_Item1, saved as 1, is read at load,
        // so its sold-out mark shows when the shop opens.
        Load(1, () => { Money = 500; PlayerPrefs.SetInt("Language", 1); PlayerPrefs.SetInt("Use_Item1", 1); });
        Assert.True(Game_Save.Gs.Use_Item[1]);
        OpenShop();
        Assert.True(Get<Start_In_UI>("Map").Soldouts[1].gameObject.activeSelf);
        Send("Map", "Set_state", 1);
        Assert.Equal("황소의 음료", Get<Start_In_UI>("Map").t_Name.text);

        // Gold equal to the price is not enough.
        Send("Map", "Set_state", 0);
        // Item 0 costs 500 here. Buying with exactly 500 is refused, and the popup shows and then
        // closes by itself.
        Send("Map", "Buy_Item");
        Assert.Equal(500, Money);
        Assert.False(Game_Save.Gs.Use_Item[0]);
        Assert.True(Obj("Popup").activeSelf);
        Assert.Equal("골드가 모자랍니다", Get<Text>("Popup_Text").text);
        Until(() => !Obj("Popup").activeSelf);
    }

    [Fact]
    public void J05_Upgrades()
    {
        // Slot 0 of group 2 costs 500 at level 0, so 600 leaves 100. That level gives 8 hp and
        // four hearts in the game, against 6 hp and three hearts with no upgrade (J21).
        Load(1, () => Money = 600);
        Click(UpX, UpY);
        Until(() => Obj("Upgrade_Sel_UI").activeSelf);
        Send("Upgrade_Sel_UI", "Set_On", 2);
        Assert.True(Obj("Upgrade_UI").activeSelf);
        Send("Upgrade_UI", "Buy", 0);
        Assert.Equal(1, PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[2, 0]));
        Assert.Equal(100, Money);
        Assert.Equal("100", Digits("nums"));
        Assert.Equal("game/num/1", Get<Upgrade_UI>("Upgrade_UI").Levels[0].sprite.name);
        Send("Upgrade_UI", "Out");
        Send("Upgrade_Sel_UI", "Set_Off");
        Assert.False(Obj("Upgrade_Sel_UI").activeSelf || Obj("Start_Money").activeSelf);

        // Hearts level 1: 8 hp, four hearts.
        ToGame();
        Assert.Equal(8, ch.player.maxhp);
        Assert.Equal(4, Obj("UIhp").GetComponentsInChildren<Image>().Length);
    }

    [Fact]
    public void Upgrade_level_stops_at_3()
    {
        Load(1, () => Money = 10000);
        Click(UpX, UpY);
        Until(() => Obj("Upgrade_Sel_UI").activeSelf);
        Send("Upgrade_Sel_UI", "Set_On", 0);
        // Four buys raise slot 1 of group 0 only to level 3. They pay 500, 1000 and 1500, rising
        // 500 per level, and the fourth buy costs nothing.
        for (int i = 0; i < 4; i++) Send("Upgrade_UI", "Buy", 1);
        Assert.Equal(3, PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[0, 1]));
        Assert.Equal(10000 - 500 - 1000 - 1500, Money);

        // 499 is one short of slot 0's first price of 500, so neither the level nor the money
        // changes.
        Money = 499;
        Send("Upgrade_UI", "Buy", 0);
        Assert.Equal(0, PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[0, 0]));
        Assert.Equal(499, Money);
    }

    [Fact]
    public void J06_Quit()
    {
        Load(1);
        Click(QuitX, QuitY);
        Until(() => Obj("Quit_UI").activeSelf);
        // Set_yes sets quit at once, without waiting a frame.
        Send("Quit_UI", "Set_yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void J07_Credits_and_fan_art()
    {
        Load(1);
        Click(CreditX, CreditY);
        Until(() => Obj("Credit_UI").activeSelf);
        Frames(1);
        // first is true when page 0 alone shows. Two Rights come back to it and a Left from it
        // shows page 1, so the two pages wrap both ways.
        Func<bool> first = () => Obj("fanart_page0").activeSelf && !Obj("fanart_page1").activeSelf;
        Assert.True(first());
        Send("Fanart", "right");
        Assert.False(first());
        Send("Fanart", "right");
        Assert.True(first());
        Send("Fanart", "left");
        Assert.True(Obj("fanart_page1").activeSelf);
        // Index 3 shows the Artist04 credit and the fanart3 image, so the artist label counts from
        // 1 and the image from 0.
        Send("Fanart", "On_UI2", 3);
        Assert.True(Obj("Fanart_UI2").activeSelf);
        Assert.StartsWith("Artist04", Get<Text>("ft").text);
        Assert.Equal("main/fanart/fanart3", Get<Image>("I_Fanart").sprite.name);
        Send("Fanart", "Off_UI2");
        Assert.False(Obj("Fanart_UI2").activeSelf);
        Send("Fanart", "Off");
        Assert.False(Obj("Fanart").activeSelf);
        Send("Credit_UI", "Set_off");
        Assert.False(Obj("Credit_UI").activeSelf);
        Assert.True(Obj("Menu_button").activeSelf);

        // On with 2 opens the Credit panel; the tests below use 0 for options and 1 for the guide.
        Send("Main_UI", "menu_On");
        Send("Menu_UI", "On", 2);
        Assert.True(Obj("Credit").activeSelf);
        Send("Credit", "Off");
        Assert.False(Obj("Credit").activeSelf);
    }

    [Fact]
    public void J08_Menu_and_options()
    {
        Load(1);
        Send("Main_UI", "menu_On");
        Send("Menu_UI", "On", 0);
        Frames(1);
        // Mute 1 sets the listener volume to 0 and disables its own button. Language 2 is saved
        // and selects the jap guide sprites.
        Send("Option_UI", "Set_Mute", 1);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Get<Button>("Mute1").interactable);
        Send("Option_UI", "Set_Language", 2);
        Assert.Equal(2, PlayerPrefs.GetInt("Language"));
        Assert.False(Get<Button>("Language2").interactable);
        Send("Option_UI", "Out");
        Send("Menu_UI", "On", 1);
        Frames(1);
        Assert.Equal("main/sul/jap/0", Get<Image>("Sul").sprite.name);
        Send("Sul_UI", "Off");
        Send("Menu_UI", "Out");
        Assert.False(Obj("Menu_UI").activeSelf);
        Assert.False(Cam.menuOn);

        // Saved: the next start reads the options back.
        Load(1, () => { PlayerPrefs.SetInt("Mute", 1); PlayerPrefs.SetInt("Language", 2); });
        Send("Main_UI", "menu_On");
        Send("Menu_UI", "On", 0);
        Frames(1);
        Assert.False(Get<Button>("Mute1").interactable);
        Assert.False(Get<Button>("Language2").interactable);
    }

    [Fact]
    public void J09_Pad_layout()
    {
        Load(1);
        Send("Main_UI", "menu_On");
        Send("Menu_UI", "On", 0);
        Send("Option_UI", "On_Pad_Op");
        Frames(1);
        Transform pad = Obj("Pad").transform;
        // The default pad sits at (-490,-210). A drag to screen (100,100) saves padx and pady as
        // offsets from the centre (640,360): -540 and -260. The mouse move after Up changes
        // nothing.
        Assert.Equal(new Vector3(-490, -210, 0), pad.localPosition);
        Send("Pad", "Down");
        Input.mousePosition = new Vector3(100, 100, 0);
        Frames(1);
        Send("Pad", "Up");
        Input.mousePosition = new Vector3(300, 300, 0);
        Frames(1);
        Send("Pad_Op", "Out");
        Assert.Equal(100 - 640, PlayerPrefs.GetInt("padx"));
        Assert.Equal(100 - 360, PlayerPrefs.GetInt("pady"));

        Send("Option_UI", "On_Pad_Op");
        Assert.Equal(new Vector3(-540, -260, 0), pad.localPosition);
        // Refresh restores the default position. The later drag to (700,100) saves (60,-260),
        // which Pad1 uses in the game, while Skill ends at (226,-60), 166 to the right of and 200
        // above it.
        Send("Pad_Op", "Refresh");
        Assert.Equal(new Vector3(-490, -210, 0), pad.localPosition);
        Send("Pad", "Down");
        Input.mousePosition = new Vector3(700, 100, 0);
        Frames(1);
        Send("Pad", "Up");
        Send("Pad_Op", "Out");

        ToGame();
        Assert.Equal(new Vector3(60, -260, 0), Obj("Pad1").transform.localPosition);
        Assert.Equal(new Vector3(226, -60, 0), Obj("Skill").transform.localPosition);
    }

    [Fact]
    public void J10_Guide()
    {
        Load(1);
        Send("Main_UI", "menu_On");
        Send("Menu_UI", "On", 1);
        Frames(1);
        // The guide pages wrap. Left from page 0 shows 6, so there are seven pages, and two Rights
        // from 6 give 1.
        Assert.Equal("main/sul/eng/0", Get<Image>("Sul").sprite.name);
        Send("Sul_UI", "Left");
        Frames(1);
        Assert.Equal("main/sul/eng/6", Get<Image>("Sul").sprite.name);
        Send("Sul_UI", "Right");
        Send("Sul_UI", "Right");
        Frames(1);
        Assert.Equal("main/sul/eng/1", Get<Image>("Sul").sprite.name);
    }

    [Fact]
    public void J11_Rewarded_ad()
    {
        Load(1);
        Ads ads = Get<Ads>("Ads");
        // With no setup the ad starts available. A finished ad pays 5000, turns availability off
        // and saves the current time.
        Assert.True(ads.On_Ads);
        Advertisement.result = ShowResult.Finished;
        Send("Ads", "ShowRewardedAd");
        Assert.Equal(5000, Money);
        Assert.False(ads.On_Ads);
        Assert.Equal(DateTime.Now.Year, PlayerPrefs.GetInt("year"));
    }

    static void Saved(DateTime t)
    {
        // Stores a time in the six PlayerPrefs fields that the ad tests read back as the last
        // viewing.
        PlayerPrefs.SetInt("year", t.Year); PlayerPrefs.SetInt("month", t.Month); PlayerPrefs.SetInt("day", t.Day);
        PlayerPrefs.SetInt("hour", t.Hour); PlayerPrefs.SetInt("min", t.Minute); PlayerPrefs.SetInt("sec", t.Second);
    }

    [Fact]
    public void Ad_waits_five_minutes_and_pays_only_when_finished()
    {
        // A viewing 4 minutes ago keeps the ad locked, and one 6 minutes ago frees it.
        Load(1, () => Saved(DateTime.Now.AddMinutes(-4)));
        Assert.False(Get<Ads>("Ads").On_Ads);

        Load(1, () => Saved(DateTime.Now.AddMinutes(-6)));
        Assert.True(Get<Ads>("Ads").On_Ads);
        Send("Ads", "ShowRewardedAd");
        // A failed ad pays nothing and leaves the ad available; only Finished pays 5000.
        Advertisement.result = ShowResult.Failed;
        Send("Ads", "ShowRewardedAd");
        Assert.Equal(0, Money);
        Assert.True(Get<Ads>("Ads").On_Ads);
        Advertisement.result = ShowResult.Finished;
        Send("Ads", "ShowRewardedAd");
        Assert.Equal(5000, Money);
    }

    [Fact]
    public void J12_Loading()
    {
        Load(1);
        // With nextScene at 1, the loading scene returns to the room, and Game_Save.Gs is still
        // set after the change.
        Game_Save.Gs.nextScene = 1;
        SceneManager.LoadScene(2);
        Until(() => Engine.scene == 2);
        Assert.NotNull(Obj("Loading"));
        Until(() => Engine.scene == 1);
        Assert.NotNull(Game_Save.Gs);
    }
}
