/*
 * Each test starts the scene with Play, changes save data, purchases, game settings or events, and
 * then checks what the player would see: the sprite name on the fisherman, whether the swap button
 * is shown, the saved keys and the analytics lines in the log. Restart rebuilds the scene so that
 * saved choices can be checked after a fresh start. The last test builds a hook and a saved
 * character by hand to follow one rescue from hanging to removal.
 */
using System.Collections.Generic;
using Core.Utils;
using Evrario.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterTests : SceneTest
{
    /// <summary>
    /// The name of the sprite that Child finds under the fisherman controller tells which character
    /// is on show.
    /// </summary>
    private static string Fisherman()
    {
        return Child<SpriteRenderer>(Find<FisherManCharacterController>()).sprite.name;
    }

    /// <summary>
    /// Uses activeSelf, so only the flag on that object counts and its parents are not consulted.
    /// </summary>
    private static bool SwapButtonShown()
    {
        return Child<Transform>(Find<SwapCharacterButton>()).gameObject.activeSelf;
    }

    [Fact]
    public void SwapCyclesTheUnlockedCharactersInOrderAndTheChoiceLasts()
    {
        Play();
        Assert.False(SwapButtonShown());
        SaveDataManager.SetBool("unlocked_char_", "surfer", true);
        SaveDataManager.SetBool("unlocked_char_", "diver", true);
        AppStore.RecordPurchase("vip_subscription");

        // The new unlocks and the purchase are read when the scene starts again, and the button is
        // checked only after that.
        Restart();
        Assert.True(SwapButtonShown());
        List<string> seen = new List<string>();
        for (int i = 0; i < 5; i++)
        {
            Find<SwapCharacterButton>().OnButtonPressed();
            seen.Add(Fisherman());
        }
        // With fisherman, surfer, diver and the VIP captain unlocked, five presses go captain,
        // diver, surfer, fisherman and then captain again, so the cycle has four entries and wraps
        // after the last.
        Assert.Equal(new[] { "captain", "diver", "surfer", "fisherman", "captain" }, seen);
        // The last pick is saved under equipped_character_, and the Restart below shows it again.
        Assert.Equal("captain", SaveDataManager.GetString("equipped_character_", null));

        Restart();
        Assert.Equal("captain", Fisherman());
        // Turning characters off and sending the update event hides the button without a restart.
        FishGameSettingsManager.Instance.GetGameSettings().characterSettings.enabled = false;
        EvrarioEvents.SendGameSettingsUpdatedEvent();
        Assert.False(SwapButtonShown());
    }

    [Fact]
    public void ClaimingAtDepthUnlocksEveryEarnedCharacterAndEquipsTheSavedOne()
    {
        Play();
        CharacterManager manager = CharacterManager.Instance;
        // A character the settings name but the game doesn't have is passed over.
        FishGameSettingsManager.Instance.GetGameSettings().characterSettings.characterSaveDistances.Insert(0,
            new FishServerObjects.FishGameSettings.CharacterSettings.CharacterSaveDistance { distance = 50f, clientID = "mermaid" });
        // Nothing is due at 90, while at 300 the diver is.
        Assert.Null(manager.CanUnlockCharacterAtDepth(90f));
        Character diver = manager.CanUnlockCharacterAtDepth(300f);
        Assert.Equal("diver", diver.m_clientID);

        PopUpNewCharacter popup = PopupBase.ShowPopup<PopUpNewCharacter>(PopUpNewCharacter.PREFAB_NAME);
        popup.Config(diver, 300f);
        Assert.Equal("diver_portrait", Child<Image>(popup).sprite.name);
        Assert.Equal("Diver", Child<Text>(popup).text);
        popup.OnClaimPressed();
        // One claim at 300 logs each character earned by then, diver and pirate with ids 0 and 1,
        // and the diver only once.
        Assert.True(Logged("[analytics] character_unlocked id=0 depth=300 character_id=diver world_id=sunny_bay"));
        Assert.True(Logged("[analytics] character_unlocked id=1 depth=300 character_id=pirate world_id=sunny_bay"));
        Assert.False(Logged("[analytics] character_unlocked id=2 depth=300 character_id=diver world_id=sunny_bay"));
        Assert.Equal(diver, manager.GetEquippedCharacter());
        // The tutorial was due: it starts now and the fisherman is left to it.
        Assert.True(FTUEManager.Instance.HasSeenCharacterFTUE());
        Assert.Equal("fisherman", Fisherman());
        // Assert.False(popup) relies on the bool operator, which turns false once the end-of-frame
        // destroy has run.
        EngineHost.RunFrames(1);
        Assert.False(popup);

        Character surfer = manager.CanUnlockCharacterAtDepth(600f);
        popup = PopupBase.ShowPopup<PopUpNewCharacter>(PopUpNewCharacter.PREFAB_NAME);
        popup.Config(surfer, 600f);
        popup.OnClaimPressed();
        // Once the tutorial has been seen, a claim shows the new character at once.
        Assert.Equal("surfer", Fisherman());
        Assert.Null(manager.CanUnlockCharacterAtDepth(1000f));
    }

    [Fact]
    public void ClosingTheSubscriptionGivesOrTakesTheVipCharacter()
    {
        Play();
        AppStore.RecordPurchase("vip_subscription");
        UIEvents.SendSubscriptionClosedEvent();
        Assert.True(SaveDataManager.GetBool("unlocked_char_", "captain", false));
        Assert.True(CharacterManager.Instance.IsVIPCharacterEquipped());
        Assert.True(SwapButtonShown());

        AppStore.ClearPurchases();
        UIEvents.SendSubscriptionClosedEvent();
        // The default passed in is true, so a false result proves the key was written as false.
        Assert.False(SaveDataManager.GetBool("unlocked_char_", "captain", true));
        Assert.Equal("fisherman", CharacterManager.Instance.GetEquippedCharacter().m_clientID);
        Assert.Equal("fisherman", Fisherman());
        Assert.False(SwapButtonShown());
    }

    [Fact]
    public void CharactersSwitchedOffPutSubscribersOnVipAndOthersOnTheDefault()
    {
        Play();
        // The saved diver is ignored while characters are off, and the player without a
        // subscription gets the fisherman.
        SaveDataManager.SetString("equipped_character_", "diver");
        FishGameSettingsManager.Instance.GetGameSettings().characterSettings.enabled = false;
        EvrarioEvents.SendGameSettingsUpdatedEvent();
        Assert.Equal("fisherman", Fisherman());

        AppStore.RecordPurchase("vip_subscription");
        EvrarioEvents.SendGameSettingsUpdatedEvent();
        Assert.Equal("captain", Fisherman());
    }

    [Fact]
    public void SavedCharacterHangsFromTheHookThenIsThrownClearAndGoes()
    {
        Play();
        Find<SwapCharacterButton>().OnButtonPressed();
        Assert.True(CharacterManager.Instance.DidSwapCharsThisRun());
        GameObject hook = new GameObject("Hook");
        hook.transform.position = new Vector3(0f, -50f, 0f);
        HookDive dive = hook.AddComponent<Rigidbody2D>().gameObject.AddComponent<HookDive>();
        GameObject go = new GameObject("Saved");
        // The components are added while the object is inactive; once it is switched on, the hinge
        // is off and the body is kinematic until AttachToHook.
        go.SetActive(false);
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        HingeJoint2D hinge = go.AddComponent<HingeJoint2D>();
        SavedCharacter saved = go.AddComponent<SavedCharacter>();
        go.transform.position = hook.transform.position;
        go.SetActive(true);
        Assert.False(hinge.enabled);
        Assert.True(body.isKinematic);

        saved.AttachToHook(dive, CharacterManager.Instance.CanUnlockCharacterAtDepth(100f));
        Assert.Same(hook.transform, go.transform.parent);
        // The saved character is parented to the hook and hangs 10 below it, at -60 against the
        // hook's -50.
        Assert.Equal(-60f, go.transform.position.y);
        Assert.True(hinge.enabled);
        Assert.False(body.isKinematic);
        Assert.Same(dive.GetRigidBody(), hinge.connectedBody);

        saved.Saved();
        Assert.True(SaveDataManager.GetBool("unlocked_char_", "diver", false));
        Assert.False(hinge.enabled);
        // Saved frees it from the hinge and throws it with spin 75 and velocity (-200, 700); it
        // also clears the swap flag set by the press at the start.
        Assert.Equal(75f, body.angularVelocity);
        Assert.Equal(new Vector2(-200f, 700f), body.velocity);
        Assert.False(CharacterManager.Instance.DidSwapCharsThisRun());
        // The object still exists after 4.9 seconds and is gone by 5.1, so it is removed between
        // those two times.
        EngineHost.RunSeconds(4.9f);
        Assert.True(saved);
        EngineHost.RunSeconds(0.2f);
        Assert.False(saved);
    }
}
