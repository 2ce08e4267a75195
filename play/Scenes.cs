// The host's scene builders: each makes the objects of one scene that the scripts find by name and
// what their public fields need, as the engine would load it. Art is left out: a piece of art is
// a blank object.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, 0);
        if (parent != null) obj.transform.SetParent(parent.transform);
        return obj;
    }

    static T Add<T>(string name, float x, float y, GameObject parent = null) where T : Component, new()
    {
        return Make(name, x, y, parent).AddComponent<T>();
    }

    static Text Label(string name, float x, float y, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, x, y, parent);
        label.text = text;
        return label;
    }

    static GameObject Hidden(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    static AudioSource Sound(string name, bool playing, GameObject parent = null)
    {
        Vector3 at = parent == null ? new Vector3() : parent.transform.position;
        AudioSource sound = Add<AudioSource>(name, at.x, at.y, parent);
        if (playing) sound.Play();
        return sound;
    }

    /// <summary>A prefab with a box collider of the given side.</summary>
    static GameObject Piece<T>(string name, float side) where T : MonoBehaviour, new()
    {
        GameObject obj = Make(name, 0, 0);
        obj.AddComponent<T>();
        obj.AddComponent<Collider2D>().size = new Vector2(side, side);
        return Engine.Prefab(obj);
    }

    /// <summary>A game's orthographic camera, 10 units in front of the scene.</summary>
    static GameObject Eye(string name)
    {
        GameObject camera = Make(name, 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    static GameObject Art(string name) => Engine.Prefab(Make(name, 0, 0));

    public static void GameStart()
    {
        NorlaLix menu = Make("NorlaLix", 0, 0).AddComponent<NorlaLix>();
        menu.Panel_start = Make("Panel_start", 0, 0);
        menu.Button_game1 = Add<Button>("Button_game1", 0, 3, menu.Panel_start);
        menu.Button_game2 = Add<Button>("Button_game2", 0, 2, menu.Panel_start);
        menu.Button_game3 = Add<Button>("Button_game3", 0, 1, menu.Panel_start);
        menu.Button_set = Add<Button>("Button_set", 0, 0, menu.Panel_start);
        menu.Button_help = Add<Button>("Button_help", 0, -1, menu.Panel_start);
        menu.Button_quit = Add<Button>("Button_quit", 0, -2, menu.Panel_start);
        menu.Panel_set = Make("Panel_set", 0, 0);
        menu.Slider_fx = Add<Slider>("Slider_fx", 0, 1, menu.Panel_set);
        menu.Slider_music = Add<Slider>("Slider_music", 0, 0, menu.Panel_set);
        menu.Button_set_back = Add<Button>("Button_set_back", 0, -1, menu.Panel_set);
        menu.Panel_help = Make("Panel_help", 0, 0);
        menu.Button_help_back = Add<Button>("Button_help_back", 0, -1, menu.Panel_help);
        menu.Music_start = Sound("Music_start", true).gameObject;
        menu.Music_button = Hidden(Sound("Music_button", true).gameObject);
    }
}
