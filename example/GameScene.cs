using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UI;
using UI.Popups;

/// <summary>
/// The game's main scene as the engine would load it: its objects with their serialized fields set,
/// built under one inactive root and woken together by Play.
/// </summary>
public sealed class GameScene
{
    public readonly GameObject Root = new GameObject("Scene");

    public GameScene()
    {
        Root.SetActive(false);
    }

    /// <summary>
    /// Adds an object with a T. The setup sets fields before every reference still empty gets a blank
    /// placeholder child.
    /// </summary>
    public T Add<T>(string name, Action<T> setup = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(Root.transform, false);
        T component = go.AddComponent<T>();
        setup?.Invoke(component);
        Placeholders.Fill(component);
        return component;
    }

    public void Play()
    {
        Root.SetActive(true);
    }

    /// <summary>
    /// The main scene: the save manager first, the settings, the camera, the parallax background,
    /// the reward burst and the home screen; and a placeholder for each prefab the code loads.
    /// </summary>
    public static GameScene Build()
    {
        Placeholders.Prefab<PopupForceUpgrade>(PopupForceUpgrade.PREFAB_NAME);
        Placeholders.Prefab<PopUpNewCharacter>(PopUpNewCharacter.PREFAB_NAME);
        Placeholders.Prefab<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        Placeholders.Prefab<PopupGoFishSubscription>(PopUpSubscription.PREFAB_NAME);
        Placeholders.Prefab<MissionWidget>("Prefabs/Widgets/MissionWidget").AddComponent<UIAnimator>();
        GameObject wheel = Placeholders.Prefab<SpinTheWheelPopup>(SpinTheWheelPopup.PREFAB_NAME);
        Set(wheel.GetComponent<SpinTheWheelPopup>(), "m_animSFXTime", new AnimationCurve(new Keyframe(0f, 0.1f), new Keyframe(1f, 0.5f)));

        GameScene scene = new GameScene();
        scene.Add<FishSaveManager>("SaveManager");
        scene.Add<FishGameSettingsManager>("GameSettings");
        scene.Add<Camera>("Main Camera");

        scene.Add<Parallax>("Background", background =>
        {
            GameObject batch = new GameObject("Tiles");
            batch.transform.SetParent(background.transform, false);
            for (int i = 0; i < 3; i++)
            {
                GameObject tile = new GameObject("Tile" + i);
                tile.transform.SetParent(batch.transform, false);
                tile.transform.localPosition = new Vector3(0f, 10f * (i - 1), 0f);
            }
            Set(background, "m_speed", 0.5f);
            Set(background, "m_reciclingBatch", batch);
            Set(background, "m_batchOffset", 2f);
        });

        ScaleDownC burst = scene.Add<ScaleDownC>("RewardBurst");
        burst.gameObject.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        burst.transform.localScale = new Vector3(2f, 2f, 1f);
        burst.scaleDown = new Vector3(1f, 1f, 0f);
        burst.alphaTime = 1f;
        burst.VFX.SetActive(false);
        scene.Add<PublishButton>("PublishButton");

        Character[] characters = new[] { "Fisherman", "Captain", "Diver", "Pirate", "Surfer" }.Select(NewCharacter).ToArray();
        scene.Add<CharacterManager>("CharacterManager", manager =>
        {
            Set(manager, "m_defaultCharacter", characters[0]);
            Set(manager, "m_vipCharacter", characters[1]);
            Set(manager, "m_characterData", characters.Skip(2).ToArray());
        });
        scene.Add<FisherManCharacterController>("Fisherman");
        scene.Add<SwapCharacterButton>("SwapCharacterButton");

        // The spin wheel's tutorial steps are not part of the game's scripts, so it is off.
        scene.Add<FTUEManager>("FTUEManager", ftue => Set(ftue, "m_spinWheelFTUEEnabled", false));
        SpinWheelButton wheelButton = scene.Add<SpinWheelButton>("SpinWheelButton", button => Set(button, "m_button", button.gameObject.AddComponent<Button>()));
        scene.Add<SpinWheelEnabler>("SpinWheelEnabler", enabler => Set(enabler, "m_gameObjects", new[] { wheelButton.gameObject }));
        scene.Add<RewardIconContainer>("RewardIcons");
        scene.Add<BoostIconDisplay>("BoostBadge");
        scene.Add<MissionHandler>("MissionHandler");
        scene.Add<SubscriptionButton>("SubscriptionButton", button => Set(button, "m_location", SpecialOfferLocations.LOCATION_HOME_SCREEN));
        scene.Add<Core.Analytics.TenjinSetup>("TenjinSetup");
        scene.Add<AppsFlyerTrackerCallbacks>("AppsFlyerTrackerCallbacks");
        return scene;
    }

    /// <summary>A character asset; its sprites are blank placeholders named after it.</summary>
    private static Character NewCharacter(string name)
    {
        Character character = ScriptableObject.CreateInstance<Character>();
        character.name = name;
        character.m_clientID = name.ToLowerInvariant();
        character.m_sprite = new Sprite { name = character.m_clientID };
        character.m_displayImage = new Sprite { name = character.m_clientID + "_portrait" };
        character.fishermanName = "Character." + name;
        return character;
    }

    /// <summary>Sets a serialized field as the scene file would.</summary>
    public static void Set(object target, string field, object value)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            System.Reflection.FieldInfo info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException(field);
    }

    /// <summary>
    /// What the screen shows: each active object with no active child, with its text, sprite or
    /// locked button, and each locked button.
    /// </summary>
    public static IEnumerable<string> Screen()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            GameObject go = t.gameObject;
            Button button = go.GetComponent<Button>();
            if (t.Cast<Transform>().Any(child => child.gameObject.activeSelf) && (button == null || button.interactable))
            {
                continue;
            }
            string line = PathOf(t);
            Text text = go.GetComponent<Text>();
            Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
            if (text != null)
            {
                line += ": \"" + text.text + "\"";
            }
            if (sprite != null)
            {
                line += " [sprite " + sprite.name + "]";
            }
            if (button != null && !button.interactable)
            {
                line += " [locked]";
            }
            yield return line;
        }
    }

    private static string PathOf(Transform t)
    {
        return t.parent == null || t.parent.name == "Scene" ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
