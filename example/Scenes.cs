using System;
using UnityEngine;

/// <summary>
/// The engine's part of the scenes: Unity reads them from scene files; here they are built in code,
/// with only the objects and inspector fields the scripts use. Art is a blank placeholder sprite and
/// sounds are named empty clips.
/// </summary>
public static partial class Scenes
{
    public static AudioClip Clip(string name)
    {
        return new AudioClip(name);
    }

    public static Sprite Blank(string name, float width = 1f, float height = 1f)
    {
        return new Sprite(name, new Vector2(width, height));
    }

    public static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>Sets every AudioClip field of the component to a clip of the field's name.</summary>
    public static void NameClips(Component component)
    {
        foreach (var field in component.GetType().GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(component, Clip(field.Name));
        }
    }

    /// <summary>The first scene: the managers that live across every scene.</summary>
    public static void BuildBoot()
    {
        Make("GameManager").AddComponent<GameManager>();
        Make("XmlManager").AddComponent<XmlManager>();

        GameObject music = Make("MusicManager");
        music.AddComponent<AudioSource>();
        NameClips(music.AddComponent<MusicManager>());

        GameObject sound = Make("SoundManager");
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        NameClips(soundManager);
        soundManager.playerAudio = Make("PlayerAudio", sound.transform).AddComponent<AudioSource>();
        soundManager.boxAudio = Make("BoxAudio", sound.transform).AddComponent<AudioSource>();
        soundManager.coinsAudio = Make("CoinsAudio", sound.transform).AddComponent<AudioSource>();
        soundManager.otherAudio = Make("OtherAudio", sound.transform).AddComponent<AudioSource>();
        soundManager.propAudio = Make("PropAudio", sound.transform).AddComponent<AudioSource>();
        soundManager.jumpAudio = Make("JumpAudio", sound.transform).AddComponent<AudioSource>();
        soundManager.invincibleAudio = Make("InvincibleAudio", sound.transform).AddComponent<AudioSource>();

        Make("PlayerInfo").AddComponent<PlayerInfo>();
        Make("GoogleAdmob").AddComponent<GoogleAdmob>();

        GameObject ads = Make("AdSdkManager");
        ads.AddComponent<GLinkSDK>();
        ads.AddComponent<AdSdkManager>();

        Make("QuickSDKManager").AddComponent<QuickSDKManager>();
        Make("LanguageSettings").AddComponent<LanguageSettings>();
    }
}
