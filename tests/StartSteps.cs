// Shared steps from the program's start to a logged-in player, as the game leads there (jobs 2 to 5).
using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

public static class StartSteps
{
    /// <summary>Start → the terms popup → both terms agreed → the log-in buttons.</summary>
    public static void AgreeToTerms(Game game)
    {
        game.RunUntil(s => s.Has("CheckTermPop(Clone)"), 30f, "the terms popup");
        game.Do("tap CheckTermPop(Clone) OnActivateTerm true");
        game.Do("tap CheckTermPop(Clone) OnActivatePrivacy true");
        game.Do("tap CheckTermPop(Clone) OnOk");
        game.RunUntil(s => s.Has("Login/_objGuestLogin") && !s.Has("CheckTermPop(Clone)"), 5f, "the log-in buttons");
    }

    /// <summary>The guest button and its question answered yes: a guest id, the download, the log-in.</summary>
    public static void GuestLogIn(Game game)
    {
        game.Do("tap Login OnGuestLogin");
        game.Do("tap Popup(Clone) OnYes");
    }

    /// <summary>A guest the server does not know yet gets the name screen: the name typed and sent (registered),
    /// which starts the prologue.</summary>
    public static void RegisterName(Game game, string name)
    {
        game.RunUntil(s => s.Has("LoginCreateName(Clone)"), 10f, "the name screen");
        game.Do("type _inputFirstName " + name);
        game.Do("tap LoginCreateName(Clone) OnCreate");
    }

    /// <summary>The prologue a new player reads, tapped through to the first avatar screen.</summary>
    public static void ReadPrologue(Game game)
    {
        game.RunUntilScene("Story", 20f);
        for (int i = 0; i < 40 && game.Scene == "Story"; i++)
        {
            game.Do("tap Story UpdateToStory");
            game.Do("wait 0.5");
        }
        game.RunUntil(s => s.Has("LoginInitialAvatar(Clone)"), 10f, "the first avatar screen");
    }

    /// <summary>On the first avatar screen: the nickname checked and taken, a hair style picked, the avatar sent;
    /// it ends on the character choice.</summary>
    public static void MakeFirstAvatar(Game game, string nickname, string hair)
    {
        game.Do("type inputNickName " + nickname);
        game.Do("tap LoginInitialAvatar(Clone) OnCheckNickName");
        game.RunUntil(s => s.Has("Popup(Clone)/imgbtnYes"), 5f, "the nickname answer");
        game.Do("tap Popup(Clone) OnYes");
        game.Do("tap " + hair + " OnClick");
        game.Do("wait 0.5");
        game.Do("tap LoginInitialAvatar(Clone) OnOK");
        game.Do("tap Popup(Clone) OnOk");
        game.RunUntil(s => s.Has("LoginSelectChar(Clone)/SelectChar01"), 5f, "the character choice");
    }

    /// <summary>On the character choice: a character (1 to 3) tapped and set; the log-in follows to the top page.</summary>
    public static void ChooseCharacter(Game game, int charNo)
    {
        game.Do("tap SelectChar0" + charNo + " OnClick");
        game.RunUntil(s => s.Has("LoginCharInfoChangeMode(Clone)"), 5f, "the character's info");
        game.Do("tap LoginCharInfoChangeMode(Clone) OnSet");
        game.RunUntilScene("TopPage", 10f);
    }

    /// <summary>Start → a new guest through the name, the prologue, the first avatar and the character choice to the
    /// top page, where the login bonus board is shown.</summary>
    public static Screen NewGuest(Game game, string nickname = "Mia", int charNo = 1)
    {
        AgreeToTerms(game);
        GuestLogIn(game);
        RegisterName(game, "Yuna");
        ReadPrologue(game);
        MakeFirstAvatar(game, nickname, "Hair02");
        ChooseCharacter(game, charNo);
        return game.RunUntil(s => s.Has("LoginBonus(Clone)"), 10f, "the login bonus");
    }

    /// <summary>From the top page's login bonus board: the board closed, then the my room button.</summary>
    public static Screen TopPageToMyRoom(Game game)
    {
        game.RunUntil(s => s.Has("LoginBonus(Clone)"), 10f, "the login bonus");
        game.Do("tap LoginBonus(Clone) OnOK");
        game.Do("wait 0.5");
        game.Do("tap TopPage OnMyRoom");
        return game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom"), 10f, "my room");
    }

    /// <summary>The quickest honest way from the start to a logged-in MyRoom on a fresh install: a new guest
    /// (name, nickname, character) through the prologue and the first avatar, the top page, then my room.</summary>
    public static Screen ToMyRoom(Game game, string nickname = "Mia", int charNo = 1)
    {
        NewGuest(game, nickname, charNo);
        return TopPageToMyRoom(game);
    }

    /// <summary>The other build (GAME_KOR_VER 0), on a fresh install: a new guest through the prologue, the first avatar
    /// (the nickname given) and the character given, which leads to the ID sign-up screen.</summary>
    public static void ToIdSignUp(Game game, string nickname, int charNo)
    {
        game.Settings["GAME_KOR_VER"] = "0";
        game.Restart(true);
        AgreeToTerms(game);
        GuestLogIn(game);
        RegisterName(game, "Yuna");
        ReadPrologue(game);
        MakeFirstAvatar(game, nickname, "Hair02");
        game.Do("tap SelectChar0" + charNo + " OnClick");
        game.RunUntil(s => s.Has("LoginCharInfoChangeMode(Clone)"), 5f, "the character's info");
        game.Do("tap LoginCharInfoChangeMode(Clone) OnSet");
        game.RunUntil(s => s.Has("LoginSignIDNICK(Clone)/inputLoginID"), 10f, "the ID sign-up screen");
    }

    /// <summary>On the ID sign-up screen: the ID, the nickname and the password typed, confirmed and registered.</summary>
    public static Screen SignUpWithId(Game game, string id, string nickname, string password)
    {
        game.Do("type inputLoginID " + id);
        game.Do("type inputNickName " + nickname);
        game.Do("type inputPW01 " + password);
        game.Do("type inputPW02 " + password);
        game.Do("tap LoginSignIDNICK(Clone) OnNext");
        game.RunUntil(s => s.Has("LoginConfirmIDNICK(Clone)"), 5f, "the confirmation");
        game.Do("tap LoginConfirmIDNICK(Clone) OnNext");
        return game.RunUntil(s => s.Has("LoginSignComplete(Clone)"), 10f, "the sign-up's end");
    }

    /// <summary>An item's name as the item table (Resources/Xml/t_items) holds it.</summary>
    public static string ItemName(string itemId)
    {
        XDocument doc = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Xml", "t_items.xml"));
        foreach (XElement row in doc.Descendants("row"))
            if ((string)row.Element("item_id") == itemId) return (string)row.Element("name");
        return null;
    }
}
