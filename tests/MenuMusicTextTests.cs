/*
 * Runs a level and checks the slide-in menu and pause, the music and sound toggles and their saved
 * setting, and the single MusicManager across scene loads. It also checks the labels in each
 * system language and a flashing title. Static switches that a test flips are set back at its end.
 * Dispose restores the UI culture and reloads LocalManager, so later tests see the language they
 * had before.
 */
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuMusicTextTests : GameTest
{
    /// <summary>
    /// Field initializers run before the GameTest constructor sets en-US, so this holds the culture
    /// the thread had before the test.
    /// </summary>
    readonly CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

    void StartLevel(string level = "Level_1")
    {
        Scenes.Start(level, "ua");
        Host.Frame();
        Host.Frame();
    }

    /// <summary>LocalManager as the game first loads it, in the current language.</summary>
    static void Load() { typeof(LocalManager).TypeInitializer.Invoke(null, null); }

    public override void Dispose()
    {
        Thread.CurrentThread.CurrentUICulture = culture;
        // Calling the type initializer by reflection reruns LocalManager's static setup for the
        // current UI culture, so it comes after the culture is put back.
        Load();
        base.Dispose();
    }

    [Fact]
    public void TheMenuSlidesInPausesAndSlidesOut()
    {
        StartLevel();
        Click("Menu/menu_obj/b_Open_Menu");
        Host.Run(2f);
        Assert.True(GamePlayManager.IsPause());
        Assert.InRange(GameObject.Find("Menu/menu_obj").transform.localPosition.x, 420f, 421f);
        Assert.Equal(0.7f, Get<UISprite>("Menu/shadow").color.a, 3);
        Assert.True(Get<Collider>("Menu/shadow").enabled);
        Click("Menu/menu_obj/b_Open_Menu");
        Host.Run(2f);
        Assert.False(GamePlayManager.IsPause());
        Assert.InRange(GameObject.Find("Menu/menu_obj").transform.localPosition.x, 540f, 541f);
        Assert.False(Get<Collider>("Menu/shadow").enabled);
        Click("Menu/menu_obj/b_Restart");
        Assert.Equal("Level_1", Application.loadedLevelName);
        Assert.False(GamePlayManager.IsPause());
    }

    [Fact]
    public void TheMusicToggleMutesSavesAndStartsTheNextRunMuted()
    {
        StartLevel();
        Click("Menu/menu_obj/b_Musik");
        Assert.Equal(0f, MusicManager.music.volume);
        Assert.Equal("b_music_off", Get<UISprite>("b_Musik/SlicedSprite").spriteName);
        Assert.Equal(0, PlayerPrefs.GetInt("p_Music"));

        // Reset with the same prefs file starts a new run; musicOn is forced true first so the
        // muted state can only come from the saved p_Music of 0.
        Host.Reset(prefs);
        MusicManager.musicOn = true;
        StartLevel();
        Assert.False(MusicManager.musicOn);
        Assert.Equal(0f, MusicManager.music.volume);
        Click("Menu/menu_obj/b_Musik");
        Assert.Equal(0.3f, MusicManager.music.volume, 3);
        Assert.Equal("b_music_on", Get<UISprite>("b_Musik/SlicedSprite").spriteName);
        Assert.Equal(1, PlayerPrefs.GetInt("p_Music"));
    }

    [Fact]
    public void TheSoundToggleSilencesTheMapAndTheTowers()
    {
        StartLevel();
        Click("Menu/menu_obj/b_Sound");
        Assert.Equal(0f, Get<AudioSource>("Map").volume);
        Assert.Equal(0f, Get<AudioSource>("Map/Tower_RU").volume);
        Assert.Equal("b_sound_off", Get<UISprite>("b_Sound/SlicedSprite").spriteName);
        Click("Menu/menu_obj/b_Sound");
        Assert.Equal(0.5f, Get<AudioSource>("Map").volume);
        Assert.Equal(0.5f, Get<AudioSource>("Map/Tower_UA").volume);
        Assert.Equal("b_sound_on", Get<UISprite>("b_Sound/SlicedSprite").spriteName);
        // soundOn is static and is set on again so later tests start with sound.
        MusicManager.soundOn = true;
    }

    [Fact]
    public void OneMusicManagerIsKeptAndPlaysEachScenesTheme()
    {
        StartLevel();
        GameObject manager = GameObject.Find("MusicManager");
        Assert.Equal("mainMenu", MusicManager.music.clip.name);
        Click("Menu/menu_obj/b_Menu");
        Assert.Equal("mainMenu", MusicManager.music.clip.name);
        Application.LoadLevel("Level_2");
        Host.Frame();
        Host.Frame();
        Assert.Equal("battleUkr", MusicManager.music.clip.name);
        Assert.True(MusicManager.music.isPlaying && MusicManager.music.loop);
        Application.LoadLevel("Global_Map");
        Host.Frame();
        Assert.Equal("mainMenu", MusicManager.music.clip.name);
        // Loading Global_Map and Level_2 keeps the same MusicManager object and only swaps its
        // clip.
        Assert.Same(manager, GameObject.Find("MusicManager"));
    }

    /// <summary>
    /// be-BY gets the same Russian strings as ru-RU.
    /// </summary>
    [Theory]
    [InlineData("en-US", "Send your troops to capture enemy towers", "Victory", "Battle")]
    [InlineData("ru-RU", "Отправь свои войска на захват вражеских башен", "Победа", "Битва")]
    [InlineData("be-BY", "Отправь свои войска на захват вражеских башен", "Победа", "Битва")]
    [InlineData("uk-UA", "Вiдправ вiйська для захоплення ворожих веж", "Перемога", "Битва")]
    public void LabelsFollowTheSystemLanguage(string language, string move, string win, string title)
    {
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
        Load();
        StartLevel();
        Assert.Equal(move, Get<UILabel>("t_move").text);
        Assert.Equal(title, Get<UILabel>("Title").text);
        Get<StringLocalizationEnd>("CenterMenu/LabelText").ReUpdate(UI_Center_Menu.RESULT.WIN);
        Assert.Equal(win, Get<UILabel>("CenterMenu/LabelText").text);
        // A key with no text comes back as "error " followed by the key.
        Assert.Equal("error nothing", LocalManager.GetText("nothing"));
    }

    [Fact]
    public void FlashingTextMovesBetweenItsTwoColours()
    {
        StartLevel();
        // At 0.46 s the title's red is 1 and its green is near 0.5; half a second later green has
        // reached about 0.
        Host.Run(0.46f);
        Color c = Get<UILabel>("Title").color;
        Assert.Equal(1f, c.r, 3);
        Assert.Equal(0.5f, c.g, 1);
        Host.Run(0.5f);
        Assert.Equal(0f, Get<UILabel>("Title").color.g, 1);
    }
}
